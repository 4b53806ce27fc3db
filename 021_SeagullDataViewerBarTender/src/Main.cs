/*
 * Shows print jobs in a read-only DevExpress grid that a populator engine loads asynchronously,
 * filtered by the owning plug-in's current filter type. The constructor builds the columns,
 * restores the saved layout from the registry, and subscribes to language and database connection
 * events. When the focused row changes or a load completes, the job ID, label rows and label
 * columns are read into a job info object and raised through FocusedRowChanged, or null when no
 * job ID is found. SaveState writes the layout under the same key that LoadState reads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;

using DevExpress.XtraGrid.Views.Base;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.DevExpressUtil;


namespace Seagull.DataViewer.BarTender {
	internal partial class Main : BasePluginMainControl {

		private System.ComponentModel.IContainer components;
		private SGridControl m_grid;
		private SGridView m_jobsView;
		/// <summary>
		/// The job built from the last focused row; it is rebuilt on each focus change and is null
		/// when that row has no job ID.
		/// </summary>
		private DxPrintJobInfo m_currentPrintJob;

		/// <summary>The focused print job changed: the job, or null when none is focused.</summary>
		internal event Action<DxPrintJobInfo> FocusedRowChanged;

		/// <summary>The job list of a plug-in (ViewerPlugin or ReprintPlugin), whose CurrentFilterType picks the view.</summary>
		internal Main(PrintJobsPlugin plugin) {
			_plugin = plugin;
			_populatorEngine = new GridPopulatorEngine(this);
			InitializeComponent();
			_mainGrid = m_grid;
			_filteredView = m_jobsView;
			this.Dock = DockStyle.Fill;
			m_jobsView.KeyFieldName = "PrintJobID";
			m_jobsView.AsyncCompleted += _populatorEngine.OnAsyncDataLoadComplete;
			m_jobsView.PopupMenuShowing += SGridView.AddCopyToGridViewMenu;
			GeneralPreferences.LanguageChanging += Localize;
			Seagull.XpoDataAccess.XpoDatabaseConnection.Instance.OnConnectionChanged += OnConnectionChanged;
			Seagull.XpoDataAccess.XpoDatabaseConnection.Instance.OnBeforeDisconnect += OnBeforeDisconnect;
			NonResourceManagerLocalize();
			// The layout is restored only after InitializeComponent has added the columns that it
			// applies to.
			LoadState();
			m_jobsView.FocusedRowChanged += delegate(object sender, FocusedRowChangedEventArgs e) { OnFocusedJobChanged(e.FocusedRowHandle); };
		}

		/// <summary>
		/// Adds eleven columns in array order, named m_column0 to m_column10. Dotted field names
		/// such as PrinterID.PrinterDescription read a property of a related object.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.m_grid = new SGridControl();
			this.m_jobsView = new SGridView();
			((System.ComponentModel.ISupportInitialize)(this.m_grid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_jobsView)).BeginInit();
			this.SuspendLayout();
			this.m_grid.Dock = DockStyle.Fill;
			this.m_grid.MainView = this.m_jobsView;
			this.m_grid.Name = "m_grid";
			this.m_grid.UseEmbeddedNavigator = true;
			this.m_grid.ViewCollection.Add(this.m_jobsView);
			this.m_jobsView.GridControl = this.m_grid;
			this.m_jobsView.Name = "m_jobsView";
			this.m_jobsView.OptionsBehavior.Editable = false;
			string[][] columns = {
				new[] { "PrintJobID", "Job" }, new[] { "CreatedTime", "Created" }, new[] { "FormatName", "Document" },
				new[] { "JobName", "Job Name" }, new[] { "PrinterID.PrinterDescription", "Printer" },
				new[] { "ServerID.ServerDescription", "Computer" }, new[] { "UserID.Name", "User" },
				new[] { "TotalLabels", "Labels" }, new[] { "TotalPages", "Pages" },
				new[] { "LabelRows", "Rows" }, new[] { "LabelColumns", "Columns" } };
			for (int i = 0; i < columns.Length; i++) {
				GridColumn column = new GridColumn { FieldName = columns[i][0], Caption = columns[i][1], Name = "m_column" + i, Visible = true, VisibleIndex = i, Width = 100 };
				this.m_jobsView.Columns.Add(column);
			}
			this.m_jobsView.RegisterDateColumn(this.m_jobsView.Columns["CreatedTime"]);
			this.Controls.Add(this.m_grid);
			this.Name = "Main";
			this.Size = new Size(800, 300);
			((System.ComponentModel.ISupportInitialize)(this.m_grid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_jobsView)).EndInit();
			this.ResumeLayout(false);
		}

		protected override string RegistryPath {
			// A plug-in path of P gives P\Main, and the layout key then becomes P\Main\m_jobsView.
			get { return ((PrintJobsPlugin)_plugin).PluginRegistryPath + "\\Main"; }
		}

		private PrintJobFilterTypes FilterType {
			get { return ((PrintJobsPlugin)_plugin).CurrentFilterType; }
		}

		protected override int CurrentFilterType {
			get { return (int)FilterType; }
		}

		protected override string CreateFilterString(int filter) {
			// Only JobsWithErrors yields a criteria string; every other filter, None included,
			// yields an empty string.
			return (PrintJobFilterTypes)filter == PrintJobFilterTypes.JobsWithErrors ? "[ErrorOccurred] = true" : string.Empty;
		}

		protected override string CreateFilterString() {
			return CreateFilterString(CurrentFilterType);
		}

		protected override void PostUpdateFilter() {
			UpdateTitle();
		}

		protected override Type GetMainDataType() {
			return typeof(Seagull.DataViewer.DataAccess.PrintJob);
		}

		protected override bool FilterIsNone(int filter) {
			return filter == (int)PrintJobFilterTypes.None;
		}

		protected override bool FilterIsCustom(int filter) {
			return false;
		}

		protected override void LocalizeControls(System.Globalization.CultureInfo culture) {
			NonResourceManagerLocalize();
		}

		public override void NonResourceManagerLocalize() {
			m_jobsView.EmptyMessage = BtStrings.IDS_NO_DATA;
			m_grid.EmbeddedNavigator.TextStringFormat = BtStrings.IDS_STATUS_TEXT_STRING_FORMAT;
		}

		/// <summary>After a load the panes follow the row focused then.</summary>
		public override void OnPostAsyncLoadData() {
			// A load can replace the data without moving focus, so the panes are refreshed for the
			// row focused now.
			OnFocusedJobChanged(m_jobsView.FocusedRowHandle);
		}

		internal void PopulateGrid() {
			_populatorEngine.Execute();
		}

		internal void RefreshGrid() {
			_populatorEngine.Refresh();
		}

		/// <summary>The grid's layout, under the plug-in's key.</summary>
		internal void SaveState() {
			m_jobsView.SaveLayoutToRegistry(RegistryPath + "\\" + m_jobsView.Name);
		}

		private void LoadState() {
			m_jobsView.RestoreLayoutFromRegistry(RegistryPath + "\\" + m_jobsView.Name);
		}

		private void OnFocusedJobChanged(int rowHandle) {
			GetFocusedPrintJob(m_jobsView, rowHandle);
			if (FocusedRowChanged != null) FocusedRowChanged(m_currentPrintJob);
		}

		private bool GetFocusedPrintJob(SGridView theView, int focusedRowHandle) {
			// Cleared first so that a failed lookup leaves null rather than the previous job.
			m_currentPrintJob = null;
			int printJobID = DxGridUtility.GetIntCellValue(theView, focusedRowHandle, "PrintJobID");
			// int.MinValue means no job ID could be read, so no job is built.
			if (printJobID == int.MinValue) return false;

			m_currentPrintJob = new DxPrintJobInfo(printJobID);
			m_currentPrintJob.LabelRows = DxGridUtility.GetIntCellValue(theView, focusedRowHandle, "LabelRows");
			m_currentPrintJob.LabelColumns = DxGridUtility.GetIntCellValue(theView, focusedRowHandle, "LabelColumns");
			return true;
		}



		/// <summary>
		/// Disposes the container from InitializeComponent before the base control disposes.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}
}
