/*
 * Declares the printer event views and a plug-in that wraps a single main control, with no details
 * pane and no label image. Populate, refresh and save-state calls are handed straight to that
 * control.
 */
using System.Windows.Forms;
using Seagull.BtSystem.ViewerTypes;

namespace Seagull.BtSystem.ViewerTypes
{
    /// <summary>The views of the printer events: all, grouped by computer and printer, custom.</summary>
    public enum PrinterEventFilterTypes
    {
        /// <summary>
        /// Values sit one above the host's view indices, so None stands for no view.
        /// </summary>
        None = 0,
        All,
        EventsByComputerAndPrinter,
        Custom
    }
}

namespace Seagull.DataViewer.PrinterEvents
{
    /// <summary>The viewer's plug-in of the events that the printer monitor recorded.</summary>
    public class PrinterEventsPlugin : IViewerPlugin
    {
        private readonly PrinterEventsMain m_main;

        public PrinterEventsPlugin()
        {
            m_main = new PrinterEventsMain(this);
        }

        /// <summary>The plug-in's settings under HKEY_CURRENT_USER.</summary>
        public static string RegistryPath { get { return @"SOFTWARE\BrivaTia\System\HistoryViewer\PrinterEvents"; } }

        /// <summary>
        /// Starts on All, which CurrentView reports as index 0.
        /// </summary>
        public PrinterEventFilterTypes CurrentFilterType { get; set; } = PrinterEventFilterTypes.All;

        public string Name { get { return "Printer Events"; } }
        public Control MainControl { get { return m_main; } }
        public Control DetailsControl { get { return null; } }
        public string[] ViewNames { get { return new[] { "All Events", "Events by Computer and Printer", "Custom" }; } }

        public int CurrentView
        {
            // With ViewNames in enum order, index 0 is All and 2 is Custom; a setter value of -1
            // gives None.
            get { return (int)CurrentFilterType - 1; }
            set { CurrentFilterType = (PrinterEventFilterTypes)(value + 1); }
        }

        public void Populate() { m_main.PopulateGrid(); }
        public void RefreshGrid() { m_main.RefreshGrid(); }
        public void SaveState() { m_main.SaveState(); }
        public void UpdatePanelNames() { }
        public IPluginControl MyPluginControl { get { return null; } }
    }
}
