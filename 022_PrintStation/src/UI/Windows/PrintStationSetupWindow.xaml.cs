/*
 * Shows the AppData for editing: the constructor fills the choice lists, gives the public
 * libraries to a list editor as PrintSitePanel data and reopens the last tab. OK copies the
 * editor's panels back into a new PrintSites, saves and closes with DialogResult true. Any other
 * close calls Reload on AppData to drop edits that bindings already wrote into it.
 */
using System;
using System.Linq;
using System.Windows;
using PrintStation.Controls.ListEditor.Data;
using PrintStation.Support;

namespace PrintStation.UI.Windows
{
    /// <summary>
    /// The administrator's settings: general options, the libraries (list editor of PrintSitePanel)
    /// and the restrictions (SecurityPanel). OK saves them; Cancel leaves them as they were.
    /// </summary>
    public partial class PrintStationSetupWindow : Window
    {
        /// <summary>
        /// Values are cast to and from _tabs.SelectedIndex, so their order must match the tab
        /// order; Help uses their names as topics.
        /// </summary>
        public enum OptionsTab
        {
            General,
            Libraries,
            Security
        }

        private readonly AppData _appData;

        public PrintStationSetupWindow(AppData appData)
        {
            InitializeComponent();
            _appData = appData;
            DataContext = appData;
            // Blank unless OverrideDefaultTitle is set; OK writes the box back to SiteTitle either
            // way.
            _title.Text = appData.OverrideDefaultTitle ? appData.SiteTitle : string.Empty;
            _defaultPrinter.ItemsSource = PrinterNameList.Instance;
            _clickMethod.ItemsSource = Enum.GetValues(typeof(AppData.ClickMethod));
            _severityLevel.ItemsSource = Enum.GetValues(typeof(AppData.SeverityLevel));
            // ToList gives the editor its own list, so adding or removing libraries leaves
            // PublicLibraries as it is until OK.
            _libraries.Data = new ListEditorPanelData
            {
                TypeOfPanelToLoad = typeof(PrintSitePanel),
                PanelCollection = appData.PublicLibraries.Cast<IPanelData>().ToList()
            };
            _securityPanel.AppData = appData;
            _tabs.SelectedIndex = (int)appData.LastSetupTab;
            Closed += (s, e) =>
            {
                if (DialogResult != true)
                {
                    _appData.Reload();
                }
            };
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            PrintSites sites = new PrintSites();
            sites.AddRange(_libraries.Data.PanelCollection.Cast<PrintSiteData>());
            _appData.PublicLibraries = sites;
            _appData.SiteTitle = _title.Text;
            _securityPanel.WriteSettings();
            _appData.LastSetupTab = (OptionsTab)_tabs.SelectedIndex;
            // Save runs before DialogResult is set, so if it throws the window stays open; setting
            // true then closes it, and the Closed handler skips Reload.
            _appData.Save();
            DialogResult = true;
        }

        private void Help_Click(object sender, RoutedEventArgs e)
        {
            HelpUtility.ShowHelp(((OptionsTab)_tabs.SelectedIndex).ToString());
        }
    }
}
