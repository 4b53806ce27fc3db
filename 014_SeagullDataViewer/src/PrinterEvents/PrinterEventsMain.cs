/*
 * Shows printer events in a grid with a top toolbar and a collapsible filter panel. The toolbar
 * holds error, warning and information toggle buttons and a time-span selector; the panel holds
 * view, date and time editors and a filter control. The constructor hands the designer controls to
 * base-class fields and builds two managers: a CustomFilterManager that drives the filter panel
 * and a BarButtonFilterManager that turns severity buttons into filter strings with row counts. It
 * then restores saved state from the registry and subscribes to database connection events.
 * Loading goes through GridPopulatorEngine: filter changes and the apply button call
 * Plugin.Populate, while button toggles only refresh the current data. LocalizeControls rebuilds
 * combo items and editors and keeps the user's selections, times and filter text.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout.Utils;

using Microsoft.Win32;

using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.DevExpressUtil;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.ViewerTypes;
using Seagull.DataViewer.DataAccess;
using Seagull.DataViewer.Properties;
using Seagull.XpoDataAccess;


////////////////////////////////////////////////////////////////////////////////////////
namespace Seagull.DataViewer.PrinterEvents
{
	internal partial class PrinterEventsMain : BasePluginMainControl
	{
		/// <summary>
		/// Index in the m_view combo that the filter manager treats as custom mode; m_view has two
		/// items, so the second one switches to the free-form filter.
		/// </summary>
		private const int CustomViewIndex = 1;
		/// <summary>
		/// Index returned by DxGridUtility.ApplyItemsToCombobox when LocalizeComboboxes rebuilds
		/// m_timeSpan; LocalizeControls writes it back to SelectedIndex afterward.
		/// </summary>
		private int m_timeSpanIndex;
		/// <summary>
		/// Same as above, for the m_view combo.
		/// </summary>
		private int m_viewIndex;
  
		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		internal PrinterEventsMain( PrinterEventsPlugin plugin )
		{
			// Stored in the base _plugin field; the Plugin property casts it back to
			// PrinterEventsPlugin.
			this.Plugin = plugin;
			this._populatorEngine = new GridPopulatorEngine( this );
			InitializeComponent();

			// The base class works through these fields, so it acts on this control's grid, view,
			// filter control and toolbar items.
			_mainGrid = m_grid;
			_filteredView = m_printerEventView;
			_filter = m_filter;

			_titleItem = m_titleItem;
			_timeSpanLabel = barStaticItem2;
			_timeSpanEdit = m_timeSpanItem;
			_severityColumn = m_severityColumn;

			//Build the ImageCollection containing the error/warning/information icons.
			this.m_statusIcons.AddImage( global::Seagull.BtSystem.UI.Properties.Resources.error );
			// Order matters: the error icon added above becomes index 0, warning 1 and information
			// 2. These match the ImageIndex values on the three toolbar buttons and the indices
			// that DetermineSeverityIndex returns.
			this.m_statusIcons.AddImage( global::Seagull.BtSystem.UI.Properties.Resources.Warning );
			this.m_statusIcons.AddImage( global::Seagull.DataViewer.Properties.Resources.Information );

			// Apply BT skin information to SuperToolTip
			Support.CustomizeSuperTip( simpleButton1.SuperTip );
			GeneralPreferences.LanguageChanging += Localize;

			this.Dock = DockStyle.Fill;

			// Replaces the designer's empty KeyFieldName with "Id". The as-check leaves it
			// unchanged if the main view is not an SGridView.
			SGridView view = m_grid.MainView as SGridView;
			if (view != null) view.KeyFieldName = "Id";

			// Event handlers hookup
			m_printerEventView.AsyncCompleted += _populatorEngine.OnAsyncDataLoadComplete;
            m_printerEventView.ColumnFilterChanged += new EventHandler(base.OnColumnFilterChanged);

			// To be set when we are ready to raise the event
			m_timeSpanItem.EditValue = m_timeSpanItemEdit.Items[0];
			// The default item is assigned before the handler is attached, so this first
			// assignment does not call UpdateTimeSpan.
			m_timeSpanItem.EditValueChanged += OnTimeSpanComboEditValueChanged;

			// Overrides the designer's 178-pixel width of both time items with 218, the width used
			// by the date and view items.
			m_timeFromLayout.Size = new System.Drawing.Size( 218, 24 );
			m_timeToLayout.Size = new System.Drawing.Size( 218, 24 );
			 
			// Receives the layout items it shows and hides. "UTC" matches the FieldName of
			// m_timeUtcColumn.
			_filterManager = new CustomFilterManager( m_topLayout,
													  m_filterLayoutGroup,
													  m_dateFromLayout,
													  m_dateToLayout,
													  m_timeFromLayout,
													  m_timeToLayout,
													  layoutControlItem5,
													  m_timeSpanLayout,
													  m_filterLayout,
													  "UTC" );

			this._filterManager.CustomViewIndex = PrinterEventsMain.CustomViewIndex;
			// FilterUpdateNeeded triggers a reload via ApplyCustomFilter; ViewChanged toggles the
			// spacers and severity buttons.
			this._filterManager.FilterUpdateNeeded += OnFilterUpdateNeeded;
			this._filterManager.ViewChanged += OnFilterManagerViewChanged;

			// Each button's real filter string is assigned later by SetButtonFilterStrings.
			_buttonFilterManager = new BarButtonFilterManager( "[SeverityStringID] = " + int.MinValue.ToString() );
			_buttonFilterManager.ButtonDownChanged += OnFilterButtonDownChanged;

			// Register the three buttons.
			_buttonFilterManager.RegisterButton( m_errorButton );
			// For each button, the manager counts PrinterEvent rows and passes the count to the
			// callback, which writes it into the caption.
			_buttonFilterManager.RegisterButtonCountEvent(m_errorButton,
														  typeof( PrinterEvent ),
														  OnSetErrorCount );
			_buttonFilterManager.RegisterButton( m_warningButton );
			_buttonFilterManager.RegisterButtonCountEvent( m_warningButton,
														   typeof( PrinterEvent ),
														   OnSetWarningCount );
			_buttonFilterManager.RegisterButton( m_informationButton );
			_buttonFilterManager.RegisterButtonCountEvent( m_informationButton,
														   typeof( PrinterEvent ),
														   OnSetInformationCount );

			m_memoEditText.Customize();
			// Must come after both managers exist, because LoadState calls into them. If it ran
			// earlier, the exception would be swallowed by its catch and no state would be
			// restored.
			LoadState();

			_filterManager.Update();
			m_filter.FilterString = string.Empty;

			m_printerEventView.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler( SGridView.AddCopyToGridViewMenu );
			// Creates _imageComboHelper, which NonResourceManagerLocalize below and
			// SetButtonFilterStrings both use, so it has to run first.
			InitializeColumns();
			m_filter.InitializeDefaultColumn();

			XpoDatabaseConnection.Instance.OnConnectionChanged += this.OnConnectionChanged;
			XpoDatabaseConnection.Instance.OnBeforeDisconnect += this.OnBeforeDisconnect;

			UpdateTitle();
            m_memoEditText.Parent = m_grid;

			NonResourceManagerLocalize();

            // Sizes the toolbar time-span item to its contents; LocalizeControls repeats this
            // after text changes.
            DxGridUtility.ResizeToContents( Handle, 20, m_timeSpanItem );
		}
		#endregion

        private void InitializeColumns()
        {
            // Replaces the designer's "SubstituteBtString" format string with the formatter's own
            // keyword so the custom formatter is selected.
            SGridBtStringFormatter customFormatter = new SGridBtStringFormatter( "" );
            m_categoryColumn.DisplayFormat.Format = customFormatter;
            m_categoryColumn.DisplayFormat.FormatString = customFormatter.KeyWord;

            // Use ImageComboPreQuery to ensure the icons show properly whether the list is sorted or not.
			_imageComboHelper = new ImageComboPreQuery();
            // Ties the severity string resources to the image combo items and the severity column.
            // DetermineSeverityIndex then picks the icon for each resource.
            _imageComboHelper.RegisterType( typeof( StringResourcesSeverity ), m_severityImageCombo.Items );
            _imageComboHelper.RegisterView( m_printerEventView, m_severityColumn );
            _imageComboHelper.RegisterDelegate( typeof( StringResourcesSeverity ), DetermineSeverityIndex );

            // Register the columns that need date customization.
            m_printerEventView.RegisterDateColumn( m_timeColumn );
            // Both the local and the UTC time columns get the view's date handling.
            m_printerEventView.RegisterDateColumn( m_timeUtcColumn );

            // tooltip implementation.
            GridColumnState state = new GridColumnState( m_computerColumn );
            state.QueryRowTooltip += OnQueryComputerRowDescription;

            state = new GridColumnState( m_printerColumn );
            state.QueryRowTooltip += OnQueryPrinterRowDescription;
        }

        /// <summary>
        /// Maps a severity's fallback name to an icon index. For example, "Warning" gives 1,
        /// "Verbose" shares the information icon 2, and any unlisted name gets 0.
        /// </summary>
        private int DetermineSeverityIndex( string resourceName, string fallbackValue )
        {
            switch( fallbackValue )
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

		#region Apply Filter Methods
		/// <summary>
		/// The actual filter is run asynchronously so we need this to trap any exceptions
		/// that running a syncronous query would cause.
		/// </summary>
		private void ApplyCustomFilter()
		{
			// Populate is skipped until the control has been created, so events raised during
			// construction do not start a load; any exception is discarded.
			try
			{
				if( this.Created )
					Plugin.Populate();
			}
			catch
			{}
		}

		/// <summary>
		/// For EventsByComputerAndPrinter, groups by computer first and printer second. Any other
		/// type clears grouping, except the enum's zero value, which leaves grouping as it is.
		/// </summary>
		private void ApplyGroupingByFilterType( PrinterEventFilterTypes filterType )
		{
			if( filterType == PrinterEventFilterTypes.EventsByComputerAndPrinter )
			{
				// Add the computer column and printer column to the group factors if we haven't
				// already done so.
				if( this.m_computerColumn.GroupIndex != 0 || this.m_printerColumn.GroupIndex != 1 || this.m_printerEventView.GroupCount > 1 )
				{
					this.m_printerEventView.ClearGrouping();

					this.m_computerColumn.GroupIndex = 0;
					this.m_printerColumn.GroupIndex = 1;

					// Preferences are reapplied after regrouping so the view's saved settings stay
					// in effect.
					SGridView.ApplyPreferencesToGridView( m_printerEventView );
				}
			}
			else if( filterType != PrinterEventFilterTypes.EventsByComputerAndPrinter
				&& filterType != default( PrinterEventFilterTypes ) )
			{
				// Clear any previous grouping.
				this.m_printerEventView.ClearGrouping();
			}
		}

		protected override string CreateFilterString( int filter )
		{
			PrinterEventFilterTypes filterType = (PrinterEventFilterTypes)filter;

			switch( filterType )
			{
				case PrinterEventFilterTypes.None:
                    return string.Empty;
				case PrinterEventFilterTypes.All:
                    return string.Empty;
				case PrinterEventFilterTypes.EventsByComputerAndPrinter:
                    return string.Empty;
				case PrinterEventFilterTypes.Custom:
					return string.Empty;
				default:
                    return string.Empty;
			}
		}

		/// <summary>
		/// Creates the filter string for the grid view.
		/// </summary>
		protected override string CreateFilterString()
		{
			// In custom mode the filter control's text is used verbatim. Otherwise the result is
			// the filter manager's time filter string.
			if( _filterManager.IsCustomFilterMode )
				return m_filter.FilterString;

			// Create the time filter string.
			string timeFilter = _filterManager.TimeFilterString;

			switch( m_view.SelectedIndex)
			{
				case 0:
					break;
				case 1:
					break;
			}

			StringBuilder stringBuilder = new StringBuilder();

			if (stringBuilder.ToString() != string.Empty && timeFilter != string.Empty)
				stringBuilder.Append( " And " );
			
			stringBuilder.Append(timeFilter);
			return stringBuilder.ToString();
		}
		#endregion
		
		#region Protected Methods
		/// <summary>
		/// Retreives and displays all of the PrinterEvents on the server.
		/// </summary>
		internal void PopulateGrid()
		{
			// Starts a load. The view's AsyncCompleted, wired to the engine in the constructor,
			// reports when it finishes.
			_populatorEngine.Execute();
		}

		/// <summary>
		/// Refreshes the grid with the information currently retreived from the server.
		/// </summary>
		public void RefreshGrid()
		{
			// Re-applies the data already retrieved without starting a new query.
			_populatorEngine.Refresh();
		}

		/// <summary>
		/// Get the state of the form, including what view is used and the grid view.
		/// </summary>
		public void LoadState()
		{
			RegistryKey regKey = null;

			try
			{
				// With no saved key, the defaults cover the last 12 hours. Otherwise restore runs
				// in order: filter manager, buttons, time span, then view layouts.
				regKey = Registry.CurrentUser.OpenSubKey( RegistryPath );
				if( regKey == null )
				{
					LoadDefaultState();
					return;
				}

				_filterManager.LoadFromRegistry( regKey );
				_buttonFilterManager.LoadState( regKey );
				
				// A missing value unboxes null to int and throws, and an out-of-range index also
				// throws. Either error is caught, stops the remaining steps, and the key is still
				// closed. Because the handler is already attached, this assignment calls
				// UpdateTimeSpan.
				m_timeSpanItem.EditValue = m_timeSpanItemEdit.Items[(int)regKey.GetValue("UpperTimeSpanIndex")];

				string subKey = RegistryPath + "\\";

				// Each view's layout lives in a subkey named after the view, for example
				// RegistryPath + "\m_printerEventView".
				foreach( BaseView view in m_grid.ViewCollection )
					view.RestoreLayoutFromRegistry( subKey + view.Name );
			}
			catch{}
			finally
			{
				if( regKey != null )
					regKey.Close();
			}
		}

		private void LoadDefaultState()
		{
			// Setup the first time it's run.
			m_dateFrom.DateTime = DateTime.Now.AddHours( -12 );
			// Date and time editors are set separately: both "from" editors get now minus 12 hours
			// and both "to" editors get now.
			m_dateTo.DateTime = DateTime.Now;
			m_timeFrom.Time = DateTime.Now.AddHours( -12 );
			m_timeTo.Time = DateTime.Now;
		}

		/// <summary>
		/// Save the current state of the form so that it can be persisted.
		/// </summary>
		internal void SaveState()
		{
			try
			{
				// CreateSubKey opens the key or creates it. The values are written in the same
				// order LoadState reads them.
				RegistryKey regKey = Registry.CurrentUser.CreateSubKey( RegistryPath );

				_filterManager.SaveToRegistry( regKey );
				_buttonFilterManager.SaveState( regKey );

				// Stores the position of the current item in the toolbar combo, which LoadState
				// uses to index Items.
				regKey.SetValue( "UpperTimeSpanIndex", m_timeSpanItemEdit.Items.IndexOf( m_timeSpanItem.EditValue ) );

				string subKey = RegistryPath + "\\";

				foreach( BaseView view in m_grid.ViewCollection )
					view.SaveLayoutToRegistry( subKey + view.Name );

				// The main view's layout is also saved to one of two paths, depending on whether
				// the last filter was Custom.
				if( LastFilter == PrinterEventFilterTypes.Custom )
					m_grid.MainView.SaveLayoutToRegistry( RegistryPathLastCustomGrid );
				else if ( LastFilter != PrinterEventFilterTypes.Custom )
					m_grid.MainView.SaveLayoutToRegistry( RegistryPathLastGrid );

				regKey.Close();
			}
			catch{}
		}
		#endregion

		protected override string RegistryPath
		{
			// Nested under the plugin's key, so every value of this control sits in its "Main"
			// subkey.
			get { return PrinterEventsPlugin.RegistryPath + "\\Main"; }
		}

		protected override int CurrentFilterType
		{
			get { return (int)Plugin.CurrentFilterType; }
		}

		private PrinterEventFilterTypes LastFilter
		{
			// Exposes the base class's integer _previousFilterType as the plugin's enum.
			get {return (PrinterEventFilterTypes)_previousFilterType; }
			set {_previousFilterType = (int)value; }
		}

		private PrinterEventsPlugin Plugin
		{
			get { return (PrinterEventsPlugin)_plugin; }
			set { _plugin = value; }
		}

		#region Button Filters

		private void OnSetErrorCount( object sender, ButtonCountEventArgs args )
		{
			// For example, a count of 5 produces the caption "5 " followed by the localized errors
			// text.
			args.Button.Caption = args.Count + " " + BtStrings.IDS_ERRORS;
		}

		private void OnSetWarningCount( object sender, ButtonCountEventArgs args )
		{
			args.Button.Caption = args.Count + " " + BtStrings.IDS_WARNINGS;
		}

		private void OnSetInformationCount( object sender, ButtonCountEventArgs args )
		{
			args.Button.Caption = args.Count + " " + BtStrings.IDS_MAINT_BTMESSAGES;
		}

		private string OnQueryComputerRowDescription( GridColumnState state, int rowHandle )
		{
			try
			{
				// Reads the server ID from the hidden "ComputerId.ServerID" column. A missing
				// server or any exception returns an empty string.
				Server rowServer = DxGridUtility.GetRowObjectById<Server>( m_printerEventView, rowHandle, m_serverIdColumn.FieldName );
				if( rowServer == null )
				{
					return string.Empty;
				}

				return Server.GetServerTooltip( rowServer );
			}
			catch
			{
				return string.Empty;
			}
		}

		private string OnQueryPrinterRowDescription( GridColumnState state, int rowHandle )
		{
			try
			{
				// Same lookup for printers, through the hidden "PrinterId.PrinterID" column.
				Printer rowPrinter = DxGridUtility.GetRowObjectById<Printer>( m_printerEventView, rowHandle, m_printerIdColumn.FieldName );
				if( rowPrinter == null )
				{
					return string.Empty;
				}

				return Printer.GetPrinterTooltip( rowPrinter );
			}
			catch
			{
				return string.Empty;
			}
		}
		#endregion

		#region CustomFilterManager Events
		private void OnFilterManagerViewChanged( object sender, EventArgs e )
		{
			// Custom mode hides the three spacers and the severity buttons; other modes show them
			// again.
			if( _filterManager.IsCustomFilterMode )
			{
				emptySpace.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
				emptySpaceItem2.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
				this.emptySpaceItem3.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

				// Hide the buttons when custom
				_buttonFilterManager.SetButtonsVisible( false );
			}
			else
			{
				emptySpace.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
				emptySpaceItem2.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
				this.emptySpaceItem3.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;

				// Show the buttons when not custom
				_buttonFilterManager.SetButtonsVisible( true );
			}
		}
		#endregion

		/// <summary>
		/// Each button's filter compares SeverityStringID with the value that _imageComboHelper
		/// associates with the localized severity name. It uses the same mapping the severity
		/// column displays.
		/// </summary>
		protected override void SetButtonFilterStrings()
		{
			// Calculate all the filters used by the BarButtons.
			// Easier than sending all the strings into the constructor.
            _buttonFilterManager.SetFilterString( m_errorButton,
                                                  "[SeverityStringID] = " +
                                                  _imageComboHelper.FindAssociatedValue( typeof( StringResourcesSeverity ),
                                                                                         BtStrings.IDS_ERROR ));
            _buttonFilterManager.SetFilterString( m_warningButton,
                                                  "[SeverityStringID] = " +
                                                  _imageComboHelper.FindAssociatedValue( typeof( StringResourcesSeverity ),
                                                                                         BtStrings.IDS_WARNING ));
            _buttonFilterManager.SetFilterString( m_informationButton,
                                                  "[SeverityStringID] = " +
                                                  _imageComboHelper.FindAssociatedValue( typeof( StringResourcesSeverity ),
                                                                                         BtStrings.IDS_INFORMATION ));
		}

		private void OnTimeSpanComboEditValueChanged( object sender, EventArgs e )
		{
			// The plugin and the toolbar combo go to the shared helper, which reads the selected
			// span.
			ViewerPluginHelper.UpdateTimeSpan((IViewerPlugin)Plugin, m_timeSpanItemEdit, m_timeSpanItem);
		}

		private void OnFilterUpdateNeeded( object sender, EventArgs e )
		{
			// Filter panel changes and the apply button both reload through ApplyCustomFilter.
			ApplyCustomFilter();
		}

		private void OnApplyFilterButtonClick( object sender, EventArgs e )
		{
			ApplyCustomFilter();
		}

		private void OnFilterButtonDownChanged( object sender, EventArgs e )
		{
			// Skipped while a populate or refresh is running, so toggling buttons during a load
			// does not start another one.
			if( !IsPopulating && !IsRefreshing )
				_populatorEngine.Refresh();
		}

		#region NonCustomFilter Methods

		protected override void PostUpdateFilter()
		{
            // Custom filters return early and keep their grouping. Otherwise the custom controls
            // are disabled, grouping is turned off, and the type-specific grouping is applied. Any
            // exception, such as a main view that is not an SGridView, ends the method silently.
            PrinterEventFilterTypes filterType = Plugin.CurrentFilterType;

			if( this.CurrentFilterType == (int)PrinterEventFilterTypes.Custom )
				return;

			try
			{
				SGridView view = m_grid.MainView as SGridView;
				AllowCustomFilterControls( false );

                // No grouping by default.
				view.GroupEnabled = false;
                ApplyGroupingByFilterType( filterType );
			}
			catch( Exception )
			{
				return;
			}
		}
		#endregion

		#region Virtual Methods
		protected override Type GetMainDataType()
		{
			// Tells the base class which persistent type the grid lists.
			return typeof( PrinterEvent );
		}

		protected override bool FilterIsNone( int filter )
		{
			PrinterEventFilterTypes filterType = (PrinterEventFilterTypes)filter;
			// None and Custom are recognized by exact enum value only.
			return filterType == PrinterEventFilterTypes.None;
		}

		protected override bool FilterIsCustom( int filter )
		{
			PrinterEventFilterTypes filterType = (PrinterEventFilterTypes)filter;
			return filterType == PrinterEventFilterTypes.Custom;
		}
		#endregion

		#region Localization Methods
		/// <summary>
		/// Call to localize the main form
		/// </summary>
		protected override void LocalizeControls( CultureInfo culture )
		{
			// The time values and filter text are saved before resources are reapplied and written
			// back afterward, so localization does not lose them.
			DateTime customFrom = m_timeFrom.Time;
			DateTime customTo = m_timeTo.Time;
			string filterText = m_filter.FilterString;

			UiHelper.Localize( this, typeof( PrinterEventsMain), culture, false );

			LocalizeComboboxes();
			DxGridUtility.LocalizeLayout( m_topLayout, typeof( PrinterEventsMain ) );
			DxGridUtility.LocalizeGrid( m_grid, typeof( PrinterEventsMain ) );

			// Preserve the selected item
			m_timeSpan.SelectedIndex = m_timeSpanIndex;
			m_view.SelectedIndex = m_viewIndex;

			// Localize the tool tip
			ComponentResourceManager resources = UiHelper.GetResourceManager( typeof( PrinterEventsMain ) );
			// The tooltip items are not fields, so they are reached by position and given
			// resources by name.
			resources.ApplyResources( simpleButton1.SuperTip.Items[0], "toolTipTitleItem1" );
			resources.ApplyResources( simpleButton1.SuperTip.Items[1], "toolTipItem1" );

            // Resize the toolbar.
            DxGridUtility.ResizeToContents( Handle, 20, m_timeSpanItem );
			m_timeFrom.Time = customFrom;
			m_timeTo.Time = customTo;

			m_filter.FlushMenu();

			// Reset the source control to refresh the filter editors
			m_filter.SourceControl = null;
			m_filter.SourceControl = m_grid;

			// Call the non-resourcemanager localization.
			NonResourceManagerLocalize();

			// The filter text is restored and applied last, after the filter editors have been
			// rebuilt.
			m_filter.FilterString = filterText;
			m_filter.ApplyFilter();
		}

        /// <summary>
        /// The localization that involves just hard coded string values.
        /// </summary>
        /// 
        public override void NonResourceManagerLocalize()
        {
            // These strings come from BtStrings instead of the resource manager, so they are set
            // here both at construction and on every localization.
            m_printerEventView.EmptyMessage = BtStrings.IDS_NOMESSAGESVIEW;
            m_grid.EmbeddedNavigator.TextStringFormat = BtStrings.IDS_MESSAGE_TEXT_STRING_FORMAT;

            // Refreshes the severity mapping before the title and filter manager update.
            _imageComboHelper.PopulateSync();
            UpdateTitle();
            _filterManager.Update();
        }

		private void LocalizeComboboxes()
		{
			ComponentResourceManager resources = UiHelper.GetResourceManager(typeof(PrinterEventsMain));

			// Replaces the combo items with the localized strings and keeps the returned index for
			// restoring the selection.
			m_timeSpanIndex = DxGridUtility.ApplyItemsToCombobox( m_timeSpan,
				resources.GetString( "m_timeSpan.Properties.Items" ),
				resources.GetString( "m_timeSpan.Properties.Items1" ),
				resources.GetString( "m_timeSpan.Properties.Items2" ),
				resources.GetString( "m_timeSpan.Properties.Items3" ),
				resources.GetString( "m_timeSpan.Properties.Items4" ) );

			resources.ApplyResources( barStaticItem2, "barStaticItem2" );

			// After this rebuild, EditValue is reset to the first item, which calls
			// OnTimeSpanComboEditValueChanged because the handler is attached.
			DxGridUtility.ApplyItemsToCombobox( m_timeSpanItemEdit,
				resources.GetString( "m_timeSpanItemEdit.Items" ),
				resources.GetString( "m_timeSpanItemEdit.Items1" ),
				resources.GetString( "m_timeSpanItemEdit.Items2" ),
				resources.GetString( "m_timeSpanItemEdit.Items3" ) );

            // After localizing the items, set the edit value to the correct item.
            m_timeSpanItem.EditValue = m_timeSpanItemEdit.Items[0];

			// Rebuilds the view combo the same way and keeps its index.
			m_viewIndex = DxGridUtility.ApplyItemsToCombobox( m_view,
				resources.GetString( "m_view.Properties.Items" ),
				resources.GetString( "m_view.Properties.Items1" ) );
		}
		#endregion
	}
}
