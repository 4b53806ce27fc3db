/*
 * Holds the fixed English texts that the database wizard writes to its log. Each one is a static
 * read-only property that returns a literal, so nothing is cached or shared and the properties can
 * be read in any order. Most of them are composite format strings with numbered {n} placeholders,
 * and they only read correctly once those are filled, as string.Format does. The few without
 * placeholders are whole sentences or names.
 */
using System;

namespace Seagull.BtSystem.Wizard.LogDb
{
    //
    // No encapsulations since it is internal and is used to localize papertrail in DatabaseWizard
    //
    internal class LogStrings
    {
        /// <summary>
        /// Takes one argument, the page being shown. IDS_CLICK_BACK and IDS_CLICK_NEXT take the
        /// same single argument for the page reached through the Back and Next buttons.
        /// </summary>
        internal static string IDS_ACTIVE_PAGE
        {
            get
            {
                return "Active the Page {0}";
            }
        }

        internal static string IDS_CLICK_BACK
        {
            get
            {
                return "Back to page {0}";
            }
        }

        internal static string IDS_CLICK_NEXT
        {
            get
            {
                return "Next to Page {0}";
            }
        }

        /// <summary>
        /// The trailing ellipsis marks a step still in progress. The outcome has its own messages,
        /// IDS_IS_CONNECTED and IDS_IS_NOT_CONNECTED.
        /// </summary>
        internal static string IDS_CONNECTING 
        {
            get
            {
                return "Connecting to {0}...";
            }
        }

        internal static string IDS_CONNECTION_STRING
        {
            get
            {
                return "Connection string: {0}";
            }
        }

        internal static string IDS_DATABASE_DOES_NOT_EXIST
        {
            get
            {
                return "Database {0} does not exist. Creating...";
            }
        }

        internal static string IDS_DATABASE_SCHEMA_CREATED
        {
            get
            {
                return "Database schema created.";
            }
        }

        internal static string IDS_DATABASE_SCHEMA_NOT_CREATED
        {
            get
            {
                return "Database schema was not created.";
            }
        }

        internal static string IDS_DATABASE_SCRIPT_COMPLETED
        {
            get
            {
                return "Database script completed.";
            }
        }

        /// <summary>
        /// Takes two arguments in this order: the database version, then the wizard version.
        /// IDS_WIZARD_VERSION_IS_NEWER takes them the other way round, so a call site that mixes
        /// the two up turns the sentence around.
        /// </summary>
        internal static string IDS_DATABASE_VERSION_IS_NEWER
        {
            get
            {
                return "The database version {0} is newer or equal to Wizard version {1}.";
            }
        }

        internal static string IDS_DATASERVICE
        {
            get
            {
                return "Data Service";
            }
        }

        internal static string IDS_DATASERVICE_NAME
        {
            get
            {
                return "BarTender System Service";
            }
        }

        /// <summary>
        /// Takes four arguments. {0} and {1} are joined by a single space before the word
        /// databases, {2} is the SQL instance and {3} the total. For example, 3, "X",
        /// "HOST\SQLEXPRESS" and 10 give "3 X databases were found in SQL instance HOST\SQLEXPRESS
        /// out of a total of 10 databases."
        /// </summary>
        internal static string IDS_FOUND_DATABASES_IN_DATABASES
        {
            get
            {
                return "{0} {1} databases were found in SQL instance {2} out of a total of {3} databases.";                
            }
        }

        internal static string IDS_FOUND_LOCAL_INSTANCE
        {
            get
            {
                return "Found local SQL instance: {0}";
            }
        }

        internal static string IDS_INSTALLING_LOCAL_INSTANCE
        {
            get
            {
                return "Installing SQL Express on {0}...";
            }
        }

        internal static string IDS_IS_CONNECTED
        {
            get
            {
                return "Successfully connected to {0} on {1}.";
            }
        }

        /// <summary>
        /// {1} is appended after two spaces. An empty second argument therefore leaves the sentence
        /// ending in two spaces.
        /// </summary>
        internal static string IDS_IS_NOT_CONNECTED
        {
            get
            {
                return "{0} is not connected.  {1}";
            }
        }

        /// <summary>
        /// The two arguments are separated by exactly one space, so with an empty {1} the text ends
        /// in a single space.
        /// </summary>
        internal static string IDS_LAUNCHING
        {
            get
            {
                return "Executing {0} {1}";
            }
        }

        internal static string IDS_MAINTENANCE_DISABLED
        {
            get
            {
                return "Maintenance is disabled.";
            }
        }

        internal static string IDS_MAINTENANCE_ENABLED
        {
            get
            {
                return "Maintenance is enabled.";
            }
        }

        /// <summary>
        /// {0} is a count. The text always reads "actions" and does not change to a singular for 1.
        /// IDS_MAINTENANCE_HAS_TASKS below works the same way.
        /// </summary>
        internal static string IDS_MAINTENANCE_HAS_ACTIONS
        {
            get
            {
                return "Maintenance has {0} actions.";
            }
        }

        internal static string IDS_MAINTENANCE_HAS_TASKS
        {
            get
            {
                return "Maintenance has {0} tasks.";
            }
        }

        internal static string IDS_NAVIGATE_TO
        {
            get
            {
                return "SQL Download: Navigate to URL {0}";
            }
        }

