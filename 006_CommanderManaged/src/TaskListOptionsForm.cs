/*
 * Edits a task list's comments, its popup state and a table of name/value variables, working on a
 * private copy in m_taskListParam. DataIn clones the caller's TaskListParam, passes the comments
 * to CommentsControl and fills the grid; DataOut reads the comments back and returns another
 * clone. Each grid insert, delete, move and edit is applied to listVariables at the same index, so
 * grid content row i stands for listVariables[i], with the grid's blank new-row below them. OK
 * asks OnTrigger handlers to accept the variables, and closing validates the names unless the
 * dialog was cancelled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Commander.Managed {
	public partial class TaskListOptionsForm : Form {

		#region Interface

		internal static readonly int ColumnNum = 2;
		
		/// <summary>
		/// Clone makes a new list of new rows, so edits to one copy leave the other alone.
		/// listVariables must not be null.
		/// </summary>
		public class TaskListParam : ICloneable {

			public int nSelectedIndex;
			public string sTaskListComments;
			public CheckState cbPopup;
			public List<RowVariable> listVariables;

			public object Clone() {
				TaskListParam param = new TaskListParam();
				param.listVariables = new List<RowVariable>();
				for (int nIndex = 0; nIndex < listVariables.Count; nIndex += 1) {
					RowVariable variable = new RowVariable();
					variable.sName = listVariables[nIndex].sName;
					variable.sValue = listVariables[nIndex].sValue;
					param.listVariables.Add(variable);
				}
				param.nSelectedIndex = nSelectedIndex;
				param.sTaskListComments = sTaskListComments;
				param.cbPopup = cbPopup;
				return param;
			}

			#region variable

			public class RowVariable {
				public string sName;
				public string sValue;
			}

			#endregion
		}

		/// <summary>
		/// Handlers return a negative number to accept the variables, or the index of a grid row to
		/// highlight while the dialog stays open.
		/// </summary>
		public delegate int OnTriggerEventHandler(object sender, TaskListVariablesTriggerEventArgs args);

		private TaskListParam m_taskListParam;

		public TaskListOptionsForm() {
			InitializeComponent();

			m_taskListParam = new TaskListParam();
			m_taskListParam.listVariables = new List<TaskListParam.RowVariable>();
			
			m_columnValue.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
		}

		private void AddGridData() {
			int nRowCount = m_taskListParam.listVariables.Count;
			TaskListParam.RowVariable variable;
			for (int nIndex = 0; nIndex < nRowCount; nIndex += 1) {
				variable = m_taskListParam.listVariables[nIndex];
				m_dataGridViewVariables.Rows.Add(
					variable.sName, variable.sValue);
			}
		}

		/// <summary>
		/// Comments go to CommentsControl while the variables and tab index are kept in a clone, so
		/// the caller's object is untouched. The grid is cleared first so rows from an earlier call
		/// don't remain.
		/// </summary>
		public void DataIn(TaskListParam inParam) {
			CommentsControl.CommentsParam param = new CommentsControl.CommentsParam();
			param.cbPopup = inParam.cbPopup;
			param.sTaskListComments = inParam.sTaskListComments;
			m_commentsControl.DataIn(param);

			m_taskListParam = inParam.Clone() as TaskListParam;
			m_tabControlMain.SelectedIndex = inParam.nSelectedIndex;
			
			m_dataGridViewVariables.Rows.Clear();
			AddGridData();
		}

		/// <summary>
		/// Comments are read back into the working copy before cloning, so the returned object
		/// carries the data from both tabs.
		/// </summary>
		public void DataOut(ref TaskListParam outParam) {
			CommentsControl.CommentsParam param = new CommentsControl.CommentsParam();
			m_commentsControl.DataOut(ref param);
			m_taskListParam.cbPopup = param.cbPopup;
			m_taskListParam.sTaskListComments = param.sTaskListComments;
			
			outParam = m_taskListParam.Clone() as TaskListParam;
		}

		#endregion
		#region func
		private bool IsSelectOneRow() {
			return (m_dataGridViewVariables.SelectedRows.Count == 1);
		}

		private bool IsSelectMultiRow() {
			return (m_dataGridViewVariables.SelectedRows.Count > 1);
		}

		/// <summary>
		/// Rows.Count includes the trailing blank row, so the last content row is two below the
		/// count: 3 variables give 4 rows and index 2, and no variables give -1.
		/// </summary>
		private int LastGridContentRowIndex() {
			return m_dataGridViewVariables.Rows.Count - 1 - 1;
		}

		private int FocusRowIndex() {
			return m_dataGridViewVariables.CurrentCell.RowIndex;
		}

		/// <summary>
		/// Needs exactly one selected row and a focus row above the last content row, since the
		/// move swaps it with the row below.
		/// </summary>
		private bool EnableMoveDown() {
			int nRow = FocusRowIndex();
			return IsSelectOneRow()
					&& nRow >= 0 && nRow < LastGridContentRowIndex();
		}

		private bool EnableMoveUp() {
			int nRow = FocusRowIndex();
			return IsSelectOneRow()
					&& nRow > 0 && (nRow <= this.LastGridContentRowIndex());
		}

		/// <summary>
		/// Delete is offered when the focus is on a content row, or when several rows are selected
		/// even if one of them is the blank row, which DeleteRow then skips.
		/// </summary>
		private bool EnableMultiSelections() {
			int nRow = FocusRowIndex();
			return (m_dataGridViewVariables.Rows.Count > 0)
					&& ((nRow != LastGridContentRowIndex() + 1) || IsSelectMultiRow());
		}

		private bool EnableAdd() {
			return IsSelectOneRow();
		}

		private void SetFocusRow(int nFocus) {
			m_dataGridViewVariables.Rows[nFocus].Selected = true;
		}

		/// <summary>
		/// If nRow equals the list length, the edited row has no entry yet, so an empty one is
		/// appended first. Names are trimmed in the grid and then stored; values are stored as
		/// typed, and a non-string cell value becomes null through the as cast.
		/// </summary>
		private void UpdateDataRow(int nRow, int nCell) {
			int nCount = m_taskListParam.listVariables.Count;
			if (nRow == nCount) {
				AddDataRow(nRow);
			}
			if (nCell == 0) {
				if (m_dataGridViewVariables.Rows[nRow].Cells[0].Value != null) {
					m_dataGridViewVariables.Rows[nRow].Cells[0].Value = m_dataGridViewVariables.Rows[nRow].Cells[0].Value.ToString().Trim();
				}
				m_taskListParam.listVariables[nRow].sName = m_dataGridViewVariables.Rows[nRow].Cells[0].Value as string;
			} else if (nCell == 1) {
				m_taskListParam.listVariables[nRow].sValue = m_dataGridViewVariables.Rows[nRow].Cells[1].Value as string;
			}
		}

		private void AddGridRow(int nFocus) {
			m_dataGridViewVariables.Rows.Insert(nFocus, 1);
		}

		private void AddDataRow(int nFocus) {
			m_taskListParam.listVariables.Insert(nFocus, new TaskListParam.RowVariable());
		}

		/// <summary>
		/// Inserts an empty row at the focus in both the grid and the list, pushing the focused row
		/// down, then moves the cursor to the new row's Name cell.
		/// </summary>
		private void AddRow() {
			int nFocus = m_dataGridViewVariables.CurrentCell.RowIndex;
			AddGridRow(nFocus);
			AddDataRow(nFocus);
			SetFocusRow(nFocus);
			m_dataGridViewVariables.CurrentCell = m_dataGridViewVariables.Rows[nFocus].Cells[0];
		}

		/// <summary>
		/// Only the list entry is removed, because the grid deletes its own row; the blank row's
		/// index is ignored.
		/// </summary>
		private void DeleteDataRow(int nFocus) {
			/*The grid has an additional row below the content rows*/
			if (nFocus <= LastGridContentRowIndex() && nFocus > -1) {
				m_taskListParam.listVariables.RemoveAt(nFocus);
			}
		}

		private void DeleteRow(int nFocus) {
			/*The grid has an additional row below the content rows*/
			if (nFocus <= LastGridContentRowIndex() && nFocus > -1) {
				m_dataGridViewVariables.Rows.RemoveAt(nFocus);
				m_taskListParam.listVariables.RemoveAt(nFocus);
			}
		}

		/// <summary>
		/// Removing a row drops it from SelectedRows, so the loop keeps taking the first one; a
		/// selected blank row is deselected instead so the loop can end.
		/// </summary>
		private void DeleteRow() {
			while (m_dataGridViewVariables.SelectedRows.Count > 0) {
				int nRow = m_dataGridViewVariables.SelectedRows[0].Index;
				/*Note, the grid has an additional row below the content rows*/
				if (nRow <= LastGridContentRowIndex()) {
					DeleteRow(nRow);
				} else {
					m_dataGridViewVariables.SelectedRows[0].Selected = false;
				}
			}

			SetFocusRow(m_dataGridViewVariables.CurrentCell.RowIndex);
		}

		private void MoveUpGridRow(int nFocus) {
			DataGridViewRow row = m_dataGridViewVariables.Rows[nFocus];
			m_dataGridViewVariables.Rows.Remove(row);
			m_dataGridViewVariables.Rows.Insert(nFocus - 1, row);
		}

		private void MoveUpDataRow(int nFocus) {
			// Reversing two adjacent items swaps them: [A, B, C] with nFocus 2 becomes [A, C, B],
			// matching the grid move.
			m_taskListParam.listVariables.Reverse(nFocus - 1, 2);
		}

		private void MoveUp() {
			int nFocus = m_dataGridViewVariables.CurrentCell.RowIndex;

			MoveUpGridRow(nFocus);
			MoveUpDataRow(nFocus);

			SetFocusRow(nFocus - 1);
			m_dataGridViewVariables.CurrentCell = m_dataGridViewVariables.Rows[nFocus - 1].Cells[0];
		}

		private void MoveDownGridRow(int nFocus) {
			// Moving a row down is the same as moving the row below it up.
			MoveUpGridRow(nFocus + 1);
		}

		private void MoveDownDataRow(int nFocus) {
			m_taskListParam.listVariables.Reverse(nFocus, 2);
		}

		private void MoveDown() {
			int nFocus = m_dataGridViewVariables.CurrentCell.RowIndex;

			MoveDownGridRow(nFocus);
			MoveDownDataRow(nFocus);

			SetFocusRow(nFocus + 1);
			m_dataGridViewVariables.CurrentCell = m_dataGridViewVariables.Rows[nFocus + 1].Cells[0];
		}

		/// <summary>
		/// Sets each selected cell and its whole row to bSelected, turning a cell selection into a
		/// row selection or clearing it.
		/// </summary>
		private void m_dataGridViewVariables_SetSelectedRow(bool bSelected) {
			foreach (DataGridViewCell objCell in m_dataGridViewVariables.SelectedCells) {
				objCell.Selected = bSelected;
				m_dataGridViewVariables.Rows[objCell.RowIndex].Selected = bSelected;
			}
		}

		/// <summary>
		/// Returns the Name cell of the first row whose name repeats an earlier row's name, or that
		/// has a value but no name, and null otherwise. Rows with neither a name nor a value are
		/// deleted during the scan, and nRow steps back so the row shifted into that index is still
		/// checked.
		/// </summary>
		private DataGridViewCell CheckCellValidation() {
			TaskListParam.RowVariable var = null;
			for (int nRow = 0; nRow < m_taskListParam.listVariables.Count; ++nRow) {
				var = m_taskListParam.listVariables[nRow];
				for (int nIndex = 0; nIndex < nRow; ++nIndex) {
					if (var.sName == m_taskListParam.listVariables[nIndex].sName) {
						return m_dataGridViewVariables.Rows[nRow].Cells[0];
					}
				}
				if (string.IsNullOrEmpty(var.sName)) {
					if (!string.IsNullOrEmpty(var.sValue)) {
						return m_dataGridViewVariables.Rows[nRow].Cells[0];
					} else {
						DeleteRow(nRow);
						--nRow;
					}
				}
			}

			return null;
		}
		#endregion
		#region Eventhandler
		/// <summary>
		/// On an invalid row, the Name cell is selected, the Variables tab (index 1) is shown and
		/// closing is cancelled so the user can correct it.
		/// </summary>
		private void TaskListOptionsForm_FormClosing(object sender, FormClosingEventArgs e) {
			if (this.DialogResult == DialogResult.Cancel) {
				return;
			}
			DataGridViewCell cell = CheckCellValidation();
			if (cell != null) {
				foreach (DataGridViewRow row in m_dataGridViewVariables.SelectedRows) {
					row.Selected = false;
				}
				
				cell.Selected = true;
				m_dataGridViewVariables.CurrentCell = cell;
				m_tabControlMain.SelectedIndex = 1;
				e.Cancel = true;
			}
		}

		public event OnTriggerEventHandler OnTrigger;

		/// <summary>
		/// Returns -1 when there are no subscribers; with several, the last handler's result is
		/// returned. The list is locked while the handlers run.
		/// </summary>
		private int FireTriggerEvent() {
			if (OnTrigger != null) {
				lock (m_taskListParam.listVariables) {
					return OnTrigger(this, new TaskListVariablesTriggerEventArgs(
						m_taskListParam.listVariables));
				}
			} else {
				return -1;
			}
		}

		/// <summary>
		/// Closes with OK only on a negative result; otherwise the returned row is selected.
		/// </summary>
		private void m_buttonOK_Click(object sender, EventArgs e) {
			int nRow = FireTriggerEvent();
			if (nRow < 0) {
				DialogResult = DialogResult.OK;
				Close();
			} else {
				foreach (DataGridViewCell objCell in m_dataGridViewVariables.SelectedCells) {
					objCell.Selected = false;
				}
				m_dataGridViewVariables.Rows[nRow].Selected = true;
			}
		}

		private void m_buttonCancel_Click(object sender, EventArgs e) {
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void m_tabControlMain_SelectedIndexChanged(object sender, EventArgs e) {
			TabControl tabControlThis = (TabControl)sender;
			m_taskListParam.nSelectedIndex = tabControlThis.SelectedIndex;
		}

		/// <summary>
		/// Only right clicks on data cells act; header clicks carry a negative index.
		/// </summary>
		private void m_dataGridViewVariables_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e) {
			if (e.RowIndex < 0 || e.ColumnIndex < 0) {
				return;
			}
			
			if (e.Button != MouseButtons.Right) {
				return;
			}
			
			m_dataGridViewVariables.CurrentCell = m_dataGridViewVariables.Rows[e.RowIndex].Cells[e.ColumnIndex];
			if (m_dataGridViewVariables.CurrentCell.IsInEditMode) {
				m_dataGridViewVariables.EndEdit();
			}
			
			// If the clicked row already has a selected cell, the selected cells are widened to
			// whole rows; otherwise they are cleared and only this row is selected.
			bool bSelected = false;
			foreach (DataGridViewCell objCell in m_dataGridViewVariables.SelectedCells) {
				if (objCell.RowIndex == e.RowIndex) {
					bSelected = true;
					break;
				}
			}
			m_dataGridViewVariables_SetSelectedRow(bSelected);
			m_dataGridViewVariables.Rows[e.RowIndex].Selected = true;
			
			// e.X and e.Y are relative to the cell, so adding the cell rectangle places the menu
			// at the pointer.
			Rectangle rect = m_dataGridViewVariables.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, true);
			
			/*Note, the grid has an additional blank row below the content rows*/
			/* Add a blank line */
			if (m_dataGridViewVariables.CurrentCell.RowIndex == LastGridContentRowIndex() + 1) {
				m_menustripAdd.Show((Control)sender, rect.Left + e.X, rect.Top + e.Y);
			} else {
				m_contextMenuStrip.Show((Control)sender,
						rect.Left + e.X, rect.Top + e.Y);
				m_contextMenuStrip_Opening();
			}
		}

		private void m_contextMenuStrip_Opening() {
			m_dataGridViewVariables_SetSelectedRow(true);
			
			m_contextMenuStrip.Enabled = true;
			
			m_insertToolStripMenuItem.Enabled = EnableAdd();
			m_deleteToolStripMenuItem.Enabled = EnableMultiSelections();
			m_moveDownToolStripMenuItem.Enabled = EnableMoveDown();
			m_moveUpToolStripMenuItem.Enabled = EnableMoveUp();
		}

		/// <summary>
		/// Only content rows are copied; a row whose index equals the list length gets an entry
		/// appended in UpdateDataRow.
		/// </summary>
		private void m_dataGridViewVariables_CellEndEdit(object sender, DataGridViewCellEventArgs e) {
			/*The grid has an additional row below the content rows*/
			if (e.RowIndex <= LastGridContentRowIndex()) {
				UpdateDataRow(e.RowIndex, e.ColumnIndex);
			}
		}

		private void m_dataGridViewVariables_UserAddedRow(object sender, DataGridViewRowEventArgs e) {
			// Mono commits an edited blank row, with its values, only after CellEndEdit, and then
			// raises this for the next blank row.
			if (e.Row.Index - 1 == m_taskListParam.listVariables.Count) {
				UpdateDataRow(e.Row.Index - 1, 0);
				UpdateDataRow(e.Row.Index - 1, 1);
			}
		}

		private void m_addToolStripMenuItem_Click(object sender, EventArgs e) {
			AddRow();
		}

		private void m_insertToolStripMenuItem_Click(object sender, EventArgs e) {
			if (!EnableAdd()) {
				return;
			} else {
				AddRow();
			}
		}

		/// <summary>
		/// Runs before the grid removes the row, so only the list entry needs removing.
		/// </summary>
		private void m_dataGridViewVariables_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e) {
			DeleteDataRow(e.Row.Index);
		}

		private void m_deleteToolStripMenuItem_Click(object sender, EventArgs e) {
			if (!EnableMultiSelections()) {
				return;
			} else {
				DeleteRow();
			}
		}

		private void m_moveUpToolStripMenuItem_Click(object sender, EventArgs e) {
			if (!EnableMoveUp()) {
				return;
			} else {
				MoveUp();
			}
		}

		private void m_moveDownToolStripMenuItem_Click(object sender, EventArgs e) {
			if (!EnableMoveDown()) {
				return;
			} else {
				MoveDown();
			}
		}

		private void m_buttonHelp_Click(object sender, EventArgs e) {
			HelpUtility.ShowTopic(this, "TaskListOptionsDialog.html");
		}
		#endregion
	}
}
