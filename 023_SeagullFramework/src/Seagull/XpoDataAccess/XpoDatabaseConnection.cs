using System;
using System.Data.Common;
using DevExpress.Xpo;

namespace Seagull.XpoDataAccess
{
    public delegate void DatabaseConnectionDelegate();

    /// <summary>
    /// The one XPO connection of a viewer to the system database. The host connects it with the provider
    /// factory and the connection string of the system database (those of the data service);
    /// OnConnectionChanged follows each connect and disconnect, OnBeforeDisconnect comes first on a
    /// disconnect, while the database can still be read.
    /// </summary>
    public sealed class XpoDatabaseConnection
    {
        private static readonly XpoDatabaseConnection m_instance = new XpoDatabaseConnection();
        private IDataLayer m_dataLayer;

        private XpoDatabaseConnection()
        {
        }

        public static XpoDatabaseConnection Instance
        {
            get { return m_instance; }
        }

        public event DatabaseConnectionDelegate OnConnectionChanged;
        public event DatabaseConnectionDelegate OnBeforeDisconnect;

        public bool Connected
        {
            get { return m_dataLayer != null; }
        }

        /// <summary>
        /// Connects to the database (after disconnecting from any other). The database is opened once
        /// first, so a wrong connection string throws here and leaves the connection closed.
        /// </summary>
        public void Connect(DbProviderFactory factory, string connectionString)
        {
            Disconnect();
            SimpleDataLayer dataLayer = new SimpleDataLayer(factory, connectionString);
            dataLayer.CreateConnection().Dispose();
            m_dataLayer = dataLayer;
            if (OnConnectionChanged != null)
            {
                OnConnectionChanged();
            }
        }

        public void Disconnect()
        {
            if (!Connected)
            {
                return;
            }
            if (OnBeforeDisconnect != null)
            {
                OnBeforeDisconnect();
            }
            m_dataLayer = null;
            if (OnConnectionChanged != null)
            {
                OnConnectionChanged();
            }
        }

        /// <summary>
        /// A session of its own on the database (the caller may dispose it), or null when not
        /// connected; with testConnection the database is opened once first, which throws when it
        /// cannot be reached.
        /// </summary>
        public Session ConnectToDatabase(bool testConnection)
        {
            IDataLayer dataLayer = m_dataLayer;
            if (dataLayer == null)
            {
                return null;
            }
            if (testConnection)
            {
                dataLayer.CreateConnection().Dispose();
            }
            return new Session(dataLayer);
        }
    }
}
