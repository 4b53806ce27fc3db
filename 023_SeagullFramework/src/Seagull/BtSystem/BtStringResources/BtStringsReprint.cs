/*
 * Fixed English captions for the print-job panes: report field titles, grid navigator texts, label
 * image states and reprint commands, each a static read-only property returning a literal. These
 * members join the ones declared in the other BtStrings parts of the same namespace. None of these
 * getters reads Culture, so the texts stay the same whatever culture is set. Members with {0} and
 * {1} take string.Format arguments in the order their summaries give.
 */
namespace Seagull.BtSystem.BtStringResources
{
    // The print-job viewer panes and the reprint pane (part 021).
    public static partial class BtStrings
    {
        public static string IDS_LABEL_PRINT_JOBS { get { return "Label Print Jobs"; } }
        public static string IDS_ALL_JOBS { get { return "All Jobs"; } }
        public static string IDS_JOBS_WITH_ERRORS { get { return "Jobs with Errors"; } }
        // Overview report titles.
        public static string IDS_FORMATPATH { get { return "Document Path"; } }
        public static string IDS_FORMATNAME { get { return "Document Name"; } }
        public static string IDS_DOCUMENT_REVISION { get { return "Document Revision"; } }
        /// <summary>
        /// Shown as "Computer"; the title displays the text, not the member name.
        /// </summary>
        public static string IDS_SERVERNAME { get { return "Computer"; } }
        public static string IDS_FORMATMODIFIEDTIME { get { return "Document Modified"; } }
        public static string IDS_SPOOLERID { get { return "Spooler Job ID"; } }
        public static string IDS_CREATED_TIME { get { return "Created"; } }
        public static string IDS_LAST_STATUS { get { return "Last Status"; } }
        public static string IDS_CURRENTJOBSTATUSTIME { get { return "Last Status Time"; } }
        public static string IDS_BARTENDERVERSION { get { return "Version"; } }
        public static string IDS_JOB_NAME { get { return "Job Name"; } }
        public static string IDS_USERNAME { get { return "User"; } }
        public static string IDS_PRINTER { get { return "Printer"; } }
        public static string IDS_MODEL { get { return "Model"; } }
        public static string IDS_COMMENT { get { return "Comment"; } }
        public static string IDS_PORT { get { return "Port"; } }
        public static string IDS_COMMANDLINE { get { return "Command Line"; } }
        public static string IDS_IDENTICALCOPIES { get { return "Identical Copies"; } }
        public static string IDS_SERIALIZEDCOPIES { get { return "Serialized Copies"; } }
        public static string IDS_SET_BY_DATA_SOURCE { get { return "Set by data source"; } }
        public static string IDS_TOTALLABELS { get { return "Total Labels"; } }
        public static string IDS_TOTALPAGES { get { return "Total Pages"; } }
        public static string IDS_LABELWIDTH { get { return "Label Width"; } }
        public static string IDS_LABELHEIGHT { get { return "Label Height"; } }
        public static string IDS_LABELROWS { get { return "Label Rows"; } }
        public static string IDS_LABELCOLUMNS { get { return "Label Columns"; } }
        /// <summary>
        /// Each Allow title below is its own member; nothing builds these texts from a pattern, so
        /// a new setting needs a new property.
        /// </summary>
        public static string IDS_ALLOWFORMATCACHING { get { return "Allow Document Caching"; } }
        public static string IDS_ALLOWGRAPHICCACHING { get { return "Allow Graphic Caching"; } }
        public static string IDS_ALLOWSERIALIZATION { get { return "Allow Serialization"; } }
        public static string IDS_ALLOWSTATICGRAPHICS { get { return "Allow Static Graphics"; } }
        public static string IDS_ALLOWSTATICOBJECTS { get { return "Allow Static Objects"; } }
        public static string IDS_ALLOWVARIABLEDATAOPTIMIZATION { get { return "Allow Variable Data Optimization"; } }
        public static string IDS_WARNWHENUSINGTRUETYPE { get { return "Warn When Using TrueType Fonts"; } }
        public static string IDS_TRUETYPETEXT { get { return "TrueType Text Objects"; } }
        /// <summary>
        /// The 1D and 2D titles differ only in that digit.
        /// </summary>
        public static string IDS_UNSUPPORTED_1D_BAR_CODES { get { return "Unsupported 1D Bar Codes"; } }
        public static string IDS_UNSUPPORTED_2D_BAR_CODES { get { return "Unsupported 2D Bar Codes"; } }
        public static string IDS_LINES { get { return "Lines"; } }
        public static string IDS_BOXES { get { return "Boxes"; } }
        public static string IDS_ELLIPSES { get { return "Ellipses"; } }
        public static string IDS_ACTION { get { return "Action"; } }
        public static string IDS_DATA_ITEM_NAME { get { return "Data Item Name"; } }
        public static string IDS_ITEMTYPE { get { return "Item Type"; } }
        public static string IDS_IGNORECASE { get { return "Ignore Case"; } }
        public static string IDS_NUMBERLABELS { get { return "Number of Labels"; } }
        public static string IDS_OCCURRENCE { get { return "Occurrence"; } }
        public static string IDS_LOGPRINTJOB { get { return "Log Print Job"; } }
        public static string IDS_AUTOPRINTAGAIN { get { return "Print Again Automatically"; } }
        public static string IDS_ENABLEDPRINTERCODEMODIFIER { get { return "Printer Code Modifier"; } }
        /// <summary>
        /// IDS_PRINTTOFILE and IDS_PRINTTOFILEFILENAME are separate titles, one for the option and
        /// one for its file name.
        /// </summary>
        public static string IDS_PRINTTOFILE { get { return "Print to File"; } }
        public static string IDS_PRINTDUPLEX { get { return "Print on Both Sides"; } }
        public static string IDS_PRINTTOFILEFILENAME { get { return "Print File Name"; } }
        public static string IDS_SHOWPRINTERCODE { get { return "Show Printer Code"; } }
        public static string IDS_ENABLEPROMPTING { get { return "Prompting"; } }
        public static string IDS_REFRESHDATABASES { get { return "Refresh Databases"; } }
        // Grids and navigators.
        public static string IDS_COL_FRONT { get { return "Front"; } }
        public static string IDS_COL_BACK { get { return "Back"; } }
        /// <summary>{0} record number, {1} record count.</summary>
        public static string IDS_OBJECT_TEXT_STRING_FORMAT { get { return "Object {0} of {1}"; } }
        /// <summary>{0} record number, {1} record count.</summary>
        public static string IDS_LABEL_TEXT_STRING_FORMAT { get { return "Label {0} of {1}"; } }
        public static string IDS_FIRST_LABEL { get { return "First Label"; } }
        public static string IDS_PREVIOUS_LABEL { get { return "Previous Label"; } }
        public static string IDS_NEXT_LABEL { get { return "Next Label"; } }
        /// <summary>
        /// The page templates after this take one count: string.Format(IDS_NEXT_PREVIEW_PAGE, 4)
        /// gives "Next Page (4 labels)".
        /// </summary>
        public static string IDS_LAST_LABEL { get { return "Last Label"; } }
        /// <summary>{0} labels a page.</summary>
        public static string IDS_NEXT_PREVIEW_PAGE { get { return "Next Page ({0} labels)"; } }
        /// <summary>{0} labels a page.</summary>
        public static string IDS_PREVIOUS_PREVIEW_PAGE { get { return "Previous Page ({0} labels)"; } }
        /// <summary>
        /// A second front/back pair with longer wording; the short column pair above is separate,
        /// so changing one pair leaves the other.
        /// </summary>
        public static string IDS_LABEL_FRONT { get { return "Front of Label"; } }
        public static string IDS_LABEL_BACK { get { return "Back of Label"; } }
        // Label image.
        public static string IDS_LABEL_IMAGE { get { return "Label Image"; } }
        public static string IDS_FROM_DATABASE { get { return "from Database"; } }
        public static string IDS_GENERATED_PREVIEW { get { return "Generated Preview"; } }
        /// <summary>
        /// The label-image texts end with a period when they state a result and with "..." while
        /// work is under way; IDS_LABELIMAGEUNAVAILABLE has neither.
        /// </summary>
        public static string IDS_LABELIMAGEUNAVAILABLE { get { return "No label image available"; } }
        public static string IDS_LABELIMAGE_NOT_FOUND { get { return "The label image was not found in the database."; } }
        public static string IDS_LABELIMAGE_NOT_GENERATED { get { return "The label preview could not be generated."; } }
        public static string IDS_RETRIEVING_LABEL_IMAGE { get { return "Retrieving label image..."; } }
        public static string IDS_PREVIEW_GENERATING { get { return "Generating label preview..."; } }
        public static string IDS_COPY_LABEL_IMAGE { get { return "Copy Label Image"; } }
        public static string IDS_SAVE_LABEL_IMAGE_CONTEXT { get { return "Save Label Image..."; } }
        public static string IDS_REFRESH { get { return "Refresh"; } }
        // Reprint.
        public static string IDS_REPRINT { get { return "Reprint"; } }
        /// <summary>
        /// The reprint and check commands below are plain captions with no placeholders, so they
        /// can be shown without string.Format.
        /// </summary>
        public static string IDS_REPRINT_THIS_LABEL { get { return "Reprint This Label"; } }
        public static string IDS_REPRINT_CHECKED_LABELS { get { return "Reprint Checked Labels"; } }
        public static string IDS_REPRINT_CONTEXT_TOOLTIP { get { return "Prints the label again."; } }
        public static string IDS_CHECK_ALL { get { return "Check All"; } }
        /// <summary>
        /// Reads "Clear All", not "Uncheck All", though IDS_UNCHECK_SELECTED reads "Uncheck
        /// Selected"; search by text, not by name, to find it.
        /// </summary>
        public static string IDS_UNCHECK_ALL { get { return "Clear All"; } }
        public static string IDS_CHECK_SELECTED { get { return "Check Selected"; } }
        public static string IDS_UNCHECK_SELECTED { get { return "Uncheck Selected"; } }
        /// <summary>
        /// The range commands name only a direction and carry no count or placeholder.
        /// </summary>
        public static string IDS_CHECK_TO_BEGINNING { get { return "Check to Beginning"; } }
        public static string IDS_CHECK_TO_END { get { return "Check to End"; } }
    }
}
