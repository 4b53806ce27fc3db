namespace Seagull.BtSystem.DataAccess
{
    /// <summary>
    /// Bits an IDbField carries. Key comes from the field's constructor; Selected is set when a value
    /// is assigned and cleared after each statement; UseInWhere and UseInKey are set through the
    /// entity's Flag* methods.
    /// </summary>
    public static class DbFlags
    {
        public const int Key = 1;
        public const int Selected = 2;
        public const int UseInWhere = 4;
        public const int UseInKey = 8;
    }

    /// <summary>
    /// Field flags as an enum. KeyOrPK is the key together with the selected fields; Original marks a
    /// field that has been assigned a value.
    /// </summary>
    [System.Flags]
    public enum DbFieldFlags
    {
        Key = DbFlags.Key,
        KeyOrPK = DbFlags.Key | DbFlags.Selected,
        Original = 16
    }

    public enum ETableLockType
    {
        None,
        NoLock,
        Exclusive
    }

    public enum ESqlSelect
    {
        All,
        Count,
        Fields,
        Min,
        Max,
        Distinct
    }

    public enum ECacheLoadMethod
    {
        LoadLazy,
        LoadAll
    }
}
