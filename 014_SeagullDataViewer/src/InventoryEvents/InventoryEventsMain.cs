/*
 * Hosts the inventory event viewer: a filter layout on top, a severity toolbar, and a grid that
 * lists inventory events. The constructor builds the controls, wires them to a populator engine, a
 * time/custom filter manager and a severity button filter manager, restores saved state from the
 * registry, and then localizes the text. Filter changes, button toggles and time span changes flow
 * back through ApplyCustomFilter or the populator engine to reload the grid. Focused-row and load
 * events resolve the focused InventoryEvent and raise FocusedEventChanged to subscribers.
 * SaveState and LoadState persist filter, button, time span and grid layout settings under
 * RegistryPath.
 */
using System;
using System.Globalization;

using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout.Utils;

using Seagull.BtSystem.UI;
using Seagull.BtSystem.DevExpressUtil;
using Seagull.BtSystem.BtStringResources;
using Seagull.DataViewer.DataAccess;

using Seagull.DataViewer.Properties;


namespace Seagull.DataViewer.InventoryEvents
{
	/// <summary>
	/// Plugin view control; the base class supplies the populator, filter and title plumbing that
	/// the fields assigned in the constructor feed.
	/// </summary>
	internal class InventoryEventsMain : BasePluginMainControl
	{
		/// <summary>
		/// Position of the custom entry in the m_view combo, handed to the filter manager;
		/// LocalizeComboboxes rebuilds m_view with its two items in designer order so index 1 stays
		/// the second entry.
		/// </summary>
		private const int CustomViewIndex = 1;
		private InventoryEventHandler FocusedEventChangedHandler;
		private System.EventHandler AfterPopulateHandler;
		/// <summary>
		/// Last event resolved from the focused row; null when the focused row has no
		/// InventoryEvent, as OnFocusedRowChanged stores whatever lookup returned.
		/// </summary>
		private InventoryEvent m_currentEvent;
		/// <summary>
		/// Selected indexes captured by LocalizeComboboxes and written back to m_timeSpan and
		/// m_view after localization rebuilds their item lists.
		/// </summary>
		private int m_timeSpanIndex;
		private int m_viewIndex;

		private System.ComponentModel.IContainer components;
		private DevExpress.XtraLayout.LayoutControl m_topLayout;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		private Seagull.BtSystem.DevExpressUtil.SFilterControl m_filter;
		private DevExpress.XtraLayout.LayoutControlItem m_filterLayout;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
		private DevExpress.XtraLayout.LayoutControlGroup m_filterLayoutGroup;
		private DevExpress.XtraEditors.ComboBoxEdit m_timeSpan;
		private DevExpress.XtraEditors.ComboBoxEdit m_view;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
		private DevExpress.XtraLayout.LayoutControlItem m_timeSpanLayout;
		private DevExpress.XtraEditors.TimeEdit m_timeFrom;
		private Seagull.BtSystem.DevExpressUtil.SDateEdit m_dateTo;
		private Seagull.BtSystem.DevExpressUtil.SDateEdit m_dateFrom;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
		private DevExpress.XtraLayout.LayoutControlItem m_dateFromLayout;
		private DevExpress.XtraLayout.LayoutControlItem m_dateToLayout;
		private DevExpress.XtraLayout.LayoutControlItem m_timeFromLayout;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpace;
		private DevExpress.XtraEditors.TimeEdit m_timeTo;
		private DevExpress.XtraLayout.LayoutControlItem m_timeToLayout;
		private Seagull.BtSystem.DevExpressUtil.SGridControl m_grid;
		private DevExpress.XtraGrid.Columns.GridColumn m_timeColumn;
		private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit m_timeEdit;
		private DevExpress.XtraGrid.Columns.GridColumn m_severityColumn;
		private DevExpress.XtraGrid.Columns.GridColumn m_messageColumn;
		private DevExpress.XtraGrid.Columns.GridColumn m_computerColumn;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
		private Seagull.BtSystem.DevExpressUtil.SRepositoryItemMemoExEdit m_memoEditText;
		private DevExpress.XtraGrid.Columns.GridColumn m_timeUtcColumn;
		private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit1;
		private Seagull.BtSystem.DevExpressUtil.SGridView m_inventoryEventView;
		private DevExpress.Utils.ImageCollection m_severityIcons;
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
		private DevExpress.XtraGrid.Columns.GridColumn m_partNumberColumn;
		private DevExpress.XtraGrid.Columns.GridColumn m_descriptionColumn;
		private DevExpress.XtraGrid.Columns.GridColumn m_typeColumn;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_severityCombo;
		private DevExpress.XtraGrid.Columns.GridColumn m_userColumn;
		private DevExpress.XtraBars.BarButtonItem m_errorButton;
		private DevExpress.XtraBars.BarButtonItem m_warningButton;
		private DevExpress.XtraBars.BarButtonItem m_informationButton;
		private DevExpress.XtraGrid.Columns.GridColumn m_serverIdColumn;

		private InventoryEventsPlugin Plugin
		{
			get { return (InventoryEventsPlugin)_plugin; }
			set { _plugin = value; }
		}

		/// <summary>
		/// Raised with the newly focused event, which may be null when the row cannot be resolved.
		/// </summary>
		public event InventoryEventHandler FocusedEventChanged
		{
			add { FocusedEventChangedHandler += value; }
			remove { FocusedEventChangedHandler -= value; }
		}
		public event System.EventHandler AfterPopulate
		{
			add { AfterPopulateHandler += value; }
			remove { AfterPopulateHandler -= value; }
		}

		protected override string RegistryPath
		{
			// Nests under the plugin key, e.g. "<plugin path>\Main"; grid layouts go one level
			// deeper under each view's Name.
			get { return InventoryEventsPlugin.RegistryPath + "\\Main"; }
		}

		protected override int CurrentFilterType
		{
			get { return (int)Plugin.CurrentFilterType; }
		}

		private InventoryEventFilterTypes LastFilter
		{
			// Stores the previous filter type in the base-class integer field; SaveState uses it
			// to pick which grid layout key to write.
			get { return (InventoryEventFilterTypes)_previousFilterType; }
			set { _previousFilterType = (int)value; }
		}

