/*
 * Panel showing printing status. Start and Stop only switch the control stack between fully
 * visible and fully transparent, so it keeps its space in layout.
 */
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Controls;

namespace PrintStation.UI.PrintWizard
{
  /// <summary>
  /// Interaction logic for PrintingPanel.xaml
  /// </summary>
  public partial class PrintingPanel : UserControl
  {
    /// <summary>
    /// Write-only; the text goes straight into the status label's Content.
    /// </summary>
    public string StatusMessage
    {
      set { _statusMessage.Content = value; }
    }

    public PrintingPanel()
    {
      InitializeComponent();

      _stackPanelControls.Opacity = 1;
    }

    public void Start()
    {
      _stackPanelControls.Opacity = 1;
    }

    public void Stop()
    {
      _stackPanelControls.Opacity = 0;
    }
  }
}
