using System.Collections.Generic;

namespace Seagull.Security
{
    /// <summary>
    /// Display texts of the applications and permissions.
    /// </summary>
    public static class SecurityPermissions
    {
        private static readonly Dictionary<SecurityApplication, string> _applicationMap =
            new Dictionary<SecurityApplication, string>
            {
                { SecurityApplication.Designer, "Designer" },
                { SecurityApplication.PrintStation, "Print Station" },
                { SecurityApplication.Setup, "System Database Setup" }
            };

        private static readonly Dictionary<SecurityPermission, string> _permissionMap =
            new Dictionary<SecurityPermission, string>
            {
                { SecurityPermission.CreateLabelFormatView, "Create and View Label Formats" },
                { SecurityPermission.ModifyEncryptionKey, "Modify Encryption Key" },
                { SecurityPermission.PrintStation_Run, "Run" },
                { SecurityPermission.PrintStation_Administer, "Administer" },
                { SecurityPermission.PrintStation_ExitFullScreen, "Exit Full Screen" },
                { SecurityPermission.Administer, "Administer" }
            };

        /// <summary>Application -> its display name.</summary>
        public static Dictionary<SecurityApplication, string> ApplicationMap
        {
            get { return _applicationMap; }
        }

        /// <summary>Permission -> its display text.</summary>
        public static Dictionary<SecurityPermission, string> PermissionMap
        {
            get { return _permissionMap; }
        }
    }
}
