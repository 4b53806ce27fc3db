/*
 * Turns a numbered message into text and, when asked, into a modal message box. Each MsgNum member
 * holds its wording in a Description attribute, and a question holds its buttons in a DefaultValue
 * attribute. Both are found by reflection on the member's name. The Show overloads all end in the
 * owner-taking one, which builds the text through GetDescription, picks buttons and icon, and
 * returns the user's choice. GetFormat and GetDescription give the wording without a box.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace Seagull.BtSystem.UI
{
    /// <summary>
    /// The suite's numbered messages: each MsgNum carries its text (with {0}.. for the values) in
    /// its Description, shown in a message box or read as text.
    /// </summary>
    public static partial class SeagullMessage
    {
        /// <summary>
        /// Lookups go through id.ToString() and GetField, so each member needs its own value: with
        /// a shared value, ToString names only one member. Members without a value follow the one
        /// before, so the seven LIB questions take 2013 to 2019 and the first seven members run
        /// from 0 to 6.
        /// </summary>
        public enum MsgNum
        {
            [Description("Cannot connect to the database server {0}.")]
            IDE_MSG_129,
            [Description("The SQL Server Express installer '{0}' was not found.")]
            IDS_SQL_ERR_INVALID_SQL_INSTALLER_PATH,
            [Description("The computer management query failed: {0}")]
            WMIMgtException,
            /// <summary>
            /// Names containing Exc, like this one and the one above, make Show use the Error icon.
            /// </summary>
            [Description("The computer management query was refused: {0}")]
            WMISecExcetion,
            [Description("A database named {0} already exists.")]
            atsDbChekmkDBExists,
            [Description("{0} is not a valid database name.")]
            atsDbChekmkInvalidDbName,
            [Description("Unknown command line switch: {0}")]
            IDS_WIZARD_INVALID_SWITCH,
            // The setup program's (parts 008 and 019); numbered ones keep their number as value.
            [Description("{0} cannot connect to the {1} on this computer ({2}). Make sure the service is running.")]
            IDS_RPC_NO_CONNECTION_E1008 = 1008,
            /// <summary>
            /// The values fill the placeholders in order. Passing fewer than three makes
            /// string.Format throw a FormatException.
            /// </summary>
            [Description("{0} cannot connect to the {1} on {2}. Make sure the service is running there.")]
            IDS_RPC_NO_CONNECTION_E1009 = 1009,
            [Description("The help file {0} was not found.")]
            IDS_HELP_FILE_NOT_FOUND_E1058 = 1058,
            [Description("{0} could not save the settings of the {1}.")]
            IDS_LOG_DATABASE_SERIALIZATION_E1086 = 1086,
            /// <summary>
            /// DefaultValue makes this a question: Show offers Yes and No with the Question icon,
            /// and the caller reads DialogResult.Yes or No.
            /// </summary>
            [Description("The {0} must be upgraded before it can be used. Upgrade it now?"), DefaultValue(MessageBoxButtons.YesNo)]
            IDS_LOG_DATABASE_UPGRADE_QRY1104 = 1104,
            [Description("The {0} was not upgraded and cannot be used until it is.")]
            IDS_LOG_DATABASE_UPGRADE_ROLLBACK_W1105 = 1105,
            [Description("The account {0} does not have the \"{1}\" permission of {2}. The settings are shown read-only.")]
            IDS_INSUFFICIENT_PRIVS_E1107 = 1107,
            [Description("The option /{0} needs a value.")]
            IDS_CMDLINE_MISSING_VALUE_E1119 = 1119,
            [Description("'{0}' cannot be used with /{1}.")]
            IDS_CMDLINE_INVALID_COMBINATION_E1120 = 1120,
            [Description("Invalid command line option: {0}")]
            IDS_CMDLINE_INVALID_OPTION_E1121 = 1121,
            [Description("The account {0} does not have the \"{1}\" permission of {2}; no maintenance was run.")]
            IDS_CMDLINE_INSUFFICIENT_PRIVS_E1122 = 1122,
            [Description("The /{0} operation did not complete.")]
            IDS_CMDLINE_OPERATION_FAILED_E1123 = 1123,
            [Description("The help file {0} was not found.")]
            IDS_CMDLINE_HELP_NOT_FOUND_E1135 = 1135,
            [Description("The help file {0} was not found.")]
            IDS_CANT_FIND_HELP_FILE = 2000,
            [Description("The {0} on {1} refused the settings (access denied).")]
            SAVE_FAIL_ACCESSDENIED_ERR = 2001,
            [Description("The {0} on {1} could not save the settings.")]
            SAVE_FAIL_GENERAL_ERR = 2002,
            [Description("A maintenance plan is running. Run the plan again when it has ended.")]
            RUNNOW_FAIL_RUNNING_ERR = 2003,
            [Description("A maintenance plan is running. Back up the database when it has ended.")]
            BACKUP_FAIL_RUNNING_ERR = 2004,
            [Description("A maintenance plan is running. Restore the database when it has ended.")]
            RESTORE_FAIL_RUNNING_ERR = 2005,
            [Description("A maintenance plan is running. Purge the database when it has ended.")]
            PURGE_FAIL_RUNNING_ERR = 2006,
            [Description("Run the maintenance plan of the {0} now?"), DefaultValue(MessageBoxButtons.OKCancel)]
            START_RUNNOW_QUERY = 2007,
            /// <summary>
            /// The caller must tell Yes, No and Cancel apart.
            /// </summary>
            [Description("Purging deletes the old records of the {0}. Back up the {1} first?\n\nYes backs it up (then purge again), No purges now, Cancel stops."), DefaultValue(MessageBoxButtons.YesNoCancel)]
            START_PURGE_QUERY = 2008,
            [Description("The plan {0} failed: {1}")]
            PLAN_ERROR = 2009,
            [Description("{0} could not start: the {1} on {2} is not running.")]
            SERVICE_NOT_RUNNING = 2010,
            [Description("The plan {0} completed.")]
            PLAN_COMPLETED = 2011,
            [Description("{0} was not found.")]
            IDS_PROGRAM_NOT_FOUND = 2012,
            // The revision-control questions ({0} the file; LIB105: {0} old and {1} new name).
            [Description("{0} is in the library. Would you like to check it out?"), DefaultValue(MessageBoxButtons.OKCancel)]
            LIB100_WouldYouLikeToCheckoutThisFile,
            [Description("{0} has been modified by another user. Yes reloads it, No keeps working on this copy."), DefaultValue(MessageBoxButtons.YesNoCancel)]
            LIB101_ThisFileHasBeenModified,
            [Description("{0} is not the latest revision. Yes gets the latest, No selects a revision."), DefaultValue(MessageBoxButtons.YesNoCancel)]
            LIB102_ThisIsNotTheLatestRevision,
            [Description("{0} is checked out by another user.")]
            LIB103_ThisFileIsCheckedOut,
            [Description("{0} is not in the library now connected to. Go on with it?"), DefaultValue(MessageBoxButtons.YesNo)]
            LIB104_ThisFileNotInLibrary,
            [Description("{0} has been renamed by another user to {1}. Go on with the new name?"), DefaultValue(MessageBoxButtons.OKCancel)]
            LIB105_ThisFileHasBeenRenamed,
            [Description("{0} has been deleted by another user. Yes saves it again, No closes it unsaved."), DefaultValue(MessageBoxButtons.YesNoCancel)]
            LIB106_ThisFileHasBeenDeleted,
            [Description("Unable to show help: {0}")]
            IDS_UNABLE_TO_SHOW_HELP,
            // The print station's (part 022).
            [Description("{0} cannot run: the trial period of this {1} installation has expired.")]
            m1066 = 1066,
            [Description("This installation is licensed as {0}. {1} needs the {2} or a higher edition.")]
            m1067 = 1067,
        }

        /// <summary>
        /// With no owner, the box is not tied to any window.
        /// </summary>
        public static DialogResult Show(MsgNum id, params string[] parameters)
        {
            return Show(null, id, parameters);
        }

        public static DialogResult Show(IWin32Window owner, MsgNum id, params string[] parameters)
        {
            // The Error or Warning choice depends on the member's name alone. Example: IDE_MSG_129
            // starts with IDE_ and gets Error, while IDS_CMDLINE_INVALID_OPTION_E1121 gets
            // Warning.
            MessageBoxIcon icon = id.ToString().StartsWith("IDE_") || id.ToString().Contains("Exc") ? MessageBoxIcon.Error : MessageBoxIcon.Warning;
            // A question (DefaultValue on its MsgNum) has its own buttons; the others only OK.
            FieldInfo field = typeof(MsgNum).GetField(id.ToString());
            // field is null when id is a number that no member names. For example, (MsgNum)5000
            // has the ToString "5000", so the box gets only OK and GetDescription shows that
            // number as its text.
            DefaultValueAttribute buttons = field == null ? null : (DefaultValueAttribute)field.GetCustomAttribute(typeof(DefaultValueAttribute));
            // The caption is the program's ProductName. A question replaces the icon chosen above
            // with Question, so START_PURGE_QUERY shows YesNoCancel with that icon.
            return MessageBox.Show(owner, GetDescription(id, parameters), Application.ProductName,
                buttons == null ? MessageBoxButtons.OK : (MessageBoxButtons)buttons.Value, buttons == null ? icon : MessageBoxIcon.Question);
        }

        public static DialogResult Show(MsgNum id, params object[] parameters)
        {
            // Each value of any type becomes text through Convert.ToString, and a null array
            // becomes no values. A call passing only strings binds to the string[] overload
            // instead.
            return Show(null, id, Array.ConvertAll(parameters ?? new object[0], p => Convert.ToString(p)));
        }

        /// <summary>The message's text with {0}.. where the values go.</summary>
        public static string GetFormat(MsgNum id)
        {
            // Without values, GetDescription returns the wording untouched, so the {0}
            // placeholders stay for the caller to fill.
            return GetDescription(id);
        }

        /// <summary>The message's text with the values put in.</summary>
        public static string GetDescription(MsgNum id, params string[] parameters)
        {
            FieldInfo field = typeof(MsgNum).GetField(id.ToString());
            DescriptionAttribute text = field == null ? null : (DescriptionAttribute)field.GetCustomAttribute(typeof(DescriptionAttribute));
            // A member without a Description shows its own name as text.
            string format = text == null ? id.ToString() : text.Description;
            // Example: IDE_MSG_129 with "SRV1" gives "Cannot connect to the database server
            // SRV1.". With null or no values, the placeholders are kept as written instead of
            // formatted.
            return (parameters == null || parameters.Length == 0) ? format : string.Format(format, parameters);
        }
    }
}
