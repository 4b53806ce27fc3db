using System;
using System.Globalization;
using DevExpress.Data.Filtering;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using Seagull.BtSystem.DevExpressUtil;
using Seagull.BtSystem.UI;
using Seagull.XpoDataAccess;

namespace Seagull.DataViewer
{
    /// <summary>
    /// The main screen of a viewer plug-in: a grid of the rows of GetMainDataType() that fit the
    /// screen's filter (CreateFilterString()) and, while the filter buttons show, the buttons that are
    /// down, read through an instant-feedback source. Each query also counts the rows per button.
    /// The grid keeps one layout for the custom view and one for the others; the screen follows the
    /// language and the database connection.
    /// </summary>
    public abstract class BasePluginMainControl : XtraUserControl, IPopulateClient, ILocalizable
    {
        protected object _plugin;
        protected GridPopulatorEngine _populatorEngine;
        protected SGridControl _mainGrid;
        protected SGridView _filteredView;
        protected SFilterControl _filter;
        protected BarStaticItem _titleItem;
        protected BarStaticItem _timeSpanLabel;
        protected BarEditItem _timeSpanEdit;
        protected GridColumn _severityColumn;
        protected string _filterColumn;
        protected string _filterString = string.Empty;
        protected CustomFilterManager _filterManager;
        protected BarButtonFilterManager _buttonFilterManager;
        protected ImageComboPreQuery _imageComboHelper;
        protected LookupDatasourceManager _lookupManager;
        protected int _previousFilterType;

        private object m_dataSource;
        private bool m_filterEditing;

        protected BasePluginMainControl()
        {
            _lookupManager = new LookupDatasourceManager(this);
        }

        protected abstract string RegistryPath { get; }
        protected abstract int CurrentFilterType { get; }
        protected abstract string CreateFilterString(int filter);
        protected abstract string CreateFilterString();

        /// <summary>Called once the filter of a query is worked out, before its rows are read.</summary>
        protected abstract void PostUpdateFilter();

        protected abstract Type GetMainDataType();
        protected abstract bool FilterIsNone(int filter);
        protected abstract bool FilterIsCustom(int filter);
        protected abstract void LocalizeControls(CultureInfo culture);
        public abstract void NonResourceManagerLocalize();

        /// <summary>Gives each filter button its criteria (once the image combo knows the values).</summary>
        protected virtual void SetButtonFilterStrings()
        {
        }

        public virtual void OnPostAsyncLoadData()
        {
        }

        /// <summary>The main view's layout while a non-custom view is shown.</summary>
        protected string RegistryPathLastGrid { get { return RegistryPath + "\\LastGrid"; } }

        /// <summary>The main view's layout while the custom view is shown.</summary>
        protected string RegistryPathLastCustomGrid { get { return RegistryPath + "\\LastCustomGrid"; } }

        protected bool IsPopulating { get; private set; }
        public bool IsRefreshing { get; set; }
        public bool IsExporting { get; set; }

        /// <summary>Whether the filter control follows the grid's own column filter.</summary>
        protected bool FilterControlConnectedToView { get; set; }

        #region IPopulateClient

        public GridControl TargetGrid { get { return _mainGrid; } }

        public bool IsPopulatedAsync { get { return true; } }

        public bool UpdateFiltering()
        {
            int current = CurrentFilterType;
            if (FilterIsCustom(current) != FilterIsCustom(_previousFilterType) && _mainGrid != null && _mainGrid.MainView != null)
            {
                _mainGrid.MainView.SaveLayoutToRegistry(FilterIsCustom(_previousFilterType) ? RegistryPathLastCustomGrid : RegistryPathLastGrid);
                _mainGrid.MainView.RestoreLayoutFromRegistry(FilterIsCustom(current) ? RegistryPathLastCustomGrid : RegistryPathLastGrid);
            }
            string previous = _filterString;
            // A filter may look values up in the database: it is built once the database is there.
            if (XpoDatabaseConnection.Instance.Connected)
                _filterString = CreateFilterString() ?? string.Empty;
            _previousFilterType = current;
            if (FilterIsCustom(current))
                AllowCustomFilterControls(true);
            PostUpdateFilter();
            UpdateTitle();
            SyncTimeSpanEdit();
            return previous != _filterString;
        }

        public bool LoadDataSource()
        {
            m_dataSource = null;
            if (!XpoDatabaseConnection.Instance.Connected || FilterIsNone(CurrentFilterType))
                return false;
            string filter = _filterString;
            if (_buttonFilterManager != null)
            {
                if (_imageComboHelper != null && !_imageComboHelper.IsPopulated)
                    _imageComboHelper.PopulateSync();
                SetButtonFilterStrings();
                _buttonFilterManager.UpdateCounts(GetMainDataType(), _filterString);
                if (_buttonFilterManager.ButtonsVisible)
                    filter = BarButtonFilterManager.And(filter, _buttonFilterManager.FilterString);
            }
            m_dataSource = XpoCollectionUtility.CreateInstantFeedbackCollection(GetMainDataType(), CriteriaOperator.Parse(filter));
            return m_dataSource != null;
        }

