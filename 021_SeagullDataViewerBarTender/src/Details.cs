/*
 * Shows the details of one selected print job on four tabs: an HTML overview report, then grids of
 * job status history, print messages and the label objects the job printed. Populate takes the job
 * and either builds the overview or drives a GridPopulatorEngine, which is handed this control as
 * its IPopulateClient; the grid tabs get their rows through the criteria and instant-feedback XPO
 * collections built here. The overview is built on a thread-pool thread by serializing the
 * PrintJob to XML, giving each known node a localized Title attribute and running an XSL
 * transform, and the HTML is then marshalled back to ConfigureDetailsReport. Focus in the labels
 * grid is kept in step with an outside label list through LabelRowChanged and SetLabel, with
 * m_settingLabel and m_changingFocus stopping each side from echoing the other. The selected tab
 * and the grid layouts are restored from and saved to the current user's registry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Xsl;

using Microsoft.Win32;

using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using DevExpress.XtraRichEdit;
using DevExpress.Xpo;

using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.DevExpressUtil;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.UI;
using Seagull.DataViewer.DataAccess;
using Seagull.Framework.Utility;
using Seagull.XpoDataAccess;

namespace Seagull.DataViewer.BarTender {
	//-----------------
	//-----------------
	internal class Details : XtraUserControl, IPopulateClient, ILocalizable {
		/// <summary>
		/// Raised from DoFocusedRowChanged and DisplayPrintedLabel with m_changingFocus held true,
		/// so a handler that answers by calling SetLabel is ignored instead of moving focus back.
		/// </summary>
		internal event DelegateLabelObject LabelRowChanged;
		/// <summary>
		/// Asked for extra criteria for a print job ID while in search mode; its result is joined
		/// to the job criteria with " And " in UpdateFiltering and UpdateDetailSearchFilter.
		/// </summary>
		internal event DelegateCriteriaFromLong QueryLabelDataCriteria;

		/// <summary>
		/// Filled with the job ID in UpdateFiltering; job 42 gives "[PrintJobID] = 42".
		/// </summary>
		private static readonly string PrintJobCriteria = "[PrintJobID] = {0}";
		/// <summary>
		/// Appended in LoadDataSource for the labels tab only; if the MergeFields lookup gave 7,
		/// the criteria becomes "[PrintJobID] = 42 AND TypeID &lt;&gt; 7", leaving that object type
		/// out of the labels grid.
		/// </summary>
		private static readonly string ObjectTypeCriteria = " AND TypeID <> ";
		/// <summary>
		/// Text looked up among the ObjectType combo values to find the type id that LoadDataSource
		/// excludes.
		/// </summary>
		private static readonly string MergeFieldsText = "MergeFields";

		/// <summary>
		/// SaveState and LoadState keep the tab index here, and each grid layout under a subkey
		/// named after its view.
		/// </summary>
		private static string RegistryPath { get { return ViewerPlugin.RegistryPath + @"\Details"; } }
		#region IPopulateClient Members

		//-------------------------------------------		
		public GridControl TargetGrid {
			//-------------------------------------------
			get {
				// Tab indices follow the designer's page order: Overview, status history, job
				// messages, template objects; GetCurrentType uses the same mapping, so both
				// switches must change together.
				switch (m_tabs.SelectedTabPageIndex) {
					//case 0: overview has no grid
					case 1: return m_jobStatus;
					case 2: return m_printMessages;
					case 3: return m_labels;
					// The overview tab lands here too, and every caller reads a null TargetGrid as
					// "the overview is showing".
					default: return null;
				}
			}
		}

		//-------------------------------------------
		public bool IsPopulatedAsync {
			//-------------------------------------------
			get { return true; }
		}

		//-------------------------------------------
		public bool IsRefreshing {
			//-------------------------------------------
			get { return m_engineRefreshing; }
			set { m_engineRefreshing = value; }
		}

		//-------------------------------------------
		public bool IsExporting {
			//-------------------------------------------
			get { return m_exporting; }
			set { m_exporting = value; }
		}

		#endregion

		//--------------------------------------------
		internal Details(ViewerPlugin plugin) {
			//--------------------------------------------
			InitializeComponent();

			// Within this class m_plugin is read only by UpdateDetailSearchFilter, to check
			// IsRefreshing.
			m_plugin = plugin;

			// Populate drives the engine through Execute and Refresh; its OnAsyncDataLoadComplete
			// is hooked to all three grid views below.
			m_engine = new GridPopulatorEngine(this);

			//setup images
			m_messageIcons.AddImage(Seagull.BtSystem.UI.Properties.Resources.error);
			// Together with the error image just above, these go in the order error, warning,
			// information, the same order as the 0, 1, 2 that DetermineSeverityImageIndex returns
			// for the severity combo.
			m_messageIcons.AddImage(Seagull.BtSystem.UI.Properties.Resources.Warning);
			m_messageIcons.AddImage(Seagull.DataViewer.Properties.Resources.Information);

			// Added in the order start, pause, cancel, complete, error, unknown;
			// DetermineJobStateImageIndex returns ImageCollectionIndex values with the same names,
			// so if those are positions in this list the two orders must stay in step.
			m_statusIcons.AddImage(Seagull.DataViewer.Properties.Resources.PrintStart);
			m_statusIcons.AddImage(Seagull.DataViewer.Properties.Resources.PrintPause);
			m_statusIcons.AddImage(Seagull.DataViewer.Properties.Resources.PrintCancel);
			m_statusIcons.AddImage(Seagull.DataViewer.Properties.Resources.PrintComplete);
			m_statusIcons.AddImage(Seagull.DataViewer.Properties.Resources.PrintError);
			m_statusIcons.AddImage(Seagull.DataViewer.Properties.Resources.PrintUnknown);

			// The designer gives the print button ImageIndex 0, the copy button 1 and
			// barButtonItem1 2, which matches this order.
			m_toolbarIcons.AddImage(Seagull.DataViewer.Properties.Resources.Print);
			m_toolbarIcons.AddImage(Seagull.BtSystem.UI.Properties.Resources.CopyButton);
			m_toolbarIcons.AddImage(Seagull.BtSystem.UI.Properties.Resources.CopyRowButton);

			// LocalizeInvoked later reapplies resources to Items[0] and Items[1] of these same
			// three supertips.
			Support.CustomizeSuperTip(m_copyToolbarButton.SuperTip);
			Support.CustomizeSuperTip(m_printToolbarButton.SuperTip);
			Support.CustomizeSuperTip(barButtonItem1.SuperTip);
			this.Dock = DockStyle.Fill;

			// Localize may be called from another thread; it marshals itself onto the UI thread.
			GeneralPreferences.LanguageChanging += Localize;

			// The labels grid's main view is the designer's gridLabels, so m_labelGridView and
			// gridLabels name the same view.
			m_labelGridView = m_labels.MainView as ReprintGridView;
			// Each focus move in the labels grid goes through OnFocusedRowChanged, which may raise
			// LabelRowChanged.
			m_labelGridView.FocusedRowChanged += OnFocusedRowChanged;
			// Connect and disconnect clear or reset the grids, the overview and the remembered
			// focus rows.
			XpoDatabaseConnection.Instance.OnConnectionChanged += OnConnectionChanged;
			XpoDatabaseConnection.Instance.OnBeforeDisconnect += OnBeforeDisconnect;

			GridView mainView = m_labels.MainView as GridView;
			// The engine is told when any of the three views finishes an asynchronous load.
			mainView.AsyncCompleted += m_engine.OnAsyncDataLoadComplete;

			mainView = m_printMessages.MainView as GridView;
			mainView.AsyncCompleted += m_engine.OnAsyncDataLoadComplete;

			mainView = m_jobStatus.MainView as GridView;
			mainView.AsyncCompleted += m_engine.OnAsyncDataLoadComplete;

			// NonResourceManagerLocalize, run at the end of this constructor and on each language
			// change, builds the dictionary again so titles follow the current language.
			InitializeTransformDictionary();

			// The combo helper must exist before LoadDataSource or OnConnectionChanged run, since
			// both use it.
			InitializeComboHelper();

			m_memoEditPrintMessage.Customize();
			m_statusDescription.Customize();
			m_objectStringEdit.Customize();
			// Restoring the saved tab index may switch tabs during construction, which runs
			// UpdateToolbar and Populate(null); Populate returns at once while there is no
			// database connection.
			LoadState();

			// Gives all three grids the copy entries in their right-click menu.
			gridLabels.PopupMenuShowing += SGridView.AddCopyToGridViewMenu;
			m_gridViewPrintMessages.PopupMenuShowing += SGridView.AddCopyToGridViewMenu;
			m_gridViewJobStatus.PopupMenuShowing += SGridView.AddCopyToGridViewMenu;

			// Registers the local and UTC time columns of both time-stamped grids with their
			// views.
			m_gridViewJobStatus.RegisterDateColumn(_gridStatusColTime);
			m_gridViewJobStatus.RegisterDateColumn(_gridStatusColTimeUTC);
			m_gridViewPrintMessages.RegisterDateColumn(_gridPrintMsgColTimeUTC);
			m_gridViewPrintMessages.RegisterDateColumn(_gridPrintMsgColTime);

			//Initialize custom formatters

			// Side
			labelsGridSideCol.ColumnEdit = this.labelsGridSideCol.View.GridControl.RepositoryItems.Add("TextEdit");
			// The Side column is bound to the Back field; the custom formatter turns that bool
			// into the back or front caption.
			this.labelsGridSideCol.DisplayFormat.FormatType = FormatType.Custom;
			// Created before NonResourceManagerLocalize runs at the end of the constructor,
			// because that method calls m_sideFormatter.Localize.
			m_sideFormatter = new SGridBoolFormatter("IDS_COL_BACK", "IDS_COL_FRONT");
			this.labelsGridSideCol.DisplayFormat.Format = m_sideFormatter;

			InternetFeaturesHelper.DisableSound();


			//initalize toolbar
			UpdateToolbar();

			//Setting parent for running editors
			this.m_memoEditPrintMessage.Parent = this.m_printMessages;
			// Each memo editor is parented to the grid it edits in.
			this.m_statusDescription.Parent = this.m_jobStatus;
			this.m_objectStringEdit.Parent = this.m_labels;

			//Set keys before localize!
			m_gridViewJobStatus.GroupEnabled = false;
			// Overrides the designer's GroupEnabled = true for the status grid; the three key
			// fields below are empty in the designer and must be set before
			// NonResourceManagerLocalize.
			m_gridViewJobStatus.KeyFieldName = "JobStatusID";
			m_gridViewPrintMessages.KeyFieldName = "MessageEventID";
			this.gridLabels.KeyFieldName = "ObjectID";

			// Replaces the designer's English empty-grid messages and navigator formats with
			// BtStrings texts.
			this.NonResourceManagerLocalize();
		}

		#region Grid Event Handlers

		//-------------------------------------------
		private void OnTabsSelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e) {
			//-------------------------------------------
			UpdateToolbar();
			// A null job keeps the current one, so switching tabs loads or refreshes the newly
			// shown tab for the same job.
			Populate(null);
		}

		#endregion

		#region Database Event Handlers

		//-------------------------------------------
		private void OnConnectionChanged() {
			//-------------------------------------------
			try {
				// On a lost connection the grids are cleared at once and the NoData placeholder is
				// queued onto the UI thread.
				if (!XpoDatabaseConnection.Instance.Connected) {
					this.ClearSync();
					this.BeginInvoke(new DelegateString(this.ConfigureDetailsReport), NoDataText);
				}
				else {
					// On a new connection the grids first show their retrieving state.
					DxGridUtility.SetGridRetrievingSync(m_labels, true);
					DxGridUtility.SetGridRetrievingSync(m_printMessages, true);
					DxGridUtility.SetGridRetrievingSync(m_jobStatus, true);

					// Remembered focus rows belong to the previous connection, so they are
					// dropped.
					m_lastLabelFocusedRowId.Clear();
					// Combo lookup values come from the database and are read again for the new
					// connection.
					m_comboHelper.PopulateSync();
				}

				// Reset on both paths so the next label focus is never taken as one already
				// handled.
				m_currentLabelId = int.MinValue;
			}
			catch {}
		}

		//-------------------------------------------
		private void OnBeforeDisconnect() {
			//-------------------------------------------
			ClearSync();
			// Does the same as the disconnected path of OnConnectionChanged, before the connection
			// goes.
			this.BeginInvoke(new DelegateString(ConfigureDetailsReport), NoDataText);
		}
		#endregion

		#region Button Click Event Handlers

		/// <summary>
		/// Set by SetLabel just before it moves focus; OnFocusedRowChanged consumes it once so that
		/// focus move is not reported back through LabelRowChanged.
		/// </summary>
		private bool m_settingLabel;

		//-------------------------------------------
		private void OnFocusedRowChanged(object sender, FocusedRowChangedEventArgs e) {
			//-------------------------------------------
			if (m_settingLabel) {
				// Cleared here, so only the first focus change after SetLabel is swallowed.
				m_settingLabel = false;
				return;
			}

			// A focus change made by the user or by DisplayPrintedLabel is handled normally.
			this.DoFocusedRowChanged();
		}

		/// <summary>
		/// Returns false while data is loading or when the focused row cannot be read as a
		/// LabelObject, true otherwise, including when the label is already current or an exception
		/// was caught.
		/// </summary>
		bool DoFocusedRowChanged() {
			try {
				// m_refreshingData is true from OnPrePopulate or OnPreRefresh until
				// OnPostAsyncLoadData, so focus changes during a load are ignored.
				if (m_refreshingData) return false;

				//Enables reprint button if the row is reprintabe.
				this.CheckForValidReprint();

				LabelObject label = new LabelObject();
				if (!DxGridUtility.GetGridRowAsObject(m_labelGridView, m_labelGridView.FocusedRowHandle, label)) return false;

				// Remembers the focused row handle per job, so after a reload DisplayPrintedLabel
				// can return to it; focusing handle 5 in job 42 stores 42 → 5.
				m_lastLabelFocusedRowId[label.PrintJobID] = m_labelGridView.FocusedRowHandle;

				// If we've already handled this, let's just bail out.
				if (m_currentLabelId == label.PrintedLabelID) return true;
				// Updated before the event is raised, so a SetLabel call with this label returns
				// early.
				m_currentLabelId = label.PrintedLabelID;

				if (LabelRowChanged != null && label != null) {
					// m_changingFocus makes SetLabel ignore any call made by the handlers while
					// the event runs.
					m_changingFocus = true;
					this.LabelRowChanged(label);
					m_changingFocus = false;
				}
			}
			catch(Exception) { }
			return true;
		}

		//--------------------------------------------------------------------------------------
		private void OnPrintToolbarButtonItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
			//--------------------------------------------------------------------------------------
			try {
				// A null TargetGrid means the overview tab: the rich edit content is printed
				// through the component link, with the job's format name as document name.
				if (this.TargetGrid == null) {
					m_printableComponentLink.Component = this.m_richEditOverview;
					m_printableComponentLink.CreateDocument();
					// m_htmlDocumentName is set by GenerateDetailsReportHtml; it is empty when no
					// job could be read.
					m_printableComponentLink.PrintingSystem.Document.Name = this.m_htmlDocumentName;
					m_printableComponentLink.ShowPreviewDialog(this);
				}
				else if (this.TargetGrid == gridLabels.GridControl) {
					// On the labels tab the selected front and back rows are reprinted; the status
					// and message tabs print nothing.
					gridLabels.Reprint(gridLabels.GetSelectedFrontBacks());
				}
			}
			catch {
			}
		}

		//--------------------------------------------------------------------------------------
		private void OnCopyToolbarButtonItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
			//--------------------------------------------------------------------------------------
			try {
				// On the overview the whole report is copied; on a grid tab SGridView.Copy gets
				// true here and false from the copy-row button.
				if (this.TargetGrid == null) {
					CopyOverview();
				} else {
					GridView gridView = this.TargetGrid.MainView as GridView;
					SGridView.Copy(true, gridView);
				}
			}
			catch {
			}
		}

		//--------------------------------------------------------------------------------------
		private void OnCopyRowItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
			//--------------------------------------------------------------------------------------
			try {
				// The copy-row button is hidden on the overview, and does nothing there if it is
				// reached.
				if (this.TargetGrid != null) {
					GridView gridView = this.TargetGrid.MainView as GridView;
					SGridView.Copy(false, gridView);
				}
			}
			catch {
			}
		}

		#endregion

		#region ICatalogViewer Members

		//--------------------------------------------
		public bool UpdateFiltering() {
			//--------------------------------------------
			if (m_currentPrintJob == null) {
				// With no job the criteria is emptied and the method reports a change.
				m_currentPrintJobCriteria = string.Empty;
				return true;
			}

			string oldCriteria = m_currentPrintJobCriteria;
			string filterCriteria = string.Format(PrintJobCriteria, m_currentPrintJob.PrintJobID);

			// In search mode with no QueryLabelDataCriteria handler, m_currentPrintJobCriteria is
			// left as it was and the method reports no change.
			if(this.SearchMode) {
				if(this.QueryLabelDataCriteria != null) {
					m_currentPrintJobCriteria = filterCriteria + " And " + this.QueryLabelDataCriteria(m_currentPrintJob.PrintJobID);
				}
			}
			else {
				// Outside search mode the criteria is only the job filter; going from job 41 to 42
				// changes "[PrintJobID] = 41" to "[PrintJobID] = 42" and returns true.
				m_currentPrintJobCriteria = filterCriteria;
			}

			//Return true if the filtering has changed.
			return oldCriteria != m_currentPrintJobCriteria;
		}

		//--------------------------------------------
		public bool LoadDataSource() {
			//--------------------------------------------
			Type type = GetCurrentType();
			// Uses the criteria built by UpdateFiltering, so that must run first for the current
			// job.
			string criteria = m_currentPrintJobCriteria;

			// Use the following for databinding.
			if (type == typeof(LabelObject)) {
				// Only the labels tab excludes the MergeFields object type; when the lookup finds
				// no value, the job criteria is used unchanged.
				string objtypeCriteria = m_comboHelper.FindAssociatedValue(typeof(ObjectType), MergeFieldsText);

				if (!string.IsNullOrEmpty(objtypeCriteria)) {
					criteria = criteria + ObjectTypeCriteria + objtypeCriteria;
				}
			}

			// The same parsed criteria serves the main collection and the duplex collection below.
			CriteriaOperator op = CriteriaOperator.Parse(criteria);
			// Cleared first so a duplex source from an earlier job or tab never outlives this
			// load.
			m_duplexDataSource = null;
			m_dataSource = XpoCollectionUtility.CreateInstantFeedbackCollection(type, op);

			// Should we throw a the duplex datasource
			if(m_dataSource != null && TargetGrid.MainView == m_labelGridView) {
				// For the labels tab only, a LabelDetails server collection is built when the job
				// has blank pages or blank labels; OnPostAsyncLoadData reads it to characterize
				// duplex printing.
				if(DuplexLabelHelper.HasBlankPages(this.m_currentPrintJob.PrintJobID) || DuplexLabelHelper.HasBlankLabels(this.m_currentPrintJob.PrintJobID)) {
					m_duplexDataSource = XpoCollectionUtility.CreateServerCollection(typeof(LabelDetails), op);
				}
			}

			// False tells the caller no collection could be created for the current tab.
			return m_dataSource != null;
		}

		//------------------------------------------
		public void ExportMainView() {
			//------------------------------------------
		}

		#endregion

		//------------------------------------------
		private XPInstantFeedbackSource m_dataSource;
		//------------------------------------------
		private XPServerCollectionSource m_duplexDataSource;


		//------------------------------------------
		private ViewerPlugin m_plugin;
		//------------------------------------------
		private ReprintGridView m_labelGridView;
		//------------------------------------------
		private ImageComboPreQuery m_comboHelper;
		//------------------------------------------
		private DxPrintJobInfo m_currentPrintJob;
		//------------------------------------------
		private int m_currentLabelId = int.MinValue;
		//------------------------------------------
		private GridPopulatorEngine m_engine;
		//------------------------------------------
		private SGridBoolFormatter m_sideFormatter;
		//------------------------------------------

		private Dictionary<int, int> m_lastLabelFocusedRowId = new Dictionary<int, int>();

		//------------------------------------------
		private Dictionary<string, string> m_transformDictionary;
		//------------------------------------------
		private string m_currentPrintJobCriteria = string.Empty;
		//------------------------------------------
		private bool m_refreshingData;
		//------------------------------------------
		private bool m_labelBacks;
		//------------------------------------------
		private bool m_changingFocus;
		//------------------------------------------
		private string m_htmlString;
		//------------------------------------------
		private string m_htmlDocumentName;
		//------------------------------------------
		private bool m_engineRefreshing;
		//------------------------------------------
		private bool m_exporting;

		#region ISPopulateClient implementation

		//------------------------------------------
		public bool SetDataSource(GridControl grid) {
			//------------------------------------------
			grid.DataSource = m_dataSource;
			// Binds the collection made by LoadDataSource, which may be null; the result is always
			// true.
			return true;
		}

		//------------------------------------------
		public void OnPrePopulate() {
			//------------------------------------------
			try {
				// Stays true until OnPostAsyncLoadData, so DoFocusedRowChanged and
				// DisplayPrintedLabel raise nothing during the load.
				m_refreshingData = true;

				if (this.GetCurrentType() == typeof(LabelObject)) {
					if(this.m_currentPrintJob != null) {
						// A sheet with more than one label row or column gets a page grouping: 2
						// rows by 1 column shows page numbers, 1 by 1 groups by label number only.
						if(m_currentPrintJob.LabelRows > 1 || m_currentPrintJob.LabelColumns > 1) {
							SetPageVisible(true);
						} else {
							SetPageVisible(false);
						}
					} else {
						// With no job known the page column is shown.
						SetPageVisible(true);
					}
				}
			}
			catch { }
		}

		//------------------------------------------
		public void OnPostPopulate(bool bSuccess) {
			//------------------------------------------
		}

		//------------------------------------------
		public bool OnPreRefresh() {
			//------------------------------------------
			m_refreshingData = true;
			// Marks a refresh in progress for the same reason as OnPrePopulate; true lets the
			// refresh go ahead.
			return true;
		}

		//------------------------------------------
		public void OnPostRefresh() {
			//------------------------------------------
		}

		//------------------------------------------
		public void OnPostAsyncLoadData() {
			//------------------------------------------
			try {
				// Loading is over, so focus changes are handled again from here.
				m_refreshingData = false;

				bool hasBlankPage = false;

				if(m_duplexDataSource != null) {
					// With a duplex collection its rows are characterized directly and no sample
					// rows are needed.
					this.gridLabels.DuplexType = DuplexLabelHelper.CharacterizeDuplexType(XpoCollectionUtility.GetIList(m_duplexDataSource), null, null, out hasBlankPage);
				} else {
					LabelObject pageOneData = new LabelObject();
					LabelObject pageTwoData = new LabelObject();
					// Otherwise the grid's own rows are used, with two scratch LabelObjects passed
					// in for the first and second page data.
					this.gridLabels.DuplexType = DuplexLabelHelper.CharacterizeDuplexType(XpoCollectionUtility.GetIList(m_labelGridView.DataSource), pageOneData, pageTwoData, out hasBlankPage);
				}

				// The blank-page result decides below whether the grid gets the LabelDetails
				// source.
				this.gridLabels.HasBlankPages = hasBlankPage;

				this.gridLabels.HasAsyncDataSource = true;
				gridLabels.LabelDetailSource = null;
				// The duplex collection is handed over only when blank pages were found; otherwise
				// the grid has no detail source.
				if (hasBlankPage) {
					gridLabels.LabelDetailSource = this.m_duplexDataSource;
				}
				else {
					gridLabels.LabelDetailSource = null;
				}

				// Returns to the row remembered for this job; DisplayPrintedLabel does nothing
				// unless the labels grid is the target.
				DisplayPrintedLabel(TargetGrid, m_currentPrintJob.PrintJobID);

				// m_labelBacks is read by SetLabel to decide whether it can focus a detail row
				// directly.
				m_labelGridView.ResetLabelBacks();
				m_labelBacks = m_labelGridView.HasLabelBacks;

				// In search mode the first matching row is reported so the label list follows the
				// filtered result.
				if(this.SearchMode) {
					this.DoFocusedRowChanged();
				}

				// The toolbar reflects the newly loaded grid, for example disabling copy when it
				// came back empty.
				UpdateToolbar();
			}
			catch {
			}
		}
		#endregion


		/// <summary>
		/// Maps tab index to the persisted type that LoadDataSource loads; index 0 gives null, as
		/// in TargetGrid.
		/// </summary>
		private Type GetCurrentType() {
			switch (m_tabs.SelectedTabPageIndex) {
				case 1:
					return typeof(JobStatus);
				case 2:
					return typeof(PrintMessage);
				case 3:
					return typeof(LabelObject);
				default:
					return null;
			}
		}

		#region Invokable methods
		//-------------------------------------------
		internal void ClearSync() {
			//-------------------------------------------
			try {
				// Invoke blocks the calling thread until the grids are cleared on the UI thread.
				if (this.InvokeRequired) this.Invoke(new DelegateUpdate(this.ClearInvoked));
				else this.ClearInvoked();
			}
			catch (Exception) {
			}
		}

		//-------------------------------------------
		private void ClearInvoked() {
			//-------------------------------------------
			try {
				// With no current job, the next Populate for any job is not treated as a repeat of
				// this one.
				m_currentPrintJob = null;
				// Called directly because ClearInvoked already runs on the UI thread.
				ConfigureDetailsReport(NoDataText);

				// All three grids are emptied, not only the visible one.
				DxGridUtility.ClearGridSync(m_jobStatus);
				DxGridUtility.ClearGridSync(m_labels);
				DxGridUtility.ClearGridSync(m_printMessages);
			}
			catch (Exception) {
			}
		}

		//-------------------------------------------
		internal void Populate(DxPrintJobInfo printJob) {
			//-------------------------------------------
			try {
				//Added a check here that the connection to the database has been made.
				if (!XpoDatabaseConnection.Instance.Connected) {
					// Without a database connection nothing is loaded and the current view stays
					// as it is.
					return;
				}

				// Check for PrintJob Over written by calling GetPrintJob then populating.
				if (printJob != null && m_currentPrintJob != null && m_currentPrintJob.PrintJobID == printJob.PrintJobID) {
					// The same job again: the overview is rebuilt without the generating
					// placeholder, or the visible grid's data is refreshed.
					if (this.TargetGrid == null) {
						this.PopulateDetailsReport(false);
					}
					else {
						m_engine.Refresh();
					}

					return;
				}

				// A null job, as from a tab switch, keeps the current job.
				if (printJob != null) m_currentPrintJob = printJob;

				// The overview shows the generating text while the report is built in the
				// background.
				if (m_tabs.SelectedTabPageIndex == 0) {
					this.PopulateDetailsReport(true);
				}
				else if (this.TargetGrid != null && this.TargetGrid.DataSource != null) {
					// A grid already bound to data is refreshed rather than loaded from scratch.
					m_engine.Refresh();
				}
				else if (m_currentPrintJob == null) {
					// Nothing to load: no job yet and no data bound to the grid.
					return;
				}
				else {
					// First load of this grid for the current job.
					m_engine.Execute();
				}
			}
			catch (Exception) {
			}
		}

		//-------------------------------------------
		private void PopulateDetailsReport(bool showGenerating) {
			//-------------------------------------------
			try {
				//-------------------------------------------
				if(showGenerating) {
					// Invoke puts the placeholder up before the background work starts.
					this.Invoke(new DelegateString(this.ConfigureDetailsReport), GeneratingText);
				}

				if(m_currentPrintJob == null) {
					// BeginInvoke queues the NoData text without waiting.
					this.BeginInvoke(new DelegateString(this.ConfigureDetailsReport), NoDataText);
				} else {
					// The report is built on a thread-pool thread; GenerateDetailsReportHtml
					// marshals its result back to the UI thread.
					System.Threading.ThreadPool.QueueUserWorkItem(this.GenerateDetailsReportHtml);
				}
			}
			catch (Exception) {
			}
		}

		//----------------------------------------
		public void SetLabel(Seagull.DataViewer.DataAccess.Label label) {
			//----------------------------------------
			try {
				// Nothing to do when this label is already the current one.
				if (m_currentLabelId == label.PrintedLabelID) return;

				// True only while LabelRowChanged is being raised here, so a handler's own call
				// comes back unanswered.
				if (m_changingFocus) return;

				//Don't want to apply a new focus from the list item if we are moving
				//focus to the list item.

				m_currentLabelId = label.PrintedLabelID;

				// A result of -1 means the label has no row in this grid, for example another
				// job's label; m_currentLabelId is already updated by then.
				int detailIndex = DxGridUtility.GetRowIndexFromKey(m_labelGridView, "PrintedLabelID", m_currentLabelId);
				if (detailIndex == -1) return;

				// The coming FocusedRowChanged is swallowed so the move is not reported back.
				m_settingLabel = true;

				// Walks up from the detail row to its label group and from there to its page
				// group, when the page grouping is on.
				int detailGroupHandle = m_labelGridView.GetParentRowHandle(detailIndex);
				int pageGroupHandle = m_labelGridView.GetParentRowHandle(detailGroupHandle);

				//Determine which one of the group handles is the primary focus.  You can focus group handles, but not detail
				//row handles for some reason in the grid view.
				if (m_labelBacks && m_labelGridView.IsValidRowHandle(detailIndex)) {
					// With label backs present the detail row itself gets focus.
					m_labelGridView.FocusedRowHandle = detailIndex;
				} else if (m_labelGridView.IsValidRowHandle(pageGroupHandle) && !m_labelGridView.GetRowExpanded(pageGroupHandle)) {
					// A collapsed page group is focused as it is, since its rows are not visible;
					// a label on collapsed page 2 lands on page 2's group row.
					m_labelGridView.FocusedRowHandle = pageGroupHandle;
				} else	if ( m_labelGridView.IsValidRowHandle(detailGroupHandle)) {
					// Otherwise the label's group row is focused, then the detail row as the last
					// choice.
					m_labelGridView.FocusedRowHandle = detailGroupHandle;
				} else if ( m_labelGridView.IsValidRowHandle(detailIndex)) {
					m_labelGridView.FocusedRowHandle = detailIndex;
				}

				//Clear the selection by default unless told otherwise.
				m_labelGridView.ClearSelection();
				// Leaves exactly one selected row: the one just focused.
				m_labelGridView.SelectRow(m_labelGridView.FocusedRowHandle);
			}
			catch { }
			
		}
		#endregion

		//-------------------------------------------
		private void UpdateDetailSearchFilter(long printJobID) {
			//-------------------------------------------
			if (this.SearchMode) {
				// In search mode the filter is applied straight to the grid's data source,
				// combining the job criteria with the search criteria.
				if (this.QueryLabelDataCriteria != null) {
					XpoCollectionUtility.ApplyFilterCriteriaToDataSource(gridLabels.DataSource, m_currentPrintJobCriteria + " And " + this.QueryLabelDataCriteria(printJobID));
					// While the plugin itself is refreshing, the focus report is left to the load
					// that follows.
					if (!m_plugin.IsRefreshing) {
						this.DoFocusedRowChanged();
					}
				}
			}
			else {
				// The printJobID argument is read only in search mode, so the 0 passed when
				// leaving search mode is never used.
				XpoCollectionUtility.ApplyFilterCriteriaToDataSource(gridLabels.DataSource, m_currentPrintJobCriteria);
			}
		}

		//-------------------------------------------
		private void DisplayPrintedLabel(GridControl grid, int printJobId) {
			//-------------------------------------------
			if (grid == null || grid.MainView != m_labelGridView || !m_lastLabelFocusedRowId.ContainsKey(printJobId)) return;

			try {
				// Handle stored by DoFocusedRowChanged the last time this job was shown.
				int rowHandle = m_lastLabelFocusedRowId[printJobId];

				// When the handle is past the row count, its page group is expanded so the row can
				// be reached; handle 12 with 8 rows counted expands that group.
				if (m_labelGridView.RowCount < rowHandle) {
					int detailGroupHandle = m_labelGridView.GetParentRowHandle(rowHandle);
					int pageGroupHandle = m_labelGridView.GetParentRowHandle(detailGroupHandle);
					if (m_labelGridView.IsValidRowHandle(pageGroupHandle)) {
						m_labelGridView.ExpandGroupRow(pageGroupHandle, true);
					}
				}

				// Setting focus raises FocusedRowChanged, which is handled like any other focus
				// move.
				m_labelGridView.FocusedRowHandle = rowHandle;
				m_labelGridView.ClearSelection();
				m_labelGridView.SelectRow(m_labelGridView.FocusedRowHandle);

				LabelObject label = new LabelObject();
				bool found = false;
				// Without an instant-feedback source the row object is read directly; otherwise it
				// is copied into the new LabelObject.
				if (m_dataSource == null) {
					label = m_labelGridView.GetRow(m_labelGridView.FocusedRowHandle) as LabelObject;
					found = label != null;
				}
				else {
					found = DxGridUtility.GetGridRowAsObject(m_labelGridView, m_labelGridView.FocusedRowHandle, label);
				}

				// Only raised when not loading and a row was found, with m_changingFocus guarding
				// SetLabel as in DoFocusedRowChanged.
				if (!m_refreshingData && found && LabelRowChanged != null) {
					m_changingFocus = true;
					this.LabelRowChanged(label);
					m_changingFocus = false;
				}
			}
			catch { }
		}

		//-------------------------------------------
		private void SetPageVisible(bool visible) {
			//-------------------------------------------
			m_labelGridView.Columns["PrintedPageNumber"].Visible = visible;

			// Visible: grouped by page then label number, so page 1 holds its labels and their
			// objects.
			if (visible) {
				m_labelGridView.Columns["PrintedPageNumber"].GroupIndex = 0;
				m_labelGridView.Columns["JobLabelNumber"].GroupIndex = 1;
			}
			else {
				// Hidden: grouped by label number only, and the page column leaves the grouping
				// with GroupIndex -1.
				m_labelGridView.Columns["JobLabelNumber"].GroupIndex = 0;
				m_labelGridView.Columns["PrintedPageNumber"].GroupIndex = -1;
			}
		}

		//-------------------------------------------
		private void GenerateDetailsReportHtml(object state) {
			//-------------------------------------------
			try {
				// Runs on a thread-pool thread and reads the full PrintJob for the current job ID
				// from the database.
				PrintJob printJob = PrintJob.GetPrintJob(m_currentPrintJob.PrintJobID, XpoDatabaseConnection.Instance);
				// Cleared first so a job that cannot be read leaves no stale print document name.
				m_htmlDocumentName = string.Empty;

				// A job missing from the database shows the NoData placeholder.
				if (printJob == null) {
					this.Invoke(new DelegateString(this.ConfigureDetailsReport), NoDataText);
					return;
				}

				m_htmlDocumentName = printJob.FormatName;

				// Serialize the print job and label each known node with its localized title.
				XmlSerializer serializer = new XmlSerializer(typeof(PrintJob));
				// The print job is serialized to an XML string and loaded into a document so its
				// nodes can be edited.
				StringBuilder xml = new StringBuilder();
				StringWriter xmlWriter = new StringWriter(xml);
				serializer.Serialize(xmlWriter, printJob);

				XmlDocument document = new SafeXmlDocument();
				document.LoadXml(xml.ToString());
				// A template attribute; a fresh clone is appended to each node so every node gets
				// its own Title.
				XmlAttribute titleAttribute = document.CreateAttribute("Title");

				// Only children of the PrintJob root element are labelled.
				foreach (XmlNode rootNode in document.ChildNodes) {
					if (rootNode.Name != "PrintJob") continue;

					foreach (XmlNode node in rootNode.ChildNodes) {
						// Nodes without attributes, such as text nodes, and names not in the
						// dictionary keep no title and are not changed.
						if (node.Attributes == null || !m_transformDictionary.ContainsKey(node.Name)) continue;

						if (node.Name == "LabelHeight" || node.Name == "LabelWidth") {
							try {
								// Width and height are stored as integer units and shown as a unit
								// string; a value that does not parse is left as it is.
								int units = int.Parse(node.InnerText, System.Globalization.NumberStyles.Integer);
								node.InnerText = GeneralPreferences.GetUnitString(units);
							}
							catch { }
						}
						else if (node.Name == "SerializedCopies" || node.Name == "IdenticalCopies") {
							int copies = 0;
							// A copy count of 0 is shown as set by the data source; other numbers
							// are kept.
							if (int.TryParse(node.InnerText, out copies) && copies == 0) {
								node.InnerText = BtStrings.IDS_SET_BY_DATA_SOURCE;
							}
						}

						XmlAttribute title = titleAttribute.Clone() as XmlAttribute;
						// The title text comes from the dictionary, so it follows the language it
						// was last built in.
						title.Value = m_transformDictionary[node.Name];
						node.Attributes.Append(title);
					}
				}

				// Transform into html
				XslCompiledTransform transform = new XslCompiledTransform();
				// A null stream makes XmlReader.Create throw, and the catch below shows NoData.
				Stream xslStream = LoadXslFromResources();
				XmlReader xslReader = XmlReader.Create(xslStream);
				transform.Load(xslReader);

				StringBuilder html = new StringBuilder();
				XmlWriter htmlWriter = XmlWriter.Create(html);
				// The transform writes its HTML into the StringBuilder through this writer.
				transform.Transform(document, htmlWriter);
				xslStream.Dispose();

				// BeginInvoke hands the finished HTML to the UI thread without waiting.
				this.BeginInvoke(new DelegateString(this.ConfigureDetailsReport), html.ToString());
			}
			catch (Exception) {
				// Any failure while building the report shows NoData instead.
				this.Invoke(new DelegateString(this.ConfigureDetailsReport), NoDataText);
			}
		}

		//-------------------------------------------
		private void ConfigureDetailsReport(string html) {
			//-------------------------------------------
			try {
				try {
					// Setting the same HTML again is skipped; the return leaves the method, so the
					// toolbar is not updated either.
					if (m_htmlString == html) return;
					m_htmlString = html;

					// The tag marks whether the overview holds only a placeholder text.
					if (html == GeneratingText || html == NoDataText) {
						// Tag marks whether only placeholder text is shown; IsOverviewReportEmpty
						// reads it to disable the toolbar on the overview.
						m_richEditOverview.Tag = true;
					}
					else {
						m_richEditOverview.Tag = false;
					}

					m_richEditOverview.HtmlText = html;
				}
				catch (Exception) { }

				// Outside the inner try so the toolbar is updated even when loading the HTML
				// fails.
				UpdateToolbar();
			}
			catch { }
		}

		//-------------------------------------------
		private bool IsOverviewReportEmpty() {
			//-------------------------------------------
			try {
				// Before any report or placeholder was ever set, Tag is null and the overview
				// counts as not empty.
				if (m_richEditOverview.Tag == null) return false;
				return (bool)m_richEditOverview.Tag;
			}
			catch {
				return false;
			}
		}

		public void SaveState() {
            // CreateSubKey opens the key or makes it if missing.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPath)) {
                try {
                    if (key == null) return;

                    // The tab index is saved so LoadState can reopen the same tab.
                    key.SetValue("CurrentTab", m_tabs.SelectedTabPageIndex);

                    string registryPath = RegistryPath + @"\";

                    // Each layout goes under RegistryPath plus the view name, for example
                    // ...\Details\m_gridViewJobStatus.
                    m_jobStatus.MainView.SaveLayoutToRegistry(registryPath + m_jobStatus.MainView.Name);
                    m_printMessages.MainView.SaveLayoutToRegistry(registryPath + m_printMessages.MainView.Name);
                    m_labels.MainView.SaveLayoutToRegistry(registryPath + m_labels.MainView.Name);
                }
                catch (Exception) { }
            }
		}

		public void LoadState() {
            // OpenSubKey returns null when nothing was ever saved, and then nothing is restored.
            using(RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryPath)) {
                try {
                    if (key == null) return;

                    // CurrentTab is read first; any exception here or below ends the restore at
                    // that point.
                    m_tabs.SelectedTabPageIndex = (Int32)key.GetValue("CurrentTab");

                    string registryPath = RegistryPath + @"\";

                    // Each layout is read from the same view-named subkey that SaveState writes.
                    m_jobStatus.MainView.RestoreLayoutFromRegistry(registryPath + m_jobStatus.MainView.Name);
                    m_printMessages.MainView.RestoreLayoutFromRegistry(registryPath + m_printMessages.MainView.Name);
                    m_labels.MainView.RestoreLayoutFromRegistry(registryPath + m_labels.MainView.Name);
                }
                catch (Exception) { }
            }
		}

		#region ILocalizable Members

		//---------------------------------------------------------------------
		public void Localize(System.Globalization.CultureInfo culture) {
			//---------------------------------------------------------------------
			try {
				// Marshals onto the UI thread when the language change arrives from another
				// thread.
				if (this.InvokeRequired) {
					this.Invoke(new DelegateCulture(this.LocalizeInvoked), culture);
				}
				else {
					this.LocalizeInvoked(culture);
				}
			}
			catch { }
		}

		//---------------------------------------------------------------------
		private void LocalizeInvoked(System.Globalization.CultureInfo culture) {
			//---------------------------------------------------------------------
			NonResourceManagerLocalize();
			// UiHelper.Localize reapplies this control's resources for the new culture.
			UiHelper.Localize(this, typeof(Details), culture, false);
            // Rebuilds the overview so its titles and values follow the new language, showing
            // NoData when there is no job.
            PopulateDetailsReport(true);

			// Combo display texts are read again in the new language.
			m_comboHelper.PopulateSync();

			DxGridUtility.LocalizeGrid(m_jobStatus, typeof(Details));
			DxGridUtility.LocalizeGrid(m_labels, typeof(Details));
			DxGridUtility.LocalizeGrid(m_printMessages, typeof(Details));

			// Items[0] of each supertip is its title and Items[1] its body, matching the resource
			// names the designer assigned; UpdateToolbar later overwrites the copy and print texts
			// for the current tab.
			ComponentResourceManager resources = UiHelper.GetResourceManager(typeof(Details));
			resources.ApplyResources(this.m_copyToolbarButton.SuperTip.Items[0], "toolTipTitleItem2");
			resources.ApplyResources(this.m_copyToolbarButton.SuperTip.Items[1], "toolTipItem2");

			resources.ApplyResources(this.barButtonItem1.SuperTip.Items[0], "toolTipTitleItem1");
			resources.ApplyResources(this.barButtonItem1.SuperTip.Items[1], "toolTipItem1");

			resources.ApplyResources(this.m_printToolbarButton.SuperTip.Items[0], "toolTipTitleItem3");
			resources.ApplyResources(this.m_printToolbarButton.SuperTip.Items[1], "toolTipItem3");
			// Tab captions are localized last.
			DxGridUtility.LocalizeTabs(m_tabs, typeof(Details));
		}

		//---------------------------------------------------------------------
		public void NonResourceManagerLocalize() {
			//---------------------------------------------------------------------

			InitializeTransformDictionary();

			// Refreshes the back and front captions used by the Side column.
			m_sideFormatter.Localize();

			//Grid Nav Bars
			m_jobStatus.EmbeddedNavigator.TextStringFormat = BtStrings.IDS_STATUS_TEXT_STRING_FORMAT;
			// Each grid's navigator gets its own record-count format.
			m_printMessages.EmbeddedNavigator.TextStringFormat = BtStrings.IDS_MESSAGE_TEXT_STRING_FORMAT;
			m_labels.EmbeddedNavigator.TextStringFormat = BtStrings.IDS_OBJECT_TEXT_STRING_FORMAT;

			//Empty Messages
			m_gridViewJobStatus.EmptyMessage = BtStrings.IDS_NO_DATA;
			// Replaces the designer's English empty-grid text.
			m_gridViewPrintMessages.EmptyMessage = BtStrings.IDS_NO_DATA;
			gridLabels.EmptyMessage = BtStrings.IDS_NO_DATA;
			gridView5.EmptyMessage = BtStrings.IDS_NO_DATA;
		}

		#endregion

		#region Initialization

		//---------------------------------------------------------------------
		private void InitializeComboHelper() {
			//---------------------------------------------------------------------
			m_comboHelper = new ImageComboPreQuery();

			// Each enum type is tied to the combo items that display it, so the helper can fill
			// them from the database.
			m_comboHelper.RegisterType(typeof(MessageSeverity), m_severityComboEdit.Items);
			m_comboHelper.RegisterType(typeof(JobState), m_jobStatusDescriptionComboEdit.Items);
			m_comboHelper.RegisterType(typeof(ObjectType), m_objectTypeComboEditLabels.Items);

			// Severity and job state get image-index callbacks; ObjectType has none, so its items
			// carry no icon.
			m_comboHelper.RegisterDelegate(typeof(MessageSeverity), new DelegateImageIndex(DetermineSeverityImageIndex));
			m_comboHelper.RegisterDelegate(typeof(JobState), new DelegateImageIndex(DetermineJobStateImageIndex));

			// These views and columns display the severity and job state values.
			m_comboHelper.RegisterView(m_gridViewJobStatus, _gridStatusColStatus);
			m_comboHelper.RegisterView(m_gridViewPrintMessages, _gridPrintMsgColSeverity);
		}

		#endregion

		#region Html Support Methods

		//---------------------------------------------------------------------
		private Stream LoadXslFromResources() {
			//---------------------------------------------------------------------
			try
			{
				// Facilitates easy customization of report
				string xslString = "";
				byte[] xslBytes = null;
				// A PrintJobDetails.xsl in the application folder takes precedence over the
				// embedded copy.
				string customXslPath = Application.StartupPath + "\\PrintJobDetails.xsl";

				if (File.Exists(customXslPath))
				{
					using (FileStream fileStream = new FileStream(customXslPath, FileMode.Open, FileAccess.Read))
					{
						using (StreamReader reader = new StreamReader(fileStream))
						{
							xslString = reader.ReadToEnd();
							reader.Close();
						}
						fileStream.Close();
					}
					// The text is re-encoded as UTF-16 into a new MemoryStream, which the caller
					// disposes after loading the transform.
					xslBytes = Encoding.Unicode.GetBytes(xslString);
					return new MemoryStream(xslBytes);
				}

				// The embedded stylesheet is found by its manifest resource name.
				using (Stream resource = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Seagull.DataViewer.BarTender.Resources.PrintJobDetails.xsl"))
				{
					xslString = String.Empty;
					using (StreamReader reader = new StreamReader(resource))
					{
						xslString = reader.ReadToEnd();
						reader.Close();
					}
					resource.Close();
					// The embedded copy is re-encoded the same way as the file copy.
					xslBytes = Encoding.Unicode.GetBytes(xslString);
					return new MemoryStream(xslBytes);
				}
			}
			catch {
				// Any failure returns null, which ends report generation with the NoData text.
				return null;
			}
		}


		#endregion

		//-----------------------------------------
		private void InitializeTransformDictionary() {
			//-----------------------------------------
			m_transformDictionary = new Dictionary<string, string>();
			// Keys are element names produced by serializing PrintJob; values are localized
			// titles, and only nodes named here get a Title in the report.
			m_transformDictionary["FormatPath"] = BtStrings.IDS_FORMATPATH;
			m_transformDictionary["FormatName"] = BtStrings.IDS_FORMATNAME;
			m_transformDictionary["Revision"] = BtStrings.IDS_DOCUMENT_REVISION;
			m_transformDictionary["ServerName"] = BtStrings.IDS_SERVERNAME;
			m_transformDictionary["FormatModifiedDateTime"] = BtStrings.IDS_FORMATMODIFIEDTIME;
			m_transformDictionary["SpoolerID"] = BtStrings.IDS_SPOOLERID;
			m_transformDictionary["CreatedTime"] = BtStrings.IDS_CREATED_TIME;
			m_transformDictionary["CurrentJobStatus"] = BtStrings.IDS_LAST_STATUS;
			m_transformDictionary["CurrentJobStatusTime"] = BtStrings.IDS_CURRENTJOBSTATUSTIME;
			m_transformDictionary["VersionDescription"] = BtStrings.IDS_BARTENDERVERSION;
			m_transformDictionary["JobName"] = BtStrings.IDS_JOB_NAME;
			m_transformDictionary["UserName"] = BtStrings.IDS_USERNAME;
			m_transformDictionary["PrinterName"] = BtStrings.IDS_PRINTER;
			m_transformDictionary["PrinterModel"] = BtStrings.IDS_MODEL;
			m_transformDictionary["PrinterComment"] = BtStrings.IDS_COMMENT;
			m_transformDictionary["PrinterPort"] = BtStrings.IDS_PORT;

			// A new dictionary is made each time, so a language change replaces every title at
			// once.
			m_transformDictionary["CommandLine"] = BtStrings.IDS_COMMANDLINE;
			// Both copy counts are also checked for 0 in GenerateDetailsReportHtml.
			m_transformDictionary["IdenticalCopies"] = BtStrings.IDS_IDENTICALCOPIES;
			m_transformDictionary["SerializedCopies"] = BtStrings.IDS_SERIALIZEDCOPIES;
			m_transformDictionary["TotalLabels"] = BtStrings.IDS_TOTALLABELS;
			m_transformDictionary["TotalPages"] = BtStrings.IDS_TOTALPAGES;
			// Width and height are also converted from integer units when the report is built.
			m_transformDictionary["LabelWidth"] = BtStrings.IDS_LABELWIDTH;
			m_transformDictionary["LabelHeight"] = BtStrings.IDS_LABELHEIGHT;
			m_transformDictionary["LabelRows"] = BtStrings.IDS_LABELROWS;
			m_transformDictionary["LabelColumns"] = BtStrings.IDS_LABELCOLUMNS;

			// The report gets only the keys listed here; a new PrintJob element needs an entry to
			// show a title.
			m_transformDictionary["AllowFormatCaching"] = BtStrings.IDS_ALLOWFORMATCACHING;
			m_transformDictionary["AllowGraphicCaching"] = BtStrings.IDS_ALLOWGRAPHICCACHING;
			m_transformDictionary["AllowSerialization"] = BtStrings.IDS_ALLOWSERIALIZATION;
			m_transformDictionary["AllowStaticGraphics"] = BtStrings.IDS_ALLOWSTATICGRAPHICS;
			m_transformDictionary["AllowStaticObjects"] = BtStrings.IDS_ALLOWSTATICOBJECTS;
			m_transformDictionary["AllowVariableDataOptimization"] = BtStrings.IDS_ALLOWVARIABLEDATAOPTIMIZATION;
			m_transformDictionary["WarnWhenUsingTrueTypeFonts"] = BtStrings.IDS_WARNWHENUSINGTRUETYPE;
			m_transformDictionary["TrueTypeText"] = BtStrings.IDS_TRUETYPETEXT;
			m_transformDictionary["Unsupported1DBarCodes"] = BtStrings.IDS_UNSUPPORTED_1D_BAR_CODES;
			m_transformDictionary["Unsupported2DBarCodes"] = BtStrings.IDS_UNSUPPORTED_2D_BAR_CODES;
			m_transformDictionary["Lines"] = BtStrings.IDS_LINES;
			m_transformDictionary["Boxes"] = BtStrings.IDS_BOXES;
			m_transformDictionary["Ellipses"] = BtStrings.IDS_ELLIPSES;

			// These titles label the media-handling entries of the serialized job.
			m_transformDictionary["Action"] = BtStrings.IDS_ACTION;
			m_transformDictionary["MediaHandlingItemName"] = BtStrings.IDS_DATA_ITEM_NAME;
			m_transformDictionary["DataItemType"] = BtStrings.IDS_ITEMTYPE;
			m_transformDictionary["MediaHandlingIgnoreCase"] = BtStrings.IDS_IGNORECASE;
			m_transformDictionary["MediaHandlingNumberLabels"] = BtStrings.IDS_NUMBERLABELS;
			m_transformDictionary["Occurrence"] = BtStrings.IDS_OCCURRENCE;

			// These titles label the job's print option entries.
			m_transformDictionary["LogPrintJob"] = BtStrings.IDS_LOGPRINTJOB;
			m_transformDictionary["AutoPrintAgain"] = BtStrings.IDS_AUTOPRINTAGAIN;
			m_transformDictionary["EnablePrinterCodeModifier"] = BtStrings.IDS_ENABLEDPRINTERCODEMODIFIER;
			m_transformDictionary["PrintToFile"] = BtStrings.IDS_PRINTTOFILE;
			m_transformDictionary["PrintOnBothSides"] = BtStrings.IDS_PRINTDUPLEX;
			m_transformDictionary["PrintToFileFilename"] = BtStrings.IDS_PRINTTOFILEFILENAME;
			m_transformDictionary["ShowPrinterCode"] = BtStrings.IDS_SHOWPRINTERCODE;
			m_transformDictionary["EnablePrompting"] = BtStrings.IDS_ENABLEPROMPTING;
			m_transformDictionary["RefreshDatabases"] = BtStrings.IDS_REFRESHDATABASES;
		}

		#region Copy

		//---------------------------------------------------------------------
		private void UpdateToolbar() {
			//---------------------------------------------------------------------
			try {
				// Invoke blocks the caller until the toolbar is updated on the UI thread.
				if (this.InvokeRequired) this.Invoke(new DelegateUpdate(this.UpdateToolbarInvoked));
				else this.UpdateToolbarInvoked();
			}
			catch { }
		}

		//---------------------------------------------------------------------
		private void UpdateToolbarInvoked() {
			//---------------------------------------------------------------------
			try {
				// Layout is suspended while several bar items change, and the inner try lets
				// ResumeLayout run even if one of those changes fails.
				base.SuspendLayout();
				try {
					//---------------------------
					//Check for Valid Reprint
					this.CheckForValidReprint();
					//---------------------------

					if (this.TargetGrid == null) {
                        // The overview's buttons stay disabled while it shows only the generating
                        // or NoData text.
                        if (IsOverviewReportEmpty()) {
                            barButtonItem1.Enabled = false;
                            m_copyToolbarButton.Enabled = false;
                            m_printToolbarButton.Enabled = false;
                        }
                        else {
                            barButtonItem1.Enabled = true;
                            m_copyToolbarButton.Enabled = true;
                            m_printToolbarButton.Enabled = true;
                        }

                        // The copy-row button is hidden on the overview, since there are no rows
                        // there.
                        m_printToolbarButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                        m_copyToolbarButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                        barButtonItem1.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                        // Tooltips describe copying and printing the whole report.
                        DxGridUtility.SetSupertipText(m_copyToolbarButton.SuperTip, BtStrings.IDS_COPY, BtStrings.IDS_COPY_REPORT_TOOLTIP);
                        DxGridUtility.SetSupertipText(m_printToolbarButton.SuperTip, BtStrings.IDS_PRINT, BtStrings.IDS_PRINT_DETAIL_TOOLTIP);
					}
					else {
                        // An empty grid disables all three buttons, including a print button
                        // CheckForValidReprint had just enabled.
                        if (DxGridUtility.IsGridEmpty(this.TargetGrid)) {
                            barButtonItem1.Enabled = false;
                            m_copyToolbarButton.Enabled = false;
                            m_printToolbarButton.Enabled = false;
                        }
                        else {
                            // Copy and copy-row work on any row, so they are enabled whenever the
                            // grid has rows.
                            barButtonItem1.Enabled = true;
                            m_copyToolbarButton.Enabled = true;
                            // Reprint stays as CheckForValidReprint set it for the focused row.
                            this.CheckForValidReprint();
                        }

						// The visible grid's view decides which buttons show and what their
						// tooltips say.
						GridView gridView = this.TargetGrid.MainView as GridView;

						// Status rows cannot be printed, so the print button is hidden.
						if (gridView == m_gridViewJobStatus) {
                            barButtonItem1.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                            m_copyToolbarButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                            m_printToolbarButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            DxGridUtility.SetSupertipText(m_copyToolbarButton.SuperTip, BtStrings.IDS_COPY_CELL, BtStrings.IDS_COPY_CELL_TOOLTIP);
						}
						else if (gridView == m_gridViewPrintMessages) {
                            // Message rows cannot be printed either.
                            barButtonItem1.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                            m_copyToolbarButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                            m_printToolbarButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            DxGridUtility.SetSupertipText(m_copyToolbarButton.SuperTip, BtStrings.IDS_COPY_CELL, BtStrings.IDS_COPY_CELL_TOOLTIP);
						}
						else if (gridView == gridLabels) {
                            // Only the labels grid shows the print button, with reprint tooltips.
                            barButtonItem1.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                            m_copyToolbarButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                            m_printToolbarButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                            DxGridUtility.SetSupertipText(m_copyToolbarButton.SuperTip, BtStrings.IDS_COPY_CELL, BtStrings.IDS_COPY_CELL_TOOLTIP);
                            DxGridUtility.SetSupertipText(m_printToolbarButton.SuperTip, BtStrings.IDS_REPRINT, BtStrings.IDS_REPRINT_CONTEXT_TOOLTIP);
						}
					}
				} catch { }
				// Resumed after the inner try so layout never stays suspended.
				base.ResumeLayout();
			}
			catch { }
		}

		//---------------------------------------------------------------------
		private static string DecorateText(string text) {
			//---------------------------------------------------------------------
            return string.Format("<html><body><font style=font:12px/1.0;font-family:\"Tahoma\", \"Bitstream Vera Sans\", Verdana, Helvetica, sans-serif> {0}<//font><//body><//html>", 
                                        text);
		}

		//---------------------------------------------------------------------
		public static string GeneratingText { get { return DecorateText(BtStrings.IDS_GENERATING); } }
		//---------------------------------------------------------------------
		public static string NoDataText { get { return DecorateText(BtStrings.IDS_NO_DATA); } }
		#endregion

		//---------------------------------------------------------------------
		private void CopyOverview() {
			//---------------------------------------------------------------------
			try {
				// The clipboard is emptied first, then the entire overview document range is
				// copied.
				Clipboard.Clear();
				m_richEditOverview.Document.Copy(m_richEditOverview.Document.Range);
			} catch {}
		}

		/// <summary>
		/// The job status view's flag serves as the one value; the setter keeps all three views in
		/// step.
		/// </summary>
		public bool SearchMode {
			get { return this.m_gridViewJobStatus.SearchMode; }
			set {
				// Setting the current value again does nothing.
				if (this.SearchMode == value) return;

				// All three grid views get the same mode.
				this.m_gridViewJobStatus.SearchMode = value;
				this.m_gridViewPrintMessages.SearchMode = value;
				this.gridLabels.SearchMode = value;

				//Resets the print job inorder to cause a refresh of the grids once out of search mode
				if (value) m_currentPrintJob = null;

				// Leaving search mode reapplies the plain job criteria to the labels grid.
				if (!value) this.UpdateDetailSearchFilter(0);
			}
		}

		private void CheckForValidReprint() {
			// Labels can only be reprinted from the objects tab and only for reprintable rows.

			if (m_tabs.SelectedTabPage == m_xtpTemplateObjects && !this.gridLabels.IsRowReprintable(this.gridLabels.FocusedRowHandle)) {
                // On the objects tab, a focused row that is not reprintable disables the print
                // button.
                m_printToolbarButton.Enabled = false;
			}
			else {
                // On every other tab it is enabled here, and UpdateToolbarInvoked hides or
                // disables it where it does not apply.
                m_printToolbarButton.Enabled = true;
			}
		}


        //----------------------------------------
        private int DetermineJobStateImageIndex(string resourceName, string fallbackValue) {
            //----------------------------------------
            switch (fallbackValue) {
                // The icon is chosen from the English fallback text; resourceName is not used, and
                // several active states share the start icon.
                case "Creating": 			    return (int)ImageCollectionIndex.PrintStart;
                case "Queued": 				    return (int)ImageCollectionIndex.PrintStart;
                case "Sending": 			    return (int)ImageCollectionIndex.PrintStart;
                case "Resumed" :			    return (int)ImageCollectionIndex.PrintStart;
                case "Paused" :				    return (int)ImageCollectionIndex.PrintPause;
                case "Sent" :			        return (int)ImageCollectionIndex.PrintComplete;
                case "Sent (Printing Verified)":return (int)ImageCollectionIndex.PrintComplete;
                case "Cancelled" :		        return (int)ImageCollectionIndex.PrintCancel;
                case "Error" :				    return (int)ImageCollectionIndex.PrintError;
                case "Unknown" :			    return (int)ImageCollectionIndex.PrintUnknown;
            }

            // Any other text gives -1, which in an image combo item means no image.
            return -1;
        }

        //----------------------------------------
        private int DetermineSeverityImageIndex(string resourceName, string fallbackValue) {
			//----------------------------------------
			switch (fallbackValue) {
				// Matches the error, warning, information order in which the constructor adds
				// m_messageIcons.
				case "Error" :					
					return 0;
				case "Warning" :			
					return 1;
				case "Information" :		
					return 2;
				// Verbose messages share the information icon.
				case "Verbose" :			
					return 2;
				default :
					return -1;
			}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// The container holds the bar manager, the image collections and the printing
			// components created with it in InitializeComponent.
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Details));
			DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
			this.m_tabs = new Seagull.BtSystem.DevExpressUtil.SXtraTabControl();
			this.m_xtpOverview = new DevExpress.XtraTab.XtraTabPage();
			this.m_richEditOverview = new DevExpress.XtraRichEdit.RichEditControl();
			this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
			this.m_toolbar = new DevExpress.XtraBars.Bar();
			this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
			this.m_copyToolbarButton = new DevExpress.XtraBars.BarButtonItem();
			this.m_printToolbarButton = new DevExpress.XtraBars.BarButtonItem();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.m_toolbarIcons = new DevExpress.Utils.ImageCollection(this.components);
			this.m_xtpStatusHistory = new DevExpress.XtraTab.XtraTabPage();
			this.m_jobStatus = new Seagull.BtSystem.DevExpressUtil.SGridControl();
			this.m_gridViewJobStatus = new Seagull.BtSystem.DevExpressUtil.SGridView();
			this._gridStatusColTime = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemTimeEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
			this._gridStatusColStatus = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_jobStatusDescriptionComboEdit = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
			this.m_statusIcons = new DevExpress.Utils.ImageCollection(this.components);
			this._gridStatusColTimeUTC = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemTimeEdit4 = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
			this._gridStatusColDescription = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_statusDescription = new Seagull.BtSystem.DevExpressUtil.SRepositoryItemMemoExEdit();
			this.m_xtpJobMessages = new DevExpress.XtraTab.XtraTabPage();
			this.m_printMessages = new Seagull.BtSystem.DevExpressUtil.SGridControl();
			this.m_gridViewPrintMessages = new Seagull.BtSystem.DevExpressUtil.SGridView();
			this._gridPrintMsgColSeverity = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_severityComboEdit = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
			this.m_messageIcons = new DevExpress.Utils.ImageCollection(this.components);
			this._gridPrintMsgColMessage = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_memoEditPrintMessage = new Seagull.BtSystem.DevExpressUtil.SRepositoryItemMemoExEdit();
			this._gridPrintMsgColTime = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemTimeEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
			this._gridPrintMsgColCategory = new DevExpress.XtraGrid.Columns.GridColumn();
			this._gridPrintMsgColResponse = new DevExpress.XtraGrid.Columns.GridColumn();
			this._gridPrintMsgColApplication = new DevExpress.XtraGrid.Columns.GridColumn();
			this._gridPrintMsgColAppVersion = new DevExpress.XtraGrid.Columns.GridColumn();
			this._gridPrintMsgColComputer = new DevExpress.XtraGrid.Columns.GridColumn();
			this._gridPrintMsgColID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
			this._gridPrintMsgColTimeUTC = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemTimeEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
			this.m_responseComboEdit = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
			this.m_typeComboEdit = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
			this.m_appVersionCombo = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
			this.m_appNameCombo = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
			this.m_xtpTemplateObjects = new DevExpress.XtraTab.XtraTabPage();
			this.m_labels = new Seagull.BtSystem.DevExpressUtil.SGridControl();
			this.gridLabels = new Seagull.DataViewer.BarTender.ReprintGridView();
			this.labelsGridPageNumberCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
			this.labelsGridLabelNumberCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
			this.labelsGridPageLabelNumCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit4 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
			this.labelsGridNameCol = new DevExpress.XtraGrid.Columns.GridColumn();
			this.labelsGridTypeCol = new DevExpress.XtraGrid.Columns.GridColumn();
			this.labelsGridSideCol = new DevExpress.XtraGrid.Columns.GridColumn();
			this.labelsGridValueCol = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_objectStringEdit = new Seagull.BtSystem.DevExpressUtil.SRepositoryItemMemoExEdit();
			this.labelsGridIDCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit5 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
			this.m_objectTypeComboEditLabels = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
			this.gridView5 = new Seagull.BtSystem.DevExpressUtil.SGridView();
			this.gridColumn17 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn18 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn19 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_labelPreviewChildGridItem = new DevExpress.XtraEditors.Repository.RepositoryItemImageEdit();
			this.m_printingSystem = new DevExpress.XtraPrinting.PrintingSystem(this.components);
			this.m_printableComponentLink = new DevExpress.XtraPrinting.PrintableComponentLink(this.components);
			((System.ComponentModel.ISupportInitialize)(this.m_tabs)).BeginInit();
			this.m_tabs.SuspendLayout();
			this.m_xtpOverview.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_toolbarIcons)).BeginInit();
			this.m_xtpStatusHistory.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_jobStatus)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gridViewJobStatus)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_jobStatusDescriptionComboEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_statusIcons)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_statusDescription)).BeginInit();
			this.m_xtpJobMessages.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_printMessages)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gridViewPrintMessages)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_severityComboEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_messageIcons)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_memoEditPrintMessage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_responseComboEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_typeComboEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_appVersionCombo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_appNameCombo)).BeginInit();
			this.m_xtpTemplateObjects.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_labels)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridLabels)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_objectStringEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_objectTypeComboEditLabels)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_labelPreviewChildGridItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_printingSystem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_printableComponentLink.ImageCollection)).BeginInit();
			this.SuspendLayout();
			// 
			// m_tabs
			// 
			this.m_tabs.DialogKeyProcessingEnabled = true;
			resources.ApplyResources(this.m_tabs, "m_tabs");
			this.m_tabs.Name = "m_tabs";
			this.m_tabs.SelectedTabPage = this.m_xtpOverview;
			this.m_tabs.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.m_xtpOverview,
            this.m_xtpStatusHistory,
            this.m_xtpJobMessages,
            this.m_xtpTemplateObjects});
			this.m_tabs.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.OnTabsSelectedPageChanged);
			// 
			// m_xtpOverview
			// 
			this.m_xtpOverview.Controls.Add(this.m_richEditOverview);
			this.m_xtpOverview.Name = "m_xtpOverview";
			resources.ApplyResources(this.m_xtpOverview, "m_xtpOverview");
			// 
			// m_richEditOverview
			// 
			this.m_richEditOverview.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
			resources.ApplyResources(this.m_richEditOverview, "m_richEditOverview");
			this.m_richEditOverview.MenuManager = this.barManager1;
			this.m_richEditOverview.Name = "m_richEditOverview";
			this.m_richEditOverview.Options.DocumentCapabilities.Tables = DevExpress.XtraRichEdit.DocumentCapability.Enabled;
			this.m_richEditOverview.Options.HorizontalRuler.Visibility = DevExpress.XtraRichEdit.RichEditRulerVisibility.Hidden;
			this.m_richEditOverview.Options.VerticalRuler.Visibility = DevExpress.XtraRichEdit.RichEditRulerVisibility.Hidden;
			this.m_richEditOverview.ReadOnly = true;
			this.m_richEditOverview.ShowCaretInReadOnly = false;
			// 
			// barManager1
			// 
			this.barManager1.AllowCustomization = false;
			this.barManager1.AllowMoveBarOnToolbar = false;
			this.barManager1.AllowQuickCustomization = false;
			this.barManager1.AllowShowToolbarsPopup = false;
			this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.m_toolbar});
			this.barManager1.DockControls.Add(this.barDockControlTop);
			this.barManager1.DockControls.Add(this.barDockControlBottom);
			this.barManager1.DockControls.Add(this.barDockControlLeft);
			this.barManager1.DockControls.Add(this.barDockControlRight);
			this.barManager1.Form = this;
			this.barManager1.Images = this.m_toolbarIcons;
			this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.m_printToolbarButton,
            this.m_copyToolbarButton,
            this.barButtonItem1});
			this.barManager1.MaxItemId = 9;
			this.barManager1.ShowFullMenusAfterDelay = false;
			this.barManager1.ShowShortcutInScreenTips = false;
			this.barManager1.UseAltKeyForMenu = false;
			this.barManager1.UseF10KeyForMenu = false;
			this.m_toolbar.BarName = "Tools";
			this.m_toolbar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Top;
			this.m_toolbar.DockCol = 0;
			this.m_toolbar.DockRow = 0;
			this.m_toolbar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.m_toolbar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem1),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_copyToolbarButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_printToolbarButton)});
			this.m_toolbar.OptionsBar.AllowQuickCustomization = false;
			this.m_toolbar.OptionsBar.DrawDragBorder = false;
			this.m_toolbar.OptionsBar.RotateWhenVertical = false;
			this.m_toolbar.OptionsBar.UseWholeRow = true;
			resources.ApplyResources(this.m_toolbar, "m_toolbar");
			// 
			// barButtonItem1
			// 
			resources.ApplyResources(this.barButtonItem1, "barButtonItem1");
			this.barButtonItem1.Id = 8;
			this.barButtonItem1.ImageIndex = 2;
			this.barButtonItem1.Name = "barButtonItem1";
			resources.ApplyResources(toolTipTitleItem1, "toolTipTitleItem1");
			toolTipItem1.LeftIndent = 6;
			resources.ApplyResources(toolTipItem1, "toolTipItem1");
			superToolTip1.Items.Add(toolTipTitleItem1);
			superToolTip1.Items.Add(toolTipItem1);
			this.barButtonItem1.SuperTip = superToolTip1;
			this.barButtonItem1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnCopyRowItemClick);
			// 
			// m_copyToolbarButton
			// 
			resources.ApplyResources(this.m_copyToolbarButton, "m_copyToolbarButton");
			this.m_copyToolbarButton.Id = 1;
			this.m_copyToolbarButton.ImageIndex = 1;
			this.m_copyToolbarButton.Name = "m_copyToolbarButton";
			resources.ApplyResources(toolTipTitleItem2, "toolTipTitleItem2");
			toolTipItem2.LeftIndent = 6;
			resources.ApplyResources(toolTipItem2, "toolTipItem2");
			superToolTip2.Items.Add(toolTipTitleItem2);
			superToolTip2.Items.Add(toolTipItem2);
			this.m_copyToolbarButton.SuperTip = superToolTip2;
			this.m_copyToolbarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnCopyToolbarButtonItemClick);
			// 
			// m_printToolbarButton
			// 
			resources.ApplyResources(this.m_printToolbarButton, "m_printToolbarButton");
			this.m_printToolbarButton.Id = 0;
			this.m_printToolbarButton.ImageIndex = 0;
			this.m_printToolbarButton.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P);
			this.m_printToolbarButton.Name = "m_printToolbarButton";
			resources.ApplyResources(toolTipTitleItem3, "toolTipTitleItem3");
			toolTipItem3.LeftIndent = 6;
			resources.ApplyResources(toolTipItem3, "toolTipItem3");
			superToolTip3.Items.Add(toolTipTitleItem3);
			superToolTip3.Items.Add(toolTipItem3);
			this.m_printToolbarButton.SuperTip = superToolTip3;
			this.m_printToolbarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnPrintToolbarButtonItemClick);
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
			// m_toolbarIcons
			// 
			this.m_toolbarIcons.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_toolbarIcons.ImageStream")));
			// 
			// m_xtpStatusHistory
			// 
			this.m_xtpStatusHistory.Controls.Add(this.m_jobStatus);
			this.m_xtpStatusHistory.Name = "m_xtpStatusHistory";
			resources.ApplyResources(this.m_xtpStatusHistory, "m_xtpStatusHistory");
			// 
			// m_jobStatus
			// 
			resources.ApplyResources(this.m_jobStatus, "m_jobStatus");
			// 
			// m_jobStatus.EmbeddedNavigator
			// 
			this.m_jobStatus.EmbeddedNavigator.Buttons.Append.Visible = false;
			this.m_jobStatus.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			this.m_jobStatus.EmbeddedNavigator.Buttons.Edit.Visible = false;
			this.m_jobStatus.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			this.m_jobStatus.EmbeddedNavigator.Buttons.Remove.Visible = false;
			this.m_jobStatus.EmbeddedNavigator.TextStringFormat = resources.GetString("m_jobStatus.EmbeddedNavigator.TextStringFormat");
			this.m_jobStatus.MainView = this.m_gridViewJobStatus;
			this.m_jobStatus.Name = "m_jobStatus";
			this.m_jobStatus.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTimeEdit2,
            this.m_jobStatusDescriptionComboEdit,
            this.repositoryItemTimeEdit4,
            this.m_statusDescription});
			this.m_jobStatus.UseEmbeddedNavigator = true;
			this.m_jobStatus.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridViewJobStatus});
			// 
			// m_gridViewJobStatus
			// 
			this.m_gridViewJobStatus.Appearance.Empty.BackColor = ((System.Drawing.Color)(resources.GetObject("m_gridViewJobStatus.Appearance.Empty.BackColor")));
			this.m_gridViewJobStatus.Appearance.Empty.BackColor2 = ((System.Drawing.Color)(resources.GetObject("m_gridViewJobStatus.Appearance.Empty.BackColor2")));
			this.m_gridViewJobStatus.Appearance.Empty.BorderColor = ((System.Drawing.Color)(resources.GetObject("m_gridViewJobStatus.Appearance.Empty.BorderColor")));
			this.m_gridViewJobStatus.Appearance.Empty.Options.UseBackColor = true;
			this.m_gridViewJobStatus.Appearance.Empty.Options.UseBorderColor = true;
			this.m_gridViewJobStatus.Appearance.FocusedRow.BackColor = ((System.Drawing.Color)(resources.GetObject("m_gridViewJobStatus.Appearance.FocusedRow.BackColor")));
			this.m_gridViewJobStatus.Appearance.FocusedRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("m_gridViewJobStatus.Appearance.FocusedRow.ForeColor")));
			this.m_gridViewJobStatus.Appearance.FocusedRow.Options.UseBackColor = true;
			this.m_gridViewJobStatus.Appearance.FocusedRow.Options.UseForeColor = true;
			this.m_gridViewJobStatus.Appearance.HideSelectionRow.BackColor = ((System.Drawing.Color)(resources.GetObject("m_gridViewJobStatus.Appearance.HideSelectionRow.BackColor")));
			this.m_gridViewJobStatus.Appearance.HideSelectionRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("m_gridViewJobStatus.Appearance.HideSelectionRow.ForeColor")));
			this.m_gridViewJobStatus.Appearance.HideSelectionRow.Options.UseBackColor = true;
			this.m_gridViewJobStatus.Appearance.HideSelectionRow.Options.UseForeColor = true;
			this.m_gridViewJobStatus.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._gridStatusColTime,
            this._gridStatusColStatus,
            this._gridStatusColTimeUTC,
            this._gridStatusColDescription});
			this.m_gridViewJobStatus.EmptyMessage = "There is no data available for this view.";
			this.m_gridViewJobStatus.GridControl = this.m_jobStatus;
			this.m_gridViewJobStatus.GroupEnabled = true;
			this.m_gridViewJobStatus.KeyFieldName = "";
			this.m_gridViewJobStatus.Name = "m_gridViewJobStatus";
			this.m_gridViewJobStatus.OptionsCustomization.AllowGroup = false;
			this.m_gridViewJobStatus.OptionsFilter.AllowFilterEditor = false;
			this.m_gridViewJobStatus.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.m_gridViewJobStatus.OptionsSelection.MultiSelect = true;
			this.m_gridViewJobStatus.OptionsView.ShowGroupPanel = false;
			this.m_gridViewJobStatus.RetrievingMessage = "Retrieving Information...";
			this.m_gridViewJobStatus.SearchMode = false;
			this.m_gridViewJobStatus.ShowRetrievingMessage = false;
			this.m_gridViewJobStatus.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this._gridStatusColTime, DevExpress.Data.ColumnSortOrder.Ascending)});
			// 
			// _gridStatusColTime
			// 
			this._gridStatusColTime.AppearanceCell.Options.UseTextOptions = true;
			this._gridStatusColTime.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this._gridStatusColTime, "_gridStatusColTime");
			this._gridStatusColTime.ColumnEdit = this.repositoryItemTimeEdit2;
			this._gridStatusColTime.FieldName = "ChangeDateTime";
			this._gridStatusColTime.Name = "_gridStatusColTime";
			this._gridStatusColTime.OptionsColumn.AllowEdit = false;
			this._gridStatusColTime.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this._gridStatusColTime.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this._gridStatusColTime.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this._gridStatusColTime.OptionsColumn.ReadOnly = true;
			this._gridStatusColTime.OptionsFilter.AllowFilter = false;
			// 
			// repositoryItemTimeEdit2
			// 
			this.repositoryItemTimeEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			resources.ApplyResources(this.repositoryItemTimeEdit2, "repositoryItemTimeEdit2");
			this.repositoryItemTimeEdit2.DisplayFormat.FormatString = "g";
			this.repositoryItemTimeEdit2.EditFormat.FormatString = "g";
			this.repositoryItemTimeEdit2.Name = "repositoryItemTimeEdit2";
			// 
			// _gridStatusColStatus
			// 
			this._gridStatusColStatus.AppearanceCell.Options.UseTextOptions = true;
			this._gridStatusColStatus.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this._gridStatusColStatus, "_gridStatusColStatus");
			this._gridStatusColStatus.ColumnEdit = this.m_jobStatusDescriptionComboEdit;
			this._gridStatusColStatus.FieldName = "JobStateID";
			this._gridStatusColStatus.Name = "_gridStatusColStatus";
			this._gridStatusColStatus.OptionsColumn.AllowEdit = false;
			this._gridStatusColStatus.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this._gridStatusColStatus.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this._gridStatusColStatus.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this._gridStatusColStatus.OptionsColumn.ReadOnly = true;
			this._gridStatusColStatus.OptionsFilter.AllowFilter = false;
			// 
			// m_jobStatusDescriptionComboEdit
			// 
			this.m_jobStatusDescriptionComboEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_jobStatusDescriptionComboEdit.Buttons"))))}
			);
			this.m_jobStatusDescriptionComboEdit.LargeImages = this.m_statusIcons;
			resources.ApplyResources(this.m_jobStatusDescriptionComboEdit, "m_jobStatusDescriptionComboEdit");
			this.m_jobStatusDescriptionComboEdit.Name = "m_jobStatusDescriptionComboEdit";
			this.m_jobStatusDescriptionComboEdit.SmallImages = this.m_statusIcons;
			// 
			// m_statusIcons
			// 
			this.m_statusIcons.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_statusIcons.ImageStream")));
			// 
			// _gridStatusColTimeUTC
			// 
			this._gridStatusColTimeUTC.AppearanceCell.Options.UseTextOptions = true;
			this._gridStatusColTimeUTC.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this._gridStatusColTimeUTC, "_gridStatusColTimeUTC");
			this._gridStatusColTimeUTC.ColumnEdit = this.repositoryItemTimeEdit4;
			this._gridStatusColTimeUTC.FieldName = "UTC";
			this._gridStatusColTimeUTC.Name = "_gridStatusColTimeUTC";
			this._gridStatusColTimeUTC.OptionsColumn.AllowEdit = false;
			this._gridStatusColTimeUTC.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this._gridStatusColTimeUTC.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this._gridStatusColTimeUTC.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this._gridStatusColTimeUTC.OptionsColumn.ReadOnly = true;
			this._gridStatusColTimeUTC.OptionsFilter.AllowFilter = false;
			// 
			// repositoryItemTimeEdit4
			// 
			this.repositoryItemTimeEdit4.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			resources.ApplyResources(this.repositoryItemTimeEdit4, "repositoryItemTimeEdit4");
			this.repositoryItemTimeEdit4.DisplayFormat.FormatString = "g";
			this.repositoryItemTimeEdit4.EditFormat.FormatString = "g";
			this.repositoryItemTimeEdit4.Name = "repositoryItemTimeEdit4";
			// 
			// _gridStatusColDescription
			// 
			resources.ApplyResources(this._gridStatusColDescription, "_gridStatusColDescription");
			this._gridStatusColDescription.ColumnEdit = this.m_statusDescription;
			this._gridStatusColDescription.FieldName = "Description";
			this._gridStatusColDescription.Name = "_gridStatusColDescription";
			this._gridStatusColDescription.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this._gridStatusColDescription.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this._gridStatusColDescription.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this._gridStatusColDescription.OptionsColumn.ReadOnly = true;
			this._gridStatusColDescription.OptionsFilter.AllowFilter = false;
			this._gridStatusColDescription.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
			// 
			// m_statusDescription
			// 
			this.m_statusDescription.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("m_statusDescription.Appearance.BackColor")));
			this.m_statusDescription.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("m_statusDescription.Appearance.ForeColor")));
			this.m_statusDescription.Appearance.Options.UseBackColor = true;
			this.m_statusDescription.Appearance.Options.UseForeColor = true;
			this.m_statusDescription.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_statusDescription.Buttons"))))}
			);
			resources.ApplyResources(this.m_statusDescription, "m_statusDescription");
			this.m_statusDescription.Name = "m_statusDescription";
			this.m_statusDescription.Parent = null;
			this.m_statusDescription.PopupFormSize = new System.Drawing.Size(400, 300);
			this.m_statusDescription.ReadOnly = true;
			this.m_statusDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.m_statusDescription.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
			this.m_statusDescription.ShowIcon = false;
			// 
			// m_xtpJobMessages
			// 
			this.m_xtpJobMessages.Controls.Add(this.m_printMessages);
			this.m_xtpJobMessages.Name = "m_xtpJobMessages";
			resources.ApplyResources(this.m_xtpJobMessages, "m_xtpJobMessages");
			// 
			// m_printMessages
			// 
			resources.ApplyResources(this.m_printMessages, "m_printMessages");
			// 
			// m_printMessages.EmbeddedNavigator
			// 
			this.m_printMessages.EmbeddedNavigator.Buttons.Append.Visible = false;
			this.m_printMessages.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			this.m_printMessages.EmbeddedNavigator.Buttons.Edit.Visible = false;
			this.m_printMessages.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			this.m_printMessages.EmbeddedNavigator.Buttons.Remove.Visible = false;
			this.m_printMessages.EmbeddedNavigator.TextStringFormat = resources.GetString("m_printMessages.EmbeddedNavigator.TextStringFormat");
			this.m_printMessages.MainView = this.m_gridViewPrintMessages;
			this.m_printMessages.Name = "m_printMessages";
			this.m_printMessages.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_memoEditPrintMessage,
            this.repositoryItemTimeEdit1,
            this.m_severityComboEdit,
            this.m_responseComboEdit,
            this.m_typeComboEdit,
            this.repositoryItemTimeEdit3,
            this.m_appVersionCombo,
            this.m_appNameCombo,
            this.repositoryItemSpinEdit1});
			this.m_printMessages.UseEmbeddedNavigator = true;
			this.m_printMessages.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridViewPrintMessages});
			// 
			// m_gridViewPrintMessages
			// 
			this.m_gridViewPrintMessages.Appearance.Empty.BackColor = ((System.Drawing.Color)(resources.GetObject("m_gridViewPrintMessages.Appearance.Empty.BackColor")));
			this.m_gridViewPrintMessages.Appearance.Empty.BackColor2 = ((System.Drawing.Color)(resources.GetObject("m_gridViewPrintMessages.Appearance.Empty.BackColor2")));
			this.m_gridViewPrintMessages.Appearance.Empty.BorderColor = ((System.Drawing.Color)(resources.GetObject("m_gridViewPrintMessages.Appearance.Empty.BorderColor")));
			this.m_gridViewPrintMessages.Appearance.Empty.Options.UseBackColor = true;
			this.m_gridViewPrintMessages.Appearance.Empty.Options.UseBorderColor = true;
			this.m_gridViewPrintMessages.Appearance.FocusedRow.BackColor = ((System.Drawing.Color)(resources.GetObject("m_gridViewPrintMessages.Appearance.FocusedRow.BackColor")));
			this.m_gridViewPrintMessages.Appearance.FocusedRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("m_gridViewPrintMessages.Appearance.FocusedRow.ForeColor")));
			this.m_gridViewPrintMessages.Appearance.FocusedRow.Options.UseBackColor = true;
			this.m_gridViewPrintMessages.Appearance.FocusedRow.Options.UseForeColor = true;
			this.m_gridViewPrintMessages.Appearance.HideSelectionRow.BackColor = ((System.Drawing.Color)(resources.GetObject("m_gridViewPrintMessages.Appearance.HideSelectionRow.BackColor")));
			this.m_gridViewPrintMessages.Appearance.HideSelectionRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("m_gridViewPrintMessages.Appearance.HideSelectionRow.ForeColor")));
			this.m_gridViewPrintMessages.Appearance.HideSelectionRow.Options.UseBackColor = true;
			this.m_gridViewPrintMessages.Appearance.HideSelectionRow.Options.UseForeColor = true;
			this.m_gridViewPrintMessages.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._gridPrintMsgColSeverity,
            this._gridPrintMsgColMessage,
            this._gridPrintMsgColTime,
            this._gridPrintMsgColCategory,
            this._gridPrintMsgColResponse,
            this._gridPrintMsgColApplication,
            this._gridPrintMsgColAppVersion,
            this._gridPrintMsgColComputer,
            this._gridPrintMsgColID,
            this._gridPrintMsgColTimeUTC});
			this.m_gridViewPrintMessages.EmptyMessage = "There is no data available for this view.";
			this.m_gridViewPrintMessages.GridControl = this.m_printMessages;
			this.m_gridViewPrintMessages.GroupEnabled = true;
			this.m_gridViewPrintMessages.KeyFieldName = "";
			this.m_gridViewPrintMessages.Name = "m_gridViewPrintMessages";
			this.m_gridViewPrintMessages.OptionsDetail.EnableMasterViewMode = false;
			this.m_gridViewPrintMessages.OptionsFilter.AllowFilterEditor = false;
			this.m_gridViewPrintMessages.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.m_gridViewPrintMessages.OptionsSelection.MultiSelect = true;
			this.m_gridViewPrintMessages.OptionsView.ShowGroupPanel = false;
			this.m_gridViewPrintMessages.RetrievingMessage = "Retrieving Information...";
			this.m_gridViewPrintMessages.SearchMode = false;
			this.m_gridViewPrintMessages.ShowRetrievingMessage = false;
			// 
			// _gridPrintMsgColSeverity
			// 
			this._gridPrintMsgColSeverity.AppearanceCell.Options.UseTextOptions = true;
			this._gridPrintMsgColSeverity.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this._gridPrintMsgColSeverity, "_gridPrintMsgColSeverity");
			this._gridPrintMsgColSeverity.ColumnEdit = this.m_severityComboEdit;
			this._gridPrintMsgColSeverity.FieldName = "SeverityID";
			this._gridPrintMsgColSeverity.Name = "_gridPrintMsgColSeverity";
			this._gridPrintMsgColSeverity.OptionsColumn.AllowEdit = false;
			this._gridPrintMsgColSeverity.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this._gridPrintMsgColSeverity.OptionsColumn.ReadOnly = true;
			// 
			// m_severityComboEdit
			// 
			this.m_severityComboEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_severityComboEdit.Buttons"))))}
			);
			this.m_severityComboEdit.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("m_severityComboEdit.Items"), ((object)(resources.GetString("m_severityComboEdit.Items1"))), ((int)(resources.GetObject("m_severityComboEdit.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("m_severityComboEdit.Items3"), ((object)(resources.GetString("m_severityComboEdit.Items4"))), ((int)(resources.GetObject("m_severityComboEdit.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("m_severityComboEdit.Items6"), ((object)(resources.GetString("m_severityComboEdit.Items7"))), ((int)(resources.GetObject("m_severityComboEdit.Items8"))))});
			this.m_severityComboEdit.LargeImages = this.m_messageIcons;
			resources.ApplyResources(this.m_severityComboEdit, "m_severityComboEdit");
			this.m_severityComboEdit.Name = "m_severityComboEdit";
			this.m_severityComboEdit.SmallImages = this.m_messageIcons;
			// 
			// m_messageIcons
			// 
			this.m_messageIcons.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_messageIcons.ImageStream")));
			// 
			// _gridPrintMsgColMessage
			// 
			this._gridPrintMsgColMessage.AppearanceCell.Options.UseTextOptions = true;
			this._gridPrintMsgColMessage.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this._gridPrintMsgColMessage, "_gridPrintMsgColMessage");
			this._gridPrintMsgColMessage.ColumnEdit = this.m_memoEditPrintMessage;
			this._gridPrintMsgColMessage.FieldName = "Text";
			this._gridPrintMsgColMessage.Name = "_gridPrintMsgColMessage";
			this._gridPrintMsgColMessage.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this._gridPrintMsgColMessage.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this._gridPrintMsgColMessage.OptionsColumn.ReadOnly = true;
			this._gridPrintMsgColMessage.OptionsFilter.AllowAutoFilter = false;
			this._gridPrintMsgColMessage.OptionsFilter.AllowFilter = false;
			this._gridPrintMsgColMessage.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
			// 
			// m_memoEditPrintMessage
			// 
			this.m_memoEditPrintMessage.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("m_memoEditPrintMessage.Appearance.BackColor")));
			this.m_memoEditPrintMessage.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("m_memoEditPrintMessage.Appearance.ForeColor")));
			this.m_memoEditPrintMessage.Appearance.Options.UseBackColor = true;
			this.m_memoEditPrintMessage.Appearance.Options.UseForeColor = true;
			this.m_memoEditPrintMessage.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_memoEditPrintMessage.Buttons"))))}
			);
			resources.ApplyResources(this.m_memoEditPrintMessage, "m_memoEditPrintMessage");
			this.m_memoEditPrintMessage.Name = "m_memoEditPrintMessage";
			this.m_memoEditPrintMessage.Parent = null;
			this.m_memoEditPrintMessage.PopupFormSize = new System.Drawing.Size(400, 300);
			this.m_memoEditPrintMessage.ReadOnly = true;
			this.m_memoEditPrintMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.m_memoEditPrintMessage.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
			this.m_memoEditPrintMessage.ShowIcon = false;
			// 
			// _gridPrintMsgColTime
			// 
			this._gridPrintMsgColTime.AppearanceCell.Options.UseTextOptions = true;
			this._gridPrintMsgColTime.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this._gridPrintMsgColTime, "_gridPrintMsgColTime");
			this._gridPrintMsgColTime.ColumnEdit = this.repositoryItemTimeEdit1;
			this._gridPrintMsgColTime.FieldName = "EventDateTime";
			this._gridPrintMsgColTime.Name = "_gridPrintMsgColTime";
			this._gridPrintMsgColTime.OptionsColumn.AllowEdit = false;
			this._gridPrintMsgColTime.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this._gridPrintMsgColTime.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this._gridPrintMsgColTime.OptionsColumn.ReadOnly = true;
			this._gridPrintMsgColTime.OptionsFilter.AllowFilter = false;
			// 
			// repositoryItemTimeEdit1
			// 
			this.repositoryItemTimeEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			resources.ApplyResources(this.repositoryItemTimeEdit1, "repositoryItemTimeEdit1");
			this.repositoryItemTimeEdit1.DisplayFormat.FormatString = "g";
			this.repositoryItemTimeEdit1.EditFormat.FormatString = "g";
			this.repositoryItemTimeEdit1.Name = "repositoryItemTimeEdit1";
			this.repositoryItemTimeEdit1.ReadOnly = true;
			// 
			// _gridPrintMsgColCategory
			// 
			this._gridPrintMsgColCategory.AppearanceCell.Options.UseTextOptions = true;
			this._gridPrintMsgColCategory.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this._gridPrintMsgColCategory, "_gridPrintMsgColCategory");
			this._gridPrintMsgColCategory.FieldName = "unboundMessageType";
			this._gridPrintMsgColCategory.Name = "_gridPrintMsgColCategory";
			this._gridPrintMsgColCategory.OptionsColumn.AllowEdit = false;
			this._gridPrintMsgColCategory.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this._gridPrintMsgColCategory.OptionsColumn.ReadOnly = true;
			this._gridPrintMsgColCategory.UnboundExpression = "[MessageTypeID].[MessageDescription]";
			this._gridPrintMsgColCategory.UnboundType = DevExpress.Data.UnboundColumnType.String;
			// 
			// _gridPrintMsgColResponse
			// 
			this._gridPrintMsgColResponse.AppearanceCell.Options.UseTextOptions = true;
			this._gridPrintMsgColResponse.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this._gridPrintMsgColResponse, "_gridPrintMsgColResponse");
			this._gridPrintMsgColResponse.FieldName = "unboundResponseID";
			this._gridPrintMsgColResponse.Name = "_gridPrintMsgColResponse";
			this._gridPrintMsgColResponse.OptionsColumn.AllowEdit = false;
			this._gridPrintMsgColResponse.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this._gridPrintMsgColResponse.OptionsColumn.ReadOnly = true;
			this._gridPrintMsgColResponse.UnboundExpression = "[ResponseID].[ResponseDescription]";
			this._gridPrintMsgColResponse.UnboundType = DevExpress.Data.UnboundColumnType.String;
			// 
			// _gridPrintMsgColApplication
			// 
			this._gridPrintMsgColApplication.AppearanceCell.Options.UseTextOptions = true;
			this._gridPrintMsgColApplication.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this._gridPrintMsgColApplication, "_gridPrintMsgColApplication");
			this._gridPrintMsgColApplication.FieldName = "unboundApplicationName";
			this._gridPrintMsgColApplication.Name = "_gridPrintMsgColApplication";
			this._gridPrintMsgColApplication.OptionsColumn.AllowEdit = false;
			this._gridPrintMsgColApplication.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this._gridPrintMsgColApplication.OptionsColumn.ReadOnly = true;
			this._gridPrintMsgColApplication.UnboundExpression = "[ApplicationID].[Name]";
			this._gridPrintMsgColApplication.UnboundType = DevExpress.Data.UnboundColumnType.String;
			// 
			// _gridPrintMsgColAppVersion
			// 
			this._gridPrintMsgColAppVersion.AppearanceCell.Options.UseTextOptions = true;
			this._gridPrintMsgColAppVersion.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this._gridPrintMsgColAppVersion, "_gridPrintMsgColAppVersion");
			this._gridPrintMsgColAppVersion.FieldName = "unboundApplicationVersion";
			this._gridPrintMsgColAppVersion.Name = "_gridPrintMsgColAppVersion";
			this._gridPrintMsgColAppVersion.OptionsColumn.AllowEdit = false;
			this._gridPrintMsgColAppVersion.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this._gridPrintMsgColAppVersion.OptionsColumn.ReadOnly = true;
			this._gridPrintMsgColAppVersion.UnboundExpression = "[ApplicationID].[Version]";
			this._gridPrintMsgColAppVersion.UnboundType = DevExpress.Data.UnboundColumnType.String;
			// 
			// _gridPrintMsgColComputer
			// 
			this._gridPrintMsgColComputer.AppearanceCell.Options.UseTextOptions = true;
			this._gridPrintMsgColComputer.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this._gridPrintMsgColComputer, "_gridPrintMsgColComputer");
			this._gridPrintMsgColComputer.FieldName = "unboundServerId";
			this._gridPrintMsgColComputer.Name = "_gridPrintMsgColComputer";
			this._gridPrintMsgColComputer.OptionsColumn.AllowEdit = false;
			this._gridPrintMsgColComputer.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this._gridPrintMsgColComputer.OptionsColumn.ReadOnly = true;
			this._gridPrintMsgColComputer.UnboundExpression = "[ServerID].[ServerDescription]";
			this._gridPrintMsgColComputer.UnboundType = DevExpress.Data.UnboundColumnType.String;
			// 
			// _gridPrintMsgColID
			// 
			this._gridPrintMsgColID.AppearanceCell.Options.UseTextOptions = true;
			this._gridPrintMsgColID.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this._gridPrintMsgColID, "_gridPrintMsgColID");
			this._gridPrintMsgColID.ColumnEdit = this.repositoryItemSpinEdit1;
			this._gridPrintMsgColID.FieldName = "Number";
			this._gridPrintMsgColID.Name = "_gridPrintMsgColID";
			this._gridPrintMsgColID.OptionsColumn.AllowEdit = false;
			this._gridPrintMsgColID.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this._gridPrintMsgColID.OptionsColumn.ReadOnly = true;
			// 
			// repositoryItemSpinEdit1
			// 
			this.repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			resources.ApplyResources(this.repositoryItemSpinEdit1, "repositoryItemSpinEdit1");
			this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
			// 
			// _gridPrintMsgColTimeUTC
			// 
			this._gridPrintMsgColTimeUTC.AppearanceCell.Options.UseTextOptions = true;
			this._gridPrintMsgColTimeUTC.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this._gridPrintMsgColTimeUTC, "_gridPrintMsgColTimeUTC");
			this._gridPrintMsgColTimeUTC.ColumnEdit = this.repositoryItemTimeEdit3;
			this._gridPrintMsgColTimeUTC.FieldName = "UTC";
			this._gridPrintMsgColTimeUTC.Name = "_gridPrintMsgColTimeUTC";
			this._gridPrintMsgColTimeUTC.OptionsColumn.AllowEdit = false;
			this._gridPrintMsgColTimeUTC.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this._gridPrintMsgColTimeUTC.OptionsColumn.ReadOnly = true;
			this._gridPrintMsgColTimeUTC.OptionsFilter.AllowFilter = false;
			// 
			// repositoryItemTimeEdit3
			// 
			this.repositoryItemTimeEdit3.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			resources.ApplyResources(this.repositoryItemTimeEdit3, "repositoryItemTimeEdit3");
			this.repositoryItemTimeEdit3.DisplayFormat.FormatString = "g";
			this.repositoryItemTimeEdit3.EditFormat.FormatString = "g";
			this.repositoryItemTimeEdit3.Name = "repositoryItemTimeEdit3";
			this.repositoryItemTimeEdit3.ReadOnly = true;
			// 
			// m_responseComboEdit
			// 
			this.m_responseComboEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_responseComboEdit.Buttons"))))}
			);
			resources.ApplyResources(this.m_responseComboEdit, "m_responseComboEdit");
			this.m_responseComboEdit.Name = "m_responseComboEdit";
			// 
			// m_typeComboEdit
			// 
			this.m_typeComboEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_typeComboEdit.Buttons"))))}
			);
			resources.ApplyResources(this.m_typeComboEdit, "m_typeComboEdit");
			this.m_typeComboEdit.Name = "m_typeComboEdit";
			// 
			// m_appVersionCombo
			// 
			this.m_appVersionCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_appVersionCombo.Buttons"))))}
			);
			resources.ApplyResources(this.m_appVersionCombo, "m_appVersionCombo");
			this.m_appVersionCombo.Name = "m_appVersionCombo";
			// 
			// m_appNameCombo
			// 
			this.m_appNameCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_appNameCombo.Buttons"))))}
			);
			resources.ApplyResources(this.m_appNameCombo, "m_appNameCombo");
			this.m_appNameCombo.Name = "m_appNameCombo";
			// 
			// m_xtpTemplateObjects
			// 
			this.m_xtpTemplateObjects.Controls.Add(this.m_labels);
			this.m_xtpTemplateObjects.Name = "m_xtpTemplateObjects";
			resources.ApplyResources(this.m_xtpTemplateObjects, "m_xtpTemplateObjects");
			// 
			// m_labels
			// 
			resources.ApplyResources(this.m_labels, "m_labels");
			this.m_labels.EmbeddedNavigator.Buttons.Append.Visible = false;
			this.m_labels.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			this.m_labels.EmbeddedNavigator.Buttons.Edit.Visible = false;
			this.m_labels.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			this.m_labels.EmbeddedNavigator.Buttons.Remove.Visible = false;
			this.m_labels.EmbeddedNavigator.TextStringFormat = resources.GetString("m_labels.EmbeddedNavigator.TextStringFormat");
			this.m_labels.MainView = this.gridLabels;
			this.m_labels.Name = "m_labels";
			this.m_labels.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_objectTypeComboEditLabels,
            this.m_objectStringEdit,
            this.repositoryItemSpinEdit2,
            this.repositoryItemSpinEdit3,
            this.repositoryItemSpinEdit4,
            this.repositoryItemSpinEdit5});
			this.m_labels.UseEmbeddedNavigator = true;
			this.m_labels.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridLabels});
			// 
			// gridLabels
			// 
			this.gridLabels.Appearance.Empty.BackColor = ((System.Drawing.Color)(resources.GetObject("gridLabels.Appearance.Empty.BackColor")));
			this.gridLabels.Appearance.Empty.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridLabels.Appearance.Empty.BackColor2")));
			this.gridLabels.Appearance.Empty.BorderColor = ((System.Drawing.Color)(resources.GetObject("gridLabels.Appearance.Empty.BorderColor")));
			this.gridLabels.Appearance.Empty.Options.UseBackColor = true;
			this.gridLabels.Appearance.Empty.Options.UseBorderColor = true;
			this.gridLabels.Appearance.FocusedRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridLabels.Appearance.FocusedRow.BackColor")));
			this.gridLabels.Appearance.FocusedRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridLabels.Appearance.FocusedRow.ForeColor")));
			this.gridLabels.Appearance.FocusedRow.Options.UseBackColor = true;
			this.gridLabels.Appearance.FocusedRow.Options.UseForeColor = true;
			this.gridLabels.Appearance.HideSelectionRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridLabels.Appearance.HideSelectionRow.BackColor")));
			this.gridLabels.Appearance.HideSelectionRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridLabels.Appearance.HideSelectionRow.ForeColor")));
			this.gridLabels.Appearance.HideSelectionRow.Options.UseBackColor = true;
			this.gridLabels.Appearance.HideSelectionRow.Options.UseForeColor = true;
			this.gridLabels.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.labelsGridPageNumberCol,
            this.labelsGridLabelNumberCol,
            this.labelsGridPageLabelNumCol,
            this.labelsGridNameCol,
            this.labelsGridTypeCol,
            this.labelsGridSideCol,
            this.labelsGridValueCol,
            this.labelsGridIDCol});
			this.gridLabels.EmptyMessage = "There is no data available for this view.";
			this.gridLabels.GridControl = this.m_labels;
			this.gridLabels.GroupCount = 1;
			this.gridLabels.GroupEnabled = false;
			this.gridLabels.KeyFieldName = "";
			this.gridLabels.Name = "gridLabels";
			this.gridLabels.OptionsDetail.EnableMasterViewMode = false;
			this.gridLabels.OptionsFilter.AllowFilterEditor = false;
			this.gridLabels.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridLabels.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.gridLabels.OptionsSelection.MultiSelect = true;
			this.gridLabels.OptionsView.ShowGroupPanel = false;
			this.gridLabels.RetrievingMessage = "Retrieving Information...";
			this.gridLabels.SearchMode = false;
			this.gridLabels.ShowRetrievingMessage = false;
			this.gridLabels.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.labelsGridLabelNumberCol, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.labelsGridPageNumberCol, DevExpress.Data.ColumnSortOrder.Ascending)});
			// 
			// labelsGridPageNumberCol
			// 
			this.labelsGridPageNumberCol.AppearanceCell.Options.UseTextOptions = true;
			this.labelsGridPageNumberCol.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this.labelsGridPageNumberCol, "labelsGridPageNumberCol");
			this.labelsGridPageNumberCol.ColumnEdit = this.repositoryItemSpinEdit2;
			this.labelsGridPageNumberCol.FieldName = "PrintedPageNumber";
			this.labelsGridPageNumberCol.Name = "labelsGridPageNumberCol";
			this.labelsGridPageNumberCol.OptionsColumn.AllowEdit = false;
			this.labelsGridPageNumberCol.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this.labelsGridPageNumberCol.OptionsColumn.ReadOnly = true;
			this.labelsGridPageNumberCol.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
			this.labelsGridPageNumberCol.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
			// 
			// repositoryItemSpinEdit2
			// 
			this.repositoryItemSpinEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			resources.ApplyResources(this.repositoryItemSpinEdit2, "repositoryItemSpinEdit2");
			this.repositoryItemSpinEdit2.Name = "repositoryItemSpinEdit2";
			// 
			// labelsGridLabelNumberCol
			// 
			this.labelsGridLabelNumberCol.AppearanceCell.Options.UseTextOptions = true;
			this.labelsGridLabelNumberCol.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this.labelsGridLabelNumberCol, "labelsGridLabelNumberCol");
			this.labelsGridLabelNumberCol.ColumnEdit = this.repositoryItemSpinEdit3;
			this.labelsGridLabelNumberCol.FieldName = "JobLabelNumber";
			this.labelsGridLabelNumberCol.Name = "labelsGridLabelNumberCol";
			this.labelsGridLabelNumberCol.OptionsColumn.AllowEdit = false;
			this.labelsGridLabelNumberCol.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this.labelsGridLabelNumberCol.OptionsColumn.ReadOnly = true;
			this.labelsGridLabelNumberCol.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
			// 
			// repositoryItemSpinEdit3
			// 
			this.repositoryItemSpinEdit3.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			resources.ApplyResources(this.repositoryItemSpinEdit3, "repositoryItemSpinEdit3");
			this.repositoryItemSpinEdit3.Name = "repositoryItemSpinEdit3";
			// 
			// labelsGridPageLabelNumCol
			// 
			this.labelsGridPageLabelNumCol.AppearanceCell.Options.UseTextOptions = true;
			this.labelsGridPageLabelNumCol.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this.labelsGridPageLabelNumCol, "labelsGridPageLabelNumCol");
			this.labelsGridPageLabelNumCol.ColumnEdit = this.repositoryItemSpinEdit4;
			this.labelsGridPageLabelNumCol.FieldName = "PageLabelNumber";
			this.labelsGridPageLabelNumCol.Name = "labelsGridPageLabelNumCol";
			this.labelsGridPageLabelNumCol.OptionsColumn.AllowEdit = false;
			this.labelsGridPageLabelNumCol.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this.labelsGridPageLabelNumCol.OptionsColumn.ReadOnly = true;
			// 
			// repositoryItemSpinEdit4
			// 
			this.repositoryItemSpinEdit4.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			resources.ApplyResources(this.repositoryItemSpinEdit4, "repositoryItemSpinEdit4");
			this.repositoryItemSpinEdit4.Name = "repositoryItemSpinEdit4";
			// 
			// labelsGridNameCol
			// 
			this.labelsGridNameCol.AppearanceCell.Options.UseTextOptions = true;
			this.labelsGridNameCol.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this.labelsGridNameCol, "labelsGridNameCol");
			this.labelsGridNameCol.FieldName = "unboundObjectNameId";
			this.labelsGridNameCol.Name = "labelsGridNameCol";
			this.labelsGridNameCol.OptionsColumn.AllowEdit = false;
			this.labelsGridNameCol.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this.labelsGridNameCol.OptionsColumn.ReadOnly = true;
			this.labelsGridNameCol.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
			this.labelsGridNameCol.UnboundExpression = "[ObjectNameID].[Name]";
			this.labelsGridNameCol.UnboundType = DevExpress.Data.UnboundColumnType.String;
			// 
			// labelsGridTypeCol
			// 
			this.labelsGridTypeCol.AppearanceCell.Options.UseTextOptions = true;
			this.labelsGridTypeCol.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this.labelsGridTypeCol, "labelsGridTypeCol");
			this.labelsGridTypeCol.FieldName = "unboundTypeId";
			this.labelsGridTypeCol.Name = "labelsGridTypeCol";
			this.labelsGridTypeCol.OptionsColumn.AllowEdit = false;
			this.labelsGridTypeCol.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this.labelsGridTypeCol.OptionsColumn.ReadOnly = true;
			this.labelsGridTypeCol.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
			this.labelsGridTypeCol.UnboundExpression = "[TypeID].[ObjectTypeDescription]";
			this.labelsGridTypeCol.UnboundType = DevExpress.Data.UnboundColumnType.String;
			// 
			// labelsGridSideCol
			// 
			resources.ApplyResources(this.labelsGridSideCol, "labelsGridSideCol");
			this.labelsGridSideCol.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			this.labelsGridSideCol.FieldName = "Back";
			this.labelsGridSideCol.Name = "labelsGridSideCol";
			this.labelsGridSideCol.OptionsColumn.AllowEdit = false;
			this.labelsGridSideCol.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this.labelsGridSideCol.OptionsColumn.ReadOnly = true;
			// 
			// labelsGridValueCol
			// 
			this.labelsGridValueCol.AppearanceCell.Options.UseTextOptions = true;
			this.labelsGridValueCol.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this.labelsGridValueCol, "labelsGridValueCol");
			this.labelsGridValueCol.ColumnEdit = this.m_objectStringEdit;
			this.labelsGridValueCol.FieldName = "ObjectString";
			this.labelsGridValueCol.Name = "labelsGridValueCol";
			this.labelsGridValueCol.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this.labelsGridValueCol.OptionsColumn.ReadOnly = true;
			this.labelsGridValueCol.OptionsFilter.AllowAutoFilter = false;
			this.labelsGridValueCol.OptionsFilter.AllowFilter = false;
			this.labelsGridValueCol.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
			// 
			// m_objectStringEdit
			// 
			this.m_objectStringEdit.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("m_objectStringEdit.Appearance.BackColor")));
			this.m_objectStringEdit.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("m_objectStringEdit.Appearance.ForeColor")));
			this.m_objectStringEdit.Appearance.Options.UseBackColor = true;
			this.m_objectStringEdit.Appearance.Options.UseForeColor = true;
			this.m_objectStringEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_objectStringEdit.Buttons"))))}
			);
			resources.ApplyResources(this.m_objectStringEdit, "m_objectStringEdit");
			this.m_objectStringEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			this.m_objectStringEdit.Name = "m_objectStringEdit";
			this.m_objectStringEdit.Parent = null;
			this.m_objectStringEdit.PopupFormSize = new System.Drawing.Size(400, 200);
			this.m_objectStringEdit.ReadOnly = true;
			this.m_objectStringEdit.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.m_objectStringEdit.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
			this.m_objectStringEdit.ShowIcon = false;
			// 
			// labelsGridIDCol
			// 
			this.labelsGridIDCol.ColumnEdit = this.repositoryItemSpinEdit5;
			resources.ApplyResources(this.labelsGridIDCol, "labelsGridIDCol");
			this.labelsGridIDCol.FieldName = "ObjectID";
			this.labelsGridIDCol.Name = "labelsGridIDCol";
			this.labelsGridIDCol.OptionsColumn.AllowEdit = false;
			this.labelsGridIDCol.OptionsColumn.ReadOnly = true;
			this.labelsGridIDCol.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// repositoryItemSpinEdit5
			// 
			this.repositoryItemSpinEdit5.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			resources.ApplyResources(this.repositoryItemSpinEdit5, "repositoryItemSpinEdit5");
			this.repositoryItemSpinEdit5.Name = "repositoryItemSpinEdit5";
			// 
			// m_objectTypeComboEditLabels
			// 
			this.m_objectTypeComboEditLabels.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_objectTypeComboEditLabels.Buttons"))))}
			);
			resources.ApplyResources(this.m_objectTypeComboEditLabels, "m_objectTypeComboEditLabels");
			this.m_objectTypeComboEditLabels.Name = "m_objectTypeComboEditLabels";
			// 
			// gridView5
			// 
			this.gridView5.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn17,
            this.gridColumn18,
            this.gridColumn19});
			this.gridView5.EmptyMessage = "There is no data available for this view.";
			this.gridView5.GroupEnabled = true;
			this.gridView5.KeyFieldName = "";
			this.gridView5.Name = "gridView5";
			this.gridView5.OptionsView.AllowCellMerge = true;
			this.gridView5.RetrievingMessage = "Retrieving Information...";
			this.gridView5.SearchMode = false;
			this.gridView5.ShowRetrievingMessage = false;
			// 
			// gridColumn17
			// 
			resources.ApplyResources(this.gridColumn17, "gridColumn17");
			this.gridColumn17.FieldName = "PrintedPageNumber";
			this.gridColumn17.Name = "gridColumn17";
			this.gridColumn17.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumn17.OptionsColumn.ReadOnly = true;
			// 
			// gridColumn18
			// 
			resources.ApplyResources(this.gridColumn18, "gridColumn18");
			this.gridColumn18.FieldName = "LabelNumber";
			this.gridColumn18.Name = "gridColumn18";
			this.gridColumn18.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumn18.OptionsColumn.ReadOnly = true;
			// 
			// gridColumn19
			// 
			resources.ApplyResources(this.gridColumn19, "gridColumn19");
			this.gridColumn19.ColumnEdit = this.m_labelPreviewChildGridItem;
			this.gridColumn19.FieldName = "Image";
			this.gridColumn19.Name = "gridColumn19";
			this.gridColumn19.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumn19.OptionsColumn.ReadOnly = true;
			this.gridColumn19.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
			// 
			// m_labelPreviewChildGridItem
			// 
			this.m_labelPreviewChildGridItem.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			resources.ApplyResources(this.m_labelPreviewChildGridItem, "m_labelPreviewChildGridItem");
			this.m_labelPreviewChildGridItem.Name = "m_labelPreviewChildGridItem";
			this.m_labelPreviewChildGridItem.PopupFormSize = new System.Drawing.Size(400, 600);
			this.m_labelPreviewChildGridItem.ReadOnly = true;
			this.m_labelPreviewChildGridItem.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
			this.m_labelPreviewChildGridItem.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
			// 
			// m_printingSystem
			// 
			this.m_printingSystem.Links.AddRange(new object[] {
            this.m_printableComponentLink});
			// 
			// m_printableComponentLink.ImageCollection
			// 
			this.m_printableComponentLink.ImageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_printableComponentLink.ImageCollection.ImageStream")));
			this.m_printableComponentLink.PrintingSystem = this.m_printingSystem;
			this.m_printableComponentLink.PrintingSystemBase = this.m_printingSystem;
			// 
			// Details
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_tabs);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.LookAndFeel.SkinName = "Office 2007 Blue";
			this.Name = "Details";
			((System.ComponentModel.ISupportInitialize)(this.m_tabs)).EndInit();
			this.m_tabs.ResumeLayout(false);
			this.m_xtpOverview.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_toolbarIcons)).EndInit();
			this.m_xtpStatusHistory.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_jobStatus)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gridViewJobStatus)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_jobStatusDescriptionComboEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_statusIcons)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_statusDescription)).EndInit();
			this.m_xtpJobMessages.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_printMessages)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gridViewPrintMessages)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_severityComboEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_messageIcons)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_memoEditPrintMessage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_responseComboEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_typeComboEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_appVersionCombo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_appNameCombo)).EndInit();
			this.m_xtpTemplateObjects.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_labels)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridLabels)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_objectStringEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_objectTypeComboEditLabels)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_labelPreviewChildGridItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_printingSystem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_printableComponentLink.ImageCollection)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#endregion
		/// <summary>
		/// Pages in order: overview, status history, job messages, template objects, so indices 0
		/// to 3 match TargetGrid and GetCurrentType.
		/// </summary>
		private Seagull.BtSystem.DevExpressUtil.SXtraTabControl m_tabs;
		private DevExpress.XtraTab.XtraTabPage m_xtpOverview;
		private DevExpress.XtraTab.XtraTabPage m_xtpStatusHistory;
		private DevExpress.XtraTab.XtraTabPage m_xtpJobMessages;
		private DevExpress.XtraTab.XtraTabPage m_xtpTemplateObjects;
		/// <summary>
		/// Its main view is gridLabels, the ReprintGridView also held as m_labelGridView.
		/// </summary>
		private SGridControl m_labels;
		private GridColumn gridColumn17;
		private GridColumn gridColumn18;
		private GridColumn gridColumn19;
		/// <summary>
		/// Read-only picture editor with drop-down set to never and squeeze sizing.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemImageEdit m_labelPreviewChildGridItem;
		/// <summary>
		/// Main view m_gridViewPrintMessages, keyed on MessageEventID.
		/// </summary>
		private SGridControl m_printMessages;
		private GridColumn _gridPrintMsgColSeverity;
		private GridColumn _gridPrintMsgColMessage;
		private GridColumn _gridPrintMsgColTime;
		private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit1;
		/// <summary>
		/// Like the response, application, version and computer columns, this unbound column is
		/// computed from a related object, here "[MessageTypeID].[MessageDescription]".
		/// </summary>
		private GridColumn _gridPrintMsgColCategory;
		private GridColumn _gridPrintMsgColResponse;
		private GridColumn _gridPrintMsgColApplication;
		private GridColumn _gridPrintMsgColAppVersion;
		private GridColumn _gridPrintMsgColComputer;
		private GridColumn _gridPrintMsgColID;
		/// <summary>
		/// Rows are sorted by ChangeDateTime ascending, and users cannot re-sort or group.
		/// </summary>
		private SGridControl m_jobStatus;
		private GridColumn _gridStatusColTime;
		private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit2;
		private GridColumn _gridStatusColStatus;
		private SGridView gridView5;
		private SGridView m_gridViewPrintMessages;
		private SGridView m_gridViewJobStatus;
		/// <summary>
		/// Bound to PrintedPageNumber; SetPageVisible shows it and makes it the first grouping, or
		/// removes it.
		/// </summary>
		private GridColumn labelsGridPageNumberCol;
		/// <summary>
		/// Bound to JobLabelNumber, the label grouping used by SetLabel and DisplayPrintedLabel
		/// when they walk up to parent rows.
		/// </summary>
		private GridColumn labelsGridLabelNumberCol;
		private GridColumn labelsGridNameCol;
		private GridColumn labelsGridTypeCol;
		private GridColumn labelsGridValueCol;
		/// <summary>
		/// Images come from m_messageIcons; the combo helper fills its items for MessageSeverity.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_severityComboEdit;
		private GridColumn labelsGridPageLabelNumCol;
		private DevExpress.Utils.ImageCollection m_messageIcons;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_typeComboEdit;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_responseComboEdit;
		/// <summary>
		/// Images come from m_statusIcons; the combo helper fills its items for JobState.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_jobStatusDescriptionComboEdit;
		private DevExpress.Utils.ImageCollection m_statusIcons;
		/// <summary>
		/// Filled by the combo helper for ObjectType; the MergeFields value LoadDataSource excludes
		/// is found among these values.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_objectTypeComboEditLabels;
		private SRepositoryItemMemoExEdit m_objectStringEdit;
		/// <summary>
		/// Designer name of the view that code elsewhere in this class also reaches as
		/// m_labelGridView.
		/// </summary>
		private ReprintGridView gridLabels;
		private GridColumn _gridPrintMsgColTimeUTC;
		private SRepositoryItemMemoExEdit m_memoEditPrintMessage;
		private SRepositoryItemMemoExEdit m_statusDescription;
		private GridColumn _gridStatusColTimeUTC;
		private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit4;
		private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit3;
		/// <summary>
		/// Hosts the single top toolbar and uses m_toolbarIcons as its image list.
		/// </summary>
		private DevExpress.XtraBars.BarManager barManager1;
		private DevExpress.XtraBars.Bar m_toolbar;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		/// <summary>
		/// Bar item ID 0, image 0, shortcut Ctrl+P; reprints on the labels tab and prints the
		/// report on the overview.
		/// </summary>
		private DevExpress.XtraBars.BarButtonItem m_printToolbarButton;
		/// <summary>
		/// Bar item ID 1, image 1; copies the report or grid content.
		/// </summary>
		private DevExpress.XtraBars.BarButtonItem m_copyToolbarButton;
		private DevExpress.Utils.ImageCollection m_toolbarIcons;
		/// <summary>
		/// Bar item ID 8, image 2; copy-row button, hidden on the overview.
		/// </summary>
		private DevExpress.XtraBars.BarButtonItem barButtonItem1;
		private GridColumn labelsGridIDCol;
		/// <summary>
		/// Read-only, without rulers or caret; its Tag is the placeholder flag read by
		/// IsOverviewReportEmpty.
		/// </summary>
		private DevExpress.XtraRichEdit.RichEditControl m_richEditOverview;
		private DevExpress.XtraPrinting.PrintingSystem m_printingSystem;
		/// <summary>
		/// Given the rich edit control as component when printing the overview.
		/// </summary>
		private DevExpress.XtraPrinting.PrintableComponentLink m_printableComponentLink;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_appNameCombo;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_appVersionCombo;
        private GridColumn _gridStatusColDescription;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit3;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit4;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit5;
        /// <summary>
        /// Shows the Back field through m_sideFormatter as a front or back caption.
        /// </summary>
        private GridColumn labelsGridSideCol;
	}
}
