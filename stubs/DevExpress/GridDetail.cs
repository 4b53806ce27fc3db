// Stand-in for the master-detail side of the DevExpress WinForms grid view: when the grid control's
// level tree names a detail view and the view is asked for child lists (MasterRowGetChildList), each
// data row has an expand box in its row header; an expanded row shows the detail view below it,
// listing the child rows its handler gives. One master row is expanded at a time.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
    public delegate void MasterRowGetChildListEventHandler(object sender, MasterRowGetChildListEventArgs e);

    public class MasterRowGetChildListEventArgs : EventArgs
    {
        public MasterRowGetChildListEventArgs(int rowHandle, int relationIndex)
        {
            RowHandle = rowHandle;
            RelationIndex = relationIndex;
        }

        public int RowHandle { get; }
        public int RelationIndex { get; }
        public IList ChildList { get; set; }
    }

    public partial class GridView
    {
        private const int DetailHeight = 150;
        private object m_masterRow;
        private GridView m_shownDetail;

        public event MasterRowGetChildListEventHandler MasterRowGetChildList;

        /// <summary>The view of the first detail level, when this is the grid's main view and child lists are given.</summary>
        private GridView DetailTemplate
        {
            get
            {
                GridControl grid = GridControl;
                return MasterRowGetChildList != null && grid != null && grid.MainView == this && grid.LevelTree.Nodes.Count > 0
                    ? grid.LevelTree.Nodes[0].LevelTemplate as GridView : null;
            }
        }

        public bool GetMasterRowExpanded(int rowHandle)
        {
            return m_masterRow != null && GetRow(rowHandle) == m_masterRow;
        }

        /// <summary>Expands a data row, showing its child rows in the detail view, or collapses it.</summary>
        public void SetMasterRowExpanded(int rowHandle, bool expanded)
        {
            GridView detail = DetailTemplate;
            if (detail == null || !IsDataRow(rowHandle))
                return;
            if (expanded)
            {
                MasterRowGetChildListEventArgs args = new MasterRowGetChildListEventArgs(rowHandle, 0);
                MasterRowGetChildList(this, args);
                m_masterRow = GetRow(rowHandle);
                detail.ShowDetailRows(args.ChildList);
            }
            else if (GetMasterRowExpanded(rowHandle))
            {
                m_masterRow = null;
            }
            PlaceDetail();
        }

        /// <summary>The detail view of an expanded master row; null for any other row.</summary>
        public BaseView GetDetailView(int rowHandle, int relationIndex)
        {
            return GetMasterRowExpanded(rowHandle) ? DetailTemplate : null;
        }

        private void InitializeDetail()
        {
            m_table.RowPostPaint += OnRowPostPaint;
            m_table.MouseClick += (s, e) =>
            {
                DataGridView.HitTestInfo hit = m_table.HitTest(e.X, e.Y);
                if (e.Button == MouseButtons.Left && hit.Type == DataGridViewHitTestType.RowHeader && hit.RowIndex < m_visible.Count)
                    SetMasterRowExpanded(m_visible[hit.RowIndex], !GetMasterRowExpanded(m_visible[hit.RowIndex]));
            };
            m_table.Scroll += (s, e) => PlaceDetail();
            m_table.SizeChanged += (s, e) => PlaceDetail();
        }

        /// <summary>Opens room below the expanded master row and lays the detail view's table into it.</summary>
        private void PlaceDetail()
        {
            GridView detail = DetailTemplate;
            int index = -1;
            for (int i = 0; i < m_table.Rows.Count; i++)
            {
                bool master = m_masterRow != null && i < m_visible.Count && GetRow(m_visible[i]) == m_masterRow;
                DataGridViewRow shown = m_table.Rows[i];
                if (master != (shown.DefaultCellStyle.Padding.Bottom == DetailHeight))
                {
                    // The row grows by the detail's height; its cells keep their text in the top part.
                    shown.DefaultCellStyle.Padding = new Padding(0, 0, 0, master ? DetailHeight : 0);
                    shown.Height = m_table.RowTemplate.Height + (master ? DetailHeight : 0);
                }
                if (master)
                    index = i;
            }
            if (detail == null || index < 0)
            {
                if (m_shownDetail != null)
                    m_shownDetail.Table.Visible = false;
                m_masterRow = null;
                return;
            }
            m_shownDetail = detail;
            DataGridView table = detail.Table;
            if (table.Parent != m_table)
                m_table.Controls.Add(table);
            Rectangle row = m_table.GetRowDisplayRectangle(index, false);
            table.Visible = row.Height > 0;
            table.Bounds = new Rectangle(m_table.RowHeadersWidth + 12, row.Bottom - DetailHeight + 2,
                Math.Max(50, m_table.ClientSize.Width - m_table.RowHeadersWidth - 16), DetailHeight - 4);
        }

        private void OnRowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            if (DetailTemplate == null || e.RowIndex >= m_visible.Count || !IsDataRow(m_visible[e.RowIndex]))
                return;
            Rectangle box = new Rectangle(e.RowBounds.X + 6, e.RowBounds.Y + (m_table.RowTemplate.Height - 9) / 2, 8, 8);
            e.Graphics.FillRectangle(SystemBrushes.Window, box);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, box);
            e.Graphics.DrawLine(SystemPens.ControlText, box.X + 2, box.Y + 4, box.Right - 2, box.Y + 4);
            if (!GetMasterRowExpanded(m_visible[e.RowIndex]))
                e.Graphics.DrawLine(SystemPens.ControlText, box.X + 4, box.Y + 2, box.X + 4, box.Bottom - 2);
        }
    }
}
