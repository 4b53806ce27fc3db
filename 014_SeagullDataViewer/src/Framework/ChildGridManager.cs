using System;
using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Grid;

namespace Seagull.DataViewer
{
    /// <summary>
    /// The detail levels of a master grid: per level, the child view, its persistent class and the
    /// key that joins its rows to the master row.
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

        /// <summary>The criteria of a level's rows for a master row: "[childKey] = value".</summary>
        public string GetChildCriteria(int level, int mainRowHandle)
        {
            object key = m_mainView.GetRowCellValue(mainRowHandle, m_mainKeys[level]);
            return key == null ? null : "[" + m_childKeys[level] + "] = " + key;
        }
    }
}
