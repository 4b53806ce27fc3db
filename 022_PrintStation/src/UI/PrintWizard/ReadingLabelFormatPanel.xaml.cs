/*
 * Shows or hides the reading indicator by opacity, starting shown.
 */
using System.Windows;
using System.Windows.Controls;

namespace PrintStation.UI.PrintWizard
{
    /// <summary>
    /// Interaction logic for ReadingLabelFormatPanel.xaml
    /// </summary>
    public partial class ReadingLabelFormatPanel : UserControl
    {
        public ReadingLabelFormatPanel()
        {
            InitializeComponent();
            Start();
        }

        public void Start()
        {
            _stackPanelControls.Opacity = 1;
        }

        public void Stop()
        {
            // Opacity 0 hides the controls, but they keep their layout space.
            _stackPanelControls.Opacity = 0;
        }
    }
}
