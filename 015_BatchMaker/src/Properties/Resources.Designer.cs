namespace BatchMaker.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("BatchMaker.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>Looks up a localized string similar to Batch File.</summary>
        internal static string IdsBatchFileDescription {
            get { return ResourceManager.GetString("IdsBatchFileDescription", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Errors.</summary>
        internal static string IdsErrors {
            get { return ResourceManager.GetString("IdsErrors", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Errors and warnings.</summary>
        internal static string IdsErrorsWarnings {
            get { return ResourceManager.GetString("IdsErrorsWarnings", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Errors, warnings and information.</summary>
        internal static string IdsErrorsWarningsInformation {
            get { return ResourceManager.GetString("IdsErrorsWarningsInformation", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Remove the selected label formats from the batch?.</summary>
        internal static string IdsRemoveLabelConfirmation {
            get { return ResourceManager.GetString("IdsRemoveLabelConfirmation", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Batch Maker.</summary>
        internal static string IdsBatchMaker {
            get { return ResourceManager.GetString("IdsBatchMaker", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Untitled.</summary>
        internal static string IdsUntitled {
            get { return ResourceManager.GetString("IdsUntitled", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Label Format.</summary>
        internal static string IdsColumnLabelFormat {
            get { return ResourceManager.GetString("IdsColumnLabelFormat", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Folder.</summary>
        internal static string IdsColumnFolder {
            get { return ResourceManager.GetString("IdsColumnFolder", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Media Handling.</summary>
        internal static string IdsColumnMediaHandling {
            get { return ResourceManager.GetString("IdsColumnMediaHandling", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to &amp;Add....</summary>
        internal static string IdsAdd {
            get { return ResourceManager.GetString("IdsAdd", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to &amp;Remove.</summary>
        internal static string IdsRemove {
            get { return ResourceManager.GetString("IdsRemove", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Move &amp;Up.</summary>
        internal static string IdsMoveUp {
            get { return ResourceManager.GetString("IdsMoveUp", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Move &amp;Down.</summary>
        internal static string IdsMoveDown {
            get { return ResourceManager.GetString("IdsMoveDown", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to &amp;Print.</summary>
        internal static string IdsPrint {
            get { return ResourceManager.GetString("IdsPrint", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Media Handling.</summary>
        internal static string IdsMediaHandling {
            get { return ResourceManager.GetString("IdsMediaHandling", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Action:.</summary>
        internal static string IdsAction {
            get { return ResourceManager.GetString("IdsAction", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Occurrence:.</summary>
        internal static string IdsOccurrence {
            get { return ResourceManager.GetString("IdsOccurrence", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Data item:.</summary>
        internal static string IdsDataItemType {
            get { return ResourceManager.GetString("IdsDataItemType", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Name:.</summary>
        internal static string IdsDataItemName {
            get { return ResourceManager.GetString("IdsDataItemName", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Number of labels:.</summary>
        internal static string IdsNumberOfLabels {
            get { return ResourceManager.GetString("IdsNumberOfLabels", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to &amp;File.</summary>
        internal static string IdsMenuFile {
            get { return ResourceManager.GetString("IdsMenuFile", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to &amp;New.</summary>
        internal static string IdsMenuNew {
            get { return ResourceManager.GetString("IdsMenuNew", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to &amp;Open....</summary>
        internal static string IdsMenuOpen {
            get { return ResourceManager.GetString("IdsMenuOpen", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to &amp;Save.</summary>
        internal static string IdsMenuSave {
            get { return ResourceManager.GetString("IdsMenuSave", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Save &amp;As....</summary>
        internal static string IdsMenuSaveAs {
            get { return ResourceManager.GetString("IdsMenuSaveAs", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to &amp;Print.</summary>
        internal static string IdsMenuPrint {
            get { return ResourceManager.GetString("IdsMenuPrint", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to E&amp;xit.</summary>
        internal static string IdsMenuExit {
            get { return ResourceManager.GetString("IdsMenuExit", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to &amp;Tools.</summary>
        internal static string IdsMenuTools {
            get { return ResourceManager.GetString("IdsMenuTools", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Batch Printing &amp;Setup....</summary>
        internal static string IdsMenuBatchPrintingSetup {
            get { return ResourceManager.GetString("IdsMenuBatchPrintingSetup", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to &amp;Language.</summary>
        internal static string IdsMenuLanguage {
            get { return ResourceManager.GetString("IdsMenuLanguage", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to &amp;Help.</summary>
        internal static string IdsMenuHelp {
            get { return ResourceManager.GetString("IdsMenuHelp", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to &amp;Help Topics.</summary>
        internal static string IdsMenuHelpTopics {
            get { return ResourceManager.GetString("IdsMenuHelpTopics", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to {0} is not a batch file.  {1}.</summary>
        internal static string IdsNotABatchFile {
            get { return ResourceManager.GetString("IdsNotABatchFile", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Print Results.</summary>
        internal static string IdsPrintResults {
            get { return ResourceManager.GetString("IdsPrintResults", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Save the changes to the batch?.</summary>
        internal static string IdsSaveChanges {
            get { return ResourceManager.GetString("IdsSaveChanges", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Batch Files (*.btbat)|*.btbat|All Files (*.*)|*.*.</summary>
        internal static string IdsBatchFileFilter {
            get { return ResourceManager.GetString("IdsBatchFileFilter", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Label Formats (*.btw)|*.btw|All Files (*.*)|*.*.</summary>
        internal static string IdsLabelFormatFilter {
            get { return ResourceManager.GetString("IdsLabelFormatFilter", resourceCulture); }
        }
    }
}
