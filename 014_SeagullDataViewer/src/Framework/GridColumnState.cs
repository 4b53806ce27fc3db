/*
 * Adds a per-row tooltip to one grid column. The constructor hooks the grid control's tooltip
 * controller. On each hover, the handler finds the row and column under the mouse and asks the
 * QueryRowTooltip subscribers for the text. Hovers over other columns, over non-data rows, or over
 * group rows grouped by another column get no tooltip.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace Seagull.DataViewer
{
    public delegate string DelegateGridColumnRowTooltip(GridColumnState state, int rowHandle);

    /// <summary>A column's extras: a tooltip per row over its cells, and whether custom filters leave it out.</summary>
    public class GridColumnState
    {
        private readonly GridColumn m_column;

        public GridColumnState(GridColumn column)
        {
            m_column = column;
            View = column.View as GridView;
            // A column with no grid view or no grid control gets no hook, so its tooltips never
            // show.
            if (View == null || View.GridControl == null)
                return;
            if (View.GridControl.ToolTipController == null)
                View.GridControl.ToolTipController = new ToolTipController();
            View.GridControl.ToolTipController.GetActiveObjectInfo += OnGetActiveObjectInfo;
        }

        public GridView View { get; }
        public GridColumn Column { get { return m_column; } }
        public bool ExcludeFromCustomFiltering { get; set; }

        /// <summary>Asked for the tooltip of a row's cell in this column; empty text shows none.</summary>
        public event DelegateGridColumnRowTooltip QueryRowTooltip;

        private void OnGetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (QueryRowTooltip == null || e.SelectedControl != View.GridControl)
                return;
            GridHitInfo hit = View.CalcHitInfo(e.ControlMousePosition);
            // A group row counts when the grouped column at its level is this one, e.g. level 0 of
            // a grid grouped first by this column.
            bool onGroup = View.IsGroupRow(hit.RowHandle) && View.GroupedColumns[View.GetRowLevel(hit.RowHandle)] == m_column;
            if (!onGroup && (hit.Column != m_column || !View.IsDataRow(hit.RowHandle)))
                return;
            string text = QueryRowTooltip(this, hit.RowHandle);
            if (!string.IsNullOrEmpty(text))
                e.Info = new ToolTipControlInfo(hit.RowHandle + "/" + m_column.Name, text);
        }
    }
}
