/*
 * Shows the report control on a 400 by 300 form, filled with three checkbox records grouped by a
 * hidden application column. The tests then drive it through its protected mouse handlers, called
 * by reflection. Cells are located by record Tag and column through CellBounds, so the tests never
 * depend on fixed pixel positions. Between them, the tests check checkbox toggling and the
 * ItemCheck event, right-button mouse events, and hit testing on and below the drawn rows. Each
 * test gets a fresh form from the constructor, and Dispose releases it.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using AxXtremeReportControl;
using XtremeReportControl;
using Xunit;

namespace AxXtremeReportControl.Tests
{
    /// <summary>The report control shown in a form (under Xvfb), filled as parts 011 and 020 fill it.</summary>
    public class AxReportControlTests : IDisposable
    {
        readonly Form form = new Form { ClientSize = new Size(400, 300) };
        readonly AxReportControl report = new AxReportControl { Dock = DockStyle.Fill };
        readonly ReportColumn checkColumn, nameColumn, groupColumn;

        public AxReportControlTests()
        {
            form.Controls.Add(report);
            form.Show();
            // Columns take item indexes 0, 1 and 2, matching the order in which Add creates each
            // record's items: checkbox, action, application.
            checkColumn = report.Columns.Add(0, "Allow", 30, true);
            nameColumn = report.Columns.Add(1, "Action", 180, true);
            groupColumn = report.Columns.Add(2, "Application", 5, true);
            groupColumn.Visible = false;
            // Grouping on the hidden column makes report.Rows hold group rows as well as record
            // rows: Print and Export share one group, Design has another. This is why RowOf skips
            // group rows.
            report.GroupsOrder.Add(groupColumn);
            Add("Print", "Security Center", true);
            Add("Design", "Designer", true);
            // Export's checkbox is not editable, so the first test can check that clicking it
            // neither toggles it nor raises ItemCheck.
            Add("Export", "Security Center", false);
            report.Populate();
            // Lets the shown form handle its pending messages before any test measures or clicks a
            // cell.
            Application.DoEvents();
        }

        public void Dispose() { form.Dispose(); }

        void Add(string action, string application, bool editable)
        {
            ReportRecord record = report.Records.Add();
            ReportRecordItem check = record.AddItem(string.Empty);
            check.HasCheckbox = true;
            check.Editable = editable;
            record.AddItem(action);
            record.AddItem(application).GroupCaption = application;
            // The Tag carries the action name, which is the key RowOf and Centre use to find a
            // record's row.
            record.Tag = action;
        }

        ReportRow RowOf(string tag)
        {
            // Returns the first record row whose Tag equals the given name. It gives null when no
            // record row matches.
            foreach (ReportRow row in report.Rows)
                if (!row.GroupRow && (string)row.Record.Tag == tag)
                    return row;
            return null;
        }

        Point Centre(string tag, ReportColumn column)
        {
            Rectangle cell = report.CellBounds(RowOf(tag), column);
            // For example, a cell at Left 0, Width 30, Top 40, Height 20 gives the point (15, 50).
            return new Point(cell.Left + cell.Width / 2, cell.Top + cell.Height / 2);
        }

        void Mouse(string handler, MouseButtons button, Point at)
        {
            // Calls Control's protected handler by name, so the control reacts as to real input
            // without any mouse being present. The click count is 1 and the wheel delta is 0.
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(report, new object[] { new MouseEventArgs(button, 1, at.X, at.Y, 0) });
        }

        void Click(MouseButtons button, Point at)
        {
            Mouse("OnMouseDown", button, at);
            Mouse("OnMouseUp", button, at);
        }

        [Fact]
        public void ClickOnCheckBox_TogglesItAndRaisesItemCheck()
        {
            ReportRecordItem item = RowOf("Print").Record[0];
            _DReportControlEvents_ItemCheckEvent raised = null;
            bool stateSeen = false;
            // Recording Checked inside the handler shows the item is already toggled when
            // ItemCheck is raised.
            report.ItemCheck += (sender, e) => { raised = e; stateSeen = e.item.Checked; };

            Click(MouseButtons.Left, Centre("Print", checkColumn));

            Assert.Same(item, raised.item);
            Assert.Same(RowOf("Print"), raised.row);
            Assert.True(stateSeen);
            Assert.True(item.Checked);
            Assert.Same(RowOf("Print"), report.SelectedRows[0]);

            raised = null;
            Click(MouseButtons.Left, Centre("Export", checkColumn));
            Assert.Null(raised);
            Assert.False(RowOf("Export").Record[0].Checked);
        }

        [Fact]
        public void RightClick_RaisesMouseEventsWithButton2()
        {
            // A context menu is attached only so the test can assert that a right click does not
            // open it.
            report.ContextMenuStrip = new ContextMenuStrip();
            _DReportControlEvents_MouseDownEvent down = null;
            _DReportControlEvents_MouseUpEvent up = null;
            report.MouseDownEvent += (sender, e) => down = e;
            report.MouseUpEvent += (sender, e) => up = e;
            Point at = Centre("Design", checkColumn);

            Click(MouseButtons.Right, at);

            // The event reports the right button as 2, and gives the same coordinates that were
            // passed to the handlers.
            Assert.Equal(new[] { 2, at.X, at.Y }, new[] { (int)down.button, down.x, down.y });
            Assert.Equal(new[] { 2, at.X, at.Y }, new[] { (int)up.button, up.x, up.y });
            Assert.False(report.ContextMenuStrip.Visible);
            Assert.False(RowOf("Design").Record[0].Checked);
        }

        [Fact]
        public void HitTest_OnDrawnCell_ReturnsCallersColumnRowAndItem()
        {
            // Paints the control once into a throwaway bitmap, so hit testing runs against a drawn
            // layout.
            using (Bitmap bitmap = new Bitmap(report.Width, report.Height))
                report.DrawToBitmap(bitmap, new Rectangle(Point.Empty, report.Size));
            Point at = Centre("Export", nameColumn);

            ReportHitTestInfo hit = report.HitTest(at.X, at.Y);

            Assert.Equal(XTPReportHitTestInfoCode.xtpHitTestReportArea, hit.ht);
            Assert.Same(nameColumn, hit.Column);
            Assert.Same(RowOf("Export"), hit.Row);
            Assert.Same(RowOf("Export").Record[1], hit.Item);

            // Two pixels above the control's bottom edge lies below every row, but the x position
            // still falls in the name column.
            ReportHitTestInfo below = report.HitTest(at.X, report.Height - 2);
            Assert.Null(below.Row);
            Assert.Same(nameColumn, below.Column);
        }
    }
}