		internal InventoryEventsMain(InventoryEventsPlugin plugin)
		{
			// Set plugin pointer first so that initializing controls
			// can access plugin.
			Plugin = plugin;

			// Instantiate the populator first because some of these classes
			// will need a reference to it.
			_populatorEngine = new GridPopulatorEngine(this);

			// Runs after the populator engine exists because the constructor then subscribes the
			// view's AsyncCompleted to that engine.
			InitializeComponent();

			// Map these common controls to the right DevExpress objects.
			_mainGrid = m_grid;
			_filter = m_filter;
			_filteredView = m_inventoryEventView;
			_titleItem = m_titleItem;
			_timeSpanLabel = barStaticItem2;
			_timeSpanEdit = m_timeSpanItem;
			_severityColumn = m_severityColumn;

			// Add all of the severity icon images.
			m_severityIcons.AddImage(Seagull.BtSystem.UI.Properties.Resources.error);
			m_severityIcons.AddImage(Seagull.BtSystem.UI.Properties.Resources.Warning);
			m_severityIcons.AddImage(Seagull.DataViewer.Properties.Resources.Information);

			// Set the dynamic tooltips for this plugin.
			Support.CustomizeSuperTip(simpleButton1.SuperTip);

			// Change the GUI text if the language/culture changes.
			GeneralPreferences.LanguageChanging += new DelegateCulture(Localize);

			// Set this control to fill the MaestroForm.
			Dock = DockStyle.Fill;		

			// These properties are needed to apply formatting preferences.
			SGridView theView = m_grid.MainView as SGridView;
			// The designer leaves KeyFieldName empty, so this must follow InitializeComponent;
			// LoadEventFromGrid looks rows up by the same "Id" field.
			if (theView != null)
				theView.KeyFieldName = "Id";

			// This defines a function to execute when the extended query finishes.
			m_inventoryEventView.AsyncCompleted += new EventHandler(_populatorEngine.OnAsyncDataLoadComplete);
			m_inventoryEventView.ColumnFilterChanged += new EventHandler(OnColumnFilterChanged);

			// Set the combo box values and event handlers.
			m_timeSpanItem.EditValue = m_timeSpanItemEdit.Items[0];
			// The handler is attached after the default value is set, so the initial assignment
			// does not trigger UpdateTimeSpan; the later assignment in LoadState does when the
			// value changes.
			m_timeSpanItem.EditValueChanged += new EventHandler(OnTimeSpanComboEditValueChanged);
			
			// The layout has the minimum size assigned to the items.  This is overriden to save screen real estate.
			m_timeFromLayout.Size = new System.Drawing.Size(218, 24);
			m_timeToLayout.Size = new System.Drawing.Size(218, 24);

			// Initiallize the filter settings.
			_filterManager = new CustomFilterManager(
				m_topLayout,
				m_filterLayoutGroup,
				m_dateFromLayout,
				m_dateToLayout,
				m_timeFromLayout,
				m_timeToLayout,
				layoutControlItem5,
				m_timeSpanLayout,
				m_filterLayout,
				"UTC"
				);
			// Filter manager events either re-query (FilterUpdateNeeded) or toggle layout spacing
			// and severity buttons (ViewChanged).
			_filterManager.CustomViewIndex = CustomViewIndex;
			_filterManager.FilterUpdateNeeded += new EventHandler(OnFilterUpdateNeeded);
			_filterManager.ViewChanged += new EventHandler(OnFilterManagerViewChanged);

			// Starts with a severity clause compared against Int32.MinValue;
			// SetButtonFilterStrings later supplies each button's real clause.
			_buttonFilterManager = new BarButtonFilterManager(
				"[SeverityStringID] = " + Int32.MinValue);

			// Each registered button gets a count callback that rewrites its caption with the
			// number of matching events.
			_buttonFilterManager.ButtonDownChanged += new EventHandler(OnFilterButtonDownChanged);
			_buttonFilterManager.RegisterButton(m_errorButton);
			_buttonFilterManager.RegisterButtonCountEvent(
				m_errorButton,
				typeof(InventoryEvent),
				new EventHandler<ButtonCountEventArgs>(OnSetErrorCount)
				);

			_buttonFilterManager.RegisterButton(m_warningButton);
			_buttonFilterManager.RegisterButtonCountEvent(
				m_warningButton,
				typeof(InventoryEvent),
				new EventHandler<ButtonCountEventArgs>(OnSetWarningCount)
				);

			_buttonFilterManager.RegisterButton(m_informationButton);
			_buttonFilterManager.RegisterButtonCountEvent(
				m_informationButton,
				typeof(InventoryEvent),
				new EventHandler<ButtonCountEventArgs>(OnSetInformationCount)
				);

			m_memoEditText.Customize();

			// Must come after both managers are built because it loads registry values into them;
			// with no saved key it falls back to a twelve-hour default range.
			LoadState();
			// Update runs after LoadState so the layout reflects the restored filter mode.
			_filterManager.Update();

			// Filter control gets its own string set.
			// Apply filter doesn't do anything until the
			// view has been populated.
			m_filter.FilterString = String.Empty;

			// Adds a copy command to the grid's right-click menu.
			m_inventoryEventView.PopupMenuShowing += SGridView.AddCopyToGridViewMenu;

			// Initialize grid columns based on their underlying datatype.
			InitializeColumns();

			// Now that the column initialization is complete, we can initialize
			// the default column selection in the SFilterControl for this view.
			m_filter.InitializeDefaultColumn();
			// Focus changes in the filter box are routed to the shared base-class handlers.
			m_filter.Enter += base.OnFilterEnter;
			m_filter.Leave += base.OnFilterLeave;

			// Add event listeners for database connection status changes.
			XpoDataAccess.XpoDatabaseConnection.Instance.OnConnectionChanged
				+= new XpoDataAccess.DatabaseConnectionDelegate(this.OnConnectionChanged);
			// Database connection changes and imminent disconnects notify this control so it can
			// react before data goes away.
			XpoDataAccess.XpoDatabaseConnection.Instance.OnBeforeDisconnect
				+= new XpoDataAccess.DatabaseConnectionDelegate(this.OnBeforeDisconnect);


			// Update the calculated title.
			base.UpdateTitle();

			m_memoEditText.Parent = m_grid;

			// Call the specialized localization function that each plugin needs that uses
			// non-UiHelper methods to localize to languages/cultures.
			NonResourceManagerLocalize();

			// Sizes the toolbar time span editor to its text with a 20 margin; LocalizeControls
			// repeats this after the items are retranslated.
			DxGridUtility.ResizeToContents(this.Handle, 20, m_timeSpanItem);
		}

