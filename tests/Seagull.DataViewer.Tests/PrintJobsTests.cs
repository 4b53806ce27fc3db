/*
 * Drives the print jobs plug-in against a reseeded system database and checks what its grid, view
 * combo, title, details overview and events tab show. The constructor wipes the plug-in's saved
 * registry state and reconnects the shared XPO connection. It then seeds one server, one printer
 * and three jobs, one of them with two errors and a printer event and one with a warning, and
 * opens the plug-in, so every test starts from the same rows and default view. Open, Focus and
 * Overview pump the message loop so the screens catch up before assertions, and tests find
 * controls by walking the control tree with All.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraRichEdit;
using DevExpress.XtraTab;
using Maestro.Interface;
using Microsoft.Win32;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.DataAccess.Tests;
using Seagull.BtSystem.DevExpressUtil;
using Seagull.BtSystem.Server;
using Seagull.DataViewer.MaestroJobs;
using Seagull.XpoDataAccess;
using Xunit;
using static Seagull.DataViewer.Tests.Ui;

namespace Seagull.DataViewer.Tests
{
    /// <summary>
    /// The print jobs screen and its details pane as the viewer's host runs them, on jobs that the
    /// service's print-events monitor tracks through the printer-monitor stand-in and on rows put in.
    /// </summary>
    [Collection("XpoDatabaseConnection")]
    public class PrintJobsTests : IClassFixture<SystemDatabase>, IDisposable
    {
        /// <summary>
        /// Used only for its name, which builds the connection string for direct SQL.
        /// </summary>
        private readonly SystemDatabase m_db;
        /// <summary>
        /// Hosts the plug-in's controls; Open reuses it, and Dispose releases it.
        /// </summary>
        private readonly Form m_form = new Form();
        /// <summary>
        /// Replaced by Open when a test reopens the screen to check restored state.
        /// </summary>
        private MaestroJobsPlugin m_plugin;

        public PrintJobsTests(SystemDatabase db)
        {
            m_db = db;
            // Removes whatever an earlier test saved, so the plug-in starts on its default view
            // and tab; false keeps the call from throwing when the key is absent.
            Registry.CurrentUser.DeleteSubKeyTree(MaestroJobsPlugin.RegistryPath, false);
            XpoDatabaseConnection.Instance.Connect(EntityFactory.DbFactory, SystemDatabase.ConnectionString(db.Name));
            // Jobs, their status rows and events are cleared before the reseed of ServerID 1 and
            // PrinterID 1, which every inserted job and event names.
            Sql("DELETE FROM BtJobStatus", "DELETE FROM BtPrintJobs", "DELETE FROM PmPrinterEvents", "DELETE FROM Servers", "DELETE FROM PmPrinters",
                "INSERT INTO Servers (ServerID, ServerDescription, Domain) VALUES (1, N'HOST1', N'factory.local')",
                "INSERT INTO PmPrinters (PrinterID, PrinterDescription, Model, Port) VALUES (1, N'Zebra', N'ZT410', N'USB001')");
            // Jobs are created 20, 15 and 10 minutes back; Pallet.btw carries 2 errors and
            // Bins.btw 1 warning, which the errors and warnings views filter on.
            AddJob("Shipping.btw", 20, 0, 0);
            AddJob("Pallet.btw", 15, 2, 0);
            AddJob("Bins.btw", 10, 0, 1);
            // The SELECT takes Pallet.btw's generated PrintJobID, so this single event becomes
            // that job's child row and its events-tab row.
            Sql("INSERT INTO PmPrinterEvents (EventDateTime, UTC, SeverityStringID, Text, ServerID, PrinterID, PrintJobID) "
                + "SELECT NOW(), UTC_TIMESTAMP(), 1, N'Out of paper', 1, 1, PrintJobID FROM BtPrintJobs WHERE Document = N'Pallet.btw'");
            m_plugin = Open();
        }

        public void Dispose()
        {
            m_form.Dispose();
            XpoDatabaseConnection.Instance.Disconnect();
        }

        private void Sql(params string[] statements)
        {
            SystemDatabase.Run(SystemDatabase.ConnectionString(m_db.Name), statements);
        }

        /// <summary>
        /// Inserts a job whose local and UTC creation times are minutesAgo back on the database
        /// clock, and returns the GUID so the monitor test can track it.
        /// </summary>
        private Guid AddJob(string document, int minutesAgo, int errors, int warnings)
        {
            Guid guid = Guid.NewGuid();
            Sql("INSERT INTO BtPrintJobs (GUID, ErrorOccurred, CreatedDateTime, CreatedUTC, Client, PrinterID, Document, ServerID, NumberOfErrors, NumberOfWarnings) VALUES ('"
                + guid + "', 0, NOW() - INTERVAL " + minutesAgo + " MINUTE, UTC_TIMESTAMP() - INTERVAL " + minutesAgo + " MINUTE, N'HOST1', 1, N'" + document + "', 1, " + errors + ", " + warnings + ")");
            return guid;
        }

        private MaestroJobsPlugin Open()
        {
            MaestroJobsPlugin plugin = new MaestroJobsPlugin();
            // Removes the previous plug-in's controls so All finds only one grid and one rich edit
            // control, as the Single calls below require.
            m_form.Controls.Clear();
            m_form.Controls.Add(plugin.DetailsControl);
            m_form.Controls.Add(plugin.MainControl);
            m_form.Show();
            // Populate runs on the shown form, and Pump lets queued UI work settle before anything
            // is read.
            plugin.Populate();
            Pump();
            return plugin;
        }

        /// <summary>
        /// The one grid in the main control; Single fails if the layout holds a second.
        /// </summary>
        private SGridView Jobs { get { return (SGridView)All<SGridControl>(m_plugin.MainControl).Single().MainView; } }

        private List<string> Documents()
        {
            // Non-negative row handles 0 to DataRowCount-1 are the data rows in display order, so
            // this lists documents as shown.
            return Enumerable.Range(0, Jobs.DataRowCount).Select(h => (string)Jobs.GetRowCellValue(h, "Document")).ToList();
        }

        private ComboBoxEdit ViewCombo { get { return All<ComboBoxEdit>(m_plugin.MainControl).First(c => c.Name == "m_view"); } }

        private void Focus(string document)
        {
            // IndexOf gives the document's data row handle; Pump lets the details pane react to
            // the new focus.
            Jobs.FocusedRowHandle = Documents().IndexOf(document);
            Pump();
        }

        /// <summary>The overview once it shows that text (the focused job's report arrives from a pool thread).</summary>
        private string Overview(string expected)
        {
            // Polls up to 100 pumps, each at least 200 ms, then returns whatever is shown, so a
            // timeout fails on the caller's assertion with the actual text.
            for (int i = 0; i < 100 && !All<RichEditControl>(m_plugin.DetailsControl).Single().Text.Contains(expected); i++)
                Pump();
            return All<RichEditControl>(m_plugin.DetailsControl).Single().Text;
        }

        [Fact]
        public void AJobTheMonitorTracksIsListedWithItsStateAndIcon()
        {
            // A temporary settings file turning on EnableDalListener is made the service's
            // settings through ServiceProperties.FileName before the monitor is built.
            string settings = Path.GetTempFileName();
            File.WriteAllText(settings, "<DataService><Settings><EnableDalListener>true</EnableDalListener></Settings></DataService>");
            ServiceProperties.FileName = settings;
            Guid guid = AddJob("Labels.btw", 1, 0, 0);
            using (JobThreadManager monitor = new JobThreadManager())
            {
                // Registers the job under printer name, model, port, spooler job ID 900 and its
                // GUID; the raised events use the same printer name and job ID to reach it.
                monitor.AddPrintJob("Zebra", "ZT410", "USB001", 900, guid);
                EventMonitor.Raise("Zebra", 900, JobEvent.Spooled, new JobEventInfo { JobName = "Labels", PrinterStatus = "Ready" });
                EventMonitor.Raise("Zebra", 900, JobEvent.Printed, new JobEventInfo { JobName = "Labels", PrinterStatus = "Ready" });
                EventMonitor.Raise("Zebra", 900, JobEvent.Completed, new JobEventInfo { JobName = "Labels", PrinterStatus = "Ready" });
                // Waits up to 100 × 50 ms, 5 seconds, while the monitor still holds the job,
                // before disposing it.
                for (int i = 0; i < 100 && monitor.IsHeld(guid); i++)
                    Thread.Sleep(50);
            }
            File.Delete(settings);
            // RefreshGrid re-reads the database so the new job and the state the monitor wrote
            // appear.
            m_plugin.RefreshGrid();
            Pump();

            // Labels.btw was created 1 minute back, later than every seeded job, so it heads the
            // list.
            Assert.Equal("Labels.btw", Documents().First());
            Assert.Equal("Sent", Jobs.GetRowCellDisplayText(0, "CurrentStateId"));
            RepositoryItemImageComboBox states = (RepositoryItemImageComboBox)Jobs.Columns["CurrentStateId"].ColumnEdit;
            // Picks the image combo item whose value equals the row's state and checks its image
            // index, so text and icon come from the same column editor.
            Assert.Equal(3, states.Items.Cast<ImageComboBoxItem>().Single(i => i.Value.Equals(Jobs.GetRowCellValue(0, "CurrentStateId"))).ImageIndex);
        }

        /// <summary>
        /// The first toolbar item whose text starts with Print Jobs, followed by the current view's
        /// name.
        /// </summary>
        private string Title { get { return All<ToolStrip>(m_plugin.MainControl).SelectMany(t => t.Items.Cast<ToolStripItem>()).First(i => i.Text.StartsWith("Print Jobs")).Text; } }

        /// <summary>
        /// The record label inside the grid control.
        /// </summary>
        private string Navigator { get { return All<SGridControl>(m_plugin.MainControl).Single().Controls.OfType<Label>().Single().Text; } }

        [Fact]
        public void TheErrorAndWarningViewsListTheirJobsAndAGroupingViewListsAll()
        {
            // Combo index 1 is the errors view, and only Pallet.btw has errors.
            ViewCombo.SelectedIndex = 1;
            Pump();
            Assert.Equal(new[] { "Pallet.btw" }, Documents());
            Assert.Equal("Print Jobs - Jobs with Errors", Title);

            // Index 2 is the warnings view, leaving only Bins.btw, so the label counts a single
            // record.
            ViewCombo.SelectedIndex = 2;
            Pump();
            Assert.Equal(new[] { "Bins.btw" }, Documents());
            Assert.Equal("Record 1 of 1", Navigator);

            // CurrentView 3 with a repopulate picks the by-computer grouping; the combo shows All
            // and all three jobs are listed.
            m_plugin.CurrentView = 3;
            m_plugin.Populate();
            Pump();
            Assert.Equal("All", ViewCombo.EditValue);
            Assert.Equal(3, Documents().Count);
            Assert.Equal("Print Jobs - Jobs by Computer", Title);

            // CurrentView 1 and combo index 1 both give the errors view.
            m_plugin.CurrentView = 1;
            m_plugin.Populate();
            Pump();
            Assert.Equal("Jobs with errors", ViewCombo.EditValue);
            Assert.Equal(new[] { "Pallet.btw" }, Documents());
        }

        [Fact]
        public void TheViewsChosenInTheHostComeBackAtTheNextStart()
        {
            // Clears the host's own saved views so both tabs start from their defaults.
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\BrivaTia\System\HistoryViewer\Views", false);
            // The hosts stay: their plug-ins follow the connection for the life of the program.
            HistoryExplorer.HistoryExplorerForm host = new HistoryExplorer.HistoryExplorerForm(false);
            host.Show();
            // One view is chosen on the first tab and another after switching to tab 1, so each
            // tab's choice is checked separately.
            HostViews(host).SelectedItem = "Events by Computer and Printer";
            host.Controls.OfType<TabControl>().Single().SelectedIndex = 1;
            HostViews(host).SelectedItem = "Jobs by Computer";
            // Cancelling FormClosing keeps the window alive while the Exit item still runs its
            // close path, where the test expects the choices to be saved.
            host.FormClosing += (s, e) => e.Cancel = true;
            ((ToolStripMenuItem)host.MainMenuStrip.Items[0]).DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "E&xit").PerformClick();

            // A second host must show the first tab's view, then the jobs tab's view after
            // switching.
            host = new HistoryExplorer.HistoryExplorerForm(false);
            host.Show();
            Assert.Equal("Events by Computer and Printer", HostViews(host).SelectedItem);
            host.Controls.OfType<TabControl>().Single().SelectedIndex = 1;
            Assert.Equal("Jobs by Computer", HostViews(host).SelectedItem);
        }

        private static ToolStripComboBox HostViews(Form host)
        {
            // The first combo found in any of the host's toolbars.
            return host.Controls.OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripComboBox>()).First();
        }

        [Fact]
        public void AJobsPrinterEventsAreItsChildRowsAndFillTheEventsTab()
        {
            // Expanding Pallet.btw's master row exposes detail relation 0, its printer events,
            // which hold the one seeded event.
            int pallet = Documents().IndexOf("Pallet.btw");
            Jobs.SetMasterRowExpanded(pallet, true);
            GridView events = (GridView)Jobs.GetDetailView(pallet, 0);
            Assert.Equal("Out of paper", events.GetRowCellValue(0, "Text"));
            Assert.Equal(1, events.DataRowCount);

            Focus("Pallet.btw");
            // Tab page 1 is the events tab; its grid fills later, so the loop pumps up to 50 times
            // until a row arrives.
            All<XtraTabControl>(m_plugin.DetailsControl).Single().SelectedTabPageIndex = 1;
            SGridView tab = (SGridView)All<SGridControl>(m_plugin.DetailsControl).Single().MainView;
            for (int i = 0; i < 50 && tab.DataRowCount == 0; i++)
                Pump();
            Assert.Equal("Out of paper", tab.GetRowCellValue(0, "Text"));
            Assert.NotNull(tab.Columns["SeverityStringID"].ColumnEdit.GetDisplayImage(tab.GetRowCellValue(0, "SeverityStringID")));

            // Bins.btw has no events, so focusing it must empty the tab rather than keep
            // Pallet.btw's row.
            Focus("Bins.btw");
            Pump();
            Assert.Equal(0, tab.DataRowCount);
        }

        [Fact]
        public void TheCurrentTabIsKeptForTheNextStart()
        {
            All<XtraTabControl>(m_plugin.DetailsControl).Single().SelectedTabPageIndex = 1;
            // SaveState writes the selected tab under the plug-in's registry path, and the plug-in
            // opened next reads it back.
            m_plugin.SaveState();

            m_plugin = Open();

            Assert.Equal(1, All<XtraTabControl>(m_plugin.DetailsControl).Single().SelectedTabPageIndex);
        }

        [Fact]
        public void ALanguageChangeKeepsEveryViewAndTheRangeRunsForward()
        {
            // Index 3 is Custom; switching to German and back rebuilds the localized items, and
            // the choice and the four items must survive.
            ViewCombo.SelectedIndex = 3;
            GeneralPreferences.CurrentCulture = System.Globalization.CultureInfo.GetCultureInfo("de-DE");
            GeneralPreferences.CurrentCulture = System.Globalization.CultureInfo.GetCultureInfo("en-US");
            Pump();

            Assert.Equal(new object[] { "All", "Jobs with errors", "Jobs with warnings", "Custom" }, ViewCombo.Properties.Items.Cast<object>());
            Assert.Equal("Custom", ViewCombo.EditValue);
            DateEdit from = All<DateEdit>(m_plugin.MainControl).Single(c => c.Name == "m_dateFrom");
            DateEdit to = All<DateEdit>(m_plugin.MainControl).Single(c => c.Name == "m_dateTo");
            Assert.True(from.DateTime < to.DateTime);
        }

        private ToolStripItem Tool(string text)
        {
            // Single requires exactly one item with that exact text in the details pane's
            // toolbars.
            return All<ToolStrip>(m_plugin.DetailsControl).SelectMany(t => t.Items.Cast<ToolStripItem>()).Single(i => i.Text == text);
        }

        [Fact]
        public void TheOverviewShowsTheFocusedJobAndClearsWithoutOne()
        {
            Focus("Pallet.btw");
            // HOST1 is the job's server description, expected in the overview of the focused job.
            Assert.Contains("HOST1", Overview("Pallet.btw"));

            // The Custom view with a filter no document matches, applied by the main control's
            // only button, leaves no job to focus.
            ViewCombo.SelectedIndex = 3;
            All<SFilterControl>(m_plugin.MainControl).Single().FilterString = "[Document] = 'none'";
            All<SimpleButton>(m_plugin.MainControl).Single().PerformClick();
            Pump();
            Assert.Equal("No data", Overview("No data").Trim());
        }

        [Fact]
        public void TheOverviewAndTheEventsAreCopied()
        {
            Focus("Pallet.btw");
            string overview = Overview("Pallet.btw");
            // On the overview tab, Copy puts the overview text on the clipboard unchanged.
            Tool("Copy").PerformClick();
            Assert.Equal(overview, Clipboard.GetText());

            All<XtraTabControl>(m_plugin.DetailsControl).Single().SelectedTabPageIndex = 1;
            SGridView events = (SGridView)All<SGridControl>(m_plugin.DetailsControl).Single().MainView;
            for (int i = 0; i < 50 && events.DataRowCount == 0; i++)
                Pump();
            // With the Text column focused, Copy takes that cell alone, while Copy Row takes the
            // whole row, tab-separated.
            events.FocusedColumn = events.Columns["Text"];
            Tool("Copy").PerformClick();
            Assert.Equal("Out of paper", Clipboard.GetText());
            Tool("Copy Row").PerformClick();
            Assert.Contains("\tOut of paper\t", Clipboard.GetText());
        }

        [Fact]
        public void AJobThatIsGoneShowsNoData()
        {
            Focus("Pallet.btw");
            // The row is deleted behind the grid, which still lists it; moving focus away and back
            // makes the overview reload the job and find nothing.
            Sql("DELETE FROM BtPrintJobs WHERE Document = N'Pallet.btw'");
            Focus("Bins.btw");
            Focus("Pallet.btw");

            Assert.Equal("No data", Overview("No data").Trim());
        }
    }
}
