// Stand-in for the DevExpress WinForms grid (DevExpress.XtraGrid): a GridControl that shows its main
// view; a GridView over a DataGridView in virtual mode with columns by field name (also paths such as
// "ComputerId.ServerDescription"), sorting, grouping into group rows (negative row handles, collapsed
// until expanded), focused row, multi-selection, ActiveFilterString, display formats and editors
// (image combo icons), a popup menu, cell tooltips and layouts saved to the registry.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Win32;

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public string SkinName { get; set; }
        public bool UseDefaultLookAndFeel { get; set; } = true;
    }
}

namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }

    public class GridControl : UserControl, ISupportInitialize
    {
        public const int InvalidRowHandle = int.MinValue;
        private readonly Label m_navigator = new Label { Dock = DockStyle.Bottom, Height = 20, TextAlign = ContentAlignment.MiddleLeft };
        private BaseView m_mainView;
        private object m_dataSource;
        private Control m_viewControl;

        public GridControl()
        {
            Controls.Add(m_navigator);
            m_navigator.Visible = false;
        }

        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel();
        public GridEmbeddedNavigator EmbeddedNavigator { get; } = new GridEmbeddedNavigator();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public ViewRepositoryCollection ViewCollection { get; } = new ViewRepositoryCollection();
        public GridLevelTree LevelTree { get; } = new GridLevelTree();
        public ToolTipController ToolTipController { get; set; }
        public object MenuManager { get; set; }
        public bool ShowOnlyPredefinedDetails { get; set; }

        public bool UseEmbeddedNavigator
        {
            get { return m_navigator.Visible; }
            set { m_navigator.Visible = value; }
        }

        public BaseView MainView
        {
            get { return m_mainView; }
            set
            {
                m_mainView = value;
                if (value == null)
                    return;
                value.GridControl = this;
                if (!ViewCollection.Contains(value))
                    ViewCollection.Add(value);
                if (m_viewControl != null)
                    Controls.Remove(m_viewControl);
                m_viewControl = value.ViewControl;
                m_viewControl.Dock = DockStyle.Fill;
                Controls.Add(m_viewControl);
                m_viewControl.BringToFront();
                value.DataSourceChanged();
            }
        }

        public BaseView DefaultView { get { return m_mainView; } }
        /// <summary>
        /// In this stub the getter always gives the main view and the setter ignores its value. In
        /// DevExpress, FocusedView names the view that has focus, which can be a detail view, and
        /// setting it moves the focus there.
        /// </summary>
        public BaseView FocusedView { get { return m_mainView; } set { } }

        public object DataSource
        {
            get { return m_dataSource; }
            set
            {
                if (m_dataSource is Xpo.XPServerModeSourceBase old)
                    old.FilterChanged -= OnSourceFilterChanged;
                m_dataSource = value;
                if (value is Xpo.XPServerModeSourceBase source)
                    source.FilterChanged += OnSourceFilterChanged;
                m_mainView?.DataSourceChanged();
            }
        }

        private void OnSourceFilterChanged(object sender, EventArgs e) { RefreshDataSource(); }

        public string DataMember { get; set; }

        /// <summary>Reads the data source again.</summary>
        /// <summary>A click on the view is a click on the grid control too (its MouseDown, in the control's coordinates).</summary>
        internal void RaiseMouseDown(MouseEventArgs e)
        {
            OnMouseDown(e);
        }

        public void RefreshDataSource()
        {
            m_mainView?.DataSourceChanged();
        }

        public void BeginInit() { }
        public void EndInit() { m_mainView?.DataSourceChanged(); }
        /// <summary>
        /// BeginUpdate and EndUpdate do nothing here, so every change made between them redraws at
        /// once. In DevExpress they suspend the control's updates until the matching EndUpdate.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { }
        /// <summary>
        /// Empty in this stub, because the main view already reads its data when it is assigned or
        /// when the data source changes. In DevExpress this call makes the control finish
        /// initializing at once.
        /// </summary>
        public void ForceInitialize() { }

        internal void UpdateNavigator(int position, int count)
        {
            string format = string.IsNullOrEmpty(EmbeddedNavigator.TextStringFormat) ? "Record {0} of {1}" : EmbeddedNavigator.TextStringFormat;
            try { m_navigator.Text = string.Format(format, position + 1, count); }
            catch (FormatException) { m_navigator.Text = format; }
        }
    }

    public class GridEmbeddedNavigator
    {
        public NavigatorButtons Buttons { get; } = new NavigatorButtons();
        public string TextStringFormat { get; set; }
    }

    public class NavigatorButtons
    {
        public NavigatorButton Append { get; } = new NavigatorButton();
        public NavigatorButton CancelEdit { get; } = new NavigatorButton();
        public NavigatorButton Edit { get; } = new NavigatorButton();
        public NavigatorButton EndEdit { get; } = new NavigatorButton();
        public NavigatorButton Remove { get; } = new NavigatorButton();
    }

    public class NavigatorButton
    {
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
    }

    public class ViewRepositoryCollection : List<BaseView>
    {
    }

    public class GridLevelTree
    {
        public GridLevelNodeCollection Nodes { get; } = new GridLevelNodeCollection();
    }

    public class GridLevelNode
    {
        public string RelationName { get; set; }
        public BaseView LevelTemplate { get; set; }
        public GridLevelNodeCollection Nodes { get; } = new GridLevelNodeCollection();
    }

    public class GridLevelNodeCollection : List<GridLevelNode>
    {
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn : Component
    {
        private int m_visibleIndex = -1;
        private bool m_visible;
        private int m_groupIndex = -1;
        private ColumnSortOrder m_sortOrder;
        private int m_width = 75;

        public GridColumn() { }

        public string Name { get; set; }
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public string ToolTip { get; set; }
        public int MinWidth { get; set; } = 20;
        public int ImageIndex { get; set; } = -1;
        public RepositoryItem ColumnEdit { get; set; }
        /// <summary>For an unbound column, the path its value is read from ("[A].[B]"); the field name only names it.</summary>
        public string UnboundExpression { get; set; }

        /// <summary>Where the column's value is read: the unbound expression, else the field name.</summary>
        internal string ValuePath { get { return string.IsNullOrEmpty(UnboundExpression) ? FieldName : UnboundExpression; } }
        public UnboundColumnType UnboundType { get; set; }
        public ColumnSortMode SortMode { get; set; }
        public int SortIndex { get; set; } = -1;
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public ColumnView View { get; internal set; }
        public int AbsoluteIndex { get { return View == null ? -1 : View.Columns.IndexOf(this); } }

        public int Width
        {
            get { return m_width; }
            set { m_width = value; View?.LayoutChanged(); }
        }

        public bool Visible
        {
            get { return m_visible; }
            set
            {
                if (m_visible == value)
                    return;
                m_visible = value;
                if (value && m_visibleIndex < 0)
                    m_visibleIndex = View == null ? 0 : View.Columns.Count(c => c.m_visible && c != this);
                if (!value)
                    m_visibleIndex = -1;
                View?.LayoutChanged();
            }
        }

        public int VisibleIndex
        {
            get { return m_visibleIndex; }
            set
            {
                m_visibleIndex = value;
                m_visible = value >= 0;
                View?.LayoutChanged();
            }
        }

        public int GroupIndex
        {
            get { return m_groupIndex; }
            set
            {
                if (m_groupIndex == value)
                    return;
                m_groupIndex = value;
                View?.DataChanged();
            }
        }

        public ColumnSortOrder SortOrder
        {
            get { return m_sortOrder; }
            set
            {
                if (m_sortOrder == value)
                    return;
                m_sortOrder = value;
                View?.DataChanged();
            }
        }

        /// <summary>The displayed text of a value: the column's format, else its editor's.</summary>
        public string GetDisplayText(object value)
        {
            if (value == null || value is DBNull)
                return string.Empty;
            FormatInfo format = DisplayFormat.IsEmpty && ColumnEdit != null ? ColumnEdit.DisplayFormat : DisplayFormat;
            if (ColumnEdit != null && format == ColumnEdit.DisplayFormat)
            {
                string text = ColumnEdit.GetDisplayText(value);
                if (text != null)
                    return text;
            }
            return format.GetDisplayText(value);
        }

        public override string ToString() { return Caption ?? FieldName ?? Name; }
    }

    public class OptionsColumn
    {
        public bool ReadOnly { get; set; }
        public bool AllowEdit { get; set; } = true;
        public DefaultBoolean AllowMerge { get; set; }
        public DefaultBoolean AllowGroup { get; set; }
        public DefaultBoolean AllowSort { get; set; }
        public bool AllowShowHide { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        public bool FixedWidth { get; set; }
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool ShowInExpressionEditor { get; set; } = true;
    }

    public class OptionsColumnFilter
    {
        public bool AllowFilter { get; set; } = true;
        public bool AllowAutoFilter { get; set; } = true;
        public bool ImmediateUpdateAutoFilter { get; set; } = true;
    }

    public class GridColumnCollection : IEnumerable<GridColumn>
    {
        private readonly List<GridColumn> m_columns = new List<GridColumn>();
        private readonly ColumnView m_view;

        public GridColumnCollection(ColumnView view) { m_view = view; }

        public int Count { get { return m_columns.Count; } }
        public GridColumn this[int index] { get { return m_columns[index]; } }

        /// <summary>The column of that field name (or, failing that, of that name); null if none.</summary>
        public GridColumn this[string fieldName]
        {
            get { return ColumnByFieldName(fieldName) ?? ColumnByName(fieldName); }
        }

        public GridColumn ColumnByFieldName(string fieldName) { return m_columns.FirstOrDefault(c => c.FieldName == fieldName); }
        public GridColumn ColumnByName(string name) { return m_columns.FirstOrDefault(c => c.Name == name); }
        public int IndexOf(GridColumn column) { return m_columns.IndexOf(column); }
        public bool Contains(GridColumn column) { return m_columns.Contains(column); }

        public GridColumn Add()
        {
            GridColumn column = new GridColumn();
            Add(column);
            return column;
        }

        public void Add(GridColumn column)
        {
            column.View = m_view;
            m_columns.Add(column);
            m_view.LayoutChanged();
        }

        public GridColumn AddField(string fieldName)
        {
            GridColumn column = new GridColumn { FieldName = fieldName, Name = "col" + fieldName, Caption = fieldName };
            Add(column);
            column.Visible = true;
            return column;
        }

        public void AddRange(GridColumn[] columns)
        {
            foreach (GridColumn column in columns)
                Add(column);
        }

        public void Remove(GridColumn column)
        {
            m_columns.Remove(column);
            m_view.LayoutChanged();
        }

        public void Clear()
        {
            m_columns.Clear();
            m_view.LayoutChanged();
        }

        public IEnumerator<GridColumn> GetEnumerator() { return m_columns.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return m_columns.GetEnumerator(); }
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder)
        {
            Column = column;
            SortOrder = sortOrder;
        }

        public GridColumn Column { get; }
        public ColumnSortOrder SortOrder { get; }
    }

    /// <summary>The sort order of a view: kept on its columns.</summary>
    public class GridColumnSortInfoCollection : IEnumerable<GridColumnSortInfo>
    {
        private readonly ColumnView m_view;

        public GridColumnSortInfoCollection(ColumnView view) { m_view = view; }

        private List<GridColumn> Sorted()
        {
            return m_view.Columns.Where(c => c.SortOrder != ColumnSortOrder.None).OrderBy(c => c.SortIndex).ToList();
        }

        public int Count { get { return Sorted().Count; } }
        public GridColumnSortInfo this[int index] { get { GridColumn c = Sorted()[index]; return new GridColumnSortInfo(c, c.SortOrder); } }

        public void Add(GridColumnSortInfo info)
        {
            info.Column.SortIndex = Count;
            info.Column.SortOrder = info.SortOrder;
        }

        public void AddRange(GridColumnSortInfo[] infos)
        {
            foreach (GridColumnSortInfo info in infos)
                Add(info);
        }

        public void Clear()
        {
            foreach (GridColumn column in Sorted())
            {
                column.SortIndex = -1;
                column.SortOrder = ColumnSortOrder.None;
            }
        }

        public IEnumerator<GridColumnSortInfo> GetEnumerator()
        {
            return Sorted().Select(c => new GridColumnSortInfo(c, c.SortOrder)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedCell, ShowForFocusedRow, ShowOnlyInEditor }
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
    public delegate void RowEventHandler(object sender, RowEventArgs e);
    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);
    public delegate void ColumnEventHandler(object sender, ColumnEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
        {
            PrevFocusedRowHandle = prevFocusedRowHandle;
            FocusedRowHandle = focusedRowHandle;
        }

        public int PrevFocusedRowHandle { get; }
        public int FocusedRowHandle { get; }
    }

    public class RowEventArgs : EventArgs
    {
        public RowEventArgs(int rowHandle) { RowHandle = rowHandle; }
        public int RowHandle { get; }
    }

    public class ColumnEventArgs : EventArgs
    {
        public ColumnEventArgs(GridColumn column) { Column = column; }
        public GridColumn Column { get; }
    }

    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public CustomColumnDisplayTextEventArgs(GridColumn column, object value, string displayText, int listSourceRowIndex)
        {
            Column = column;
            Value = value;
            DisplayText = displayText;
            ListSourceRowIndex = listSourceRowIndex;
        }

        public GridColumn Column { get; }
        public object Value { get; }
        public string DisplayText { get; set; }
        public int ListSourceRowIndex { get; }
    }

    public class ViewAppearances
    {
        public AppearanceObject Empty { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject GroupRow { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
    }

    /// <summary>A view of a grid control; it saves and restores its layout in the registry.</summary>
    public abstract class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public GridControl GridControl { get; set; }
        public ViewAppearances Appearance { get; } = new ViewAppearances();
        public XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public object Tag { get; set; }

        /// <summary>The WinForms control that shows this view inside its grid control.</summary>
        protected internal abstract Control ViewControl { get; }

        /// <summary>Called when the grid control's data source changes or is refreshed.</summary>
        protected internal abstract void DataSourceChanged();

        public abstract void SaveLayoutToRegistry(string path);
        public abstract void RestoreLayoutFromRegistry(string path);

        public void BeginInit() { }
        public virtual void EndInit() { }
        public virtual void BeginUpdate() { }
        public virtual void EndUpdate() { }
        public void Invalidate() { ViewControl.Invalidate(); }
        public virtual void RefreshData() { DataSourceChanged(); }
    }

    /// <summary>
    /// A view with columns and rows. Data rows are the data source's rows that fit ActiveFilterString,
    /// ordered by the grouped columns and then the sorted ones; a data row's handle is its place in
    /// that order.
    /// </summary>
    public abstract class ColumnView : BaseView
    {
        private string m_activeFilterString = string.Empty;
        protected readonly List<object> m_rows = new List<object>();
        private IList m_list;

        protected ColumnView()
        {
            Columns = new GridColumnCollection(this);
            SortInfo = new GridColumnSortInfoCollection(this);
        }

        public GridColumnCollection Columns { get; }
        public GridColumnSortInfoCollection SortInfo { get; }
        public ViewOptionsFilter OptionsFilter { get; } = new ViewOptionsFilter();
        public ViewOptionsSelection OptionsSelection { get; } = new ViewOptionsSelection();
        public ViewOptionsLayout OptionsLayout { get; } = new ViewOptionsLayout();
        public ViewOptionsBehavior OptionsBehavior { get; } = new ViewOptionsBehavior();
        public int BestFitMaxRowCount { get; set; }

        /// <summary>Evaluates a filter string on a row; set by the criteria side of the stand-in.</summary>
        public static Func<string, object, bool> FilterEvaluator { get; set; }

        public event EventHandler ColumnFilterChanged;
        public event EventHandler AsyncCompleted;
        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event RowEventHandler FocusedRowLoaded;
        public event EventHandler EndSorting;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event ColumnEventHandler ColumnWidthChanged;

        private bool m_isDetail;
        private object m_detailRows;

        /// <summary>The rows of the data source (an IList, an IListSource's list, or an enumeration).</summary>
        public object DataSource { get { return m_isDetail ? m_detailRows : GridControl?.DataSource; } }

        /// <summary>Shows these rows instead of the grid control's (a detail view below its master row).</summary>
        internal void ShowDetailRows(object rows)
        {
            m_isDetail = true;
            m_detailRows = rows;
            DataSourceChanged();
        }

        public string ActiveFilterString
        {
            get { return m_activeFilterString; }
            set
            {
                value = value ?? string.Empty;
                if (value == m_activeFilterString)
                    return;
                m_activeFilterString = value;
                DataChanged();
                ColumnFilterChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public int DataRowCount { get { return m_rows.Count; } }
        public virtual int RowCount { get { return m_rows.Count; } }
        public abstract int FocusedRowHandle { get; set; }
        public GridColumn FocusedColumn { get; set; }
        /// <summary>
        /// Always false here, even after ShowEditor has set ActiveEditor. In DevExpress it is true
        /// while an in-place editor is open.
        /// </summary>
        public virtual bool IsEditing { get { return false; } }
        /// <summary>The in-place editor ShowEditor opened on the focused cell (a check box for a check column), else null.</summary>
        public object ActiveEditor { get; protected set; }

        public virtual bool IsDataRow(int rowHandle) { return rowHandle >= 0 && rowHandle < m_rows.Count; }
        public virtual bool IsGroupRow(int rowHandle) { return false; }
        public virtual bool IsValidRowHandle(int rowHandle) { return IsDataRow(rowHandle); }

        public object GetRow(int rowHandle) { return IsDataRow(rowHandle) ? m_rows[rowHandle] : null; }
        public object GetFocusedRow() { return GetRow(FocusedRowHandle); }

        /// <summary>The handle of the row at that index of the data source.</summary>
        public int GetRowHandle(int dataSourceIndex)
        {
            if (m_list == null || dataSourceIndex < 0 || dataSourceIndex >= m_list.Count)
                return GridControl.InvalidRowHandle;
            int handle = m_rows.IndexOf(m_list[dataSourceIndex]);
            return handle < 0 ? GridControl.InvalidRowHandle : handle;
        }

        public int GetDataSourceRowIndex(int rowHandle)
        {
            return IsDataRow(rowHandle) && m_list != null ? m_list.IndexOf(m_rows[rowHandle]) : -1;
        }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            return column == null ? null : GetRowCellValue(rowHandle, column.FieldName);
        }

        public virtual object GetRowCellValue(int rowHandle, string fieldName)
        {
            GridColumn column = Columns.ColumnByFieldName(fieldName);
            return IsDataRow(rowHandle) ? GetFieldValue(m_rows[rowHandle], column != null ? column.ValuePath : fieldName) : null;
        }

        public object GetFocusedRowCellValue(string fieldName) { return GetRowCellValue(FocusedRowHandle, fieldName); }
        public object GetFocusedRowCellValue(GridColumn column) { return GetRowCellValue(FocusedRowHandle, column); }

        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            return DisplayText(column, GetRowCellValue(rowHandle, column), rowHandle);
        }

        public string GetRowCellDisplayText(int rowHandle, string fieldName)
        {
            return GetRowCellDisplayText(rowHandle, Columns[fieldName]);
        }

        public string GetFocusedDisplayText() { return GetRowCellDisplayText(FocusedRowHandle, FocusedColumn); }

        protected string DisplayText(GridColumn column, object value, int rowHandle)
        {
            if (column == null)
                return Convert.ToString(value);
            string text = column.GetDisplayText(value);
            if (CustomColumnDisplayText != null)
            {
                CustomColumnDisplayTextEventArgs e = new CustomColumnDisplayTextEventArgs(column, value, text, GetDataSourceRowIndex(rowHandle));
                CustomColumnDisplayText(this, e);
                text = e.DisplayText;
            }
            return text;
        }

        /// <summary>A field of a row: a property, or a path of properties separated by dots.</summary>
        public static object GetFieldValue(object row, string fieldName)
        {
            if (row == null || string.IsNullOrEmpty(fieldName))
                return null;
            PropertyDescriptor whole = TypeDescriptor.GetProperties(row).Find(fieldName, true);
            if (whole != null)
                return whole.GetValue(row);
            object value = row;
            foreach (string part in fieldName.Split('.'))
            {
                if (value == null)
                    return null;
                PropertyDescriptor property = TypeDescriptor.GetProperties(value).Find(part.Trim('[', ']'), true);
                if (property == null)
                    return null;
                value = property.GetValue(value);
            }
            return value;
        }

        public void ClearSorting() { SortInfo.Clear(); }

        public void ClearGrouping()
        {
            foreach (GridColumn column in Columns)
                column.GroupIndex = -1;
        }

        /// <summary>The grouped columns; the designer's setting is ignored (GroupIndex decides).</summary>
        public int GroupCount { get { return Columns.Count(c => c.GroupIndex >= 0); } set { } }

        /// <summary>The grouped columns, outermost first.</summary>
        public IList<GridColumn> GroupedColumns { get { return Columns.Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex).ToList(); } }

        /// <summary>Reads the data source's rows into the view again.</summary>
        protected internal override void DataSourceChanged()
        {
            m_list = ResolveList(DataSource);
            DataChanged();
            // The instant-feedback sources of the real control finish loading in the background and
            // then raise AsyncCompleted; the rows here are read at once, and the event follows.
            GridControl grid = GridControl;
            if (grid != null && grid.IsHandleCreated && !grid.IsDisposed)
                grid.BeginInvoke((Action)(() => AsyncCompleted?.Invoke(this, EventArgs.Empty)));
            else
                AsyncCompleted?.Invoke(this, EventArgs.Empty);
        }

        public static IList ResolveList(object source)
        {
            if (source is IListSource listSource)
                source = listSource.GetList();
            if (source is IList list)
                return list;
            if (source is IEnumerable enumerable)
                return enumerable.Cast<object>().ToList();
            return null;
        }

        /// <summary>Filters, sorts and groups the rows again, keeping the focused row when it is still there.</summary>
        protected internal virtual void DataChanged()
        {
            m_rows.Clear();
            if (m_list != null)
            {
                // With no evaluator set, this stub ignores ActiveFilterString and keeps every row.
                // DevExpress parses the filter string as criteria on its own, so it needs no such
                // delegate.
                Func<string, object, bool> evaluator = FilterEvaluator;
                foreach (object row in m_list)
                    if (string.IsNullOrEmpty(m_activeFilterString) || evaluator == null || evaluator(m_activeFilterString, row))
                        m_rows.Add(row);
            }
            List<GridColumn> order = GroupedColumns.ToList();
            foreach (GridColumn column in Columns.Where(c => c.SortOrder != ColumnSortOrder.None && c.GroupIndex < 0).OrderBy(c => c.SortIndex))
                order.Add(column);
            if (order.Count > 0)
            {
                var sorted = m_rows.Select((row, index) => new { row, index }).ToList();
                sorted.Sort((a, b) =>
                {
                    foreach (GridColumn column in order)
                    {
                        // Rows are always ordered by their raw values here, so SortMode is
                        // ignored. In DevExpress, DisplayText mode sorts by the shown text and
                        // Custom mode raises CustomColumnSort.
                        int result = CompareValues(GetFieldValue(a.row, column.ValuePath), GetFieldValue(b.row, column.ValuePath));
                        if (column.SortOrder == ColumnSortOrder.Descending)
                            result = -result;
                        if (result != 0)
                            return result;
                    }
                    return a.index.CompareTo(b.index);
                });
                m_rows.Clear();
                m_rows.AddRange(sorted.Select(x => x.row));
            }
            RowsChanged();
        }

        private static int CompareValues(object a, object b)
        {
            if (a == null || a is DBNull)
                return b == null || b is DBNull ? 0 : -1;
            if (b == null || b is DBNull)
                return 1;
            if (a is IComparable comparable && a.GetType() == b.GetType())
                return comparable.CompareTo(b);
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
        }

        /// <summary>Shows the rows that DataChanged worked out.</summary>
        protected abstract void RowsChanged();

        /// <summary>Shows the columns again after a change of their visibility, order or width.</summary>
        protected internal abstract void LayoutChanged();

        protected void RaiseFocusedRowChanged(int previous, int current)
        {
            FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(previous, current));
            if (IsDataRow(current))
                FocusedRowLoaded?.Invoke(this, new RowEventArgs(current));
        }

        protected void RaiseEndSorting() { EndSorting?.Invoke(this, EventArgs.Empty); }

        protected void RaiseColumnWidthChanged(GridColumn column) { ColumnWidthChanged?.Invoke(this, new ColumnEventArgs(column)); }

        protected void RaiseColumnFilterChanged() { ColumnFilterChanged?.Invoke(this, EventArgs.Empty); }

        /// <summary>Saves each column's place, width, visibility, grouping and sort order, and the filter.</summary>
        public override void SaveLayoutToRegistry(string path)
        {
            // The layout is written in this stub's own format: one semicolon-joined value per
            // named column, plus the filter. It is not the layout DevExpress writes, so a layout
            // saved by either grid cannot be restored by the other.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(path))
            {
                foreach (GridColumn column in Columns)
                    if (!string.IsNullOrEmpty(column.Name))
                        key.SetValue(column.Name, string.Join(";", column.VisibleIndex, column.Width, column.GroupIndex, (int)column.SortOrder, column.SortIndex));
                key.SetValue("ActiveFilterString", ActiveFilterString);
            }
        }

        public override void RestoreLayoutFromRegistry(string path)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(path))
            {
                if (key == null)
                    return;
                foreach (GridColumn column in Columns)
                {
                    string[] parts = (key.GetValue(column.Name ?? string.Empty) as string ?? string.Empty).Split(';');
                    if (parts.Length < 5)
                        continue;
                    column.VisibleIndex = int.Parse(parts[0]);
                    column.Width = int.Parse(parts[1]);
                    column.GroupIndex = int.Parse(parts[2]);
                    column.SortIndex = int.Parse(parts[4]);
                    column.SortOrder = (ColumnSortOrder)int.Parse(parts[3]);
                }
                ActiveFilterString = key.GetValue("ActiveFilterString") as string;
            }
            LayoutChanged();
        }
    }

    public class ViewOptionsFilter
    {
        public bool AllowFilterEditor { get; set; } = true;
        public bool AllowColumnMRUFilterList { get; set; } = true;
        public bool AllowMRUFilterList { get; set; } = true;
    }

    public class ViewOptionsSelection
    {
        public bool MultiSelect { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool EnableAppearanceHideSelection { get; set; } = true;
    }

    public class ViewOptionsLayout
    {
        public OptionsColumnLayout Columns { get; } = new OptionsColumnLayout();
    }

    public class OptionsColumnLayout
    {
        public bool StoreAppearance { get; set; }
        public bool AddNewColumns { get; set; } = true;
        public bool RemoveOldColumns { get; set; } = true;
        public bool StoreLayout { get; set; } = true;
    }

    public class ViewOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AllowExpandCollapse { get; set; } = true;
        public bool AllowPanCards { get; set; } = true;
        public bool AutoFocusCardOnScrolling { get; set; }
        public bool AutoExpandAllGroups { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus }
    public enum GridMenuType { User, Summary, Column, Group, Row }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
    public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);

    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(GridMenuType menuType, DevExpress.XtraGrid.Menu.GridViewMenu menu, ViewInfo.GridHitInfo hitInfo)
        {
            MenuType = menuType;
            Menu = menu;
            HitInfo = hitInfo;
        }

        public GridMenuType MenuType { get; }
        public DevExpress.XtraGrid.Menu.GridViewMenu Menu { get; set; }
        public ViewInfo.GridHitInfo HitInfo { get; }
        public bool Allow { get; set; } = true;
        public Point Point { get { return HitInfo.HitPoint; } }
    }

    public class RowClickEventArgs : MouseEventArgs
    {
        public RowClickEventArgs(MouseEventArgs e, int rowHandle) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
            RowHandle = rowHandle;
        }

        public int RowHandle { get; }
        public bool Handled { get; set; }
    }

    public class GridOptionsView
    {
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowGroupedColumns { get; set; }
        public bool AllowCellMerge { get; set; }
        public bool ShowIndicator { get; set; } = true;
        public bool ShowDetailButtons { get; set; } = true;
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
        public bool ColumnAutoWidth { get; set; } = true;
        public bool RowAutoHeight { get; set; }
        public Base.ShowFilterPanelMode ShowFilterPanelMode { get; set; }
    }

    public class GridOptionsDetail
    {
        public bool ShowDetailTabs { get; set; } = true;
        public bool EnableMasterViewMode { get; set; } = true;
    }

    public class GridOptionsMenu
    {
        public bool EnableGroupPanelMenu { get; set; } = true;
        public bool EnableColumnMenu { get; set; } = true;
    }

    public class GridOptionsCustomization
    {
        public bool AllowGroup { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public bool AllowSort { get; set; } = true;
    }

    /// <summary>
    /// The table view: a DataGridView in virtual mode whose rows are the view's group rows (handles
    /// -1, -2, ...) and, under expanded groups, its data rows.
    /// </summary>
    public partial class GridView : ColumnView
    {
        private sealed class GroupRow
        {
            public int Handle;
            public int Level;
            public GridColumn Column;
            public object Value;
            public GroupRow Parent;
            public bool Expanded;
            public readonly List<int> DataRows = new List<int>();
            public readonly List<GroupRow> Children = new List<GroupRow>();
        }

        /// <summary>The table; a right-click on a selected row leaves the selection as it is (Mono's would keep only that row).</summary>
        private sealed class GridTable : DataGridView
        {
            protected override void OnMouseDown(MouseEventArgs e)
            {
                HitTestInfo hit = HitTest(e.X, e.Y);
                if (e.Button != MouseButtons.Right || hit.Type != DataGridViewHitTestType.Cell || !Rows[hit.RowIndex].Selected)
                {
                    base.OnMouseDown(e);
                    return;
                }
                Rectangle cell = GetCellDisplayRectangle(hit.ColumnIndex, hit.RowIndex, false);
                OnCellMouseDown(new DataGridViewCellMouseEventArgs(hit.ColumnIndex, hit.RowIndex, e.X - cell.X, e.Y - cell.Y, e));
            }
        }

        private readonly DataGridView m_table = new GridTable();
        private readonly ToolTip m_tip = new ToolTip();
        private readonly List<GroupRow> m_groups = new List<GroupRow>();
        private readonly List<int> m_visible = new List<int>();
        private readonly List<GridColumn> m_shownColumns = new List<GridColumn>();
        private int m_focused = GridControl.InvalidRowHandle;
        private bool m_filling;

        public GridView()
        {
            m_table.VirtualMode = true;
            // The table is always read-only, so OptionsBehavior.Editable and a column's AllowEdit
            // have no effect here. In DevExpress, cells can be edited in place by default.
            m_table.ReadOnly = true;
            m_table.AllowUserToAddRows = false;
            m_table.AllowUserToDeleteRows = false;
            m_table.AllowUserToResizeRows = false;
            m_table.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            m_table.MultiSelect = false;
            m_table.RowHeadersWidth = 24;
            m_table.BackgroundColor = SystemColors.Window;
            m_table.BorderStyle = System.Windows.Forms.BorderStyle.None;
            m_table.ShowCellToolTips = false;
            m_table.CellValueNeeded += OnCellValueNeeded;
            m_table.CellPainting += OnCellPainting;
            m_table.CurrentCellChanged += OnCurrentCellChanged;
            m_table.ColumnHeaderMouseClick += OnColumnHeaderMouseClick;
            m_table.CellMouseClick += OnCellMouseClick;
            m_table.CellMouseDown += OnCellMouseDown;
            m_table.MouseUp += OnTableMouseUp;
            m_table.KeyDown += OnTableKeyDown;
            m_table.ColumnWidthChanged += OnTableColumnWidthChanged;
            m_table.CellMouseEnter += OnCellMouseEnter;
            m_table.CellMouseLeave += (s, e) => m_tip.Hide(m_table);
            m_table.Paint += OnTablePaint;
            m_table.DoubleClick += (s, e) => DoubleClick?.Invoke(this, e);
            InitializeDetail();
        }

        public GridView(GridControl grid) : this() { GridControl = grid; }

        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public XtraTab.TabHeaderLocation DetailTabHeaderLocation { get; set; }
        public string GroupPanelText { get; set; }
        public bool IsLoading { get { return false; } }

        /// <summary>The text shown over an empty grid; set by the owner.</summary>
        protected string EmptyText { get; set; }

        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event RowClickEventHandler RowClick;
        public event EventHandler DoubleClick;
        public event MouseEventHandler MouseDown;
        public event EventHandler SelectionChanged;

        protected internal override Control ViewControl { get { return m_table; } }

        /// <summary>The table the view draws in (the stand-in's own).</summary>
        public DataGridView Table { get { return m_table; } }

        public override int RowCount { get { return m_visible.Count; } }

        public override bool IsGroupRow(int rowHandle) { return rowHandle < 0 && rowHandle >= -m_groups.Count; }
        public override bool IsValidRowHandle(int rowHandle) { return IsDataRow(rowHandle) || IsGroupRow(rowHandle); }

        public override int FocusedRowHandle
        {
            get { return m_focused; }
            set
            {
                if (!IsValidRowHandle(value))
                    return;
                MakeRowVisible(value);
                int index = m_visible.IndexOf(value);
                if (index < 0 || m_table.ColumnCount == 0)
                    return;
                m_filling = true;
                try
                {
                    m_table.ClearSelection();
                    int column = m_table.CurrentCell != null ? m_table.CurrentCell.ColumnIndex : FirstDisplayedColumn();
                    m_table.CurrentCell = m_table.Rows[index].Cells[Math.Max(column, 0)];
                    m_table.Rows[index].Selected = true;
                }
                finally
                {
                    m_filling = false;
                }
                SetFocused(value);
            }
        }

        private int FirstDisplayedColumn()
        {
            foreach (DataGridViewColumn column in m_table.Columns)
                if (column.Visible)
                    return column.Index;
            return 0;
        }

        private void SetFocused(int handle)
        {
            if (handle == m_focused)
                return;
            int previous = m_focused;
            m_focused = handle;
            UpdateNavigator();
            RaiseFocusedRowChanged(previous, handle);
        }

        private void UpdateNavigator()
        {
            if (GridControl?.MainView == this)
                GridControl.UpdateNavigator(IsDataRow(m_focused) ? m_focused : -1, m_rows.Count);
        }

        public int GetVisibleIndex(int rowHandle) { return m_visible.IndexOf(rowHandle); }

        public int GetVisibleRowHandle(int visibleIndex)
        {
            return visibleIndex >= 0 && visibleIndex < m_visible.Count ? m_visible[visibleIndex] : GridControl.InvalidRowHandle;
        }

        public int GetParentRowHandle(int rowHandle)
        {
            GroupRow parent = IsGroupRow(rowHandle) ? m_groups[-rowHandle - 1].Parent : m_groups.Where(g => g.DataRows.Contains(rowHandle)).OrderByDescending(g => g.Level).FirstOrDefault();
            return parent == null ? GridControl.InvalidRowHandle : parent.Handle;
        }

        public bool GetRowExpanded(int rowHandle) { return IsGroupRow(rowHandle) && m_groups[-rowHandle - 1].Expanded; }

        public int GetChildRowCount(int rowHandle)
        {
            if (!IsGroupRow(rowHandle))
                return 0;
            GroupRow group = m_groups[-rowHandle - 1];
            return group.Children.Count > 0 ? group.Children.Count : group.DataRows.Count;
        }

        public int GetChildRowHandle(int rowHandle, int childIndex)
        {
            GroupRow group = m_groups[-rowHandle - 1];
            return group.Children.Count > 0 ? group.Children[childIndex].Handle : group.DataRows[childIndex];
        }

        public object GetGroupRowValue(int rowHandle) { return IsGroupRow(rowHandle) ? m_groups[-rowHandle - 1].Value : null; }

        /// <summary>A group row's level (0 outermost); a data row's is the number of grouped columns.</summary>
        public int GetRowLevel(int rowHandle) { return IsGroupRow(rowHandle) ? m_groups[-rowHandle - 1].Level : GroupCount; }

        /// <summary>On a group row, the field of its first data row (which all its rows share for the grouped column).</summary>
        public override object GetRowCellValue(int rowHandle, string fieldName)
        {
            if (IsGroupRow(rowHandle))
                rowHandle = m_groups[-rowHandle - 1].DataRows.FirstOrDefault();
            return base.GetRowCellValue(rowHandle, fieldName);
        }

        public void ExpandGroupRow(int rowHandle) { SetRowExpanded(rowHandle, true); }
        /// <summary>
        /// The recursive argument is ignored here, so only this group row is expanded. In
        /// DevExpress, passing true also expands its child group rows.
        /// </summary>
        public void ExpandGroupRow(int rowHandle, bool recursive) { SetRowExpanded(rowHandle, true); }
        public void CollapseGroupRow(int rowHandle) { SetRowExpanded(rowHandle, false); }

        public void SetRowExpanded(int rowHandle, bool expanded)
        {
            if (!IsGroupRow(rowHandle))
                return;
            m_groups[-rowHandle - 1].Expanded = expanded;
            ShowRows();
        }

        public void ExpandAllGroups()
        {
            foreach (GroupRow group in m_groups)
                group.Expanded = true;
            ShowRows();
        }

        public void CollapseAllGroups()
        {
            foreach (GroupRow group in m_groups)
                group.Expanded = false;
            ShowRows();
        }

        /// <summary>Expands the groups above a row so that it is shown, and scrolls to it.</summary>
        public void MakeRowVisible(int rowHandle)
        {
            bool changed = false;
            for (int parent = GetParentRowHandle(rowHandle); IsGroupRow(parent); parent = GetParentRowHandle(parent))
                if (!m_groups[-parent - 1].Expanded)
                    changed = m_groups[-parent - 1].Expanded = true;
            if (changed)
                ShowRows();
            int index = m_visible.IndexOf(rowHandle);
            if (index >= 0 && m_table.RowCount > 0 && (index < m_table.FirstDisplayedScrollingRowIndex
                || index >= m_table.FirstDisplayedScrollingRowIndex + Math.Max(1, m_table.DisplayedRowCount(false))))
                m_table.FirstDisplayedScrollingRowIndex = index;
        }

        public void MakeRowVisible(int rowHandle, bool invalidate) { MakeRowVisible(rowHandle); }

        public void MoveFirst() { FocusedRowHandle = GetVisibleRowHandle(0); }
        public void MoveLast() { FocusedRowHandle = GetVisibleRowHandle(m_visible.Count - 1); }

        public int[] GetSelectedRows()
        {
            List<int> handles = new List<int>();
            foreach (DataGridViewRow row in m_table.SelectedRows)
                if (row.Index < m_visible.Count)
                    handles.Add(m_visible[row.Index]);
            if (handles.Count == 0 && IsValidRowHandle(m_focused))
                handles.Add(m_focused);
            handles.Sort((a, b) => m_visible.IndexOf(a).CompareTo(m_visible.IndexOf(b)));
            return handles.ToArray();
        }

        /// <summary>Puts the selected data rows on the clipboard, a row a line, their shown cells separated by tabs.</summary>
        public void CopyToClipboard()
        {
            int[] rows = GetSelectedRows().Where(IsDataRow).ToArray();
            if (rows.Length > 0)
                Clipboard.SetText(string.Join(Environment.NewLine, rows.Select(row => string.Join("\t", m_shownColumns.Select(c => GetRowCellDisplayText(row, c))))));
        }

        public int SelectedRowsCount { get { return GetSelectedRows().Length; } }

        public void SelectRow(int rowHandle)
        {
            int index = m_visible.IndexOf(rowHandle);
            if (index >= 0)
                m_table.Rows[index].Selected = true;
        }

        public void UnselectRow(int rowHandle)
        {
            int index = m_visible.IndexOf(rowHandle);
            if (index >= 0)
                m_table.Rows[index].Selected = false;
        }

        public bool IsRowSelected(int rowHandle)
        {
            int index = m_visible.IndexOf(rowHandle);
            return index >= 0 && m_table.Rows[index].Selected;
        }

        public void SelectAll() { m_table.SelectAll(); }
        public void ClearSelection() { m_table.ClearSelection(); }
        /// <summary>Opens a check column's in-place editor on the focused cell, holding the cell's value; no other editors open here.</summary>
        public void ShowEditor()
        {
            if (FocusedColumn != null && FocusedColumn.ColumnEdit is RepositoryItemCheckEdit && IsDataRow(FocusedRowHandle))
                ActiveEditor = new DevExpress.XtraEditors.CheckEdit { Checked = GetRowCellValue(FocusedRowHandle, FocusedColumn) as bool? == true };
        }

        public void HideEditor()
        {
            ActiveEditor = null;
            m_table.Invalidate();
        }
        /// <summary>
        /// Empty here, so an open check editor stays in ActiveEditor until HideEditor is called. In
        /// DevExpress, CloseEditor saves the editor's value to the cell and closes it.
        /// </summary>
        public void CloseEditor() { }
        public void BestFitColumns() { m_table.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells); }

        /// <summary>What lies under a point of the view (in the grid control's coordinates).</summary>
        public ViewInfo.GridHitInfo CalcHitInfo(Point point)
        {
            Point inTable = m_table.PointToClient(GridControl == null ? point : GridControl.PointToScreen(point));
            DataGridView.HitTestInfo hit = m_table.HitTest(inTable.X, inTable.Y);
            ViewInfo.GridHitInfo info = new ViewInfo.GridHitInfo { HitPoint = point };
            if (hit.ColumnIndex >= 0 && hit.ColumnIndex < m_shownColumns.Count)
                info.Column = m_shownColumns[hit.ColumnIndex];
            if (hit.RowIndex >= 0 && hit.RowIndex < m_visible.Count)
            {
                info.RowHandle = m_visible[hit.RowIndex];
                // In this stub any point on a group row counts as its expand button. In DevExpress
                // only the button itself gives RowGroupButton, and InGroupRow holds across the
                // whole row.
                info.HitTest = IsGroupRow(info.RowHandle) ? ViewInfo.GridHitTest.RowGroupButton : ViewInfo.GridHitTest.RowCell;
            }
            else if (hit.Type == DataGridViewHitTestType.ColumnHeader)
                info.HitTest = ViewInfo.GridHitTest.Column;
            return info;
        }

        public ViewInfo.GridHitInfo CalcHitInfo(int x, int y) { return CalcHitInfo(new Point(x, y)); }

        protected internal override void LayoutChanged()
        {
            if (m_filling)
                return;
            m_filling = true;
            try
            {
                m_table.MultiSelect = OptionsSelection.MultiSelect;
                m_shownColumns.Clear();
                m_shownColumns.AddRange(Columns.Where(c => c.Visible && (c.GroupIndex < 0 || OptionsView.ShowGroupedColumns)).OrderBy(c => c.VisibleIndex));
                m_table.RowCount = 0;
                m_table.Columns.Clear();
                foreach (GridColumn column in m_shownColumns)
                {
                    DataGridViewTextBoxColumn shown = new DataGridViewTextBoxColumn
                    {
                        HeaderText = column.Caption ?? column.FieldName,
                        Width = Math.Max(column.Width, 5),
                        SortMode = DataGridViewColumnSortMode.Programmatic,
                        Tag = column,
                    };
                    shown.DefaultCellStyle.WrapMode = DataGridViewTriState.False;
                    if (column.AppearanceCell.TextOptions.HAlignment == HorzAlignment.Far)
                        shown.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    shown.HeaderCell.SortGlyphDirection = column.SortOrder == ColumnSortOrder.Ascending ? SortOrder.Ascending
                        : column.SortOrder == ColumnSortOrder.Descending ? SortOrder.Descending : SortOrder.None;
                    m_table.Columns.Add(shown);
                }
                m_table.RowCount = m_visible.Count;
            }
            finally
            {
                m_filling = false;
            }
            PlaceDetail();
            m_table.Invalidate();
        }

        protected override void RowsChanged()
        {
            m_groups.Clear();
            List<GridColumn> grouped = GroupedColumns.ToList();
            if (grouped.Count > 0)
                BuildGroups(grouped, 0, null, Enumerable.Range(0, m_rows.Count).ToList());
            LayoutChanged();
            ShowRows();
        }

        private void BuildGroups(List<GridColumn> grouped, int level, GroupRow parent, List<int> rows)
        {
            GridColumn column = grouped[level];
            GroupRow group = null;
            foreach (int handle in rows)
            {
                object value = GetFieldValue(m_rows[handle], column.ValuePath);
                if (group == null || !Equals(group.Value, value))
                {
                    group = new GroupRow { Handle = -(m_groups.Count + 1), Level = level, Column = column, Value = value, Parent = parent };
                    group.Expanded = OptionsBehavior.AutoExpandAllGroups;
                    m_groups.Add(group);
                    parent?.Children.Add(group);
                }
                group.DataRows.Add(handle);
            }
            if (level + 1 < grouped.Count)
                foreach (GroupRow child in m_groups.Where(g => g.Level == level && g.Parent == parent).ToList())
                    BuildGroups(grouped, level + 1, child, child.DataRows);
        }

        /// <summary>Lists the rows that are shown (group rows, and the data rows of expanded groups) and keeps the focus.</summary>
        private void ShowRows()
        {
            int focused = m_focused;
            m_visible.Clear();
            if (m_groups.Count == 0)
                m_visible.AddRange(Enumerable.Range(0, m_rows.Count));
            else
                foreach (GroupRow top in m_groups.Where(g => g.Parent == null))
                    AddVisible(top);
            m_filling = true;
            try
            {
                m_table.RowCount = 0;
                m_table.RowCount = m_visible.Count;
                m_table.ClearSelection();
                int index = m_visible.IndexOf(focused);
                if (index < 0 && m_visible.Count > 0 && !IsValidRowHandle(focused))
                    index = 0;
                if (index >= 0 && m_table.ColumnCount > 0)
                {
                    m_table.CurrentCell = m_table.Rows[index].Cells[FirstDisplayedColumn()];
                    m_table.Rows[index].Selected = true;
                }
            }
            finally
            {
                m_filling = false;
            }
            PlaceDetail();
            m_table.Invalidate();
            int now = m_table.CurrentCell != null && m_table.CurrentCell.RowIndex < m_visible.Count
                ? m_visible[m_table.CurrentCell.RowIndex] : GridControl.InvalidRowHandle;
            if (now != focused || !IsValidRowHandle(focused))
            {
                m_focused = focused == now ? focused : m_focused;
                SetFocused(now);
            }
            UpdateNavigator();
        }

        private void AddVisible(GroupRow group)
        {
            m_visible.Add(group.Handle);
            if (!group.Expanded)
                return;
            if (group.Children.Count > 0)
                foreach (GroupRow child in group.Children)
                    AddVisible(child);
            else
                m_visible.AddRange(group.DataRows);
        }

        private string GroupText(GroupRow group)
        {
            string text = DisplayText(group.Column, group.Value, group.DataRows.Count > 0 ? group.DataRows[0] : GridControl.InvalidRowHandle);
            return (group.Expanded ? "\u25BE " : "\u25B8 ") + (group.Column.Caption ?? group.Column.FieldName) + ": " + text
                + " (" + group.DataRows.Count + ")";
        }

        private void OnCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.RowIndex >= m_visible.Count || e.ColumnIndex >= m_shownColumns.Count)
                return;
            int handle = m_visible[e.RowIndex];
            e.Value = IsGroupRow(handle) ? string.Empty : GetRowCellDisplayText(handle, m_shownColumns[e.ColumnIndex]);
        }

        private void OnCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= m_visible.Count || e.ColumnIndex < 0 || e.ColumnIndex >= m_shownColumns.Count)
                return;
            int handle = m_visible[e.RowIndex];
            if (IsGroupRow(handle))
            {
                // The group's text runs across the row: each cell draws its part of it.
                GroupRow group = m_groups[-handle - 1];
                using (Brush brush = new SolidBrush(Color.FromArgb(230, 234, 242)))
                    e.Graphics.FillRectangle(brush, e.CellBounds);
                Rectangle row = m_table.GetRowDisplayRectangle(e.RowIndex, false);
                int left = row.X + m_table.RowHeadersWidth - m_table.HorizontalScrollingOffset + group.Level * 16 + 2;
                e.Graphics.SetClip(e.CellBounds);
                using (Font bold = new Font(m_table.Font, FontStyle.Bold))
                    TextRenderer.DrawText(e.Graphics, GroupText(group), bold, new Rectangle(left, row.Y, Math.Max(0, row.Right - left), row.Height),
                        SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
                e.Graphics.ResetClip();
                e.Handled = true;
                return;
            }
            GridColumn column = m_shownColumns[e.ColumnIndex];
            Image image = column.ColumnEdit?.GetDisplayImage(GetRowCellValue(handle, column));
            if (image == null)
                return;
            bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
            using (Brush back = new SolidBrush(selected ? e.CellStyle.SelectionBackColor : e.CellStyle.BackColor))
                e.Graphics.FillRectangle(back, e.CellBounds);
            e.Paint(e.CellBounds, DataGridViewPaintParts.Border);
            Rectangle cell = new Rectangle(e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width, e.CellBounds.Height - e.CellStyle.Padding.Bottom);
            int size = Math.Min(16, cell.Height - 2);
            e.Graphics.DrawImage(image, cell.X + 2, cell.Y + (cell.Height - size) / 2, size, size);
            Rectangle textBounds = new Rectangle(cell.X + size + 4, cell.Y, Math.Max(0, cell.Width - size - 4), cell.Height);
            TextRenderer.DrawText(e.Graphics, Convert.ToString(e.FormattedValue), e.CellStyle.Font, textBounds,
                selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.Left);
            e.Handled = true;
        }

        private void OnTablePaint(object sender, PaintEventArgs e)
        {
            if (m_visible.Count > 0 || string.IsNullOrEmpty(EmptyText))
                return;
            Rectangle bounds = new Rectangle(0, m_table.ColumnHeadersHeight + 8, m_table.Width, 40);
            TextRenderer.DrawText(e.Graphics, EmptyText, m_table.Font, bounds, SystemColors.GrayText, TextFormatFlags.HorizontalCenter);
        }

        private void OnCurrentCellChanged(object sender, EventArgs e)
        {
            if (m_filling || m_table.CurrentCell == null || m_table.CurrentCell.RowIndex >= m_visible.Count)
                return;
            FocusColumnAt(m_table.CurrentCell.ColumnIndex);
            SetFocused(m_visible[m_table.CurrentCell.RowIndex]);
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || e.ColumnIndex >= m_shownColumns.Count)
                return;
            GridColumn column = m_shownColumns[e.ColumnIndex];
            if (column.OptionsColumn.AllowSort == DefaultBoolean.False)
                return;
            ColumnSortOrder order = column.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
            foreach (GridColumn other in Columns.Where(c => c.GroupIndex < 0))
                other.SortOrder = ColumnSortOrder.None;
            column.SortIndex = 0;
            column.SortOrder = order;
            RaiseEndSorting();
        }

        private void OnCellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= m_visible.Count)
                return;
            int handle = m_visible[e.RowIndex];
            if (IsGroupRow(handle) && e.Button == MouseButtons.Left)
            {
                SetRowExpanded(handle, !GetRowExpanded(handle));
                return;
            }
            RowClick?.Invoke(this, new RowClickEventArgs(new MouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta), handle));
        }

        private void OnCellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            Point point = GridControl == null ? Point.Empty : GridControl.PointToClient(m_table.PointToScreen(
                m_table.GetCellDisplayRectangle(Math.Max(e.ColumnIndex, 0), Math.Max(e.RowIndex, -1), false).Location + new Size(e.X, e.Y)));
            MouseDown?.Invoke(this, new MouseEventArgs(e.Button, e.Clicks, point.X, point.Y, e.Delta));
            GridControl?.RaiseMouseDown(new MouseEventArgs(e.Button, e.Clicks, point.X, point.Y, e.Delta));
            if (e.Button == MouseButtons.Right && e.RowIndex >= 0 && e.RowIndex < m_visible.Count && !m_table.Rows[e.RowIndex].Selected)
                FocusedRowHandle = m_visible[e.RowIndex];
            if (e.RowIndex >= 0)
                FocusColumnAt(e.ColumnIndex);
        }

        /// <summary>The column of the cell clicked or made current is the focused column (the one Copy Cell copies).</summary>
        private void FocusColumnAt(int index)
        {
            if (index >= 0 && index < m_shownColumns.Count)
                FocusedColumn = m_shownColumns[index];
        }

        private void OnTableMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right || PopupMenuShowing == null)
                return;
            Point point = GridControl == null ? e.Location : GridControl.PointToClient(m_table.PointToScreen(e.Location));
            ViewInfo.GridHitInfo hit = CalcHitInfo(point);
            GridMenuType type = hit.HitTest == ViewInfo.GridHitTest.Column ? GridMenuType.Column : hit.InGroupRow ? GridMenuType.Group : GridMenuType.Row;
            // Only row clicks get a menu in this stub; header and group-row clicks pass a null
            // menu, so nothing shows unless a handler supplies one. DevExpress builds its own
            // column and group menus, with sorting and grouping items, for those places.
            PopupMenuShowingEventArgs args = new PopupMenuShowingEventArgs(type, type == GridMenuType.Row ? new DevExpress.XtraGrid.Menu.GridViewMenu(this) : null, hit);
            PopupMenuShowing(this, args);
            if (args.Allow && args.Menu != null && args.Menu.Items.Count > 0)
                args.Menu.Show(m_table, e.Location);
        }

        private void OnTableKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == (Keys.Control | Keys.C))
            {
                CopyToClipboard();
                e.Handled = true;
                return;
            }
            if (m_table.CurrentCell == null || m_table.CurrentCell.RowIndex >= m_visible.Count)
                return;
            int handle = m_visible[m_table.CurrentCell.RowIndex];
            if (!IsGroupRow(handle))
                return;
            if (e.KeyCode == Keys.Right || e.KeyCode == Keys.Add || e.KeyCode == Keys.Left || e.KeyCode == Keys.Subtract)
            {
                SetRowExpanded(handle, e.KeyCode == Keys.Right || e.KeyCode == Keys.Add);
                e.Handled = true;
            }
        }

        private void OnTableColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (m_filling || !(e.Column.Tag is GridColumn column))
                return;
            m_filling = true;
            try { column.Width = e.Column.Width; }
            finally { m_filling = false; }
            RaiseColumnWidthChanged(column);
        }

        /// <summary>Shows the tooltip that the grid's tooltip controller gives for the cell under the mouse.</summary>
        private void OnCellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            ToolTipController controller = GridControl?.ToolTipController;
            if (controller == null || e.RowIndex < 0 || e.RowIndex >= m_visible.Count || e.ColumnIndex < 0)
                return;
            Point point = GridControl.PointToClient(Control.MousePosition);
            ToolTipControllerGetActiveObjectInfoEventArgs args = new ToolTipControllerGetActiveObjectInfoEventArgs(GridControl, point);
            controller.RaiseGetActiveObjectInfo(args);
            if (args.Info != null && !string.IsNullOrEmpty(args.Info.Text))
                m_tip.Show(args.Info.Text, m_table, m_table.PointToClient(Control.MousePosition) + new Size(12, 20), 5000);
        }
    }
}

