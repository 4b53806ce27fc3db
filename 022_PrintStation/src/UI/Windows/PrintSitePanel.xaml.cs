/*
 * Edits one library's PrintSiteData inside a host list editor through the IDynamicPanel members.
 * The data object becomes the DataContext, so bound XAML fields write straight into it.
 * GetPanelData hands back that same object, not a copy. LoadPanelData swaps the object and raises
 * PropertyChanged for NameToDisplay and Image so the host refreshes its caption and icon. Clone
 * builds a new panel around a fresh data object.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using PrintStation.Controls.LabelBrowser.Core;
using PrintStation.Controls.ListEditor.Data;
using PrintStation.Controls.ListEditor.Windows;
using PrintStation.Support;

namespace PrintStation.UI.Windows
{
    /// <summary>
    /// The list editor's panel for one library: its name, root folder, navigation tree and who may
    /// see it (SiteOptions).
    /// </summary>
    public partial class PrintSitePanel : UserControl, IDynamicPanel
    {
        /// <summary>
        /// The constructor's seed sets this, so it is non-null unless a host passes null to
        /// LoadPanelData.
        /// </summary>
        private PrintSiteData _data;

        public event PropertyChangedEventHandler PropertyChanged;

        public PrintSitePanel()
        {
            InitializeComponent();
            LoadPanelData(new PrintSiteData { NameToDisplay = Properties.Resources.Control_PrintSiteDefaultSeed });
        }

        public string ControlName
        {
            get { return Properties.Resources.Control_PrintSiteControlName; }
        }

        public ImageSource Image
        {
            get { return DefaultImage.GetInstance("PrintStation.Controls.LabelBrowser.Icons.Folder.png"); }
        }

        public string NameToDisplay
        {
            get { return _data.NameToDisplay; }
        }

        public IPanelData GetPanelData()
        {
            return _data;
        }

        public void LoadPanelData(IPanelData data)
        {
            // A data object of another IPanelData type throws InvalidCastException here; null
            // passes the cast and fails later, in NameToDisplay.
            _data = (PrintSiteData)data;
            // DataContext changes before the notifications so that bindings and listeners read the
            // new object.
            DataContext = _data;
            OnPropertyChanged("NameToDisplay");
            OnPropertyChanged("Image");
        }

        public IDynamicPanel Clone()
        {
            // The constructor loads the default seed, which the next call replaces.
            PrintSitePanel panel = new PrintSitePanel();
            // The users go into a new List, so adding or removing users on the clone leaves the
            // original's list alone; HasChanged is not copied.
            panel.LoadPanelData(new PrintSiteData
            {
                NameToDisplay = _data.NameToDisplay,
                Location = _data.Location,
                ShowNavigationTree = _data.ShowNavigationTree,
                IsPublicRootFolder = _data.IsPublicRootFolder,
                ValidVisibleUsers = new System.Collections.Generic.List<UserAccountInfo>(_data.ValidVisibleUsers)
            });
            return panel;
        }

        private void Name_TextChanged(object sender, TextChangedEventArgs e)
        {
            _data.NameToDisplay = _nameText.Text;
            _data.HasChanged = true;
            OnPropertyChanged("NameToDisplay");
        }

        private void Browse_Click(object sender, RoutedEventArgs e)
        {
            using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                // The dialog opens at the current text, and Cancel leaves the box unchanged; the
                // chosen path is written only to the text box here, not to _data.
                dialog.SelectedPath = _locationText.Text;
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    _locationText.Text = dialog.SelectedPath;
                }
            }
        }

        private void OnPropertyChanged(string name)
        {
            // The local copy means a handler removed between the check and the call cannot cause a
            // null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
