/*
 * Code-behind for a user control whose layout lives in its XAML; construction only loads that
 * markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace PrintStation.UI.Controls
{
    /// <summary>
    /// Interaction logic for LabelFormatPreviewPanel.xaml
    /// </summary>
    public partial class LabelFormatPreviewPanel : UserControl
    {
        public LabelFormatPreviewPanel()
        {
            InitializeComponent();
        }
    }
}
