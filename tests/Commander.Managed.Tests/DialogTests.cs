/*
 * Drives the task list options and comments dialogs modally, as a host would, reaching their
 * private controls by reflection through Field. ShowDialog queues a test's steps to run inside the
 * dialog's own message loop once it is shown. It turns a failing step into a cancelled dialog and
 * an exception after ShowDialog returns. Cells are edited through the grid's editing control on
 * the variables tab, and Click posts real button messages so OK is handled through the message
 * loop, while other steps use PerformClick. Results are read back with DataOut.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Commander.Managed;
using Xunit;
using RowVariable = Commander.Managed.TaskListOptionsForm.TaskListParam.RowVariable;

namespace Commander.Managed.Tests
{
    public class DialogTests
    {
        static T Field<T>(object owner, string name)
        {
            // GetField with NonPublic and Instance searches the runtime type and does not find
            // private fields declared on a base type; GetValue would then be called on null and
            // throw.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        static RowVariable Row(string name, string value)
        {
            RowVariable row = new RowVariable();
            row.sName = name;
            row.sValue = value;
            return row;
        }

        static TaskListOptionsForm.TaskListParam Param(params RowVariable[] rows)
        {
            // Every parameter set carries the comments "Check stock", a checked popup flag and a
            // new list holding the given rows.
            TaskListOptionsForm.TaskListParam param = new TaskListOptionsForm.TaskListParam();
            param.sTaskListComments = "Check stock";
            param.cbPopup = CheckState.Checked;
            param.listVariables = new List<RowVariable>(rows);
            return param;
        }

        /// <summary>Shows the dialog modally, as the host does, and runs the steps once it is up.</summary>
        static DialogResult ShowDialog(Form form, Action steps)
        {
            Exception failure = null;
            form.Shown += delegate
            {
                // The steps are not run inside Shown itself; BeginInvoke queues them so they run
                // after Shown returns, within the loop ShowDialog is running.
                form.BeginInvoke((MethodInvoker)delegate
                {
                    // A failing step is kept and the dialog is closed by setting DialogResult to
                    // Cancel, so the modal loop ends instead of waiting; the exception is rethrown
                    // wrapped after ShowDialog returns.
                    try { steps(); }
                    catch (Exception e) { failure = e; form.DialogResult = DialogResult.Cancel; }
                });
            };
            DialogResult result = form.ShowDialog();
            if (failure != null)
                throw new Exception("dialog step failed", failure);
            return result;
        }

        /// <summary>Types into the cell as the user does: on its tab, through the grid's editing control.</summary>
        static void Edit(DataGridView grid, int row, int column, string text)
        {
            ((TabControl)grid.Parent.Parent).SelectedTab = (TabPage)grid.Parent;
            // The tab holding the grid is selected first, since the grid sits directly on a
            // TabPage inside a TabControl; the grid then gets focus before the cell is chosen.
            grid.Focus();
            grid.CurrentCell = grid.Rows[row].Cells[column];
            // BeginEdit(true) selects the cell's text, and only then does EditingControl exist;
            // setting its Text leaves the edit uncommitted until EndEdit.
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
        }

        /// <summary>Types into the cell, then leaves it.</summary>
        static void Type(DataGridView grid, int row, int column, string text)
        {
            Edit(grid, row, column, text);
            // EndEdit commits the typed text to the cell's Value.
            grid.EndEdit();
        }

        /// <summary>Clicks as the mouse does: button down and up posted to the message loop (Mono's XplatUI).</summary>
        static void Click(Control control)
        {
            // XplatUI.PostMessage and its Msg enum are not public in the Windows Forms assembly,
            // so both are found by name and the method is invoked by reflection.
            MethodInfo post = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI").GetMethod("PostMessage",
                BindingFlags.NonPublic | BindingFlags.Static, null, new[] { typeof(IntPtr), typeof(Control).Assembly.GetType("System.Windows.Forms.Msg"), typeof(IntPtr), typeof(IntPtr) }, null);
            foreach (int message in new[] { 0x201, 0x202 })   // WM_LBUTTONDOWN, WM_LBUTTONUP
                post.Invoke(null, new object[] { control.Handle, Enum.ToObject(post.GetParameters()[1].ParameterType, message), (IntPtr)(message & 1), (IntPtr)(5 << 16 | 5) });
        }

        static void RightClick(DataGridView grid, int row)
        {
            // The click lands 5 pixels inside the display rectangle of the row's column 0 cell, in
            // grid coordinates.
            System.Drawing.Rectangle cell = grid.GetCellDisplayRectangle(0, row, true);
            MouseEventArgs click = new MouseEventArgs(MouseButtons.Right, 1, cell.X + 5, cell.Y + 5, 0);
            // The protected mouse handlers are called directly with the right button, so the grid
            // reacts as to a right click on that row.
            foreach (string name in new[] { "OnMouseDown", "OnMouseUp" })
                typeof(DataGridView).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { click });
        }

        [Fact]
        public void TaskListOptions_OkGivesBackEditedCommentsAndVariables()
        {
            TaskListOptionsForm.TaskListParam param = Param(Row("Printer", "Office"));
            using (TaskListOptionsForm form = new TaskListOptionsForm())
            {
                form.DataIn(param);
                DialogResult result = ShowDialog(form, delegate
                {
                    Field<RichTextBox>(Field<CommentsControl>(form, "m_commentsControl"), "m_rbComments").Text = "Use roll 2";
                    DataGridView grid = Field<DataGridView>(form, "m_dataGridViewVariables");
                    // Row 1 is the grid's blank new row after the single Printer row; naming it
                    // Copies makes a new blank row at index 2.
                    Type(grid, 1, 0, "Copies");   // the blank row
                    Type(grid, 1, 1, "2");
                    // Right-clicking row 2 and choosing Add gives an empty row at index 2 whose
                    // name cell is still null; the menu is then closed by hand.
                    RightClick(grid, 2);
                    Field<ToolStripMenuItem>(form, "m_addToolStripMenuItem").PerformClick();
                    Field<ContextMenuStrip>(form, "m_menustripAdd").Close();
                    Assert.Null(grid.Rows[2].Cells[0].Value);
                    Type(grid, 2, 0, "Tray");
                    // Bin is typed into the blank row at index 3 without being committed, and OK
                    // is clicked through the message loop, yet the result must still include it.
                    Edit(grid, 3, 0, "Bin");   // the blank row again, then OK at once
                    Click(Field<Button>(form, "m_buttonOK"));
                });
                Assert.Equal(DialogResult.OK, result);
                TaskListOptionsForm.TaskListParam output = null;
                form.DataOut(ref output);
                Assert.Equal("Use roll 2", output.sTaskListComments);
                Assert.Equal(CheckState.Checked, output.cbPopup);
                // Names typed without values come back with an empty value, as "Tray=" and "Bin=".
                Assert.Equal(new[] { "Printer=Office", "Copies=2", "Tray=", "Bin=" }, output.listVariables.ConvertAll(v => v.sName + "=" + v.sValue));
            }
        }

        [Fact]
        public void TaskListOptions_CancelLeavesTheCallersVariablesAlone()
        {
            TaskListOptionsForm.TaskListParam param = Param(Row("Printer", "Office"));
            using (TaskListOptionsForm form = new TaskListOptionsForm())
            {
                form.DataIn(param);
                ShowDialog(form, delegate
                {
                    DataGridView grid = Field<DataGridView>(form, "m_dataGridViewVariables");
                    // The name is typed with spaces around it and must be stored trimmed.
                    Type(grid, 0, 0, " Renamed ");
                    Assert.Equal("Renamed", grid.Rows[0].Cells[0].Value);
                    Field<Button>(form, "m_buttonCancel").PerformClick();
                });
            }
            // After Cancel, the list passed to DataIn must keep its original name even though the
            // grid showed Renamed.
            Assert.Equal("Printer", param.listVariables[0].sName);
        }

        [Theory]
        [InlineData("A", "1", "A", "2")]   // duplicate name
        [InlineData("A", "1", "", "2")]    // value without a name
        [InlineData("A", "1", null, "2")]  // value typed alone into the blank row, then OK at once
        public void TaskListOptions_InvalidVariablesKeepTheDialogOpenOnTheVariablesTab(string name1, string value1, string name2, string value2)
        {
            using (TaskListOptionsForm form = new TaskListOptionsForm())
            {
                // When name2 is null the dialog gets only row A, and value 2 is typed into the
                // blank row at index 1 with no name.
                form.DataIn(name2 == null ? Param(Row(name1, value1)) : Param(Row(name1, value1), Row(name2, value2)));
                bool stayedOpen = false;
                int tab = -1;
                DataGridViewCell current = null;
                ShowDialog(form, delegate
                {
                    DataGridView grid = Field<DataGridView>(form, "m_dataGridViewVariables");
                    if (name2 == null)
                        Edit(grid, 1, 1, value2);
                    // The posted click is handled after this step returns, so the checks are
                    // queued with another BeginInvoke; in every case they must find the dialog
                    // visible, on tab 1, with the current cell on row 1.
                    Click(Field<Button>(form, "m_buttonOK"));
                    form.BeginInvoke((MethodInvoker)delegate
                    {
                        stayedOpen = form.Visible;
                        tab = Field<TabControl>(form, "m_tabControlMain").SelectedIndex;
                        current = grid.CurrentCell;
                        // Cancel closes the dialog so ShowDialog can return.
                        Field<Button>(form, "m_buttonCancel").PerformClick();
                    });
                });
                Assert.True(stayedOpen);
                Assert.Equal(1, tab);
                Assert.Equal(1, current.RowIndex);
            }
        }

        [Fact]
        public void TaskListOptions_EmptyRowsAreDroppedAndTheHostMayRejectOne()
        {
            using (TaskListOptionsForm form = new TaskListOptionsForm())
            {
                form.DataIn(Param(Row("", ""), Row("A", "1")));
                int calls = 0;
                // The handler returns 0 on its first call and -1 after that: the first OK is
                // refused and the dialog stays visible, and the second goes through.
                form.OnTrigger += delegate (object sender, TaskListVariablesTriggerEventArgs args) { return calls++ == 0 ? 0 : -1; };
                DialogResult result = ShowDialog(form, delegate
                {
                    Field<Button>(form, "m_buttonOK").PerformClick();   // the host flags row 0
                    Assert.True(form.Visible);
                    Field<Button>(form, "m_buttonOK").PerformClick();
                });
                Assert.Equal(DialogResult.OK, result);
                TaskListOptionsForm.TaskListParam output = null;
                form.DataOut(ref output);
                // The row with an empty name and value is dropped, leaving only A.
                Assert.Equal("A", Assert.Single(output.listVariables).sName);
            }
        }

        [Fact]
        public void CommentsDialog_OkGivesBackCommentsAndPopupFlag()
        {
            CommentsControl.CommentsParam param = new CommentsControl.CommentsParam();
            param.sTaskListComments = "Old";
            param.cbPopup = CheckState.Unchecked;
            using (CommentsDialog dialog = new CommentsDialog())
            {
                dialog.DataIn(param);
                DialogResult result = ShowDialog(dialog, delegate
                {
                    CommentsControl control = Field<CommentsControl>(dialog, "m_commentsControl");
                    CheckBox popup = Field<CheckBox>(control, "m_cbPopupComments");
                    // The checkbox bounds go to screen coordinates and back into the dialog's
                    // client coordinates, so they can be compared with the client area and the
                    // panel's bounds.
                    System.Drawing.Rectangle box = dialog.RectangleToClient(popup.RectangleToScreen(popup.ClientRectangle));
                    Assert.True(dialog.ClientRectangle.Contains(box));
                    Assert.False(box.IntersectsWith(Field<FlowLayoutPanel>(dialog, "flowLayoutPanel1").Bounds));
                    Assert.Equal("Old", Field<RichTextBox>(control, "m_rbComments").Text);
                    Field<RichTextBox>(control, "m_rbComments").Text = "New";
                    Field<CheckBox>(control, "m_cbPopupComments").Checked = true;
                    Field<Button>(dialog, "m_buttonOK").PerformClick();
                });
                Assert.Equal(DialogResult.OK, result);
                // DataOut writes the results back through ref into the same param, which the
                // checks after the using block read.
                dialog.DataOut(ref param);
            }
            Assert.Equal("New", param.sTaskListComments);
            Assert.Equal(CheckState.Checked, param.cbPopup);
        }
    }
}
