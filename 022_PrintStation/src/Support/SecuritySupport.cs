/*
 * Checks whether the current Windows user holds one of three PrintStation permissions through one
 * lazily created SecurityManager shared by all static members. When the check fails, it shows an
 * error box naming the user, the permission and the application. Setting ParentWindow hands that
 * window's native handle to the manager, and a topmost parent changes how the check is attempted.
 * Cleanup disposes the manager; the next use creates a fresh one, which gets no handle until
 * ParentWindow is set again.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Security.Principal;
using Seagull.Log;
using Seagull.Security;
using Seagull.BtSystem.BtStringResources;
using PrintStation.Properties;
namespace PrintStation.Support
{
    public class SecuritySupport
    {
        #region  Fields
        private static SecurityManager _manager;
        private static Window _window = null;
        #endregion
        #region Static Methods
        public static bool HasRunPermission()
        {
            SecurityPermission permission = SecurityPermission.PrintStation_Run;
            return HasPermission(permission);
        }
        public static bool HasAdministerPermission()
        {
            SecurityPermission permission = SecurityPermission.PrintStation_Administer;
            return HasPermission(permission);
        }
        public static bool HasExitFullScreenPermission()
        {
            SecurityPermission permission = SecurityPermission.PrintStation_ExitFullScreen;
            return HasPermission(permission);
        }
        /// <summary>
        /// Returns true as soon as one check passes; with a topmost parent up to two checks run,
        /// otherwise one. Only when every attempt fails is the denial message shown and false
        /// returned.
        /// </summary>
        private static bool HasPermission(SecurityPermission permission)
        {
            bool isParentWindowOnTop = (ParentWindow != null) && ParentWindow.Topmost;
            if (isParentWindowOnTop)
            {
                // The first check runs with InteractiveSession off, and the flag is then set to
                // true regardless of its earlier value.
                Manager.InteractiveSession = false;
                bool hasPermission = Manager.HasPermission(permission);
                Manager.InteractiveSession = true;

                if (hasPermission)
                    return true;

                // The second check runs with Topmost cleared, and Topmost is set back to true
                // afterwards, since this branch is entered only when it was true.
                ParentWindow.Topmost = false;
                bool hasPermission2 = Manager.HasPermission(permission);
                ParentWindow.Topmost = isParentWindowOnTop;

                if (hasPermission2)
                    return true;
            }
            else
            {
                if (Manager.HasPermission(permission))
                    return true;
            }

            string caption = Resources.Control_MainWindowTitle;
            string message = String.Format(BtStrings.IDS_PERMISSION_DENIED_FROM_SECURITY_CENTER,
                                    WindowsIdentity.GetCurrent().Name,
                                    SecurityManager.SecurityPermissionText(permission),
                                    SecurityManager.SecurityApplicationText(permission));
            // The parent, when set, owns the message box.
            if (ParentWindow != null)
                MessageBox.Show(ParentWindow, message, caption, MessageBoxButton.OK, MessageBoxImage.Error);
            else
                MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Error);
            return false;
        }
        private static SecurityManager Manager
        {
            get
            {
                // Created on first use, which may be the ParentWindow setter rather than a
                // permission check.
                if (_manager == null)
                {
                    _manager = new SecurityManager();
                }
                return _manager;
            }
        }
        public static Window ParentWindow
        {
            get
            {
                return _window;
            }
            set
            {
                _window = value;
                // WindowInteropHelper.Handle is zero until the window has a native handle, so a
                // window assigned before it is shown passes zero to the manager.
                Manager.ParentWindow = new WindowInteropHelper(value).Handle;
            }
        }
        public static void Cleanup()
        {
            if (_manager != null)
            {
                _manager.Dispose();
                // Clearing the field lets the Manager getter build a new instance on the next use.
                _manager = null;
            }
        }
        #endregion
    }
}
