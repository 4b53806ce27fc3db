/*
 * Measures the system database table by table. ReadDbSizeInfo opens its own connection through the
 * configured factory and reads each base table's reserved and used byte counts from
 * information_schema. It passes each table to Add, which sorts it into one DatabaseSizeInfo
 * category by its lowercased name. The reserved bytes of all tables also add up to
 * DatabaseSizeBytes, and a second query stores the log file size. Any exception makes the method
 * return false, and info may then be only partly filled.
 */
using System;
using System.Data.Common;

namespace Seagull.BtSystem.DataAccess.SqlClient
{
    /// <summary>
    /// Sorts the system database's tables by the kind of data they hold and adds up their sizes.
    /// The sizes are read from the database server's catalogue (on the SQL Server stand-in, MariaDB's
    /// information_schema: data and index length used, plus free space reserved; views hold none).
    /// </summary>
    public class SqlClassifier
    {
        /// <summary>
        /// Column 1 (reserved) counts data, index and free space, while column 2 (used) leaves out
        /// the free space. For example, 16384 data, 8192 index and 4096 free give 28672 reserved
        /// and 24576 used.
        /// </summary>
        private const string cnsTableSizes =
            "SELECT TABLE_NAME, DATA_LENGTH + INDEX_LENGTH + DATA_FREE, DATA_LENGTH + INDEX_LENGTH FROM information_schema.TABLES WHERE TABLE_SCHEMA = @database AND TABLE_TYPE = 'BASE TABLE'";
        /// <summary>
        /// Reads the server's InnoDB log file size in bytes and reports it as the transaction log
        /// size.
        /// </summary>
        private const string cnsLogSize = "SELECT @@innodb_log_file_size";

        private readonly string m_connectionString;

        public SqlClassifier(string connectionString)
        {
            m_connectionString = connectionString;
        }

        /// <summary>Fills info; false when the database cannot be read.</summary>
        public bool ReadDbSizeInfo(DatabaseSizeInfo info)
        {
            try
            {
                using (DbConnection connection = EntityFactory.DbFactory.CreateConnection())
                {
                    connection.ConnectionString = m_connectionString;
                    connection.Open();
                    using (DbCommand command = connection.CreateCommand())
                    {
                        command.CommandText = cnsTableSizes;
                        DbParameter database = command.CreateParameter();
                        database.ParameterName = "@database";
                        // Limits the query to the database the connection opened, because
                        // information_schema lists every schema on the server.
                        database.Value = connection.Database;
                        command.Parameters.Add(database);
                        // Only the total is reset here; the category fields are added to, so pass
                        // a cleared DatabaseSizeInfo for each call.
                        info.DatabaseSizeBytes = 0;
                        using (DbDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                long reserved = Convert.ToInt64(reader.GetValue(1)), used = Convert.ToInt64(reader.GetValue(2));
                                Add(info, reader.GetString(0), reserved, used);
                                info.DatabaseSizeBytes += reserved;
                            }
                        }
                    }
                    using (DbCommand command = connection.CreateCommand())
                    {
                        command.CommandText = cnsLogSize;
                        info.TransLogSizeBytes = Convert.ToInt64(command.ExecuteScalar());
                    }
                }
                return true;
            }
            catch (Exception)
            {
                // Connection, query and conversion failures all end up here alike; fields set
                // before the failure keep their values.
                return false;
            }
        }

        /// <summary>Adds a table's sizes to the kind of data its name says it holds.</summary>
        private static void Add(DatabaseSizeInfo info, string table, long reserved, long used)
        {
            string name = table.ToLowerInvariant();
            // The tests run in order and the first match wins, so a table named MessageImages
            // counts as messages, not as images.
            if (name.StartsWith("message"))
            {
                info.MessagesReservedBytes += reserved; info.MessagesUsedBytes += used;
            }
            else if (name.Contains("image"))
            {
                info.LabelImageReservedBytes += reserved; info.LabelImageUsedBytes += used;
            }
            else if (name == "btformatblobs")
            {
                info.DocumentReservedBytes += reserved; info.DocumentUsedBytes += used;
            }
            else if (name.StartsWith("btformat"))
            {
                info.TemplateDataReservedBytes += reserved; info.TemplateDataUsedBytes += used;
            }
            else if (name.Contains("job") || name == "printerstatus")
            {
                info.PrintJobReservedBytes += reserved; info.PrintJobUsedBytes += used;
            }
            else if (name.StartsWith("lib"))
            {
                info.LibrarianReservedBytes += reserved; info.LibrarianUsedBytes += used;
            }
            else if (name.StartsWith("pm"))
            {
                info.MaestroReservedBytes += reserved; info.MaestroUsedBytes += used;
            }
            else
            {
                info.GlobalDataReservedBytes += reserved; info.GlobalDataUsedBytes += used;
            }
        }
    }
}
