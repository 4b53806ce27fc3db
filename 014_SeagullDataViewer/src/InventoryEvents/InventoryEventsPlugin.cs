/*
 * Ties the inventory event list to its overview pane. The plug-in builds both controls. Whenever
 * the list's focused event changes, the pane either clears or shows that event. Populate goes to
 * the list alone, while refreshing and saving state reach both controls, the list first.
 */
using System.Windows.Forms;
using Seagull.DataViewer.DataAccess;

namespace Seagull.DataViewer.InventoryEvents
{
    /// <summary>
    /// Each filter type sits one above the host's view index, with None at 0, outside the views
    /// offered.
    /// </summary>
    public enum InventoryEventFilterTypes
    {
        None = 0,
        All,
        GroupByDescription,
        Custom
    }

    /// <summary>The focused event changed; null when none is focused.</summary>
    public delegate void InventoryEventHandler(object sender, InventoryEvent inventoryEvent);

    /// <summary>The viewer's plug-in of the inventory events: the event list and the focused event's overview.</summary>
    public class InventoryEventsPlugin : IViewerPlugin
    {
        private readonly InventoryEventsMain m_main;
        private readonly InventoryEventDetails m_details;

        public InventoryEventsPlugin()
        {
            m_main = new InventoryEventsMain(this);
            m_details = new InventoryEventDetails(this);
            // Both controls exist before this handler is attached, and the pane receives the event
            // object itself rather than an id.
            m_main.FocusedEventChanged += (sender, inventoryEvent) =>
            {
                if (inventoryEvent == null)
                    m_details.ClearSync();
                else
                    m_details.Populate(inventoryEvent);
            };
        }

        public static string RegistryPath { get { return @"SOFTWARE\BrivaTia\System\HistoryViewer\InventoryEvents"; } }

        public InventoryEventFilterTypes CurrentFilterType { get; set; } = InventoryEventFilterTypes.All;

        public string Name { get { return "Inventory Events"; } }
        public Control MainControl { get { return m_main; } }
        public Control DetailsControl { get { return m_details; } }
        public string[] ViewNames { get { return new[] { "All Events", "Events by Description", "Custom" }; } }

        public int CurrentView
        {
            // The view index is the filter type minus one: All is 0, GroupByDescription 1 and
            // Custom 2, matching the order of ViewNames.
            get { return (int)CurrentFilterType - 1; }
            set { CurrentFilterType = (InventoryEventFilterTypes)(value + 1); }
        }

        public void Populate() { m_main.PopulateGrid(); }

        public void RefreshGrid()
        {
            m_main.RefreshGrid();
            m_details.RefreshGrid(false);
        }

        public void SaveState()
        {
            m_main.SaveState();
            m_details.SaveState();
        }

        public void UpdatePanelNames() { }

        public IPluginControl MyPluginControl { get { return null; } }
    }
}
