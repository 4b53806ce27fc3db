using System;
using System.Data;
using System.Data.Common;

namespace Seagull.BtSystem.DataAccess
{
    /// <summary>
    /// Provides basic database functionality for invoking stored SQL procedures.
    /// </summary>
    public class DbStoredProcedure : IDisposable
    {
        /// <summary>
        /// {0} sits inside an N'...' literal, so single quotes in the procedure name must be
        /// doubled before formatting, as Exists does. Types P and PC cover both T-SQL and CLR
        /// procedures.
        /// </summary>
        private const string cnsSqlExistsFormat = "IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'{0}') AND type in (N'P', N'PC')) SELECT 1 ELSE SELECT 0";

        /// <summary>
        /// Encapsulates database connection.
        /// </summary>
        public EntityConnection Connection { get; set; }

        /// <summary>
        /// Flag to indicate whether the command should reuse an existing shared connection or create a new connection.
        /// </summary>
        public bool ShareConnection { get; set; }

        /// <summary>
        /// Copied into CommandText on every Execute, so a new Name takes effect on the next call.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Null when the connection supplied no command.
        /// </summary>
        public DbParameterCollection Parameters
        {
            get { return _command == null ? null : _command.Parameters; }
        }

        /// <summary>
        /// Reads 0 and ignores writes when there is no command. In ADO.NET a CommandTimeout of 0
        /// means no time limit.
        /// </summary>
        public int Timeout
        {
            get { return _command == null ? 0 : _command.CommandTimeout; }
            set
            {
                if (_command != null)
                {
                    _command.CommandTimeout = value;
                }
            }
        }

        public bool Transactional { get; set; }

        /// <summary>
        /// Set-only, and ignored when there is no command.
        /// </summary>
        public CommandType SqlCommandType
        {
            set
            {
                if (_command != null)
                {
                    _command.CommandType = value;
                }
            }
        }

        /// <summary>
        /// Overloaded constructor.
        /// </summary>
        public DbStoredProcedure(EntityConnection connection, bool bTransactional)
        {
            // With ShareConnection false, this object opens, closes and disposes even a connection
            // passed in by the caller. Set ShareConnection to true afterwards to leave that to the
            // caller.
            Transactional = bTransactional;
            ShareConnection = false;
            Initialize(connection);
        }

        /// <summary>
        /// Overloaded constructor.
        /// </summary>
        public DbStoredProcedure(string connectionString, bool bTestDbVersion, bool bTransactional)
        {
            // A null or empty string falls back to the factory's connection string.
            if ( string.IsNullOrEmpty(connectionString) )
            {
                connectionString = EntityFactory.ConnectionString;
            }
            Connection = EntityFactory.CreateConnection(connectionString, bTestDbVersion);
            Transactional = bTransactional;
            ShareConnection = false;
            Initialize(Connection);
        }

        /// <summary>
        /// The parameter is only created, not added to Parameters. The caller must add it. Returns
        /// null when there is no command.
        /// </summary>
        public DbParameter CreateParameter(string sName)
        {
            if (_command == null)
            {
                return null;
            }
            DbParameter param = _command.CreateParameter();
            if (param == null)
            {
                return null;
            }
            param.ParameterName = sName;
            return param;
        }

        public DbParameter CreateParameter(string sName, ParameterDirection dir)
        {
            DbParameter param = CreateParameter(sName);
            if (param == null)
            {
                return null;
            }
            param.Direction = dir;
            return param;
        }

        public DbParameter CreateParameter(string sName, ParameterDirection dir, object val)
        {
            DbParameter param = CreateParameter(sName, dir);
            if (param == null)
            {
                return null;
            }
            param.Value = val;
            return param;
        }

        /// <summary>
        /// Clears the output parameters associated with this stored procedure.
        /// </summary>
        public void ClearParameters()
        {
            // Removes every parameter, whatever its direction, so reused procedures do not carry
            // old values forward.
            if (_command == null)
            {
                return;
            }
            if (_command.Parameters != null)
            {
                _command.Parameters.Clear();
            }
        }


