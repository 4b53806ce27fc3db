using System;
using System.Drawing;
using System.Windows.Forms;
using Seagull.BtSystem.BtStringResources;
using Seagull.DataViewer.DataAccess;
using Label = Seagull.DataViewer.DataAccess.Label;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Seagull.DataViewer.BarTender.Tests")]

namespace Seagull.DataViewer.BarTender
{
    /// <summary>The views of the print jobs of the label engine.</summary>
    public enum PrintJobFilterTypes
    {
        None = 0,
        All = 1,
        JobsWithErrors = 2
    }

    /// <summary>Positions of the job-state icons in the panes' status image collections.</summary>
    internal enum ImageCollectionIndex
    {
        PrintStart = 0,
        PrintPause = 1,
        PrintCancel = 2,
        PrintComplete = 3,
        PrintError = 4,
        PrintUnknown = 5
    }

    /// <summary>The focused print job of the job list, as the panes take it.</summary>
    internal class DxPrintJobInfo
    {
        public DxPrintJobInfo(int printJobID)
        {
            PrintJobID = printJobID;
        }

        public int PrintJobID { get; private set; }
        public int LabelRows { get; set; }
        public int LabelColumns { get; set; }
    }

    /// <summary>
    /// The panes of a plug-in below its job list: the details (or reprint) pane beside the label image,
    /// whose caption is the image's source. The image keeps at least its minimum width.
    /// </summary>
    internal class PluginPanes : SplitContainer, IPluginControl
    {
        private readonly System.Windows.Forms.Label m_previewCaption = new System.Windows.Forms.Label { Dock = DockStyle.Top, Height = 18, TextAlign = ContentAlignment.MiddleLeft };
        private readonly Preview m_preview;

        public PluginPanes(Control details, Preview preview)
        {
            Dock = DockStyle.Fill;
            m_preview = preview;
            details.Dock = DockStyle.Fill;
            preview.Dock = DockStyle.Fill;
            Panel1.Controls.Add(details);
            Panel2.Controls.Add(preview);
            Panel2.Controls.Add(m_previewCaption);
            Layout += delegate { PreviewMinSizeChanged(); };
        }

        /// <summary>Shows the label image's current caption.</summary>
        public void UpdateNames()
        {
            m_previewCaption.Text = m_preview.PreviewName;
        }

        public void PreviewMinSizeChanged()
        {
            int width = Math.Max(m_preview.MinimumSize.Width, Width / 3);
            if (Width - width - SplitterWidth > Panel1MinSize && SplitterDistance != Width - width - SplitterWidth)
            {
                SplitterDistance = Width - width - SplitterWidth;
            }
        }
    }

    /// <summary>
    /// The history viewer's plug-in of the label engine's print jobs: the job list, and below it the focused
    /// job's details (overview, status history, messages, label objects) beside the label image. In search
    /// mode the host answers the label criteria (SearchCriteria).
    /// </summary>
    public class ViewerPlugin : PrintJobsPlugin
    {
        private readonly Details m_details;
        private int m_jobId = int.MinValue;

        public ViewerPlugin() : base(RegistryPath)
        {
            m_main = new Main(this);
            m_details = new Details(this);
            m_preview = new Preview(this);
            m_panes = new PluginPanes(m_details, m_preview);
            m_main.FocusedRowChanged += OnFocusedJobChanged;
            m_details.LabelRowChanged += m_preview.ChangeLabel;
            m_details.QueryLabelDataCriteria += delegate { return SearchCriteria; };
            m_preview.LabelChanged += m_details.SetLabel;
            UpdatePanelNames();
        }

        public static string RegistryPath { get { return @"SOFTWARE\BrivaTia\System\HistoryViewer\LabelPrintJobs"; } }

        /// <summary>Whether the grids are being read again (Refresh).</summary>
        public bool IsRefreshing { get; private set; }

        /// <summary>Search mode: the panes show only the labels and objects that match SearchCriteria.</summary>
        public bool SearchMode
        {
            get { return m_details.SearchMode; }
            set { m_details.SearchMode = value; }
        }

        /// <summary>The criteria of the label objects searched for, in the criteria language.</summary>
        public string SearchCriteria { get; set; }

        public override string Name { get { return BtStrings.IDS_LABEL_PRINT_JOBS; } }

        public override void RefreshGrid()
        {
            IsRefreshing = true;
            try
            {
                m_main.RefreshGrid();
            }
            finally
            {
                IsRefreshing = false;
            }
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
                m_jobId = int.MinValue;
                m_details.ClearSync();
                m_preview.ClearSync();
                return;
            }
            // Another job is loaded anew (page grouping follows its layout); the same job refreshes in place.
            if (m_jobId != job.PrintJobID) m_details.ClearSync();
            m_jobId = job.PrintJobID;
            m_details.Populate(job);
            m_preview.Populate(job.PrintJobID);
        }
    }
}
