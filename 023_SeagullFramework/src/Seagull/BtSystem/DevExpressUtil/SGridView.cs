using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils.Menu;
using Seagull.BtSystem.BtStringResources;

namespace Seagull.BtSystem.DevExpressUtil
{
    /// <summary>
    /// The suite's grid view: a message over an empty grid ("no data", or "retrieving" while a query
    /// runs), date columns shown as local dates, and copying of cells or rows.
    /// </summary>
    public class SGridView : GridView
    {
        private readonly List<GridColumn> m_dateColumns = new List<GridColumn>();
        private string m_emptyMessage;
        private string m_retrievingMessage;
        private bool m_showRetrievingMessage;

        public SGridView()
        {
            CustomColumnDisplayText += OnCustomColumnDisplayText;
        }

        public SGridView(DevExpress.XtraGrid.GridControl grid) : this() { GridControl = grid; }

        public bool SearchMode { get; set; }
        public string KeyFieldName { get; set; }
        public bool DisableScrollToFocusedRow { get; set; }

        /// <summary>Whether the user may group the rows (the group panel shows).</summary>
        public bool GroupEnabled
        {
            get { return OptionsCustomization.AllowGroup; }
            set { OptionsCustomization.AllowGroup = value; OptionsView.ShowGroupPanel = value; }
        }

        public string EmptyMessage
        {
            get { return m_emptyMessage; }
            set { m_emptyMessage = value; UpdateMessage(); }
        }

        public string RetrievingMessage
        {
            get { return m_retrievingMessage; }
            set { m_retrievingMessage = value; UpdateMessage(); }
        }

        public bool ShowRetrievingMessage
        {
            get { return m_showRetrievingMessage; }
            set { m_showRetrievingMessage = value; UpdateMessage(); }
        }

        private void UpdateMessage()
        {
            EmptyText = m_showRetrievingMessage ? m_retrievingMessage : m_emptyMessage;
            Invalidate();
        }

        /// <summary>Shows the column's values (DateTime, or ticks) as local dates and times.</summary>
        public void RegisterDateColumn(GridColumn column)
        {
            if (!m_dateColumns.Contains(column))
                m_dateColumns.Add(column);
        }

        private void OnCustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (!m_dateColumns.Contains(e.Column) || e.Value == null)
                return;
            if (e.Value is long ticks)
                e.DisplayText = new DateTime(ticks).ToString("g");
            else if (e.Value is DateTime date)
                e.DisplayText = date.ToString("g");
        }

        /// <summary>Adds Copy (the focused cells) and Copy row (the selected rows) to a row's menu.</summary>
        public static void AddCopyToGridViewMenu(object sender, PopupMenuShowingEventArgs e)
        {
            GridView view = sender as GridView;
            if (view == null || e.Menu == null || e.MenuType != GridMenuType.Row)
                return;
            e.Menu.Items.Add(new DXMenuItem(BtStrings.IDS_COPY_CELL, (s, a) => Copy(true, view)));
            e.Menu.Items.Add(new DXMenuItem(BtStrings.IDS_COPY_ROW, (s, a) => Copy(false, view)));
        }

        /// <summary>Adds Copy and Copy row to a menu a view shows (after the caller's own items).</summary>
        public static void AddCustomGridViewMenu(object sender, DXPopupMenu menu)
        {
            GridView view = sender as GridView;
            if (view == null || menu == null)
                return;
            menu.Items.Add(new DXMenuItem(BtStrings.IDS_COPY_CELL, (s, a) => Copy(true, view)));
            menu.Items.Add(new DXMenuItem(BtStrings.IDS_COPY_ROW, (s, a) => Copy(false, view)));
        }

        /// <summary>Groups expanded (also those made later), so that the grouped rows show.</summary>
        public static void ApplyPreferencesToGridView(BaseView view)
        {
            GridView grid = view as GridView;
            if (grid == null)
                return;
            grid.OptionsBehavior.AutoExpandAllGroups = true;
            grid.ExpandAllGroups();
        }

        /// <summary>
        /// Puts the selected rows on the clipboard, one a line, cells separated by tabs: the focused
        /// column's cells when copying cells (as the details panes' Copy button does), else all visible
        /// cells of each row with a header line.
        /// </summary>
        public static void Copy(bool copyCells, GridView view)
        {
            int[] rows = view.GetSelectedRows().Where(view.IsDataRow).ToArray();
            if (rows.Length == 0)
                return;
            List<GridColumn> columns = view.Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
            if (copyCells)
                columns = new List<GridColumn> { view.FocusedColumn ?? columns.FirstOrDefault() };
            StringBuilder text = new StringBuilder();
            if (!copyCells)
                text.AppendLine(string.Join("\t", columns.Select(c => c.Caption)));
            foreach (int row in rows)
                text.AppendLine(string.Join("\t", columns.Select(c => view.GetRowCellDisplayText(row, c))));
            Clipboard.SetText(text.ToString().TrimEnd('\r', '\n'));
        }
    }
}
