/*
 * Shows recorded security events in a grid, letting the user pick a predefined view (all, login
 * overrides, digital signatures, access denied, or a custom filter) plus a time range, and keeps
 * those choices in the current user's registry. The constructor builds the controls, wires them to
 * the shared base-class fields, a populator engine and a CustomFilterManager, then restores saved
 * state. Filter text comes from CreateFilterString, which joins the view clause with the manager's
 * time expression. PostUpdateFilter regroups the grid for the plugin's non-custom filter types.
 * LocalizeControls rebuilds the UI for a new culture while carrying over the times, the filter
 * text and the combobox selections.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Win32;
using Seagull.Security;
using Seagull.BtSystem;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.DevExpressUtil;
using Seagull.DataViewer.DataAccess;
using Seagull.XpoDataAccess;

namespace Seagull.DataViewer.UserActions
{
    internal class Main : BasePluginMainControl
    {
        /// <summary>
        /// Hands out the same SecurityFormatter instance for every format type requested, so the
        /// action column's custom display format always routes through it.
        /// </summary>
        private class SecurityFormatProvider : IFormatProvider
        {
            public object GetFormat(Type formatType)
            {
                return formatter;
            }

            private SecurityFormatter formatter = new SecurityFormatter();
        }

        private class SecurityFormatter : ICustomFormatter
        {
            /// <summary>
            /// Only the "GetActionName" format yields text: the cell value is parsed as an integer,
            /// cast to a SecurityPermission and turned into its display name. Any other format
            /// string gives an empty string.
            /// </summary>
            public string Format(string format, object arg, IFormatProvider formatProvider)
            {
                switch (format)
                {
                    case "GetActionName":
                        int permission = int.Parse(arg.ToString());
                        return Seagull.Security.SecurityManager.SecurityPermissionText((SecurityPermission) permission);
                }

                return string.Empty;
            }
        }

        private const string PromptCodeNone                 = "NONE";
        private const int CancelledUserId                   = -2147483647;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraLayout.LayoutControl m_topLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private SFilterControl m_filter;
        private DevExpress.XtraLayout.LayoutControlItem m_filterLayout;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlGroup m_filterLayoutGroup;
        private DevExpress.XtraEditors.ComboBoxEdit m_timeSpan;
        private DevExpress.XtraEditors.ComboBoxEdit m_view;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem m_timeSpanLayout;
        private DevExpress.XtraEditors.TimeEdit m_timeFrom;
        private SDateEdit m_dateTo;
        private SDateEdit m_dateFrom;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.LayoutControlItem m_dateFromLayout;
        private DevExpress.XtraLayout.LayoutControlItem m_dateToLayout;
        private DevExpress.XtraLayout.LayoutControlItem m_timeFromLayout;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpace;
        private DevExpress.XtraEditors.TimeEdit m_timeTo;
        private DevExpress.XtraLayout.LayoutControlItem m_timeToLayout;
        private SGridControl m_grid;
        private DevExpress.XtraGrid.Columns.GridColumn m_columnTime;
        private DevExpress.XtraGrid.Columns.GridColumn m_columnUTC;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private SGridView m_eventsView;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.Bar toolBar;
        private DevExpress.XtraBars.BarStaticItem m_titleItem;
        private DevExpress.XtraBars.BarStaticItem barStaticItem2;
        private DevExpress.XtraBars.BarEditItem m_timeSpanItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox m_timeSpanItemEdit;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraGrid.Columns.GridColumn m_columnAction;
        private DevExpress.XtraGrid.Columns.GridColumn m_columnUser;
        private DevExpress.XtraGrid.Columns.GridColumn m_columnComputer;
        private DevExpress.XtraGrid.Columns.GridColumn m_columnLoginOverride;
        private DevExpress.XtraGrid.Columns.GridColumn m_columnDigitalSignature;
        private DevExpress.XtraGrid.Columns.GridColumn m_columnApplication;
        private DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEdit m_permissionLookup;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEdit m_applicationLookup;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn m_columnEventTypeID;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn m_columnServerId;
        private DevExpress.XtraGrid.Columns.GridColumn m_columnLoginOverrideId;
        private DevExpress.XtraGrid.Columns.GridColumn m_columnDigitalSignatureId;
        /// <summary>
        /// Lookup table for the permission editor, one row per known permission: the numeric value,
        /// its application text and its permission text. PopulatePermissionStrings refills it.
        /// </summary>
        private DataTable m_permissionStrings;
        /// <summary>
        /// Lookup table for the application column's editor, mapping each application value to its
        /// display text.
        /// </summary>
        private DataTable m_applicationStrings;

        /// <summary>
        /// Cached text of the access-denied event type value, filled on first use by
        /// DeniedEventValue.
        /// </summary>
        private string deniedEventValue = null;

        /// <summary>
        /// Positions of the items in the m_view combobox. CreateFilterString compares SelectedIndex
        /// against them, so they must follow the item order in the resources.
        /// </summary>
        private const int IndexFilterAll                  = 0;
        private const int IndexLoginOverrides          = 1;
        private const int IndexDigitalSignatures      = 2;
        private const int IndexAccessDenied         = 3;
        private const int IndexFilterCustom           = 4;

        /// <summary>
        /// Selected indexes captured by LocalizeComboboxes and reassigned in LocalizeControls after
        /// the layout has been relocalized.
        /// </summary>
        private int m_timeSpanIndex                   = 0;
        private int m_viewIndex;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; everything else goes through the base
            // class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            this.m_topLayout = new DevExpress.XtraLayout.LayoutControl();
            this.m_timeTo = new DevExpress.XtraEditors.TimeEdit();
            this.m_timeFrom = new DevExpress.XtraEditors.TimeEdit();
            this.m_dateTo = new Seagull.BtSystem.DevExpressUtil.SDateEdit();
            this.m_dateFrom = new Seagull.BtSystem.DevExpressUtil.SDateEdit();
            this.m_timeSpan = new DevExpress.XtraEditors.ComboBoxEdit();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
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
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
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
            this.m_filter = new SFilterControl();
            this.m_grid = new SGridControl();
            this.m_eventsView = new SGridView();
            this.m_columnTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_columnUTC = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_columnEventTypeID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_columnUser = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_columnLoginOverride = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_columnDigitalSignature = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_columnComputer = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_columnApplication = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_applicationLookup = new DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEdit();
            this.gridView5 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_columnAction = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_columnServerId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_columnLoginOverrideId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_columnDigitalSignatureId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_permissionLookup = new DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEdit();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_view = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.m_topLayout)).BeginInit();
            this.m_topLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateTo.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateFrom.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeSpan.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_eventsView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_applicationLookup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_permissionLookup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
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
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateToLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeFromLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeSpanItemEdit)).BeginInit();
            this.SuspendLayout();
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
            resources.ApplyResources(toolTipTitleItem1, "toolTipTitleItem1");
            resources.ApplyResources(toolTipItem1, "toolTipItem1");
            toolTipItem1.LeftIndent = 6;
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.simpleButton1.SuperTip = superToolTip1;
            this.simpleButton1.StyleController = this.m_topLayout;
            this.simpleButton1.Click += new System.EventHandler(this.OnApplyFilterButtonClick);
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
            this.layoutControlItem2.MaxSize = new System.Drawing.Size(114, 30);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(114, 30);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 6);
            this.layoutControlItem2.Size = new System.Drawing.Size(114, 30);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextToControlDistance = 0;
            this.layoutControlItem2.TextVisible = false;
            // 
            // m_timeSpanLayout
            // 
            this.m_timeSpanLayout.Control = this.m_timeSpan;
            resources.ApplyResources(this.m_timeSpanLayout, "m_timeSpanLayout");
            this.m_timeSpanLayout.Location = new System.Drawing.Point(0, 31);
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
            this.emptySpaceItem3.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem3, "emptySpaceItem3");
            this.emptySpaceItem3.Location = new System.Drawing.Point(893, 30);
            this.emptySpaceItem3.MinSize = new System.Drawing.Size(110, 30);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(114, 73);
            this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // m_dateFromLayout
            // 
            this.m_dateFromLayout.Control = this.m_dateFrom;
            resources.ApplyResources(this.m_dateFromLayout, "m_dateFromLayout");
            this.m_dateFromLayout.Location = new System.Drawing.Point(0, 55);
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
            this.emptySpaceItem2.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem2, "emptySpaceItem2");
            this.emptySpaceItem2.Location = new System.Drawing.Point(374, 0);
            this.emptySpaceItem2.MinSize = new System.Drawing.Size(110, 30);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(231, 103);
            this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpace
            // 
            this.emptySpace.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpace, "emptySpace");
            this.emptySpace.Location = new System.Drawing.Point(605, 0);
            this.emptySpace.Name = "emptySpace";
            this.emptySpace.Size = new System.Drawing.Size(288, 103);
            this.emptySpace.TextSize = new System.Drawing.Size(0, 0);
            // 
            // m_timeToLayout
            // 
            this.m_timeToLayout.Control = this.m_timeTo;
            resources.ApplyResources(this.m_timeToLayout, "m_timeToLayout");
            this.m_timeToLayout.Location = new System.Drawing.Point(218, 79);
            this.m_timeToLayout.MaxSize = new System.Drawing.Size(156, 24);
            this.m_timeToLayout.MinSize = new System.Drawing.Size(156, 24);
            this.m_timeToLayout.Name = "m_timeToLayout";
            this.m_timeToLayout.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 3, 0, 5);
            this.m_timeToLayout.Size = new System.Drawing.Size(156, 24);
            this.m_timeToLayout.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.m_timeToLayout.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.m_timeToLayout.TextSize = new System.Drawing.Size(0, 0);
            this.m_timeToLayout.TextToControlDistance = 0;
            this.m_timeToLayout.TextVisible = false;
            // 
            // m_filterLayout
            // 
            this.m_filterLayout.Control = this.m_filter;
            resources.ApplyResources(this.m_filterLayout, "m_filterLayout");
            this.m_filterLayout.Location = new System.Drawing.Point(0, 103);
            this.m_filterLayout.MinSize = new System.Drawing.Size(153, 34);
            this.m_filterLayout.Name = "m_filterLayout";
            this.m_filterLayout.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 3, 0, 6);
            this.m_filterLayout.Size = new System.Drawing.Size(1007, 84);
            this.m_filterLayout.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.m_filterLayout.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 3, 0, 0);
            this.m_filterLayout.TextSize = new System.Drawing.Size(0, 0);
            this.m_filterLayout.TextToControlDistance = 0;
            this.m_filterLayout.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.m_view;
            resources.ApplyResources(this.layoutControlItem5, "layoutControlItem5");
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem5.MaxSize = new System.Drawing.Size(218, 31);
            this.layoutControlItem5.MinSize = new System.Drawing.Size(218, 31);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 3, 5, 5);
            this.layoutControlItem5.Size = new System.Drawing.Size(218, 31);
            this.layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem5.TextSize = new System.Drawing.Size(53, 13);
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem4, "emptySpaceItem4");
            this.emptySpaceItem4.Location = new System.Drawing.Point(218, 0);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(156, 31);
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem5
            // 
            this.emptySpaceItem5.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem5, "emptySpaceItem5");
            this.emptySpaceItem5.Location = new System.Drawing.Point(218, 31);
            this.emptySpaceItem5.Name = "emptySpaceItem5";
            this.emptySpaceItem5.Size = new System.Drawing.Size(156, 24);
            this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // m_dateToLayout
            // 
            this.m_dateToLayout.Control = this.m_dateTo;
            resources.ApplyResources(this.m_dateToLayout, "m_dateToLayout");
            this.m_dateToLayout.Location = new System.Drawing.Point(0, 79);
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
            this.m_timeFromLayout.Location = new System.Drawing.Point(218, 55);
            this.m_timeFromLayout.MaxSize = new System.Drawing.Size(156, 24);
            this.m_timeFromLayout.MinSize = new System.Drawing.Size(156, 24);
            this.m_timeFromLayout.Name = "m_timeFromLayout";
            this.m_timeFromLayout.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 3, 0, 5);
            this.m_timeFromLayout.Size = new System.Drawing.Size(156, 24);
            this.m_timeFromLayout.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.m_timeFromLayout.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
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
            // m_filter
            // 
            this.m_filter.Cursor = System.Windows.Forms.Cursors.Arrow;
            resources.ApplyResources(this.m_filter, "m_filter");
            this.m_filter.Name = "m_filter";
            this.m_filter.SourceControl = this.m_grid;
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
            this.m_grid.LookAndFeel.SkinName = "Blue";
            this.m_grid.MainView = this.m_eventsView;
            this.m_grid.Name = "m_grid";
            this.m_grid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_permissionLookup,
            this.m_applicationLookup});
            this.m_grid.UseEmbeddedNavigator = true;
            this.m_grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_eventsView});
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
            this.m_eventsView.BestFitMaxRowCount = 0;
            this.m_eventsView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.m_eventsView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_columnTime,
            this.m_columnUTC,
            this.m_columnEventTypeID,
            this.m_columnUser,
            this.m_columnLoginOverride,
            this.m_columnDigitalSignature,
            this.m_columnComputer,
            this.m_columnApplication,
            this.m_columnAction,
            this.m_columnServerId,
            this.m_columnLoginOverrideId,
            this.m_columnDigitalSignatureId});
            this.m_eventsView.EmptyMessage = "There is no data available for this view.";
            this.m_eventsView.GridControl = this.m_grid;
            this.m_eventsView.GroupEnabled = true;
            this.m_eventsView.KeyFieldName = "";
            this.m_eventsView.Name = "m_eventsView";
            this.m_eventsView.OptionsFilter.AllowFilterEditor = false;
            this.m_eventsView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_eventsView.OptionsSelection.MultiSelect = true;
            this.m_eventsView.RetrievingMessage = "Retrieving Information...";
            this.m_eventsView.SearchMode = false;
            this.m_eventsView.ShowRetrievingMessage = false;
            this.m_eventsView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.m_columnTime, DevExpress.Data.ColumnSortOrder.Descending)});
            this.m_eventsView.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.OnCustomColumnDisplayText);
            // 
            // m_columnTime
            // 
            this.m_columnTime.AppearanceCell.Options.UseTextOptions = true;
            this.m_columnTime.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.m_columnTime, "m_columnTime");
            this.m_columnTime.FieldName = "EventDateTime";
            this.m_columnTime.Name = "m_columnTime";
            this.m_columnTime.OptionsColumn.AllowEdit = false;
            this.m_columnTime.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.m_columnTime.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_columnTime.OptionsColumn.ReadOnly = true;
            // 
            // m_columnUTC
            // 
            this.m_columnUTC.AppearanceCell.Options.UseTextOptions = true;
            this.m_columnUTC.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.m_columnUTC, "m_columnUTC");
            this.m_columnUTC.FieldName = "UTC";
            this.m_columnUTC.Name = "m_columnUTC";
            this.m_columnUTC.OptionsColumn.AllowEdit = false;
            this.m_columnUTC.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.m_columnUTC.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_columnUTC.OptionsColumn.ReadOnly = true;
            this.m_columnUTC.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            // 
            // m_columnEventTypeID
            // 
            resources.ApplyResources(this.m_columnEventTypeID, "m_columnEventTypeID");
            this.m_columnEventTypeID.DisplayFormat.FormatString = "GetAllowed";
            this.m_columnEventTypeID.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.m_columnEventTypeID.FieldName = "EventTypeID.EventTypeDescription";
            this.m_columnEventTypeID.Name = "m_columnEventTypeID";
            this.m_columnEventTypeID.OptionsColumn.AllowEdit = false;
            this.m_columnEventTypeID.OptionsColumn.ReadOnly = true;
            this.m_columnEventTypeID.OptionsFilter.AllowAutoFilter = false;
            this.m_columnEventTypeID.OptionsFilter.AllowFilter = false;
            this.m_columnEventTypeID.UnboundExpression = "[EventTypeID].[EventTypeDescription]";
            this.m_columnEventTypeID.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // m_columnUser
            // 
            resources.ApplyResources(this.m_columnUser, "m_columnUser");
            this.m_columnUser.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.m_columnUser.FieldName = "UserID.Name";
            this.m_columnUser.Name = "m_columnUser";
            this.m_columnUser.OptionsColumn.AllowEdit = false;
            this.m_columnUser.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.m_columnUser.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_columnUser.OptionsColumn.ReadOnly = true;
            this.m_columnUser.UnboundExpression = "[UserID.Name]";
            this.m_columnUser.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // m_columnLoginOverride
            // 
            this.m_columnLoginOverride.AppearanceCell.Options.UseTextOptions = true;
            this.m_columnLoginOverride.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.m_columnLoginOverride, "m_columnLoginOverride");
            this.m_columnLoginOverride.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.m_columnLoginOverride.FieldName = "LoginOverrideID.Name";
            this.m_columnLoginOverride.Name = "m_columnLoginOverride";
            this.m_columnLoginOverride.OptionsColumn.AllowEdit = false;
            this.m_columnLoginOverride.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.m_columnLoginOverride.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_columnLoginOverride.OptionsColumn.ReadOnly = true;
            this.m_columnLoginOverride.UnboundExpression = "[LoginOverrideID.Name]";
            this.m_columnLoginOverride.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // m_columnDigitalSignature
            // 
            resources.ApplyResources(this.m_columnDigitalSignature, "m_columnDigitalSignature");
            this.m_columnDigitalSignature.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.m_columnDigitalSignature.FieldName = "DigitalSignatureID.Name";
            this.m_columnDigitalSignature.Name = "m_columnDigitalSignature";
            this.m_columnDigitalSignature.OptionsColumn.AllowEdit = false;
            this.m_columnDigitalSignature.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.m_columnDigitalSignature.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_columnDigitalSignature.OptionsColumn.ReadOnly = true;
            this.m_columnDigitalSignature.UnboundExpression = "[DigitalSignatureID.Name]";
            this.m_columnDigitalSignature.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // m_columnComputer
            // 
            resources.ApplyResources(this.m_columnComputer, "m_columnComputer");
            this.m_columnComputer.FieldName = "ServerID.ServerDescription";
            this.m_columnComputer.Name = "m_columnComputer";
            this.m_columnComputer.OptionsColumn.AllowEdit = false;
            this.m_columnComputer.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.m_columnComputer.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_columnComputer.OptionsColumn.ReadOnly = true;
            this.m_columnComputer.UnboundExpression = "[ServerID].[ServerDescription]";
            this.m_columnComputer.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // m_columnApplication
            // 
            this.m_columnApplication.AppearanceCell.Options.UseTextOptions = true;
            this.m_columnApplication.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.m_columnApplication, "m_columnApplication");
            this.m_columnApplication.ColumnEdit = this.m_applicationLookup;
            this.m_columnApplication.FieldName = "Application";
            this.m_columnApplication.Name = "m_columnApplication";
            this.m_columnApplication.OptionsColumn.AllowEdit = false;
            this.m_columnApplication.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.m_columnApplication.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_columnApplication.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.m_columnApplication.OptionsColumn.ReadOnly = true;
            // 
            // m_applicationLookup
            // 
            resources.ApplyResources(this.m_applicationLookup, "m_applicationLookup");
            this.m_applicationLookup.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_applicationLookup.Buttons"))))});
            this.m_applicationLookup.DisplayMember = "ApplicationString";
            this.m_applicationLookup.Name = "m_applicationLookup";
            this.m_applicationLookup.ValueMember = "Application";
            this.m_applicationLookup.View = this.gridView5;
            // 
            // gridView5
            // 
            this.gridView5.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1});
            this.gridView5.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView5.Name = "gridView5";
            this.gridView5.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView5.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn1
            // 
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.FieldName = "ApplicationString";
            this.gridColumn1.Name = "gridColumn1";
            // 
            // m_columnAction
            // 
            this.m_columnAction.AppearanceCell.Options.UseTextOptions = true;
            this.m_columnAction.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.m_columnAction, "m_columnAction");
            this.m_columnAction.DisplayFormat.FormatString = "GetActionName";
            this.m_columnAction.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.m_columnAction.FieldName = "Permission";
            this.m_columnAction.Name = "m_columnAction";
            this.m_columnAction.OptionsColumn.AllowEdit = false;
            this.m_columnAction.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.m_columnAction.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_columnAction.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.m_columnAction.OptionsColumn.ReadOnly = true;
            this.m_columnAction.OptionsFilter.AllowAutoFilter = false;
            this.m_columnAction.OptionsFilter.AllowFilter = false;
            this.m_columnAction.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            // 
            // m_columnServerId
            // 
            resources.ApplyResources(this.m_columnServerId, "m_columnServerId");
            this.m_columnServerId.FieldName = "ServerID.ServerID";
            this.m_columnServerId.Name = "m_columnServerId";
            this.m_columnServerId.OptionsColumn.ShowInCustomizationForm = false;
            this.m_columnServerId.OptionsColumn.ShowInExpressionEditor = false;
            this.m_columnServerId.UnboundExpression = "[ServerID].[ServerID]";
            this.m_columnServerId.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            // 
            // m_columnLoginOverrideId
            // 
            resources.ApplyResources(this.m_columnLoginOverrideId, "m_columnLoginOverrideId");
            this.m_columnLoginOverrideId.FieldName = "LoginOverrideID.UserID";
            this.m_columnLoginOverrideId.Name = "m_columnLoginOverrideId";
            this.m_columnLoginOverrideId.OptionsColumn.AllowShowHide = false;
            this.m_columnLoginOverrideId.OptionsColumn.ShowInCustomizationForm = false;
            this.m_columnLoginOverrideId.OptionsColumn.ShowInExpressionEditor = false;
            this.m_columnLoginOverrideId.UnboundExpression = "[LoginOverrideID].[UserID]";
            this.m_columnLoginOverrideId.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            // 
            // m_columnDigitalSignatureId
            // 
            resources.ApplyResources(this.m_columnDigitalSignatureId, "m_columnDigitalSignatureId");
            this.m_columnDigitalSignatureId.FieldName = "DigitalSignatureID.UserID";
            this.m_columnDigitalSignatureId.Name = "m_columnDigitalSignatureId";
            this.m_columnDigitalSignatureId.OptionsColumn.AllowShowHide = false;
            this.m_columnDigitalSignatureId.OptionsColumn.ShowInCustomizationForm = false;
            this.m_columnDigitalSignatureId.OptionsColumn.ShowInExpressionEditor = false;
            this.m_columnDigitalSignatureId.UnboundExpression = "[DigitalSignatureID].[UserID]";
            this.m_columnDigitalSignatureId.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            // 
            // m_permissionLookup
            // 
            resources.ApplyResources(this.m_permissionLookup, "m_permissionLookup");
            this.m_permissionLookup.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_permissionLookup.Buttons"))))});
            this.m_permissionLookup.DisplayMember = "PermissionString";
            this.m_permissionLookup.Name = "m_permissionLookup";
            this.m_permissionLookup.ValueMember = "Permission";
            this.m_permissionLookup.View = this.gridView1;
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn2,
            this.gridColumn4});
            this.gridView1.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn2
            // 
            resources.ApplyResources(this.gridColumn2, "gridColumn2");
            this.gridColumn2.FieldName = "ApplicationString";
            this.gridColumn2.Name = "gridColumn2";
            // 
            // gridColumn4
            // 
            resources.ApplyResources(this.gridColumn4, "gridColumn4");
            this.gridColumn4.FieldName = "PermissionString";
            this.gridColumn4.Name = "gridColumn4";
            // 
            // m_view
            // 
            resources.ApplyResources(this.m_view, "m_view");
            this.m_view.MaximumSize = new System.Drawing.Size(151, 20);
            this.m_view.MinimumSize = new System.Drawing.Size(153, 20);
            this.m_view.Name = "m_view";
            this.m_view.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_view.Properties.Buttons"))))});
            this.m_view.Properties.Items.AddRange(new object[] {
            resources.GetString("m_view.Properties.Items"),
            resources.GetString("m_view.Properties.Items1"),
            resources.GetString("m_view.Properties.Items2"),
            resources.GetString("m_view.Properties.Items3"),
            resources.GetString("m_view.Properties.Items4")});
            this.m_view.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.m_view.StyleController = this.m_topLayout;
            // 
            // Main
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_grid);
            this.Controls.Add(this.m_topLayout);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "Main";
            ((System.ComponentModel.ISupportInitialize)(this.m_topLayout)).EndInit();
            this.m_topLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_timeTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateTo.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateFrom.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeSpan.Properties)).EndInit();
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
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateToLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeFromLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_eventsView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_applicationLookup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_permissionLookup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeSpanItemEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_view.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        protected override string RegistryPath
        {
            get
            {
                // Registry key for this control's settings. Grid layouts are stored one level
                // below, under this path plus each view's name.
                return ViewerPlugin.RegistryPath + "\\Main";
            }
        }

        protected override int CurrentFilterType
        {
            get
            {
                return (int)Plugin.CurrentFilterType;
            }
        }

        private FilterTypes LastFilter
        {
            get
            {
                // Stores the last filter type as an integer in the base class and exposes it as
                // FilterTypes. SaveState reads it to choose which layout key to write.
                return (FilterTypes) _previousFilterType;
            }

            set
            {
                _previousFilterType = (int) value;
            }
        }

        private ViewerPlugin Plugin
        {
            get
            {
                // Gives null when the stored plugin is not a ViewerPlugin.
                return _plugin as ViewerPlugin;
            }

            set
            {
                _plugin = value;
            }
        }

        private SecurityManager SecurityManager
        {
            get
            {
                return Seagull.Security.SecuritySupport.SecurityManager;
            }
        }

        internal Main(ViewerPlugin plugin)
        {
            // The plugin is set before InitializeComponent, so members that reach Plugin already
            // have it.
            Plugin = plugin;
            InitializeComponent();

            // The action column shows permission names through SecurityFormatter's "GetActionName"
            // case instead of the raw integers.
            m_columnAction.DisplayFormat.Format = new SecurityFormatProvider();
            m_columnAction.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;

            SGridBtStringFormatter EventFormatter   = new SGridBtStringFormatter(string.Empty);
            m_columnEventTypeID.DisplayFormat.Format = EventFormatter;
            m_columnEventTypeID.DisplayFormat.FormatString = EventFormatter.KeyWord;

            // These assignments fill the base-class fields with this control's grid, title,
            // time-span bar items, filter control and view. "UTC" is the column that time
            // filtering acts on.
            _populatorEngine = new GridPopulatorEngine(this);
            m_filter.InitializeDefaultColumn();
            m_filter.Enter += new EventHandler(OnFilterEnter);
            m_filter.Leave += new EventHandler(OnFilterLeave);
            _mainGrid = m_grid;
            _titleItem = m_titleItem;
            _timeSpanLabel = this.barStaticItem2;
            _timeSpanEdit = m_timeSpanItem;
            _filterColumn = "UTC";
            _filter = m_filter;
            _filteredView = this.m_eventsView;

            Support.CustomizeSuperTip(simpleButton1.SuperTip);

            GeneralPreferences.LanguageChanging += new DelegateCulture(this.Localize);

            Dock = DockStyle.Fill;

            SGridView securityEventsView = m_grid.MainView as SGridView;

            // The key field is set only when the main view is an SGridView, and is left unchanged
            // otherwise.
            if (securityEventsView != null)
            {
                securityEventsView.KeyFieldName = "SecurityEventID";
            }

            // When the grid view finishes an asynchronous load, it notifies the populator engine.
            m_eventsView.AsyncCompleted += new EventHandler(_populatorEngine.OnAsyncDataLoadComplete);

            // The upper time span starts at its first item. The handler is attached only
            // afterwards, so this first assignment does not call UpdateTimeSpan on the plugin.
            m_timeSpanItem.EditValue        = m_timeSpanItemEdit.Items[0];
            m_timeSpanItem.EditValueChanged += new EventHandler(this.OnTimeSpanComboEditValueChanged);

            // The filter manager takes over showing and hiding the date, time, time-span, view and
            // filter layout items. It raises FilterUpdateNeeded to requery and ViewChanged to
            // adjust the spacers.
            _filterManager = new CustomFilterManager(m_topLayout, 
                m_filterLayoutGroup, 
                m_dateFromLayout, 
                m_dateToLayout, 
                m_timeFromLayout, 
                m_timeToLayout, 
                this.layoutControlItem5, 
                m_timeSpanLayout,
                m_filterLayout,
                "UTC");
            _filterManager.FilterUpdateNeeded += new EventHandler(this.OnFilterUpdateNeeded);
            _filterManager.ViewChanged += new EventHandler(this.OnFilterManagerViewChanged);
            // Tells the manager which m_view entry stands for the custom filter, so it can switch
            // into custom-filter mode for that entry.
            _filterManager.CustomViewIndex      = IndexFilterCustom;
            _filterManager.Update();

            // Saved state is loaded before the time layout items are widened to 218 pixels.
            // InitializeColumns and the connection handlers follow after that.
            LoadState();
            m_timeFromLayout.Size = new System.Drawing.Size(218, 24);
            m_timeToLayout.Size = new System.Drawing.Size(218, 24);

            m_eventsView.PopupMenuShowing += SGridView.AddCopyToGridViewMenu;

            InitializeColumns();

            XpoDatabaseConnection.Instance.OnBeforeDisconnect += OnBeforeDisconnect;
            XpoDatabaseConnection.Instance.OnConnectionChanged += OnConnectionChanged;

            UpdateTitle();
            
            NonResourceManagerLocalize();

            DxGridUtility.ResizeToContents(this.Handle, 20, m_timeSpanItem);
        }

        /// <summary>
        /// Registers both time columns as date columns, builds the two lookup tables and binds them
        /// to their editors. It also adds a computer tooltip and keeps the time columns out of the
        /// custom filter, since time is filtered through the date and time editors instead.
        /// </summary>
        private void InitializeColumns()
        {
            // assign fields for date columns
            m_eventsView.RegisterDateColumn(m_columnTime);
            m_eventsView.RegisterDateColumn(m_columnUTC);

            // initialize the lookup grid data tables
            m_permissionStrings = new DataTable();
            m_permissionStrings.Columns.Add(new DataColumn("Permission", typeof(int)));
            m_permissionStrings.Columns.Add(new DataColumn("ApplicationString", typeof(string)));
            m_permissionStrings.Columns.Add(new DataColumn("PermissionString", typeof(string)));
            m_applicationStrings = new DataTable();
            m_applicationStrings.Columns.Add(new DataColumn("Application", typeof(int)));
            m_applicationStrings.Columns.Add(new DataColumn("ApplicationString", typeof(string)));

            PopulatePermissionStrings();

            m_permissionLookup.DataSource = m_permissionStrings;
            m_applicationLookup.DataSource = m_applicationStrings;

            _imageComboHelper = new ImageComboPreQuery();

            // GridColumnState objects are created for their effect on the column. The local
            // variables are not kept after this method.
            GridColumnState label = new GridColumnState(m_columnComputer);
            label.QueryRowTooltip += GetComputerRowDescription;
   
            GridColumnState columnState = new GridColumnState(m_columnTime);
            columnState.ExcludeFromCustomFiltering = true;

            columnState = new GridColumnState(m_columnUTC);
            columnState.ExcludeFromCustomFiltering = true;
        }

        private void PopulatePermissionStrings()
        {
            // Rows are cleared first, so calling this again after a language change replaces the
            // text rather than adding duplicate rows.
            m_permissionStrings.Rows.Clear();
            // Dynamic permissions are initialized before PermissionMap is read, so they appear in
            // the table along with the fixed ones.
            SecurityPermissions.InitializeDynamicPermissions();
            foreach (SecurityPermission p in SecurityPermissions.PermissionMap.Keys)
            {
                int key = (int)p;
                string app = Seagull.Security.SecurityManager.SecurityApplicationText(p);
                string perm = Seagull.Security.SecurityManager.SecurityPermissionText(p);
                m_permissionStrings.Rows.Add(key, app, perm);
            }
            m_applicationStrings.Rows.Clear();
            foreach (SecurityApplication app in SecurityPermissions.ApplicationMap.Keys)
            {
                m_applicationStrings.Rows.Add(app, Seagull.Security.SecurityManager.SecurityApplicationText(app));
            }
        }

        /// <summary>
        /// Requeries with the current filter. The plugin is asked to populate only once the
        /// control's handle exists. The engine refresh runs either way, and any exception is
        /// swallowed so a failed query leaves the UI as it was.
        /// </summary>
        private void ApplyCustomFilter()
        {
            try
            {
                if (this.Created)
                {
                    Plugin.Populate();
                }

                if (_populatorEngine != null)
                {
                    _populatorEngine.Refresh();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Finds the event-type value whose ResourceName is "IDS_DENIED" and keeps it as text. The
        /// loop does not stop early, so if several types match, the last one wins.
        /// </summary>
        private string DeniedEventValue
        {
            get
            {
                if (deniedEventValue == null)
                {
                    XPCollection eventTypes = XpoCollectionUtility.CreateCollection(typeof(DataAccess.SecurityEventType), null, false);
                    foreach (DataAccess.SecurityEventType serverStatus in eventTypes)
                    {
                        if (serverStatus.ResourceName == "IDS_DENIED")
                        {
                            deniedEventValue = serverStatus.Value.ToString();
                        }
                    }
                    // With no matching type, Int32.MinValue is used instead, so the field is never
                    // null after the first call and the lookup runs only once per instance.
                    if (deniedEventValue == null)
                    {
                        deniedEventValue = Int32.MinValue.ToString();
                    }
                }
                return deniedEventValue;
            }
        }


        /// <summary>
        /// Only the Denied type produces an expression, for example "[EventTypeID] = 5" when the
        /// denied value is 5. Every other filter type yields an empty string.
        /// </summary>
        protected override string CreateFilterString(int filter)
        {
            FilterTypes filterType = (FilterTypes) filter;
            string result = string.Empty;
            switch (filterType)
            {
                case FilterTypes.Denied:
                    result = "[EventTypeID] = " + DeniedEventValue;
                    break;
            }
            return result;
        }

        protected override string CreateFilterString()
        {
            // The custom view returns the filter control's text unchanged. The time expression is
            // not added in this case.
            if (m_view.SelectedIndex == IndexFilterCustom)
            {
                return m_filter.FilterString;
            }
            StringBuilder builder = new StringBuilder();

            switch (m_view.SelectedIndex)
            {
                case IndexLoginOverrides:
                    builder.Append("[LoginOverrideID] IS NOT NULL");
                    break;

                case IndexDigitalSignatures:
                    builder.Append("[DigitalSignatureID] IS NOT NULL");
                    break;

                case IndexAccessDenied:
                    builder.Append(CreateFilterString((int)FilterTypes.Denied));
                    break;

                case IndexFilterAll:
                default:
                    break;
            }
            // The view clause and the time expression are joined with " And " only when both are
            // non-empty. For example, the login-override view with time text T gives
            // "[LoginOverrideID] IS NOT NULL And T". The "all" view gives just T, or an empty
            // string when T is empty.
            string timeExpression = _filterManager.TimeFilterString;
            if (builder.ToString() != string.Empty && timeExpression != string.Empty)
            {
                builder.Append(" And ");
            }
            builder.Append(timeExpression);
            return builder.ToString();
        }

        internal void PopulateGrid()
        {
            _populatorEngine.Execute();
        }

        /// <summary>
        /// Refreshes the grid data and reloads the lookup collections.
        /// </summary>
        public void RefreshGrid()
        {
            _populatorEngine.Refresh();
            _lookupManager.ReloadCollections();
        }

        private XPInstantFeedbackSource GetSecurityEvents(object state)
        {
            // Builds an instant-feedback source over every SecurityEvent with no criteria.
            return Seagull.XpoDataAccess.XpoCollectionUtility.CreateInstantFeedbackCollection(typeof(SecurityEvent), null);
        }

        /// <summary>
        /// Tooltip text for the computer column. It resolves the row's Server through the hidden
        /// server ID column and returns an empty string when no server is found or anything throws.
        /// </summary>
        string GetComputerRowDescription(GridColumnState state, int rowHandle)
        {
            try
            {
                Server server = 
                    DxGridUtility.GetRowObjectById<Server>(
                    m_eventsView,
                    rowHandle,
                    m_columnServerId.FieldName);
                if (server == null)
                {
                    return string.Empty;
                }
                return Server.GetServerTooltip(server);
            }
            catch 
            {
                return string.Empty;
            }
        }

        public void LoadState()
        {
            try
            {
                // With no saved key, for example on first run, only the default twelve-hour range
                // is applied.
                RegistryKey preferences = Registry.CurrentUser.OpenSubKey(RegistryPath);
                if (preferences == null)
                {
                    LoadDefaultState();
                    return;
                }
                // Any missing or mistyped value outside the inner try blocks jumps to the outer
                // catch and skips everything after it. Because of this order, the layout and the
                // View selection are restored only when all the earlier reads succeed.
                m_timeSpan.SelectedIndex = (int)preferences.GetValue("TimeSpan");
                try
                {
                    // Each date and time first reads the 64-bit FILETIME value written by
                    // SaveState and converts it back to local time. If that fails, it falls back
                    // to a parsed string value under the name without "FT". If both fail, the
                    // editor keeps its current value.
                    m_dateFrom.DateTime = DateTime.FromFileTime((long)preferences.GetValue("DateFromFT"));
                }
                catch
                {
                    try
                    {
                        m_dateFrom.DateTime = DateTime.Parse((string)preferences.GetValue("DateFrom"));
                    }
                    catch
                    {
                    }
                }
                try
                {
                    m_dateTo.DateTime = DateTime.FromFileTime((long)preferences.GetValue("DateToFT"));
                }
                catch
                {
                    try
                    {
                        m_dateTo.DateTime = DateTime.Parse((string)preferences.GetValue("DateTo"));
                    }
                    catch
                    {
                    }
                }
                try
                {
                    m_timeFrom.Time = DateTime.FromFileTime((long)preferences.GetValue("TimeFromFT"));
                }
                catch
                {
                    try
                    {
                        m_timeFrom.Time = DateTime.Parse((string)preferences.GetValue("TimeFrom"));
                    }
                    catch
                    {
                    }
                }
                try
                {
                    m_timeTo.Time = DateTime.FromFileTime((long)preferences.GetValue("TimeToFT"));
                }
                catch
                {
                    try
                    {
                        m_timeTo.Time = DateTime.Parse((string)preferences.GetValue("TimeTo"));
                    }
                    catch
                    {
                    }
                }
                // SaveState writes this flag with bool.ToString, so "True" or "False" parses back
                // here.
                m_filterLayoutGroup.Expanded = bool.Parse((string)preferences.GetValue("FilterExpanded"));
                // The saved index selects the upper time-span item directly. An index outside the
                // item list throws and ends the restore here.
                this.m_timeSpanItem.EditValue = m_timeSpanItemEdit.Items[(int)preferences.GetValue("UpperTimeSpanIndex")];
                string header = RegistryPath + "\\";
                foreach (BaseView view in m_grid.ViewCollection)
                {
                    view.RestoreLayoutFromRegistry(header + view.Name);
                }
                // The view selection is restored last, after the grid layouts.
                m_view.SelectedIndex = (int)preferences.GetValue("View");
                preferences.Close();
            }
            catch
            {
            }
        }

        private void LoadDefaultState()
        {
            // Both the date and the time editors default to the last twelve hours ending now.
            m_dateFrom.DateTime = DateTime.Now.AddHours(-12);
            m_dateTo.DateTime = DateTime.Now;
            m_timeFrom.Time = DateTime.Now.AddHours(-12);
            m_timeTo.Time = DateTime.Now;
        }

        internal void SaveState()
        {
            try
            {
                // CreateSubKey opens the key, creating it if needed. Any registry failure is
                // swallowed, so saving never interrupts the caller.
                RegistryKey preferences = Registry.CurrentUser.CreateSubKey(RegistryPath);
                preferences.SetValue("View", m_view.SelectedIndex);
                preferences.SetValue("TimeSpan", m_timeSpan.SelectedIndex);
                // Dates and times are written as QWord FILETIME values, which LoadState tries
                // first.
                preferences.SetValue("DateFromFT", m_dateFrom.DateTime.ToFileTime(), RegistryValueKind.QWord);
                preferences.SetValue("DateToFT", m_dateTo.DateTime.ToFileTime(), RegistryValueKind.QWord);
                preferences.SetValue("TimeFromFT", m_timeFrom.Time.ToFileTime(), RegistryValueKind.QWord);
                preferences.SetValue("TimeToFT", m_timeTo.Time.ToFileTime(), RegistryValueKind.QWord);
                preferences.SetValue("FilterExpanded", m_filterLayoutGroup.Expanded.ToString());
                preferences.SetValue("UpperTimeSpanIndex", this.m_timeSpanItemEdit.Items.IndexOf(this.m_timeSpanItem.EditValue));
                string header = RegistryPath + "\\";
                foreach (BaseView view in m_grid.ViewCollection)
                {
                    view.SaveLayoutToRegistry(header + view.Name);
                }
                // The main view's layout is also stored under one of two keys, depending on
                // whether the last filter was custom.
                if (LastFilter == FilterTypes.Custom)
                {
                    m_grid.MainView.SaveLayoutToRegistry(RegistryPathLastCustomGrid);
                }
                else
                {
                    m_grid.MainView.SaveLayoutToRegistry(RegistryPathLastGrid);
                }
                preferences.Close();
            }
            catch
            {
            }
        }

        void OnFilterManagerViewChanged(object sender, EventArgs e)
        {
            // In custom-filter mode the two spacers are hidden so the filter control can use that
            // space. In other modes they are shown again.
            if (_filterManager.IsCustomFilterMode)
            {
                emptySpace.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                emptySpaceItem3.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            }
            else
            {
                emptySpace.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                emptySpaceItem3.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            }
        }

        void OnFilterUpdateNeeded(object sender, EventArgs e)
        {
            ApplyCustomFilter();
        }

        void OnTimeSpanComboEditValueChanged(object sender, EventArgs e)
        {
            // Sends the new upper time-span selection to the plugin through the helper.
            ViewerPluginHelper.UpdateTimeSpan(Plugin, m_timeSpanItemEdit, m_timeSpanItem);
        }


        void OnApplyFilterButtonClick(object sender, EventArgs e)
        {
            ApplyCustomFilter();
        }

        void OnCustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {
            // Only empty cells get replacement text. A missing user shows as unknown, and a
            // missing login override or digital signature shows as not available.
            if (!string.IsNullOrEmpty(e.DisplayText)) return;
            if (e.Column == m_columnUser)
            {
                e.DisplayText = BtStrings.IDS_UNKNOWN;
            }
            else if (e.Column == m_columnLoginOverride || 
                e.Column == m_columnDigitalSignature)
            {
                e.DisplayText = BtStrings.IDS_NOT_AVAILABLE;
            }
        }


        protected override void PostUpdateFilter()
        {
            //
            // applies column grouping for the columns involved.
            //
            FilterTypes filterType = Plugin.CurrentFilterType;
            // Custom filters keep whatever grouping the user set up.
            if (filterType == FilterTypes.Custom)
            {
                return;
            }

            try
            {
                SGridView view = m_grid.MainView as SGridView;
                // For predefined filter types, the grouping UI and custom filter controls are
                // turned off before grouping is applied from code.
                AllowCustomFilterControls(false);
                view.OptionsView.ShowGroupPanel = false;
                view.OptionsMenu.EnableGroupPanelMenu = false;
                view.GroupEnabled = false;
                switch (filterType)
                {
                    case DataViewer.FilterTypes.ByAction:
                        // Regrouping is skipped when a matching grouping already seems to be in
                        // place. Otherwise the grouping is cleared and set to application first,
                        // then action, and the grid preferences are applied again.
                        if ((m_columnApplication.GroupIndex == 0 || m_columnAction.GroupIndex == 1) &&
                            view.GroupCount <= 2)
                        {
                            break;
                        }
                        view.ClearGrouping();
                        m_columnApplication.GroupIndex = 0;
                        m_columnAction.GroupIndex = 1;
                        SGridView.ApplyPreferencesToGridView(view);
                        break;
                    case DataViewer.FilterTypes.ByComputer:
                        // Computer and user grouping follow the same pattern with a single group
                        // level: the grid is regrouped unless that column is already first and no
                        // more than one group exists.
                        if (m_columnComputer.GroupIndex == 0 && view.GroupCount <= 1)
                        {
                            break;
                        }
                        view.ClearGrouping();
                        m_columnComputer.GroupIndex = 0;
                        SGridView.ApplyPreferencesToGridView(view);
                        break;
                    case DataViewer.FilterTypes.ByUser:
                        if (m_columnUser.GroupIndex == 0 && view.GroupCount <= 1)
                        {
                            break;
                        }
                        view.ClearGrouping();
                        m_columnUser.GroupIndex = 0;
                        SGridView.ApplyPreferencesToGridView(view);
                        break;
                    case DataViewer.FilterTypes.None:
                        break;
                    default:
                        // Any other filter type removes all grouping. Exceptions in this method,
                        // including the case where the main view is not an SGridView, are
                        // swallowed.
                        if (view.GroupCount > 0)
                            view.ClearGrouping();
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        protected override System.Type GetMainDataType()
        {
            return typeof(Seagull.DataViewer.DataAccess.SecurityEvent);
        }

        protected override bool FilterIsNone(int filter)
        {
            return filter == (int) FilterTypes.None;
        }

        protected override bool FilterIsCustom(int filter)
        {
            return filter == (int) FilterTypes.Custom;
        }

        /// <summary>
        /// UiHelper.Localize rebuilds the controls, which would lose the edited times and the
        /// custom filter text. Both are captured first and put back afterwards.
        /// </summary>
        protected override void LocalizeControls(CultureInfo culture)
        {
            // save dates
            DateTime fromTime   = m_timeFrom.Time;
            DateTime toTime     = m_timeTo.Time;

            // save filter string as it is lost in the rebuilding
            string filterExpression = m_filter.FilterString;

            Seagull.BtSystem.UI.UiHelper.Localize(this, typeof(Main), culture, false);
            LocalizeComboboxes();

            DxGridUtility.LocalizeLayout(m_topLayout, typeof(Main));
            _imageComboHelper.PopulateSync();
            DxGridUtility.LocalizeGrid(m_grid, typeof(Main));
            // These indexes come from LocalizeComboboxes, which runs before LocalizeLayout. They
            // are reapplied here, once the layout and grid have been relocalized.
            m_timeSpan.SelectedIndex = m_timeSpanIndex;
            m_view.SelectedIndex = m_viewIndex;
            ComponentResourceManager resources = UiHelper.GetResourceManager(typeof(Main));
            resources.ApplyResources(simpleButton1.SuperTip.Items[0], "toolTipTitleItem1");
            resources.ApplyResources(simpleButton1.SuperTip.Items[1], "toolTipItem1");
            DxGridUtility.ResizeToContents(this.Handle, 20, m_timeSpanItem);

            m_timeFrom.Time = fromTime;
            m_timeTo.Time   = toTime;

            // Setting the source control to null and then back to the grid makes the filter
            // control rebind to the relocalized columns. The saved expression is then set and
            // applied again.
            m_filter.FlushMenu();
            m_filter.SourceControl = null;
            m_filter.SourceControl = m_grid;

            NonResourceManagerLocalize();

            m_filter.FilterString = filterExpression;
            m_filter.ApplyFilter();

            // After the security support is cleaned up, the lookup tables are rebuilt with
            // permission and application text in the new culture.
            SecuritySupport.Cleanup();
            PopulatePermissionStrings();
        }

        public override void NonResourceManagerLocalize()
        {
            // These texts come from BtStrings rather than the form's resources, so this runs after
            // each resource pass and refreshes the title too.
            m_eventsView.EmptyMessage = BtStrings.IDS_PERMISSION_CHECKS_EMPTY;
            m_grid.EmbeddedNavigator.TextStringFormat = BtStrings.IDS_PERMISSION_CHECKS_STRING_FORMAT;
            UpdateTitle();
        }

        private void LocalizeComboboxes()
        {
            ComponentResourceManager resources = UiHelper.GetResourceManager(typeof(Main));
            // Each combobox is refilled with the resource strings for the current culture. The
            // returned index is stored so LocalizeControls can select it again once the layout has
            // been relocalized.
            m_timeSpanIndex = DxGridUtility.ApplyItemsToCombobox(
                m_timeSpan, 
                resources.GetString("m_timeSpan.Properties.Items"),
                resources.GetString("m_timeSpan.Properties.Items1"),
                resources.GetString("m_timeSpan.Properties.Items2"),
                resources.GetString("m_timeSpan.Properties.Items3"),
                resources.GetString("m_timeSpan.Properties.Items4"));
            resources.ApplyResources(barStaticItem2, "barStaticItem2");
            DxGridUtility.ApplyItemsToCombobox(
                m_timeSpanItemEdit, 
                resources.GetString("m_timeSpanItemEdit.Items"),
                resources.GetString("m_timeSpanItemEdit.Items1"),
                resources.GetString("m_timeSpanItemEdit.Items2"),
                resources.GetString("m_timeSpanItemEdit.Items3"));
            // The upper time span goes back to its first item whenever the language changes. This
            // assignment happens after the EditValueChanged handler has been attached.
            m_timeSpanItem.EditValue = m_timeSpanItemEdit.Items[0];

            m_viewIndex = DxGridUtility.ApplyItemsToCombobox(
                m_view, 
                resources.GetString("m_view.Properties.Items"),
                resources.GetString("m_view.Properties.Items1"),
                resources.GetString("m_view.Properties.Items2"),
                resources.GetString("m_view.Properties.Items3"),
                resources.GetString("m_view.Properties.Items4"));
        }
    }
}
