/*
 * Builds the controls for the print-jobs view. A grid shows jobs in its main view and, through the
 * level node "Level1", each job's events in a detail view. A top layout holds the view, time-span,
 * date and time editors, the apply button and the filter control, and a toolbar carries the title
 * and a time-span dropdown. Most captions, sizes and colours come from the resource manager.
 * Dispose releases the components container that owns the icon collections and the bar manager.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Seagull.DataViewer.DataAccess;
using Seagull.BtSystem.DevExpressUtil;
using Seagull.BtSystem.UI;
    using Seagull.DataViewer.Properties;

    using Seagull.BtSystem.UI.Properties;
    using Seagull.BtSystem.Support;
    using DevExpress.Data.Filtering;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraEditors;
using Microsoft.Win32;
using System.Drawing;
using System.Data;
using Seagull.BtSystem.BtStringResources;

#endregion

namespace Seagull.DataViewer.MaestroJobs
{
    partial class PrintJobsMain
    {
        #region Generated Stuff

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // The container is disposed only on explicit disposal; the base class is disposed in
            // every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintJobsMain));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            this.m_eventsView = new Seagull.BtSystem.DevExpressUtil.SGridView();
            this.m_severityColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_severityImageCombo = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.m_severityIcons = new DevExpress.Utils.ImageCollection(this.components);
            this.m_categoryColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_textColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_textMemoEdit = new Seagull.BtSystem.DevExpressUtil.SRepositoryItemMemoExEdit();
            this.m_eventTimeColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_eventTimeUtcColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_grid = new Seagull.BtSystem.DevExpressUtil.SGridControl();
            this.m_jobsView = new Seagull.BtSystem.DevExpressUtil.SGridView();
            this.m_timeColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_timeEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
            this.m_clientColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_timeUtcColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTimeEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
            this.m_printerColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_documentColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_userColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_sizeColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.m_totalPagesColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.m_printedPagesColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.m_currentStatusColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_jobStatusImageCombo = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.m_statusIcons = new DevExpress.Utils.ImageCollection(this.components);
            this.m_computerColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_errorsColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit4 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.m_numberOfWarnings = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit5 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.m_serverIdColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_printerIdColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_topLayout = new DevExpress.XtraLayout.LayoutControl();
            this.m_timeTo = new DevExpress.XtraEditors.TimeEdit();
            this.m_timeFrom = new DevExpress.XtraEditors.TimeEdit();
            this.m_dateTo = new Seagull.BtSystem.DevExpressUtil.SDateEdit();
            this.m_dateFrom = new Seagull.BtSystem.DevExpressUtil.SDateEdit();
            this.m_timeSpan = new DevExpress.XtraEditors.ComboBoxEdit();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.m_filter = new Seagull.BtSystem.DevExpressUtil.SFilterControl();
            this.m_view = new DevExpress.XtraEditors.ComboBoxEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.m_filterLayoutGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_timeSpanLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.m_dateFromLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpace = new DevExpress.XtraLayout.EmptySpaceItem();
            this.m_timeToLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_filterLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.m_dateToLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_timeFromLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.toolBar = new DevExpress.XtraBars.Bar();
            this.m_titleItem = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItem2 = new DevExpress.XtraBars.BarStaticItem();
            this.m_timeSpanItem = new DevExpress.XtraBars.BarEditItem();
            this.m_timeSpanItemEdit = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.m_eventsView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_severityImageCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_severityIcons)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_textMemoEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_jobsView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_jobStatusImageCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_statusIcons)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_topLayout)).BeginInit();
            this.m_topLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateTo.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateFrom.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeSpan.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_view.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_filterLayoutGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeSpanLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateFromLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeToLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_filterLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateToLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeFromLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeSpanItemEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // m_eventsView
            // 
            this.m_eventsView.Appearance.Empty.BackColor = ((System.Drawing.Color)(resources.GetObject("m_eventsView.Appearance.Empty.BackColor")));
            this.m_eventsView.Appearance.Empty.BackColor2 = ((System.Drawing.Color)(resources.GetObject("m_eventsView.Appearance.Empty.BackColor2")));
            this.m_eventsView.Appearance.Empty.BorderColor = ((System.Drawing.Color)(resources.GetObject("m_eventsView.Appearance.Empty.BorderColor")));
            this.m_eventsView.Appearance.Empty.Options.UseBackColor = true;
            this.m_eventsView.Appearance.Empty.Options.UseBorderColor = true;
            this.m_eventsView.Appearance.FocusedRow.BackColor = ((System.Drawing.Color)(resources.GetObject("m_eventsView.Appearance.FocusedRow.BackColor")));
            this.m_eventsView.Appearance.FocusedRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("m_eventsView.Appearance.FocusedRow.ForeColor")));
            this.m_eventsView.Appearance.FocusedRow.Options.UseBackColor = true;
            this.m_eventsView.Appearance.FocusedRow.Options.UseForeColor = true;
            this.m_eventsView.Appearance.HideSelectionRow.BackColor = ((System.Drawing.Color)(resources.GetObject("m_eventsView.Appearance.HideSelectionRow.BackColor")));
            this.m_eventsView.Appearance.HideSelectionRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("m_eventsView.Appearance.HideSelectionRow.ForeColor")));
            this.m_eventsView.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.m_eventsView.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.m_eventsView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.m_eventsView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_severityColumn,
            this.m_categoryColumn,
            this.m_textColumn,
            this.m_eventTimeColumn,
            this.m_eventTimeUtcColumn});
            this.m_eventsView.EmptyMessage = "There is no data available for this view.";
            this.m_eventsView.GridControl = this.m_grid;
            this.m_eventsView.GroupEnabled = true;
            this.m_eventsView.KeyFieldName = "";
            this.m_eventsView.Name = "m_eventsView";
            this.m_eventsView.OptionsDetail.EnableMasterViewMode = false;
            this.m_eventsView.OptionsFilter.AllowFilterEditor = false;
            this.m_eventsView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_eventsView.OptionsSelection.MultiSelect = true;
            this.m_eventsView.RetrievingMessage = "Retrieving Information...";
            this.m_eventsView.SearchMode = false;
            this.m_eventsView.ShowRetrievingMessage = false;
            this.m_eventsView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.m_eventTimeColumn, DevExpress.Data.ColumnSortOrder.Ascending)});
            resources.ApplyResources(this.m_eventsView, "m_eventsView");
            // 
            // m_severityColumn
            // 
            resources.ApplyResources(this.m_severityColumn, "m_severityColumn");
            this.m_severityColumn.ColumnEdit = this.m_severityImageCombo;
            this.m_severityColumn.FieldName = "SeverityStringID";
            this.m_severityColumn.Name = "m_severityColumn";
            this.m_severityColumn.OptionsColumn.AllowEdit = false;
            this.m_severityColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.m_severityColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_severityColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.m_severityColumn.OptionsColumn.ReadOnly = true;
            // 
            // m_severityImageCombo
            // 
            resources.ApplyResources(this.m_severityImageCombo, "m_severityImageCombo");
            this.m_severityImageCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_severityImageCombo.Buttons"))))});
            this.m_severityImageCombo.LargeImages = this.m_severityIcons;
            this.m_severityImageCombo.Name = "m_severityImageCombo";
            this.m_severityImageCombo.SmallImages = this.m_severityIcons;
            // 
            // m_severityIcons
            // 
            this.m_severityIcons.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_severityIcons.ImageStream")));
            // 
            // m_categoryColumn
            // 
            resources.ApplyResources(this.m_categoryColumn, "m_categoryColumn");
            this.m_categoryColumn.FieldName = "unboundCategoryStringId";
            this.m_categoryColumn.Name = "m_categoryColumn";
            this.m_categoryColumn.OptionsColumn.AllowEdit = false;
            this.m_categoryColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.m_categoryColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_categoryColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.m_categoryColumn.OptionsColumn.ReadOnly = true;
            this.m_categoryColumn.UnboundExpression = "[CategoryStringID].[Localized]";
            this.m_categoryColumn.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // m_textColumn
            // 
            resources.ApplyResources(this.m_textColumn, "m_textColumn");
            this.m_textColumn.ColumnEdit = this.m_textMemoEdit;
            this.m_textColumn.FieldName = "Text";
            this.m_textColumn.Name = "m_textColumn";
            this.m_textColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.m_textColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_textColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.m_textColumn.OptionsColumn.ReadOnly = true;
            this.m_textColumn.OptionsFilter.AllowFilter = false;
            this.m_textColumn.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            // 
            // m_textMemoEdit
            // 
            this.m_textMemoEdit.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("m_textMemoEdit.Appearance.BackColor")));
            this.m_textMemoEdit.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("m_textMemoEdit.Appearance.ForeColor")));
            this.m_textMemoEdit.Appearance.Options.UseBackColor = true;
            this.m_textMemoEdit.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.m_textMemoEdit, "m_textMemoEdit");
            this.m_textMemoEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_textMemoEdit.Buttons"))))});
            this.m_textMemoEdit.Name = "m_textMemoEdit";
            this.m_textMemoEdit.Parent = null;
            this.m_textMemoEdit.PopupFormSize = new System.Drawing.Size(300, 300);
            this.m_textMemoEdit.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.m_textMemoEdit.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.m_textMemoEdit.ShowIcon = false;
            // 
            // m_eventTimeColumn
            // 
            resources.ApplyResources(this.m_eventTimeColumn, "m_eventTimeColumn");
            this.m_eventTimeColumn.FieldName = "DateTime";
            this.m_eventTimeColumn.Name = "m_eventTimeColumn";
            this.m_eventTimeColumn.OptionsColumn.AllowEdit = false;
            this.m_eventTimeColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.m_eventTimeColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_eventTimeColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.m_eventTimeColumn.OptionsColumn.ReadOnly = true;
            this.m_eventTimeColumn.OptionsFilter.AllowAutoFilter = false;
            this.m_eventTimeColumn.OptionsFilter.AllowFilter = false;
            // 
            // m_eventTimeUtcColumn
            // 
            resources.ApplyResources(this.m_eventTimeUtcColumn, "m_eventTimeUtcColumn");
            this.m_eventTimeUtcColumn.FieldName = "UTC";
            this.m_eventTimeUtcColumn.Name = "m_eventTimeUtcColumn";
            this.m_eventTimeUtcColumn.OptionsColumn.AllowEdit = false;
            this.m_eventTimeUtcColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.m_eventTimeUtcColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_eventTimeUtcColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.m_eventTimeUtcColumn.OptionsColumn.ReadOnly = true;
            this.m_eventTimeUtcColumn.OptionsFilter.AllowAutoFilter = false;
            this.m_eventTimeUtcColumn.OptionsFilter.AllowFilter = false;
            // 
            // m_grid
            // 
            resources.ApplyResources(this.m_grid, "m_grid");
            this.m_grid.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.m_grid.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.m_grid.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.m_grid.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.m_grid.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.m_grid.EmbeddedNavigator.TextStringFormat = resources.GetString("m_grid.EmbeddedNavigator.TextStringFormat");
            gridLevelNode1.LevelTemplate = this.m_eventsView;
            gridLevelNode1.RelationName = "Level1";
            this.m_grid.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.m_grid.LookAndFeel.SkinName = "Blue";
            this.m_grid.MainView = this.m_jobsView;
            this.m_grid.Name = "m_grid";
            this.m_grid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_timeEdit,
            this.repositoryItemTimeEdit1,
            this.m_textMemoEdit,
            this.m_severityImageCombo,
            this.m_jobStatusImageCombo,
            this.repositoryItemSpinEdit1,
            this.repositoryItemSpinEdit2,
            this.repositoryItemSpinEdit3,
            this.repositoryItemSpinEdit4,
            this.repositoryItemSpinEdit5});
            this.m_grid.UseEmbeddedNavigator = true;
            this.m_grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_jobsView,
            this.m_eventsView});
            // 
            // m_jobsView
            // 
            this.m_jobsView.Appearance.Empty.BackColor = ((System.Drawing.Color)(resources.GetObject("m_jobsView.Appearance.Empty.BackColor")));
            this.m_jobsView.Appearance.Empty.BackColor2 = ((System.Drawing.Color)(resources.GetObject("m_jobsView.Appearance.Empty.BackColor2")));
            this.m_jobsView.Appearance.Empty.BorderColor = ((System.Drawing.Color)(resources.GetObject("m_jobsView.Appearance.Empty.BorderColor")));
            this.m_jobsView.Appearance.Empty.Options.UseBackColor = true;
            this.m_jobsView.Appearance.Empty.Options.UseBorderColor = true;
            this.m_jobsView.Appearance.FocusedRow.BackColor = ((System.Drawing.Color)(resources.GetObject("m_jobsView.Appearance.FocusedRow.BackColor")));
            this.m_jobsView.Appearance.FocusedRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("m_jobsView.Appearance.FocusedRow.ForeColor")));
            this.m_jobsView.Appearance.FocusedRow.Options.UseBackColor = true;
            this.m_jobsView.Appearance.FocusedRow.Options.UseForeColor = true;
            this.m_jobsView.Appearance.HideSelectionRow.BackColor = ((System.Drawing.Color)(resources.GetObject("m_jobsView.Appearance.HideSelectionRow.BackColor")));
            this.m_jobsView.Appearance.HideSelectionRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("m_jobsView.Appearance.HideSelectionRow.ForeColor")));
            this.m_jobsView.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.m_jobsView.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.m_jobsView.BestFitMaxRowCount = 0;
            this.m_jobsView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.m_jobsView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_timeColumn,
            this.m_clientColumn,
            this.m_timeUtcColumn,
            this.m_printerColumn,
            this.m_documentColumn,
            this.m_userColumn,
            this.m_sizeColumn,
            this.m_totalPagesColumn,
            this.m_printedPagesColumn,
            this.m_currentStatusColumn,
            this.m_computerColumn,
            this.m_errorsColumn,
            this.m_numberOfWarnings,
            this.m_serverIdColumn,
            this.m_printerIdColumn});
            this.m_jobsView.EmptyMessage = "There is no data available for this view.";
            this.m_jobsView.GridControl = this.m_grid;
            this.m_jobsView.GroupEnabled = true;
            this.m_jobsView.KeyFieldName = "";
            this.m_jobsView.Name = "m_jobsView";
            this.m_jobsView.OptionsDetail.ShowDetailTabs = false;
            this.m_jobsView.OptionsFilter.AllowFilterEditor = false;
            this.m_jobsView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_jobsView.OptionsSelection.MultiSelect = true;
            this.m_jobsView.RetrievingMessage = "Retrieving Information...";
            this.m_jobsView.SearchMode = false;
            this.m_jobsView.ShowRetrievingMessage = false;
            this.m_jobsView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.m_timeColumn, DevExpress.Data.ColumnSortOrder.Descending)});
            resources.ApplyResources(this.m_jobsView, "m_jobsView");
            this.m_jobsView.FocusedRowLoaded += new DevExpress.XtraGrid.Views.Base.RowEventHandler(this.OnFocusedRowLoaded);
            // 
            // m_timeColumn
            // 
            this.m_timeColumn.AppearanceCell.Options.UseTextOptions = true;
            this.m_timeColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.m_timeColumn, "m_timeColumn");
            this.m_timeColumn.ColumnEdit = this.m_timeEdit;
            this.m_timeColumn.FieldName = "CreatedDateTime";
            this.m_timeColumn.Name = "m_timeColumn";
            this.m_timeColumn.OptionsColumn.AllowEdit = false;
            this.m_timeColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.m_timeColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_timeColumn.OptionsColumn.ReadOnly = true;
            this.m_timeColumn.OptionsFilter.AllowFilter = false;
            // 
            // m_timeEdit
            // 
            resources.ApplyResources(this.m_timeEdit, "m_timeEdit");
            this.m_timeEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_timeEdit.DisplayFormat.FormatString = "g";
            this.m_timeEdit.EditFormat.FormatString = "g";
            this.m_timeEdit.Name = "m_timeEdit";
            this.m_timeEdit.ReadOnly = true;
            // 
            // m_clientColumn
            // 
            this.m_clientColumn.AppearanceCell.Options.UseTextOptions = true;
            this.m_clientColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.m_clientColumn, "m_clientColumn");
            this.m_clientColumn.FieldName = "Client";
            this.m_clientColumn.Name = "m_clientColumn";
            this.m_clientColumn.OptionsColumn.AllowEdit = false;
            this.m_clientColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_clientColumn.OptionsColumn.ReadOnly = true;
            // 
            // m_timeUtcColumn
            // 
            this.m_timeUtcColumn.AppearanceCell.Options.UseTextOptions = true;
            this.m_timeUtcColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.m_timeUtcColumn, "m_timeUtcColumn");
            this.m_timeUtcColumn.ColumnEdit = this.repositoryItemTimeEdit1;
            this.m_timeUtcColumn.FieldName = "CreatedUTC";
            this.m_timeUtcColumn.Name = "m_timeUtcColumn";
            this.m_timeUtcColumn.OptionsColumn.AllowEdit = false;
            this.m_timeUtcColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.m_timeUtcColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_timeUtcColumn.OptionsColumn.ReadOnly = true;
            this.m_timeUtcColumn.OptionsFilter.AllowFilter = false;
            // 
            // repositoryItemTimeEdit1
            // 
            resources.ApplyResources(this.repositoryItemTimeEdit1, "repositoryItemTimeEdit1");
            this.repositoryItemTimeEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemTimeEdit1.DisplayFormat.FormatString = "g";
            this.repositoryItemTimeEdit1.EditFormat.FormatString = "g";
            this.repositoryItemTimeEdit1.Name = "repositoryItemTimeEdit1";
            // 
            // m_printerColumn
            // 
            resources.ApplyResources(this.m_printerColumn, "m_printerColumn");
            this.m_printerColumn.FieldName = "PrinterId.PrinterDescription";
            this.m_printerColumn.Name = "m_printerColumn";
            this.m_printerColumn.OptionsColumn.AllowEdit = false;
            this.m_printerColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_printerColumn.OptionsColumn.ReadOnly = true;
            this.m_printerColumn.UnboundExpression = "[PrinterId].[PrinterDescription]";
            this.m_printerColumn.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // m_documentColumn
            // 
            resources.ApplyResources(this.m_documentColumn, "m_documentColumn");
            this.m_documentColumn.FieldName = "Document";
            this.m_documentColumn.Name = "m_documentColumn";
            this.m_documentColumn.OptionsColumn.AllowEdit = false;
            this.m_documentColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_documentColumn.OptionsColumn.ReadOnly = true;
            // 
            // m_userColumn
            // 
            resources.ApplyResources(this.m_userColumn, "m_userColumn");
            this.m_userColumn.FieldName = "UserId.Name";
            this.m_userColumn.Name = "m_userColumn";
            this.m_userColumn.OptionsColumn.AllowEdit = false;
            this.m_userColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_userColumn.OptionsColumn.ReadOnly = true;
            this.m_userColumn.UnboundExpression = "[UserId].[Name]";
            this.m_userColumn.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // m_sizeColumn
            // 
            resources.ApplyResources(this.m_sizeColumn, "m_sizeColumn");
            this.m_sizeColumn.ColumnEdit = this.repositoryItemSpinEdit1;
            this.m_sizeColumn.FieldName = "Size";
            this.m_sizeColumn.Name = "m_sizeColumn";
            this.m_sizeColumn.OptionsColumn.AllowEdit = false;
            this.m_sizeColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_sizeColumn.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemSpinEdit1
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit1, "repositoryItemSpinEdit1");
            this.repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit1.IsFloatValue = false;
            this.repositoryItemSpinEdit1.Mask.EditMask = resources.GetString("repositoryItemSpinEdit1.Mask.EditMask");
            this.repositoryItemSpinEdit1.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
            // 
            // m_totalPagesColumn
            // 
            resources.ApplyResources(this.m_totalPagesColumn, "m_totalPagesColumn");
            this.m_totalPagesColumn.ColumnEdit = this.repositoryItemSpinEdit2;
            this.m_totalPagesColumn.FieldName = "TotalPages";
            this.m_totalPagesColumn.Name = "m_totalPagesColumn";
            this.m_totalPagesColumn.OptionsColumn.AllowEdit = false;
            this.m_totalPagesColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_totalPagesColumn.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemSpinEdit2
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit2, "repositoryItemSpinEdit2");
            this.repositoryItemSpinEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit2.IsFloatValue = false;
            this.repositoryItemSpinEdit2.Mask.EditMask = resources.GetString("repositoryItemSpinEdit2.Mask.EditMask");
            this.repositoryItemSpinEdit2.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.repositoryItemSpinEdit2.Name = "repositoryItemSpinEdit2";
            // 
            // m_printedPagesColumn
            // 
            resources.ApplyResources(this.m_printedPagesColumn, "m_printedPagesColumn");
            this.m_printedPagesColumn.ColumnEdit = this.repositoryItemSpinEdit3;
            this.m_printedPagesColumn.FieldName = "PrintedPages";
            this.m_printedPagesColumn.Name = "m_printedPagesColumn";
            this.m_printedPagesColumn.OptionsColumn.AllowEdit = false;
            this.m_printedPagesColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_printedPagesColumn.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemSpinEdit3
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit3, "repositoryItemSpinEdit3");
            this.repositoryItemSpinEdit3.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit3.IsFloatValue = false;
            this.repositoryItemSpinEdit3.Mask.EditMask = resources.GetString("repositoryItemSpinEdit3.Mask.EditMask");
            this.repositoryItemSpinEdit3.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.repositoryItemSpinEdit3.Name = "repositoryItemSpinEdit3";
            // 
            // m_currentStatusColumn
            // 
            resources.ApplyResources(this.m_currentStatusColumn, "m_currentStatusColumn");
            this.m_currentStatusColumn.ColumnEdit = this.m_jobStatusImageCombo;
            this.m_currentStatusColumn.FieldName = "CurrentStateId";
            this.m_currentStatusColumn.Name = "m_currentStatusColumn";
            this.m_currentStatusColumn.OptionsColumn.AllowEdit = false;
            this.m_currentStatusColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_currentStatusColumn.OptionsColumn.ReadOnly = true;
            // 
            // m_jobStatusImageCombo
            // 
            resources.ApplyResources(this.m_jobStatusImageCombo, "m_jobStatusImageCombo");
            this.m_jobStatusImageCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_jobStatusImageCombo.Buttons"))))});
            this.m_jobStatusImageCombo.LargeImages = this.m_statusIcons;
            this.m_jobStatusImageCombo.Name = "m_jobStatusImageCombo";
            this.m_jobStatusImageCombo.SmallImages = this.m_statusIcons;
            // 
            // m_statusIcons
            // 
            this.m_statusIcons.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_statusIcons.ImageStream")));
            // 
            // m_computerColumn
            // 
            resources.ApplyResources(this.m_computerColumn, "m_computerColumn");
            this.m_computerColumn.FieldName = "ServerID.ServerDescription";
            this.m_computerColumn.Name = "m_computerColumn";
            this.m_computerColumn.OptionsColumn.AllowEdit = false;
            this.m_computerColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_computerColumn.OptionsColumn.ReadOnly = true;
            this.m_computerColumn.UnboundExpression = "[ServerID].[ServerDescription]";
            this.m_computerColumn.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // m_errorsColumn
            // 
            resources.ApplyResources(this.m_errorsColumn, "m_errorsColumn");
            this.m_errorsColumn.ColumnEdit = this.repositoryItemSpinEdit4;
            this.m_errorsColumn.FieldName = "NumberOfErrors";
            this.m_errorsColumn.Name = "m_errorsColumn";
            this.m_errorsColumn.OptionsColumn.AllowEdit = false;
            this.m_errorsColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_errorsColumn.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemSpinEdit4
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit4, "repositoryItemSpinEdit4");
            this.repositoryItemSpinEdit4.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit4.IsFloatValue = false;
            this.repositoryItemSpinEdit4.Mask.EditMask = resources.GetString("repositoryItemSpinEdit4.Mask.EditMask");
            this.repositoryItemSpinEdit4.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.repositoryItemSpinEdit4.Name = "repositoryItemSpinEdit4";
            // 
            // m_numberOfWarnings
            // 
            resources.ApplyResources(this.m_numberOfWarnings, "m_numberOfWarnings");
            this.m_numberOfWarnings.ColumnEdit = this.repositoryItemSpinEdit5;
            this.m_numberOfWarnings.FieldName = "NumberOfWarnings";
            this.m_numberOfWarnings.Name = "m_numberOfWarnings";
            this.m_numberOfWarnings.OptionsColumn.AllowEdit = false;
            this.m_numberOfWarnings.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_numberOfWarnings.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemSpinEdit5
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit5, "repositoryItemSpinEdit5");
            this.repositoryItemSpinEdit5.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit5.IsFloatValue = false;
            this.repositoryItemSpinEdit5.Mask.EditMask = resources.GetString("repositoryItemSpinEdit5.Mask.EditMask");
            this.repositoryItemSpinEdit5.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.repositoryItemSpinEdit5.Name = "repositoryItemSpinEdit5";
            // 
            // m_serverIdColumn
            // 
            resources.ApplyResources(this.m_serverIdColumn, "m_serverIdColumn");
            this.m_serverIdColumn.FieldName = "ServerID.ServerID";
            this.m_serverIdColumn.Name = "m_serverIdColumn";
            this.m_serverIdColumn.OptionsColumn.AllowShowHide = false;
            this.m_serverIdColumn.OptionsColumn.ShowInCustomizationForm = false;
            this.m_serverIdColumn.OptionsColumn.ShowInExpressionEditor = false;
            this.m_serverIdColumn.UnboundExpression = "[ServerID].[ServerID]";
            this.m_serverIdColumn.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            // 
            // m_printerIdColumn
            // 
            resources.ApplyResources(this.m_printerIdColumn, "m_printerIdColumn");
            this.m_printerIdColumn.FieldName = "PrinterId.PrinterID";
            this.m_printerIdColumn.Name = "m_printerIdColumn";
            this.m_printerIdColumn.OptionsColumn.AllowShowHide = false;
            this.m_printerIdColumn.OptionsColumn.ShowInCustomizationForm = false;
            this.m_printerIdColumn.OptionsColumn.ShowInExpressionEditor = false;
            this.m_printerIdColumn.UnboundExpression = "[PrinterId].[PrinterID]";
            this.m_printerIdColumn.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            // 
            // m_topLayout
            // 
            this.m_topLayout.AllowCustomizationMenu = false;
            resources.ApplyResources(this.m_topLayout, "m_topLayout");
            this.m_topLayout.Controls.Add(this.m_timeTo);
            this.m_topLayout.Controls.Add(this.m_timeFrom);
            this.m_topLayout.Controls.Add(this.m_dateTo);
            this.m_topLayout.Controls.Add(this.m_dateFrom);
            this.m_topLayout.Controls.Add(this.m_timeSpan);
            this.m_topLayout.Controls.Add(this.simpleButton1);
            this.m_topLayout.Controls.Add(this.m_filter);
            this.m_topLayout.Controls.Add(this.m_view);
            this.m_topLayout.LookAndFeel.SkinName = "Blue";
            this.m_topLayout.Name = "m_topLayout";
            this.m_topLayout.OptionsView.UseDefaultDragAndDropRendering = false;
            this.m_topLayout.Root = this.layoutControlGroup1;
            // 
            // m_timeTo
            // 
            resources.ApplyResources(this.m_timeTo, "m_timeTo");
            this.m_timeTo.MinimumSize = new System.Drawing.Size(153, 20);
            this.m_timeTo.Name = "m_timeTo";
            this.m_timeTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_timeTo.StyleController = this.m_topLayout;
            // 
            // m_timeFrom
            // 
            resources.ApplyResources(this.m_timeFrom, "m_timeFrom");
            this.m_timeFrom.MinimumSize = new System.Drawing.Size(153, 20);
            this.m_timeFrom.Name = "m_timeFrom";
            this.m_timeFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_timeFrom.StyleController = this.m_topLayout;
            // 
            // m_dateTo
            // 
            this.m_dateTo.EditValue = null;
            resources.ApplyResources(this.m_dateTo, "m_dateTo");
            this.m_dateTo.MinimumSize = new System.Drawing.Size(153, 20);
            this.m_dateTo.Name = "m_dateTo";
            this.m_dateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_dateTo.Properties.Buttons"))))});
            this.m_dateTo.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.False;
            this.m_dateTo.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_dateTo.StyleController = this.m_topLayout;
            // 
            // m_dateFrom
            // 
            this.m_dateFrom.EditValue = null;
            resources.ApplyResources(this.m_dateFrom, "m_dateFrom");
            this.m_dateFrom.MinimumSize = new System.Drawing.Size(153, 20);
            this.m_dateFrom.Name = "m_dateFrom";
            this.m_dateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_dateFrom.Properties.Buttons"))))});
            this.m_dateFrom.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.False;
            this.m_dateFrom.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_dateFrom.StyleController = this.m_topLayout;
            // 
            // m_timeSpan
            // 
            resources.ApplyResources(this.m_timeSpan, "m_timeSpan");
            this.m_timeSpan.MinimumSize = new System.Drawing.Size(153, 20);
            this.m_timeSpan.Name = "m_timeSpan";
            this.m_timeSpan.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_timeSpan.Properties.Buttons"))))});
            this.m_timeSpan.Properties.Items.AddRange(new object[] {
            resources.GetString("m_timeSpan.Properties.Items"),
            resources.GetString("m_timeSpan.Properties.Items1"),
            resources.GetString("m_timeSpan.Properties.Items2"),
            resources.GetString("m_timeSpan.Properties.Items3"),
            resources.GetString("m_timeSpan.Properties.Items4")});
            this.m_timeSpan.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.m_timeSpan.StyleController = this.m_topLayout;
            // 
            // simpleButton1
            // 
            resources.ApplyResources(this.simpleButton1, "simpleButton1");
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.StyleController = this.m_topLayout;
            resources.ApplyResources(toolTipTitleItem1, "toolTipTitleItem1");
            resources.ApplyResources(toolTipItem1, "toolTipItem1");
            toolTipItem1.LeftIndent = 6;
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.simpleButton1.SuperTip = superToolTip1;
            this.simpleButton1.Click += new System.EventHandler(this.OnApplyFilterButtonClick);
            // 
            // m_filter
            // 
            this.m_filter.Cursor = System.Windows.Forms.Cursors.Arrow;
            resources.ApplyResources(this.m_filter, "m_filter");
            this.m_filter.Name = "m_filter";
            this.m_filter.SourceControl = this.m_grid;
            // 
            // m_view
            // 
            resources.ApplyResources(this.m_view, "m_view");
            this.m_view.MinimumSize = new System.Drawing.Size(153, 20);
            this.m_view.Name = "m_view";
            this.m_view.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_view.Properties.Buttons"))))});
            this.m_view.Properties.Items.AddRange(new object[] {
            resources.GetString("m_view.Properties.Items"),
            resources.GetString("m_view.Properties.Items1"),
            resources.GetString("m_view.Properties.Items2"),
            resources.GetString("m_view.Properties.Items3")});
            this.m_view.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.m_view.StyleController = this.m_topLayout;
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.m_filterLayoutGroup});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(1027, 227);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // m_filterLayoutGroup
            // 
            resources.ApplyResources(this.m_filterLayoutGroup, "m_filterLayoutGroup");
            this.m_filterLayoutGroup.ExpandButtonVisible = true;
            this.m_filterLayoutGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2,
            this.m_timeSpanLayout,
            this.emptySpaceItem3,
            this.m_dateFromLayout,
            this.emptySpaceItem2,
            this.emptySpace,
            this.m_timeToLayout,
            this.m_filterLayout,
            this.emptySpaceItem4,
            this.layoutControlItem5,
            this.emptySpaceItem5,
            this.m_dateToLayout,
            this.m_timeFromLayout});
            this.m_filterLayoutGroup.Location = new System.Drawing.Point(0, 0);
            this.m_filterLayoutGroup.Name = "m_filterLayoutGroup";
            this.m_filterLayoutGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(6, 6, 6, 6);
            this.m_filterLayoutGroup.Size = new System.Drawing.Size(1025, 225);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.simpleButton1;
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.Location = new System.Drawing.Point(893, 0);
            this.layoutControlItem2.MaxSize = new System.Drawing.Size(114, 33);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(114, 33);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(114, 33);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextToControlDistance = 0;
            this.layoutControlItem2.TextVisible = false;
            // 
            // m_timeSpanLayout
            // 
            this.m_timeSpanLayout.Control = this.m_timeSpan;
            resources.ApplyResources(this.m_timeSpanLayout, "m_timeSpanLayout");
            this.m_timeSpanLayout.Location = new System.Drawing.Point(0, 30);
            this.m_timeSpanLayout.MaxSize = new System.Drawing.Size(218, 24);
            this.m_timeSpanLayout.MinSize = new System.Drawing.Size(218, 24);
            this.m_timeSpanLayout.Name = "m_timeSpanLayout";
            this.m_timeSpanLayout.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 3, 0, 5);
            this.m_timeSpanLayout.Size = new System.Drawing.Size(218, 24);
            this.m_timeSpanLayout.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.m_timeSpanLayout.TextSize = new System.Drawing.Size(53, 13);
            // 
            // emptySpaceItem3
            // 
            resources.ApplyResources(this.emptySpaceItem3, "emptySpaceItem3");
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(893, 33);
            this.emptySpaceItem3.MinSize = new System.Drawing.Size(110, 30);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(114, 69);
            this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // m_dateFromLayout
            // 
            this.m_dateFromLayout.Control = this.m_dateFrom;
            resources.ApplyResources(this.m_dateFromLayout, "m_dateFromLayout");
            this.m_dateFromLayout.Location = new System.Drawing.Point(0, 54);
            this.m_dateFromLayout.MaxSize = new System.Drawing.Size(218, 24);
            this.m_dateFromLayout.MinSize = new System.Drawing.Size(218, 24);
            this.m_dateFromLayout.Name = "m_dateFromLayout";
            this.m_dateFromLayout.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 3, 0, 5);
            this.m_dateFromLayout.Size = new System.Drawing.Size(218, 24);
            this.m_dateFromLayout.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.m_dateFromLayout.TextSize = new System.Drawing.Size(53, 13);
            // 
            // emptySpaceItem2
            // 
            resources.ApplyResources(this.emptySpaceItem2, "emptySpaceItem2");
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(374, 0);
            this.emptySpaceItem2.MinSize = new System.Drawing.Size(110, 30);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(231, 102);
            this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpace
            // 
            resources.ApplyResources(this.emptySpace, "emptySpace");
            this.emptySpace.AllowHotTrack = false;
            this.emptySpace.Location = new System.Drawing.Point(605, 0);
            this.emptySpace.Name = "emptySpace";
            this.emptySpace.Size = new System.Drawing.Size(288, 102);
            this.emptySpace.TextSize = new System.Drawing.Size(0, 0);
            // 
            // m_timeToLayout
            // 
            this.m_timeToLayout.Control = this.m_timeTo;
            resources.ApplyResources(this.m_timeToLayout, "m_timeToLayout");
            this.m_timeToLayout.Location = new System.Drawing.Point(218, 78);
            this.m_timeToLayout.MaxSize = new System.Drawing.Size(156, 24);
            this.m_timeToLayout.MinSize = new System.Drawing.Size(156, 24);
            this.m_timeToLayout.Name = "m_timeToLayout";
            this.m_timeToLayout.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 3, 0, 5);
            this.m_timeToLayout.Size = new System.Drawing.Size(156, 24);
            this.m_timeToLayout.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.m_timeToLayout.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.m_timeToLayout.TextSize = new System.Drawing.Size(0, 0);
            this.m_timeToLayout.TextToControlDistance = 0;
            this.m_timeToLayout.TextVisible = false;
            // 
            // m_filterLayout
            // 
            this.m_filterLayout.Control = this.m_filter;
            resources.ApplyResources(this.m_filterLayout, "m_filterLayout");
            this.m_filterLayout.Location = new System.Drawing.Point(0, 102);
            this.m_filterLayout.MinSize = new System.Drawing.Size(153, 34);
            this.m_filterLayout.Name = "m_filterLayout";
            this.m_filterLayout.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 3, 0, 6);
            this.m_filterLayout.Size = new System.Drawing.Size(1007, 85);
            this.m_filterLayout.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.m_filterLayout.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 3, 0, 0);
            this.m_filterLayout.TextSize = new System.Drawing.Size(0, 0);
            this.m_filterLayout.TextToControlDistance = 0;
            this.m_filterLayout.TextVisible = false;
            // 
            // emptySpaceItem4
            // 
            resources.ApplyResources(this.emptySpaceItem4, "emptySpaceItem4");
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(218, 0);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(156, 30);
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.m_view;
            resources.ApplyResources(this.layoutControlItem5, "layoutControlItem5");
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem5.MaxSize = new System.Drawing.Size(218, 30);
            this.layoutControlItem5.MinSize = new System.Drawing.Size(218, 30);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 3, 5, 5);
            this.layoutControlItem5.Size = new System.Drawing.Size(218, 30);
            this.layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem5.TextSize = new System.Drawing.Size(53, 13);
            // 
            // emptySpaceItem5
            // 
            resources.ApplyResources(this.emptySpaceItem5, "emptySpaceItem5");
            this.emptySpaceItem5.AllowHotTrack = false;
            this.emptySpaceItem5.Location = new System.Drawing.Point(218, 30);
            this.emptySpaceItem5.Name = "emptySpaceItem5";
            this.emptySpaceItem5.Size = new System.Drawing.Size(156, 24);
            this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // m_dateToLayout
            // 
            this.m_dateToLayout.Control = this.m_dateTo;
            resources.ApplyResources(this.m_dateToLayout, "m_dateToLayout");
            this.m_dateToLayout.Location = new System.Drawing.Point(0, 78);
            this.m_dateToLayout.MaxSize = new System.Drawing.Size(218, 24);
            this.m_dateToLayout.MinSize = new System.Drawing.Size(218, 24);
            this.m_dateToLayout.Name = "m_dateToLayout";
            this.m_dateToLayout.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 3, 0, 5);
            this.m_dateToLayout.Size = new System.Drawing.Size(218, 24);
            this.m_dateToLayout.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.m_dateToLayout.TextSize = new System.Drawing.Size(53, 13);
            // 
            // m_timeFromLayout
            // 
            this.m_timeFromLayout.Control = this.m_timeFrom;
            resources.ApplyResources(this.m_timeFromLayout, "m_timeFromLayout");
            this.m_timeFromLayout.Location = new System.Drawing.Point(218, 54);
            this.m_timeFromLayout.MaxSize = new System.Drawing.Size(156, 24);
            this.m_timeFromLayout.MinSize = new System.Drawing.Size(156, 24);
            this.m_timeFromLayout.Name = "m_timeFromLayout";
            this.m_timeFromLayout.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 3, 0, 5);
            this.m_timeFromLayout.Size = new System.Drawing.Size(156, 24);
            this.m_timeFromLayout.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.m_timeFromLayout.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.m_timeFromLayout.TextSize = new System.Drawing.Size(0, 0);
            this.m_timeFromLayout.TextToControlDistance = 0;
            this.m_timeFromLayout.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 33);
            this.layoutControlItem3.MaxSize = new System.Drawing.Size(222, 33);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(222, 33);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(222, 33);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextToControlDistance = 0;
            this.layoutControlItem3.TextVisible = false;
            // 
            // barManager
            // 
            this.barManager.AllowCustomization = false;
            this.barManager.AllowMoveBarOnToolbar = false;
            this.barManager.AllowQuickCustomization = false;
            this.barManager.AllowShowToolbarsPopup = false;
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.toolBar});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.m_titleItem,
            this.barStaticItem2,
            this.m_timeSpanItem});
            this.barManager.MaxItemId = 3;
            this.barManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_timeSpanItemEdit});
            this.barManager.ShowFullMenusAfterDelay = false;
            this.barManager.ShowShortcutInScreenTips = false;
            this.barManager.UseAltKeyForMenu = false;
            this.barManager.UseF10KeyForMenu = false;
            // 
            // toolBar
            // 
            this.toolBar.BarName = "Tools";
            this.toolBar.DockCol = 0;
            this.toolBar.DockRow = 0;
            this.toolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.toolBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_titleItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem2),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Width, this.m_timeSpanItem, "", false, true, true, 121)});
            this.toolBar.OptionsBar.AllowQuickCustomization = false;
            this.toolBar.OptionsBar.DisableClose = true;
            this.toolBar.OptionsBar.DisableCustomization = true;
            this.toolBar.OptionsBar.DrawDragBorder = false;
            this.toolBar.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.toolBar, "toolBar");
            // 
            // m_titleItem
            // 
            this.m_titleItem.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            resources.ApplyResources(this.m_titleItem, "m_titleItem");
            this.m_titleItem.Id = 0;
            this.m_titleItem.Name = "m_titleItem";
            this.m_titleItem.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barStaticItem2
            // 
            this.barStaticItem2.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barStaticItem2.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            resources.ApplyResources(this.barStaticItem2, "barStaticItem2");
            this.barStaticItem2.Id = 1;
            this.barStaticItem2.Name = "barStaticItem2";
            this.barStaticItem2.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // m_timeSpanItem
            // 
            this.m_timeSpanItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.m_timeSpanItem, "m_timeSpanItem");
            this.m_timeSpanItem.Edit = this.m_timeSpanItemEdit;
            this.m_timeSpanItem.Id = 2;
            this.m_timeSpanItem.Name = "m_timeSpanItem";
            // 
            // m_timeSpanItemEdit
            // 
            resources.ApplyResources(this.m_timeSpanItemEdit, "m_timeSpanItemEdit");
            this.m_timeSpanItemEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_timeSpanItemEdit.Buttons"))))});
            this.m_timeSpanItemEdit.Items.AddRange(new object[] {
            resources.GetString("m_timeSpanItemEdit.Items"),
            resources.GetString("m_timeSpanItemEdit.Items1"),
            resources.GetString("m_timeSpanItemEdit.Items2"),
            resources.GetString("m_timeSpanItemEdit.Items3")});
            this.m_timeSpanItemEdit.Name = "m_timeSpanItemEdit";
            this.m_timeSpanItemEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // barDockControlTop
            // 
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.barDockControlTop.CausesValidation = false;
            // 
            // barDockControlBottom
            // 
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.barDockControlBottom.CausesValidation = false;
            // 
            // barDockControlLeft
            // 
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.barDockControlLeft.CausesValidation = false;
            // 
            // barDockControlRight
            // 
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.barDockControlRight.CausesValidation = false;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_grid);
            this.Controls.Add(this.m_topLayout);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "PrintJobsMain";
            ((System.ComponentModel.ISupportInitialize)(this.m_eventsView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_severityImageCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_severityIcons)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_textMemoEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_jobsView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_jobStatusImageCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_statusIcons)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_topLayout)).EndInit();
            this.m_topLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_timeTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateTo.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateFrom.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeSpan.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_view.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_filterLayoutGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeSpanLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateFromLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeToLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_filterLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateToLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeFromLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeSpanItemEdit)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

		/// <summary>
		/// Detail view, used as the Level1 template. It is sorted by event time, ascending; its
		/// columns cannot be sorted or grouped.
		/// </summary>
		private SGridView m_eventsView;
		private SGridControl m_grid;
		/// <summary>
		/// Main view, sorted by CreatedDateTime, descending; it is the view the child grid manager
		/// and the focus handlers use.
		/// </summary>
		private SGridView m_jobsView;
		private DevExpress.XtraLayout.LayoutControl m_topLayout;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		private DevExpress.XtraLayout.LayoutControlItem m_timeToLayout;
		/// <summary>
		/// Filter control bound to m_grid; its FilterString is what custom mode uses.
		/// </summary>
		private SFilterControl m_filter;
		private DevExpress.XtraLayout.LayoutControlItem m_filterLayout;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
		private DevExpress.XtraLayout.LayoutControlGroup m_filterLayoutGroup;
		private DevExpress.XtraEditors.TimeEdit m_timeFrom;
		private DevExpress.XtraEditors.ComboBoxEdit m_timeSpan;
        /// <summary>
        /// Four items; the item at index 3 is the custom filter mode.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit m_view;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
		private DevExpress.XtraLayout.LayoutControlItem m_timeSpanLayout;
		private DevExpress.XtraEditors.TimeEdit m_timeTo;
		private SDateEdit m_dateTo;
		private SDateEdit m_dateFrom;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.LayoutControlItem m_dateFromLayout;
        private DevExpress.XtraLayout.LayoutControlItem m_dateToLayout;
        private DevExpress.XtraLayout.LayoutControlItem m_timeFromLayout;
        /// <summary>
        /// One of three spacers that are hidden in custom mode.
        /// </summary>
        private DevExpress.XtraLayout.EmptySpaceItem emptySpace;
        /// <summary>
        /// CreatedDateTime, shown in the "g" (short date and time) format and read-only.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn m_timeColumn;
        /// <summary>
        /// Client field; group index 0 in both computer groupings.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn m_clientColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_timeUtcColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_computerColumn;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_severityImageCombo;
        private DevExpress.Utils.ImageCollection m_severityIcons;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_jobStatusImageCombo;
        private DevExpress.Utils.ImageCollection m_statusIcons;
        /// <summary>
        /// Unbound printer description; group index 1 when grouping by computer and printer.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn m_printerColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_documentColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_userColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_sizeColumn;
        /// <summary>
        /// Integer-only editor limited to Int32.MaxValue; spin edits 1 to 5 serve the size, page,
        /// error and warning columns.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn m_totalPagesColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit2;
        private DevExpress.XtraGrid.Columns.GridColumn m_printedPagesColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit3;
        /// <summary>
        /// CurrentStateId displayed through the job-status image combo.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn m_currentStatusColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_severityColumn;
        /// <summary>
        /// Unbound expression [CategoryStringID].[Localized].
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn m_categoryColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_textColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_eventTimeColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_eventTimeUtcColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_errorsColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_numberOfWarnings;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.Bar toolBar;
        private DevExpress.XtraBars.BarStaticItem m_titleItem;
        private DevExpress.XtraBars.BarStaticItem barStaticItem2;
        /// <summary>
        /// Toolbar dropdown with four items; its index is saved as UpperTimeSpanIndex.
        /// </summary>
        private DevExpress.XtraBars.BarEditItem m_timeSpanItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox m_timeSpanItemEdit;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private SRepositoryItemMemoExEdit m_textMemoEdit;
        /// <summary>
        /// Hidden unbound integer column that the computer tooltip lookup reads.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn m_serverIdColumn;
        /// <summary>
        /// Hidden unbound integer column that the printer tooltip lookup reads.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn m_printerIdColumn;
        private RepositoryItemSpinEdit repositoryItemSpinEdit4;
        private RepositoryItemSpinEdit repositoryItemSpinEdit5;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit m_timeEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;

        #endregion Generated Stuff
    }
}
