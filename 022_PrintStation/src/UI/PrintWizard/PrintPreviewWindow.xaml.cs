using System.Windows;

namespace PrintStation.UI.PrintWizard
{
    /// <summary>The document's preview: its name and picture (the item it was chosen from).</summary>
    public partial class PrintPreviewWindow : Window
    {
        public PrintPreviewWindow(Window owner, object item)
        {
            InitializeComponent();
            Owner = owner;
            DataContext = item;
        }
    }
}
