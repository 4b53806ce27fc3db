/*
 * Pairs each registered look-up editor with the persistent class whose rows it lists, and sets or
 * clears their data sources as a group. A registration fills its editor at once when a database
 * connection is open. SetDatasources, ReloadCollections and FlushCaches later give every look-up
 * editor a newly created collection, and ClearDatasources empties them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.Xpo;
using DevExpress.XtraEditors.Repository;
using Seagull.XpoDataAccess;

namespace Seagull.DataViewer
{
    /// <summary>The look-up editors of a screen, each showing the rows of its persistent class.</summary>
    public class LookupDatasourceManager
    {
        private readonly Control m_owner;
        /// <summary>
        /// Keyed by editor, so registering the same editor again replaces its class.
        /// </summary>
        private readonly Dictionary<RepositoryItem, Type> m_lookups = new Dictionary<RepositoryItem, Type>();

        public LookupDatasourceManager(Control owner)
        {
            m_owner = owner;
        }

        public void RegisterLookup(RepositoryItem item, Type type)
        {
            m_lookups[item] = type;
            if (XpoDatabaseConnection.Instance.Connected)
                SetDatasource(item, type);
        }

        /// <summary>Reads each look-up's rows anew.</summary>
        public void ReloadCollections()
        {
            SetDatasources();
        }

        public void SetDatasources()
        {
            foreach (KeyValuePair<RepositoryItem, Type> lookup in m_lookups)
                SetDatasource(lookup.Key, lookup.Value);
        }

        private static void SetDatasource(RepositoryItem item, Type type)
        {
            // Items that are not look-up edits stay registered but are skipped here and when
            // clearing.
            RepositoryItemLookUpEditBase edit = item as RepositoryItemLookUpEditBase;
            if (edit != null)
                edit.DataSource = XpoCollectionUtility.CreateCollection(type, null, false);
        }

        public void ClearDatasources()
        {
            foreach (RepositoryItem item in m_lookups.Keys)
            {
                RepositoryItemLookUpEditBase edit = item as RepositoryItemLookUpEditBase;
                if (edit != null)
                    edit.DataSource = null;
            }
        }

        /// <summary>Forgets the rows read, so the next use reads them anew.</summary>
        public void FlushCaches()
        {
            // Clearing first means no editor keeps its old rows, even when there is no connection
            // to read new ones.
            ClearDatasources();
            if (XpoDatabaseConnection.Instance.Connected)
                SetDatasources();
        }
    }
}
