// Stand-in for SQL Server (see README.md): the backup, restore and statistics statements of SQL
// Server, done with MariaDB's own client tools. "BACKUP DATABASE [db] TO DISK = @file" writes a
// mariadb-dump of the database (tables, rows, procedures) to the file; "RESTORE DATABASE [db] FROM
// DISK = @file" drops and re-creates the database and loads the file into it with the mariadb
// client; "EXEC sp_updatestats" analyzes every table of the connection's database (mariadb-check).
// The tools log in with the connection's own host, port and account.
using System;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace SqlServerStandIn
{
    internal static class SqlServerBackup
    {
        private static readonly Regex m_backup = new Regex(@"^\s*BACKUP\s+DATABASE\s+\[?([^\]\s]+)\]?\s+TO\s+DISK\s*=\s*(@\w+|N?'[^']*')", RegexOptions.IgnoreCase);
        private static readonly Regex m_restore = new Regex(@"^\s*RESTORE\s+DATABASE\s+\[?([^\]\s]+)\]?\s+FROM\s+DISK\s*=\s*(@\w+|N?'[^']*')", RegexOptions.IgnoreCase);
        private static readonly Regex m_updateStats = new Regex(@"^\s*EXEC(UTE)?\s+(\[?dbo\]?\.)?\[?sp_updatestats\]?\s*;?\s*$", RegexOptions.IgnoreCase);

        /// <summary>Runs the statement when it is one of these; false leaves it to MariaDB.</summary>
        public static bool TryRun(string sql, DbParameterCollection parameters, SqlServerConnection connection)
        {
            Match match;
            string dataSource;
            MySqlConnectionStringBuilder account = new MySqlConnectionStringBuilder(SqlServerConnection.Map(connection.ConnectionString, out dataSource));
            if ((match = m_backup.Match(sql)).Success)
            {
                Tool("mariadb-dump", account, null, "--single-transaction", "--routines", "--result-file=" + FileName(match.Groups[2].Value, parameters), match.Groups[1].Value);
                return true;
            }
            if ((match = m_restore.Match(sql)).Success)
            {
                string file = FileName(match.Groups[2].Value, parameters);
                if (!File.Exists(file))
                    throw new FileNotFoundException("SQL Server stand-in: no backup file '" + file + "'.", file);
                string database = match.Groups[1].Value.Replace("`", "``");
                Tool("mariadb", account, null, "-e", "DROP DATABASE IF EXISTS `" + database + "`; CREATE DATABASE `" + database + "`");
                Tool("mariadb", account, file, match.Groups[1].Value);
                return true;
            }
            if (m_updateStats.IsMatch(sql))
            {
                Tool("mariadb-check", account, null, "--analyze", "--silent", connection.Inner.Database);
                return true;
            }
            return false;
        }

        private static string FileName(string operand, DbParameterCollection parameters)
        {
            if (operand.StartsWith("@"))
                return Convert.ToString(parameters[operand].Value);
            return operand.TrimStart('N', 'n').Trim('\'').Replace("''", "'");
        }

        private static void Tool(string tool, MySqlConnectionStringBuilder account, string inputFile, params string[] args)
        {
            ProcessStartInfo start = new ProcessStartInfo(tool)
            {
                UseShellExecute = false,
                RedirectStandardInput = inputFile != null,
                RedirectStandardError = true,
                RedirectStandardOutput = true,
            };
            start.Arguments = Quote("--no-defaults") + " " + Quote("--host=" + account.Server) + " " + Quote("--port=" + account.Port)
                + " " + Quote("--user=" + account.UserID) + " " + string.Join(" ", Array.ConvertAll(args, Quote));
            start.EnvironmentVariables["MYSQL_PWD"] = account.Password;
            using (Process process = Process.Start(start))
            {
                System.Threading.Tasks.Task<string> error = process.StandardError.ReadToEndAsync();
                System.Threading.Tasks.Task<string> output = process.StandardOutput.ReadToEndAsync();
                if (inputFile != null)
                {
                    using (Stream file = File.OpenRead(inputFile))
                        file.CopyTo(process.StandardInput.BaseStream);
                    process.StandardInput.Close();
                }
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new InvalidOperationException("SQL Server stand-in: " + tool + " failed: " + (error.Result + output.Result).Trim());
            }
        }

        private static string Quote(string arg)
        {
            return "\"" + arg.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }
    }
}
