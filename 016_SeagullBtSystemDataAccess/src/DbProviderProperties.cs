using System;

namespace Seagull.BtSystem.DataAccess
{
    /// <summary>
    /// Provides operations and properties
    /// for a SQL Server database.
    /// <para>
    /// This class implements a singleton pattern.
    /// </para>
    /// </summary>
    public abstract class DbProviderProperties : RwLock
    {
        #region Instance
        private static DbProviderProperties m_Instance = null;

        /// <summary>
        /// Gets the singleton instance of this class.
        /// </summary>
        public static DbProviderProperties Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    // Created by type name on first use. Type.GetType with no assembly name
                    // searches only the executing assembly and mscorlib, and a null type makes
                    // Activator.CreateInstance throw.
                    m_Instance = (DbProviderProperties)Activator.CreateInstance(Type.GetType("Seagull.BtSystem.DataAccess.SqlClient.DbProviderPropertiesSQL"));
                }
                return m_Instance;
            }
        }
        #endregion

        protected DbProviderProperties()
        {
            // Virtual call from the base constructor: the override runs before the derived
            // constructor body, so a default string exists as soon as the instance does.
            SetDefaultConnection();
        }

        protected string m_connectionString = string.Empty;

        /// <summary>
        /// Gets or sets the connection string.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                // Reads and writes of this property go through the RwLock helpers.
                return GetValueWithLock(m_connectionString);
            }

            set
            {
                SetValueWithLock(ref m_connectionString, value);
            }
        }

        protected bool m_useDefaultDatabase = true;

        /// <summary>
        /// Gets the name of the default database in the current connection.
        /// </summary>
        public abstract string DatabaseName
        {
            get;
        }

        /// <summary>
        /// Gets the name of the default database server instance in the current connection.
        /// </summary>
        public abstract string InstanceName
        {
            get;
        }

        /// <summary>
        /// Returns the connection string that describes the specified database on the current server
        /// and using the credentials from the current connection.
        /// </summary>
        /// <param name="sDatabaseName"></param>
        /// <returns></returns>
        public abstract string ConnectionStringForDatabase(string sDatabaseName);
        
        /// <summary>
        /// Applies a default value to the connection string if there is currently no reasonable connection string value.
        /// </summary>
        protected abstract void SetDefaultConnection();
    }
}
