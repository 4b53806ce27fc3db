namespace Seagull.Security
{
    /// <summary>
    /// The programs whose actions the security settings grant or deny. Each has its own Allow and
    /// Deny masks per account in the settings document.
    /// </summary>
    public enum SecurityApplication
    {
        Designer,
        PrintStation,
        Setup
    }

    /// <summary>
    /// An action a user may be granted. The value is the application times 32 plus the number of the
    /// action's bit in that application's masks (SecurityManager.GetSecurityApplication and
    /// GetPermissionBit). Values are kept in logs, so an existing one never changes.
    /// </summary>
    public enum SecurityPermission
    {
        CreateLabelFormatView = (int)SecurityApplication.Designer * 32,
        ModifyEncryptionKey,

        PrintStation_Run = (int)SecurityApplication.PrintStation * 32,
        PrintStation_Administer,
        PrintStation_ExitFullScreen,

        Administer = (int)SecurityApplication.Setup * 32
    }

    /// <summary>
    /// Kind of an account named in the settings document.
    /// </summary>
    public enum AccountType
    {
        Group = 0,
        User = 1,
        Computer = 2
    }
}
