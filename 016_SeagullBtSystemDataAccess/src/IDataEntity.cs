using System.Collections.Generic;

namespace Seagull.BtSystem.DataAccess
{
    /// <summary>
    /// A table row: its table's name and its column fields.
    /// </summary>
    public interface IDataEntity : IEnumerable<IDbField>
    {
        string TableName { get; }
    }

    /// <summary>
    /// One column of an entity. ToString gives the value as a SQL literal (strings, GUIDs and dates
    /// unquoted: the SQL assistant quotes them).
    /// </summary>
    public interface IDbField
    {
        string ColumnName { get; }
        bool IsNull { get; }
        bool IsString { get; }
        bool IsUnicode { get; }
        bool Selected { get; }
        void SetValue(object value);
        /// <summary>True when the field carries any of the bits in flag.</summary>
        bool Test(int flag);
        void Toggle(int flag, bool bOnOff);
    }

    /// <summary>
    /// Builds the SQL text for an entity's statements and copies result rows into entities.
    /// </summary>
    public interface ISqlAssistant
    {
        string EmitDelete(IDataEntity iEntity, int keyFlag);
        string EmitInsert(IDataEntity iEntity, bool bAutoNumber);
        string EmitSelect(IDataEntity iEntity, ESqlSelect selectType, ETableLockType lockType, int fieldFlag, int keyFlag);
        string EmitUpdate(IDataEntity iEntity, int keyFlag);
        int AssignValues(IDataEntity iEntity, System.Data.DataRow row);
        string ConformEntityName(string originalName);
        string QuoteValue(string value);
        string MakeVarcharConstant(string value);
    }
}
