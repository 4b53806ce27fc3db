/*
 * Gives a test class two uniquely named databases and builds the schema in the first. The
 * constructor creates both, reads the create script from the test directory, fills in its
 * placeholders and sends it block by block, then points EntityFactory at the new database; Dispose
 * drops both. Run opens one connection from EntityFactory's provider factory per call and executes
 * its statements in order.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Text;
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.DataAccess.Tests
{
    /// <summary>
    /// A fresh system database on the running SQL Server stand-in (./run.sh starts it), made from
    /// Database\CreateDB.sql the way the log-database wizard runs it: blocks split on GO, with
    /// $(dbname) and $(instanceName) replaced. EntityFactory's connection string points at it.
    /// </summary>
    public sealed class SystemDatabase : IDisposable
    {
        /// <summary>
        /// Eight hex characters of a GUID keep names apart between runs.
        /// </summary>
        public readonly string Name = "bt_test_" + Guid.NewGuid().ToString("N").Substring(0, 8);
        /// <summary>
        /// Named after Name with _empty appended; the script never runs in it.
        /// </summary>
        public readonly string Empty;

        public SystemDatabase()
        {
            Empty = Name + "_empty";
            // With no database named, the connection uses the server's default, where CREATE
            // DATABASE can run.
            Run(ConnectionString(""), "CREATE DATABASE [" + Name + "]", "CREATE DATABASE [" + Empty + "]");
            string script = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database", "CreateDB.sql"))
                .Replace("$(dbname)", Name).Replace("$(instanceName)", DbProviderProperties.Instance.InstanceName);
            StringBuilder block = new StringBuilder();
            // Splitting on LF and trimming each line also strips a trailing CR, so CRLF files work
            // too.
            foreach (string line in script.Split('\n'))
            {
                // GO only marks a batch end and is never sent; any lines after the last GO are not
                // run.
                if (line.Trim().Equals("GO", StringComparison.OrdinalIgnoreCase))
                {
                    Run(ConnectionString(Name), block.ToString());
                    block.Clear();
                }
                else
                {
                    block.AppendLine(line.Trim());
                }
            }
            // Set last, once the schema exists, so entities use the new database.
            EntityFactory.ConnectionString = ConnectionString(Name);
        }

        public static string ConnectionString(string database)
        {
            return DbProviderProperties.Instance.ConnectionStringForDatabase(database);
        }

        public static void Run(string connectionString, params string[] statements)
        {
            // The first statement that fails throws, and the statements after it do not run.
            using (DbConnection connection = EntityFactory.DbFactory.CreateConnection())
            {
                connection.ConnectionString = connectionString;
                connection.Open();
                foreach (string sql in statements)
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        command.CommandText = sql;
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        public void Dispose()
        {
            // Runs against the server default rather than either database being dropped.
            Run(ConnectionString(""), "DROP DATABASE [" + Name + "]", "DROP DATABASE [" + Empty + "]");
        }
    }
}
