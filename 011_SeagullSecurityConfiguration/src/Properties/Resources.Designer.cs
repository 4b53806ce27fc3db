namespace Seagull.Security.Configuration.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Seagull.Security.Configuration.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>Looks up a localized string similar to This feature needs an activated licence. Activate the product to use it..</summary>
        internal static string ActivationRequired {
            get { return ResourceManager.GetString("ActivationRequired", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Permissions for {0}:.</summary>
        internal static string UserPagePermissionHeader {
            get { return ResourceManager.GetString("UserPagePermissionHeader", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Permissions:.</summary>
        internal static string UserPagePermissionHeaderEmpty {
            get { return ResourceManager.GetString("UserPagePermissionHeaderEmpty", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Remove this group and its permissions?.</summary>
        internal static string ConfirmRemoveGroup {
            get { return ResourceManager.GetString("ConfirmRemoveGroup", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Remove this user and its permissions?.</summary>
        internal static string ConfirmRemoveUser {
            get { return ResourceManager.GetString("ConfirmRemoveUser", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Security Center.</summary>
        internal static string SecurityCenterName {
            get { return ResourceManager.GetString("SecurityCenterName", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Select User or Group.</summary>
        internal static string SelectUser {
            get { return ResourceManager.GetString("SelectUser", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Find the user or group whose effective permissions to show..</summary>
        internal static string SelectUserDescription {
            get { return ResourceManager.GetString("SelectUserDescription", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to XML files (*.xml)|*.xml|All files (*.*)|*.*.</summary>
        internal static string XmlFileTypeFilter {
            get { return ResourceManager.GetString("XmlFileTypeFilter", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Select the Shared Security File.</summary>
        internal static string SelectSharedFile {
            get { return ResourceManager.GetString("SelectSharedFile", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to it is the local settings file..</summary>
        internal static string ErrorLocalSelected {
            get { return ResourceManager.GetString("ErrorLocalSelected", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Action.</summary>
        internal static string _Action {
            get { return ResourceManager.GetString("_Action", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Application.</summary>
        internal static string _Application {
            get { return ResourceManager.GetString("_Application", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Allow.</summary>
        internal static string _Allow {
            get { return ResourceManager.GetString("_Allow", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Deny.</summary>
        internal static string _Deny {
            get { return ResourceManager.GetString("_Deny", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Allowed.</summary>
        internal static string _Allowed {
            get { return ResourceManager.GetString("_Allowed", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Allow All.</summary>
        internal static string _AllowAll {
            get { return ResourceManager.GetString("_AllowAll", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Deny All.</summary>
        internal static string _DenyAll {
            get { return ResourceManager.GetString("_DenyAll", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Uncheck All.</summary>
        internal static string _UncheckAll {
            get { return ResourceManager.GetString("_UncheckAll", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Check All.</summary>
        internal static string _CheckAll {
            get { return ResourceManager.GetString("_CheckAll", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Reset to Defaults.</summary>
        internal static string _Reset_to_defaults {
            get { return ResourceManager.GetString("_Reset_to_defaults", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to {0} Only.</summary>
        internal static string Application_Only {
            get { return ResourceManager.GetString("Application_Only", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to All Applications.</summary>
        internal static string All_Applications {
            get { return ResourceManager.GetString("All_Applications", resourceCulture); }
        }

        internal static System.Drawing.Icon SecurityCenterIcon {
            get { return (System.Drawing.Icon)ResourceManager.GetObject("SecurityCenterIcon", resourceCulture); }
        }

        internal static System.Drawing.Bitmap GroupIcon {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("GroupIcon", resourceCulture); }
        }

        internal static System.Drawing.Bitmap UserIcon {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("UserIcon", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ComputerIcon {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ComputerIcon", resourceCulture); }
        }

        internal static System.Drawing.Bitmap OK1 {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("OK1", resourceCulture); }
        }

        internal static System.Drawing.Bitmap deny {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("deny", resourceCulture); }
        }
    }
}
