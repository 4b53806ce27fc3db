/*
 * Shows print jobs in a master grid, with each job's printer events in a child grid, filtered by a
 * preset view, a time span or a user-built filter expression. The constructor hands the designer
 * controls to base-class fields and wires the filter manager, the child grid manager and the
 * database connection events. It then restores saved state from the registry. The filter manager's
 * FilterUpdateNeeded event and the apply button both go through ApplyCustomFilter to
 * Plugin.Populate. CreateFilterString builds the criteria from the view combo and the time filter,
 * and PostUpdateFilter then applies the grid filter or grouping. Focus changes in the jobs view
 * update m_currentPrintJobID, which is passed on through FocusedRowChanged.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Globalization;
using System.Windows.Forms;
using Seagull.DataViewer.DataAccess;
using Seagull.BtSystem.DevExpressUtil;
using Seagull.BtSystem.UI;
using Seagull.DataViewer.Properties;
using Microsoft.Win32;
using Seagull.BtSystem.UI.Properties;
using System.Data;
using DevExpress.Data.Filtering;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Seagull.BtSystem.BtStringResources;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System.Drawing;
using Seagull.BtSystem.Support;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Utils;
using Seagull.XpoDataAccess;


namespace Seagull.DataViewer.MaestroJobs
{
	internal partial class PrintJobsMain : BasePluginMainControl
	{
        /// <summary>
        /// Index of the m_view item that selects custom filter mode. It is given to the filter
        /// manager and matched in CreateFilterString's switch; m_view has four items, at indices 0
        /// to 3.
        /// </summary>
        private const int CustomViewIndex = 3;
		private ChildGridManager m_gridManager;
		/// <summary>
		/// Selected index returned by ApplyItemsToCombobox in LocalizeComboboxes; LocalizeControls
		/// puts it back on m_timeSpan after localizing.
		/// </summary>
		private int m_timeSpanIndex;
		/// <summary>
		/// Same as m_timeSpanIndex, but for the m_view combo.
		/// </summary>
		private int m_viewIndex;
        /// <summary>
        /// PrintJobID of the focused job row; it stays Int32.MinValue until a row is focused or
        /// loaded.
        /// </summary>
        private int m_currentPrintJobID;
		/// <summary>
		/// Raised from OnJobsViewFocusedRowChanged and OnPostAsyncLoadData with the view and the
		/// current job ID.
		/// </summary>
		public event MaestroJobHandler FocusedRowChanged;
        /// <summary>
        /// Raised only from PostUpdateFilter, and only when the filter type is not Custom.
        /// </summary>
        public event EventHandler AfterPopulate;

		public int CurrentJobID
		{
            get { return m_currentPrintJobID; }
		}

        protected override string RegistryPath
        {
            // Example: if the plugin path is P, settings go under P\Main, and SaveState and
            // LoadState keep each view's layout under P\Main\<view name>.
            get { return MaestroJobsPlugin.RegistryPath + "\\Main"; }
        }
        
		protected override int CurrentFilterType
        {
            get {return (int)Plugin.CurrentFilterType; }
        }

        /// <summary>
        /// Typed access to the base field _previousFilterType. SaveState uses it to choose which
        /// registry location receives the main grid layout.
        /// </summary>
        private MaestroJobFilterTypes LastFilter
        {
            set { _previousFilterType = (int)value; }
            get { return (MaestroJobFilterTypes)_previousFilterType; }
        }

        /// <summary>
        /// The base _plugin field cast to the plugin type; the constructor sets it before any other
        /// member reads it.
        /// </summary>
        private MaestroJobsPlugin Plugin
        {
            get { return (MaestroJobsPlugin)_plugin; }
            set { _plugin = value; }
        }

		internal PrintJobsMain(MaestroJobsPlugin plugin)
		{
            m_currentPrintJobID = Int32.MinValue;
		    Plugin = plugin;

			// Created before InitializeComponent; its OnAsyncDataLoadComplete is hooked to
			// m_jobsView.AsyncCompleted further down.
			_populatorEngine = new GridPopulatorEngine(this);
			InitializeComponent();
            // The base class works through these fields, so they must be set right after
            // InitializeComponent creates the controls. The "CreatedUTC" filter column is also the
            // field name passed to CustomFilterManager.
            _mainGrid = m_grid;
            _filter = m_filter;
            _titleItem = m_titleItem;
            _timeSpanLabel = barStaticItem2;
            _timeSpanEdit = m_timeSpanItem;
            _filterColumn = "CreatedUTC";

			// Append order must match JobStateImageIcons (Start, Pause, Cancel, Complete, Error,
			// Unknown), because DetermineJobStateImageIndex returns those enum values as image
			// indices.
			m_statusIcons.AddImage(Seagull.DataViewer.Properties.Resources.PrintStart);
            m_statusIcons.AddImage(Seagull.DataViewer.Properties.Resources.PrintPause);
            m_statusIcons.AddImage(Seagull.DataViewer.Properties.Resources.PrintCancel);
            m_statusIcons.AddImage(Seagull.DataViewer.Properties.Resources.PrintComplete);
            m_statusIcons.AddImage(Seagull.DataViewer.Properties.Resources.PrintError);
            m_statusIcons.AddImage(Seagull.DataViewer.Properties.Resources.PrintUnknown);

            // Append order must match SeverityImageIcons (Error, Warning, Information), which
            // DetermineSeverityIndex returns.
            m_severityIcons.AddImage(Seagull.BtSystem.UI.Properties.Resources.error);
            m_severityIcons.AddImage(Seagull.BtSystem.UI.Properties.Resources.Warning);
            m_severityIcons.AddImage(Seagull.DataViewer.Properties.Resources.Information);

    		Support.CustomizeSuperTip( simpleButton1.SuperTip );
            GeneralPreferences.LanguageChanging += Localize;
			this.Dock = DockStyle.Fill;

            // The designer leaves KeyFieldName empty; the key is set to the same field that the
            // focus handlers read the job ID from.
            SGridView mainView = m_grid.MainView as SGridView;
            if (mainView != null)
            {
                mainView.KeyFieldName = "PrintJobID";
            }

            m_jobsView.AsyncCompleted += _populatorEngine.OnAsyncDataLoadComplete;
			// The first item is assigned before the change handler is attached, so this default
			// does not call UpdateTimeSpan; LoadState may replace it afterwards.
			m_timeSpanItem.EditValue = m_timeSpanItemEdit.Items[0];
			m_timeSpanItem.EditValueChanged += OnTimeSpanComboEditValueChanged;
            
            // Widens the time layouts from the designer's 156x24 to the 218x24 used by the date
            // layouts.
            m_timeFromLayout.Size = new Size(218, 24);
            m_timeToLayout.Size = new Size(218, 24);

            // The filter manager receives the layout items for the date, time, time-span, view and
            // filter-control editors, along with the filter column name.
            _filterManager = new CustomFilterManager(m_topLayout, m_filterLayoutGroup, 
                m_dateFromLayout, m_dateToLayout, m_timeFromLayout, m_timeToLayout, 
                layoutControlItem5, m_timeSpanLayout, m_filterLayout, "CreatedUTC");
            _filterManager.CustomViewIndex = CustomViewIndex;
			_filterManager.FilterUpdateNeeded += OnFilterUpdateNeeded;
			_filterManager.ViewChanged += OnFilterManagerViewChanged;

			// A single child view is registered: index 0 shows PrinterEvent rows, linked by
			// PrintJobID from the main view to the child.
			m_gridManager = new ChildGridManager(m_jobsView, 1);
			m_gridManager.AddChildView(0, m_eventsView, typeof(PrinterEvent));
			m_gridManager.SetForeignKeyFromMainView(0, "PrintJobID", "PrintJobID");
            m_eventsView.PopupMenuShowing += SGridView.AddCopyToGridViewMenu;
			m_eventsView.GroupEnabled = false;
			m_textMemoEdit.Parent = m_grid;
			m_textMemoEdit.Customize();
			// LoadState runs before _filterManager.Update, so that Update works with the restored
			// settings rather than the defaults.
			LoadState();
			_filterManager.Update();
            m_jobsView.PopupMenuShowing += SGridView.AddCopyToGridViewMenu;
            m_jobsView.FocusedRowChanged += OnJobsViewFocusedRowChanged;
			InitializeColumns();
			m_filter.Enter += OnFilterEnter;
			m_filter.Leave += OnFilterLeave;
			// Starts with an empty custom filter expression.
			m_filter.FilterString = string.Empty;

			XpoDatabaseConnection.Instance.OnConnectionChanged += new DatabaseConnectionDelegate(this.OnConnectionChanged);
			XpoDatabaseConnection.Instance.OnBeforeDisconnect += new DatabaseConnectionDelegate(this.OnBeforeDisconnect);

            UpdateTitle();
            NonResourceManagerLocalize();
            // Resizes the toolbar time-span editor to fit its content.
            DxGridUtility.ResizeToContents(this.Handle, 20, m_timeSpanItem);
        }

		/// <summary>
		/// Registers the severity and job-state types with their image combos, the columns that
		/// display them, and the delegates that turn a value name into an icon index. It also
		/// registers the date columns and attaches tooltip providers to the printer, computer and
		/// status columns.
		/// </summary>
		private void InitializeColumns()
		{
			_filteredView = m_jobsView;

            _imageComboHelper = new ImageComboPreQuery();
            _imageComboHelper.RegisterType(typeof(StringResourcesSeverity), m_severityImageCombo.Items);
            _imageComboHelper.RegisterType(typeof(JobState), m_jobStatusImageCombo.Items);
            _imageComboHelper.RegisterView(m_jobsView, m_currentStatusColumn);
			_imageComboHelper.RegisterView(m_eventsView, m_severityColumn);
            _imageComboHelper.RegisterDelegate(typeof(StringResourcesSeverity), DetermineSeverityIndex);
			_imageComboHelper.RegisterDelegate(typeof(JobState), DetermineJobStateImageIndex);

			m_jobsView.RegisterDateColumn(m_timeColumn);
			m_jobsView.RegisterDateColumn(m_timeUtcColumn);
			m_eventsView.RegisterDateColumn(m_eventTimeColumn);
			m_eventsView.RegisterDateColumn(m_eventTimeUtcColumn);

			GridColumnState state = new GridColumnState(m_printerColumn);
			state.QueryRowTooltip += GetPrinterRowDescription;

			state = new GridColumnState(m_computerColumn);
			state.QueryRowTooltip += GetComputerRowDescription;

			state = new GridColumnState(m_currentStatusColumn);
            state.QueryRowTooltip += GetStatusRowDescription;
        }

		/// <summary>
		/// Populates only once the control's handle exists (Created). Any exception thrown by
		/// Populate is swallowed here.
		/// </summary>
		private void ApplyCustomFilter()
		{
			try
			{
				if (Created)
				{
                    Plugin.Populate();
				}
			}
			catch { }
		}

        /// <summary>
        /// JobsByComputer regroups by the client column when it is not group 0 or more than one
        /// group exists. JobsByComputerAndPrinter needs client at 0, printer at 1 and exactly two
        /// groups. When the grouping already matches, nothing changes. Any other filter type clears
        /// the grouping.
        /// </summary>
        private void ApplyGroupingByFilterType(MaestroJobFilterTypes filterType)
        {
            if (filterType == MaestroJobFilterTypes.JobsByComputer)
            {
                if (m_clientColumn.GroupIndex != 0 || m_jobsView.GroupCount > 1)
                {
                    m_jobsView.ClearGrouping();
                    m_clientColumn.GroupIndex = 0;
                    SGridView.ApplyPreferencesToGridView(m_jobsView);
                    return;
                }
            }
            if (filterType == MaestroJobFilterTypes.JobsByComputerAndPrinter)
            {
                if (m_clientColumn.GroupIndex != 0 || m_printerColumn.GroupIndex != 1 || m_jobsView.GroupCount != 2)
                {
                    m_jobsView.ClearGrouping();
                    m_clientColumn.GroupIndex = 0;
                    m_printerColumn.GroupIndex = 1;
                    SGridView.ApplyPreferencesToGridView(m_jobsView);
                    return;
                }
            }
            if (filterType != MaestroJobFilterTypes.JobsByComputerAndPrinter
                && filterType != MaestroJobFilterTypes.JobsByComputer)
            {
                m_jobsView.ClearGrouping();
            }
        }
        /// <summary>
        /// Only the error and warning types yield criteria, written in grid criteria syntax. The
        /// computer groupings are handled by ApplyGroupingByFilterType, so they return an empty
        /// string, as do None, All and unknown values.
        /// </summary>
        protected override string CreateFilterString(int filter)
        {
            MaestroJobFilterTypes filterType = (MaestroJobFilterTypes)filter;
            
            switch (filterType)
            {
                case MaestroJobFilterTypes.None:
                    return string.Empty;

                case MaestroJobFilterTypes.All:
                    return string.Empty;

                case MaestroJobFilterTypes.JobsWithErrors:
                    return "[NumberOfErrors] > 0";

                case MaestroJobFilterTypes.JobsWithWarnings:
                    return "[NumberOfWarnings] > 0";

                case MaestroJobFilterTypes.JobsByComputer:
                    return string.Empty;

                case MaestroJobFilterTypes.JobsByComputerAndPrinter:
                    return string.Empty;

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// In custom mode this returns the user's filter control text and connects the filter
        /// control. Otherwise it clears the grid's active filter and maps m_view to criteria: 1
        /// gives errors, 2 gives warnings, and 0 or 3 give nothing. The time filter is then joined
        /// on. Example: index 1 with time filter T gives "[NumberOfErrors] &gt; 0 And T"; index 0
        /// gives just T; an empty T leaves the view criterion alone.
        /// </summary>
        protected override string CreateFilterString()
        {
            if (_filterManager.IsCustomFilterMode)
            {
                FilterControlConnectedToView = true;
                return m_filter.FilterString;
            }

            FilterControlConnectedToView = false;
            DevExpress.XtraGrid.Views.Grid.GridView gridView = 
                m_grid.MainView as DevExpress.XtraGrid.Views.Grid.GridView;

            if (gridView != null)
                gridView.ActiveFilterString = string.Empty;

            StringBuilder builder = new StringBuilder();
            switch (m_view.SelectedIndex)
            {
                case 1:
                    builder.Append(CreateFilterString((int)MaestroJobFilterTypes.JobsWithErrors));
                    break;

                case 2:
                    builder.Append(CreateFilterString((int)MaestroJobFilterTypes.JobsWithWarnings));
                    break;

                case 0:
                    break;

                case CustomViewIndex:
                    break;
            }

            string timeFilter = _filterManager.TimeFilterString;
            if (builder.ToString() != string.Empty && timeFilter != string.Empty)
                builder.Append(" And ");
            
            builder.Append(timeFilter);
            return builder.ToString();
        }

		internal void PopulateGrid()
		{
			_populatorEngine.Execute();
		}

		/// <summary>
		/// Refreshes the populator, then reloads the lookup collections.
		/// </summary>
		public void RefreshGrid()
		{
			_populatorEngine.Refresh();
			_lookupManager.ReloadCollections();
		}

		/// <summary>
		/// With no registry key, this falls back to the last 12 hours. UpperTimeSpanIndex is read
		/// as an index into the toolbar items. A missing value or a bad index throws, and the catch
		/// then skips the remaining view layouts. The key is closed in finally.
		/// </summary>
		public void LoadState()
		{
			RegistryKey key = null;
			try
			{
				key = Registry.CurrentUser.OpenSubKey(RegistryPath);
				if (key == null)
				{
					LoadDefaultState();
					return;
				}

				_filterManager.LoadFromRegistry(key);

                m_timeSpanItem.EditValue = m_timeSpanItemEdit.Items[(int)key.GetValue("UpperTimeSpanIndex")];
				string registryKey = RegistryPath + "\\";
				foreach (BaseView view in m_grid.ViewCollection)
					view.RestoreLayoutFromRegistry(registryKey + view.Name);
			}
			catch { }
			finally
			{
				if (key != null) key.Close();
			}
		}

		private void LoadDefaultState()
		{
			// Date and time editors are set separately: from 12 hours ago to now.
			m_dateFrom.DateTime = DateTime.Now.AddHours(-12);
			m_dateTo.DateTime = DateTime.Now;
			m_timeFrom.Time = DateTime.Now.AddHours(-12);
			m_timeTo.Time = DateTime.Now;
		}

		/// <summary>
		/// Writes the filter manager settings, the toolbar time-span index, and every view's layout
		/// under RegistryPath\&lt;view name&gt;. The main view layout also goes to a custom or a
		/// normal location, depending on LastFilter. IndexOf returns -1 when the value is not in
		/// the items. Exceptions are swallowed.
		/// </summary>
		internal void SaveState()
		{
			try
			{
				RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPath);
				_filterManager.SaveToRegistry(key);
				key.SetValue("UpperTimeSpanIndex", m_timeSpanItemEdit.Items.IndexOf(m_timeSpanItem.EditValue));

				string registryPath = RegistryPath + "\\";
				foreach (BaseView view in m_grid.ViewCollection)
					view.SaveLayoutToRegistry(registryPath + view.Name);

                if (LastFilter == MaestroJobFilterTypes.Custom)
                {
                    m_grid.MainView.SaveLayoutToRegistry(RegistryPathLastCustomGrid);
                }
                else if (LastFilter != MaestroJobFilterTypes.Custom)
                {
                    m_grid.MainView.SaveLayoutToRegistry(RegistryPathLastGrid);
                }

				key.Close();
			}
			catch { }
		}

		private void OnJobsViewFocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
		    // If the sender is not an SGridView, the event still fires, with a null view and the
		    // previous job ID.
		    SGridView view = sender as SGridView;
			if (view != null)
			{
				m_currentPrintJobID = 
				    DxGridUtility.GetIntCellValue(view, e.FocusedRowHandle, "PrintJobID");
			}

            if (FocusedRowChanged != null)
                FocusedRowChanged(view, m_currentPrintJobID);
		}

		/// <summary>
		/// Keeps the job ID in step when the focused row finishes loading, but does not raise
		/// FocusedRowChanged.
		/// </summary>
		private void OnFocusedRowLoaded(object sender, RowEventArgs e)
		{
			SGridView view = sender as SGridView;
            if (view != null)
            {
                m_currentPrintJobID =
                    DxGridUtility.GetIntCellValue(view, e.RowHandle, "PrintJobID");
            }
		}

        /// <summary>
        /// In custom mode the three spacer items are hidden and the filter layout takes their room;
        /// in other modes they are shown again.
        /// </summary>
        private void OnFilterManagerViewChanged(object sender, EventArgs e)
        {
            TakePanelView();
            if (_filterManager.IsCustomFilterMode)
            {
                emptySpace.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                emptySpaceItem2.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                emptySpaceItem3.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            }
            else
            {
                emptySpace.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                emptySpaceItem2.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                emptySpaceItem3.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            }
        }

		private void OnTimeSpanComboEditValueChanged(object sender, EventArgs e)
		{
			ViewerPluginHelper.UpdateTimeSpan(Plugin, m_timeSpanItemEdit, m_timeSpanItem);
		}

		private void OnFilterUpdateNeeded(object sender, EventArgs e)
		{
			ApplyCustomFilter();
		}

		private void OnApplyFilterButtonClick(object sender, EventArgs e)
		{
			ApplyCustomFilter();
		}

		/// <summary>
		/// After an async load the focused row may point to a different job, so the ID is re-read
		/// and listeners are notified.
		/// </summary>
		public override void OnPostAsyncLoadData()
		{
            SGridView mainView = m_grid.MainView as SGridView;

            if (mainView != null)
            {
                m_currentPrintJobID = 
                    DxGridUtility.GetIntCellValue(mainView,
                        mainView.FocusedRowHandle, "PrintJobID");
            }
            
			if (FocusedRowChanged != null)
				FocusedRowChanged(mainView, m_currentPrintJobID);
		}

		/// <summary>
		/// For Custom, the active grid filter is set to _filterString. For any other type, the
		/// custom filter controls and group panel are disabled, grouping follows the filter type,
		/// and AfterPopulate is raised. Exceptions are swallowed.
		/// </summary>
		protected override void PostUpdateFilter()
		{
			try
			{
				MaestroJobFilterTypes filterType = Plugin.CurrentFilterType;
				SGridView gridView = m_grid.MainView as SGridView;
				if (filterType == MaestroJobFilterTypes.Custom)
				{
					if (gridView != null)
						gridView.ActiveFilterString = _filterString;
				}
				else
				{
					AllowCustomFilterControls(false);
                    gridView.GroupEnabled = false;
                    ApplyGroupingByFilterType(filterType);

					if (AfterPopulate != null)
						AfterPopulate(this, EventArgs.Empty);
				}
			}
			catch (Exception) { }
		}

		protected override Type GetMainDataType()
		{
			return typeof(MaestroJob);
		}

        protected override bool FilterIsNone(int filter)
        {
            return filter == (int)(MaestroJobFilterTypes.None);
        }

        protected override bool FilterIsCustom(int filter)
        {
            return filter == (int)(MaestroJobFilterTypes.Custom);
        }

		/// <summary>
		/// The time editors and the filter string are captured before resources are re-applied and
		/// restored afterwards, together with the combo indices saved by LocalizeComboboxes. The
		/// filter control's source grid is detached and reattached before the saved filter is
		/// applied again.
		/// </summary>
		protected override void LocalizeControls(CultureInfo culture)
		{
            DateTime fromDate = m_timeFrom.Time;
            DateTime toDate = m_timeTo.Time;
            string filter = m_filter.FilterString;

			UiHelper.Localize(this, typeof(PrintJobsMain), culture, false);
            LocalizeComboboxes();
			DxGridUtility.LocalizeLayout(m_topLayout, typeof(PrintJobsMain));
			DxGridUtility.LocalizeGrid(m_grid, typeof(PrintJobsMain));

			m_timeSpan.SelectedIndex = m_timeSpanIndex;
            m_view.SelectedIndex = m_viewIndex;
 
			ComponentResourceManager resources = UiHelper.GetResourceManager(typeof(PrintJobsMain));
			resources.ApplyResources(simpleButton1.SuperTip.Items[0], "toolTipTitleItem1");
			resources.ApplyResources(simpleButton1.SuperTip.Items[1], "toolTipItem1");

            DxGridUtility.ResizeToContents(this.Handle, 20, m_timeSpanItem);
            m_timeFrom.Time = fromDate;
            m_timeTo.Time = toDate;
		    m_filter.FlushMenu();
            m_filter.SourceControl = null;
            m_filter.SourceControl = m_grid;
            NonResourceManagerLocalize();
            m_filter.FilterString = filter;
            m_filter.ApplyFilter();
		}

        /// <summary>
        /// Sets texts that come from BtStrings rather than the resource manager, then repopulates
        /// the image combos, the title and the filter manager.
        /// </summary>
        public override void NonResourceManagerLocalize()
        {
            m_jobsView.EmptyMessage = BtStrings.IDS_NOMESSAGESVIEW;
            m_grid.EmbeddedNavigator.TextStringFormat = BtStrings.IDS_MESSAGE_TEXT_STRING_FORMAT;
            m_eventsView.EmptyMessage = BtStrings.IDS_NO_DATA;
            _imageComboHelper.PopulateSync();
            UpdateTitle();
            _filterManager.Update();

        }

		/// <summary>
		/// Reloads combo items in the new language. The toolbar time span is reset to its first
		/// item here.
		/// </summary>
		private void LocalizeComboboxes()
		{
			ComponentResourceManager resources = UiHelper.GetResourceManager(typeof(PrintJobsMain));

            m_timeSpanIndex = DxGridUtility.ApplyItemsToCombobox(m_timeSpan,
                resources.GetString("m_timeSpan.Properties.Items"),
                resources.GetString("m_timeSpan.Properties.Items1"),
                resources.GetString("m_timeSpan.Properties.Items2"),
                resources.GetString("m_timeSpan.Properties.Items3"),
                resources.GetString("m_timeSpan.Properties.Items4"));

            resources.ApplyResources(barStaticItem2, "barStaticItem2");

            DxGridUtility.ApplyItemsToCombobox(m_timeSpanItemEdit,
                resources.GetString("m_timeSpanItemEdit.Items"),
                resources.GetString("m_timeSpanItemEdit.Items1"),
                resources.GetString("m_timeSpanItemEdit.Items2"),
                resources.GetString("m_timeSpanItemEdit.Items3"));

            m_timeSpanItem.EditValue = m_timeSpanItemEdit.Items[0];

            m_viewIndex = DxGridUtility.ApplyItemsToCombobox(m_view,
				resources.GetString("m_view.Properties.Items"),
				resources.GetString("m_view.Properties.Items1"),
				resources.GetString("m_view.Properties.Items2"),
				resources.GetString("m_view.Properties.Items3"));
		}

		/// <summary>
		/// Looks up the Server through the hidden server-ID column. A missing server or any
		/// exception gives an empty tooltip.
		/// </summary>
		private string GetComputerRowDescription(
            GridColumnState state, int rowHandle)
		{
			try
			{
				Server server =
                    DxGridUtility.GetRowObjectById<Server>(m_jobsView, rowHandle, m_serverIdColumn.FieldName);

				if (server == null)
					return string.Empty;
				return Server.GetServerTooltip(server);
			}
			catch
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Tooltip text is the JobState description for the row's CurrentStateId; it is empty if no
		/// state is found or a lookup throws.
		/// </summary>
		private string GetStatusRowDescription(
            GridColumnState state, int rowHandle)
		{
			try
			{
			    int stateId = DxGridUtility.GetIntCellValue(
                    state.View as SGridView, rowHandle, "CurrentStateId");
				JobState jobState = JobState.GetJobState(stateId);

				if (jobState == null)
					return string.Empty;

				return jobState.Description;
			}
			catch
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Looks up the Printer through the hidden printer-ID column. A missing printer or any
		/// exception gives an empty tooltip.
		/// </summary>
		private string GetPrinterRowDescription(
            GridColumnState state, int rowHandle)
		{
			try
			{
				Printer printer =
				    DxGridUtility.GetRowObjectById<Printer>(m_jobsView, rowHandle, m_printerIdColumn.FieldName);
				if (printer == null)
					return string.Empty;
				return Printer.GetPrinterTooltip(printer);
			}
			catch
			{
				return string.Empty;
			}
		}

        /// <summary>
        /// Verbose shares the Information icon; any unlisted name falls back to the Error icon.
        /// </summary>
        private int DetermineSeverityIndex(
            string resourceName, string fallbackValue)
        {
            switch (fallbackValue)
            {
                case "Error":
                    return (int)SeverityImageIcons.Error;

                case "Warning":
                    return (int)SeverityImageIcons.Warning;

                case "Information":
                    return (int)SeverityImageIcons.Information;

                case "Verbose":
                    return (int)SeverityImageIcons.Information;

                default:
                    return (int)SeverityImageIcons.Error;

            }
        }

        /// <summary>
        /// Names that are not listed return -1, which lies outside the status icon list.
        /// </summary>
        private int DetermineJobStateImageIndex(
            string resourceName, string fallbackValue)
        {
            switch (fallbackValue)
            {
                case "Creating":
                    return (int)JobStateImageIcons.Start;

                case "Queued":
                    return (int)JobStateImageIcons.Start;

                case "Sending":
                    return (int)JobStateImageIcons.Start;

                case "Resumed":
                    return (int)JobStateImageIcons.Start;

                case "Restarting":
                    return (int)JobStateImageIcons.Start;

                case "Paused":
                    return (int)JobStateImageIcons.Pause;

                case "Sent":
                    return (int)JobStateImageIcons.Complete;

                case "Sent (Printing Verified)":
                    return (int)JobStateImageIcons.Complete;

                case "Cancelled":
                    return (int)JobStateImageIcons.Cancel;

                case "Error":
                    return (int)JobStateImageIcons.Error;

                case "Unknown":
                    return (int)JobStateImageIcons.Unknown;

                default:
                    return -1;
            }
        }
		#region ImageIndex Constants used for Combobox/Grid
		/// <summary>
		/// Values are image indices, so their order must follow the AddImage calls in the
		/// constructor.
		/// </summary>
		enum SeverityImageIcons
		{
			Error,
			Warning,
			Information
		}
		enum JobStateImageIcons
		{
			Start,
			Pause,
			Cancel,
			Complete,
			Error,
			Unknown
		}
		#endregion ImageIndex Constants used for Combobox/Grid
	}
}
