using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Security.Principal;
using System.Windows.Forms;

namespace Seagull.Security
{
    /// <summary>
    /// Answers what the current user may do, from the security settings as they are stored when it is
    /// made: the local document, or the shared file it points to. When that file cannot be read, its
    /// cached copy is used (ErrorHandling Use_Cache) or everything is denied (Deny_All); the system
    /// database (Method Database) is not read by this library, so the same rule applies to it. An
    /// unreadable local document also denies everything. With security off, every permission is
    /// granted.
    /// </summary>
    public class SecurityManager : IDisposable
    {
        private const string EveryoneSid = "S-1-1-0";

        private readonly bool _enabled = true;
        /// <summary>The settings in force; null when they could not be read.</summary>
        private readonly SecurityXmlDoc _settings;
        private readonly WindowsIdentity _identity = WindowsIdentity.GetCurrent();

        public SecurityManager()
        {
            try
            {
                SecurityXmlDoc local = StorageManager.GetSecurityXmlDocument();
                _enabled = local.Security.SecurityEnabled;
                _settings = _enabled ? ReadStoredSettings(local) : local;
            }
            catch (Exception)
            {
                _settings = null;
            }
        }

        /// <summary>
        /// Whether a check may ask the user to sign in as another account. This library asks
        /// nothing: a check answers for the current user only, whatever this is set to.
        /// </summary>
        public bool InteractiveSession { get; set; } = true;

        /// <summary>The window that what a check shows belongs to.</summary>
        public IntPtr ParentWindow { get; set; }

        /// <summary>
        /// The keys label formats can be encrypted with: key number n is item n - 1. Null when the
        /// settings cannot be read.
        /// </summary>
        public ReadOnlyCollection<EncryptionKey> FormatEncryptionKeys
        {
            get { return _settings == null ? null : _settings.EncryptionKeys.AsReadOnly(); }
        }

        /// <summary>
        /// Whether the current user has the permission: some account of the user (the user, a group
        /// the user is in, or Everyone) allows it and none denies it.
        /// </summary>
        public bool HasPermission(SecurityPermission permission)
        {
            if (!_enabled)
            {
                return true;
            }
            if (_settings == null)
            {
                return false;
            }

            SecurityApplication application = GetSecurityApplication(permission);
            uint bit = GetPermissionBit(permission);
            bool allowed = false;
            foreach (UserRightElement account in _settings.UserRights.Values)
            {
                if (IsCurrentUser(account))
                {
                    ApplicationRightElement rights = account.Application[application];
                    if ((rights.Deny & bit) != 0)
                    {
                        return false;
                    }
                    allowed |= (rights.Allow & bit) != 0;
                }
            }
            return allowed;
        }

        /// <summary>
        /// HasPermission for a program that can go on read-only: without the permission,
        /// readOnlyPreferred tells it to, and with prompt the denial is shown over the owner window
        /// first. With the permission nothing is shown and readOnlyPreferred is false.
        /// </summary>
        public bool HasPermission(SecurityPermission permission, IntPtr owner, bool prompt, out bool readOnlyPreferred)
        {
            bool granted = HasPermission(permission);
            readOnlyPreferred = !granted;
            if (!granted && prompt)
            {
                SecurityMessage.Show(owner == IntPtr.Zero ? null : Control.FromHandle(owner), SecurityMessage.MsgNum.PermDenied,
                    _identity.Name, SecurityPermissionText(permission), SecurityApplicationText(permission));
            }
            return granted;
        }

