using System.Windows.Forms;
using Seagull.BtSystem.BtStringResources;

namespace Seagull.DataViewer.BarTender
{
    /// <summary>
    /// What the history viewer's and the reprint console's plug-ins of the label engine's print jobs share:
    /// the job list (Main), the panes of the focused job beside its label image, the two views, and the
    /// registry key the panes keep their state under.
    /// </summary>
    public abstract class PrintJobsPlugin : IViewerPlugin
    {
        internal Main m_main;
        internal Preview m_preview;
        internal PluginPanes m_panes;

        protected PrintJobsPlugin(string registryPath)
        {
            PluginRegistryPath = registryPath;
        }

        /// <summary>The registry key of this plug-in's state.</summary>
        internal string PluginRegistryPath { get; private set; }

        public PrintJobFilterTypes CurrentFilterType { get; set; } = PrintJobFilterTypes.All;

        public abstract string Name { get; }
        public Control MainControl { get { return m_main; } }
        public Control DetailsControl { get { return m_panes; } }
        public IPluginControl MyPluginControl { get { return m_panes; } }
        public string[] ViewNames { get { return new[] { BtStrings.IDS_ALL_JOBS, BtStrings.IDS_JOBS_WITH_ERRORS }; } }

        public int CurrentView
        {
            get { return (int)CurrentFilterType - 1; }
            set { CurrentFilterType = (PrintJobFilterTypes)(value + 1); }
        }

        public void Populate() { m_main.PopulateGrid(); }

        public abstract void RefreshGrid();

        public abstract void SaveState();

        public void UpdatePanelNames()
        {
            if (m_panes != null) m_panes.UpdateNames();
        }
    }
}