		/// <summary>
		/// Must run before NonResourceManagerLocalize and SetButtonFilterStrings, both of which use
		/// the _imageComboHelper created here.
		/// </summary>
		private void InitializeColumns()
		{
            _imageComboHelper = new ImageComboPreQuery();
			_imageComboHelper.RegisterType(
                typeof(StringResourcesSeverity),
				m_severityCombo.Items);
		
			// Ties the helper to the severity column so its cells show the registered image combo
			// items.
			_imageComboHelper.RegisterView(
                m_inventoryEventView,
                m_severityColumn);
			
            // We make the association between selected image index and severity type
			// because it's easier than figuring out a string method in the clause
			// function to grab a message ID and pull up the string.
			_imageComboHelper.RegisterDelegate(
                typeof(StringResourcesSeverity),
                new DelegateImageIndex(DetermineSeverityIndex));

			// To be consistent with the system inventory time colum, call RegisterDateColumn()
			// on the time column so that populated dates will show up in local time.
			m_inventoryEventView.RegisterDateColumn(m_timeColumn);

			// To be consistent with the system inventory time colum, call RegisterDateColumn()
			// on the UTC column so that populated dates don't lose their UTC information.
			// RegisterDateColumn() is used to override UiHelper.ShowAsUTC() when processing
			// textual representations of dates and calculate the proper display format string.
			m_inventoryEventView.RegisterDateColumn(m_timeUtcColumn);

			// The computer column shows the server description, and its row tooltip is built from
			// the server resolved through the hidden server ID column.
			GridColumnState computerColumn = new GridColumnState(m_computerColumn);
			computerColumn.QueryRowTooltip +=
				new DelegateGridColumnRowTooltip(OnQueryComputerRowDescription);
		}

        ////////////////////////////////////////////////////////////////////////////////
        // Specialized method to be called for the image icon rows in the grid.
        // Used as a substitution when there is no resource string
        // available or not defined in the context as well as serving
        // to map a severity type to an icon.
        ////////////////////////////////////////////////////////////////////////////////
		private int DetermineSeverityIndex(string resourceName, string fallbackValue)
		{
			// Matches on the fallback text, not resourceName. Error maps to 0, Warning to 1,
			// Information and Verbose both to 2, matching the ImageIndex values of the error,
			// warning and information toolbar buttons; any other text, including null, falls to 0.
			switch(fallbackValue)
			{
				case "Error":
					return 0;
				case "Warning":
					return 1;
				case "Information":
					return 2;
                case "Verbose":
                    return 2;
                default:
					return 0;
			}
		}

		/// <summary>
		/// Calls made before the control is created, such as during construction, do nothing; any
		/// exception from Populate is swallowed and not reported.
		/// </summary>
		private void ApplyCustomFilter()
		{
			try
			{
				if(Created)
					Plugin.Populate();
			}
			catch(Exception)
			{
			}
		}


		////////////////////////////////////////////////////////////////////////////////
		// Called whenever a new view is selected.
		// Must handle the grouping setup since the
		// grouping is something that accompanies the view.
		////////////////////////////////////////////////////////////////////////////////
		private void ApplyGroupingByFilterType(InventoryEventFilterTypes filterType)
		{
			// Cope with incremental/multiple grouping.
			bool groupingRequired =
				filterType == InventoryEventFilterTypes.GroupByDescription &&
				((m_descriptionColumn.GroupIndex != (int)0) || (m_inventoryEventView.GroupCount > (int)1))
				;
			// Cope with incremental/multiple grouping.
			if(groupingRequired)
			{
				m_inventoryEventView.ClearGrouping();
				m_descriptionColumn.GroupIndex = (int)0;
				// Reapplies the user's grid preferences because ClearGrouping resets view settings
				// they control.
				SGridView.ApplyPreferencesToGridView(m_inventoryEventView);
			}

			// If grouping is not required, we will just clear the grouping.
			if( (filterType != InventoryEventFilterTypes.GroupByDescription) &&
					(filterType != InventoryEventFilterTypes.None)
				)
			{
				m_inventoryEventView.ClearGrouping();
			}
		}

		protected override string CreateFilterString(int filter)
		{
			// Every filter type, including unknown values through the default branch, yields an
			// empty string.
			switch( (InventoryEventFilterTypes)filter )
			{
				case InventoryEventFilterTypes.None:
					return string.Empty;
				case InventoryEventFilterTypes.All:
					return string.Empty;
				case InventoryEventFilterTypes.GroupByDescription:
					return string.Empty;
				default:
					return string.Empty;
			}
		}

		protected override string CreateFilterString()
		{
			// Custom mode uses the user's expression from the filter box verbatim and skips the
			// time range.
			if( _filterManager.IsCustomFilterMode )
			{
				return m_filter.FilterString;
			}

			System.Text.StringBuilder filterString = new System.Text.StringBuilder();

			switch(m_view.SelectedIndex)
			{
				case 0:
					break;
				case 1:
					break;
			}
			// Time range clause from the filter manager; " And " is inserted only when both parts
			// are non-empty, so an empty range produces an empty filter.
			string timeString = _filterManager.TimeFilterString;

			if(filterString.ToString() != string.Empty && timeString != string.Empty)
				filterString.Append(" And ");
			filterString.Append(timeString);

			return filterString.ToString();
		}

		// This function is called only from the plugin Populate() function
		internal void PopulateGrid()
		{
			// Starts a full population; RefreshGrid below re-runs the engine's refresh instead.
			_populatorEngine.Execute();
		}

		// This is the function that gets called when the Refresh()
		// function is called on the plugin.
		public void RefreshGrid()
		{
			_populatorEngine.Refresh();
		}

		/// <summary>
		/// Each clause compares SeverityStringID with the value the image combo helper associated
		/// with the localized severity string, so the helper must already have the severity type
		/// registered.
		/// </summary>
		protected override void SetButtonFilterStrings()
		{
			_buttonFilterManager.SetFilterString(m_errorButton,
				"[SeverityStringID] = " +
				_imageComboHelper.FindAssociatedValue(typeof(StringResourcesSeverity), BtStrings.IDS_ERROR)
				);
			
			_buttonFilterManager.SetFilterString(m_warningButton,
				"[SeverityStringID] = " +
				_imageComboHelper.FindAssociatedValue(typeof(StringResourcesSeverity), BtStrings.IDS_WARNING)
				);

			_buttonFilterManager.SetFilterString(m_informationButton,
				"[SeverityStringID] = " +
				_imageComboHelper.FindAssociatedValue(typeof(StringResourcesSeverity), BtStrings.IDS_INFORMATION)
				);
		}