        /// <summary>
        /// The permissions of the list that an account has: by its SID (bySID) or by the name of a
        /// local account, together with Everyone; the account's other groups are not known here.
        /// A denial wins, as in HasPermission. With security off all are granted; with settings
        /// that cannot be read, none.
        /// </summary>
        public List<SecurityPermission> UserHasPermissions(string lookupValue, bool bySID, List<SecurityPermission> permissions)
        {
            if (!_enabled)
            {
                return new List<SecurityPermission>(permissions);
            }
            List<SecurityPermission> granted = new List<SecurityPermission>();
            if (_settings == null)
            {
                return granted;
            }

            foreach (SecurityPermission permission in permissions)
            {
                SecurityApplication application = GetSecurityApplication(permission);
                uint bit = GetPermissionBit(permission);
                bool allowed = false, denied = false;
                foreach (UserRightElement account in _settings.UserRights.Values)
                {
                    bool local = account.Domain.Length == 0 || string.Equals(account.Domain, Environment.MachineName, StringComparison.OrdinalIgnoreCase);
                    if (account.SID == EveryoneSid || (bySID ? account.SID == lookupValue
                                                             : local && string.Equals(account.Name, lookupValue, StringComparison.OrdinalIgnoreCase)))
                    {
                        denied |= (account.Application[application].Deny & bit) != 0;
                        allowed |= (account.Application[application].Allow & bit) != 0;
                    }
                }
                if (allowed && !denied)
                {
                    granted.Add(permission);
                }
            }
            return granted;
        }

        public void Dispose()
        {
            _identity.Dispose();
        }

        public static SecurityApplication GetSecurityApplication(SecurityPermission permission)
        {
            return (SecurityApplication)((int)permission / 32);
        }

        public static uint GetPermissionBit(SecurityPermission permission)
        {
            return 1u << ((int)permission % 32);
        }

        public static string SecurityPermissionText(SecurityPermission permission)
        {
            return SecurityPermissions.PermissionMap[permission];
        }

        /// <summary>Display name of the permission's application.</summary>
        public static string SecurityApplicationText(SecurityPermission permission)
        {
            return SecurityApplicationText(GetSecurityApplication(permission));
        }

        public static string SecurityApplicationText(SecurityApplication application)
        {
            return SecurityPermissions.ApplicationMap[application];
        }

        private static SecurityXmlDoc ReadStoredSettings(SecurityXmlDoc local)
        {
            string error;
            switch (local.SecurityStorage.Method)
            {
                case "Local":
                    return local;
                case "File":
                    SecurityXmlDoc shared = StorageManager.GetSecurityXmlFile(local.SecurityStorage.FileName, out error);
                    if (shared != null)
                    {
                        try
                        {
                            File.Copy(local.SecurityStorage.FileName, StorageManager.CacheFile, true);
                        }
                        catch (Exception)
                        {
                            // Without a fresh cache the older one stays in use.
                        }
                        return shared;
                    }
                    break;
            }
            return local.SecurityStorage.ErrorHandling == "Use_Cache"
                ? StorageManager.GetSecurityXmlFile(StorageManager.CacheFile, out error)
                : null;
        }

        /// <summary>
        /// Whether the account is the current user or a group of the user's: by SID where the system
        /// gives SIDs, else by name (an empty domain or this machine's name means a local account).
        /// </summary>
        private bool IsCurrentUser(UserRightElement account)
        {
            if (account.SID == EveryoneSid || (account.SID.Length > 0 && CurrentSids().Contains(account.SID)))
            {
                return true;
            }

            bool local = account.Domain.Length == 0 || string.Equals(account.Domain, Environment.MachineName, StringComparison.OrdinalIgnoreCase);
            if (account.AccountType == AccountType.Group)
            {
                try
                {
                    return new WindowsPrincipal(_identity).IsInRole(local ? account.Name : account.Domain + "\\" + account.Name);
                }
                catch (Exception)
                {
                    return false;
                }
            }

            string userName = _identity.Name;
            int slash = userName.IndexOf('\\');
            bool sameDomain = local ? slash < 0 || string.Equals(userName.Substring(0, slash), Environment.MachineName, StringComparison.OrdinalIgnoreCase)
                                    : string.Equals(userName.Substring(0, Math.Max(slash, 0)), account.Domain, StringComparison.OrdinalIgnoreCase);
            return sameDomain && string.Equals(userName.Substring(slash + 1), account.Name, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The SIDs of the current user and the user's groups; none where the system gives none (Mono).</summary>
        private List<string> CurrentSids()
        {
            List<string> sids = new List<string>();
            try
            {
                sids.Add(_identity.User.Value);
                foreach (IdentityReference group in _identity.Groups)
                {
                    sids.Add(group.Value);
                }
            }
            catch (NotImplementedException)
            {
            }
            return sids;
        }
    }
}
