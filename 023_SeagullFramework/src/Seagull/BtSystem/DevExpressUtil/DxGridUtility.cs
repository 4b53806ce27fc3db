using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraTab;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.DevExpressUtil
{
    /// <summary>Helpers of the suite's screens for grids, combo boxes, layouts and bars.</summary>
    public static class DxGridUtility
    {
        /// <summary>Replaces a combo box's items; returns the index that was selected, to restore afterwards.</summary>
        public static int ApplyItemsToCombobox(ComboBoxEdit combo, params string[] items)
        {
            int index = combo.SelectedIndex;
            combo.Properties.Items.Clear();
            combo.Properties.Items.AddRange(items);
            return index;
        }

        public static int ApplyItemsToCombobox(RepositoryItemComboBox combo, params string[] items)
        {
            int index = -1;
            combo.Items.Clear();
            combo.Items.AddRange(items);
            return index;
        }

        /// <summary>The layout items' captions from the screen's resources.</summary>
        public static void LocalizeLayout(LayoutControl layout, Type screen)
        {
            ComponentResourceManager resources = UiHelper.GetResourceManager(screen);
            LocalizeGroup(layout.Root, resources);
            layout.PerformLayout();
        }

        private static void LocalizeGroup(LayoutControlGroup group, ComponentResourceManager resources)
        {
            if (group == null)
                return;
            group.Text = resources.GetString(group.Name + ".Text") ?? group.Text;
            foreach (BaseLayoutItem item in group.Items)
            {
                if (item is LayoutControlGroup child)
                    LocalizeGroup(child, resources);
                else if (!string.IsNullOrEmpty(item.Name))
                    item.Text = resources.GetString(item.Name + ".Text") ?? item.Text;
            }
        }

        /// <summary>The column captions of each of the grid's views from the screen's resources.</summary>
        public static void LocalizeGrid(GridControl grid, Type screen)
        {
            ComponentResourceManager resources = UiHelper.GetResourceManager(screen);
            foreach (ColumnView view in grid.ViewCollection.OfType<ColumnView>())
                foreach (GridColumn column in view.Columns.Where(c => !string.IsNullOrEmpty(c.Name)))
                    column.Caption = resources.GetString(column.Name + ".Caption") ?? column.Caption;
        }

        public static void LocalizeTabs(XtraTabControl tabs, Type screen)
        {
            ComponentResourceManager resources = UiHelper.GetResourceManager(screen);
            foreach (TabPage page in tabs.TabPages)
                page.Text = resources.GetString(page.Name + ".Text") ?? page.Text;
        }

        /// <summary>Widens a bar's combo box to its longest item plus the padding.</summary>
        public static void ResizeToContents(IntPtr handle, int padding, BarEditItem item)
        {
            RepositoryItemComboBox combo = item.Edit as RepositoryItemComboBox;
            if (combo == null)
                return;
            Font font = SystemFonts.MenuFont;
            int width = combo.Items.Select(i => TextRenderer.MeasureText(Convert.ToString(i), font).Width).DefaultIfEmpty(0).Max();
            item.Width = width + padding + SystemInformation.VerticalScrollBarWidth;
        }

        /// <summary>A cell as an int; int.MinValue when the row or value is missing.</summary>
        public static int GetIntCellValue(ColumnView view, int rowHandle, string fieldName)
        {
            object value = view.GetRowCellValue(rowHandle, fieldName);
            return value == null || value is DBNull ? int.MinValue : Convert.ToInt32(value);
        }

        /// <summary>
        /// The object that a row refers to through the id in fieldName ("ComputerId.ServerID"): the
        /// row's own reference ("ComputerId") when it is one, else the object loaded by that id.
        /// </summary>
        public static T GetRowObjectById<T>(ColumnView view, int rowHandle, string fieldName) where T : class
        {
            int dot = fieldName.LastIndexOf('.');
            if (dot > 0 && ColumnView.GetFieldValue(view.GetRow(rowHandle), fieldName.Substring(0, dot)) is T reference)
                return reference;
            int id = GetIntCellValue(view, rowHandle, fieldName);
            if (id == int.MinValue || !XpoDataAccess.XpoDatabaseConnection.Instance.Connected)
                return null;
            return XpoDataAccess.XpoDatabaseConnection.Instance.ConnectToDatabase(false).GetObjectByKey<T>(id);
        }

        /// <summary>The row handle of the row whose key field has that value; -1 if none.</summary>
        public static int GetRowIndexFromKey(ColumnView view, string keyField, object key)
        {
            for (int handle = 0; handle < view.DataRowCount; handle++)
                if (Equals(view.GetRowCellValue(handle, keyField), key))
                    return handle;
            return -1;
        }

        public static object GetGridRowAsObject(ColumnView view, int rowHandle) { return view.GetRow(rowHandle); }

        /// <summary>
        /// Fills a grid in the background: gather reads its data source on a worker thread, which the grid
        /// then shows; after follows on the UI thread, or afterFailure when gather threw.
        /// </summary>
        public static void PopulateGrid(GridControl grid, DelegateGatherCollection gather, DelegateObject after, DelegateObject afterFailure, object state)
        {
            System.Threading.ThreadPool.QueueUserWorkItem(delegate
            {
                object source = null;
                bool gathered = false;
                try { source = gather(state); gathered = true; }
                catch (Exception) { }
                try
                {
                    grid.BeginInvoke((MethodInvoker)delegate
                    {
                        if (gathered) grid.DataSource = source;
                        (gathered ? after : afterFailure)(state);
                    });
                }
                catch (InvalidOperationException) { }
            });
        }

        /// <summary>Copies the row into target; false when the handle has no row.</summary>
        public static bool GetGridRowAsObject(ColumnView view, int rowHandle, IAbsorbGridRow target)
        {
            object row = view.IsValidRowHandle(rowHandle) ? view.GetRow(rowHandle) : null;
            return row != null && target.AbsorbRow(row);
        }

        public static void SetSupertipText(SuperToolTip tip, string title, string text)
        {
            if (tip == null)
                return;
            while (tip.Items.Count < 2)
                tip.Items.Add(tip.Items.Count == 0 ? (BaseToolTipItem)new ToolTipTitleItem() : new ToolTipItem());
            if (tip.Items[0] is ToolTipTitleItem titleItem)
                titleItem.Text = title;
            if (tip.Items[1] is ToolTipItem item)
                item.Text = text;
        }

        public static bool IsGridEmpty(GridControl grid)
        {
            return !(grid.MainView is ColumnView view) || view.DataRowCount == 0;
        }

        public static void RefreshGrid(GridControl grid)
        {
            OnGridThread(grid, grid.RefreshDataSource);
        }

        /// <summary>Empties the grid, which then shows its empty message.</summary>
        public static void ClearGridSync(GridControl grid)
        {
            OnGridThread(grid, () =>
            {
                if (grid.MainView is SGridView view)
                    view.ShowRetrievingMessage = false;
                grid.DataSource = null;
            });
        }

        /// <summary>Empties the grid and shows (or hides) its retrieving message.</summary>
        public static void SetGridRetrievingSync(GridControl grid, bool retrieving)
        {
            OnGridThread(grid, () => SetGridRetrievingInvoked(grid, retrieving));
        }

        public static void SetGridRetrievingInvoked(GridControl grid, bool retrieving)
        {
            if (grid.MainView is SGridView view)
                view.ShowRetrievingMessage = retrieving;
            if (retrieving)
                grid.DataSource = null;
        }

        private static void OnGridThread(Control control, Action action)
        {
            if (control.InvokeRequired)
                control.Invoke(action);
            else
                action();
        }
    }
}
