using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using DevExpress.Xpo;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Seagull.XpoDataAccess;

namespace Seagull.DataViewer
{
    /// <summary>The icon of a look-up row, from its resource name and its stored (English) text.</summary>
    public delegate int DelegateImageIndex(string resourceName, string fallbackValue);

    /// <summary>
    /// Fills image combo items from a look-up table before the grids need them: one item a row, its
    /// description the row's localized text, its value the row's key, its icon from the type's
    /// delegate. The grids of the registered views show those icons and texts.
    /// </summary>
    public class ImageComboPreQuery
    {
        private readonly Dictionary<Type, IList> m_items = new Dictionary<Type, IList>();
        private readonly Dictionary<Type, DelegateImageIndex> m_delegates = new Dictionary<Type, DelegateImageIndex>();
        private readonly List<GridView> m_views = new List<GridView>();

        public bool IsPopulated { get; private set; }

        public void RegisterType(Type type, IList items)
        {
            m_items[type] = items;
        }

        public void RegisterView(GridView view, GridColumn column)
        {
            m_views.Add(view);
        }

        public void RegisterDelegate(Type type, DelegateImageIndex imageIndex)
        {
            m_delegates[type] = imageIndex;
        }

        /// <summary>Reads the look-up rows now (none without a database connection).</summary>
        public void PopulateSync()
        {
            Session session = XpoDatabaseConnection.Instance.ConnectToDatabase(false);
            IsPopulated = session != null;
            foreach (KeyValuePair<Type, IList> registered in m_items)
            {
                registered.Value.Clear();
                if (session == null)
                    continue;
                DelegateImageIndex imageIndex;
                m_delegates.TryGetValue(registered.Key, out imageIndex);
                foreach (object row in new XPCollection(session, registered.Key, null))
                {
                    string resourceName = Text(row, "ResourceName");
                    string fallback = Text(row, "String") ?? Text(row, "Description");
                    string description = Text(row, "Localized") ?? fallback;
                    object key = session.GetClassInfo(registered.Key).KeyProperty.GetValue(row);
                    registered.Value.Add(new ImageComboBoxItem(description, key, imageIndex == null ? -1 : imageIndex(resourceName, fallback)));
                }
            }
            foreach (GridView view in m_views)
                view.Invalidate();
        }

        private static string Text(object row, string property)
        {
            PropertyInfo info = row.GetType().GetProperty(property);
            return info == null ? null : info.GetValue(row, null) as string;
        }

        /// <summary>The value (key) of the type's item with that description, as text; empty if none.</summary>
        public string FindAssociatedValue(Type type, string description)
        {
            IList items;
            if (m_items.TryGetValue(type, out items))
                foreach (ImageComboBoxItem item in items)
                    if (item.Description == description)
                        return Convert.ToString(item.Value);
            return string.Empty;
        }
    }
}
