/*
 * Wraps a location text box: SiteLocation reads and writes the box itself and keeps no stored
 * copy, and Browse fills the box from a folder dialog that opens at the current path.
 */
using System.Windows;
using System.Windows.Controls;

namespace PrintStation.UI.Windows
{
    /// <summary>The first-start page's body: a welcome and the folder of the first library.</summary>
    public partial class StartupPanel : UserControl
    {
        public StartupPanel()
        {
            InitializeComponent();
        }

        public string SiteLocation
        {
            get { return _locationText.Text; }
            set { _locationText.Text = value; }
        }

        public void SetLocationFocus()
        {
            _locationText.Focus();
            // Selecting all the text lets typing replace the path at once.
            _locationText.SelectAll();
        }

        private void Browse_Click(object sender, RoutedEventArgs e)
        {
            using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                dialog.SelectedPath = SiteLocation;
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    SiteLocation = dialog.SelectedPath;
                }
            }
        }
    }
}
