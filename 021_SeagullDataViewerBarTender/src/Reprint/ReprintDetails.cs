/*
 * Shows the labels of one print job in an upper grid and the printed objects of the focused label
 * in a lower grid, lets the user tick labels and reprint them through ReprintJob, and keeps itself
 * in step with an overview through events and SetLabel. Populate loads the front-side labels of a
 * job, then AfterPopulateLabels works out the duplex type and blank pages from the full job list
 * and calls PopulateObjects, which loads the objects of the focused label. The flags
 * m_loadingLabels, m_loadingObjects, m_refreshingData, m_setLabelCalled and the two focused-row
 * flags stop focus and sort events from repopulating grids or re-raising events while code is
 * changing them itself. Focus positions are remembered per print job and per page label number so
 * a reload can restore them, and grid layouts and the splitter position persist under a per-user
 * registry key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.Xpo;
using Microsoft.Win32;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.DevExpressUtil;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.UI;
using Seagull.DataViewer.DataAccess;
using Seagull.DataViewer.Properties;
using Seagull.XpoDataAccess;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors.Controls;

namespace Seagull.DataViewer.BarTender.Reprint
{
	[Localizable(true)]
	internal class ReprintDetails : XtraUserControl, ILocalizable
	{
		/// <summary>
		/// Per-user registry key under the plugin's key; SaveState writes the splitter value here
		/// and each grid layout in a subkey named after its main view.
		/// </summary>
		private static readonly string RegistryPath = ReprintPlugin.RegistryPath + @"\Details";
		/// <summary>
		/// Appended to one of the two side criteria below so objects of the MergeFields type are
		/// left out; its placeholder takes the last parameter.
		/// </summary>
		private static readonly string NoMergeFieldsCriteria = " AND [TypeID].[ObjectTypeDescription] <> ?";
		/// <summary>
		/// Used for duplex labels to load both sides at once. Combined with NoMergeFieldsCriteria
		/// it becomes "([PrintedLabelID] = ? OR [PrintedLabelID] = ?) AND
		/// [TypeID].[ObjectTypeDescription] &lt;&gt; ?", filled in order with the front ID, the
		/// complement ID and "MergeFields".
		/// </summary>
		private static readonly string FrontBackCriteria = @"([PrintedLabelID] = ? OR [PrintedLabelID] = ?)";
		private static readonly string OneSideCriteria = @"[PrintedLabelID] = ?";
		private static readonly string MergeFields = @"MergeFields";
		/// <summary>
		/// Fixed width in pixels of the Reprint check column; the constructor sets it after
		/// LoadState and the width-changed handler keeps pinning it, so a restored or dragged
		/// layout cannot change it.
		/// </summary>
		private const int ReprintWidth = 60;

		#region member variables
		private void OnCheckAllButtonItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Toolbar check-all button (barButtonItem4, Ctrl+A in the designer setup).
			CheckAll(true);
		}

		private void OnClearAllButtonItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Toolbar clear-all button (barButtonItem5).
			CheckAll(false);
		}

		private void OnReprintButtonItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Toolbar reprint button (barButtonItem1, Ctrl+P); CheckValidReprint keeps it disabled
			// while no label is checked.
			ReprintCheckedLabels();
		}

		/// <summary>
		/// The Call* handlers adapt context-menu clicks to the check and reprint helpers, passing
		/// true to check rows and false to clear them.
		/// </summary>
		private void CallCheckAll(object sender, EventArgs args)
		{
			CheckAll(true);
		}

		private void CallCheckSelected(object sender, EventArgs args)
		{
			CheckSelected(true);
		}

		private void CallCheckToBeginning(object sender, EventArgs args)
		{
			CheckSelectToBeginning(true);
		}

		private void CallCheckToEnd(object sender, EventArgs args)
		{
			CheckSelectToEnd(true);
		}

		private void CallClearAll(object sender, EventArgs args)
		{
			CheckAll(false);
		}

		private void CallClearSelected(object sender, EventArgs args)
		{
			CheckSelected(false);
		}

		private void CallReprintCheckedLabels(object sender, EventArgs args)
		{
			ReprintCheckedLabels();
		}

		private void CallReprintThisLabel(object sender, EventArgs args)
		{
			// Reprints the focused row of the label grid even when the menu was opened on the
			// object grid.
			ReprintFocusedLabel();
		}

		private void OnLabelGridViewColumnFilterChanged(object sender, EventArgs e)
		{
			try
			{
				// A column filter changes which rows are visible, so the reprint button state is
				// recomputed by scanning the grid's list rather than assumed.
				CheckValidReprint(null);
			}
			catch
			{ }
		}

		private void OnLabelGridViewColumnWidthChanged(object sender, ColumnEventArgs e)
		{
			try
			{
				// Only the Reprint column (gridColumn7) is pinned; other columns keep whatever
				// width the user gives them.
				if (e.Column.Name == gridColumn7.Name)
					e.Column.Width = ReprintWidth;
			}
			catch
			{ }
		}

		private void OnObjectGridViewShowGridMenu(object sender, PopupMenuShowingEventArgs e)
		{
			try
			{
				// Group, footer and other menu types are left untouched; only row and column menus
				// get the reprint entry.
				if (e.MenuType != GridMenuType.Row && e.MenuType != GridMenuType.Column)
					return;

				DXMenuItem item = new DXMenuItem(BtStrings.IDS_REPRINT_THIS_LABEL, CallReprintThisLabel);
				item.Image = Resources.Print;
				e.Menu.Items.Add(item);

				// The shared grid menu entries are appended after the control's own entries.
				SGridView.AddCustomGridViewMenu(sender, e.Menu);
			}
			catch
			{ }
		}

		private void OnLabelGridViewShowGridMenu(object sender, PopupMenuShowingEventArgs e)
		{
			try
			{
				if (e.MenuType != GridMenuType.Row && e.MenuType != GridMenuType.Column)
					return;

				DXMenuItem item;
				// Read once and reused: true means every label in the grid's list is checked,
				// false means none is (or there is no data), null means a mix, and a mix leaves
				// both check and clear entries enabled.
				bool? bKnownStateValid = AreAllReprintsChecked;

				item = new DXMenuItem(BtStrings.IDS_CHECK_ALL, CallCheckAll);
				// Both checks together mean the value is exactly true, so with every label already
				// checked the check-all, check-to-beginning and check-to-end entries are greyed
				// out.
				if (bKnownStateValid.GetValueOrDefault() == true && bKnownStateValid != null)
				{
					item.Enabled = false;
				}

				e.Menu.Items.Add(item);

				item = new DXMenuItem(BtStrings.IDS_CHECK_SELECTED, CallCheckSelected);
				// AreSelectedRowsChecked returns true for an empty selection too, so with nothing
				// selected this entry is disabled.
				if (AreSelectedRowsChecked(true))
                {
                    item.Enabled = false;
                }

				e.Menu.Items.Add(item);

				item = new DXMenuItem(BtStrings.IDS_CHECK_TO_BEGINNING, CallCheckToBeginning);
				if (bKnownStateValid.GetValueOrDefault() == true && bKnownStateValid != null)
				{
					item.Enabled = false;
				}

				e.Menu.Items.Add(item);

				item = new DXMenuItem(BtStrings.IDS_CHECK_TO_END, CallCheckToEnd);
				if (bKnownStateValid.GetValueOrDefault() == true && bKnownStateValid != null)
				{
					item.Enabled = false;
				}

				e.Menu.Items.Add(item);

				item = new DXMenuItem(BtStrings.IDS_UNCHECK_ALL, CallClearAll);
				// Exactly false, meaning no label is checked or the grid has no data, so there is
				// nothing to clear.
				if (bKnownStateValid.GetValueOrDefault() == false && bKnownStateValid != null)
				{
					item.Enabled = false;
				}

				e.Menu.Items.Add(item);

				item = new DXMenuItem(BtStrings.IDS_UNCHECK_SELECTED, CallClearSelected);
				if (AreSelectedRowsChecked(false))
                {
                    item.Enabled = false;
                }

				e.Menu.Items.Add(item);

				item = new DXMenuItem(BtStrings.IDS_REPRINT_CHECKED_LABELS, CallReprintCheckedLabels);
				// Starts a separated group for the two reprint entries below the check entries.
				item.BeginGroup = true;
				if (!IsAnyReprintChecked)
				{
					item.Enabled = false;
				}

				item.Image = Resources.Print;
				e.Menu.Items.Add(item);

				item = new DXMenuItem(BtStrings.IDS_REPRINT_THIS_LABEL, CallReprintThisLabel);
				item.Image = Resources.Print;
				e.Menu.Items.Add(item);

				SGridView.AddCustomGridViewMenu(sender, e.Menu);
			}
			catch
			{ }
		}

		/// <summary>
		/// Toggles the Reprint flag of the focused label when its check box is clicked, either from
		/// the repository editor's Click event or from OnLabelGridMouseDown. It writes the new
		/// value straight to the LabelDetails row, updates the reprint button, and refreshes the
		/// grid with m_refreshingData set so the focus-changed handler does not repopulate the
		/// object grid; focus and selection on the clicked row are then put back.
		/// </summary>
		private void OnReprintCheckEditClick(object sender, EventArgs e)
		{
			try
			{
				CheckEdit check = sender as CheckEdit;
				int iHandle = m_labelGridView.FocusedRowHandle;
				// The check state is inverted here by hand, and that value, not the editor's own,
				// is what gets written to the row.
				check.Checked = !check.Checked;

				// Hide the editor - ugly but necessary - compromise for now
				LabelDetails ld = m_labelGridView.GetRow(iHandle) as LabelDetails;
				ld.Reprint = check.Checked;

				if (iHandle == 0)
                {
                    // Fails to lose focus due to a long outstanding bug in Xcelsius grid
                    m_labelGridView.HideEditor();
                }

				if (ld.Reprint)
				{
					// Checking a label guarantees at least one checked row, so the button is
					// enabled directly; unchecking may have removed the last one, so null forces a
					// scan.
					CheckValidReprint(true);
				}
				else
				{
					CheckValidReprint(null);
				}

				m_refreshingData = true;
				m_labelGrid.RefreshDataSource();
				m_refreshingData = false;

				// RefreshDataSource can move focus; the handle captured before the refresh is
				// restored so the user stays on the row they clicked.
				if (iHandle != m_labelGridView.FocusedRowHandle)
				{
					m_labelGridView.FocusedRowHandle = iHandle;
				}

				m_labelGridView.SelectRow(iHandle);
			}
			catch
			{ }
		}

		/// <summary>
		/// Handles a mouse press on a Reprint cell itself: it focuses that cell, opens its editor
		/// and toggles the check through OnReprintCheckEditClick in one click. Presses elsewhere
		/// fall through to the grid's normal handling.
		/// </summary>
		private void OnLabelGridMouseDown(object sender, MouseEventArgs e)
		{
			GridControl grid = sender as GridControl;
			if (grid == null)
				return;

			GridView gv = grid.MainView as GridView;
			if (gv == null)
				return;

			GridHitInfo ghi = gv.CalcHitInfo(e.Location);
			// Only a hit inside a data cell of the Reprint column counts; headers, group rows and
			// other columns are ignored.
			if (ghi.Column == gridColumn7 && ghi.InRowCell)
			{
				gv.FocusedColumn = ghi.Column;
				gv.FocusedRowHandle = ghi.RowHandle;
				gv.ShowEditor(); // won't start the editor unless the editor was already initialized

				CheckEdit editor = gv.ActiveEditor as CheckEdit;
				if (editor != null)
				{
					OnReprintCheckEditClick(editor, new EventArgs());
				}

				// Marking the event handled keeps the grid from acting on the same press, so the
				// check toggles once rather than being flipped again by the editor.
				DXMouseEventArgs.GetMouseArgs(e).Handled = true;
			}
		}

		private void OnLabelGridViewFocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			// Recalculate only if the user is clicking around
			if (m_refreshingData || m_loadingLabels)
				return;

			// Tells the EndSorting handler that focus has already been handled, so it does not
			// populate the objects a second time.
			m_focusedLabelRow = true;
			// The object grid is emptied synchronously before it is reloaded for the newly focused
			// label.
			DxGridUtility.ClearGridSync(m_objectGrid);

			PopulateObjects();

			DoFocusedRowChanged();
		}

		/// <summary>
		/// Remembers the focused row handle under the focused label's PrintJobID, so
		/// AfterPopulateLabels can put focus back on the same row when that job is loaded again.
		/// </summary>
		private void DoFocusedRowChanged()
		{
			try
			{
				// Remember position for new criteria
				LabelDetails label = m_labelGridView.GetRow(m_labelGridView.FocusedRowHandle) as LabelDetails;
				// Nothing is stored while labels are loading, because handles then belong to a
				// grid that is still being filled.
				if (label != null && !m_loadingLabels)
				{
					// One entry per print job; a later focus change in the same job overwrites it,
					// e.g. focusing handle 4 in job 12 stores [12] = 4.
					m_lastFocusedLabelRowHandle[label.PrintJobID] = m_labelGridView.FocusedRowHandle;
				}
			}
			catch
			{ }
		}

		/// <summary>
		/// Re-runs object population after a sort, because a sort can bring a different label under
		/// the focused handle. The m_focusedLabelRow flag is consumed on every call, so a focus
		/// change skips only the next sort.
		/// </summary>
		private void OnLabelGridViewEndSorting(object sender, EventArgs e)
		{
			// Recalc
			bool bFocusedRowChanged = m_focusedLabelRow;
			m_focusedLabelRow = false;
			if (bFocusedRowChanged || m_loadingLabels || m_refreshingData)
                return;

			PopulateObjects();

			DoFocusedRowChanged();
		}

		/// <summary>
		/// Reacts to the user moving through objects: it saves the row per page label number and,
		/// when the object belongs to a different printed label than the last one reported, records
		/// that label and raises LabelObjectRowChanged. The event is held back while SetLabel
		/// drives the change, because the caller already knows the label.
		/// </summary>
		private void OnObjectGridView2FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			// Recalculate only if the user is clicking around
			if (m_loadingObjects || m_refreshingData)
				return;

			// Makes the next EndSorting of this grid skip its re-run, since focus has just been
			// processed here.
			m_focusedObjectRow = true;
			try
			{
				LabelObject label = m_objectGridView2.GetRow(m_objectGridView2.FocusedRowHandle) as LabelObject;

				if (label == null)
				{
					return;
				}

				// Remember position for new criteria
				m_lastFocusedObjectRowHandle[label.PageLabelNumber] = m_objectGridView2.FocusedRowHandle;

                if (label.PrintedLabelID != m_currentObjLabel)
                {
					// This variable must match the same variable in Overview to avoid infinite recursion
					m_currentObjLabel = label.PrintedLabelID;
                    if (!m_setLabelCalled)
                    {
					    if (LabelObjectRowChanged != null)
					    {
						    LabelObjectRowChanged(label);
					    }                  
                   }
                }
			}
			catch
			{ }
		}

		/// <summary>
		/// Raises LabelObjectRowChanged on a row click only when the clicked object is on the other
		/// side from m_setBackSide, even if its printed label ID equals m_currentObjLabel, so
		/// switching sides by clicking always reaches the overview.
		/// </summary>
		private void OnObjectGridView2RowClick(object sender, RowClickEventArgs e)
		{
			LabelObject label = m_objectGridView2.GetRow(m_objectGridView2.FocusedRowHandle) as LabelObject;

			if (label == null)
			{
				return;
			}

			if (label.Back == m_setBackSide)
			{	// Was not a side change
				return;
			}

			// this one is clicked specifically, force the update to happen
			if (LabelObjectRowChanged != null)
			{
				LabelObjectRowChanged(label);
			}
		}

		/// <summary>
		/// Re-applies focused-object handling after a sort unless a focus change, a label load or a
		/// refresh is under way. In every path m_focusedObjectRow ends up false.
		/// </summary>
		private void OnObjectGridView2EndSorting(object sender, EventArgs e)
		{
			// Recalc
			if (m_focusedObjectRow || m_loadingLabels || m_refreshingData)
			{
				m_focusedObjectRow = false;
				return;
			}

			// The event arguments are not read by the handler, so placeholder handles of 0 are
			// enough to rerun it.
			OnObjectGridView2FocusedRowChanged(sender, new FocusedRowChangedEventArgs(0, 0));
			m_focusedObjectRow = false;
		}

		/// <summary>
		/// Runs when the database connection changes: saved row handles refer to the old data, so
		/// both maps are cleared, and both grids are put into their retrieving state.
		/// </summary>
		private void OnConnectionChanged()
		{
			try
			{
				m_lastFocusedLabelRowHandle.Clear();
				m_lastFocusedObjectRowHandle.Clear();

				DxGridUtility.SetGridRetrievingSync(m_labelGrid, true);
				DxGridUtility.SetGridRetrievingSync(m_objectGrid, true);
			}
			catch
			{ }
		}

		/// <summary>
		/// Empties both grids before the connection closes so they hold no rows from the closing
		/// connection.
		/// </summary>
		private void OnBeforeDisconnect()
		{
			try
			{
				DxGridUtility.ClearGridSync(m_labelGrid);
				DxGridUtility.ClearGridSync(m_objectGrid);
			}
			catch
			{ }
		}

		/// <summary>
		/// Fills the given list with the row handles a check or clear operation should touch;
		/// SetRowChecks takes one of the List* methods as this.
		/// </summary>
		private delegate void DelegateListRows(List<int> rowHandles);

		/// <summary>
		/// Used to marshal RestoreLabelStateInvoked onto the label grid's thread from RefreshGrids.
		/// </summary>
		private delegate void DelegateRestoreGrid(int focusedRow, int[] selections);
		#endregion

		#region user interface components for localization/skins and component placement
		/// <summary>
		/// Upper grid of labels; its main view m_labelGridView shows front-side rows of the current
		/// job and carries the Reprint check column.
		/// </summary>
		private SGridControl m_labelGrid;
		private SGridView m_labelGridView;
		private ImageCollection m_messageIcons;
		private ImageCollection m_statusIcons;
		private GridColumn gridColumn1;
		private GridColumn gridColumn2;
		private GridColumn gridColumn3;
		private RepositoryItemImageComboBox m_objectTypeImageCombo;
		private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
		/// <summary>
		/// Lower grid of the objects printed on the focused label, shown through m_objectGridView2.
		/// </summary>
		private SGridControl m_objectGrid;
		private SGridView m_objectGridView2;
		private GridColumn gridColumn10;
		private GridColumn gridColumn11;
		private GridColumn gridColumn12;
        private RepositoryItemCheckEdit m_reprintCheckEdit;
        /// <summary>
        /// The Reprint check column bound to LabelDetails.Reprint; its mouse handling and width are
        /// managed in code.
        /// </summary>
        private GridColumn gridColumn7;
        private SRepositoryItemMemoExEdit repositoryItemMemoExEdit1;
        private GridColumn gridColumn8;
        private IContainer components;
        private RepositoryItemImageEdit m_labelPreviewChildGridItem;
        private BarManager barManager;
        private Bar bar1;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarButtonItem barButtonItem1;
        private ImageCollection barManagerImageCollection;
        private BarButtonItem barButtonItem4;
        private BarButtonItem barButtonItem5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn9;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn15;
		/// <summary>
		/// Secondary view listed in the label grid's view collection; only its empty message is
		/// touched in code.
		/// </summary>
		private SGridView m_objectGridView;
		private GridColumn gridColumn4;
		private GridColumn gridColumn5;
		private GridColumn gridColumn6;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit3;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit4;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit5;
        /// <summary>
        /// Shows an object's Back flag; the constructor gives it a text editor and a formatter that
        /// turns the boolean into localized back/front text.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn objectGridColSide;

        /// <summary>
        /// Creates the split container, both grids with their views, columns and editors, and the
        /// toolbar with its three buttons and tooltips, then applies the localized resources. The
        /// constructor calls this before it hooks the focus, menu and check-box handlers that are
        /// not wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReprintDetails));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem7 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem7 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem8 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem8 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem9 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem9 = new DevExpress.Utils.ToolTipItem();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.m_labelGrid = new Seagull.BtSystem.DevExpressUtil.SGridControl();
            this.m_labelGridView = new Seagull.BtSystem.DevExpressUtil.SGridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_reprintCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridColumn8 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit4 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gridColumn15 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_objectTypeImageCombo = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.m_objectGridView = new Seagull.BtSystem.DevExpressUtil.SGridView();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_objectGrid = new Seagull.BtSystem.DevExpressUtil.SGridControl();
            this.m_objectGridView2 = new Seagull.BtSystem.DevExpressUtil.SGridView();
            this.gridColumn10 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn11 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn12 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemMemoExEdit1 = new Seagull.BtSystem.DevExpressUtil.SRepositoryItemMemoExEdit();
            this.gridColumn9 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit5 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.objectGridColSide = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_statusIcons = new DevExpress.Utils.ImageCollection(this.components);
            this.m_messageIcons = new DevExpress.Utils.ImageCollection(this.components);
            this.m_labelPreviewChildGridItem = new DevExpress.XtraEditors.Repository.RepositoryItemImageEdit();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.barButtonItem4 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem5 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barManagerImageCollection = new DevExpress.Utils.ImageCollection(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_labelGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_labelGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_reprintCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_objectTypeImageCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_objectGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_objectGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_objectGridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoExEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_statusIcons)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_messageIcons)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_labelPreviewChildGridItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManagerImageCollection)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerControl1
            // 
            resources.ApplyResources(this.splitContainerControl1, "splitContainerControl1");
            this.splitContainerControl1.Name = "splitContainerControl1";
            // 
            // splitContainerControl1.Panel1
            // 
            this.splitContainerControl1.Panel1.Controls.Add(this.m_labelGrid);
            resources.ApplyResources(this.splitContainerControl1.Panel1, "splitContainerControl1.Panel1");
            // 
            // splitContainerControl1.Panel2
            // 
            this.splitContainerControl1.Panel2.Controls.Add(this.m_objectGrid);
            resources.ApplyResources(this.splitContainerControl1.Panel2, "splitContainerControl1.Panel2");
            this.splitContainerControl1.SplitterPosition = 178;
            // 
            // m_labelGrid
            // 
            resources.ApplyResources(this.m_labelGrid, "m_labelGrid");
            this.m_labelGrid.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.m_labelGrid.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.m_labelGrid.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.m_labelGrid.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.m_labelGrid.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.m_labelGrid.EmbeddedNavigator.TextStringFormat = resources.GetString("m_labelGrid.EmbeddedNavigator.TextStringFormat");
            gridLevelNode1.RelationName = "Level1";
            this.m_labelGrid.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.m_labelGrid.MainView = this.m_labelGridView;
            this.m_labelGrid.Name = "m_labelGrid";
            this.m_labelGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_objectTypeImageCombo,
            this.m_reprintCheckEdit,
            this.repositoryItemSpinEdit1,
            this.repositoryItemSpinEdit2,
            this.repositoryItemSpinEdit3,
            this.repositoryItemSpinEdit4});
            this.m_labelGrid.UseEmbeddedNavigator = true;
            this.m_labelGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_labelGridView,
            this.m_objectGridView});
            this.m_labelGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnLabelGridMouseDown);
            // 
            // m_labelGridView
            // 
            this.m_labelGridView.Appearance.Empty.BackColor = ((System.Drawing.Color)(resources.GetObject("m_labelGridView.Appearance.Empty.BackColor")));
            this.m_labelGridView.Appearance.Empty.BackColor2 = ((System.Drawing.Color)(resources.GetObject("m_labelGridView.Appearance.Empty.BackColor2")));
            this.m_labelGridView.Appearance.Empty.BorderColor = ((System.Drawing.Color)(resources.GetObject("m_labelGridView.Appearance.Empty.BorderColor")));
            this.m_labelGridView.Appearance.Empty.Options.UseBackColor = true;
            this.m_labelGridView.Appearance.Empty.Options.UseBorderColor = true;
            this.m_labelGridView.Appearance.FocusedRow.BackColor = ((System.Drawing.Color)(resources.GetObject("m_labelGridView.Appearance.FocusedRow.BackColor")));
            this.m_labelGridView.Appearance.FocusedRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("m_labelGridView.Appearance.FocusedRow.ForeColor")));
            this.m_labelGridView.Appearance.FocusedRow.Options.UseBackColor = true;
            this.m_labelGridView.Appearance.FocusedRow.Options.UseForeColor = true;
            this.m_labelGridView.Appearance.HideSelectionRow.BackColor = ((System.Drawing.Color)(resources.GetObject("m_labelGridView.Appearance.HideSelectionRow.BackColor")));
            this.m_labelGridView.Appearance.HideSelectionRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("m_labelGridView.Appearance.HideSelectionRow.ForeColor")));
            this.m_labelGridView.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.m_labelGridView.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.m_labelGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2,
            this.gridColumn3,
            this.gridColumn7,
            this.gridColumn8,
            this.gridColumn15});
            this.m_labelGridView.EmptyMessage = "There is no data available for this view.";
            this.m_labelGridView.GridControl = this.m_labelGrid;
            this.m_labelGridView.GroupEnabled = true;
            this.m_labelGridView.KeyFieldName = "";
            this.m_labelGridView.Name = "m_labelGridView";
            this.m_labelGridView.OptionsDetail.ShowDetailTabs = false;
            this.m_labelGridView.OptionsFilter.AllowFilterEditor = false;
            this.m_labelGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_labelGridView.OptionsSelection.MultiSelect = true;
            this.m_labelGridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.m_labelGridView.RetrievingMessage = "Retrieving Information...";
            this.m_labelGridView.SearchMode = false;
            this.m_labelGridView.ShowRetrievingMessage = false;
            this.m_labelGridView.EndSorting += new System.EventHandler(this.OnLabelGridViewEndSorting);
            // 
            // gridColumn1
            // 
            this.gridColumn1.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn1.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.ColumnEdit = this.repositoryItemSpinEdit1;
            this.gridColumn1.FieldName = "PageNumber";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            this.gridColumn1.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemSpinEdit1
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit1, "repositoryItemSpinEdit1");
            this.repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
            // 
            // gridColumn2
            // 
            this.gridColumn2.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn2.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumn2, "gridColumn2");
            this.gridColumn2.ColumnEdit = this.repositoryItemSpinEdit2;
            this.gridColumn2.FieldName = "PageLabelNumber";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowEdit = false;
            this.gridColumn2.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemSpinEdit2
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit2, "repositoryItemSpinEdit2");
            this.repositoryItemSpinEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit2.Name = "repositoryItemSpinEdit2";
            // 
            // gridColumn3
            // 
            this.gridColumn3.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn3.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumn3, "gridColumn3");
            this.gridColumn3.ColumnEdit = this.repositoryItemSpinEdit3;
            this.gridColumn3.FieldName = "JobLabelNumber";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.OptionsColumn.AllowEdit = false;
            this.gridColumn3.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemSpinEdit3
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit3, "repositoryItemSpinEdit3");
            this.repositoryItemSpinEdit3.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit3.Name = "repositoryItemSpinEdit3";
            // 
            // gridColumn7
            // 
            this.gridColumn7.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn7.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumn7, "gridColumn7");
            this.gridColumn7.ColumnEdit = this.m_reprintCheckEdit;
            this.gridColumn7.FieldName = "Reprint";
            this.gridColumn7.Name = "gridColumn7";
            this.gridColumn7.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn7.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn7.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn7.OptionsColumn.FixedWidth = true;
            this.gridColumn7.OptionsColumn.ShowInCustomizationForm = false;
            this.gridColumn7.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn7.OptionsFilter.AllowFilter = false;
            this.gridColumn7.OptionsFilter.ImmediateUpdateAutoFilter = false;
            // 
            // m_reprintCheckEdit
            // 
            resources.ApplyResources(this.m_reprintCheckEdit, "m_reprintCheckEdit");
            this.m_reprintCheckEdit.Name = "m_reprintCheckEdit";
            // 
            // gridColumn8
            // 
            this.gridColumn8.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn8.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumn8, "gridColumn8");
            this.gridColumn8.ColumnEdit = this.repositoryItemSpinEdit4;
            this.gridColumn8.FieldName = "PrintedLabelID";
            this.gridColumn8.Name = "gridColumn8";
            this.gridColumn8.OptionsColumn.AllowEdit = false;
            this.gridColumn8.OptionsColumn.ReadOnly = true;
            this.gridColumn8.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // repositoryItemSpinEdit4
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit4, "repositoryItemSpinEdit4");
            this.repositoryItemSpinEdit4.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit4.Name = "repositoryItemSpinEdit4";
            // 
            // gridColumn15
            // 
            resources.ApplyResources(this.gridColumn15, "gridColumn15");
            this.gridColumn15.FieldName = "Back";
            this.gridColumn15.Name = "gridColumn15";
            this.gridColumn15.OptionsColumn.AllowEdit = false;
            this.gridColumn15.OptionsColumn.AllowShowHide = false;
            this.gridColumn15.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // m_objectTypeImageCombo
            // 
            resources.ApplyResources(this.m_objectTypeImageCombo, "m_objectTypeImageCombo");
            this.m_objectTypeImageCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_objectTypeImageCombo.Buttons"))))});
            this.m_objectTypeImageCombo.Name = "m_objectTypeImageCombo";
            // 
            // m_objectGridView
            // 
            this.m_objectGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn4,
            this.gridColumn5,
            this.gridColumn6});
            this.m_objectGridView.DetailTabHeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Top;
            this.m_objectGridView.EmptyMessage = "There is no data available for this view.";
            this.m_objectGridView.GridControl = this.m_labelGrid;
            this.m_objectGridView.GroupEnabled = true;
            this.m_objectGridView.KeyFieldName = "";
            this.m_objectGridView.Name = "m_objectGridView";
            this.m_objectGridView.OptionsDetail.ShowDetailTabs = false;
            this.m_objectGridView.RetrievingMessage = "Retrieving Information...";
            this.m_objectGridView.SearchMode = false;
            this.m_objectGridView.ShowRetrievingMessage = false;
            // 
            // gridColumn4
            // 
            resources.ApplyResources(this.gridColumn4, "gridColumn4");
            this.gridColumn4.FieldName = "Name";
            this.gridColumn4.Name = "gridColumn4";
            // 
            // gridColumn5
            // 
            resources.ApplyResources(this.gridColumn5, "gridColumn5");
            this.gridColumn5.ColumnEdit = this.m_objectTypeImageCombo;
            this.gridColumn5.FieldName = "TypeID";
            this.gridColumn5.Name = "gridColumn5";
            // 
            // gridColumn6
            // 
            resources.ApplyResources(this.gridColumn6, "gridColumn6");
            this.gridColumn6.FieldName = "ObjectString";
            this.gridColumn6.Name = "gridColumn6";
            // 
            // m_objectGrid
            // 
            resources.ApplyResources(this.m_objectGrid, "m_objectGrid");
            this.m_objectGrid.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.m_objectGrid.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.m_objectGrid.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.m_objectGrid.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.m_objectGrid.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.m_objectGrid.EmbeddedNavigator.TextStringFormat = resources.GetString("m_objectGrid.EmbeddedNavigator.TextStringFormat");
            this.m_objectGrid.MainView = this.m_objectGridView2;
            this.m_objectGrid.Name = "m_objectGrid";
            this.m_objectGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemMemoExEdit1,
            this.repositoryItemSpinEdit5});
            this.m_objectGrid.UseEmbeddedNavigator = true;
            this.m_objectGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_objectGridView2});
            // 
            // m_objectGridView2
            // 
            this.m_objectGridView2.Appearance.Empty.BackColor = ((System.Drawing.Color)(resources.GetObject("m_objectGridView2.Appearance.Empty.BackColor")));
            this.m_objectGridView2.Appearance.Empty.BackColor2 = ((System.Drawing.Color)(resources.GetObject("m_objectGridView2.Appearance.Empty.BackColor2")));
            this.m_objectGridView2.Appearance.Empty.BorderColor = ((System.Drawing.Color)(resources.GetObject("m_objectGridView2.Appearance.Empty.BorderColor")));
            this.m_objectGridView2.Appearance.Empty.Options.UseBackColor = true;
            this.m_objectGridView2.Appearance.Empty.Options.UseBorderColor = true;
            this.m_objectGridView2.Appearance.FocusedRow.BackColor = ((System.Drawing.Color)(resources.GetObject("m_objectGridView2.Appearance.FocusedRow.BackColor")));
            this.m_objectGridView2.Appearance.FocusedRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("m_objectGridView2.Appearance.FocusedRow.ForeColor")));
            this.m_objectGridView2.Appearance.FocusedRow.Options.UseBackColor = true;
            this.m_objectGridView2.Appearance.FocusedRow.Options.UseForeColor = true;
            this.m_objectGridView2.Appearance.HideSelectionRow.BackColor = ((System.Drawing.Color)(resources.GetObject("m_objectGridView2.Appearance.HideSelectionRow.BackColor")));
            this.m_objectGridView2.Appearance.HideSelectionRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("m_objectGridView2.Appearance.HideSelectionRow.ForeColor")));
            this.m_objectGridView2.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.m_objectGridView2.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.m_objectGridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn10,
            this.gridColumn11,
            this.gridColumn12,
            this.gridColumn9,
            this.objectGridColSide});
            this.m_objectGridView2.DetailTabHeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Top;
            this.m_objectGridView2.EmptyMessage = "There is no data available for this view.";
            this.m_objectGridView2.GridControl = this.m_objectGrid;
            this.m_objectGridView2.GroupEnabled = true;
            this.m_objectGridView2.KeyFieldName = "";
            this.m_objectGridView2.Name = "m_objectGridView2";
            this.m_objectGridView2.OptionsDetail.EnableMasterViewMode = false;
            this.m_objectGridView2.OptionsDetail.ShowDetailTabs = false;
            this.m_objectGridView2.OptionsFilter.AllowFilterEditor = false;
            this.m_objectGridView2.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_objectGridView2.OptionsSelection.MultiSelect = true;
            this.m_objectGridView2.RetrievingMessage = "Retrieving Information...";
            this.m_objectGridView2.SearchMode = false;
            this.m_objectGridView2.ShowRetrievingMessage = false;
            this.m_objectGridView2.EndSorting += new System.EventHandler(this.OnObjectGridView2EndSorting);
            this.m_objectGridView2.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.OnObjectGridView2RowClick);
            // 
            // gridColumn10
            // 
            this.gridColumn10.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn10.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumn10, "gridColumn10");
            this.gridColumn10.FieldName = "unboundObjectNameId";
            this.gridColumn10.Name = "gridColumn10";
            this.gridColumn10.OptionsColumn.AllowEdit = false;
            this.gridColumn10.OptionsColumn.ReadOnly = true;
            this.gridColumn10.UnboundExpression = "[ObjectNameID].[Name]";
            this.gridColumn10.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // gridColumn11
            // 
            this.gridColumn11.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn11.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumn11, "gridColumn11");
            this.gridColumn11.FieldName = "unboundTypeId";
            this.gridColumn11.Name = "gridColumn11";
            this.gridColumn11.OptionsColumn.AllowEdit = false;
            this.gridColumn11.OptionsColumn.ReadOnly = true;
            this.gridColumn11.UnboundExpression = "[TypeID].[ObjectTypeDescription]";
            this.gridColumn11.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // gridColumn12
            // 
            this.gridColumn12.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn12.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumn12, "gridColumn12");
            this.gridColumn12.ColumnEdit = this.repositoryItemMemoExEdit1;
            this.gridColumn12.FieldName = "ObjectString";
            this.gridColumn12.Name = "gridColumn12";
            this.gridColumn12.OptionsColumn.ReadOnly = true;
            this.gridColumn12.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn12.OptionsFilter.AllowFilter = false;
            this.gridColumn12.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            // 
            // repositoryItemMemoExEdit1
            // 
            this.repositoryItemMemoExEdit1.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("repositoryItemMemoExEdit1.Appearance.BackColor")));
            this.repositoryItemMemoExEdit1.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("repositoryItemMemoExEdit1.Appearance.ForeColor")));
            this.repositoryItemMemoExEdit1.Appearance.Options.UseBackColor = true;
            this.repositoryItemMemoExEdit1.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.repositoryItemMemoExEdit1, "repositoryItemMemoExEdit1");
            this.repositoryItemMemoExEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemMemoExEdit1.Buttons"))))});
            this.repositoryItemMemoExEdit1.Name = "repositoryItemMemoExEdit1";
            this.repositoryItemMemoExEdit1.Parent = null;
            this.repositoryItemMemoExEdit1.PopupFormSize = new System.Drawing.Size(400, 200);
            this.repositoryItemMemoExEdit1.ReadOnly = true;
            this.repositoryItemMemoExEdit1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.repositoryItemMemoExEdit1.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.repositoryItemMemoExEdit1.ShowIcon = false;
            // 
            // gridColumn9
            // 
            this.gridColumn9.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn9.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumn9, "gridColumn9");
            this.gridColumn9.ColumnEdit = this.repositoryItemSpinEdit5;
            this.gridColumn9.FieldName = "ObjectID";
            this.gridColumn9.Name = "gridColumn9";
            this.gridColumn9.OptionsColumn.AllowEdit = false;
            this.gridColumn9.OptionsColumn.ReadOnly = true;
            this.gridColumn9.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // repositoryItemSpinEdit5
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit5, "repositoryItemSpinEdit5");
            this.repositoryItemSpinEdit5.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit5.Name = "repositoryItemSpinEdit5";
            // 
            // objectGridColSide
            // 
            resources.ApplyResources(this.objectGridColSide, "objectGridColSide");
            this.objectGridColSide.FieldName = "Back";
            this.objectGridColSide.Name = "objectGridColSide";
            this.objectGridColSide.OptionsColumn.AllowEdit = false;
            this.objectGridColSide.OptionsColumn.ReadOnly = true;
            // 
            // m_statusIcons
            // 
            this.m_statusIcons.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_statusIcons.ImageStream")));
            // 
            // m_messageIcons
            // 
            this.m_messageIcons.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_messageIcons.ImageStream")));
            // 
            // m_labelPreviewChildGridItem
            // 
            resources.ApplyResources(this.m_labelPreviewChildGridItem, "m_labelPreviewChildGridItem");
            this.m_labelPreviewChildGridItem.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_labelPreviewChildGridItem.Name = "m_labelPreviewChildGridItem";
            this.m_labelPreviewChildGridItem.PopupFormSize = new System.Drawing.Size(400, 600);
            this.m_labelPreviewChildGridItem.ReadOnly = true;
            this.m_labelPreviewChildGridItem.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            this.m_labelPreviewChildGridItem.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            // 
            // barManager
            // 
            this.barManager.AllowCustomization = false;
            this.barManager.AllowMoveBarOnToolbar = false;
            this.barManager.AllowQuickCustomization = false;
            this.barManager.AllowShowToolbarsPopup = false;
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Images = this.barManagerImageCollection;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItem1,
            this.barButtonItem4,
            this.barButtonItem5});
            this.barManager.LargeImages = this.barManagerImageCollection;
            this.barManager.MaxItemId = 7;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem4),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem5, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem1, true)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DisableClose = true;
            this.bar1.OptionsBar.DisableCustomization = true;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar1, "bar1");
            // 
            // barButtonItem4
            // 
            resources.ApplyResources(this.barButtonItem4, "barButtonItem4");
            this.barButtonItem4.Id = 3;
            this.barButtonItem4.ImageIndex = 1;
            this.barButtonItem4.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control));
            this.barButtonItem4.LargeImageIndex = 1;
            this.barButtonItem4.Name = "barButtonItem4";
            resources.ApplyResources(toolTipTitleItem7, "toolTipTitleItem1");
            toolTipItem7.LeftIndent = 6;
            resources.ApplyResources(toolTipItem7, "toolTipItem1");
            superToolTip3.Items.Add(toolTipTitleItem7);
            superToolTip3.Items.Add(toolTipItem7);
            this.barButtonItem4.SuperTip = superToolTip3;
            this.barButtonItem4.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnCheckAllButtonItemClick);
            // 
            // barButtonItem5
            // 
            resources.ApplyResources(this.barButtonItem5, "barButtonItem5");
            this.barButtonItem5.Id = 4;
            this.barButtonItem5.ImageIndex = 2;
            this.barButtonItem5.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.Back | System.Windows.Forms.Keys.ShiftKey | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.F17 | System.Windows.Forms.Keys.Control));
            this.barButtonItem5.LargeImageIndex = 2;
            this.barButtonItem5.Name = "barButtonItem5";
            resources.ApplyResources(toolTipTitleItem8, "toolTipTitleItem2");
            toolTipItem8.LeftIndent = 6;
            resources.ApplyResources(toolTipItem8, "toolTipItem2");
            superToolTip4.Items.Add(toolTipTitleItem8);
            superToolTip4.Items.Add(toolTipItem8);
            this.barButtonItem5.SuperTip = superToolTip4;
            this.barButtonItem5.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnClearAllButtonItemClick);
            // 
            // barButtonItem1
            // 
            resources.ApplyResources(this.barButtonItem1, "barButtonItem1");
            this.barButtonItem1.Id = 0;
            this.barButtonItem1.ImageIndex = 0;
            this.barButtonItem1.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control));
            this.barButtonItem1.LargeImageIndex = 0;
            this.barButtonItem1.Name = "barButtonItem1";
            resources.ApplyResources(toolTipTitleItem9, "toolTipTitleItem3");
            toolTipItem9.LeftIndent = 6;
            resources.ApplyResources(toolTipItem9, "toolTipItem3");
            superToolTip1.Items.Add(toolTipTitleItem9);
            superToolTip1.Items.Add(toolTipItem9);
            this.barButtonItem1.SuperTip = superToolTip1;
            this.barButtonItem1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnReprintButtonItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            // 
            // barManagerImageCollection
            // 
            this.barManagerImageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("barManagerImageCollection.ImageStream")));
            // 
            // ReprintDetails
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.LookAndFeel.SkinName = "Office 2007 Blue";
            this.Name = "ReprintDetails";
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_labelGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_labelGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_reprintCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_objectTypeImageCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_objectGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_objectGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_objectGridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoExEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_statusIcons)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_messageIcons)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_labelPreviewChildGridItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManagerImageCollection)).EndInit();
            this.ResumeLayout(false);

        }

		/// <summary>
		/// Sets whether the toolbar reprint button is enabled. With no focused row (handle
		/// Int32.MinValue) it is disabled outright; a known state passed by the caller is applied
		/// as is; otherwise the grid's own list is scanned and the button is enabled if any label
		/// there is checked.
		/// </summary>
		private void CheckValidReprint(bool? knownStateIsValid)
		{
			try
			{
				if (m_labelGridView.FocusedRowHandle == System.Int32.MinValue)
				{
					barButtonItem1.Enabled = false;
					return;
				}

				if (knownStateIsValid != null)
				{
					barButtonItem1.Enabled = (bool)knownStateIsValid;
					return;
				}

				// True picks the label grid's data source, so only labels shown in the grid are
				// considered, not back sides from the full job list.
				IList list = GetDataSourceList(true);
				if (list != null)
				{
					for (int i = 0; i < list.Count; i++)
					{
						LabelDetails ld = list[i] as LabelDetails;
						if (ld != null)
						{
							if (ld.Reprint)
							{	// They stay enabled as long as there is at least one reprint checked
								barButtonItem1.Enabled = true;
								return;
							}
						}
					}
				}

				// Reached when the list is null, empty or has no checked label.
				barButtonItem1.Enabled = false;
			}
			catch
			{ }
		}

		/// <summary>
		/// Returns the label list as an IList. With true it is always the label grid's source; with
		/// false it is the full job source built in AfterPopulateLabels, which also holds back
		/// sides, falling back to the grid's source while that is null (between GetCurrentLabels
		/// and AfterPopulateLabels).
		/// </summary>
		private IList GetDataSourceList(bool bForceUseGridDs)
		{
			object ds = null;
			if (bForceUseGridDs)
            {
                ds = m_labelGrid.DataSource;
            }
			else
            {
                ds = (m_duplexLabelSource == null) ? m_labelGrid.DataSource : (object)m_duplexLabelSource;
            }

			return XpoCollectionUtility.GetIList(ds);
		}

		/// <summary>
		/// Collects the printed label IDs to reprint. For single-sided jobs it takes every checked
		/// visible row; for duplex jobs it either takes the whole job list or adds each checked
		/// label's complement; blank pages are added last when the job has them. Any exception ends
		/// collection early and returns what was gathered so far.
		/// </summary>
		private List<int> EnumerateCheckedLabels()
		{
			List<int> lRet = new List<int>();

			try
			{
				SGridView gv = m_labelGrid.MainView as SGridView;
				if (gv == null)
                {
                    return lRet;
                }

				if (!m_backSides)
				{
					// Visible indexes are turned into row handles, so rows hidden by the active
					// filter are not included.
					for (int i = 0; i < gv.RowCount; i++)
					{
						LabelDetails label = gv.GetRow(gv.GetVisibleRowHandle(i)) as LabelDetails;

						if (label == null)
                        {
                            continue;
                        }

						if (label.Reprint)
						{
							lRet.Add(label.PrintedLabelID);
						}
					}
				}
				else
				{
					// More elegant would be to gather any complementing sides into the grid view
					List<LabelDetails> gridCheckedLabels = new List<LabelDetails>();
					// Stays true only while every visible label is checked; the first unchecked
					// one turns it false.
					bool bGridsMatch = true;
					for (int i = 0; i < gv.RowCount; i++)
					{
						LabelDetails label = gv.GetRow(gv.GetVisibleRowHandle(i)) as LabelDetails;

						if (label != null)
						{
							if (label.Reprint)
							{
								gridCheckedLabels.Add(label);
							}
							else
							{
								bGridsMatch = false;
							}
						}
					}

					// These are all of the checked labels in the grid.
					// Now we need to find out if it matches the original list of labels.  If it does
					// then we can be evil hackers and just copy the list between grids.
					if (bGridsMatch)
					{
						// Every visible label is checked, so the whole job list, back sides
						// included, is used. With no visible rows the flag also stays true and the
						// whole list is taken.
						IList list = GetDataSourceList(false);
						if (list != null)
						{
							for (int i = 0; i < list.Count; i++)
							{
								LabelDetails label = list[i] as LabelDetails;

								if (label != null)
								{
									lRet.Add(label.PrintedLabelID);
								}
							}
						}
					}
					else
					{
						// Get the matchy labels including the non-filtered ones
						foreach (LabelDetails label in gridCheckedLabels)
						{
							// Each checked front is followed by its back, e.g. checked IDs 10 and
							// 14 with backs 11 and 15 give 10, 11, 14, 15.
							lRet.Add(label.PrintedLabelID);

							LabelDetails label2 = FindComplementaryLabel(label);
							if (label2 != null)
							{
								lRet.Add(label2.PrintedLabelID);
							}
						}
					}
				}

				// Now fetch the blankies.
				if (this.m_blankPages)
				{
					// The helper receives the collected IDs and the full job list and returns the
					// list used for the job, with blank-page labels included.
					lRet = DuplexLabelHelper.GetRecordsAndBlankPages(lRet, GetDataSourceList(false), null);
				}
			}
			catch
			{			}

			return lRet;
		}

		/// <summary>
		/// Reprints only the focused label, adding its complementary side for duplex jobs and the
		/// blank-page label found for its PageNumber when the job has blank pages. The focused
		/// label is passed as the job's reference detail along with all collected IDs.
		/// </summary>
		private void ReprintFocusedLabel()
		{
			// Enumerate all intervening blank pages and matching labels
			// with the matching job label ID
			try
			{
				List<int> lLabelIds = new List<int>();
				LabelDetails ld = m_labelGridView.GetRow(m_labelGridView.FocusedRowHandle) as LabelDetails;

				if (ld == null)
					return;

				// The focused label's own ID is always first in the list.
				lLabelIds.Add(ld.PrintedLabelID);

				// If it's a duplex job
				if (m_backSides)
				{
					// Take the one you clicked on and find its back/reverse opposite
					LabelDetails ld2 = FindComplementaryLabel(ld);

					if (ld2 != null)
					{
						lLabelIds.Add(ld2.PrintedLabelID); // It's a keeper!
					}
				}

                // Add any blank pages
				if (this.m_blankPages)
				{
					// Looked up in the full job list, since blank pages are not among the rows the
					// grid shows.
					ILabelDetails ldBlank = DuplexLabelHelper.FindBlankPageLabel(GetDataSourceList(false), ld.PageNumber);

					if (ldBlank != null)
						lLabelIds.Add(ldBlank.PrintedLabelID); // Blam!  It's yours now!
				}

				// Create the reprint job structure
				ReprintJob newJob = new ReprintJob(ParentForm);
				// One reprint entry carries the focused label plus every related ID gathered
				// above, e.g. front 10, back 11 and blank page 12 go out together.
				newJob.AddReprint(ld, lLabelIds.ToArray());

				// Will display all of the messages from the job and can cancel a pre-merge job
				newJob.Execute();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Reprints every checked label as one job, with m_currentDetail as the reference detail.
		/// The grid is refreshed before enumerating, so checks made in earlier operations are taken
		/// from fresh data, and again afterwards so the results of the job show.
		/// </summary>
		private void ReprintCheckedLabels()
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				// It's now possible for some users to load the labels only to have consecutive
				// reprint operations through the grid.  These all take they time to store in
				// the grid and skews subsequent calculations.  FORCE a refresh!
				m_labelGrid.RefreshDataSource();

				// Enumerate the checked items... AND any blank page labels
				List<int> lIds = EnumerateCheckedLabels();
				// Nothing checked: no job is created.
				if (lIds.Count == 0)
					return;

				ReprintJob newJob = new ReprintJob(ParentForm);
				newJob.AddReprint(m_currentDetail, lIds.ToArray());

				// Will display all of the messages from the job and can cancel a pre-merge job
				Cursor.Current = Cursors.Default;
				newJob.Execute();

				// Same story
				m_labelGrid.RefreshDataSource();
				m_labelGrid.Invalidate();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Returns true when every selected row's Reprint equals the given value, and also when
		/// nothing is selected; the first row that differs returns false.
		/// </summary>
		private bool AreSelectedRowsChecked(bool check)
		{
			int[] rowHandles = m_labelGridView.GetSelectedRows();

			foreach (int handle in rowHandles)
			{
				LabelDetails ld = m_labelGridView.GetRow(handle) as LabelDetails;

				if (ld.Reprint != check)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Check-all, check-selected and the two range methods differ only in the row-listing
		/// method they hand to SetRowChecks.
		/// </summary>
		private void CheckAll(bool bReprint)
		{
			SetRowChecks(bReprint, ListAllRows);
		}

		private void CheckSelected(bool bReprint)
		{
			SetRowChecks(bReprint, ListSelectedRows);
		}

		private void CheckSelectToBeginning(bool bReprint)
		{
			SetRowChecks(bReprint, ListSelectedToBeginning);
		}

		private void CheckSelectToEnd(bool bReprint)
		{
			SetRowChecks(bReprint, ListSelectedToEnd);
		}

		/// <summary>
		/// Sets Reprint to the given value on every row handle the listing method yields, updates
		/// the reprint button, and refreshes the grid with m_refreshingData set so the focus
		/// handler does not reload objects. Focus captured before the change is put back
		/// afterwards. An empty list changes nothing.
		/// </summary>
		private void SetRowChecks(bool bReprint, DelegateListRows listDesiredRows)
		{
			int iFocused = m_labelGridView.FocusedRowHandle;

			try
			{
				// Filter the selected list down to row handles
				List<int> lRowHandles = new List<int>();
				// The listing method clears and fills the list itself.
				listDesiredRows(lRowHandles);

				if (lRowHandles.Count == 0)
					return;

				foreach (int handle in lRowHandles)
				{
					LabelDetails ld = m_labelGridView.GetRow(handle) as LabelDetails;
					if (ld != null)
					{
						ld.Reprint = bReprint;
					}
				}

				if (bReprint)
				{
					// Checking at least one row is enough to enable the button; clearing requires
					// a rescan to see whether any checked row remains.
					CheckValidReprint(true);
				}
				else
				{
					CheckValidReprint(null);
				}

				// ClearSelectNone seems to be broken
				m_refreshingData = true;
				m_labelGrid.RefreshDataSource();
				m_refreshingData = false;

				if (iFocused != m_labelGridView.FocusedRowHandle)
				{
					m_labelGridView.FocusedRowHandle = iFocused;
				}
			}
			catch
			{ }
		}

		/// <summary>
		/// Lists the handles of all visible rows in display order, so filtered-out rows keep their
		/// Reprint value.
		/// </summary>
		private void ListAllRows(List<int> rowHandles)
		{
			rowHandles.Clear();
			for (int i = 0; i < m_labelGridView.RowCount; ++i)
			{
				rowHandles.Add(m_labelGridView.GetVisibleRowHandle(i));
			}
		}

		private void ListSelectedRows(List<int> rowHandles)
		{
			rowHandles.Clear();
			rowHandles.AddRange(m_labelGridView.GetSelectedRows());
		}

		/// <summary>
		/// Lists from the focused row back to the first visible row, focused row included; focus at
		/// visible index 3 yields the handles for indexes 3, 2, 1 and 0.
		/// </summary>
		private void ListSelectedToBeginning(List<int> rowHandles)
		{
			rowHandles.Clear();
			int iEnd = m_labelGridView.GetVisibleIndex(m_labelGridView.FocusedRowHandle);
			for (int i = iEnd; i >= 0; --i)
			{
				rowHandles.Add(m_labelGridView.GetVisibleRowHandle(i));
			}
		}

		/// <summary>
		/// Lists from the focused row, included, to the last visible row; with focus at index 3 of
		/// 6 rows that is indexes 3, 4 and 5.
		/// </summary>
		private void ListSelectedToEnd(List<int> rowHandles)
		{
			rowHandles.Clear();
			int iStart = m_labelGridView.GetVisibleIndex(m_labelGridView.FocusedRowHandle);
			for (int i = iStart; i < m_labelGridView.RowCount; ++i)
			{
				rowHandles.Add(m_labelGridView.GetVisibleRowHandle(i));
			}
		}

		/// <summary>
		/// Empties both grids and resets the job ID to Int32.MinValue, so the next PopulateLabels
		/// call does a full load even for the same job.
		/// </summary>
		internal void Clear()
		{
			try
			{
				m_currentPrintJobID = System.Int32.MinValue;
				DxGridUtility.ClearGridSync(m_labelGrid);
				DxGridUtility.ClearGridSync(m_objectGrid);
			}
			catch
			{ }
		}

		/// <summary>
		/// Entry point for showing a job; does nothing without a database connection.
		/// </summary>
		internal void Populate(int printJobId)
		{
			try
			{
				if (!XpoDatabaseConnection.Instance.Connected)
					return;

				PopulateLabels(printJobId);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Loads the labels of a print job. For the job already shown it only refreshes; for a new
		/// job it resets the per-job state, empties the object grid and starts an asynchronous grid
		/// population whose completion callback AfterPopulateLabels finishes the setup.
		/// </summary>
		internal void PopulateLabels(int printJobId)
		{
			try
			{
				// If this same ID was populated, attempt only to refresh
				if (m_currentPrintJobID != System.Int32.MinValue && m_currentPrintJobID == printJobId)
				{
					// RefreshGrids returns true when focus moved during the refresh; when focus
					// stayed put, the focus position is recorded again and the objects reloaded
					// here.
					if (!this.RefreshGrids())
					{	// Or the same row was focused again
						// Needed to ensure ReprintOverview is visible
						// after reprinting one/multiple labels
						DoFocusedRowChanged();
						PopulateObjects();
					}
					return;
				}

				m_currentPrintJobID = printJobId;
				// The duplex type is worked out again in AfterPopulateLabels; until then it is
				// Uninitialized.
				m_printType = EDuplexType.Uninitialized;

				DxGridUtility.ClearGridSync(m_objectGrid);
				// Suppresses the label focus handler until AfterPopulateLabels clears this flag,
				// so rows appearing during the load do not trigger object loads.
				m_loadingLabels = true;
				// A new job starts on the front side.
				this.m_setBackSide = false;

				ReprintSearchState state = new ReprintSearchState();
				state.PrintJobID = m_currentPrintJobID;

				// GetCurrentLabels builds the source from the state; AfterPopulateLabels is passed
				// for both completion callbacks.
				DxGridUtility.PopulateGrid(m_labelGrid,
					new DelegateGatherCollection(GetCurrentLabels),
					new DelegateObject(AfterPopulateLabels),
					new DelegateObject(AfterPopulateLabels),
					state);
			}
			catch
			{ }
		}

		/// <summary>
		/// Refreshes both grids and re-applies their filters while m_refreshingData is set, then
		/// restores the label grid's focus and selection on the grid's thread. Returns true when
		/// focus differs from before the refresh, false otherwise or when an exception was
		/// swallowed.
		/// </summary>
		internal bool RefreshGrids()
		{
			bool bRet = false;

			try
			{
				m_refreshingData = true;

				int iFocused = m_labelGridView.FocusedRowHandle;
				// Captured before the refresh, which may drop the selection.
				int[] selections = m_labelGridView.GetSelectedRows();

				DxGridUtility.RefreshGrid(m_labelGrid);
				DxGridUtility.RefreshGrid(m_objectGrid);

				UpdateLabelFilter();
				UpdateObjectFilter();

				// Cleared before restoring state, so the restored focus is handled as a normal
				// focus change.
				m_refreshingData = false;

				bRet = !(m_labelGridView.FocusedRowHandle == iFocused);
				if (m_labelGrid.InvokeRequired)
				{
					m_labelGrid.Invoke(new DelegateRestoreGrid(RestoreLabelStateInvoked), iFocused, selections);
				}
				else
				{
					RestoreLabelStateInvoked(iFocused, selections);
				}
			}
			catch
			{
			}

			return bRet;
		}

		/// <summary>
		/// Re-selects each saved handle that is still valid and puts focus back on the saved row if
		/// it is valid and not already focused. Handles no longer in the grid are skipped.
		/// </summary>
		private void RestoreLabelStateInvoked(int focusedRow, int[] selections)
		{
			if (selections != null && selections.Length > 0)
			{
				foreach (int eachSelection in selections)
				{
					if (m_labelGridView.IsValidRowHandle(eachSelection))
					{
						m_labelGridView.SelectRow(eachSelection);
					}
				}
			}

			// If ok, and changed, refocus the last focused row
			if (m_labelGridView.IsValidRowHandle(focusedRow)
				&& focusedRow != m_labelGridView.FocusedRowHandle)
			{
				m_labelGridView.FocusedRowHandle = focusedRow;
			}
		}

		/// <summary>
		/// Builds the label grid's source: rows of the state's job that are front sides with a
		/// JobLabelNumber other than 0. Returns null if anything fails.
		/// </summary>
		private XPServerCollectionSource GetCurrentLabels(object state)
		{
			try
			{
				ReprintSearchState rss = state as ReprintSearchState;

				CriteriaOperator oper = CriteriaOperator.Parse("[PrintJobID] = ? AND [Back] = false AND [JobLabelNumber] != 0",
																rss.PrintJobID);

				// The text of this base criteria is kept so the label filter can combine it with
				// user criteria later.
				m_currentLabelFilter = oper.ToString();

				// Dropped so lookups in the full job list fall back to the grid until
				// AfterPopulateLabels rebuilds it for this job.
				m_duplexLabelSource = null;

				return XpoCollectionUtility.CreateServerCollection(typeof(LabelDetails), oper);
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Finishes a label load: for a real job it detects duplex labels, loads every label of the
		/// job into m_duplexLabelSource and derives the duplex type and whether blank pages exist.
		/// It then applies the filter, restores the remembered focused row for the job, ends the
		/// loading phase, updates the reprint button and loads the objects of the focused label.
		/// </summary>
		private void AfterPopulateLabels(object state)
		{
			try
			{
				ReprintSearchState rss = state as ReprintSearchState;
				int? printJobID = rss.PrintJobID;

				// A missing job ID becomes Int32.MinValue and skips the duplex and blank-page
				// work, leaving the previous flags in place.
				int iPrintJob = printJobID.HasValue ? (int)printJobID : System.Int32.MinValue;
				if (iPrintJob != System.Int32.MinValue)
				{
					// Determine if we're a duplex job
					m_backSides = DuplexLabelHelper.HasDuplexLabels(iPrintJob);

					// Grab the 'reverse' opposite of the current label
					// One backside is not filtered or the query will not join
					CriteriaOperator oper = CriteriaOperator.Parse("[PrintJobID] = ?", iPrintJob);
					// Unlike the grid's source this has no side or label-number condition, so
					// complements and blank pages can be found in it.
					m_duplexLabelSource = XpoCollectionUtility.CreateServerCollection(typeof(LabelDetails), oper);

					IList ilist = XpoCollectionUtility.GetIList(m_duplexLabelSource);

					if (m_backSides)
					{
						// Also sets m_blankPages through the out parameter.
						m_printType = DuplexLabelHelper.CharacterizeDuplexType(ilist, null, null, out this.m_blankPages);
					}
					else
					{
						this.m_blankPages = DuplexLabelHelper.HasBlankPages(ilist, (IAbsorbGridRow)null);
					}
				}

				// Needed to set up duplex search
				UpdateLabelFilter();

				// Needed to ensure ReprintOverview is visible
				// after an operation changes the grid contents
				// (Setting barcodes, etc.)
				DoFocusedRowChanged();

				// Restore focus to previously focused label.
				// Please and thank you.
				if (printJobID.HasValue && m_lastFocusedLabelRowHandle.ContainsKey(printJobID.Value))
				{
					// Restores the row focused last time this job was shown and makes it the only
					// selected row, scrolled into view.
					m_labelGridView.FocusedRowHandle = m_lastFocusedLabelRowHandle[printJobID.Value];
					m_labelGridView.ClearSelection();
					m_labelGridView.MakeRowVisible(m_labelGridView.FocusedRowHandle, true);
					m_labelGridView.SelectRow(m_labelGridView.FocusedRowHandle);
				}

				// Only now may label focus changes populate objects again.
				m_loadingLabels = false;

				CheckValidReprint(null); // Since the contents of the grid were just replaced

				PopulateObjects();
			}
			catch
			{ }
		}

		/// <summary>
		/// Re-applies the label filter on the control's thread, marshalling with Invoke when called
		/// from another thread.
		/// </summary>
		private void UpdateLabelFilter()
		{
			try
			{
				// DXperts likes to change the DataSource property at unknown times,
				// so force the update and let the sort order fall where it may.
				// Something must already be throttling this change thankfully
				if (InvokeRequired)
				{
					Invoke(new DelegateUpdate(UpdateLabelFilterInvoked));
				}
				else
				{
					UpdateLabelFilterInvoked();
				}
			}
			catch
			{}
		}

		/// <summary>
		/// Combines the base label criteria with the user criteria returned by QueryLabelCriteria
		/// and applies the result to the label grid's source. With base B and user criteria U the
		/// applied filter is "(B) And (U)"; with no user criteria it is "(B)". With no subscriber
		/// nothing is applied.
		/// </summary>
		private void UpdateLabelFilterInvoked()
		{
			try
			{
				if (QueryLabelCriteria == null)
				{
					return;
				}

				IList list = XpoCollectionUtility.GetIList(m_labelGridView.DataSource);
				// The job ID passed to the subscriber comes from the first row when there is one,
				// otherwise from m_currentPrintJobID.
				LabelDetails label = (list != null && list.Count > 0) ? list[0] as LabelDetails : null;

				// Called explicitly -- should tell us to ignore any merge fields.
				string userFilterCriteria = QueryLabelCriteria(label != null ? label.PrintJobID : m_currentPrintJobID);

				string filterCriteria = "(" + m_currentLabelFilter + ")";
				if (!string.IsNullOrEmpty(userFilterCriteria))
				{
					userFilterCriteria = "(" + userFilterCriteria + ")";
					XpoCollectionUtility.ApplyFilterCriteriaToDataSource(m_labelGridView.DataSource, filterCriteria + " And " + userFilterCriteria);
				}
				else
				{
					XpoCollectionUtility.ApplyFilterCriteriaToDataSource(m_labelGridView.DataSource, filterCriteria);
				}
			}
			catch
			{ }
		}

		/// <summary>
		/// Loads the objects of the focused label into the lower grid. The focused label is cached
		/// in m_currentDetail, which the gather step, reprinting and object focus logic read later;
		/// the object grid is emptied first when the focused label differs from the cached one.
		/// </summary>
		internal void PopulateObjects()
		{
			try
			{
				LabelDetails ld = GetCurrentLabel();

				if (m_currentDetail == null || m_currentDetail.PrintedLabelID != ld.PrintedLabelID)
				{	// Clear out for now if they're drastically different
					DxGridUtility.ClearGridSync(m_objectGrid);
				}

				// Cache for subsequent use
				m_currentDetail = ld;

				// Suppresses the object focus handler until AfterPopulateObjects clears it.
				m_loadingObjects = true;

				ReprintSearchState state = new ReprintSearchState(m_currentDetail);

				// We need to block until the label because the first object may try to
				// export a reference to a label preview selection
				DxGridUtility.PopulateGrid(m_objectGrid,
					new DelegateGatherCollection(GetCurrentObjects),
					new DelegateObject(AfterPopulateObjects),
					new DelegateObject(AfterPopulateObjects),
					state);
			}
			catch
			{ }
		}

		/// <summary>
		/// Builds the object grid's source for the label in the state, excluding merge-field
		/// objects. For duplex jobs the complement's objects are included when one is found, so
		/// both sides appear in one list. Returns null when there is no label or anything fails.
		/// </summary>
		private XPServerCollectionSource GetCurrentObjects(object state)
		{
			try
			{
				ReprintSearchState rss = state as ReprintSearchState;

				// A state built without a label has no job ID; it is filled from the cached label,
				// and without one there is nothing to load.
				if (!rss.PrintJobID.HasValue)
				{	// We got a column query so we should just look at the parent object
					if (m_currentDetail == null)
					{
						return null;
					}
					rss.FromLabelDetails(m_currentDetail);
				}

				CriteriaOperator oper = null;
				if (m_backSides)
				{
					// Grab the 'reverse' opposite of the current label
					LabelDetails ld = FindComplementaryLabel(m_currentDetail);
					if (ld != null)
					{
						oper = CriteriaOperator.Parse(FrontBackCriteria + NoMergeFieldsCriteria,
								rss.LabelID, ld.PrintedLabelID, MergeFields);
					}
					else
					{
						oper = CriteriaOperator.Parse(OneSideCriteria + NoMergeFieldsCriteria,
								rss.LabelID, MergeFields);
					}
				}
				else
				{
					oper = CriteriaOperator.Parse(OneSideCriteria + NoMergeFieldsCriteria,
								rss.LabelID, MergeFields);
				}

				// Kept as the base that UpdateObjectFilterInvoked combines with user criteria.
				m_currentObjectFilter = oper.ToString();

				return XpoCollectionUtility.CreateServerCollection(typeof(LabelObject), oper);
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Finishes an object load: applies the filter, ends the loading phase and picks which
		/// object row to focus, either a remembered row, the first row of the wanted side for
		/// duplex jobs, or row 0 for single-sided jobs.
		/// </summary>
		private void AfterPopulateObjects(object state)
		{
			try
			{
				ReprintSearchState rss = state as ReprintSearchState;

				UpdateObjectFilter();

				m_loadingObjects = false;

				// Int32.MinValue means no row chosen yet; if it stays so nothing is focused below.
				int iObjRow = System.Int32.MinValue;
				// A saved row for this PageLabelNumber wins over side-based focus when the label has
				// that row. LabelNumber is 0 when the state was built without a label.
				if (rss.LabelID.HasValue && m_lastFocusedObjectRowHandle.ContainsKey(rss.LabelNumber)
					&& m_lastFocusedObjectRowHandle[rss.LabelNumber] < m_objectGridView2.RowCount)
				{
					// See if a saved row exists for this new reference label
					iObjRow = m_lastFocusedObjectRowHandle[rss.LabelNumber];
				}
				else if (m_backSides)
				{	// Attempt to focus the label based on whether or not they want the back or front view
					// Required for correct resizing operation (not sure why)
					// At this point, some type of invokation is taking place that causes the
					// grid column widths to shift... not sure why.
					bool bSetLabel = this.m_setLabelCalled;
					// A duplex branch that finds the wanted side focuses it inside
					// FocusLabelSideObject and leaves iObjRow unset. When no object of that side
					// exists and the call did not come from SetLabel, subscribers get the
					// complementary label through LabelRowChanged instead.
					if (!FocusLabelSideObject(m_setBackSide) && !bSetLabel && m_currentDetail != null && LabelRowChanged != null)
					{	// If no matches on side, update client to ensure
						// previews are done
						LabelDetails label = FindComplementaryLabel(m_currentDetail);
						if (label != null)
                        {
							LabelRowChanged(label);
                        }
					}
				}
				else
                {	// Otherwise single sided... keep focus and don't call back
					iObjRow = 0;
                }

				if (iObjRow != System.Int32.MinValue)
				{
					FocusObjectRow(iObjRow, true);
				}
			}
			catch
			{ }
		}

		/// <summary>
		/// Focuses, selects and scrolls to an object row. When the row was already focused the grid
		/// raises no focus-changed event, so if allowed this method itself reports a change of
		/// printed label through LabelObjectRowChanged. It ends by clearing m_setLabelCalled.
		/// </summary>
		private void FocusObjectRow(int rowId, bool bUpdateClients)
		{
			if (rowId == System.Int32.MinValue)
                return;

			// Any event in the grid will trigger the repopulation operation
			int lastFocusedRow = m_objectGridView2.FocusedRowHandle;

			// Any other row here raises FocusedRowChanged, whose handler does the reporting.
			m_objectGridView2.FocusedRowHandle = rowId;
			m_objectGridView2.ClearSelection();
			m_objectGridView2.SelectRow(m_objectGridView2.FocusedRowHandle);
			m_objectGridView2.MakeRowVisible(m_objectGridView2.FocusedRowHandle, true);

			// Only refocus if the SAME row is alloed to be focused
			if (lastFocusedRow == rowId && !m_refreshingData)
			{
				if (bUpdateClients)
				{
					LabelObject label = m_objectGridView2.GetRow(m_objectGridView2.FocusedRowHandle) as LabelObject;

					if (label != null)
					{
						// Decouple this event
						if (label.PrintedLabelID != m_currentObjLabel)
						{
							m_currentObjLabel = label.PrintedLabelID;
							if (!m_setLabelCalled)
							{
								if (LabelObjectRowChanged != null)
								{
									// So overview is in sync
									LabelObjectRowChanged(label);
								}
							}
						}
					}
				}
			}

			// Cleared in every case, so the suppression started by SetLabel lasts for one object
			// focus.
			m_setLabelCalled = false;
		}

		/// <summary>
		/// Focuses the first object whose Back flag matches the requested side and reports whether
		/// one was found. The loop index is passed to GetRow and FocusObjectRow as a row handle.
		/// </summary>
		private bool FocusLabelSideObject(bool bSetBack)
		{
			bool bRet = false;

			// Somewhat inefficient way of doing things,
			// but hopefully sub-optimal cases are few
			for (int i = 0; i < m_objectGridView2.RowCount; ++i)
			{
				LabelObject label = m_objectGridView2.GetRow(i) as LabelObject;
                if (label != null && label.Back == bSetBack)
				{	// Select the continuing row even if it was subsequently filtered
					FocusObjectRow(i, true);
					bRet = true;
					break;
				}
			}

			// Cleared even when no row matched, ending the SetLabel suppression.
			m_setLabelCalled = false;

			return bRet;
		}

		/// <summary>
		/// Re-applies the object filter on the control's thread, using Invoke when needed.
		/// </summary>
		private void UpdateObjectFilter()
		{
			try
			{
				// DXperts likes to change the DataSource property at unknown times,
				// so force the update and let the sort order fall where it may.
				// Something must already be throttling this change thankfully
				if (InvokeRequired)
				{
					Invoke(new DelegateUpdate(UpdateObjectFilterInvoked));
				}
				else
				{
					UpdateObjectFilterInvoked();
				}
			}
			catch
			{ }
		}

		/// <summary>
		/// Combines the base object criteria with QueryObjectCriteria's result and applies it to
		/// the object grid's source, in the same "(B) And (U)" form as the label filter. The job ID
		/// comes from the first row of the label grid's list; an empty list, no subscriber or no
		/// job ID skips filtering.
		/// </summary>
		private void UpdateObjectFilterInvoked()
		{
			try
			{
				if (QueryObjectCriteria == null)
                {
                    return;
                }

				// Get the data object, based on the type of grid we're looking at.
				IList list = GetDataSourceList(true);
				if (list == null || list.Count == 0)
				{	// No information to filter on then
					return;
				}

				int printJobID = System.Int32.MinValue;
                LabelObject label = list[0] as LabelObject;

                if (label != null)
				{
					printJobID = label.PrintJobID;
				}
				else
				{
					LabelDetails detail = list[0] as LabelDetails;
                    if (detail != null)
                    {
					    printJobID = detail.PrintJobID;
				    }
				}

				if (printJobID == System.Int32.MinValue)
                {
                    return;
                }

				string userFilterCriteria = QueryObjectCriteria(printJobID);

				string filterCriteria = "(" + m_currentObjectFilter + ")";
				if (!string.IsNullOrEmpty(userFilterCriteria))
				{
					userFilterCriteria = "(" + userFilterCriteria + ")";
					XpoCollectionUtility.ApplyFilterCriteriaToDataSource(m_objectGridView2.DataSource, filterCriteria + " And " + userFilterCriteria);
				}
				else
				{
					XpoCollectionUtility.ApplyFilterCriteriaToDataSource(m_objectGridView2.DataSource, filterCriteria);
				}
			}
			catch
			{ }
		}

		/// <summary>
		/// Returns the focused row of the label grid's main view, or null when there is none or the
		/// lookup throws.
		/// </summary>
		private LabelDetails GetCurrentLabel()
		{
			try
			{
				SGridView view = m_labelGrid.MainView as SGridView;

				return view.GetRow(view.FocusedRowHandle) as LabelDetails;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Searches the full job list, back sides included, for the given printed label ID; null
		/// when the list is missing or the ID is absent.
		/// </summary>
		private LabelDetails FindLabelDetails(int printedLabelID)
		{
			IList list = GetDataSourceList(false);
			if (list == null)
			{
				return null;
			}

			for (int i = 0; i < list.Count; ++i)
			{
				LabelDetails ld = list[i] as LabelDetails;
				if (ld != null && ld.PrintedLabelID == printedLabelID)
				{
					return ld;
				}
			}

			return null;
		}

		/// <summary>
		/// Finds the other side of a duplex label in the full job list, using the duplex type found
		/// in AfterPopulateLabels.
		/// </summary>
		private LabelDetails FindComplementaryLabel(LabelDetails inputLabel)
		{
			return DuplexLabelHelper.FindComplementaryLabel(inputLabel, GetDataSourceList(false), null, m_printType) as LabelDetails;
		}

		/// <summary>
		/// Saves the splitter position and both grid layouts under RegistryPath. In search mode the
		/// grid filters are cleared first, with m_refreshingData set, so the saved layouts carry no
		/// search filter; errors are swallowed and the key is closed in every case.
		/// </summary>
		public void SaveState()
		{
			RegistryKey baseKey = Registry.CurrentUser.CreateSubKey(RegistryPath);
			try
			{
				if (baseKey == null)
				{
					return;
				}

				baseKey.SetValue("SplitterPosition", splitContainerControl1.SplitterPosition.ToString());

                if (SearchMode)
                {
                    m_refreshingData = true;
                    m_labelGridView.ActiveFilterString = string.Empty;
                    m_objectGridView2.ActiveFilterString = string.Empty;
                    m_refreshingData = false;
                }

				string keyPath = RegistryPath + @"\";
				m_labelGrid.MainView.SaveLayoutToRegistry(keyPath + m_labelGrid.MainView.Name);
				m_objectGrid.MainView.SaveLayoutToRegistry(keyPath + m_objectGrid.MainView.Name);
			}
			catch (Exception)
			{
			}
			finally
			{
				if (baseKey != null)
				{
					baseKey.Close();
				}
			}
		}

		/// <summary>
		/// Restores both grid layouts and then the splitter position. A missing key skips
		/// everything; a missing or unparsable splitter value throws after the layouts are restored
		/// and is swallowed, leaving the designer position.
		/// </summary>
		public void LoadState()
		{
			RegistryKey baseKey = Registry.CurrentUser.OpenSubKey(RegistryPath);
			try
			{
				if (baseKey == null)
				{
					return;
				}
				string keyPath = RegistryPath + @"\";
				m_labelGrid.MainView.RestoreLayoutFromRegistry(keyPath + m_labelGrid.MainView.Name);
				m_objectGrid.MainView.RestoreLayoutFromRegistry(keyPath + m_objectGrid.MainView.Name);
				splitContainerControl1.SplitterPosition = Int32.Parse(baseKey.GetValue("SplitterPosition").ToString());
			}
			catch (Exception)
			{
			}
			finally
			{
				if (baseKey != null)
				{
					baseKey.Close();
				}
			}
		}

		#endregion

		/// <summary>
		/// Sets the sentinels and position maps before InitializeComponent, then wires every
		/// handler that the designer setup does not, loads the saved state and localizes the
		/// remaining text.
		/// </summary>
		internal ReprintDetails( ReprintPlugin plugin )
		{
			m_currentPrintJobID = System.Int32.MinValue;
			m_currentLabelFilter = string.Empty;
			m_currentObjectFilter = string.Empty;
			m_lastFocusedLabelRowHandle = new Dictionary<int, int>();
			m_lastFocusedObjectRowHandle = new Dictionary<int, int>();
			// No object label reported yet, so the first one seen always differs.
			m_currentObjLabel = System.Int32.MinValue;

			InitializeComponent();

			m_plugin = plugin;

			m_labelGridView.GroupEnabled = false;
			m_objectGridView.GroupEnabled = false;
			m_objectGridView2.GroupEnabled = false;

			// Need to use the refocus logic to avoid BarcodeUtility issues
			// with the contained picture
			// So that the PreviewPlugin doesn't get confused
			m_labelGridView.DisableScrollToFocusedRow = true;
			m_labelGridView.FocusedRowChanged += new FocusedRowChangedEventHandler(OnLabelGridViewFocusedRowChanged);

			// Starts disabled; CheckValidReprint enables it once a label is checked.
			barButtonItem1.Enabled = false;

			// Create the right graphics for each status
			m_messageIcons.AddImage(Seagull.BtSystem.UI.Properties.Resources.error);
			m_messageIcons.AddImage(Seagull.BtSystem.UI.Properties.Resources.Warning);
			m_messageIcons.AddImage(Resources.Information);

			m_statusIcons.AddImage(Resources.PrintSpooled);
			m_statusIcons.AddImage(Resources.PrintStart);
			m_statusIcons.AddImage(Resources.PrintPause);
			m_statusIcons.AddImage(Resources.PrintCancel);
			m_statusIcons.AddImage(Resources.PrintComplete);
			m_statusIcons.AddImage(Resources.PrintError);

			// Order matters: the designer setup gives barButtonItem1 image index 0, barButtonItem4
			// index 1 and barButtonItem5 index 2, which match the print, checked and empty
			// check-box images in that order.
			barManagerImageCollection.AddImage(Resources.Print);
			barManagerImageCollection.AddImage(Resources.CheckBox);
			barManagerImageCollection.AddImage(Resources.EmptyCheckBox);

			objectGridColSide.ColumnEdit = objectGridColSide.View.GridControl.RepositoryItems.Add("TextEdit");
			objectGridColSide.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			m_sideFormatter = new SGridBoolFormatter("IDS_COL_BACK", "IDS_COL_FRONT");
			objectGridColSide.DisplayFormat.Format = m_sideFormatter;

			// This logic fails to ensure that the row is selected so it will be enabled
			// see handler code
			this.m_reprintCheckEdit.Click += new EventHandler(OnReprintCheckEditClick);

			// Ensure the UserControl properly fills the tab page
			this.Dock = DockStyle.Fill;

			// Needed for localization of non-resource manager items
			GeneralPreferences.LanguageChanging += new DelegateCulture(Localize);

			// Synchronize the grid and database contents
			XpoDatabaseConnection.Instance.OnBeforeDisconnect += new DatabaseConnectionDelegate(OnBeforeDisconnect);
			// Grids are emptied before a disconnect and reset after a new connection, see
			// OnBeforeDisconnect and OnConnectionChanged.
			XpoDatabaseConnection.Instance.OnConnectionChanged += new DatabaseConnectionDelegate(OnConnectionChanged);
			m_objectGridView2.FocusedRowChanged += new FocusedRowChangedEventHandler(OnObjectGridView2FocusedRowChanged);

			Support.CustomizeSuperTip(barButtonItem1.SuperTip);
			Support.CustomizeSuperTip(barButtonItem4.SuperTip);
			Support.CustomizeSuperTip(barButtonItem5.SuperTip);

			m_labelGridView.PopupMenuShowing += new PopupMenuShowingEventHandler(OnLabelGridViewShowGridMenu);
			m_labelGridView.ColumnFilterChanged += new EventHandler(OnLabelGridViewColumnFilterChanged);
			m_objectGridView2.PopupMenuShowing += new PopupMenuShowingEventHandler(OnObjectGridViewShowGridMenu);

			repositoryItemMemoExEdit1.Customize();

			// Runs before the width handler is attached and the width is forced, so a layout from
			// the registry cannot leave the Reprint column at another width.
			LoadState();

			// Ensure we update/override the layout restore if it has changed
			m_labelGridView.ColumnWidthChanged += new ColumnEventHandler(OnLabelGridViewColumnWidthChanged);
			gridColumn7.Width = ReprintWidth;

			// For the base grid thingy, cause the control to be hosted by the grid
			repositoryItemMemoExEdit1.Parent = m_objectGrid;

			// Localize non-resource manager items
			NonResourceManagerLocalize();
		}

		/// <summary>
		/// Brings the grids in line with a label chosen outside this control: it focuses the row
		/// for that printed label, or for duplex jobs the row of its complement when the label
		/// itself is a back side not shown in the grid, and focuses the objects of the requested
		/// side. m_setLabelCalled stays set through this work so the object focus code does not
		/// send the label back.
		/// </summary>
		public void SetLabel(Seagull.DataViewer.DataAccess.Label label)
		{
			try
			{
				// Returning here when the label is the one already reported stops the overview and
				// this control from notifying each other endlessly.
				if (m_currentObjLabel == label.PrintedLabelID)
				{	// Called twice? (Once from internal grid, once from overview)
					// Not clear when this happens because it seems to be on a low level
					// and breaks out of Localize grid.
					return;
				}

				if (!m_refreshingData)
				{	// Avoid this redundant operation
					m_labelGridView.ClearSelection();
				}

				// Saved object rows apply to one side; when the side changes they are dropped so
				// focus falls to the first object of the new side.
				if (m_setBackSide != label.Back)
				{	// Side changed
					// Clearing here lets us focus on the same row
					m_lastFocusedObjectRowHandle.Clear();
				}

				m_currentObjLabel = label.PrintedLabelID;
				m_setBackSide = label.Back;
				m_setLabelCalled = true;

				// Get the data object
				DevExpress.Data.IListServer server = XpoCollectionUtility.GetIListServer(m_labelGridView.DataSource);

				// Find row based on the printed label ID
				int iHandle = server.GetRowIndexByKey(label.PrintedLabelID);
				int iLabelRow = m_labelGridView.GetRowHandle(iHandle);

				bool bRow = m_labelGridView.IsValidRowHandle(iLabelRow);
				bool bResetLabelFocus = false;

				if (bRow)
				{
					if (m_labelGridView.FocusedRowHandle != iLabelRow)
					{	// Select the label from which this object came from
						m_labelGridView.FocusedRowHandle = iLabelRow;
						bResetLabelFocus = true;
					}
				}
				else if (m_backSides)
				{
					// The label is not among the grid's front-side rows, so its complement is
					// looked up in the full job list and its row focused instead.
					LabelDetails ld = FindLabelDetails(label.PrintedLabelID);
					if (ld == null)
					{
						return;
					}

					LabelDetails complement = FindComplementaryLabel(ld);
					if (complement == null)
					{
						return;
					}

					// Find row based on the complementary label ID
					iHandle = server.GetRowIndexByKey(complement.PrintedLabelID);
					iLabelRow = m_labelGridView.GetRowHandle(iHandle);

					bRow = m_labelGridView.IsValidRowHandle(iLabelRow);
					if (bRow)
					{
						if (m_labelGridView.FocusedRowHandle != iLabelRow)
						{	// Select the label from which this object came from
							m_labelGridView.FocusedRowHandle = iLabelRow;
							bResetLabelFocus = true;
						}
					}
				}

				// Handle duplexed logic
				if (m_backSides)
				{	
					if (bRow)
					{	// Object and label must be in alignment for the object changed event to work
						m_lastFocusedObjectRowHandle.Clear();

						// Focus the object grid
						if (!bResetLabelFocus)
						{	// Else it'll do that for us automatically
							FocusLabelSideObject(m_setBackSide);
						}
					}
				}
			}
			catch
			{ 
			}
			finally
			{	// Can be throttled
				// Runs even after an early return or exception; the focused row is selected again
				// unless a refresh is in progress.
				if (!m_refreshingData)
				{
					m_labelGridView.SelectRow(m_labelGridView.FocusedRowHandle);
				}

				// For single-sided jobs the flag is cleared here; for duplex jobs the object focus
				// methods clear it.
				if (!m_backSides)
				{
					m_setLabelCalled = false;
				}
			}
		}

		#region ILocalizable Members

		/// <summary>
		/// Localizes the control for a culture, marshalling to the UI thread with Invoke when
		/// called from another one.
		/// </summary>
		public void Localize(CultureInfo culture)
		{
			try
			{
				// Always called on the UI thread, but if via the language changing event, may produce difficult to debug threading issues
				if (InvokeRequired)
				{
					Invoke(new DelegateCulture(LocalizeInvoked), culture);
				}
				else
				{
					LocalizeInvoked(culture);
				}
			}
			catch
			{
			}
		}

		private void LocalizeInvoked(CultureInfo culture)
		{
			// Formatter and navigator text are set first, then resource-managed text is applied to
			// the control and both grids.
			this.NonResourceManagerLocalize();

			UiHelper.Localize(this, typeof(ReprintDetails), culture, false);

			DxGridUtility.LocalizeGrid(m_labelGrid, typeof(ReprintDetails));
			DxGridUtility.LocalizeGrid(m_objectGrid, typeof(ReprintDetails));

			m_labelGridView.EmptyMessage = BtStrings.IDS_NO_DATA;
			m_objectGridView.EmptyMessage = BtStrings.IDS_NO_DATA;
			m_objectGridView2.EmptyMessage = BtStrings.IDS_NO_DATA;

			ComponentResourceManager manager = UiHelper.GetResourceManager(typeof(ReprintDetails));

			// The tooltip items are re-read from the same resource keys InitializeComponent used,
			// e.g. the reprint button takes toolTipTitleItem3 and toolTipItem3.
			manager.ApplyResources(barButtonItem1.SuperTip.Items[0], "toolTipTitleItem3");
			manager.ApplyResources(barButtonItem1.SuperTip.Items[1], "toolTipItem3");
			manager.ApplyResources(barButtonItem4.SuperTip.Items[0], "toolTipTitleItem1");
			manager.ApplyResources(barButtonItem4.SuperTip.Items[1], "toolTipItem1");
			manager.ApplyResources(barButtonItem5.SuperTip.Items[0], "toolTipTitleItem2");
			manager.ApplyResources(barButtonItem5.SuperTip.Items[1], "toolTipItem2");
		}

		/// <summary>
		/// Sets text that does not come from the resource manager: the side formatter, the
		/// navigator text formats and the empty-grid messages. Called from the constructor and on
		/// every localization.
		/// </summary>
		public void NonResourceManagerLocalize()
		{
			m_sideFormatter.Localize();

			this.m_labelGrid.EmbeddedNavigator.TextStringFormat = BtStrings.IDS_LABEL_TEXT_STRING_FORMAT;
			this.m_objectGrid.EmbeddedNavigator.TextStringFormat = BtStrings.IDS_OBJECT_TEXT_STRING_FORMAT;

			m_labelGridView.EmptyMessage = BtStrings.IDS_NO_DATA;
			m_objectGridView.EmptyMessage = BtStrings.IDS_NO_DATA;
			m_objectGridView2.EmptyMessage = BtStrings.IDS_NO_DATA;
		}
		#endregion

		/// <summary>
		/// Disposes the component container, which owns the image collections and bar manager
		/// created with it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region member variables
		private ReprintPlugin m_plugin;

		/// <summary>
		/// Job currently shown; Int32.MinValue means none, which forces PopulateLabels to do a full
		/// load.
		/// </summary>
		private int m_currentPrintJobID;
		/// <summary>
		/// Label whose objects are loaded; reprinting checked labels passes it as the job's
		/// reference detail.
		/// </summary>
		private LabelDetails m_currentDetail;
		private string m_currentLabelFilter;
		private string m_currentObjectFilter;
		/// <summary>
		/// Focused label row handle per print job, and focused object row handle per page label
		/// number.
		/// </summary>
		private Dictionary<int, int> m_lastFocusedLabelRowHandle;
		private Dictionary<int, int> m_lastFocusedObjectRowHandle;
		private EDuplexType m_printType;
		/// <summary>
		/// Every label of the current job, both sides, built in AfterPopulateLabels; null between
		/// GetCurrentLabels and that callback.
		/// </summary>
		private XPServerCollectionSource m_duplexLabelSource;
		private SGridBoolFormatter m_sideFormatter;

		/// <summary>
		/// Printed label ID last set by SetLabel or reported through LabelObjectRowChanged;
		/// Int32.MinValue until the first one.
		/// </summary>
		private int m_currentObjLabel;
		private bool m_loadingLabels;
		private bool m_loadingObjects;
		private bool m_refreshingData;
		private bool m_backSides;
		/// <summary>
		/// Set by SetLabel to hold back LabelObjectRowChanged; cleared by the object focus methods
		/// or, for single-sided jobs, at the end of SetLabel.
		/// </summary>
		private bool m_setLabelCalled;
		// The current side of the object we're viewing
		private bool m_setBackSide;
		/// <summary>
		/// Set by a focus change and consumed by the next EndSorting of the same grid so a sort
		/// after a focus change does not repeat the work.
		/// </summary>
		private bool m_focusedLabelRow;
		private bool m_focusedObjectRow;
		/// <summary>
		/// True when the job has blank-page labels, which are then added to every reprint.
		/// </summary>
		private bool m_blankPages;

		/// <summary>
		/// Carries the job, printed label and page label number into the gather and completion
		/// callbacks of an asynchronous grid load.
		/// </summary>
		private class ReprintSearchState
		{
			public ReprintSearchState()
			{
			}

			public ReprintSearchState(LabelDetails label)
			{
				FromLabelDetails(label);
			}

			public void FromLabelDetails(LabelDetails label)
			{
                // A null label leaves the IDs null and LabelNumber 0, which GetCurrentObjects
                // treats as a request to use the cached label.
                if (label == null)
                {
                    return;
                }

				this.PrintJobID = label.PrintJobID;
				this.LabelID = label.PrintedLabelID;
				this.LabelNumber = label.PageLabelNumber;
			}

			public int LabelNumber;
			public int? PrintJobID = null;
			public int? LabelID = null;
		};

        /// <summary>
        /// Raised with the focused object when its printed label changes through user action; held
        /// back while m_setLabelCalled is set.
        /// </summary>
        internal event DelegateLabelObject LabelObjectRowChanged;

        /// <summary>
        /// Raised with the complementary label when a duplex object load finds no object on the
        /// wanted side.
        /// </summary>
        internal event DelegateLabelDetails LabelRowChanged;

		/// <summary>
		/// Queried for user filter text per job ID; the result is joined with the base criteria by
		/// And. Without subscribers the filters are not re-applied.
		/// </summary>
		internal event DelegateCriteriaFromLong QueryLabelCriteria;

		internal event DelegateCriteriaFromLong QueryObjectCriteria;

		/// <summary>
		/// Switches both visible grids' search mode together; turning it off also clears their
		/// active filters.
		/// </summary>
		public bool SearchMode
		{
			get
			{
				return m_labelGridView.SearchMode;
			}

			set
			{
				m_labelGridView.SearchMode = value;
				m_objectGridView2.SearchMode = value;

				if (!value)
				{
					m_labelGridView.ActiveFilterString = string.Empty;
					m_objectGridView2.ActiveFilterString = string.Empty;
				}
			}
		}

        /// <summary>
        /// Gets a value indicating whether all of the labels
        /// have the reprint field checked
        /// </summary>
        /// <returns>true if all checked, false if none checked or no data, null if mixed</returns>
		public bool? AreAllReprintsChecked
		{
			get
			{
				// bFalseCase is set by a checked row and bTrueCase by an unchecked one; seeing
				// both returns null at once.
				bool bFalseCase = false;
				bool bTrueCase = false;

				if (m_labelGridView.DataSource == null)
				{
					return false;
				}

				// Uses the grid's own list, so hidden back sides do not count.
				IList list = GetDataSourceList(true);
				if (list == null)
				{
					return false;
				}

				for (int i = 0; i < list.Count; i++)
				{
					LabelDetails ld = list[i] as LabelDetails;
					if (ld != null)
					{
						if (ld.Reprint)
						{
							bFalseCase = true;
						}
						else
						{
							bTrueCase = true;
						}

						if (bFalseCase && bTrueCase)
                        {	// A discontinuity exists and no action is reasonable
							return null;
                        }
					}
				}

				// Only checked rows gives true, only unchecked rows gives false; an empty list
				// sets neither flag and reaches the final null.
				if (bFalseCase && !bTrueCase)
                {
                    return true;
                }
				else if (!bFalseCase && bTrueCase)
				{
					return false;
				}

				return null;
			}
		}

        /// <summary>
        /// Gets a value indicating whether or not at least one of the supplied
        /// information has the reprint field checked
        /// </summary>
        /// <returns>true if at least one, false if none checked</returns>
		public bool IsAnyReprintChecked
		{
			get
			{
				if (m_labelGridView.DataSource == null)
				{
					return false;
				}

				// The grid's list is scanned and the first checked label ends the search.
				IList list = GetDataSourceList(true);
				if (list == null)
				{
					return false;
				}

				for (int i = 0; i < list.Count; i++)
				{
					LabelDetails ld = list[i] as LabelDetails;
					if (ld != null && ld.Reprint)
					{
						return true;
					}
				}

				return false;
			}
		}
		#endregion
    }
}
