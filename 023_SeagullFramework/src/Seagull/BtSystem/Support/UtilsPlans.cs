using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Client;

namespace Seagull.BtSystem.Support
{
    public static partial class Utils
    {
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
    }
}
