/*
 * Reads and builds SQL Server connection strings with SqlConnectionStringBuilder. The base
 * constructor calls SetDefaultConnection, which seeds m_connectionString with a
 * Windows-authenticated string for a named instance on the local machine. DatabaseName and
 * InstanceName parse that string on each read and return an empty string if it cannot be parsed,
 * while ConnectionStringForDatabase lets a parse error propagate.
 */
using System;
using System.Data.SqlClient;

namespace Seagull.BtSystem.DataAccess.SqlClient
{
    /// <summary>
    /// Provides operations and properties
    /// for a SQL Server database.
    /// </summary>
    public class DbProviderPropertiesSQL : DbProviderProperties
    {
        public override string DatabaseName
        {
            get
            {
                try
                {
                    // A malformed string makes the builder throw; the empty catch then turns that
                    // into an empty result.
                    SqlConnectionStringBuilder sqlConnectionStringBuilder = new SqlConnectionStringBuilder(m_connectionString);
                    return sqlConnectionStringBuilder.InitialCatalog;
                }
                catch
                {
                }
                return string.Empty;
            }
        }

        public override string InstanceName
        {
            get
            {
                try
                {
                    SqlConnectionStringBuilder sqlConnectionStringBuilder = new SqlConnectionStringBuilder(m_connectionString);

                    // Data Source HOST\INST gives INST, and a Data Source with no backslash, such
                    // as HOST, is returned whole.
                    if (sqlConnectionStringBuilder.DataSource.Contains("\\"))
                    {
                        string[] parts = sqlConnectionStringBuilder.DataSource.Split('\\');
                        if (parts.Length > 1)
                        {
                            return parts[1];
                        }
                        return parts[0];
                    }
                    return sqlConnectionStringBuilder.DataSource;
                }
                catch // An exception here is quite acceptable.
                {
                }
                return string.Empty;
            }
        }

        public override string ConnectionStringForDatabase(string sDatabaseName)
        {
            // Keeps server and credentials from the current string and replaces only Initial
            // Catalog; asking for Archive yields the same string with Initial Catalog=Archive.
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(m_connectionString);
            builder.InitialCatalog = sDatabaseName;
            return builder.ConnectionString;
        }

        /// <summary>
        /// Applies a default value to the connection string if there is currently no reasonable connection string value.
        /// </summary>
        protected override void SetDefaultConnection()
        {
            m_useDefaultDatabase = true;

            // There are many connection string options. Initialize some reasonable values...
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();

            // ConnectTimeout is in seconds.
            builder.ConnectTimeout = 60;

            string dbInstance = "BarTender";

            // In DEBUG builds this replaces the instance name; in other builds the Conditional
            // attribute removes the call and the default stays.
            SetDebugInstance(ref dbInstance);

            builder.DataSource = Environment.MachineName + "\\" + dbInstance;
            builder.InitialCatalog = "BarTender";
            // Integrated security uses the process's Windows identity, so no user name or password
            // is stored in the string.
            builder.IntegratedSecurity = true;

            m_connectionString = builder.ConnectionString;
        }

        [System.Diagnostics.Conditional("DEBUG")]
        private void SetDebugInstance(ref string instance)
        {
            instance = "sqlexpress";
        }
    }
}
