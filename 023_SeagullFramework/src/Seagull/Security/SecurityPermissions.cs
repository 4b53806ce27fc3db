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

        /// <summary>
        /// Permission -> the permissions that need it: allowing one of those allows it too, and
        /// denying it (or taking it away) does the same to them.
        /// </summary>
        private static readonly Dictionary<SecurityPermission, List<SecurityPermission>> _permissionLinkMap =
            new Dictionary<SecurityPermission, List<SecurityPermission>>
            {
                { SecurityPermission.CreateLabelFormatView, new List<SecurityPermission> { SecurityPermission.ModifyEncryptionKey } },
                { SecurityPermission.PrintStation_Run, new List<SecurityPermission> { SecurityPermission.PrintStation_Administer, SecurityPermission.PrintStation_ExitFullScreen } }
            };

        public static Dictionary<SecurityPermission, List<SecurityPermission>> PermissionLinkMap
        {
            get { return _permissionLinkMap; }
        }

        /// <summary>
        /// The Allow mask a new account gets in the application: its everyday actions (creating and
        /// viewing label formats, running the print station), none of the administrative ones.
        /// </summary>
        public static uint GetDefaultApplicationPermissions(SecurityApplication application)
        {
            switch (application)
            {
                case SecurityApplication.Designer:
                    return SecurityManager.GetPermissionBit(SecurityPermission.CreateLabelFormatView);
                case SecurityApplication.PrintStation:
                    return SecurityManager.GetPermissionBit(SecurityPermission.PrintStation_Run);
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Makes the maps complete before they are read. Every application and permission is known
        /// here when the program starts, so there is nothing to add.
        /// </summary>
        public static void InitializeDynamicPermissions()
        {
        }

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