namespace DevExpress.XtraGrid.Menu
{
    public class GridViewMenu : Utils.Menu.DXPopupMenu
    {
        public GridViewMenu(GridView view) { View = view; }
        public GridView View { get; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public enum GridHitTest { None, Column, RowCell, RowGroupButton, Row, EmptyRow }

    public class GridHitInfo
    {
        public Point HitPoint { get; set; }
        public GridColumn Column { get; set; }
        public int RowHandle { get; set; } = GridControl.InvalidRowHandle;
        public GridHitTest HitTest { get; set; }
        public bool InRowCell { get { return HitTest == GridHitTest.RowCell && Column != null; } }
        public bool InRow { get { return HitTest == GridHitTest.RowCell || HitTest == GridHitTest.RowGroupButton; } }
        public bool InGroupRow { get { return HitTest == GridHitTest.RowGroupButton; } }
        public bool InColumn { get { return HitTest == GridHitTest.Column; } }
        public bool InColumnPanel { get { return HitTest == GridHitTest.Column; } }
    }
}

namespace DevExpress.XtraGrid.Localization
{
    public enum GridStringId { GridGroupPanelText, MenuColumnSortAscending, MenuColumnSortDescending, MenuColumnClearSorting, MenuGroupPanelFullExpand, MenuGroupPanelFullCollapse }

    /// <summary>The grid's texts; a program puts its own localizer in Active.</summary>
    public class GridLocalizer
    {
        private static GridLocalizer s_active = new GridLocalizer();

        public static GridLocalizer Active
        {
            get { return s_active; }
            set { s_active = value ?? new GridLocalizer(); }
        }

        public virtual string Language { get { return "English"; } }

        public virtual string GetLocalizedString(GridStringId id)
        {
            switch (id)
            {
                case GridStringId.GridGroupPanelText: return "Drag a column header here to group by that column";
                case GridStringId.MenuColumnSortAscending: return "Sort Ascending";
                case GridStringId.MenuColumnSortDescending: return "Sort Descending";
                case GridStringId.MenuColumnClearSorting: return "Clear Sorting";
                case GridStringId.MenuGroupPanelFullExpand: return "Full Expand";
                default: return "Full Collapse";
            }
        }
    }
}
