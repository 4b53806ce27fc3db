/*
 * Fixed English texts, each a static property returning a literal. The class is partial, so every
 * other BtStrings file adds members to this one type, and a name used twice across them fails to
 * compile. This part holds general words and the database failure texts.
 */
namespace Seagull.BtSystem.BtStringResources
{
    /// <summary>
    /// The suite's shared strings.
    /// </summary>
    public static partial class BtStrings
    {
        public static string IDS_NONE { get { return "None"; } }
        public static string IDS_UNKNOWN { get { return "Unknown"; } }
        // Data access (part 016).
        public static string IDS_BARTENDER { get { return "BarTender"; } }
        public static string IDS_DATASERVICE_NAME { get { return "Data Service"; } }
        public static string IDS_DB_CONNECTION_ERROR { get { return "The connection to the database could not be opened."; } }
        public static string IDS_DB_COPY_FAIL { get { return "The loaded rows could not be copied."; } }
        public static string IDS_DB_DELETE { get { return "Deleting from the database failed."; } }
        /// <summary>{0} service name, {1} operation message.</summary>
        public static string IDS_DB_FAIL_FORMAT { get { return "{0}: {1}"; } }
        /// <summary>
        /// The template above joins two of these: string.Format(IDS_DB_FAIL_FORMAT,
        /// IDS_DATASERVICE_NAME, IDS_DB_FIND) gives "Data Service: Searching the database failed."
        /// </summary>
        public static string IDS_DB_FIND { get { return "Searching the database failed."; } }
        public static string IDS_DB_INSERT { get { return "Inserting into the database failed."; } }
        public static string IDS_DB_INSERT_UNIQUE_FAIL { get { return "Inserting a unique row into the database failed."; } }
        public static string IDS_DB_LOAD_FAIL { get { return "Loading from the database failed."; } }
        /// <summary>{0} operation message.</summary>
        public static string IDS_DB_OP_FAIL_NO_SQL { get { return "No SQL statement could be built. {0}"; } }
        public static string IDS_DB_UPDATE { get { return "Updating the database failed."; } }
        /// <summary>{0} version found, {1} version required.</summary>
        public static string IDS_DB_SCHEMA_VERSION { get { return "The database has schema version {0}; version {1} is required."; } }
        /// <summary>{0} account, {1} permission, {2} application.</summary>
        public static string IDS_PERMISSION_DENIED_FROM_SECURITY_CENTER
        {
            // The escaped quotes print around the permission: arguments ("ops", "Print", "Setup")
            // give: The account ops does not have the "Print" permission of Setup, as set in the
            // Security Center.
            get { return "The account {0} does not have the \"{1}\" permission of {2}, as set in the Security Center."; }
        }
    }
}