        public void ExportMainView()
        {
        }

        public bool SetDataSource(GridControl grid)
        {
            grid.DataSource = m_dataSource;
            return true;
        }

        public void OnPrePopulate()
        {
            IsPopulating = true;
            if (_filteredView != null)
                _filteredView.ShowRetrievingMessage = true;
        }

        public void OnPostPopulate(bool success)
        {
            IsPopulating = false;
            if (_filteredView != null)
                _filteredView.ShowRetrievingMessage = false;
        }

        public bool OnPreRefresh()
        {
            return !IsPopulating;
        }

        public void OnPostRefresh()
        {
        }

        #endregion

        /// <summary>Follows a change of language (GeneralPreferences.LanguageChanging).</summary>
        public void Localize(CultureInfo culture)
        {
            if (InvokeRequired)
            {
                Invoke(new DelegateCulture(Localize), culture);
                return;
            }
            LocalizeControls(culture);
        }

        /// <summary>The toolbar title: the plug-in and its current view.</summary>
        protected void UpdateTitle()
        {
            IViewerPlugin plugin = _plugin as IViewerPlugin;
            if (_titleItem == null || plugin == null)
                return;
            int view = plugin.CurrentView;
            _titleItem.Caption = view >= 0 && view < plugin.ViewNames.Length ? plugin.Name + " - " + plugin.ViewNames[view] : plugin.Name;
        }

        /// <summary>Whether the user may filter the grid's columns (the custom view).</summary>
        protected void AllowCustomFilterControls(bool allow)
        {
            if (_filteredView == null)
                return;
            _filteredView.OptionsCustomization.AllowFilter = allow;
            _filteredView.OptionsFilter.AllowFilterEditor = allow;
        }

        protected void OnColumnFilterChanged(object sender, EventArgs e)
        {
            if (FilterControlConnectedToView && !m_filterEditing && _filter != null && _filteredView != null)
                _filter.FilterString = _filteredView.ActiveFilterString;
        }

        protected void OnFilterEnter(object sender, EventArgs e)
        {
            m_filterEditing = true;
        }

        protected void OnFilterLeave(object sender, EventArgs e)
        {
            m_filterEditing = false;
        }

        /// <summary>On a connect the look-ups and the severity values are read anew; on a disconnect the grid empties.</summary>
        protected void OnConnectionChanged()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new XpoDataAccess.DatabaseConnectionDelegate(OnConnectionChanged));
                return;
            }
            if (XpoDatabaseConnection.Instance.Connected)
            {
                _lookupManager.SetDatasources();
                if (_imageComboHelper != null)
                    _imageComboHelper.PopulateSync();
                UpdateTitle();
            }
            else
            {
                ClearGrid();
            }
        }

        protected void OnBeforeDisconnect()
        {
            if (InvokeRequired)
            {
                Invoke(new XpoDataAccess.DatabaseConnectionDelegate(OnBeforeDisconnect));
                return;
            }
            ClearGrid();
        }

        private void ClearGrid()
        {
            _lookupManager.ClearDatasources();
            m_dataSource = null;
            if (_mainGrid != null)
                DxGridUtility.ClearGridSync(_mainGrid);
            if (_buttonFilterManager != null)
                _buttonFilterManager.ClearCounts();
        }

        /// <summary>A disposed screen no longer follows the language or the connection.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                GeneralPreferences.LanguageChanging -= Localize;
                XpoDatabaseConnection.Instance.OnConnectionChanged -= OnConnectionChanged;
                XpoDatabaseConnection.Instance.OnBeforeDisconnect -= OnBeforeDisconnect;
            }
            base.Dispose(disposing);
        }

        /// <summary>The time span chosen on the toolbar, for the filter panel (ViewerPluginHelper).</summary>
        internal void SetTimeSpanIndex(int index)
        {
            if (_filterManager != null)
                _filterManager.TimeSpanIndex = index;
        }

        /// <summary>The toolbar's time span follows the filter panel's.</summary>
        private void SyncTimeSpanEdit()
        {
            if (_filterManager == null || _timeSpanEdit == null || !(_timeSpanEdit.Edit is DevExpress.XtraEditors.Repository.RepositoryItemComboBox combo))
                return;
            // The date range has no toolbar item: the toolbar then shows none.
            int index = _filterManager.TimeSpanIndex;
            _timeSpanEdit.EditValue = index >= 0 && index < combo.Items.Count ? combo.Items[index] : null;
        }
    }
}
