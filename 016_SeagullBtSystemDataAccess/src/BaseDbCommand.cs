/*
 * Holds a stored procedure's name and timeout as a common base for derived commands. Both Execute
 * overloads return false here, so a derived command overrides them, prepares a DbStoredProcedure
 * through InitializeProcedure, then adds parameters and reads results back through helpers that
 * pass straight to DbCommandHelper.
 */
using System;
using System.Data;
using System.Data.Common;

namespace Seagull.BtSystem.DataAccess
{
    /// <summary>
    /// Base class for all algorithms that can be executed against the database. Algorithms are always
    /// implemented as stored procedures.
    /// </summary>
    public class BaseDbCommand
    {
        public BaseDbCommand(string sProcName)
        {
            Name = sProcName;
            // Zero passes through InitializeProcedure to the command's CommandTimeout, where
            // ADO.NET reads 0 as no time limit.
            Timeout = 0;
        }

        public string Name { get; set; }

        public int Timeout { get; set; }

        public virtual bool Execute()
        {
            return false;
        }

        public virtual bool Execute(EntityConnection connection, bool shareConnection, bool transactional)
        {
            return false;
        }

        protected virtual void InitializeProcedure(DbStoredProcedure proc)
        {
            // Name and timeout are copied first, then the parameter list is emptied, so a reused
            // DbStoredProcedure keeps no parameters from an earlier call; add parameters only
            // after this.
            proc.Name = Name;
            proc.Timeout = Timeout;
            proc.ClearParameters();
        }

        protected DbParameter CreateAddParam(DbStoredProcedure procedure, string paramName, ParameterDirection direction, object theValue)
        {
            return DbCommandHelper.CreateAddParam(procedure, paramName, direction, theValue);
        }

        protected DbParameter CreateAddParam(DbStoredProcedure procedure, string paramName, ParameterDirection direction, object theValue, int theType, int theSize)
        {
            return DbCommandHelper.CreateAddParam(procedure, paramName, direction, theValue, theType, theSize);
        }

        protected DbParameter CreateAddParam(DbStoredProcedure procedure, string paramName, ParameterDirection direction, object theValue, DbType theType, int theSize)
        {
            return DbCommandHelper.CreateAddParam(procedure, paramName, direction, theValue, theType, theSize);
        }

        protected string ParseStringParam(DbParameter param)
        {
            return DbCommandHelper.ParseStringParam(param);
        }

        /// <summary>
        /// The bool result comes from DbCommandHelper.ParseIntParam, and C# requires value to be
        /// assigned through the out parameter whatever that result is.
        /// </summary>
        protected bool ParseIntParam(DbParameter param, out int value)
        {
            return DbCommandHelper.ParseIntParam(param, out value);
        }

        protected bool ParseDateParam(DbParameter param, out DateTime value)
        {
            return DbCommandHelper.ParseDateParam(param, out value);
        }

        /// <summary>
        /// Code returned by database when it is too busy to perform an operation because it is
        /// currently being maintained.
        /// </summary>
        protected const int MaintenanceIsLocked = -9;
    }
}
