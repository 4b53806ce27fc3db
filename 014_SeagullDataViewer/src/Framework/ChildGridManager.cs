using System;
using DevExpress.Data.Filtering;
using DevExpress.XtraGrid.Views.Grid;
using Seagull.XpoDataAccess;

namespace Seagull.DataViewer
{
    /// <summary>
    /// The detail levels of a master grid: per level, the child view, its persistent class and the
    /// key that joins its rows to the master row. An expanded master row lists its child rows, read
    /// from the connected database.
    /// </summary>
    public class ChildGridManager
    {
        private readonly GridView m_mainView;
        private readonly GridView[] m_views;
        private readonly Type[] m_types;
        private readonly string[] m_childKeys;
        private readonly string[] m_mainKeys;

        public ChildGridManager(GridView mainView, int levels)
        {
            m_mainView = mainView;
            m_views = new GridView[levels];
            m_types = new Type[levels];
            m_childKeys = new string[levels];
            m_mainKeys = new string[levels];
            mainView.MasterRowGetChildList += OnMasterRowGetChildList;
        }

        public void AddChildView(int level, GridView view, Type type)
        {
            m_views[level] = view;
            m_types[level] = type;
        }

        public void SetForeignKeyFromMainView(int level, string childKey, string mainKey)
        {
            m_childKeys[level] = childKey;
            m_mainKeys[level] = mainKey;
        }

        private void OnMasterRowGetChildList(object sender, MasterRowGetChildListEventArgs e)
        {
            int level = e.RelationIndex;
            object key = m_mainView.GetRowCellValue(e.RowHandle, m_mainKeys[level]);
            e.ChildList = XpoCollectionUtility.CreateCollection(m_types[level], CriteriaOperator.Parse("[" + m_childKeys[level] + "] = ?", key), false);
        }
    }
}
