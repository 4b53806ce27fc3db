using System.Windows.Forms;

namespace Seagull.DataViewer
{
    /// <summary>
    /// A plug-in of the history viewer: the host shows its main screen and details pane, offers its
    /// views, and asks it to populate, refresh and save its state.
    /// </summary>
    public interface IViewerPlugin
    {
        /// <summary>The plug-in's name (the host's tab caption).</summary>
        string Name { get; }

        Control MainControl { get; }

        /// <summary>The pane below the main screen; null when the plug-in has none.</summary>
        Control DetailsControl { get; }

        /// <summary>The views the host offers; CurrentView is the index of the one shown.</summary>
        string[] ViewNames { get; }

        int CurrentView { get; set; }

        void Populate();

        void RefreshGrid();

        void SaveState();

        /// <summary>Gives the panes the captions of the current language.</summary>
        void UpdatePanelNames();

        /// <summary>The control the plug-in's panes sit in; null when it has no label image.</summary>
        IPluginControl MyPluginControl { get; }
    }

    /// <summary>The control a plug-in's panes sit in: it lays them out again when the label image's minimum size changes.</summary>
    public interface IPluginControl
    {
        void PreviewMinSizeChanged();
    }
}
