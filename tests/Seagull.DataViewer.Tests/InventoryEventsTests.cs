/*
 * Drives the inventory events screen in a shown form over a fixture database. The constructor
 * clears the screen's saved per-user settings and connects. It then replaces the inventory rows
 * with three events on one host, 30, 20 and 10 minutes old. Finally it adds the plugin's controls
 * to the form, shows it and populates it. Helpers read the grid's Text column in view order, find
 * a severity toggle by its caption and wait for the overview pane. Tests cover sorting, severity
 * display, toggles, grouping with a computer tooltip, the overview and a culture switch.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraRichEdit;
using Microsoft.Win32;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.DataAccess.Tests;
using Seagull.BtSystem.DevExpressUtil;
using Seagull.DataViewer.InventoryEvents;
using Seagull.XpoDataAccess;
using Xunit;
using static Seagull.DataViewer.Tests.Ui;

namespace Seagull.DataViewer.Tests
{
    /// <summary>The inventory events screen and its overview pane as the viewer's host runs them, on rows put in.</summary>
    [Collection("XpoDatabaseConnection")]
    public class InventoryEventsTests : IClassFixture<SystemDatabase>, IDisposable
    {
        private readonly SystemDatabase m_db;
        /// <summary>
        /// The form hosts both plugin controls so they are created and shown. Dispose releases it.
        /// </summary>
        private readonly Form m_form = new Form();
        private readonly InventoryEventsPlugin m_plugin;

        public InventoryEventsTests(SystemDatabase db)
        {
            m_db = db;
            // Passing false means no exception is thrown when the key is already absent, so each
            // test starts from default settings.
            Registry.CurrentUser.DeleteSubKeyTree(InventoryEventsPlugin.RegistryPath, false);
            XpoDatabaseConnection.Instance.Connect(EntityFactory.DbFactory, SystemDatabase.ConnectionString(db.Name));
            // The constructor runs per test, so deleting first gives every test the same three
            // rows. Timestamps are relative to now so the rows land in a recent time range.
            // Severities are 3, 2 and 1 from oldest to newest, and descriptions 2, 2 and 3.
            SystemDatabase.Run(SystemDatabase.ConnectionString(m_db.Name), "DELETE FROM PmInventoryEvents", "DELETE FROM PmInventoryStrings", "DELETE FROM Servers",
                "INSERT INTO Servers (ServerID, ServerDescription, Domain) VALUES (1, N'HOST1', N'factory.local')",
                "INSERT INTO PmInventoryStrings (StringID, Text) VALUES (1, N'RB-110'), (2, N'Wax ribbon'), (3, N'Labels 4x6')",
                "INSERT INTO PmInventoryEvents (EventDateTime, UTC, SeverityStringID, Text, ServerID, PartNumberID, DescriptionID) VALUES "
                + "(NOW() - INTERVAL 30 MINUTE, UTC_TIMESTAMP() - INTERVAL 30 MINUTE, 3, N'Ribbon loaded', 1, 1, 2),"
                + "(NOW() - INTERVAL 20 MINUTE, UTC_TIMESTAMP() - INTERVAL 20 MINUTE, 2, N'Ribbon low', 1, 1, 2),"
                + "(NOW() - INTERVAL 10 MINUTE, UTC_TIMESTAMP() - INTERVAL 10 MINUTE, 1, N'Labels out', 1, 1, 3)");
            m_plugin = new InventoryEventsPlugin();
            m_form.Controls.Add(m_plugin.DetailsControl);
            m_form.Controls.Add(m_plugin.MainControl);
            m_form.Show();
            // Populate runs only after the controls are on a shown form.
            m_plugin.Populate();
            Pump();
        }

        public void Dispose()
        {
            m_form.Dispose();
            XpoDatabaseConnection.Instance.Disconnect();
        }

        /// <summary>
        /// The main control holds exactly one grid, and Single throws otherwise.
        /// </summary>
        private SGridView View { get { return (SGridView)All<SGridControl>(m_plugin.MainControl).Single().MainView; } }

        private List<string> Texts()
        {
            // Handles 0 to DataRowCount-1 follow the view's current sorting and filtering, so the
            // list shows what the user sees.
            return Enumerable.Range(0, View.DataRowCount).Select(h => (string)View.GetRowCellValue(h, "Text")).ToList();
        }

        private ToolStripButton Toggle(string word)
        {
            // Captions carry a count, such as "1 Errors", so the match is by substring. First
            // throws when no button contains the word.
            return All<ToolStrip>(m_plugin.MainControl).SelectMany(s => s.Items.OfType<ToolStripButton>()).First(i => i.Text.Contains(word));
        }

        /// <summary>The overview once it shows that text (the report arrives from a pool thread).</summary>
        private string Overview(string expected)
        {
            // Polls up to 100 times and returns whatever text is present, so a failed wait still
            // shows the actual pane text in the assertion.
            RichEditControl pane = All<RichEditControl>(m_plugin.DetailsControl).Single();
            for (int i = 0; i < 100 && !pane.Text.Contains(expected); i++)
                Pump();
            return pane.Text;
        }

        [Fact]
        public void EventsAreCountedWithIconsAndTheTogglesFilterThem()
        {
            // The newest event comes first: 10, 20, then 30 minutes old.
            Assert.Equal(new[] { "Labels out", "Ribbon low", "Ribbon loaded" }, Texts());
            // Row 1 is "Ribbon low", severity 2, displayed as Warning and with an icon from its
            // editor.
            Assert.Equal("Warning", View.GetRowCellDisplayText(1, "SeverityStringID"));
            Assert.NotNull(View.Columns["SeverityStringID"].ColumnEdit.GetDisplayImage(View.GetRowCellValue(1, "SeverityStringID")));
            // Only "Labels out" carries severity 1, hence the count of one.
            Assert.Equal("1 Errors", Toggle("Errors").Text);

            Toggle("Errors").PerformClick();
            Pump();

            // The errors toggle removes "Labels out" and leaves the other two in order.
            Assert.Equal(new[] { "Ribbon low", "Ribbon loaded" }, Texts());
        }

        [Fact]
        public void EventsGroupByDescriptionAndTheComputerHasItsTooltip()
        {
            // View 1 groups by one column, and its first group row is the "Labels 4x6"
            // description.
            m_plugin.CurrentView = 1;
            m_plugin.Populate();
            Pump();

            Assert.Equal(1, View.GroupCount);
            Assert.Equal("Labels 4x6", View.GetGroupRowValue(View.GetVisibleRowHandle(0)));

            View.ExpandAllGroups();
            int row = View.GetVisibleIndex(0);
            // Takes the first visible row's computer cell and moves a point 5 pixels inside it,
            // from table coordinates to grid coordinates, to ask the tooltip controller what it
            // would show.
            Rectangle cell = View.Table.GetCellDisplayRectangle(View.Columns["ComputerId.ServerDescription"].VisibleIndex, row, false);
            Point point = View.GridControl.PointToClient(View.Table.PointToScreen(new Point(cell.X + 5, cell.Y + 5)));
            ToolTipControllerGetActiveObjectInfoEventArgs args = new ToolTipControllerGetActiveObjectInfoEventArgs(View.GridControl, point);
            View.GridControl.ToolTipController.RaiseGetActiveObjectInfo(args);
            Assert.Equal("HOST1" + Environment.NewLine + "factory.local", args.Info.Text);
        }

        [Fact]
        public void TheOverviewShowsTheFocusedEventAndClearsWithoutOne()
        {
            // Handle 1 is "Ribbon low". The overview arrives asynchronously, so Overview waits for
            // it.
            View.FocusedRowHandle = 1;
            Pump();
            Assert.Contains("Ribbon low", Overview("Ribbon low"));

            // The "Custom" view with a filter that matches nothing, applied by the button, leaves
            // no focused event, and the pane then reads "No data".
            m_plugin.CurrentView = 2;
            All<ComboBoxEdit>(m_plugin.MainControl).Single(c => c.Name == "m_view").SelectedIndex = 1;
            All<SFilterControl>(m_plugin.MainControl).Single().FilterString = "[Text] = 'none'";
            All<SimpleButton>(m_plugin.MainControl).Single().PerformClick();
            Pump();
            Assert.Equal("No data", Overview("No data").Trim());
        }

        [Fact]
        public void ALanguageChangeKeepsBothViewsTheTogglesAndTheRangeRunsForward()
        {
            // Switching to German and back forces the screen to rebuild its texts.
            GeneralPreferences.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
            GeneralPreferences.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
            Pump();

            ComboBoxEdit view = All<ComboBoxEdit>(m_plugin.MainControl).Single(c => c.Name == "m_view");
            // After the round trip the view list again holds exactly the two English entries.
            Assert.Equal(new object[] { "All", "Custom" }, view.Properties.Items.Cast<object>());
            Toggle("Warnings").PerformClick();
            Pump();
            // Toggles keep working after the rebuild: hiding warnings drops "Ribbon low".
            Assert.Equal(new[] { "Labels out", "Ribbon loaded" }, Texts());
            DateEdit from = All<DateEdit>(m_plugin.MainControl).Single(c => c.Name == "m_dateFrom");
            DateEdit to = All<DateEdit>(m_plugin.MainControl).Single(c => c.Name == "m_dateTo");
            // The date range still runs forward after the culture change.
            Assert.True(from.DateTime < to.DateTime);
        }
    }
}
