/*
 * Builds parameters for a DbStoredProcedure and reads typed values back out of them. Every
 * CreateAddParam overload ends in the four-argument one, which creates the parameter and adds it
 * only when the procedure returned one. The typed overloads then set DbType and Size on that same
 * parameter. The SqlDbType overload converts the integer through a throwaway SqlParameter to get
 * the matching DbType. The Parse* readers all go through HasValue, so a missing parameter, a null
 * value and DBNull all count as holding nothing.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace Seagull.BtSystem.DataAccess
{
    /// <summary>
    /// Parameter helpers for stored procedure commands.
    /// </summary>
    public static class DbCommandHelper
    {
        /// <summary>
        /// Creates the parameter (a null value is sent as NULL) and adds it to the procedure.
        /// </summary>
        public static DbParameter CreateAddParam(DbStoredProcedure procedure, string paramName, ParameterDirection direction, object theValue)
        {
            DbParameter param = procedure.CreateParameter(paramName, direction, theValue ?? DBNull.Value);
            // A null parameter is returned as is and never added, so callers must check the
            // result.
            if (param != null)
            {
                procedure.Parameters.Add(param);
            }
            return param;
        }

        /// <summary>
        /// theType is a SqlDbType value.
        /// </summary>
        public static DbParameter CreateAddParam(DbStoredProcedure procedure, string paramName, ParameterDirection direction, object theValue, int theType, int theSize)
        {
            // Setting SqlDbType on a SqlParameter makes it report the matching DbType
            // (SqlDbType.NVarChar gives DbType.String), and that DbType is passed on to the next
            // overload.
            return CreateAddParam(procedure, paramName, direction, theValue, new SqlParameter { SqlDbType = (SqlDbType)theType }.DbType, theSize);
        }

        public static DbParameter CreateAddParam(DbStoredProcedure procedure, string paramName, ParameterDirection direction, object theValue, DbType theType, int theSize)
        {
            DbParameter param = CreateAddParam(procedure, paramName, direction, theValue);
            if (param != null)
            {
                // Type and size are set after the value, so they replace whatever the provider
                // inferred from the value.
                param.DbType = theType;
                param.Size = theSize;
            }
            return param;
        }

        /// <summary>The parameter's text, or null when it holds none.</summary>
        public static string ParseStringParam(DbParameter param)
        {
            return HasValue(param) ? Convert.ToString(param.Value) : null;
        }

        public static bool ParseIntParam(DbParameter param, out int value)
        {
            // With no value, the out value is 0 and the result is false, so callers tell a real 0
            // from absence by the return value.
            value = HasValue(param) ? Convert.ToInt32(param.Value) : 0;
            return HasValue(param);
        }

        public static bool ParseDateParam(DbParameter param, out DateTime value)
        {
            // DateTime.MinValue is only a placeholder here; check the return value before using
            // it.
            value = HasValue(param) ? Convert.ToDateTime(param.Value) : DateTime.MinValue;
            return HasValue(param);
        }

        private static bool HasValue(DbParameter param)
        {
            return param != null && param.Value != null && param.Value != DBNull.Value;
        }
    }
}
