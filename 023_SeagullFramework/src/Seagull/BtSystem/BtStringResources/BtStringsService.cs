/*
 * Texts of the data service: its description, failure notices, print-job progress templates and
 * the reasons a printer status is unknown, each a static property returning a literal. This part
 * also holds Culture, the one settable member of BtStrings. None of the getters here or in the
 * other BtStrings files reads Culture, so they return the same English whatever it holds.
 */
using System.Globalization;

namespace Seagull.BtSystem.BtStringResources
{
    /// <summary>
    /// The texts of the data service (parts 010 and 018). {0} job name and {1} spooler id where a
    /// job text takes arguments.
    /// </summary>
    public static partial class BtStrings
    {
        /// <summary>The culture the texts are for (the service follows the suite's language setting).</summary>
        public static CultureInfo Culture { get; set; } = CultureInfo.CurrentUICulture;

        /// <summary>
        /// Culture is read from CultureInfo.CurrentUICulture once, during type initialization, and
        /// later UI culture changes reach it only if it is set again.
        /// </summary>
        public static string IDS_DATASERVICE_DESCRIPTION { get { return "Keeps the system database: logs print jobs and messages, and runs its maintenance plans."; } }
        /// <summary>
        /// string.Format(IDS_ERROR_MESSAGE, "timeout") gives "Error: timeout".
        /// </summary>
        public static string IDS_ERROR_MESSAGE { get { return "Error: {0}"; } }
        public static string IDS_BARTENDER_HISTORY_EXPLORER_NAME { get { return "History Explorer"; } }
        public static string IDS_REPRINT_CONSOLE_APP_NAME { get { return "Reprint Console"; } }
        public static string IDS_SYSTEM_DATABASE_WIZARD_NAME { get { return "System Database Wizard"; } }
        public static string IDS_SYSTEM_DB_SETUP_NAME { get { return "System Database Setup"; } }
        /// <summary>
        /// The IDS_CANNOT_ texts have no placeholders and no closing period.
        /// </summary>
        public static string IDS_CANNOT_LOAD_SERVICE_OPTIONS_FROM_FILE { get { return "The service options could not be loaded from their file"; } }
        public static string IDS_CANNOT_CREATE_TCPIP_CHANNEL { get { return "The TCP/IP channel could not be created"; } }
        public static string IDS_CANNOT_CREATE_IPC_CHANNEL { get { return "The IPC channel could not be created"; } }
        public static string IDS_CANNOT_REGISTER_REMOTE_SERVICE_TYPES { get { return "The remote service types could not be registered"; } }
        public static string IDS_CANNOT_ADD_NEW_PRINT_JOB { get { return "The new print job could not be added"; } }
        public static string IDS_CANNOT_REMOVE_PRINT_JOB { get { return "The print job could not be removed"; } }
        public static string IDS_CANNOT_REMOVE_PRINT_JOB_EVENT_HANDLERS { get { return "The print job's event handlers could not be removed"; } }
        public static string IDS_CANNOT_SUBMIT_PRINT_JOB_STATUS_EVENT { get { return "The print job status event could not be submitted"; } }
        public static string IDS_CANNOT_LOG_JOB_EVENT { get { return "The job event could not be logged"; } }
        public static string IDS_CLOSING_DAL { get { return "Closing the print job monitor"; } }
        public static string IDS_DAL_GC_ERROR { get { return "Releasing pending print jobs failed"; } }
        /// <summary>
        /// An example for the job templates from here through IDS_JOB_STATUS_CHANGED:
        /// string.Format(IDS_COMPLETED_PRINT_JOB, "Batch A", 42) gives: Print job "Batch A" (42)
        /// completed.
        /// </summary>
        public static string IDS_COMPLETED_PRINT_JOB { get { return "Print job \"{0}\" ({1}) completed."; } }
        public static string IDS_CANCELLED_PRINT_JOB { get { return "Print job \"{0}\" ({1}) was cancelled."; } }
        public static string IDS_JOB_STARTED { get { return "Print job \"{0}\" ({1}) started."; } }
        public static string IDS_JOB_SENT { get { return "Print job \"{0}\" ({1}) was sent to the printer."; } }
        public static string IDS_JOB_RESUMED { get { return "Print job \"{0}\" ({1}) resumed."; } }
        public static string IDS_JOB_PRINTED { get { return "Print job \"{0}\" ({1}) printed."; } }
        public static string IDS_JOB_PAUSED { get { return "Print job \"{0}\" ({1}) paused."; } }
        public static string IDS_JOB_SPOOLED { get { return "Print job \"{0}\" ({1}) spooled."; } }
        /// <summary>
        /// The IDS_JOB_FINALIZED template after this one prints {1} before {0}: with ("P1", 17) it
        /// gives "Monitoring of the job 17 on P1 ended.", so the printer still goes first in the
        /// argument list.
        /// </summary>
        public static string IDS_JOB_STATUS_CHANGED { get { return "The status of print job \"{0}\" ({1}) changed."; } }
        /// <summary>{0} printer, {1} spooler id.</summary>
        public static string IDS_JOB_FINALIZED { get { return "Monitoring of the job {1} on {0} ended."; } }
        /// <summary>{0} computer, {1} error type, {2} message.</summary>
        public static string IDS_EVENT_MONITOR_ERROR { get { return "Printer monitor error on {0} ({1}): {2}"; } }
        /// <summary>
        /// Short field names for the job and the printer, with no placeholders.
        /// </summary>
        public static string IDS_JOB_ID { get { return "Job ID"; } }
        public static string IDS_PRINTER_NAME { get { return "Printer name"; } }
        public static string IDS_PRINTER_STATUS { get { return "Printer status"; } }
        /// <summary>
        /// Each IDS_UNKNOWN_ text starts with "Unknown: " and then gives one reason, so each reads
        /// as an unknown status plus its cause.
        /// </summary>
        public static string IDS_UNKNOWN_STATUS { get { return "Unknown: the status of this printer is not monitored"; } }
        public static string IDS_UNKNOWN_INVALID_JOB { get { return "Unknown: the print job could not be monitored"; } }
        public static string IDS_UNKNOWN_STATUS_NEVER_RECEIVED { get { return "Unknown: no final status was received"; } }
        public static string IDS_UNKNOWN_NO_COMPUTER { get { return "Unknown: the printer's computer was not found"; } }
        public static string IDS_UNKNOWN_MAESTRO_NOT_INSTALLED { get { return "Unknown: the printer monitor is not installed on the printer's computer"; } }
        public static string IDS_UNKNOWN_MAESTRO_NOT_RESPONDING { get { return "Unknown: the printer monitor on the printer's computer does not respond"; } }
        public static string IDS_UNKNOWN_MAESTRO_NOT_RUNNING { get { return "Unknown: the printer monitor on the printer's computer is not running"; } }
    }
}
