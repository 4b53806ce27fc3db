// The history viewer's host part, which is not in the tree: a window with a tab per plug-in (its main
// screen above its details pane), XPO connected to the system database that the data service names,
// the plug-in's view selector, Refresh, a language menu, and the plug-ins' state and views saved on close.
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.DataAccess;
using Seagull.DataViewer;
using Seagull.DataViewer.BarTender;
using Seagull.DataViewer.BarTender.Reprint;
using Seagull.DataViewer.InventoryEvents;
using Seagull.DataViewer.MaestroJobs;
using Seagull.DataViewer.PrinterEvents;
using Seagull.XpoDataAccess;

namespace HistoryExplorer
{
    /// <summary>
    /// Builds one tab per plug-in and keeps the View box in step with the plug-in of the selected
    /// tab. The connection is made once the window is first shown, and on close each plug-in's
    /// state and view are saved for the next run.
    /// </summary>
    public class HistoryExplorerForm : Form
    {
        /// <summary>
        /// Tabs are added in this array's order, so a tab's index is also its plug-in's index here;
        /// CurrentPlugin depends on that.
        /// </summary>
        private readonly IViewerPlugin[] m_plugins;
        private readonly TabControl m_tabs = new TabControl { Dock = DockStyle.Fill };
        private readonly ToolStripComboBox m_views = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 260 };
        private readonly ToolStripStatusLabel m_status = new ToolStripStatusLabel();
        /// <summary>
        /// Set while ShowViews refills m_views. The SelectedIndexChanged events that refill raises
        /// then do not change the plug-in's view or reload it.
        /// </summary>
        private bool m_showingViews;
        /// <summary>
        /// Under the current user, one value per plug-in, named by the plug-in's type full name and
        /// holding the index of its view.
        /// </summary>
        private readonly string m_viewsKey;

