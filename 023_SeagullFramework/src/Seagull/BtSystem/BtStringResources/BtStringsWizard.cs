/*
 * Holds the system database wizard's user-facing texts as read-only properties, each returning a
 * constant string, so nothing is loaded or cached. Three kinds of markers appear in the values. An
 * '&' before a letter marks a button's access key. A {n} is a composite format item for
 * string.Format. A %IDS_...% names another text that UiHelper.ReplaceIDSString substitutes. The
 * class is partial, so the other parts of the string table add their members to the same
 * BtStrings.
 */
namespace Seagull.BtSystem.BtStringResources
{
    /// <summary>
    /// The texts of the system database wizard (part 017). %IDS_...% in a text is filled in by
    /// UiHelper.ReplaceIDSString.
    /// </summary>
    public static partial class BtStrings
    {
        /// <summary>
        /// The '&amp;' makes the letter after it the access key, as in Alt+N; a literal ampersand
        /// would have to be written as '&amp;&amp;'.
        /// </summary>
        public static string IDS_NEXT { get { return "&Next >"; } }
        public static string IDS_EXIT { get { return "E&xit"; } }
        public static string IDS_FINISH { get { return "&Finish"; } }
        public static string IDS_ERROR { get { return "Error"; } }
        public static string IDS_YES { get { return "Yes"; } }
        public static string IDS_NO { get { return "No"; } }
        /// <summary>
        /// The %IDS_BARTENDER% marker stays in the returned text and must go through
        /// UiHelper.ReplaceIDSString before display, or the marker itself is shown.
        /// </summary>
        public static string IDS_WIZARD_NO_RIGHTS_MESSAGE { get { return "Your login has no %IDS_BARTENDER% database on this server and may not create one. Ask the server's administrator for the right to create databases, or log in as another user."; } }
        /// <summary>
        /// This text has no markers, unlike the no-rights message above, so it can be shown as
        /// returned.
        /// </summary>
        public static string IDS_WIZARD_NO_UPGRADE_RIGHTS_MESSAGE { get { return "The database must be upgraded, but your login may not change it. Ask the server's administrator to run this wizard, or log in as another user."; } }
        /// <summary>{0} the message.</summary>
        public static string IDS_MESSAGETOOLONG { get { return "A message was too long to be logged: {0}"; } }
        public static string IDS_SYSTEM_DATABASE_WIZARD_FULLNAME { get { return "BarTender System Database Setup Wizard"; } }
        /// <summary>{0} the computer.</summary>
        public static string IDS_SYSTEM_DATABASE_WIZARD_TITLE { get { return "System Database Setup Wizard - {0}"; } }
        /// <summary>
        /// The texts from here to IDS_WIZARD_NO_RIGHTS are short page captions without markers or
        /// format items.
        /// </summary>
        public static string IDS_WIZARD_WELCOME { get { return "Welcome"; } }
        public static string IDS_WIZARD_CONNECTION_TYPE { get { return "SQL Server"; } }
        public static string IDS_WIZARD_DOWNLOAD_INSTALL { get { return "Download SQL Server Express"; } }
        public static string IDS_WIZARD_NEW_INSTANCE { get { return "Install a New SQL Server Instance"; } }
        public static string IDS_WIZARD_INSTALL_FAIL { get { return "SQL Server Installation Failed"; } }
        public static string IDS_WIZARD_DB_INFORMATION { get { return "Database Server"; } }
        public static string IDS_WIZARD_NEW_DB { get { return "New Database"; } }
        public static string IDS_WIZARD_EXISTING_DB { get { return "Select Database"; } }
        public static string IDS_WIZARD_COMPLETE { get { return "Setup Complete"; } }
        public static string IDS_WIZARD_SETUP_FAIL { get { return "Setup Failed"; } }
        public static string IDS_WIZARD_UPGRADE { get { return "Upgrade Database"; } }
        public static string IDS_WIZARD_SETTING_UP { get { return "Setting Up the Database"; } }
        public static string IDS_WIZARD_DB_MAINTENANCE { get { return "Database Maintenance"; } }
        public static string IDS_WIZARD_DB_REMOTE_MAINTENANCE { get { return "Remote Database Maintenance"; } }
        public static string IDS_WIZARD_READY_SETUP { get { return "Ready to Set Up"; } }
        public static string IDS_WIZARD_NO_RIGHTS { get { return "Not Enough Rights"; } }
        /// <summary>
        /// This prompt carries a %IDS_...% marker and needs the same substitution as the no-rights
        /// message.
        /// </summary>
        public static string IDS_WIZARD_CONNECTDB_PROMPT { get { return "Select the %IDS_BARTENDER% database to connect to:"; } }
        /// <summary>
        /// The three progress texts end in an ellipsis and take no format arguments.
        /// </summary>
        public static string IDS_UPGRADING_DB { get { return "Upgrading the database..."; } }
        public static string IDS_CREATING_DB { get { return "Creating the database..."; } }
        public static string IDS_CONNECTING_DB { get { return "Connecting to the database..."; } }
        /// <summary>
        /// This heading goes with the validation messages below, whose {0} receives the offending
        /// character or sequence; string.Format does not parse braces inside an argument, so any
        /// character can be passed.
        /// </summary>
        public static string IDS_DB_INVALIDNAME { get { return "Invalid database name"; } }
        /// <summary>{0} the character.</summary>
        public static string IDS_DB_INVALIDCHAR { get { return "The character '{0}' cannot be used in a database name."; } }
        /// <summary>{0} the character.</summary>
        public static string IDS_DB_INVALIDFIRSTCHAR { get { return "A database name cannot start with '{0}'."; } }
        /// <summary>{0} the characters.</summary>
        public static string IDS_DB_INVALIDCHARSEQUENCE { get { return "A database name cannot contain '{0}'."; } }
        public static string IDS_DBCMDERR { get { return "The database command failed."; } }
        /// <summary>
        /// The trailing space is part of the value, so whatever is concatenated after it stays
        /// separated from the last word.
        /// </summary>
        public static string IDS_EXECUTESQLSCRIPT { get { return "Executing SQL script "; } }
        /// <summary>{0} first line, {1} last line.</summary>
        public static string IDS_LINEBLOCK { get { return "(lines {0} to {1})"; } }
        public static string IDS_NOSQLSERVERREGISTRY { get { return "SQL Server is not registered on this computer."; } }
        /// <summary>
        /// This uses file-dialog filter syntax: description|pattern pairs joined by '|', here two
        /// pairs. The count of '|' must stay odd, or a FileDialog rejects the filter.
        /// </summary>
        public static string IDS_SQL_EXPRESS_FILTER { get { return "SQL Server Express installer (*.exe)|*.exe|All files (*.*)|*.*"; } }
        /// <summary>
        /// This filter uses the same description|pattern pair format as the one above.
        /// </summary>
        public static string IDS_SQL_EXPRESS_FILTER_WINDOWS8 { get { return "SQL Server Express installer (*.exe)|*.exe|All files (*.*)|*.*"; } }
        public static string IDS_SQL_EXPRESS_PROMPT { get { return "Select the SQL Server Express installer"; } }
        /// <summary>
        /// These three are plain names of Windows releases with their service packs, with no
        /// markers or format items.
        /// </summary>
        public static string IDS_W2KSP4 { get { return "Windows 2000 Service Pack 4"; } }
        public static string IDS_WINXPSP2 { get { return "Windows XP Service Pack 2"; } }
        public static string IDS_W2K3SP1 { get { return "Windows Server 2003 Service Pack 1"; } }
    }
}
