using Seagull.BtSystem.BtStringResources;

namespace Seagull.DataViewer.BarTender.Reprint
{
    /// <summary>
    /// The reprint console's plug-in: the label engine's print jobs, and below them the focused job's labels
    /// to tick for a reprint, with their objects, beside the label image. In search mode the host answers
    /// the label and object criteria (LabelCriteria, ObjectCriteria).
    /// </summary>
    public class ReprintPlugin : PrintJobsPlugin
    {
        private readonly ReprintDetails m_details;

        public ReprintPlugin() : base(RegistryPath)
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

        public bool SearchMode
        {
            get { return m_details.SearchMode; }
            set { m_details.SearchMode = value; }
        }

        /// <summary>The criteria of the labels searched for (on LabelDetails), in the criteria language.</summary>
        public string LabelCriteria { get; set; }

        /// <summary>The criteria of the label objects searched for, in the criteria language.</summary>
        public string ObjectCriteria { get; set; }

        public override string Name { get { return BtStrings.IDS_REPRINT; } }

        public override void RefreshGrid()
        {
            m_main.RefreshGrid();
            m_details.RefreshGrids();
        }

        public override void SaveState()
        {
            m_main.SaveState();
            m_details.SaveState();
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
