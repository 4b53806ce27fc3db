/*
 * Wraps one DbConnection and a single DbCommand created from it, and handles opening the
 * connection, one transaction at a time on that command, and disposal. BeginTransaction opens the
 * connection when needed and attaches the transaction to the shared command, so statements run
 * through Command take part in it. CommitTransaction or RollbackTransaction then detaches it and,
 * unless the wrapper is reusable, closes the connection. Open runs a schema version test after
 * each fresh open unless TestSchemaVersion is false. Dispose rolls back any transaction still
 * attached, then releases the command and the connection.
 */
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Support;
using System.Data;
using System.Data.Common;

namespace Seagull.BtSystem.DataAccess
{
    public class EntityConnection : System.IDisposable
    {
        private DbConnection m_connection;
        private DbCommand m_command;
        private bool m_bReusable;
        private bool m_bDisposed;
        private bool m_bTestVersion = true;

        public DbConnection Connection { get { return m_connection; } }
        public DbCommand Command { get { return m_command; } }
        public DbTransaction Transaction 
        {
            get
            {
                return ((m_command == null) ? null : m_command.Transaction);
            }
        }
        public bool Reusable { get { return m_bReusable; }}
        public bool TestSchemaVersion { get { return m_bTestVersion; } set { m_bTestVersion = value; } }

        /// <summary>
        /// With a null connection every field stays unset, and Open, Close, ChangeDatabase and
        /// BeginTransaction return without effect.
        /// </summary>
        public EntityConnection(DbConnection conn, bool bReusable)
        {
            if (conn == null)
            {
                return;
            }

            m_connection = conn;
            m_command = conn.CreateCommand();
            // The timeout is copied once from the current settings; later changes to the settings
            // do not reach this command.
            m_command.CommandTimeout = Settings.CurrentSettings.DbCommandTimeout;
            m_bReusable = bReusable;
        }

        public static bool IsConnectionOpen(EntityConnection connection)
        {
            if (connection == null)
            {
                return false;
            }

            return EntityConnection.IsConnectionOpen(connection.Connection);
        }

        public static bool IsConnectionOpen(DbConnection connection)
        {
            if (connection == null)
            {
                return false;
            }

            // State is tested as flags, so any state that includes the Open bit counts as open.
            return ((connection.State & ConnectionState.Open) == ConnectionState.Open);
        }

        public void Open()
        {
            if (m_connection == null)
            {
                return;
            }

            // Only a closed connection is opened and version-tested; an open one is neither
            // reopened nor tested again.
            if (!EntityConnection.IsConnectionOpen(m_connection))
            {
                try
                {
                    m_connection.Open();
                }
                catch (System.InvalidOperationException ex)
                {
                    // An InvalidOperationException from Open becomes an EntityException marked
                    // ConnectionBroken, which carries the original exception.
                    EntityException ee = new EntityException(BtStrings.IDS_DB_CONNECTION_ERROR, ex);
                    ee.ConnectionBroken = true;
                    throw ee;
                }

                if (m_bTestVersion)
                {
                    DbSchemaVersion.TestVersion(m_connection);
                }
            }
        }

        public void Close()
        {
            if (m_connection == null)
            {
                return;
            }

            m_connection.Close();
        }

        public void ChangeDatabase(string databaseName)
        {
            if (m_connection == null)
            {
                return;
            }
            m_connection.ChangeDatabase(databaseName);
        }

        public bool BeginTransaction()
        {
            if (m_connection == null)
            {
                return false;
            }

            // Only one transaction per wrapper: while one is attached, a second call returns false
            // instead of nesting.
            if (m_command.Transaction != null)
            {
                return false;
            }

            // DbConnection.BeginTransaction needs an open connection, so Open runs first; this can
            // also trigger the schema test.
            Open();
            m_command.Transaction = m_connection.BeginTransaction();
            return true;
        }

        public bool CommitTransaction()
        {
            return TransactionAction(true);
        }

        public bool RollbackTransaction()
        {
            return TransactionAction(false);
        }

        private bool TransactionAction(bool bCommit)
        {
            if (m_command.Transaction == null)
            {
                return false;
            }

            if (bCommit)
            {
                m_command.Transaction.Commit();
            }
            else
            {
                m_command.Transaction.Rollback();
            }
            // Clearing the reference is what lets the next BeginTransaction succeed.
            m_command.Transaction = null;

            // A non-reusable wrapper closes after each commit or rollback, so the next
            // BeginTransaction reopens it through Open.
            if (!m_bReusable)
            {
                m_connection.Close();
            }
            return true;
        }

        #region Dispose

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }


        ~EntityConnection()
        {
            Dispose(false);
        }

        /// <summary>
        /// Called with false from the finalizer; then only the disposed flag is set, and the
        /// command and connection are left alone.
        /// </summary>
        protected virtual void Dispose(bool bCanDisposeManaged)
        {
            if (m_bDisposed)
            {
                return;
            }
			
			if (bCanDisposeManaged)
            {
                if (m_command != null)
                {
                    if (m_command.Transaction != null)
                    {
                        // A transaction still open at disposal is rolled back and never committed.
                        m_command.Transaction.Rollback();
                        if(m_command.Transaction != null)
                        {
                            m_command.Transaction.Dispose();
                            m_command.Transaction = null;
                        }
                    }
                    m_command.Dispose();
                    m_command = null;
                } 
                if (m_connection != null)
                {
                    // The connection is closed before it is disposed, and the field is nulled so
                    // later calls see no connection.
                    m_connection.Close();
                    m_connection.Dispose();
                    m_connection = null;
                }
            }
            m_bDisposed = true;
        }
        #endregion Dispose
    }
}
