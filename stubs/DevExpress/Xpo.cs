// Stand-in for DevExpress XPO (see README.md): sessions that load persistent classes' rows from their
// tables, over any ADO.NET provider (here the SQL Server stand-in), with the criteria turned into SQL
// that takes its values as parameters. Rows are read only; a session keeps the rows that others refer
// to (lookups) once loaded. XPCollection, XPServerCollectionSource and XPInstantFeedbackSource hand the
// rows to lists and grids; the sources load when their list is first asked for and again after Reload.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Linq;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.Xpo.Metadata;

namespace DevExpress.Xpo
{
    public interface IDataLayer : IXPDictionaryProvider
    {
        /// <summary>An open connection to the database; the caller closes it.</summary>
        DbConnection CreateConnection();
    }

    /// <summary>A database reached through a provider factory and a connection string.</summary>
    public class SimpleDataLayer : IDataLayer
    {
        private readonly DbProviderFactory m_factory;
        private readonly string m_connectionString;
        private readonly XPDictionary m_dictionary = new XPDictionary();

        public SimpleDataLayer(DbProviderFactory factory, string connectionString)
        {
            m_factory = factory;
            m_connectionString = connectionString;
        }

        public XPDictionary Dictionary { get { return m_dictionary; } }

        public DbConnection CreateConnection()
        {
            DbConnection connection = m_factory.CreateConnection();
            connection.ConnectionString = m_connectionString;
            connection.Open();
            return connection;
        }
    }

    /// <summary>The base of the persistent classes; they keep a public parameterless constructor.</summary>
    public abstract class XPBaseObject
    {
        private Session m_session;

        protected XPBaseObject()
        {
        }

        protected XPBaseObject(Session session)
        {
            m_session = session;
        }

        public Session Session { get { return m_session; } }

        internal void SetSession(Session session)
        {
            m_session = session;
        }
    }

    /// <summary>A persistent class whose key is one of its own properties.</summary>
    public abstract class XPLiteObject : XPBaseObject
    {
        protected XPLiteObject()
        {
        }

        protected XPLiteObject(Session session)
            : base(session)
        {
        }
    }

    /// <summary>Sort order of a query; the rows come in key order whatever it holds.</summary>
    public class SortingCollection : CollectionBase
    {
    }

    public class Session : IXPDictionaryProvider, IDisposable
    {
        private readonly IDataLayer m_dataLayer;
        private readonly Dictionary<XPClassInfo, Dictionary<object, object>> m_loaded = new Dictionary<XPClassInfo, Dictionary<object, object>>();

        public Session(IDataLayer dataLayer)
        {
            m_dataLayer = dataLayer;
        }

        public IDataLayer DataLayer { get { return m_dataLayer; } }
        public XPDictionary Dictionary { get { return m_dataLayer.Dictionary; } }

        public XPClassInfo GetClassInfo(Type classType)
        {
            return Dictionary.GetClassInfo(classType);
        }

        /// <summary>Forgets the rows read; the objects handed out stay as they are.</summary>
        public void Dispose()
        {
            lock (m_loaded)
            {
                m_loaded.Clear();
            }
        }

        /// <summary>The rows that fit criteria (all when null), read anew; at most top of them when top is above 0.</summary>
        public ICollection GetObjects(XPClassInfo classInfo, CriteriaOperator criteria, SortingCollection sorting, int topSelectedRecords,
                                      bool selectDeleted, bool force)
        {
            return Load(classInfo, criteria, topSelectedRecords);
        }

        public object GetObjectByKey(Type classType, object key)
        {
            XPClassInfo info = GetClassInfo(classType);
            lock (m_loaded)
            {
                object found;
                key = info.KeyProperty.FromStorage(key);
                if (Loaded(info).TryGetValue(key, out found))
                {
                    return found;
                }
            }
            return Load(info, new BinaryOperator(info.KeyProperty.Name, key), 1).FirstOrDefault();
        }

        public T GetObjectByKey<T>(object key)
        {
            return (T)GetObjectByKey(typeof(T), key);
        }

        /// <summary>An aggregate over the rows that fit criteria; Count() is the one there is.</summary>
        public object Evaluate(Type classType, CriteriaOperator expression, CriteriaOperator criteria)
        {
            FunctionOperator function = expression as FunctionOperator;
            if (function == null || function.OperatorType != FunctionOperatorType.Count)
            {
                throw new NotSupportedException("Evaluate takes Count(): " + expression);
            }
            XPClassInfo info = GetClassInfo(classType);
            using (DbConnection connection = m_dataLayer.CreateConnection())
            using (DbCommand command = connection.CreateCommand())
            {
                string where = new CriteriaToSql(command).Where(info, criteria);
                command.CommandText = "SELECT COUNT(*) FROM [" + info.TableName + "] N0 WHERE " + where;
                return Convert.ToInt32(command.ExecuteScalar());
            }
        }