		public InventoryEvent CurrentEvent
		{
			get
			{
				return m_currentEvent;
			}
		}

		/// <summary>
		/// Opens the key read-only; a missing key means first use and applies the default time
		/// range instead.
		/// </summary>
		public void LoadState()
		{
			Microsoft.Win32.RegistryKey localKey = null;

			try
			{
				localKey =
					Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RegistryPath);

				if(localKey == null)
				{
					LoadDefaultState();
					return;
				}
	
				// Filter and button state load first; if the time span index is absent, the cast
				// of a null value throws and the grid layouts below are not restored, though
				// earlier steps stay applied.
				_filterManager.LoadFromRegistry(localKey);
				_buttonFilterManager.LoadState(localKey);

				// The stored value is an index into m_timeSpanItemEdit.Items; an index outside the
				// list also throws and is swallowed.
				m_timeSpanItem.EditValue =
					m_timeSpanItemEdit.Items[(int)localKey.GetValue("UpperTimeSpanIndex")];

				string GridRegistryPath = RegistryPath + "\\";
				// Each view restores from "<RegistryPath>\<view name>", the same keys SaveState
				// writes.
				foreach (BaseView view in m_grid.ViewCollection)
				{
					view.RestoreLayoutFromRegistry(GridRegistryPath + view.Name);
				}
			}
			catch(Exception)
			{
				// The saved state could not be read.
			}
			finally
			{
				// The key is closed in finally so it is released on both the early default return
				// and exceptions.
				if(localKey != null)
					localKey.Close();
			}		
		}

		/// <summary>
		/// Sets a range of the last twelve hours: at 08:00 the from date becomes the previous day
		/// and the from time 20:00, the to values the current moment.
		/// </summary>
		private void LoadDefaultState()
		{
			// Tasks need to occur if the user is coming in for the first
			// time without any registry settings.
			m_dateFrom.DateTime = DateTime.Now.AddHours(-12.0);
			m_dateTo.DateTime = DateTime.Now;

			m_timeFrom.Time = DateTime.Now.AddHours(-12.0);
			m_timeTo.Time = DateTime.Now;
		}
		
		/// <summary>
		/// CreateSubKey opens or creates the key, so a first save succeeds without prior state; any
		/// failure is swallowed.
		/// </summary>
		internal void SaveState()
		{
			try
			{
				Microsoft.Win32.RegistryKey localKey =
					Microsoft.Win32.Registry.CurrentUser.CreateSubKey(RegistryPath);

				_filterManager.SaveToRegistry(localKey);

				// Save the state of the severity buttons
				_buttonFilterManager.SaveState(localKey);

				// This default value needs to be saved for all custom views (to reset the new selection).
				localKey.SetValue(
					"UpperTimeSpanIndex",
					m_timeSpanItemEdit.Items.IndexOf(m_timeSpanItem.EditValue));

				string GridRegistryPath = RegistryPath + "\\";
				// Writes each view layout under the per-view key that LoadState reads back.
				foreach (BaseView view in m_grid.ViewCollection)
				{
					view.SaveLayoutToRegistry(GridRegistryPath + view.Name);
				}
				
				// The current main view layout is also saved to one of two shared keys depending
				// on whether the last filter was custom.
				if(LastFilter == InventoryEventFilterTypes.Custom)
				{
					m_grid.MainView.SaveLayoutToRegistry(RegistryPathLastCustomGrid);
				}
				else if (LastFilter != InventoryEventFilterTypes.Custom)
				{
					m_grid.MainView.SaveLayoutToRegistry(RegistryPathLastGrid);
				}
				localKey.Close();
			}
			catch(Exception)
			{
				// There was no prior state so don't worry about it.
			}
		}

		private void OnSetErrorCount(object sender, ButtonCountEventArgs args)
		{
			// Caption is the count, a space, then the localized label; a count of 12 becomes "12 "
			// followed by the errors string.
			args.Button.Caption =
				args.Count.ToString() + " " + BtStrings.IDS_ERRORS;
		}

		private void OnSetWarningCount(object sender, ButtonCountEventArgs args)
		{
			args.Button.Caption =
				args.Count.ToString() + " " + BtStrings.IDS_WARNINGS;
		}

		private void OnSetInformationCount(object sender, ButtonCountEventArgs args)
		{
			args.Button.Caption =
				args.Count.ToString() + " " + BtStrings.IDS_MAINT_BTMESSAGES;
		}

		private void OnFilterButtonDownChanged(object sender, System.EventArgs e)
		{
			// Skips the refresh while a population or refresh is already running, so toggling
			// during a load does not start a second one.
			if(!IsPopulating && !IsRefreshing)
				_populatorEngine.Refresh();
		}

		private string OnQueryComputerRowDescription(GridColumnState state, int rowHandle)
		{
			try
			{
				// Reads the server ID column of the row to fetch the Server; a missing server or
				// any lookup exception yields an empty tooltip.
				Server theServer = DxGridUtility.GetRowObjectById<Server>(m_inventoryEventView, rowHandle, m_serverIdColumn.FieldName);
				if(theServer == null)
					return string.Empty;
				return Server.GetServerTooltip(theServer);
			}
			catch(Exception)
			{
				return string.Empty;
			}
		}

		private void OnFilterManagerViewChanged(object sender, EventArgs e)
		{
			// the emptyspacecol that controls the width of the custom controls
			if (_filterManager.IsCustomFilterMode)
			{
				// Custom mode hides the three spacers and the severity buttons, giving the filter
				// box the row width; other modes show them again.
				emptySpace.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
				emptySpaceItem2.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
				emptySpaceItem3.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
				_buttonFilterManager.SetButtonsVisible(false);
			}
			else
			{
				emptySpace.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
				emptySpaceItem2.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
				emptySpaceItem3.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
				_buttonFilterManager.SetButtonsVisible(true);
			}
		}

		private void OnTimeSpanComboEditValueChanged(object sender, EventArgs e)
		{
			// Applies the new toolbar time span through the shared helper for this plugin.
			ViewerPluginHelper.UpdateTimeSpan(Plugin, m_timeSpanItemEdit, m_timeSpanItem);
		}

