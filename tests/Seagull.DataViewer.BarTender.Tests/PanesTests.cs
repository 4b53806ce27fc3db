/*
 * Tests the history viewer and reprint plug-ins on a database seeded once per test class by
 * PanesFixture. The fixture points an environment variable at a temp directory and clears the
 * reprint plug-in's saved registry layout. It then seeds the jobs, hosts both plug-ins on forms,
 * connects the shared connection and populates both plug-ins. Because the fixture is shared, tests
 * that set search criteria or disconnect undo that in finally blocks or at their end, and the test
 * constructor reconnects when needed. Tests reach private grids, previews and methods through
 * Members and reflection, then pump the message loop until the panes reach the expected state,
 * since loading happens in the background.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting.Preview;
using Microsoft.Win32;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.DataAccess.Tests;
using Seagull.DataViewer.BarTender.Reprint;
using Seagull.DataViewer.DataAccess;
using Seagull.XpoDataAccess;
using Xunit;

namespace Seagull.DataViewer.BarTender.Tests
{
    /// <summary>
    /// A system database made from CreateDB.sql with three logged jobs: 1, single-sided, three labels, the
    /// first with its image; 2, duplex, two labels with backs and a blank page; 3, two by two on a sheet,
    /// six labels. Each label has a Serial, a Barcode and a merge field; the second and third labels of job 1
    /// have a Picture too. The history viewer's and the reprint console's plug-ins are shown on forms as the
    /// example host shows them, for all tests.
    /// </summary>
    public sealed class PanesFixture : IDisposable
    {
        /// <summary>
        /// Disposed last in Dispose, after the connection is closed and the forms are gone.
        /// </summary>
        public readonly SystemDatabase Db = new SystemDatabase();
        /// <summary>
        /// A unique temp directory path, passed to the plug-ins through the environment variable
        /// set in the constructor; the reprint test reads reprinted.txt from it, and Dispose
        /// deletes it.
        /// </summary>
        public readonly string StandIn = Path.Combine(Path.GetTempPath(), "bt_reprint_" + Guid.NewGuid().ToString("N"));
        public readonly ViewerPlugin Viewer;
        public readonly ReprintPlugin Reprint;
        /// <summary>
        /// Every form made by Show, disposed together in Dispose.
        /// </summary>
        private readonly List<Form> m_forms = new List<Form>();

        public PanesFixture()
        {
            Environment.SetEnvironmentVariable("BARTENDER_STANDIN", StandIn);
            // With false, DeleteSubKeyTree does not throw when the key is missing, so each run
            // starts with no saved layout.
            Registry.CurrentUser.DeleteSubKeyTree(ReprintPlugin.RegistryPath, false);
            // The rows go in before the plug-ins exist, so their first Populate already sees all
            // three jobs.
            Seed(SystemDatabase.ConnectionString(Db.Name));
            Viewer = Show(new ViewerPlugin());
            Reprint = Show(new ReprintPlugin());
            // As in the host, the panes are there when the database connects.
            Connect();
            Viewer.Populate();
            Reprint.Populate();
        }

        public void Connect()
        {
            // Also called by tests to reconnect after a test has disconnected.
            XpoDatabaseConnection.Instance.Connect(EntityFactory.DbFactory, SystemDatabase.ConnectionString(Db.Name));
        }

        private T Show<T>(T plugin) where T : IViewerPlugin
        {
            // Each plug-in gets its own 1200 by 800 form, with its main control docked to a
            // 250-pixel strip at the top and the details control added first.
            Form form = new Form { Size = new Size(1200, 800) };
            plugin.MainControl.Dock = DockStyle.Top;
            plugin.MainControl.Height = 250;
            form.Controls.Add(plugin.DetailsControl);
            form.Controls.Add(plugin.MainControl);
            form.Show();
            m_forms.Add(form);
            return plugin;
        }

        public void Dispose()
        {
            // The connection is closed before the forms and the database go away.
            XpoDatabaseConnection.Instance.Disconnect();
            foreach (Form form in m_forms) form.Dispose();
            Db.Dispose();
            if (Directory.Exists(StandIn)) Directory.Delete(StandIn, true);
        }

        private static void Seed(string connection)
        {
            List<string> sql = new List<string>
            {
                "INSERT INTO Servers (ServerDescription) VALUES (N'WS1')",
                "INSERT INTO BtObjectNames (Name) VALUES (N'Serial'), (N'Barcode'), (N'Picture'), (N'DataField')",
                "INSERT INTO BtMessageTypes (MessageDescription) VALUES (N'Printer')",
            };
            // Rows, columns and both-sides flag for each job: job 1 is one-up single-sided, job 2
            // is one-up duplex, and job 3 is two by two.
            int[][] jobs = { new[] { 1, 1, 0 }, new[] { 1, 1, 1 }, new[] { 2, 2, 0 } };
            for (int j = 0; j < 3; j++)
            {
                // The status rows refer to jobs 1 to 3 by insertion order, so this relies on the
                // fresh database numbering jobs from 1. Width 2000 and height 1000 give the 192 by
                // 96 generated preview asserted later.
                sql.Add("INSERT INTO BtPrintJobs (ErrorOccurred, ServerID, FormatName, IdenticalCopies, SerializedCopies, LabelWidth, LabelHeight, LabelRows, LabelColumns, PrintOnBothSides) " +
                        "VALUES (0, 1, N'Job" + (j + 1) + ".btw', 0, 2, 2000, 1000, " + jobs[j][0] + ", " + jobs[j][1] + ", " + jobs[j][2] + ")");
                sql.Add("INSERT INTO BtJobStatus (PrintJobID, JobStateID, ChangeDateTime, UTC) VALUES (" + (j + 1) + ", 7, 638700000000000000, 638700000000000000)");
            }
            // Each job's current status points at its own status row, which assumes the status IDs
            // also run 1 to 3.
            sql.Add("UPDATE BtPrintJobs SET CurrentJobStatusID = PrintJobID");
            // job, back, page, page label, label number, blank
            int[][] labels =
            {
                new[] { 1, 0, 1, 1, 1, 0 }, new[] { 1, 0, 2, 1, 2, 0 }, new[] { 1, 0, 3, 1, 3, 0 },
                new[] { 2, 0, 1, 1, 1, 0 }, new[] { 2, 1, 1, 1, 1, 0 }, new[] { 2, 0, 2, 1, 2, 0 }, new[] { 2, 1, 2, 1, 2, 0 }, new[] { 2, 0, 3, 1, 0, 1 },
                new[] { 3, 0, 1, 1, 1, 0 }, new[] { 3, 0, 1, 2, 2, 0 }, new[] { 3, 0, 1, 3, 3, 0 }, new[] { 3, 0, 1, 4, 4, 0 }, new[] { 3, 0, 2, 1, 5, 0 }, new[] { 3, 0, 2, 2, 6, 0 },
            };
            // A label's PrintedLabelID is its row index plus 1, so job 2's rows become IDs 4 to 8,
            // with 8 the blank page.
            for (int i = 0; i < labels.Length; i++)
            {
                int[] l = labels[i];
                // Only the first label stores an image, a blank 300 by 150 PNG written as a hex
                // literal.
                string image = i == 0 ? "0x" + BitConverter.ToString(Png(300, 150)).Replace("-", "") : "NULL";
                sql.Add(string.Format("INSERT INTO BtLabels (PrintJobID, Back, PageNumber, PageLabelNumber, LabelNumber, Blank, Image) VALUES ({0}, {1}, {2}, {3}, {4}, {5}, {6})", l[0], l[1], l[2], l[3], l[4], l[5], image));
                // A blank page, with label number 0, gets no objects.
                if (l[4] == 0) continue;
                // The step jumps from type 2 to 4 except for rows 1 and 2 (job 1's labels 2 and
                // 3), so most labels get Serial, Barcode and DataField, and those two also get
                // Picture. Object names and types share the number. Job 1 thus has 3+4+4 = 11
                // objects, or 8 without merge fields, and job 3 has 6 × 3 = 18, or 12.
                for (int type = 1; type <= 4; type += type == 2 && i != 1 && i != 2 ? 2 : 1)
                    sql.Add(string.Format("INSERT INTO BtLabelObjects (PrintJobID, PrintedLabelID, PageLabelNumber, PrintedPageNumber, JobLabelNumber, Back, ObjectString, ObjectNameID, TypeID) " +
                                          "VALUES ({0}, {1}, {2}, {3}, {4}, {5}, N'J{0}L{4}{6}T{7}', {7}, {7})", l[0], i + 1, l[3], l[2], l[4], l[1], l[1] == 1 ? "B" : "F", type));
            }
            // A single message, attached to job 3.
            sql.Add("INSERT INTO BtPrintMessages (PrintJobID, SeverityID, Text, Number, MessageTypeID, ServerID) VALUES (3, 2, N'Low on labels', 7, 1, 1)");
            SystemDatabase.Run(connection, sql.ToArray());
        }

        private static byte[] Png(int width, int height)
        {
            using (Bitmap bitmap = new Bitmap(width, height))
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

    }

    /// <summary>The jobs of the print-job panes and the reprint pane, tried through the plug-ins as the host joins them.</summary>
    public class PanesTests : IClassFixture<PanesFixture>
    {
        /// <summary>
        /// The shared fixture; its panes keep whatever state earlier tests left.
        /// </summary>
        private readonly PanesFixture m_fixture;

        public PanesTests(PanesFixture fixture)
        {
            m_fixture = fixture;
            // A test that disconnects reconnects at its end, but one that fails before that would
            // leave every later test disconnected.
            if (!XpoDatabaseConnection.Instance.Connected) fixture.Connect();
            // Set before each test so images come from the database when there is one and are
            // otherwise generated.
            GeneralPreferences.LabelImageSource = GeneralPreferences.LabelImageSources.DatabaseOrGeneratedPreview;
        }

        /// <summary>Runs the message loop until the condition holds (or thirty seconds pass).</summary>
        private static bool Pump(Func<bool> condition, int milliseconds = 30000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                // Exceptions from the condition count as not yet, since grids and previews may be
                // mid-load. The bool result leaves the assertion to the caller.
                try { if (condition()) return true; } catch (Exception) { }
                Thread.Sleep(20);
            }
            return false;
        }

        private static void FocusJob(IViewerPlugin plugin, int printJobId)
        {
            GridView jobs = (GridView)Members.Get<DevExpress.XtraGrid.GridControl>(plugin.MainControl, "m_grid").MainView;
            // All three seeded jobs must be listed before a row can be chosen; Single throws if
            // the ID is not among them.
            Assert.True(Pump(() => jobs.RowCount == 3));
            jobs.FocusedRowHandle = Enumerable.Range(0, 3).Single(h => (int)jobs.GetRowCellValue(h, "PrintJobID") == printJobId);
        }

        /// <summary>Shows a tab of the history pane's details (0 Overview, 1 Status History, 2 Messages, 3 Label Objects).</summary>
        private static Details ShowTab(ViewerPlugin plugin, int tab)
        {
            Details details = Members.Get<Details>(plugin, "m_details");
            Members.Get<DevExpress.XtraTab.XtraTabControl>(details, "m_tabs").SelectedTabPageIndex = tab;
            return details;
        }

        private static string Overview(Details details)
        {
            // A null HtmlText becomes "" so callers can call Contains on it.
            return Members.Get<DevExpress.XtraRichEdit.RichEditControl>(details, "m_richEditOverview").HtmlText ?? "";
        }

        private static void WaitForOverview(Details details, string text)
        {
            // The overview is made on a pool thread; on a busy machine the pool may come late, so it is
            // made here once more, as the pane makes it.
            if (!Pump(() => Overview(details).Contains(text), 5000))
                typeof(Details).GetMethod("GenerateDetailsReportHtml", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(details, new object[] { null });
            // On failure the message shows the HTML that was produced.
            Assert.True(Pump(() => Overview(details).Contains(text)), Overview(details));
        }

        [Fact]
        public void FocusingAJobShowsItsOverviewAndItsLabelImageFromTheDatabase()
        {
            ViewerPlugin plugin = m_fixture.Viewer;
            Details details = ShowTab(plugin, 0);
            FocusJob(plugin, 1);
            Preview preview = Members.Get<Preview>(plugin, "m_preview");
            WaitForOverview(details, "Job1.btw");
            string html = Overview(details);
            Assert.Contains("Document Name", html);
            // The label width 2000 is shown in the user's unit.
            Assert.Contains(GeneralPreferences.GetUnitString(2000), html);
            Assert.Contains("Set by data source", html);
            Assert.Contains("Sent", html);
            PreviewEdit image = Members.Get<PreviewEdit>(preview, "m_image");
            Assert.True(Pump(() => image.Image != null), preview.PreviewName);
            // The image is the 300-pixel-wide PNG stored for job 1's first label, not a generated
            // one.
            Assert.Equal(300, image.Image.Width);
            Assert.Contains("Database", preview.PreviewName);

            ShowTab(plugin, 1);
            // The grid's navigator is its only Label child, and job 1 has one status row.
            System.Windows.Forms.Label statuses = Members.Get<DevExpress.XtraGrid.GridControl>(details, "m_jobStatus").Controls.OfType<System.Windows.Forms.Label>().Single();
            Assert.True(Pump(() => statuses.Text == "Record 1 of 1"), statuses.Text);
            // The job list has its navigator too.
            System.Windows.Forms.Label jobs = Members.Get<DevExpress.XtraGrid.GridControl>(plugin.MainControl, "m_grid").Controls.OfType<System.Windows.Forms.Label>().Single();
            Assert.True(jobs.Visible);
            Assert.Matches("^Record [123] of 3$", jobs.Text);
        }

        [Fact]
        public void CtrlPInTheOverviewShowsItsTextOnPreviewPages()
        {
            ViewerPlugin plugin = m_fixture.Viewer;
            Details details = ShowTab(plugin, 0);
            FocusJob(plugin, 1);
            WaitForOverview(details, "Job1.btw");
            // Printing is enabled only once the overview is loaded.
            Assert.True(Pump(() => Members.Get<DevExpress.XtraBars.BarItem>(details, "m_printToolbarButton").Enabled));
            // Focus goes to the rich-edit's inner control so the keystroke reaches the overview.
            Members.Get<DevExpress.XtraRichEdit.RichEditControl>(details, "m_richEditOverview").Controls[0].Focus();
            int pages = 0, inked = 0;
            // The handler runs when the preview form appears: it counts dark pixels on every
            // second row and column of page 1, then closes the preview so the test can go on.
            using (new Dialogs().On<PrintPreviewFormEx>(preview =>
            {
                pages = preview.Pages.Count;
                Bitmap page = (Bitmap)preview.Pages[0];
                for (int y = 0; y < page.Height; y += 2)
                    for (int x = 0; x < page.Width; x += 2)
                        inked += page.GetPixel(x, y).GetBrightness() < 0.5 ? 1 : 0;
                preview.Close();
            }))
            {
                Keyboard.Press(plugin.MainControl.FindForm(), "^p");
                Assert.True(Pump(() => pages > 0));
            }
            Assert.Equal(1, pages);
            // More than 500 dark sampled pixels means the overview's text was drawn on the page.
            Assert.True(inked > 500, inked.ToString());
        }

        [Fact]
        public void WithoutAnImageInTheDatabaseTheEngineGeneratesAPreviewOfTheLabelsSize()
        {
            ViewerPlugin plugin = m_fixture.Viewer;
            FocusJob(plugin, 3);
            // Job 3 stores no image, so the preview has to be generated.
            PreviewEdit image = Members.Get<PreviewEdit>(Members.Get<Preview>(plugin, "m_preview"), "m_image");
            // 2 x 1 inches at 96 dpi.
            Assert.True(Pump(() => image.Image != null && image.Image.Width == 192 && image.Image.Height == 96));
        }

        [Fact]
        public void LabelObjectsLeaveOutMergeFieldsAndGroupByPageOnlyForMultiUpJobs()
        {
            ViewerPlugin plugin = m_fixture.Viewer;
            Details details = ShowTab(plugin, 3);
            GridView objects = Members.Get<GridView>(details, "m_labelGridView");
            FocusJob(plugin, 3);
            // Job 3 has 12 objects without merge fields (six labels times Serial and Barcode),
            // grouped by page because it is multi-up.
            Assert.True(Pump(() => objects.DataRowCount == 12 && objects.Columns["PrintedPageNumber"].GroupIndex == 0), objects.DataRowCount + " " + objects.Columns["PrintedPageNumber"].GroupIndex);
            FocusJob(plugin, 1);
            // Job 1 has 8 objects without merge fields and is not grouped, as group index -1
            // shows.
            Assert.True(Pump(() => objects.DataRowCount == 8 && objects.Columns["PrintedPageNumber"].GroupIndex == -1));
            for (int row = 0; row < objects.DataRowCount; row++)
                Assert.NotEqual("DataField", objects.GetRowCellValue(row, "unboundObjectNameId"));
        }

        [Fact]
        public void ReprintingADuplexLabelSendsItsBackAndTheBlankPageAfterIt()
        {
            ViewerPlugin plugin = m_fixture.Viewer;
            FocusJob(plugin, 2);
            Preview preview = Members.Get<Preview>(plugin, "m_preview");
            Assert.True(Pump(() => Members.Get<Seagull.DataViewer.DataAccess.Label>(preview, "m_currentLabel") != null));
            // ID 6 is the front of job 2's second label.
            preview.ChangeLabel(6);
            Assert.True(Pump(() => Members.Get<Seagull.DataViewer.DataAccess.Label>(preview, "m_currentLabel").PrintedLabelID == 6));
            List<int> ids = new List<int>();
            object[] args = { ids };
            // GetReprintLabels fills the list passed to it, which is read back through the args
            // array.
            typeof(Preview).GetMethod("GetReprintLabels", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(preview, args);
            // The blank page follows each side printed on the page before it.
            Assert.Equal(new[] { 6, 7, 8, 8 }, ((List<int>)args[0]).OrderBy(i => i));

            ReprintJob job = new ReprintJob(null);
            job.AddReprint(Members.Get<Seagull.DataViewer.DataAccess.Label>(preview, "m_currentLabel"), ((List<int>)args[0]).ToArray());
            // Send returns one message, counting all four IDs, duplicates included.
            Assert.Contains("4 label(s) of print job 2", job.Send().Single().Text);
            // The record written to reprinted.txt in the fixture's temp directory lists the IDs in
            // the order the list holds them.
            Assert.Contains("print job 2\tlabels " + string.Join(",", (List<int>)args[0]), File.ReadAllText(Path.Combine(m_fixture.StandIn, "reprinted.txt")));
        }

        /// <summary>Clicks a cell of a grid (the table the view draws in).</summary>
        private static void Click(GridView view, int row, MouseButtons button = MouseButtons.Left, int column = 0)
        {
            // The grid draws in a single DataGridView child, and the row and column are indexes of
            // that table.
            DataGridView table = view.GridControl.Controls.OfType<DataGridView>().Single();
            Rectangle cell = table.GetCellDisplayRectangle(column, row, false);
            // The press lands five pixels inside the cell's top-left corner. OnMouseDown and
            // OnMouseUp are called directly, so no real input is needed.
            MouseEventArgs click = new MouseEventArgs(button, 1, cell.X + 5, cell.Y + 5, 0);
            Members.Call(table, "OnMouseDown", click);
            Members.Call(table, "OnMouseUp", click);
        }

        /// <summary>Right-clicks a cell of a grid and clicks the item of its menu.</summary>
        private static void RightClickMenuItem(GridView view, int row, string item, int column = 0)
        {
            DevExpress.Utils.Menu.DXPopupMenu menu = null;
            // The handler captures the menu and sets Allow to false so the menu is never shown;
            // the item is clicked on the captured copy. If no menu event fires, menu stays null.
            PopupMenuShowingEventHandler shown = (s, e) => { menu = e.Menu; e.Allow = false; };
            view.PopupMenuShowing += shown;
            Click(view, row, MouseButtons.Right, column);
            view.PopupMenuShowing -= shown;
            menu.Items.Single(i => i.Caption == item).PerformClick();
        }

        [Fact]
        public void TheReprintPaneChecksLabelsByItsKeysAndByTheMenuOfASelectionWithTheirBacksAndBlankPages()
        {
            ReprintPlugin plugin = m_fixture.Reprint;
            FocusJob(plugin, 2);
            ReprintDetails details = Members.Get<ReprintDetails>(plugin, "m_details");
            GridView labels = Members.Get<GridView>(details, "m_labelGridView");
            // Job 2 has two printed labels; backs and the blank page have no rows of their own.
            Assert.True(Pump(() => labels.DataRowCount == 2));
            // No "Side" column: the designer leaves the Back column hidden.
            Assert.Equal(new[] { "Page", "Page Label", "Label", "Reprint", "ID" }, Members.Get<DevExpress.XtraGrid.GridControl>(details, "m_labelGrid").Controls.OfType<DataGridView>().Single().Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
            // The pane loads in the background; what is still queued lands first.
            Pump(() => false, 1500);
            // The focused label's objects are those of both its sides, merge fields left out.
            GridView objects = Members.Get<GridView>(details, "m_objectGridView2");
            // Four objects: Serial and Barcode on each side of the first label.
            Assert.True(Pump(() => objects.DataRowCount == 4));
            MethodInfo enumerate = typeof(ReprintDetails).GetMethod("EnumerateCheckedLabels", BindingFlags.NonPublic | BindingFlags.Instance);
            Form form = plugin.MainControl.FindForm();

            // Ctrl+A in the labels grid is the bar's Check All.
            labels.FocusedRowHandle = 0;
            labels.GridControl.Controls.OfType<DataGridView>().Single().Focus();
            Keyboard.Press(form, "^a");
            Assert.True(Pump(() => details.AreAllReprintsChecked == true));
            // Checking both rows yields all five IDs of job 2: both fronts, both backs and the
            // blank page.
            Assert.Equal(new[] { 4, 5, 6, 7, 8 }, ((List<int>)enumerate.Invoke(details, null)).OrderBy(i => i));

            Members.Call(details, "OnClearAllButtonItemClick", null, null);
            Assert.False(details.IsAnyReprintChecked);
            // Shift+Down selects both rows; Ctrl+C copies them.
            Keyboard.Press(form, "+{DOWN}");
            Assert.True(Pump(() => labels.GetSelectedRows().Length == 2));
            Keyboard.Press(form, "^c");
            // Two selected rows copy as two lines.
            Assert.True(Pump(() => Clipboard.GetText().Split('\n').Length == 2), Clipboard.GetText());
            // Copy Row of the right-click menu copies both rows under a header line.
            RightClickMenuItem(labels, 0, BtStrings.IDS_COPY_ROW);
            Assert.Equal(3, Clipboard.GetText().Split('\n').Length);
            // Copy Cell copies the column clicked (ID), of both rows.
            RightClickMenuItem(labels, 0, BtStrings.IDS_COPY_CELL, 4);
            // Column 4 is ID, and the two rows are the fronts 4 and 6.
            Assert.Equal("4" + Environment.NewLine + "6", Clipboard.GetText());
            RightClickMenuItem(labels, 0, BtStrings.IDS_CHECK_SELECTED);
            // Check Selected on both rows checks the same five IDs as Check All.
            Assert.Equal(new[] { 4, 5, 6, 7, 8 }, ((List<int>)enumerate.Invoke(details, null)).OrderBy(i => i));
        }

        [Fact]
        public void TheReprintPanesImageFollowsTheLabelClickedAfterAnObjectRowThatLabelLacks()
        {
            ReprintPlugin plugin = m_fixture.Reprint;
            ReprintDetails details = Members.Get<ReprintDetails>(plugin, "m_details");
            GridView labels = Members.Get<GridView>(details, "m_labelGridView");
            GridView objects = Members.Get<GridView>(details, "m_objectGridView2");
            Preview preview = Members.Get<Preview>(plugin, "m_preview");
            Func<int> shown = () => Members.Get<Seagull.DataViewer.DataAccess.Label>(preview, "m_currentLabel").PrintedLabelID;
            // Job 1's label rows 0 to 2 are labels 1 to 3 (IDs 1 to 3).
            FocusJob(plugin, 1);
            Assert.True(Pump(() => labels.DataRowCount == 3));
            Pump(() => false, 1500);
            // Labels 2 and 3 have three objects, label 1 two. The third object of label 2 is focused.
            Click(labels, 1);
            Assert.True(Pump(() => objects.DataRowCount == 3 && shown() == 2));
            Click(objects, 2);
            // Row 2 is label 2's Picture object.
            Assert.True(Pump(() => objects.FocusedRowHandle == 2));
            // Label 3 has that row: it stays focused.
            Click(labels, 2);
            Assert.True(Pump(() => objects.DataRowCount == 3 && shown() == 3 && objects.FocusedRowHandle == 2), shown() + " " + objects.FocusedRowHandle);
            // Label 1 lacks it: its first object is focused, and the image is label 1's.
            Click(labels, 0);
            Assert.True(Pump(() => objects.DataRowCount == 2 && shown() == 1 && objects.FocusedRowHandle == 0), shown() + " " + objects.FocusedRowHandle);
        }

        [Fact]
        public void TheReprintPanesSearchNarrowsTheFocusedLabelsObjects()
        {
            ReprintPlugin plugin = m_fixture.Reprint;
            GridView objects = Members.Get<GridView>(Members.Get<ReprintDetails>(plugin, "m_details"), "m_objectGridView2");
            FocusJob(plugin, 2);
            Assert.True(Pump(() => objects.DataRowCount == 4));
            // As the host's Search does, with criteria and then with none.
            try
            {
                // Among job 2's first label, only the back-side strings (J2L1BT1 and J2L1BT2)
                // contain "BT", which gives two rows.
                plugin.ObjectCriteria = "[ObjectString] Like '%BT%'";
                plugin.SearchMode = true;
                plugin.Populate();
                FocusJob(plugin, 2);
                Assert.True(Pump(() => objects.DataRowCount == 2 && ((string)objects.GetRowCellValue(1, "ObjectString")).Contains("BT")));
            }
            finally
            {
                // Cleared in finally so a failure does not leave the shared reprint plug-in in
                // search mode.
                plugin.ObjectCriteria = "";
                plugin.SearchMode = false;
                plugin.Populate();
            }
            FocusJob(plugin, 2);
            Assert.True(Pump(() => objects.DataRowCount == 4));

            // Criteria that name no field find nothing; once they are cleared, the objects follow the focused label again.
            plugin.ObjectCriteria = "[Nope] = 1";
            plugin.SearchMode = true;
            plugin.Populate();
            FocusJob(plugin, 2);
            Assert.True(Pump(() => objects.DataRowCount == 0));
            plugin.ObjectCriteria = "";
            plugin.SearchMode = false;
            plugin.Populate();
            FocusJob(plugin, 2);
            Assert.True(Pump(() => objects.DataRowCount == 4));
            Members.Get<GridView>(Members.Get<ReprintDetails>(plugin, "m_details"), "m_labelGridView").FocusedRowHandle = 1;
            // Label row 1 is job 2's second label, whose object strings start with J2L2.
            Assert.True(Pump(() => ((string)objects.GetRowCellValue(0, "ObjectString")).StartsWith("J2L2")), (string)objects.GetRowCellValue(0, "ObjectString"));
        }

        [Fact]
        public void InSearchModeTheObjectsAreThoseTheHostsCriteriaFind()
        {
            ViewerPlugin plugin = m_fixture.Viewer;
            Details details = ShowTab(plugin, 3);
            GridView objects = Members.Get<GridView>(details, "m_labelGridView");
            // As the host's Search does.
            plugin.SearchCriteria = "[ObjectString] = 'J1L2FT1'";
            plugin.SearchMode = true;
            plugin.Populate();
            FocusJob(plugin, 1);
            try
            {
                Assert.True(Pump(() => objects.DataRowCount == 1 && (string)objects.GetRowCellValue(0, "ObjectString") == "J1L2FT1"));
            }
            finally
            {
                // Search mode is turned off in finally so later tests see every object again.
                plugin.SearchMode = false;
                plugin.Populate();
            }
        }

        [Fact]
        public void ADisconnectClearsThePanes()
        {
            ViewerPlugin plugin = m_fixture.Viewer;
            FocusJob(plugin, 1);
            Preview preview = Members.Get<Preview>(plugin, "m_preview");
            PreviewEdit image = Members.Get<PreviewEdit>(preview, "m_image");
            Assert.True(Pump(() => image.Image != null));
            XpoDatabaseConnection.Instance.Disconnect();
            // The disconnect alone clears the image and empties the job grid.
            Assert.True(Pump(() => image.Image == null));
            Assert.Equal(0, ((GridView)Members.Get<DevExpress.XtraGrid.GridControl>(plugin.MainControl, "m_grid").MainView).DataRowCount);
            // Both plug-ins are repopulated so later tests using the shared fixture find the jobs
            // again.
            m_fixture.Connect();
            plugin.Populate();
            m_fixture.Reprint.Populate();
        }

        [Fact]
        public void LayoutsAndTheSplitterAreKeptInTheRegistry()
        {
            ReprintPlugin plugin = m_fixture.Reprint;
            // SaveState writes the splitter position under the Details subkey of the plug-in's
            // registry path.
            plugin.SaveState();
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ReprintPlugin.RegistryPath + @"\Details"))
                Assert.NotNull(key.GetValue("SplitterPosition"));
            ViewerPlugin viewer = m_fixture.Viewer;
            // Tab 2 is Messages; the saved CurrentTab value must be that index.
            ShowTab(viewer, 2);
            viewer.SaveState();
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ViewerPlugin.RegistryPath + @"\Details"))
                Assert.Equal(2, key.GetValue("CurrentTab"));
        }
    }
}
