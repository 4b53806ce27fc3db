/*
 * Fixed texts for the system database setup program: window names, connection notices, status
 * words, schedule templates and maintenance plan names, each a static property returning a
 * literal.
 */
namespace Seagull.BtSystem.BtStringResources
{
    /// <summary>
    /// The texts of the system database setup program (parts 008 and 019).
    /// </summary>
    public static partial class BtStrings
    {
        public static string IDS_SYSTEM_DATABASE { get { return "System Database"; } }
        public static string IDS_SYSTEM_DB_SETUP_READONLY_NAME { get { return "System Database Setup (Read-Only)"; } }
        public static string IDS_SYSTEM_DATABASE_NOT_CONNECTED { get { return "The system database is not connected."; } }
        public static string IDS_BSS_NOT_RUNNING { get { return "The data service is not running."; } }
        /// <summary>
        /// Uses the file dialog filter format, description|pattern pairs split by '|'; it has two
        /// entries, backups first, then all files.
        /// </summary>
        public static string IDS_BACKUP_FILE_MASK { get { return "Backup files (*.bak)|*.bak|All files (*.*)|*.*"; } }
        public static string IDS_CURRENT_STATUS { get { return "Current status:"; } }
        public static string IDS_STATUS { get { return "Status:"; } }
        public static string IDS_IMMEDIATELY { get { return "Immediately"; } }
        public static string IDS_NOW { get { return "Now"; } }
        public static string IDS_RUNNING { get { return "Running..."; } }
        /// <summary>
        /// With ("Monday", "02:00"), IDS_WEEKLY below gives "Every Monday at 02:00"; the daily and
        /// monthly templates take only the time.
        /// </summary>
        public static string IDS_TASKSUCCESS { get { return "Succeeded"; } }
        /// <summary>{0} time of day.</summary>
        public static string IDS_SCHEDULEDAILY { get { return "Daily at {0}"; } }
        /// <summary>{0} day of the week, {1} time of day.</summary>
        public static string IDS_WEEKLY { get { return "Every {0} at {1}"; } }
        /// <summary>{0} time of day.</summary>
        public static string IDS_MONTHLY { get { return "Monthly at {0}"; } }
        /// <summary>
        /// The plan names are short phrases with no placeholders.
        /// </summary>
        public static string IDS_PLAN_MAINTENANCE { get { return "Maintenance Plan"; } }
        public static string IDS_PLAN_UPDATESTATISTICS { get { return "Update Statistics"; } }
        public static string IDS_PLAN_BACKUP { get { return "Backup"; } }
        public static string IDS_PLAN_PURGE { get { return "Purge"; } }
        public static string IDS_PLAN_RESTORE { get { return "Restore"; } }
    }
}
