using System;
using System.Collections;
using System.ComponentModel;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;

namespace Seagull.XpoDataAccess
{
    /// <summary>
    /// Collections and grid sources of persistent classes, each over a session of its own on
    /// XpoDatabaseConnection.Instance. Without a connection they hold no rows.
    /// </summary>
    public static class XpoCollectionUtility
    {
        public static XPCollection CreateCollection(Type objectType, CriteriaOperator criteria, bool testConnection)
        {
            return new XPCollection(XpoDatabaseConnection.Instance.ConnectToDatabase(testConnection), objectType, criteria);
        }

        public static XPInstantFeedbackSource CreateInstantFeedbackCollection(Type objectType, CriteriaOperator criteria)
        {
            return new XPInstantFeedbackSource(XpoDatabaseConnection.Instance.ConnectToDatabase(false), objectType, criteria);
        }

        public static XPServerCollectionSource CreateServerCollection(Type objectType, CriteriaOperator criteria)
        {
            return new XPServerCollectionSource(XpoDatabaseConnection.Instance.ConnectToDatabase(false), objectType, criteria);
        }

        /// <summary>The rows of a data source (a list, or a source that hands one out); null for none.</summary>
        public static IList GetIList(object dataSource)
        {
            IListSource source = dataSource as IListSource;
            return source != null ? source.GetList() : dataSource as IList;
        }

        public static IListServer GetIListServer(object dataSource)
        {
            return GetIList(dataSource) as IListServer;
        }

        /// <summary>Filters a server-mode source further by criteria text (empty text drops that filter).</summary>
        public static void ApplyFilterCriteriaToDataSource(object dataSource, string criteria)
        {
            XPServerModeSourceBase source = dataSource as XPServerModeSourceBase;
            if (source != null)
            {
                source.FilterCriteria = CriteriaOperator.Parse(criteria);
            }
        }

        /// <summary>Reads a source's rows again; null is ignored.</summary>
        public static void ReloadCollection(object source)
        {
            XPServerModeSourceBase serverSource = source as XPServerModeSourceBase;
            if (serverSource != null)
            {
                serverSource.Reload();
            }
            XPCollection collection = source as XPCollection;
            if (collection != null)
            {
                collection.Reload();
            }
        }
    }
}
