using System;
using System.Windows.Forms;

namespace Seagull.DataViewer.MaestroJobs
{
    /// <summary>The views of the print jobs.</summary>
    public enum MaestroJobFilterTypes
    {
        None = 0,
        All = 1,
        JobsWithErrors = 2,
        JobsWithWarnings = 3,
        JobsByComputer = 4,
        JobsByComputerAndPrinter = 5,
        Custom = 6
    }

    /// <summary>The focused job changed: its id, or int.MinValue when none is focused.</summary>
    public delegate void MaestroJobHandler(object sender, int printJobID);

    /// <summary>The viewer's plug-in of the print jobs: the job list and the focused job's details.</summary>
    public class MaestroJobsPlugin : IViewerPlugin
    {
        private readonly PrintJobsMain m_main;
        private readonly PrintJobsDetails m_details;
        private int m_detailsJobID = int.MinValue;

        public MaestroJobsPlugin()
        {
            m_main = new PrintJobsMain(this);
            m_details = new PrintJobsDetails(this);
            m_main.FocusedRowChanged += (sender, id) =>
            {
                if (id == int.MinValue)
                {
                    m_details.ClearSync();
                }
                else
                {
                    // Another job: the pane lets go of the last job's rows before this one's are read.
                    if (id != m_detailsJobID)
                        m_details.ClearSync();
                    m_details.Populate(id);
                }
                m_detailsJobID = id;
            };
        }

        public static string RegistryPath { get { return @"SOFTWARE\BrivaTia\System\HistoryViewer\PrintJobs"; } }

        public MaestroJobFilterTypes CurrentFilterType { get; set; } = MaestroJobFilterTypes.All;

        public string Name { get { return "Print Jobs"; } }
        public Control MainControl { get { return m_main; } }
        public Control DetailsControl { get { return m_details; } }

        public string[] ViewNames
        {
            get { return new[] { "All Jobs", "Jobs with Errors", "Jobs with Warnings", "Jobs by Computer", "Jobs by Computer and Printer", "Custom" }; }
        }

        public int CurrentView
        {
            get { return (int)CurrentFilterType - 1; }
            set
            {
                CurrentFilterType = (MaestroJobFilterTypes)(value + 1);
                m_main.ShowView(CurrentFilterType);
            }
        }

        public void Populate() { m_main.PopulateGrid(); }

        public void RefreshGrid()
        {
            m_main.RefreshGrid();
            m_details.RefreshGrid();
        }

        public void SaveState()
        {
            m_main.SaveState();
            m_details.SaveState();
        }

        public void UpdatePanelNames() { }

        public IPluginControl MyPluginControl { get { return null; } }
    }

    internal partial class PrintJobsMain
    {
        private static readonly MaestroJobFilterTypes[] PanelViews = { MaestroJobFilterTypes.All, MaestroJobFilterTypes.JobsWithErrors, MaestroJobFilterTypes.JobsWithWarnings, MaestroJobFilterTypes.Custom };

        /// <summary>The filter panel's view of a view of the host: the grouping views list all jobs.</summary>
        private static int PanelIndex(MaestroJobFilterTypes view)
        {
            return Math.Max(0, Array.IndexOf(PanelViews, view));
        }

        /// <summary>The filter panel shows the view the host chose.</summary>
        internal void ShowView(MaestroJobFilterTypes view)
        {
            m_view.SelectedIndex = PanelIndex(view);
        }

        /// <summary>A view chosen in the filter panel becomes the plug-in's (its title's).</summary>
        private void TakePanelView()
        {
            if (m_view.SelectedIndex >= 0 && m_view.SelectedIndex != PanelIndex(Plugin.CurrentFilterType))
                Plugin.CurrentFilterType = PanelViews[m_view.SelectedIndex];
        }
    }
}