        private readonly ToolStripComboBox m_search = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDown, Width = 300, ToolTipText = "Criteria of the label objects searched for, e.g. [ObjectString] Like '%42%'; empty ends search mode" };

        /// <summary>The history viewer, or with reprint the reprint console (the reprint plug-in alone).</summary>
        public HistoryExplorerForm(bool reprint)
        {
            Text = reprint ? "Reprint Console" : "History Explorer";
            Size = new Size(1200, 800);
            // With reprint there is a single plug-in, so CurrentPlugin is always that one.
            m_plugins = reprint ? new IViewerPlugin[] { new ReprintPlugin() }
                : new IViewerPlugin[] { new PrinterEventsPlugin(), new MaestroJobsPlugin(), new InventoryEventsPlugin(), new Seagull.DataViewer.UserActions.ViewerPlugin(), new Seagull.DataViewer.BarTender.ViewerPlugin() };
            // Each plug-in's view of the last close.
            m_viewsKey = reprint ? @"SOFTWARE\BrivaTia\System\ReprintConsole\Views" : @"SOFTWARE\BrivaTia\System\HistoryViewer\Views";
            // CreateSubKey opens the key, or creates it on the first run. A stored index is used
            // only if it is an int inside ViewNames. For example, 3 with two view names is ignored
            // and the plug-in keeps its own default view. This runs before ShowViews below, so the
            // box shows the restored view.
            using (RegistryKey views = Registry.CurrentUser.CreateSubKey(m_viewsKey))
                foreach (IViewerPlugin plugin in m_plugins)
                    if (views.GetValue(plugin.GetType().FullName) is int last && last >= 0 && last < plugin.ViewNames.Length)
                        plugin.CurrentView = last;
            foreach (IViewerPlugin plugin in m_plugins)
            {
                TabPage page = new TabPage(plugin.Name);
                plugin.MainControl.Dock = DockStyle.Fill;
                if (plugin.DetailsControl == null)
                {
                    page.Controls.Add(plugin.MainControl);
                }
                else
                {
                    // Horizontal orientation puts Panel1 (the main control) above Panel2 (the
                    // details pane).
                    SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
                    plugin.DetailsControl.Dock = DockStyle.Fill;
                    // The pane posts its results to its own window, which a tab not shown yet has not made.
                    IntPtr handle = plugin.DetailsControl.Handle;
                    split.Panel1.Controls.Add(plugin.MainControl);
                    split.Panel2.Controls.Add(plugin.DetailsControl);
                    page.Controls.Add(split);
                    // Runs on every layout of the page, for instance on each resize. It puts the
                    // splitter at half the page height, but never under 50: a 700-pixel page gives
                    // 350, and an 80-pixel page gives 50 rather than 40. A dragged splitter
                    // therefore goes back to the middle on the next layout.
                    page.Layout += (s, e) => split.SplitterDistance = Math.Max(50, page.ClientSize.Height / 2);
                }
                m_tabs.TabPages.Add(page);
                // The panes follow the connection from other threads (Invoke), so they get their windows now, shown or not.
                plugin.MainControl.CreateControl();
                if (plugin.DetailsControl != null)
                    plugin.DetailsControl.CreateControl();
            }
            // A different tab means a different plug-in, so the box is refilled with that
            // plug-in's view names and current view.
            m_tabs.SelectedIndexChanged += (s, e) => ShowViews();
            m_views.SelectedIndexChanged += OnViewSelected;
            // A view chosen in the plug-in's own filter panel shows here when the list opens, so any other can be chosen.
            m_views.DropDown += (s, e) => { if (m_views.SelectedIndex != CurrentPlugin.CurrentView) ShowViews(); };

            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem file = new ToolStripMenuItem("&File");
            file.DropDownItems.Add("&Connect", null, (s, e) => ConnectAndPopulate());
            // Disconnect raises OnConnectionChanged only when a connection was open, and
            // ShowConnection then updates the status line.
            file.DropDownItems.Add("&Disconnect", null, (s, e) => XpoDatabaseConnection.Instance.Disconnect());
            file.DropDownItems.Add("E&xit", null, (s, e) => Close());
            ToolStripMenuItem view = new ToolStripMenuItem("&View");
            // Refresh, like the tool button and F5, acts only on the plug-in of the selected tab.
            view.DropDownItems.Add(new ToolStripMenuItem("&Refresh", null, (s, e) => CurrentPlugin.RefreshGrid()) { ShortcutKeyDisplayString = "F5" });
            ToolStripMenuItem language = new ToolStripMenuItem("&Language");
            foreach (string name in new[] { "en-US", "de-DE", "fr-FR", "es-ES", "ja-JP" })
            {
                CultureInfo culture = CultureInfo.GetCultureInfo(name);
                // culture is declared inside the loop, so each menu item's handler sets its own
                // language.
                language.DropDownItems.Add(culture.NativeName, null, (s, e) => GeneralPreferences.CurrentCulture = culture);
            }
            ToolStripMenuItem images = new ToolStripMenuItem("Label &Images");
            foreach (GeneralPreferences.LabelImageSources source in Enum.GetValues(typeof(GeneralPreferences.LabelImageSources)))
            {
                // The item of the source in effect at start-up begins checked.
                ToolStripMenuItem item = new ToolStripMenuItem(source.ToString()) { Checked = source == GeneralPreferences.LabelImageSource };
                item.Click += (s, e) =>
                {
                    GeneralPreferences.LabelImageSource = source;
                    // Exactly one item stays checked, the one just clicked, as in a radio group.
                    foreach (ToolStripMenuItem other in images.DropDownItems)
                        other.Checked = other == item;
                };
                images.DropDownItems.Add(item);
            }
            menu.Items.AddRange(new ToolStripItem[] { file, view, language, images });

            ToolStrip tools = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
            tools.Items.Add(new ToolStripLabel("View:"));
            tools.Items.Add(m_views);
            tools.Items.Add(new ToolStripButton("Refresh", null, (s, e) => CurrentPlugin.RefreshGrid()));
            tools.Items.Add(new ToolStripSeparator());
            tools.Items.Add(new ToolStripLabel("Search:"));
            tools.Items.Add(m_search);
            tools.Items.Add(new ToolStripButton("Search", null, (s, e) => Search()));
            m_search.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) Search(); };

            StatusStrip status = new StatusStrip();
            status.Items.Add(m_status);

            // The tab control, which fills, is added first. The strips added after it take their
            // edges first, and the tabs fill the space that is left.
            Controls.Add(m_tabs);
            Controls.Add(tools);
            Controls.Add(menu);
            Controls.Add(status);
            MainMenuStrip = menu;

            // F5 refreshes wherever the focus is (the grids keep their keys otherwise).
            KeyPreview = true;
            KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.F5)
                {
                    CurrentPlugin.RefreshGrid();
                    // Marking the key handled keeps the focused grid from handling F5 as well.
                    e.Handled = true;
                }
            };
                        // The status line follows every connect and disconnect, including the one
                        // made on closing.
                        XpoDatabaseConnection.Instance.OnConnectionChanged += ShowConnection;
            ShowViews();
            // The database is not touched until the window has first appeared, so failures show in
            // its status line.
            Shown += (s, e) => ConnectAndPopulate();
            FormClosing += (s, e) =>
            {
                using (RegistryKey views = Registry.CurrentUser.CreateSubKey(m_viewsKey))
                    foreach (IViewerPlugin plugin in m_plugins)
                    {
                        // Each plug-in saves its own state. Its view index is written under the
                        // same name the constructor reads.
                        plugin.SaveState();
                        views.SetValue(plugin.GetType().FullName, plugin.CurrentView);
                    }
                // Disconnecting raises OnBeforeDisconnect while the database can still be read,
                // then OnConnectionChanged.
                XpoDatabaseConnection.Instance.Disconnect();
            };
        }

        /// <summary>
        /// Search mode of the print-job panes: they show only the labels and objects that match the
        /// criteria (the host's answer to their criteria queries); empty criteria end it.
        /// </summary>
        private void Search()
        {
            // Trimming means text made only of spaces ends search mode, just as empty text does.
            string criteria = m_search.Text.Trim();
            foreach (IViewerPlugin plugin in m_plugins)
            {
                if (plugin is ViewerPlugin viewer)
                {
                    viewer.SearchCriteria = criteria;
                    viewer.SearchMode = criteria.Length > 0;
                }
                else if (plugin is ReprintPlugin reprint)
                {
                    reprint.ObjectCriteria = criteria;
                    reprint.SearchMode = criteria.Length > 0;
                }
                else
                    continue;
                // Only the print-job plug-ins reach this line, hidden tabs included. Each one
                // reloads with the new criteria at once.
                plugin.Populate();
            }
        }

        /// <summary>
        /// SelectedIndex is -1 when no tab is selected, and Math.Max then falls back to the first
        /// plug-in.
        /// </summary>
        private IViewerPlugin CurrentPlugin { get { return m_plugins[Math.Max(0, m_tabs.SelectedIndex)]; } }

        private void ShowViews()
        {
            m_showingViews = true;
            m_views.Items.Clear();
            m_views.Items.AddRange(CurrentPlugin.ViewNames.Cast<object>().ToArray());
            m_views.SelectedIndex = CurrentPlugin.CurrentView;
            m_showingViews = false;
        }

        private void OnViewSelected(object sender, EventArgs e)
        {
            // The index is -1 after the box has been cleared. A change made while m_showingViews
            // is set comes from ShowViews, not from the user.
            if (m_showingViews || m_views.SelectedIndex < 0)
                return;
            CurrentPlugin.CurrentView = m_views.SelectedIndex;
            // The chosen view is stored on the plug-in first, so that Populate reads with it.
            CurrentPlugin.Populate();
        }

        /// <summary>Connects XPO to the system database of the data service's settings and fills each plug-in.</summary>
        private void ConnectAndPopulate()
        {
            try
            {
                ServiceClientHelper service = new ServiceClientHelper();
                // A data service that cannot be reached yields null here, so it ends in the same
                // message as one that names no database.
                string connectionString = service.Connect() ? service.ConnectionStr : null;
                if (string.IsNullOrEmpty(connectionString))
                {
                    m_status.Text = "The data service names no system database.";
                    return;
                }
                // Connect first drops any earlier connection, then opens the database once. A bad
                // connection string therefore throws here, the catch below reports it, and the
                // connection stays closed.
                XpoDatabaseConnection.Instance.Connect(EntityFactory.DbFactory, connectionString);
            }
            catch (Exception ex)
            {
                m_status.Text = "Not connected: " + ex.Message;
                return;
            }
            // Plug-ins are filled only after a successful connect. Any earlier return leaves their
            // rows as they were.
            foreach (IViewerPlugin plugin in m_plugins)
                plugin.Populate();
        }

        private void ShowConnection()
        {
            m_status.Text = XpoDatabaseConnection.Instance.Connected ? "Connected to the system database." : "Not connected.";
        }
    }

    public static class Program
    {
        [STAThread]
        /// <summary>--reprint: the reprint console instead of the history viewer.</summary>
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // --reprint counts only as an exact argument, and it may appear in any position.
            Application.Run(new HistoryExplorerForm(args.Contains("--reprint")));
        }
    }
}
