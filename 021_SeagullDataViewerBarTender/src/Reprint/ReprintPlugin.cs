using System.Windows.Forms;
using Seagull.BtSystem.BtStringResources;

namespace Seagull.DataViewer.BarTender.Reprint
{
    /// <summary>
    /// The reprint console's plug-in: the label engine's print jobs, and below them the focused job's labels
    /// to tick for a reprint, with their objects, beside the label image. In search mode the host answers
    /// the label and object criteria (LabelCriteria, ObjectCriteria).
    /// </summary>
    public class ReprintPlugin : IViewerPlugin
    {
        private readonly Main m_main;
        private readonly ReprintDetails m_details;
        private readonly Preview m_preview;
        private readonly PluginPanes m_panes;

        public ReprintPlugin()
        {
            m_main = new Main(this);
            m_details = new ReprintDetails(this);
            m_preview = new Preview(this);
            m_panes = new PluginPanes(m_details, m_preview);
            m_main.FocusedRowChanged += OnFocusedJobChanged;
            m_details.LabelRowChanged += m_preview.ChangeLabel;
            m_details.LabelObjectRowChanged += m_preview.ChangeLabel;
            m_details.QueryLabelCriteria += delegate { return LabelCriteria; };
            m_details.QueryObjectCriteria += delegate { return ObjectCriteria; };
            m_preview.LabelChanged += m_details.SetLabel;
            UpdatePanelNames();
        }

        public static string RegistryPath { get { return @"SOFTWARE\BrivaTia\System\ReprintConsole\LabelPrintJobs"; } }

        public PrintJobFilterTypes CurrentFilterType { get; set; } = PrintJobFilterTypes.All;

        public bool SearchMode
        {
            get { return m_details.SearchMode; }
            set { m_details.SearchMode = value; }
        }

        /// <summary>The criteria of the labels searched for (on LabelDetails), in the criteria language.</summary>
        public string LabelCriteria { get; set; }

        /// <summary>The criteria of the label objects searched for, in the criteria language.</summary>
        public string ObjectCriteria { get; set; }

        public string Name { get { return BtStrings.IDS_REPRINT; } }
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

        public void RefreshGrid()
        {
            m_main.RefreshGrid();
            m_details.RefreshGrids();
        }

        public void SaveState()
        {
            m_main.SaveState();
            m_details.SaveState();
        }

        public void UpdatePanelNames()
        {
            if (m_panes != null) m_panes.UpdateNames();
        }

        private void OnFocusedJobChanged(DxPrintJobInfo job)
        {
            if (job == null)
            {
                m_details.Clear();
                m_preview.ClearSync();
                return;
            }
            m_details.Populate(job.PrintJobID);
            m_preview.Populate(job.PrintJobID);
        }
    }
}