        internal static string IDS_NO_CONNECT_INFO
        {
            get
            {
                return "A connection string has not been specified. Using default.";
            }
        }

        internal static string IDS_REMOTE_DATABASE_EDITION_CHECK
        {
            get
            {
                return "Remote database connection not allowed.";
            }
        }

        /// <summary>
        /// The literal "(s)" is glued directly to the argument. For example, "Database" gives
        /// "Searching for Database(s)...".
        /// </summary>
        internal static string IDS_SEARCHING_EXISTING_DATABASE
        {
            get
            {
                return "Searching for {0}(s)...";
            }
        }

        internal static string IDS_SEARCHING_FOR_LOCAL_INSTANCES
        {
            get
            {
                return "Searching for local SQL instance(s)...";
            }
        }

        internal static string IDS_SEARCHING_FOR_REMOTE_INSTANCES
        {
            get
            {
                return "Searching for remote SQL instance(s)...";
            }
        }

        internal static string IDS_SERVICE_CLIENT_IS_DISCONNECTED
        {
            get
            {
                return "{0} client is disconnected.";
            }
        }

        internal static string IDS_SERVICE_IS_ACCESS
        {
            get
            {
                return "Accessing Database...";
            }
        }

        internal static string IDS_SERVICE_IS_CONFIGURED
        {
            get
            {
                return "{0} is configured.";
            }
        }

        /// <summary>
        /// $(dbname) is plain text here, because string.Format only replaces brace placeholders.
        /// "MyDb" therefore gives "Set $(dbname) = MyDb"; IDS_SET_INSTANCE_NAME behaves the same
        /// way.
        /// </summary>
        internal static string IDS_SET_DBNAME
        {
            get
            {
                return "Set $(dbname) = {0}";
            }
        }

        internal static string IDS_SET_INSTANCE_NAME
        {
            get
            {
                return "Set $(instanceName) = {0}";
            }
        }

        internal static string IDS_SETTING_UP_SERVICE_DATABASE 
        {
            get
            {
                return "Setting up {0}...";
            }
        }

        internal static string IDS_SHOWING_SQL_INSTALLATION_FAILURE
        {
            get
            {
                return "SQL Installation Report ({0})";
            }
        }

        /// <summary>
        /// Takes two arguments, the name first and the type second. The literal ends with a space
        /// after {1}.
        /// </summary>
        internal static string IDS_SPECIFIED_DATABASE
        {
            get
            {
                return "Name: {0}, Type: {1} ";
            }
        }

        internal static string IDS_SPECIFIED_DATABASE_IS_NON_DATABASE
        {
            // {1} falls between "non" and "Database". For example, "Db1" and "SQL" give "The
            // specified database Db1 is a non SQL Database."
            get
            {
                return "The specified database {0} is a non {1} Database.";
            }
        }

        internal static string IDS_SQL_DATABASE 
        {
            get
            {
                return "SQL Database";
            }
        }

        internal static string IDS_SQL_EXPRESS_HAS_BEEN_INSTALLED
        {
            get
            {
                return "SQL Express installation completed.";
            }
        }

        internal static string IDS_SUBMITTING_TO_SERVICE
        {
            get
            {
                return "Submitting to {0}...";
            }
        }

        internal static string IDS_SYSTEM_DATABASE
        {
            get
            {
                return "BarTender System Database";
            }
        }

        internal static string IDS_SYSTEM_DATABASE_WIZARD_NAME
        {
            get
            {
                return "System Database Setup Wizard";
            }
        }

        internal static string IDS_TESTDB_CONNECTED
        {
            get
            {
                return "Successfully connected to SQL instance {0}";
            }
        }

        internal static string IDS_USING_DATABASE_SCRIPT_FROM 
        {
            get
            {
                return "Database script: {0}";
            }
        }

        internal static string IDS_VERIFYING_SPECIFIED_DATABASE
        {
            get
            {
                return "Verifying database {0}...";
            }
        }

        /// <summary>
        /// Needs thirteen arguments, indexes 0 through 12, otherwise string.Format throws
        /// FormatException. {12} is shown on the third line but is the last index, so the edition
        /// must be passed thirteenth. {2} uses the pattern MM/dd/yy,hh:mm:ss, where hh is a 12-hour
        /// clock with no AM/PM marker, so 14:05:09 prints as 02:05:09. Lines are split by \r\n, and
        /// the values are lined up with spaces (plus a tab on Time and User).
        /// </summary>
        internal static string IDS_WIZARD_LOG_HEADINGS
        {
            get
            {
                return "{0} Log\r\nVersion:      {1}\r\nEdition:      {12}\r\nTime: \t      {2:MM/dd/yy,hh:mm:ss}\r\nUser: \t      {3}\r\nComputer:     {4}\r\nOS:           {5}\r\nOS Language:  {6} ({7})\r\nUI Language:  {8} ({9})\r\nCurrent Dir:  {10}\r\nCommand Line: {11}";                
            }
        }

        /// <summary>
        /// Takes the wizard version first and the database version second, the reverse of
        /// IDS_DATABASE_VERSION_IS_NEWER.
        /// </summary>
        internal static string IDS_WIZARD_VERSION_IS_NEWER
        {
            get
            {
                return "Wizard version {0} is newer than the database version {1}.";
            }
        }
    }
}
