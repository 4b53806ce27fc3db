using System.ComponentModel;
using System.Windows.Media;
using PrintStation.Controls.ListEditor.Data;

namespace PrintStation.Controls.ListEditor.Windows
{
    /// <summary>
    /// A panel (a WPF element) that the list editor shows for one entry. It raises PropertyChanged
    /// with "Image" and "NameToDisplay" when those change, so the entry follows.
    /// </summary>
    public interface IDynamicPanel : INotifyPropertyChanged
    {
        /// <summary>The kind of entry, for the editor's texts.</summary>
        string ControlName { get; }

        ImageSource Image { get; }

        string NameToDisplay { get; }

        IPanelData GetPanelData();

        void LoadPanelData(IPanelData data);

        /// <summary>A new panel holding a copy of this one's data.</summary>
        IDynamicPanel Clone();
    }
}
