using System;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Client;

namespace Seagull.BtSystem.Support
{
    /// <summary>
    /// Small helpers shared by the suite's parts.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// True when both names denote the same NetBIOS computer: the host part (before the first
        /// dot) compared without case, cut to the 15 characters NetBIOS keeps.
        /// </summary>
        public static bool CompareNetBiosName(string name1, string name2)
        {
            if (string.IsNullOrEmpty(name1) || string.IsNullOrEmpty(name2))
            {
                return false;
            }
            return string.Compare(NetBiosName(name1), NetBiosName(name2), StringComparison.OrdinalIgnoreCase) == 0;
        }

        /// <summary>
        /// True for a database key: identities start at 1, and int.MinValue means "not found".
        /// </summary>
        public static bool IsValidID(int id)
        {
            return id > 0;
        }

        /// <summary>This computer's (NetBIOS) name.</summary>
        public static string LocalMachineName { get { return Environment.MachineName; } }

        /// <summary>The display name of a maintenance plan of that type.</summary>
        public static string NameFromPlanType(EMaintenanceTypes type)
        {
            switch (type)
            {
                case EMaintenanceTypes.UpdateStatistics: return BtStrings.IDS_PLAN_UPDATESTATISTICS;
                case EMaintenanceTypes.Backup: return BtStrings.IDS_PLAN_BACKUP;
                case EMaintenanceTypes.Purge: return BtStrings.IDS_PLAN_PURGE;
                case EMaintenanceTypes.Restore: return BtStrings.IDS_PLAN_RESTORE;
                default: return BtStrings.IDS_PLAN_MAINTENANCE;
            }
        }

        private static string NetBiosName(string name)
        {
            string host = name.Trim().Split('.')[0];
            return host.Length > 15 ? host.Substring(0, 15) : host;
        }
    }
}