		////////////////////////////////////////////////////////////////////////////////
		// Called as a result of events from the time filters handling logic
		// to alert the user to the idea that a new query may be necessary to
		// display data within the time range of the new specification.
		////////////////////////////////////////////////////////////////////////////////
		private void OnFilterUpdateNeeded(object sender, EventArgs e)
		{
			ApplyCustomFilter();
		}

		private void OnApplyFilterButtonClick(object sender, System.EventArgs e)
		{
			ApplyCustomFilter();
		}

		private void OnFocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			// Only SGridView senders are handled; other views are ignored.
			SGridView theView = sender as SGridView;
			if(theView == null)
				return;

			InventoryEvent eventItem = null;
			LoadEventFromGrid(theView, e.FocusedRowHandle, out eventItem);
			m_currentEvent = eventItem;
			// Raised even when the lookup failed, so subscribers can receive null and clear their
			// display.
			if(FocusedEventChangedHandler != null)
				FocusedEventChangedHandler(this, m_currentEvent);

		}

		private void OnFocusedRowLoaded(object sender, RowEventArgs e)
		{
			SGridView theView = sender as SGridView;
			if(theView == null)
				return;

			InventoryEvent eventItem = null;
			// Unlike focus change, a loaded row raises the event only when an event object was
			// found.
			if(LoadEventFromGrid(theView, e.RowHandle, out eventItem))
			{
				m_currentEvent = eventItem;
				if(FocusedEventChangedHandler != null)
					FocusedEventChangedHandler(this, m_currentEvent);
			}
		}

		public override void OnPostAsyncLoadData()
		{
			// After an asynchronous load the focused row may point at new data, so the event is
			// re-read and subscribers notified.
			SGridView theView = m_grid.MainView as SGridView;
			if(theView == null)
				return;

			InventoryEvent currentEvent = null;
			if(LoadEventFromGrid(theView, theView.FocusedRowHandle, out currentEvent))
			{
				m_currentEvent = currentEvent;
				if(FocusedEventChangedHandler != null)
					FocusedEventChangedHandler(this, m_currentEvent);
			}
		}

		protected override void PostUpdateFilter()
		{
			InventoryEventFilterTypes curView = Plugin.CurrentFilterType;

			// Custom filters keep the user's grid setup; title, grouping and the AfterPopulate
			// event are skipped.
			if(curView == InventoryEventFilterTypes.Custom)
				return;

			try
			{
				UpdateTitle();
				
				// If the main view is not an SGridView the null view throws and the catch swallows
				// it, so AfterPopulate is not raised.
				SGridView view =
					m_grid.MainView as SGridView;

				AllowCustomFilterControls(false);

				// This needs to occur before the population call - Very necessary
				view.GroupEnabled = false;

				ApplyGroupingByFilterType(curView);

				// Raised last so listeners see the grouping already applied.
				if(AfterPopulateHandler != null)
					AfterPopulateHandler(this, EventArgs.Empty);
			}
			catch(Exception)
			{
			}
		}

		protected override System.Type GetMainDataType()
		{
			return typeof(InventoryEvent);
		}

		/// <summary>
		/// These casts let the base class test the integer filter type without knowing this
		/// plugin's enum.
		/// </summary>
		protected override bool FilterIsNone(int filter)
		{
			InventoryEventFilterTypes filterType = (InventoryEventFilterTypes)filter;
			return filterType == InventoryEventFilterTypes.None;
		}

		protected override bool FilterIsCustom(int filter)
		{
			InventoryEventFilterTypes filterType = (InventoryEventFilterTypes)filter;
			return filterType == InventoryEventFilterTypes.Custom;
		}

		// Each plugin gets its own version of LocalizeControls() to override the base class implementation.
		protected override void LocalizeControls(CultureInfo culture)
		{
			// Time edits and the filter string are captured first because UiHelper.Localize and
			// the combo rebuilds reset them.
			DateTime timeFromTime = m_timeFrom.Time;
			DateTime timeToTime = m_timeTo.Time;

			// Save the FilterString.  This is destroyed and recreated sometimes after a localization effort.
			string filterString = m_filter.FilterString;

			// Localize everything in the plugin tree.
			UiHelper.Localize(this, typeof(InventoryEventsMain), culture, false);

			// Localize the main portion of the GUI
			// Some huge controls require a bit of an inline solution because the designer will crash
			// if your items lists are too big.
			LocalizeComboboxes();
			DxGridUtility.LocalizeLayout(m_topLayout, typeof(InventoryEventsMain));
			DxGridUtility.LocalizeGrid(m_grid, typeof(InventoryEventsMain));

			// Reset the selected combobox items.
			m_timeSpan.SelectedIndex = m_timeSpanIndex;
			m_view.SelectedIndex = m_viewIndex;

			System.ComponentModel.ComponentResourceManager resources =
				UiHelper.GetResourceManager(typeof(InventoryEventsMain));

        #region filter
            #region filter_toolTip
            // Super tip items are reapplied by index: 0 is the title, 1 is the body, in the order
            // InitializeComponent added them.
            resources.ApplyResources(
                this.simpleButton1.SuperTip.Items[0],
                "toolTipTitleItem1");

            resources.ApplyResources(
                this.simpleButton1.SuperTip.Items[1],
                "toolTipItem1");
            #endregion
        #endregion filter

			DxGridUtility.ResizeToContents(this.Handle, 20, m_timeSpanItem);
			
			// Restore state after localization clobbering
			m_timeFrom.Time = timeFromTime;
			m_timeTo.Time = timeToTime;
			
			// Change the grid/view because the FilterControlsPopupMenu
			// automatically applies the standard column name to what ever actual
			// column name was displayed even if it had been renamed.  This is generated
			// or based on the values (Field Names) in the ColumnDescriptions.Design.cs
			// file.
			m_filter.FlushMenu();
			// Detaching and reattaching the grid makes the filter control rebuild its column list
			// with the localized captions.
			m_filter.SourceControl = null;
			m_filter.SourceControl = m_grid;
			NonResourceManagerLocalize();
			// Restores the saved expression only after NonResourceManagerLocalize, then reapplies
			// it to the grid.
			m_filter.FilterString = filterString;
            m_filter.ApplyFilter();
		}

		// Non-designer localizations can do things like sets images, localizing empty grid messages,
		// set device attributes, etc.  It allows an override for localized control that need to be
		// related to the culture of the GUI.
		public override void NonResourceManagerLocalize()
		{
			// Culture-dependent strings that do not come from the designer resources; PopulateSync
			// reloads the severity combo items for the new culture.
			m_inventoryEventView.EmptyMessage = BtStrings.IDS_NOMESSAGESVIEW;
			m_grid.EmbeddedNavigator.TextStringFormat = BtStrings.IDS_MESSAGE_TEXT_STRING_FORMAT;
			_imageComboHelper.PopulateSync();

			UpdateTitle();
			_filterManager.Update();
		}

		////////////////////////////////////////////////////////////////////////////////
		// Handles localization of the comboboxes.  Does not preserve the selected index
		// and usually needs to be by hand afterwards.
		//
		// Depending on how the items become localized, there is usually a little
		// code in the Find() overriden function too.
		////////////////////////////////////////////////////////////////////////////////
		private void LocalizeComboboxes()
		{
			System.ComponentModel.ComponentResourceManager resources =
				Seagull.BtSystem.UI.UiHelper.GetResourceManager(typeof(InventoryEventsMain));

			// Returns the index the combo should keep; m_timeSpan gets five items and m_view two,
			// matching the designer lists.
			m_timeSpanIndex = DxGridUtility.ApplyItemsToCombobox(m_timeSpan,
				resources.GetString("m_timeSpan.Properties.Items"),
				resources.GetString("m_timeSpan.Properties.Items1"),
				resources.GetString("m_timeSpan.Properties.Items2"),
				resources.GetString("m_timeSpan.Properties.Items3"),
				resources.GetString("m_timeSpan.Properties.Items4")
				);

			resources.ApplyResources(
				this.barStaticItem2,
				"barStaticItem2");
			
			// The toolbar time span list is rebuilt with four items and then reset to the first
			// one, so its selection is not kept across a language change.
			DxGridUtility.ApplyItemsToCombobox(m_timeSpanItemEdit,
				resources.GetString("m_timeSpanItemEdit.Items"),
				resources.GetString("m_timeSpanItemEdit.Items1"),
				resources.GetString("m_timeSpanItemEdit.Items2"),
				resources.GetString("m_timeSpanItemEdit.Items3")
				);

			// This forces the combo box to be recalculated for view refreshing
			m_timeSpanItem.EditValue = m_timeSpanItemEdit.Items[0];

			// CustomViewIndex (1) must still point at the custom entry.
			m_viewIndex = DxGridUtility.ApplyItemsToCombobox(m_view,
				resources.GetString("m_view.Properties.Items"),
				resources.GetString("m_view.Properties.Items1")
				);
		}
		
		/// <summary>
		/// Returns false with a null event when the view is null or no object with the row's "Id"
		/// is found.
		/// </summary>
		private bool LoadEventFromGrid(SGridView theView, int rowHandle, out InventoryEvent theEvent)
		{
			theEvent = null;
			if(theView == null)
				return false;
			theEvent = DxGridUtility.GetRowObjectById<InventoryEvent>(theView, rowHandle, "Id");
			return theEvent != null;
		}

		/// <summary>
		/// Only the components container is disposed here; controls added to Controls are disposed
		/// by the base class.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds every control: a grid with ten columns sorted by time descending, a layout with
		/// date, time, view and filter editors, and a toolbar with a title, three severity check
		/// buttons that start pressed, a label and a time span combo. Item IDs 0 to 5 give
		/// MaxItemId 6, and most texts and colors come from the class resources.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InventoryEventsMain));
			DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
			this.m_grid = new Seagull.BtSystem.DevExpressUtil.SGridControl();
			this.m_inventoryEventView = new Seagull.BtSystem.DevExpressUtil.SGridView();
			this.m_timeColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_timeEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
			this.m_severityColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_severityCombo = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
			this.m_severityIcons = new DevExpress.Utils.ImageCollection(this.components);
			this.m_messageColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_memoEditText = new Seagull.BtSystem.DevExpressUtil.SRepositoryItemMemoExEdit();
			this.m_computerColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_timeUtcColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemTimeEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
			this.m_partNumberColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_descriptionColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_typeColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_userColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_serverIdColumn = new DevExpress.XtraGrid.Columns.GridColumn();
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
			this.m_errorButton = new DevExpress.XtraBars.BarButtonItem();
			this.m_warningButton = new DevExpress.XtraBars.BarButtonItem();
			this.m_informationButton = new DevExpress.XtraBars.BarButtonItem();
			this.barStaticItem2 = new DevExpress.XtraBars.BarStaticItem();
			this.m_timeSpanItem = new DevExpress.XtraBars.BarEditItem();
			this.m_timeSpanItemEdit = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			((System.ComponentModel.ISupportInitialize)(this.m_grid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_inventoryEventView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_timeEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_severityCombo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_severityIcons)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_memoEditText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit1)).BeginInit();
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
			this.m_grid.MainView = this.m_inventoryEventView;
			this.m_grid.Name = "m_grid";
			this.m_grid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
				this.m_timeEdit,
				this.m_memoEditText,
				this.repositoryItemTimeEdit1,
				this.m_severityCombo});
			this.m_grid.UseEmbeddedNavigator = true;
			this.m_grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
				this.m_inventoryEventView});
			// 
			// m_inventoryEventView
			// 
			this.m_inventoryEventView.Appearance.Empty.BackColor = ((System.Drawing.Color)(resources.GetObject("m_inventoryEventView.Appearance.Empty.BackColor")));
			this.m_inventoryEventView.Appearance.Empty.BackColor2 = ((System.Drawing.Color)(resources.GetObject("m_inventoryEventView.Appearance.Empty.BackColor2")));
			this.m_inventoryEventView.Appearance.Empty.BorderColor = ((System.Drawing.Color)(resources.GetObject("m_inventoryEventView.Appearance.Empty.BorderColor")));
			this.m_inventoryEventView.Appearance.Empty.Options.UseBackColor = true;
			this.m_inventoryEventView.Appearance.Empty.Options.UseBorderColor = true;
			this.m_inventoryEventView.Appearance.FocusedRow.BackColor = ((System.Drawing.Color)(resources.GetObject("m_inventoryEventView.Appearance.FocusedRow.BackColor")));
			this.m_inventoryEventView.Appearance.FocusedRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("m_inventoryEventView.Appearance.FocusedRow.ForeColor")));
			this.m_inventoryEventView.Appearance.FocusedRow.Options.UseBackColor = true;
			this.m_inventoryEventView.Appearance.FocusedRow.Options.UseForeColor = true;
			this.m_inventoryEventView.Appearance.HideSelectionRow.BackColor = ((System.Drawing.Color)(resources.GetObject("m_inventoryEventView.Appearance.HideSelectionRow.BackColor")));
			this.m_inventoryEventView.Appearance.HideSelectionRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("m_inventoryEventView.Appearance.HideSelectionRow.ForeColor")));
			this.m_inventoryEventView.Appearance.HideSelectionRow.Options.UseBackColor = true;
			this.m_inventoryEventView.Appearance.HideSelectionRow.Options.UseForeColor = true;
			this.m_inventoryEventView.BestFitMaxRowCount = 0;
			this.m_inventoryEventView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.m_inventoryEventView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
				this.m_timeColumn,
				this.m_severityColumn,
				this.m_messageColumn,
				this.m_computerColumn,
				this.m_timeUtcColumn,
				this.m_partNumberColumn,
				this.m_descriptionColumn,
				this.m_typeColumn,
				this.m_userColumn,
				this.m_serverIdColumn});
			this.m_inventoryEventView.EmptyMessage = "There is no data available for this view.";
			this.m_inventoryEventView.GridControl = this.m_grid;
			this.m_inventoryEventView.GroupEnabled = true;
			this.m_inventoryEventView.KeyFieldName = "";
			this.m_inventoryEventView.Name = "m_inventoryEventView";
			this.m_inventoryEventView.OptionsDetail.EnableMasterViewMode = false;
			this.m_inventoryEventView.OptionsDetail.ShowDetailTabs = false;
			this.m_inventoryEventView.OptionsFilter.AllowFilterEditor = false;
			this.m_inventoryEventView.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.m_inventoryEventView.OptionsSelection.MultiSelect = true;
			this.m_inventoryEventView.OptionsView.ShowDetailButtons = false;
			this.m_inventoryEventView.RetrievingMessage = "Retrieving Information...";
			this.m_inventoryEventView.SearchMode = false;
			this.m_inventoryEventView.ShowRetrievingMessage = false;
			this.m_inventoryEventView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
				new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.m_timeColumn, DevExpress.Data.ColumnSortOrder.Descending)});
			this.m_inventoryEventView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.OnFocusedRowChanged);
			this.m_inventoryEventView.FocusedRowLoaded += new DevExpress.XtraGrid.Views.Base.RowEventHandler(this.OnFocusedRowLoaded);
			// 
			// m_timeColumn
			// 
			this.m_timeColumn.AppearanceCell.Options.UseTextOptions = true;
			this.m_timeColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this.m_timeColumn, "m_timeColumn");
			this.m_timeColumn.ColumnEdit = this.m_timeEdit;
			this.m_timeColumn.FieldName = "DateTime";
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
			// m_severityColumn
			// 
			this.m_severityColumn.AppearanceCell.Options.UseTextOptions = true;
			this.m_severityColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this.m_severityColumn, "m_severityColumn");
			this.m_severityColumn.ColumnEdit = this.m_severityCombo;
			this.m_severityColumn.FieldName = "SeverityStringID";
			this.m_severityColumn.MinWidth = 10;
			this.m_severityColumn.Name = "m_severityColumn";
			this.m_severityColumn.OptionsColumn.AllowEdit = false;
			this.m_severityColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this.m_severityColumn.OptionsColumn.ReadOnly = true;
			// 
			// m_severityCombo
			// 
			resources.ApplyResources(this.m_severityCombo, "m_severityCombo");
			this.m_severityCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_severityCombo.Buttons"))))});
			this.m_severityCombo.LargeImages = this.m_severityIcons;
			this.m_severityCombo.Name = "m_severityCombo";
			this.m_severityCombo.SmallImages = this.m_severityIcons;
			// 
			// m_severityIcons
			// 
			this.m_severityIcons.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_severityIcons.ImageStream")));
			// 
			// m_messageColumn
			// 
			this.m_messageColumn.AppearanceCell.Options.UseTextOptions = true;
			this.m_messageColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this.m_messageColumn, "m_messageColumn");
			this.m_messageColumn.ColumnEdit = this.m_memoEditText;
			this.m_messageColumn.FieldName = "Text";
			this.m_messageColumn.Name = "m_messageColumn";
			this.m_messageColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.m_messageColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this.m_messageColumn.OptionsColumn.ReadOnly = true;
			this.m_messageColumn.OptionsFilter.AllowAutoFilter = false;
			this.m_messageColumn.OptionsFilter.AllowFilter = false;
			this.m_messageColumn.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
			// 
			// m_memoEditText
			// 
			this.m_memoEditText.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("m_memoEditText.Appearance.BackColor")));
			this.m_memoEditText.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("m_memoEditText.Appearance.ForeColor")));
			this.m_memoEditText.Appearance.Options.UseBackColor = true;
			this.m_memoEditText.Appearance.Options.UseForeColor = true;
			resources.ApplyResources(this.m_memoEditText, "m_memoEditText");
			this.m_memoEditText.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_memoEditText.Buttons"))))});
			this.m_memoEditText.Name = "m_memoEditText";
			this.m_memoEditText.Parent = null;
			this.m_memoEditText.PopupFormSize = new System.Drawing.Size(400, 300);
			this.m_memoEditText.ReadOnly = true;
			this.m_memoEditText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.m_memoEditText.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
			this.m_memoEditText.ShowIcon = false;
			// 
			// m_computerColumn
			// 
			this.m_computerColumn.AppearanceCell.Options.UseTextOptions = true;
			this.m_computerColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this.m_computerColumn, "m_computerColumn");
			this.m_computerColumn.FieldName = "ComputerId.ServerDescription";
			this.m_computerColumn.Name = "m_computerColumn";
			this.m_computerColumn.OptionsColumn.AllowEdit = false;
			this.m_computerColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this.m_computerColumn.OptionsColumn.ReadOnly = true;
			this.m_computerColumn.UnboundExpression = "[ComputerId].[ServerDescription]";
			this.m_computerColumn.UnboundType = DevExpress.Data.UnboundColumnType.String;
			// 
			// m_timeUtcColumn
			// 
			this.m_timeUtcColumn.AppearanceCell.Options.UseTextOptions = true;
			this.m_timeUtcColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this.m_timeUtcColumn, "m_timeUtcColumn");
			this.m_timeUtcColumn.ColumnEdit = this.repositoryItemTimeEdit1;
			this.m_timeUtcColumn.FieldName = "UTC";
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
			// m_partNumberColumn
			// 
			resources.ApplyResources(this.m_partNumberColumn, "m_partNumberColumn");
			this.m_partNumberColumn.FieldName = "PartNumberId.Text";
			this.m_partNumberColumn.Name = "m_partNumberColumn";
			this.m_partNumberColumn.OptionsColumn.AllowEdit = false;
			this.m_partNumberColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this.m_partNumberColumn.OptionsColumn.ReadOnly = true;
			this.m_partNumberColumn.UnboundExpression = "[PartNumberId].[Text]";
			this.m_partNumberColumn.UnboundType = DevExpress.Data.UnboundColumnType.String;
			// 
			// m_descriptionColumn
			// 
			resources.ApplyResources(this.m_descriptionColumn, "m_descriptionColumn");
			this.m_descriptionColumn.FieldName = "DescriptionId.Text";
			this.m_descriptionColumn.Name = "m_descriptionColumn";
			this.m_descriptionColumn.OptionsColumn.AllowEdit = false;
			this.m_descriptionColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this.m_descriptionColumn.OptionsColumn.ReadOnly = true;
			this.m_descriptionColumn.UnboundExpression = "[DescriptionId].[Text]";
			this.m_descriptionColumn.UnboundType = DevExpress.Data.UnboundColumnType.String;
			// 
			// m_typeColumn
			// 
			resources.ApplyResources(this.m_typeColumn, "m_typeColumn");
			this.m_typeColumn.FieldName = "TypeId.Text";
			this.m_typeColumn.Name = "m_typeColumn";
			this.m_typeColumn.OptionsColumn.AllowEdit = false;
			this.m_typeColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this.m_typeColumn.OptionsColumn.ReadOnly = true;
			this.m_typeColumn.UnboundExpression = "[TypeId].[Text]";
			this.m_typeColumn.UnboundType = DevExpress.Data.UnboundColumnType.String;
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
			// m_serverIdColumn
			// 
			resources.ApplyResources(this.m_serverIdColumn, "m_serverIdColumn");
			this.m_serverIdColumn.FieldName = "ComputerId.ServerID";
			this.m_serverIdColumn.Name = "m_serverIdColumn";
			this.m_serverIdColumn.OptionsColumn.AllowShowHide = false;
			this.m_serverIdColumn.OptionsColumn.ShowInCustomizationForm = false;
			this.m_serverIdColumn.OptionsColumn.ShowInExpressionEditor = false;
			this.m_serverIdColumn.UnboundExpression = "[ComputerId].[ServerID]";
			this.m_serverIdColumn.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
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
			this.simpleButton1.StyleController = this.m_topLayout;
			resources.ApplyResources(toolTipTitleItem1, "toolTipTitleItem1");
			toolTipItem1.LeftIndent = 6;
			resources.ApplyResources(toolTipItem1, "toolTipItem1");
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
				resources.GetString("m_view.Properties.Items1")});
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
			this.emptySpaceItem3.Location = new System.Drawing.Point(893, 33);
			this.emptySpaceItem3.MinSize = new System.Drawing.Size(110, 30);
			this.emptySpaceItem3.Name = "emptySpaceItem3";
			this.emptySpaceItem3.Size = new System.Drawing.Size(114, 70);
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
			// emptySpaceItem4
			// 
			this.emptySpaceItem4.AllowHotTrack = false;
			resources.ApplyResources(this.emptySpaceItem4, "emptySpaceItem4");
			this.emptySpaceItem4.Location = new System.Drawing.Point(218, 0);
			this.emptySpaceItem4.Name = "emptySpaceItem4";
			this.emptySpaceItem4.Size = new System.Drawing.Size(156, 31);
			this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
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
			this.barManager.Images = this.m_severityIcons;
			this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
				this.m_titleItem,
				this.barStaticItem2,
				this.m_timeSpanItem,
				this.m_errorButton,
				this.m_warningButton,
				this.m_informationButton});
			this.barManager.MaxItemId = 6;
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
				new DevExpress.XtraBars.LinkPersistInfo(this.m_errorButton, true),
				new DevExpress.XtraBars.LinkPersistInfo(this.m_warningButton, true),
				new DevExpress.XtraBars.LinkPersistInfo(this.m_informationButton, true),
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
			// m_errorButton
			// 
			this.m_errorButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			resources.ApplyResources(this.m_errorButton, "m_errorButton");
			this.m_errorButton.Down = true;
			this.m_errorButton.Id = 3;
			this.m_errorButton.ImageIndex = 0;
			this.m_errorButton.ImageIndexDisabled = 0;
			this.m_errorButton.LargeImageIndex = 0;
			this.m_errorButton.LargeImageIndexDisabled = 0;
			this.m_errorButton.Name = "m_errorButton";
			this.m_errorButton.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			// 
			// m_warningButton
			// 
			this.m_warningButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			resources.ApplyResources(this.m_warningButton, "m_warningButton");
			this.m_warningButton.Down = true;
			this.m_warningButton.Id = 4;
			this.m_warningButton.ImageIndex = 1;
			this.m_warningButton.ImageIndexDisabled = 1;
			this.m_warningButton.LargeImageIndex = 1;
			this.m_warningButton.LargeImageIndexDisabled = 1;
			this.m_warningButton.Name = "m_warningButton";
			this.m_warningButton.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			// 
			// m_informationButton
			// 
			this.m_informationButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			resources.ApplyResources(this.m_informationButton, "m_informationButton");
			this.m_informationButton.Down = true;
			this.m_informationButton.Id = 5;
			this.m_informationButton.ImageIndex = 2;
			this.m_informationButton.ImageIndexDisabled = 2;
			this.m_informationButton.LargeImageIndex = 2;
			this.m_informationButton.LargeImageIndexDisabled = 2;
			this.m_informationButton.Name = "m_informationButton";
			this.m_informationButton.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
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
			// InventoryEventsMain
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_grid);
			this.Controls.Add(this.m_topLayout);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Name = "InventoryEventsMain";
			((System.ComponentModel.ISupportInitialize)(this.m_grid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_inventoryEventView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_timeEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_severityCombo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_severityIcons)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_memoEditText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit1)).EndInit();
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
	}
}
