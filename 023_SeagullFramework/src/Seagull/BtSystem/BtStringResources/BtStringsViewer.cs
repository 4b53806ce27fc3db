/*
 * Fixed captions, status words and record templates for the history viewer, each a static property
 * returning the same literal on every call.
 */
namespace Seagull.BtSystem.BtStringResources
{
    // The history viewer's strings (parts 013, 014, 021).
    public static partial class BtStrings
    {
        public static string IDS_COPY { get { return "Copy"; } }
        public static string IDS_COPY_CELL { get { return "Copy Cell"; } }
        /// <summary>
        /// The tooltips are full sentences ending with a period; the captions around them are not.
        /// </summary>
        public static string IDS_COPY_CELL_TOOLTIP { get { return "Copies the selected cells to the clipboard."; } }
        public static string IDS_COPY_REPORT_TOOLTIP { get { return "Copies the report to the clipboard."; } }
        public static string IDS_COPY_ROW { get { return "Copy Row"; } }
        public static string IDS_ERRORS { get { return "Errors"; } }
        public static string IDS_WARNING { get { return "Warning"; } }
        public static string IDS_WARNINGS { get { return "Warnings"; } }
        public static string IDS_INFORMATION { get { return "Information"; } }
        public static string IDS_MAINT_BTMESSAGES { get { return "Messages"; } }
        public static string IDS_GENERATING { get { return "Generating..."; } }
        public static string IDS_NO_DATA { get { return "No data"; } }
        public static string IDS_NOMESSAGESVIEW { get { return "There are no events for this view."; } }
        /// <summary>
        /// The two templates below share the text "Record {0} of {1}" but are separate members, so
        /// editing one leaves the other as it is; with (7, 30) either gives "Record 7 of 30".
        /// </summary>
        public static string IDS_NOT_AVAILABLE { get { return "Not available"; } }
        /// <summary>{0} record number, {1} record count.</summary>
        public static string IDS_MESSAGE_TEXT_STRING_FORMAT { get { return "Record {0} of {1}"; } }
        /// <summary>{0} record number, {1} record count.</summary>
        public static string IDS_STATUS_TEXT_STRING_FORMAT { get { return "Record {0} of {1}"; } }
        public static string IDS_PRINT { get { return "Print"; } }
        public static string IDS_PRINT_DETAIL_TOOLTIP { get { return "Prints the report."; } }
    }
}
