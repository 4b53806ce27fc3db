/*
 * Drives the printer events plug-in on a reseeded database and checks its list, severity toggles
 * and counts, time span and date range, custom expression, grouping tooltips, row copy, saved
 * state, language change and disconnect. The constructor wipes the saved registry state and
 * reconnects the shared XPO connection. It inserts two servers, two printers and five events, four
 * of them within the last hour, then opens the plug-in on its default view. Each control change is
 * followed by Pump so the grid reloads before assertions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Win32;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.DataAccess.Tests;
using Seagull.BtSystem.DevExpressUtil;
using Seagull.DataViewer.PrinterEvents;
using Seagull.XpoDataAccess;
using Xunit;
using static Seagull.DataViewer.Tests.Ui;

namespace Seagull.DataViewer.Tests
{
    /// <summary>
    /// The printer events screen as the viewer's host runs it: the plug-in on a system database made
    /// from CreateDB.sql, driven through its toolbar, filter panel and grid.
    /// </summary>
    [Collection("XpoDatabaseConnection")]
    public class PrinterEventsTests : IClassFixture<SystemDatabase>, IDisposable
    {
        /// <summary>
        /// Used only for its name, which builds the connection string for direct SQL.
        /// </summary>
        private readonly SystemDatabase m_db;
        /// <summary>
        /// Replaced by Open when a test reopens the screen to check restored state.
        /// </summary>
        private PrinterEventsPlugin m_plugin;
        private readonly Form m_form = new Form();

        public PrinterEventsTests(SystemDatabase db)
        {
            m_db = db;
            // Removes state saved by earlier tests; false keeps it from throwing when the key is
            // absent.
            Registry.CurrentUser.DeleteSubKeyTree(PrinterEventsPlugin.RegistryPath, false);
            XpoDatabaseConnection.Instance.Connect(EntityFactory.DbFactory, SystemDatabase.ConnectionString(db.Name));
            Sql("DELETE FROM PmPrinterEvents", "DELETE FROM Servers", "DELETE FROM PmPrinters",
                "INSERT INTO Servers (ServerID, ServerDescription, Domain) VALUES (1, N'HOST1', N'factory.local'), (2, N'HOST2', N'dock.local')",
                "INSERT INTO PmPrinters (PrinterID, PrinterDescription, Model, Port) VALUES (1, N'Line 1', N'ZT410', N'USB001'), (2, N'Dock', N'I-4212', N'LPT1')");
            // Severities 1, 2 and 3 count as errors, warnings and messages. The last hour holds
            // Paper out and Head open (1), Ribbon low (2) and Printer online (3), giving 2, 1 and
            // 1. Gap not found, 180 minutes back, appears only in wider ranges.
            AddEvent(1, "Paper out", 5, 1, 1);
            AddEvent(1, "Head open", 10, 2, 2);
            AddEvent(2, "Ribbon low", 15, 1, 1);
            AddEvent(3, "Printer online", 20, 2, 2);
            AddEvent(2, "Gap not found", 180, 1, 2);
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

        private void AddEvent(int severity, string text, int minutesAgo, int server, int printer)
        {
            // Local and UTC times are set minutesAgo back on the database clock, so the default
            // range sees the same rows whatever the test machine's time zone.
            Sql("INSERT INTO PmPrinterEvents (EventDateTime, UTC, SeverityStringID, Text, ServerID, PrinterID) VALUES (NOW() - INTERVAL " + minutesAgo
                + " MINUTE, UTC_TIMESTAMP() - INTERVAL " + minutesAgo + " MINUTE, " + severity + ", N'" + text + "', " + server + ", " + printer + ")");
        }

        private PrinterEventsPlugin Open()
        {
            PrinterEventsPlugin plugin = new PrinterEventsPlugin();
            // Removes the previous plug-in's controls so the Single lookups find only the new
            // ones.
            m_form.Controls.Clear();
            m_form.Controls.Add(plugin.MainControl);
            m_form.Show();
            plugin.Populate();
            Pump();
            return plugin;
        }

        /// <summary>
        /// The one grid in the main control; Single fails if the layout holds a second.
        /// </summary>
        private SGridView View { get { return (SGridView)All<SGridControl>(m_plugin.MainControl).Single().MainView; } }

        private List<string> Texts()
        {
            return Enumerable.Range(0, View.DataRowCount).Select(h => (string)View.GetRowCellValue(h, "Text")).ToList();
        }

        private ToolStripItem ToolItem(string textStart)
        {
            // Matches by containment, so count buttons are found by their labels ending in Errors,
            // Warnings or Messages whatever the number; items with null text are skipped.
            return All<ToolStrip>(m_plugin.MainControl).SelectMany(s => s.Items.Cast<ToolStripItem>())
                .First(i => i.Text != null && i.Text.Contains(textStart));
        }

        private ComboBoxEdit Combo(string item)
        {
            // Finds a combo by one of its items; Date range and Custom each identify one combo.
            return All<ComboBoxEdit>(m_plugin.MainControl).First(c => c.Properties.Items.Contains(item));
        }

        private void ApplyFilter(string expression)
        {
            // Sets the filter panel's expression and applies it with the main control's only
            // button.
            All<SFilterControl>(m_plugin.MainControl).Single().FilterString = expression;
            All<SimpleButton>(m_plugin.MainControl).Single().PerformClick();
            Pump();
        }

        [Fact]
        public void EventsOfTheLastHourAreListedWithSeverityIconsAndCounted()
        {
            // Newest first, and only the last hour by default, so Gap not found is absent.
            Assert.Equal(new[] { "Paper out", "Head open", "Ribbon low", "Printer online" }, Texts());
            Assert.Equal("Error", View.GetRowCellDisplayText(0, "SeverityStringID"));
            Assert.NotNull(View.Columns["SeverityStringID"].ColumnEdit.GetDisplayImage(View.GetRowCellValue(0, "SeverityStringID")));
            Assert.Equal("2 Errors", ToolItem("Errors").Text);
            Assert.Equal("1 Warnings", ToolItem("Warnings").Text);
            Assert.Equal("1 Messages", ToolItem("Messages").Text);
        }

        [Fact]
        public void ASeverityToggleFiltersTheGrid()
        {
            ((ToolStripButton)ToolItem("Errors")).PerformClick();
            Pump();

            // Turning off errors drops Paper out and Head open, leaving the warning and the
            // message.
            Assert.Equal(new[] { "Ribbon low", "Printer online" }, Texts());
            Assert.False(((ToolStripButton)ToolItem("Errors")).Checked);
        }

        [Fact]
        public void TheToolbarTimeSpanWidensTheFilter()
        {
            // The toolbar's single time-span combo; index 1 widens the range to 24 hours, and the
            // filter panel's date range follows.
            ToolStripComboBox timeSpan = All<ToolStrip>(m_plugin.MainControl).SelectMany(s => s.Items.OfType<ToolStripComboBox>()).Single();
            timeSpan.SelectedIndex = 1;
            Pump();

            Assert.Contains("Gap not found", Texts());
            Assert.Equal("Last 24 hours", Combo("Date range").EditValue);
        }

        [Fact]
        public void TheDateRangeAndTheCustomViewFilterAsTyped()
        {
            // Date range index 4 takes the typed start; 4 hours back covers all five events,
            // including the one at 180 minutes.
            Combo("Date range").SelectedIndex = 4;
            All<DateEdit>(m_plugin.MainControl).Single(c => c.Name == "m_dateFrom").DateTime = DateTime.Now.AddHours(-4);
            All<TimeEdit>(m_plugin.MainControl).Single(c => c.Name == "m_timeFrom").Time = DateTime.Now.AddHours(-4);
            Pump();
            Assert.Equal(5, View.DataRowCount);

            Combo("Custom").SelectedIndex = 1;
            // And binds before Or, so this matches Head open by text plus the two HOST1 warnings,
            // Ribbon low and Gap not found, newest first.
            ApplyFilter("[Text] Like '%open%' Or [ComputerId.ServerDescription] = 'HOST1' And [SeverityStringID] = 2");
            Assert.Equal(new[] { "Head open", "Ribbon low", "Gap not found" }, Texts());
            Assert.False(ToolItem("Errors").Visible);

            // An empty expression removes the filter, and all five events within the date range
            // return.
            ApplyFilter(string.Empty);
            Assert.Equal(5, View.DataRowCount);
        }

        [Fact]
        public void EventsGroupByComputerThenPrinterWithTheirTooltips()
        {
            m_plugin.CurrentView = 1;
            m_plugin.Populate();
            Pump();

            Assert.Equal(2, View.GroupCount);
            Assert.Equal("HOST1", View.GetGroupRowValue(View.GetVisibleRowHandle(0)));
            Assert.Equal("Line 1", View.GetGroupRowValue(View.GetVisibleRowHandle(1)));
            Assert.True(View.IsDataRow(View.GetVisibleRowHandle(2)));

            ToolTipControlInfo tip = TooltipAt(1);
            // The printer group's tooltip gives description, model and port on separate lines.
            Assert.Equal("Line 1" + Environment.NewLine + "ZT410" + Environment.NewLine + "USB001", tip.Text);
        }

        private ToolTipControlInfo TooltipAt(int visibleIndex)
        {
            // A point 5 pixels inside the row's first cell is converted from table to grid
            // coordinates, and the grid's tooltip controller is asked what it would show there.
            Rectangle cell = View.Table.GetCellDisplayRectangle(0, visibleIndex, false);
            Point point = View.GridControl.PointToClient(View.Table.PointToScreen(new Point(cell.X + 5, cell.Y + 5)));
            ToolTipControllerGetActiveObjectInfoEventArgs args = new ToolTipControllerGetActiveObjectInfoEventArgs(View.GridControl, point);
            View.GridControl.ToolTipController.RaiseGetActiveObjectInfo(args);
            return args.Info;
        }

        [Fact]
        public void TheRowMenuCopiesTheSelectedRows()
        {
            // Handle 2 is Ribbon low. The copy is a header line of column captions, then that row,
            // tab-separated.
            View.FocusedRowHandle = 2;
            GridViewMenuFor(View).Items.Single(i => i.Caption == "Copy Row").PerformClick();

            string[] lines = Clipboard.GetText().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            Assert.Equal(2, lines.Length);
            Assert.Contains("Ribbon low\t", lines[1]);
            Assert.StartsWith("Time\tSeverity\tMessage", lines[0]);
        }

        private static DevExpress.XtraGrid.Menu.GridViewMenu GridViewMenuFor(GridView view)
        {
            // Builds the grid's row menu and lets the shared helper add its copy items, as when
            // the menu opens over a row.
            DevExpress.XtraGrid.Menu.GridViewMenu menu = new DevExpress.XtraGrid.Menu.GridViewMenu(view);
            SGridView.AddCopyToGridViewMenu(view, new PopupMenuShowingEventArgs(GridMenuType.Row, menu, view.CalcHitInfo(Point.Empty)));
            return menu;
        }

        [Fact]
        public void RefreshPicksUpANewEvent()
        {
            // An error 1 minute back becomes the newest row and raises the error count from 2 to 3
            // once RefreshGrid re-reads.
            AddEvent(1, "Cutter jam", 1, 2, 2);
            m_plugin.RefreshGrid();
            Pump();

            Assert.Equal("Cutter jam", Texts().First());
            Assert.Equal("3 Errors", ToolItem("Errors").Text);
        }

        [Fact]
        public void ViewTimeSpanAndLayoutAreRestoredAtTheNextStart()
        {
            // Index 2 is Last 7 days; that choice, the column width and the warnings toggle are
            // saved and must come back in the reopened plug-in.
            Combo("Date range").SelectedIndex = 2;
            View.Columns["Text"].Width = 222;
            ((ToolStripButton)ToolItem("Warnings")).PerformClick();
            Pump();
            m_plugin.SaveState();

            m_plugin = Open();

            Assert.Equal("Last 7 days", Combo("Date range").EditValue);
            Assert.Equal(222, View.Columns["Text"].Width);
            Assert.False(((ToolStripButton)ToolItem("Warnings")).Checked);

            // A restored Custom view hides the severity toggles and lists what they would leave out, as when chosen.
            Combo("Custom").SelectedIndex = 1;
            Pump();
            // The 5 includes Ribbon low and Gap not found, the warnings the saved toggle would
            // otherwise drop.
            Assert.Equal(5, View.DataRowCount);
            m_plugin.SaveState();
            m_plugin = Open();
            Assert.False(ToolItem("Errors").Visible);
            Assert.Equal(5, View.DataRowCount);
        }

        [Fact]
        public void ALanguageChangeRelocalizesAndKeepsTheChoices()
        {
            // Last 24 hours keeps all five rows. After German and back, the date range, the Custom
            // combo's All and the Time caption must be as before.
            Combo("Date range").SelectedIndex = 1;
            Pump();
            GeneralPreferences.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
            Pump();
            GeneralPreferences.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
            Pump();

            Assert.Equal("Last 24 hours", Combo("Date range").EditValue);
            Assert.Equal("All", Combo("Custom").EditValue);
            Assert.Equal(5, View.DataRowCount);
            Assert.Equal("Time", View.Columns["DateTime"].Caption);
        }

        [Fact]
        public void ADisconnectClearsTheGrid()
        {
            XpoDatabaseConnection.Instance.Disconnect();
            Pump();

            // After the disconnect, no rows remain and every count reads zero.
            Assert.Equal(0, View.DataRowCount);
            Assert.Equal("0 Errors", ToolItem("Errors").Text);
        }

        [Fact]
        public void AnExpressionThatIsNoCriteriaLeavesTheGridEmpty()
        {
            Combo("Custom").SelectedIndex = 1;
            // The unclosed quote makes this no valid criteria; the grid stays empty and no longer
            // shows its retrieving message.
            ApplyFilter("[Text] Like 'open");

            Assert.Equal(0, View.DataRowCount);
            Assert.False(View.ShowRetrievingMessage);
        }
    }
}
