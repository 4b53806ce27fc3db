/*
 * Holds the application's persisted settings as typed properties over the ApplicationSettingsBase
 * indexer, with storage handled by ConfigSettingsProvider. Each property reads and writes the slot
 * whose key equals its own name and casts the stored object back to the property type; when
 * nothing is stored, the DefaultSettingValue string supplies the value. A few getters do more than
 * read: ShowSplash and SiteDefaultPrinter can be overridden from the command line through the two
 * parsing helpers near the end, SiteTitle falls back to a resource string, and PublicLibraries
 * creates and stores an empty collection on first use. Two integer setters clamp values below 1 up
 * to 1.
 */
namespace PrintStation.Support {
    using System;
    using System.Runtime.CompilerServices;
    using System.Configuration;
    using System.Collections.Generic;

    using System.Windows;
    using PrintStation.UI.Windows;

    /// <summary>
    /// Stores all settings that Print Station application uses to determine information.
    /// </summary>
    [SettingsProvider(typeof(ConfigSettingsProvider))]
    public class AppData : ApplicationSettingsBase {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// 
        public AppData() {
        }
        #region Settings
        #region Application Settings

        /// <summary>
        /// used to initialize the Site Options window if the program has never ran with this version of
        /// Print Station. This is so the shipped defaults can be overwritten with self registered sites
        /// that the user may encompass.
        /// </summary>
        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("true")]
        public bool FirstRun {
            get {
                // The indexer key must match the property name exactly, because
                // ApplicationSettingsBase registers each setting under its property name and
                // throws SettingsPropertyNotFoundException for an unknown key; every property
                // below keeps this pairing, so renaming one means renaming its key too.
                return (bool)(this["FirstRun"]);
            }
            set {
                this["FirstRun"] = value;
            }
        }