        private Dictionary<object, object> Loaded(XPClassInfo info)
        {
            Dictionary<object, object> rows;
            if (!m_loaded.TryGetValue(info, out rows))
            {
                rows = new Dictionary<object, object>();
                m_loaded[info] = rows;
            }
            return rows;
        }

        internal List<object> Load(XPClassInfo info, CriteriaOperator criteria, int top)
        {
            IList<XPMemberInfo> members = info.PersistentProperties;
            List<object[]> rows = new List<object[]>();
            using (DbConnection connection = m_dataLayer.CreateConnection())
            using (DbCommand command = connection.CreateCommand())
            {
                string where = new CriteriaToSql(command).Where(info, criteria);
                command.CommandText = "SELECT " + string.Join(", ", members.Select(m => "N0.[" + m.MappingField + "]").ToArray())
                                      + " FROM [" + info.TableName + "] N0 WHERE " + where
                                      + " ORDER BY N0.[" + info.KeyProperty.MappingField + "]";
                using (DbDataReader reader = command.ExecuteReader())
                {
                    while ((top <= 0 || rows.Count < top) && reader.Read())
                    {
                        object[] values = new object[members.Count];
                        reader.GetValues(values);
                        rows.Add(values);
                    }
                }
            }

            // The rows referred to are read after the reader closes: per reference, those not yet loaded, at once.
            for (int i = 0; i < members.Count; i++)
            {
                XPClassInfo reference = members[i].ReferenceType;
                if (reference != null)
                {
                    object[] missing;
                    lock (m_loaded)
                    {
                        Dictionary<object, object> loaded = Loaded(reference);
                        missing = rows.Select(r => r[i]).Where(v => v != null && !(v is DBNull))
                                      .Select(v => reference.KeyProperty.FromStorage(v)).Distinct().Where(k => !loaded.ContainsKey(k)).ToArray();
                    }
                    if (missing.Length > 0)
                    {
                        Load(reference, new InOperator(new OperandProperty(reference.KeyProperty.Name), missing.Select(k => new OperandValue(k))), 0);
                    }
                }
            }

            List<object> result = new List<object>(rows.Count);
            lock (m_loaded)
            {
                int keyIndex = members.IndexOf(info.KeyProperty);
                foreach (object[] values in rows)
                {
                    // One object per row and session, as XPO's identity map keeps it: a row read again
                    // updates the object already loaded (its non-persistent state stays).
                    object obj;
                    if (keyIndex < 0 || !Loaded(info).TryGetValue(info.KeyProperty.FromStorage(values[keyIndex]), out obj))
                        obj = info.CreateObject(this);
                    for (int i = 0; i < members.Count; i++)
                    {
                        XPClassInfo reference = members[i].ReferenceType;
                        object value = null;
                        if (reference == null)
                        {
                            value = members[i].FromStorage(values[i]);
                        }
                        else if (values[i] != null && !(values[i] is DBNull))
                        {
                            Loaded(reference).TryGetValue(reference.KeyProperty.FromStorage(values[i]), out value);
                        }
                        members[i].SetValue(obj, value);
                    }
                    Loaded(info)[info.KeyProperty.GetValue(obj)] = obj;
                    result.Add(obj);
                }
            }
            return result;
        }
    }

    /// <summary>A list of loaded rows that tells binding the properties of its object type.</summary>
    public class XPRowList : CollectionBase, ITypedList
    {
        static XPRowList()
        {
            CriteriaOperator.ConnectGridFilter();
        }

        protected XPRowList(Type objectType)
        {
            ObjectType = objectType;
        }

        public Type ObjectType { get; private set; }

        public object this[int index]
        {
            get { return InnerList[index]; }
        }

        protected void Fill(Session session, CriteriaOperator criteria)
        {
            InnerList.Clear();
            if (session != null)
            {
                InnerList.AddRange(session.Load(session.GetClassInfo(ObjectType), criteria, 0));
            }
        }

        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            return TypeDescriptor.GetProperties(ObjectType);
        }