        /// <summary>
        /// Executes the database command. Automatically opens and closes connection if not shared.
        /// Throws an exception if something goes wrong. Returns an integer with the number of record impacted.
        /// </summary>
        public int Execute()
        {
            // A missing command gives -1 instead of an exception.
            if (_command == null)
            {
                return -1;
            }
            int nRowsAffected = 0;
            bool bOwnTransaction = false;
            try
            {
                // Reset on each call because Exists replaces CommandText with its existence query.
                _command.CommandText = Name;
                if (!ShareConnection)
                {
                    // With a shared connection, the caller must already have opened it.
                    Connection.Open();
                }
                if (Transactional)
                {
                    // The transaction can only start after the connection is open. Inside the
                    // caller's transaction none starts, and that one is left to the caller.
                    bOwnTransaction = Connection.BeginTransaction();
                }
                // If the procedure uses SET NOCOUNT ON, SQL Server reports -1 here rather than a
                // row count.
                nRowsAffected = _command.ExecuteNonQuery();
                if (bOwnTransaction)
                {
                    Connection.CommitTransaction();
                }
            }
            catch(Exception exc)
            {
                // Every failure, including a failed commit, reaches the caller as EntityException
                // with the original as inner exception. A transaction begun here is rolled back.
                if (bOwnTransaction)
                {
                    Connection.RollbackTransaction();
                }
                throw new EntityException("Stored Procedure Failed", exc);                
            }
            finally
            {
                // If the connection is not shared, close the connection.
                if (!ShareConnection)
                {
                    // Sanity check.
                    if (Connection != null)
                    {
                        Connection.Close();
                    }
                }
            }
            return nRowsAffected;
        }

        /// <summary>
        /// Returns a bool indicating whether the stored procedure exists. For Sql Server Only.
        /// </summary>
        /// <returns>A bool indicating whether the stored procedure exists. For Sql Server Only.</returns>
        public bool Exists()
        {
            // Assume it doesn't exist
            bool bExists = false;

            // Can't do this check if it isn't SQL Server
            if (!EntityFactory.IsSQLServerProvider)
            {
                // Any other provider always reports false, even if the procedure exists.
                return false;
            }
            // Check to make sure we have something to work with.
            if (_command == null)
            {
                return false;
            }
            try
            {
                // Set the command to be just vanilla SQL text.
                _command.CommandType = CommandType.Text;
                // Build the SQL fragment that contains the procedure name.
                _command.CommandText = string.Format(cnsSqlExistsFormat, Name == null ? null : Name.Replace("'", "''"));

                // Open the connection and execute the command and get the scalar
                if (!ShareConnection)
                {
                    Connection.Open();
                }
                // The query yields 1 when the procedure exists and 0 when it does not.
                object res = _command.ExecuteScalar();
                if (!ShareConnection)
                {
                    Connection.Close();
                }

                // If there is no scalar, default to false.
                if (res == null || res == DBNull.Value)
                {
                    return false;
                }
                // If there is a result, convert to bool. Return true if this is 1.
                int nRes = (int)res;
                // Any exception, including a failed cast, falls through to the catch, and the
                // result stays false.
                bExists = (nRes > 0);
            }
            catch
            {
                // Everything else stays in default state of false.
            }
            finally
            {
                // Put back so a later Execute runs the procedure rather than text. CommandText is
                // left as the query until Execute resets it.
                _command.CommandType = CommandType.StoredProcedure;
            }
            return bExists;
        }

        #region IDisposable Members

        /// <summary>
        /// Clean up.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            // The finalizer has nothing left to do once Dispose has run.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Clean up. Called by GC.
        /// </summary>
        ~DbStoredProcedure()
        {
            Dispose(false);
        }

        /// <summary>
        /// Call it either from finalize or from dispose. Call only once. 
        /// Only if called from dispose it is safe to dispose managed objects.
        /// </summary>
        protected virtual void Dispose(bool bCanDisposeManaged)
        {
            if (_isDisposed)
            {
                return;
            }
            // With a shared connection, neither the command nor the connection is disposed here.
            // Their owner does that.
            if (bCanDisposeManaged && !ShareConnection)
            {
                if (_command != null)
                {
                    _command.Dispose();
                    _command = null;
                }
                if (Connection != null)
                {
                    if (EntityConnection.IsConnectionOpen(Connection))
                    {
                        Connection.Close();
                    }
                    Connection.Dispose();
                    Connection = null;
                }
            }
            // Set even when nothing was disposed, so a second call does nothing.
            _isDisposed = true;
        }
        #endregion

        // Called to intialize the class.
        private void Initialize(EntityConnection connection)
        {
            // Create or set the connection depending on whether we have been passed a connection.
            if (connection == null)
            {
                // Without a connection, the factory creates one.
                Connection = EntityFactory.CreateConnection(true);
            }
            else
            {
                Connection = connection;
            }

            // The command comes from the connection and may be null. Every member checks for that
            // rather than throwing.
            _command = Connection.Command;
            if (_command != null)
            {
                _command.CommandType = CommandType.StoredProcedure;
            }
        }

        private DbCommand _command;
        private bool _isDisposed;
    }
}