        /// <summary>
        /// Application-scoped like most settings here, so one value serves every user of the
        /// installation; the default is true.
        /// </summary>
        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("true")]
        public bool ShowSplash {
            get {
                // The stored value is only the fallback. A /NoSplash argument forces false and
                // /-NoSplash forces true, whatever is stored. For example, with false stored and
                // /-NoSplash given, suppressSplash is false and the getter returns true. The
                // setter writes only the stored value, so an override never persists.
                bool show = (bool)this["ShowSplash"];
                bool? suppressSplash = GetCommandLineToggle("NoSplash");
                if (suppressSplash != null)
                    show = !suppressSplash.Value;
                return show;
            }
            set {
                this["ShowSplash"] = value;
            }
        }

        /// <summary>
        /// A plain stored flag with no command-line override; false unless changed.
        /// </summary>
        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("false")]
        public bool ShowFullScreenAtStartup {
            get {
                return (bool)this["ShowFullScreenAtStartup"];
            }
            set {
                this["ShowFullScreenAtStartup"] = value;
            }
        }

        /// <summary>
        /// Like every bool here, the getter unboxes the stored object, so the provider must return
        /// a bool and not its text, or the cast throws InvalidCastException.
        /// </summary>
        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("false")]
        public bool RequireAdminPasswordToExitFullscreen {
            get {
                return (bool)this["RequireAdminPasswordToExitFullscreen"];
            }
            set {
                this["RequireAdminPasswordToExitFullscreen"] = value;
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("true")]
        public bool EnableDocumentSearch {
            get {
                return (bool)this["EnableDocumentSearch"];
            }
            set {
                this["EnableDocumentSearch"] = value;
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("true")]
        public bool EnableDocumentPrintPreview {
            get {
                return (bool)this["EnableDocumentPrintPreview"];
            }
            set {
                this["EnableDocumentPrintPreview"] = value;
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("true")]
        public bool AllowChangingViewOptions {
            get {
                return (bool)this["AllowChangingViewOptions"];
            }
            set {
                this["AllowChangingViewOptions"] = value;
            }
        }

        /// <summary>
        /// User-scoped, unlike its application-scoped neighbours in this region. The default text
        /// Thumbnail is turned into the enum by member name, so it must stay in step with SiteView.
        /// </summary>
        [UserScopedSettingAttribute()]
        [DefaultSettingValueAttribute("Thumbnail")]
        public SiteView CurrentSiteView {
            get {
                return (SiteView)this["CurrentSiteView"];
            }
            set {
                this["CurrentSiteView"] = value;
            }
        }

        /// <summary>
        /// The default text SingleClick is converted to ClickMethod by member name; renaming that
        /// member would break the default.
        /// </summary>
        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("SingleClick")]
        public ClickMethod ClickPrintMethod {
            get {
                return (ClickMethod)this["ClickPrintMethod"];
            }
            set {
                this["ClickPrintMethod"] = value;
            }
        }

        /// <summary>
        /// No range check in the setter, so zero or negative values are stored as given.
        /// </summary>
        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("1500")]
        public int ClickWaitMilliseconds {
            get {
                return (int)this["ClickWaitMilliseconds"];
            }
            set {
                this["ClickWaitMilliseconds"] = value;
            }
        }

        /// <summary>
        /// The default picks the middle of the three SeverityLevel members; the text must name a
        /// member of that enum.
        /// </summary>
        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("ErrorsAndWarnings")]
        public SeverityLevel MessageSeverityLevel {
            get {
                return (SeverityLevel)this["MessageSeverityLevel"];
            }
            set {
                this["MessageSeverityLevel"] = value;
            }
        }

        /// <summary>
        /// Stored separately from ShowFullScreenAtStartup; nothing in this class ties the two
        /// together.
        /// </summary>
        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("true")]
        public bool ShowToolbarInFullScreen {
            get {
                return (bool)this["ShowToolbarInFullScreen"];
            }
            set {
                this["ShowToolbarInFullScreen"] = value;
            }
        }

        #endregion


        /// <summary>
        /// Gate for SiteTitle below: while this is false, the stored title is never returned.
        /// </summary>
        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("false")]
        public bool OverrideDefaultTitle {
            get {
                return (bool)this["OverrideDefaultTitle"];
            }
            set {
                this["OverrideDefaultTitle"] = value;
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("")]
        public string SiteTitle {
            get {
                // Both settings are needed for a custom title. With OverrideDefaultTitle true and
                // "Shipping" stored, the getter returns "Shipping"; with it false, the resource
                // title comes back whatever is stored.
                if (OverrideDefaultTitle == false) {
                    return PrintStation.Properties.Resources.Control_DefaultTitle;
                }

                return (string)this["SiteTitle"];
            }
            set {
                this["SiteTitle"] = value;
            }
        }

        /// <summary>
        /// Read and written as a plain string with an empty default, like the other string
        /// settings.
        /// </summary>
        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("")]
        public string AdminPassword {
            get {
                return (string)this["AdminPassword"];
            }
            set {
                this["AdminPassword"] = value;
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("")]
        public string SiteDefaultPrinter {
            get {
                string defaultPrinter = (string)this["SiteDefaultPrinter"];

                // A /DefaultPrinter=name argument wins over the stored printer. For example,
                // /DefaultPrinter=Dock2 returns "Dock2". No such argument, or nothing after the
                // equals sign, leaves the stored name. The setter never sees the argument, so it
                // is not persisted.
                string printerNameOverride = GetCommandLineString("DefaultPrinter");
                if (!string.IsNullOrEmpty(printerNameOverride))
                    defaultPrinter = printerNameOverride;

                return defaultPrinter;
            }
            set {
                this["SiteDefaultPrinter"] = value;
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("true")]
        public bool SiteShowPrintWizard {
            get {
                return (bool)this["SiteShowPrintWizard"];
            }
            set {
                this["SiteShowPrintWizard"] = value;
            }
        }

        /// <summary>
        /// Defaults to false, so the quantity stays enabled unless this is set.
        /// </summary>
        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("false")]
        public bool DisablePrintQuantity {
            get {
                return (bool)this["DisablePrintQuantity"];
            }
            set {
                this["DisablePrintQuantity"] = value;
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("true")]
        public bool AllowPrinterSelection {
            get {
                return (bool)this["AllowPrinterSelection"];
            }
            set {
                this["AllowPrinterSelection"] = value;
            }
        }

        /// <summary>
        /// The default text "100" is converted to double, so the getter's cast relies on the stored
        /// object being a double; the setter's cast keeps any assigned value in that type.
        /// </summary>
        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("100")]
        public double PrintDialogScale {
            get {
                return (double)this["PrintDialogScale"];
            }
            set {
                this["PrintDialogScale"] = (double)value;
            }
        }

        /// <summary>
        /// Neither size setter checks its range; both integers are stored as given.
        /// </summary>
        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("400")]
        public int ThumbnailCreateSize {
            get {
                return (int)this["ThumbnailCreateSize"];
            }
            set {
                this["ThumbnailCreateSize"] = value;
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("85")]
        public int ThumbnailDecodeSize {
            get {
                return (int)this["ThumbnailDecodeSize"];
            }
            set {
                this["ThumbnailDecodeSize"] = value;
            }
        }

        /// <summary>
        /// No lower bound is enforced on the column count, unlike the two clamped integers below.
        /// </summary>
        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("3")]
        public int TileViewColumns {
            get {
                return (int)this["TileViewColumns"];
            }
            set {
                this["TileViewColumns"] = value;
            }
        }


        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("true")]
        public bool LimitOpenDocuments {
            get {
                return (bool)this["LimitOpenDocuments"];
            }
            set {
                this["LimitOpenDocuments"] = value;
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("1")]
        public int OpenDocumentLimit {
            get {
                return (int)this["OpenDocumentLimit"];
            }
            set {
                // Clamps on write: 0 or -3 becomes 1, while 4 is stored as 4. The getter does no
                // check, so a value placed in storage by other means comes back unchanged.
                this["OpenDocumentLimit"] = (value > 0 ? value : 1);
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("false")]
        public bool CloseUnusedDocuments {
            get {
                return (bool)this["CloseUnusedDocuments"];
            }
            set {
                this["CloseUnusedDocuments"] = value;
            }
        }

        /// <summary>
        /// Defaults to 5; the setter clamps the same way as OpenDocumentLimit, so -2 is stored as
        /// 1.
        /// </summary>
        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("5")]
        public int OpenDocumentIdleTime {
            get {
                return (int)this["OpenDocumentIdleTime"];
            }
            set {
                this["OpenDocumentIdleTime"] = (value > 0 ? value : 1);
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("false")]
        public bool OpenDocumentsOnStartup {
            get {
                return (bool)this["OpenDocumentsOnStartup"];
            }
            set {
                this["OpenDocumentsOnStartup"] = value;
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("false")]
        public bool ShowFolders {
            get {
                return (bool)this["ShowFolders"];
            }
            set {
                this["ShowFolders"] = value;
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("false")]
        public bool ShowNavigationTree {
            get {
                return (bool)this["ShowNavigationTree"];
            }
            set {
                this["ShowNavigationTree"] = value;
            }
        }

        /// <summary>
        /// Declares no default value, as do the window position, window state, MRU, library id,
        /// sort order and last-path settings below.
        /// </summary>
        [ApplicationScopedSettingAttribute()]
        public ImageDockLocation ImageLocation {
            get {
                return (ImageDockLocation)this["ImageLocation"];
            }
            set {
                this["ImageLocation"] = value;
            }
        }

        #region User Settings

        /// <summary>
        /// User-scoped with a default of 160, stored as a double in the same way as
        /// PrintDialogScale.
        /// </summary>
        [UserScopedSettingAttribute()]
        [DefaultSettingValueAttribute("160")]
        public double ZoomLevel {
            get {
                return (double)this["ZoomLevel"];
            }
            set {
                this["ZoomLevel"] = (double)value;
            }
        }

        /// <summary>
        /// Its type is an enum nested in PrintStationSetupWindow, which is why that window's
        /// namespace is imported; the default text must name one of its members.
        /// </summary>
        [UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("General")]
        public  PrintStationSetupWindow.OptionsTab LastSetupTab {
            get {
                return  (PrintStationSetupWindow.OptionsTab)(this["LastSetupTab"]);
            }
            set {
                this["LastSetupTab"] = value;
            }
        }

        /// <summary>
        /// Per-user memory of the last chosen order; the default text ByName names the first
        /// ArrangeItems member.
        /// </summary>
        [UserScopedSettingAttribute()]
        [DefaultSettingValueAttribute("ByName")]
        public ArrangeItems LastArrangeItems {
            get {
                return (ArrangeItems)this["LastArrangeItems"];
            }
            set {
                this["LastArrangeItems"] = value;
            }
        }

        [UserScopedSettingAttribute()]
        [DefaultSettingValueAttribute("200")]
        public double LastMessageWindowWidth {
            get {
                return (double)this["LastMessageWindowWidth"];
            }
            set {
                this["LastMessageWindowWidth"] = (double)value;
            }
        }

        /// <summary>
        /// Rect and WindowState are WPF types, so the provider has to be able to round-trip them;
        /// both are user-scoped so each user keeps their own window placement.
        /// </summary>
        [UserScopedSettingAttribute()]
        public Rect LastMainWindowPositionAndSize {
            get {
                return (Rect)this["LastMainWindowPositionAndSize"];
            }
            set {
                this["LastMainWindowPositionAndSize"] = value;
            }
        }

        [UserScopedSettingAttribute()]
        public System.Windows.WindowState LastMainWindowState {
            get {
                return (System.Windows.WindowState)this["LastMainWindowState"];
            }
            set {
                this["LastMainWindowState"] = value;
            }
        }

        [UserScopedSettingAttribute()]
        public string[] MRU {
            get {
                return (string[])this["MRU"];
            }
            set {
                this["MRU"] = value;
            }
        }

        /// <summary>
        /// Holds a Guid identifying the last library shown; it has no default, so the first run
        /// relies on whatever the provider yields for an unset value.
        /// </summary>
        [UserScopedSettingAttribute()]
        public System.Guid LastDocumentLibraryDisplayedId {
            get {
                return (System.Guid)this["LastDocumentLibraryDisplayedId"];
            }
            set {
                this["LastDocumentLibraryDisplayedId"] = value;
            }
        }

        [UserScopedSettingAttribute()]
        public List<Guid> LibrarySortOrder {
            get {
                return (List<Guid>)this["LibrarySortOrder"];
            }
            set {
                this["LibrarySortOrder"] = value;
            }
        }

        [UserScopedSettingAttribute()]
        public string LastSitePathShown {
            get {
                return (string)this["LastSitePathShown"];
            }
            set {
                this["LastSitePathShown"] = value;
            }
        }
        #endregion


        /// <summary>
        /// Application-scoped, so the library list is shared rather than kept per user.
        /// </summary>
        [ApplicationScopedSetting()]
        public PrintSites PublicLibraries {
            get {
                // The `as` cast turns a missing or wrongly typed value into null. The getter then
                // creates an empty PrintSites and stores it through the setter, so callers get a
                // non-null collection, and later reads return that same stored instance until it
                // is replaced.
                PrintSites printSites = this["PublicLibraries"] as PrintSites;
                if (printSites == null) {
                    printSites = new PrintSites();
                    this.PublicLibraries = printSites;
                }
                return printSites;
            }
            set {
                this["PublicLibraries"] = value;
            }
        }
        #endregion


        #region Origin Settings
        /// <summary>
        /// File Information Enabled
        /// </summary>
        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("true")]
        public bool ShowFileInformation {
            get {
                return (bool)this["ShowFileInformation"];
            }
            set {
                this["ShowFileInformation"] = value;
            }
        }

        /// <summary>
        /// Show file comments
        /// </summary>
        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("true")]
        public bool ShowFileComments {
            get {
                return (bool)this["ShowFileComments"];
            }
            set {
                this["ShowFileComments"] = value;
            }
        }

        /// <summary>
        /// Removes the need for the mouse to hover over the help button
        /// By default this is turned on
        /// </summary>
        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("true")]
        public bool ShowInformationOnHover {
            get {
                return (bool)this["ShowInformationOnHover"];
            }
            set {
                this["ShowInformationOnHover"] = value;
            }
        }
        #endregion

        /// <summary>
        /// Scans the raw arguments for the first one starting with "/name=", compared without
        /// regard to case, and returns the text after the equals sign. For example,
        /// "/DEFAULTPRINTER=A" matches DefaultPrinter and yields "A". The result is null when
        /// nothing matches and empty for "/DefaultPrinter=" with nothing after it. The first
        /// element of GetCommandLineArgs is the program path, and it is scanned like the rest.
        /// </summary>
        private string GetCommandLineString(string argumentName) {
            string searchString = "/" + argumentName + "=";
            string[] arguments = Environment.GetCommandLineArgs();
            foreach (string arg in arguments) {
                if (arg.StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase))
                    return arg.Substring(searchString.Length);
            }
            return null;
        }

        /// <summary>
        /// Three-state result: true for an exact, case-insensitive "/name", false for "/-name",
        /// null when neither appears. Matching covers the whole argument, so "/NoSplashes" matches
        /// nothing. The first matching argument wins, so "/NoSplash /-NoSplash" gives true.
        /// </summary>
        public bool? GetCommandLineToggle(string argumentName) {
            string searchString = "/" + argumentName;
            string searchStringNeg = "/-" + argumentName;
            string[] arguments = Environment.GetCommandLineArgs();
            foreach (string arg in arguments) {
                if (string.Compare(arg, searchString, StringComparison.InvariantCultureIgnoreCase) == 0)
                    return true;

                if (string.Compare(arg, searchStringNeg, StringComparison.InvariantCultureIgnoreCase) == 0)
                    return false;
            }
            return null;
        }

        /// <summary>
        /// Application-scoped, unlike the other Last… values, which are user-scoped, so the last
        /// search term is shared by all users of the installation.
        /// </summary>
        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("")]
        public string LastSearchTerm {
            get {
                return (string)(this["LastSearchTerm"]);
            }
            set {
                this["LastSearchTerm"] = value;
            }
        }
        #region user setting [shared across OE session]
        /// <summary>
        /// Defines how to sort the thumbnails
        /// 'ByName' OR 'ByType'
        /// </summary>
        public enum ArrangeItems {
            /// <summary>
            /// LastArrangeItems defaults to ByName through its member name.
            /// </summary>
            ByName,
            ByType
        }
        #endregion

        /// <summary>
        /// How to respond of the mouse clicks
        /// 'SingleClick' OR 'DoubleClick'
        /// </summary>
        public enum ClickMethod {
            /// <summary>
            /// ClickPrintMethod defaults to SingleClick through its member name.
            /// </summary>
            SingleClick,
            DoubleClick
        }

        /// <summary>
        /// Defines how much status information the client application should show
        /// 'Errors', 'ErrorsAndWarnings', OR 'All'
        /// </summary>
        public enum SeverityLevel {
            /// <summary>
            /// MessageSeverityLevel defaults to ErrorsAndWarnings through its member name.
            /// </summary>
            Errors,
            ErrorsAndWarnings,
            All
        }

        /// <summary>
        /// CurrentSiteView defaults to Thumbnail through its member name.
        /// </summary>
        public enum SiteView {
            Thumbnail,
            Tile
        }

        /// <summary>
        /// User-scoped flag declared after the enums; it behaves like the other stored bools.
        /// </summary>
        [UserScopedSettingAttribute()]
        [DefaultSettingValueAttribute("false")]
        public bool ShowFileExtension {
            get {
                return (bool)this["ShowFileExtension"];
            }
            set {
                this["ShowFileExtension"] = value;
            }
        }

        /// <summary>
        /// Type of ImageLocation, which declares no default value.
        /// </summary>
        public enum ImageDockLocation
        {
            None, OnLeft, OnTop 
        }
    }
}