        public string GetListName(PropertyDescriptor[] listAccessors)
        {
            return ObjectType.Name;
        }
    }

    /// <summary>The rows of a class that fit the criteria; a null session gives none.</summary>
    public class XPCollection : XPRowList
    {
        public XPCollection(Session session, Type objectType, CriteriaOperator criteria)
            : base(objectType)
        {
            Session = session;
            Criteria = criteria;
            Fill(session, criteria);
        }

        public Session Session { get; private set; }
        public CriteriaOperator Criteria { get; private set; }

        public void Reload()
        {
            Fill(Session, Criteria);
        }
    }

    /// <summary>The list a server or instant-feedback source hands out: its rows, found by key or by value.</summary>
    public class XPServerModeList : XPRowList, IListServer
    {
        private readonly XPClassInfo m_classInfo;

        internal XPServerModeList(Session session, Type objectType, CriteriaOperator criteria)
            : base(objectType)
        {
            m_classInfo = session != null ? session.GetClassInfo(objectType) : null;
            Fill(session, criteria);
        }

        public object GetRowKey(int index)
        {
            return index >= 0 && index < Count ? m_classInfo.KeyProperty.GetValue(InnerList[index]) : null;
        }

        public int GetRowIndexByKey(object key)
        {
            for (int i = 0; i < Count; i++)
            {
                if (Equals(GetRowKey(i), key) || (key != null && Equals(GetRowKey(i), m_classInfo.KeyProperty.FromStorage(key))))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>The first row from startIndex on (or back, with searchUp) whose expression gives value; -1 if none.</summary>
        public int LocateByValue(CriteriaOperator expression, object value, int startIndex, bool searchUp)
        {
            ExpressionEvaluator evaluator = new ExpressionEvaluator(expression);
            for (int i = Math.Max(0, startIndex); i >= 0 && i < Count; i += searchUp ? -1 : 1)
            {
                if (ExpressionEvaluator.AreEqual(evaluator.Evaluate(InnerList[i]), value))
                {
                    return i;
                }
            }
            return -1;
        }
    }

    /// <summary>
    /// The base of the server-mode sources: the rows of ObjectType that fit FixedFilterCriteria and
    /// FilterCriteria, loaded when the list is first asked for and anew after Reload; no rows while
    /// the filters cannot be read.
    /// </summary>
    public abstract class XPServerModeSourceBase : Component, IListSource
    {
        private CriteriaOperator m_fixedFilter;
        private CriteriaOperator m_filter;
        private XPServerModeList m_list;

        protected XPServerModeSourceBase(Session session, Type objectType, CriteriaOperator fixedFilterCriteria)
        {
            Session = session;
            ObjectType = objectType;
            m_fixedFilter = fixedFilterCriteria;
        }

        public Session Session { get; private set; }
        public Type ObjectType { get; private set; }

        /// <summary>The filter the source was made with.</summary>
        public CriteriaOperator FixedFilterCriteria
        {
            get { return m_fixedFilter; }
            set { m_fixedFilter = value; Reload(); }
        }

        /// <summary>A further filter, such as a grid's own; the grids bound to the source show the rows that fit it.</summary>
        public CriteriaOperator FilterCriteria
        {
            get { return m_filter; }
            set { m_filter = value; Reload(); FilterChanged?.Invoke(this, EventArgs.Empty); }
        }

        internal event EventHandler FilterChanged;

        public bool ContainsListCollection { get { return false; } }

        public IList GetList()
        {
            lock (this)
            {
                if (m_list == null)
                {
                    try
                    {
                        m_list = new XPServerModeList(Session, ObjectType, GroupOperator.And(m_fixedFilter, m_filter));
                    }
                    catch (Exception e) when (e is InvalidOperationException || e is NotSupportedException)
                    {
                        // A filter that names no field of the class (or takes a form the SQL cannot say) fits no row.
                        m_list = new XPServerModeList(null, ObjectType, null);
                    }
                }
                return m_list;
            }
        }

        /// <summary>Drops the loaded rows; the next GetList reads them again.</summary>
        public void Reload()
        {
            lock (this)
            {
                m_list = null;
            }
        }
    }

    public class XPServerCollectionSource : XPServerModeSourceBase
    {
        public XPServerCollectionSource(Session session, Type objectType, CriteriaOperator fixedFilterCriteria)
            : base(session, objectType, fixedFilterCriteria)
        {
        }
    }

    public class XPInstantFeedbackSource : XPServerModeSourceBase
    {
        public XPInstantFeedbackSource(Session session, Type objectType, CriteriaOperator fixedFilterCriteria)
            : base(session, objectType, fixedFilterCriteria)
        {
        }

        public void Refresh()
        {
            Reload();
        }
    }
}

namespace DevExpress.Data
{
    /// <summary>A list of a server-mode source: rows found by key or by the value of an expression.</summary>
    public interface IListServer : IList
    {
        int GetRowIndexByKey(object key);
        object GetRowKey(int index);
        int LocateByValue(CriteriaOperator expression, object value, int startIndex, bool searchUp);
    }
}
