using System;
using System.Configuration;
using System.Data.Common;
using System.Reflection;

namespace Seagull.BtSystem.DataAccess
{
    /// <summary>
    /// The one place that hands out the provider factory, connections and entities.
    /// <para>
    /// appSettings "DbProvider" names the provider the SQL is written for (default
    /// System.Data.SqlClient); "DbProviderFactory" names the factory that serves it: an
    /// assembly-qualified type with a static Instance field, or an invariant name for
    /// DbProviderFactories. By default that is the SQL Server stand-in of this machine.
    /// </para>
    /// </summary>
    public static class EntityFactory
    {
        private const string cnsSqlClient = "System.Data.SqlClient";
        private const string cnsDefaultFactory = "SqlServerStandIn.SqlServerFactory, SqlServerStandIn";
        private static DbProviderFactory m_factory;

        public static DbProviderFactory DbFactory
        {
            get
            {
                if (m_factory == null)
                {
                    string name = Setting("DbProviderFactory", cnsDefaultFactory);
                    Type type = Type.GetType(name, false);
                    m_factory = (type != null)
                        ? (DbProviderFactory)type.GetField("Instance", BindingFlags.Public | BindingFlags.Static).GetValue(null)
                        : DbProviderFactories.GetFactory(name);
                }
                return m_factory;
            }
        }

        public static bool IsSQLServerProvider
        {
            get { return Setting("DbProvider", cnsSqlClient) == cnsSqlClient; }
        }

        /// <summary>
        /// The connection string of the system database (DbProviderProperties).
        /// </summary>
        public static string ConnectionString
        {
            get { return DbProviderProperties.Instance.ConnectionString; }
            set { DbProviderProperties.Instance.ConnectionString = value; }
        }

        public static EntityConnection CreateConnection(bool bTestDbVersion)
        {
            return CreateConnection(ConnectionString, bTestDbVersion);
        }

        /// <summary>
        /// A reusable connection (it stays open across statements, so a transaction can span
        /// several entities); with bTestDbVersion the schema version is tested when it opens.
        /// </summary>
        public static EntityConnection CreateConnection(string connectionString, bool bTestDbVersion)
        {
            DbConnection connection = DbFactory.CreateConnection();
            connection.ConnectionString = connectionString;
            EntityConnection entityConnection = new EntityConnection(connection, true);
            entityConnection.TestSchemaVersion = bTestDbVersion;
            return entityConnection;
        }

        public static T CreateEntity<T>(EntityConnection connection) where T : BaseDataEntity, new()
        {
            T entity = new T();
            entity.Connection = connection;
            entity.SqlAssistant = SqlAssistantSql.Instance;
            return entity;
        }

        private static string Setting(string key, string fallback)
        {
            string value = ConfigurationManager.AppSettings[key];
            return string.IsNullOrEmpty(value) ? fallback : value;
        }
    }
}
