// Stand-in for SQL Server (see README.md): a connection that takes a SqlClient connection string and
// opens the local MariaDB instead. Server "." / "(local)" / "localhost" / this machine's name, with any
// instance, is the local MariaDB; the catalog is its database. Integrated security logs in with the
// account named by MARIADB_USER / MARIADB_PASSWORD, a SQL login with its own user and password. Host
// and port come from MARIADB_HOST / MARIADB_PORT (defaults: localhost, 3306), as ./run.sh sets them.
using System;
using System.Data;
using System.Data.Common;
using MySqlConnector;

namespace SqlServerStandIn
{
    public sealed class SqlServerConnection : DbConnection
    {
        private readonly MySqlConnection m_inner = new MySqlConnection();
        private string m_connectionString = string.Empty;
        private string m_dataSource = string.Empty;

        internal MySqlConnection Inner { get { return m_inner; } }

        /// <summary>
        /// SqlConnection drops the password from ConnectionString once opened, unless Persist
        /// Security Info is true; this stub always returns the text exactly as it was set, password
        /// included.
        /// </summary>
        public override string ConnectionString
        {
            get { return m_connectionString; }
            set
            {
                m_connectionString = value ?? string.Empty;
                m_inner.ConnectionString = Map(m_connectionString, out m_dataSource);
            }
        }

        public override string Database { get { return m_inner.Database; } }
        public override string DataSource { get { return m_dataSource; } }
        public override string ServerVersion { get { return m_inner.ServerVersion; } }
        public override ConnectionState State { get { return m_inner.State; } }
        public override int ConnectionTimeout { get { return m_inner.ConnectionTimeout; } }
        protected override DbProviderFactory DbProviderFactory { get { return SqlServerFactory.Instance; } }

        public override void Open()
        {
            // SqlConnection would try to reach any named server over the network and raise
            // SqlException if it cannot. This stub refuses every server that IsLocal rejects
            // before any network call, and throws InvalidOperationException instead.
            if (!IsLocal(m_dataSource))
            {
                throw new InvalidOperationException("SQL Server stand-in: only this machine's server can be reached, not '" + m_dataSource + "'.");
            }
            m_inner.Open();
        }

        public override void Close()
        {
            m_inner.Close();
        }

        public override void ChangeDatabase(string databaseName)
        {
            m_inner.ChangeDatabase(databaseName);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return m_inner.BeginTransaction(isolationLevel);
        }

        protected override DbCommand CreateDbCommand()
        {
            return new SqlServerCommand(m_inner.CreateCommand(), this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_inner.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>The MariaDB connection string for a SqlClient one.</summary>
        internal static string Map(string sqlClient, out string dataSource)
        {
            DbConnectionStringBuilder given = new DbConnectionStringBuilder();
            given.ConnectionString = sqlClient;
            dataSource = Value(given, "data source", "server", "address", "addr", "network address") ?? string.Empty;

            MySqlConnectionStringBuilder maria = new MySqlConnectionStringBuilder();
            maria.Server = Setting("MARIADB_HOST", "localhost");
            maria.Port = uint.Parse(Setting("MARIADB_PORT", "3306"));
            maria.Database = Value(given, "initial catalog", "database") ?? string.Empty;
            string integrated = Value(given, "integrated security", "trusted_connection");
            string user = Value(given, "user id", "uid", "user");
            if (user == null || integrated != null && (integrated.Equals("sspi", StringComparison.OrdinalIgnoreCase) || integrated.Equals("true", StringComparison.OrdinalIgnoreCase) || integrated.Equals("yes", StringComparison.OrdinalIgnoreCase)))
            {
                maria.UserID = Setting("MARIADB_USER", "btsystem");
                maria.Password = Setting("MARIADB_PASSWORD", "btsystem");
            }
            else
            {
                maria.UserID = user;
                maria.Password = Value(given, "password", "pwd") ?? string.Empty;
            }
            string timeout = Value(given, "connect timeout", "connection timeout", "timeout");
            if (timeout != null)
            {
                maria.ConnectionTimeout = uint.Parse(timeout);
            }
            maria.AllowUserVariables = true;
            maria.SslMode = MySqlSslMode.None;
            return maria.ConnectionString;
        }

        /// <summary>True for the names SQL Server gives this machine: ".", "(local)", "localhost", its name.</summary>
        internal static bool IsLocal(string dataSource)
        {
            string host = dataSource.Trim();
            if (host.StartsWith("tcp:", StringComparison.OrdinalIgnoreCase) || host.StartsWith("np:", StringComparison.OrdinalIgnoreCase) || host.StartsWith("lpc:", StringComparison.OrdinalIgnoreCase))
            {
                host = host.Substring(host.IndexOf(':') + 1);
            }
            host = host.Split('\\', ',')[0].Trim();
            return host.Length == 0 || host == "." || host == "127.0.0.1"
                || host.Equals("(local)", StringComparison.OrdinalIgnoreCase)
                || host.Equals("localhost", StringComparison.OrdinalIgnoreCase)
                || host.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase);
        }

        private static string Value(DbConnectionStringBuilder builder, params string[] keys)
        {
            foreach (string key in keys)
            {
                object value;
                if (builder.TryGetValue(key, out value) && value != null)
                {
                    return value.ToString();
                }
            }
            return null;
        }

        private static string Setting(string name, string fallback)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }
    }
}
