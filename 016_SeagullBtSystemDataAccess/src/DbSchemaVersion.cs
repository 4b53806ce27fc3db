using System;
using System.Data;
using System.Data.Common;
using Seagull.BtSystem.BtStringResources;

namespace Seagull.BtSystem.DataAccess
{
    /// <summary>
    /// Checks that a database holds the schema version this library works with: the procedure
    /// SpGetDBVersion (Database\CreateDB.sql) returns it as "major.minor.build.revision", and its
    /// major and minor must match RequiredVersion.
    /// </summary>
    public static class DbSchemaVersion
    {
        public const string ProcedureName = "SpGetDBVersion";

        public static readonly Version RequiredVersion = new Version(15, 1);

        public static void TestVersion(DbConnection connection)
        {
            Version found = null;
            try
            {
                using (DbCommand command = connection.CreateCommand())
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandText = ProcedureName;
                    object value = command.ExecuteScalar();
                    if (value != null && value != DBNull.Value)
                    {
                        // Text that does not parse leaves found null, and the check below then
                        // fails.
                        Version.TryParse(value.ToString(), out found);
                    }
                }
            }
            catch (DbException e)
            {
                // A database error is wrapped with whatever version was read before it; that is
                // normally none, so the message says the version is unknown.
                throw new DbSchemaVersionException(Message(found), e);
            }

            if (found == null || found.Major != RequiredVersion.Major || found.Minor != RequiredVersion.Minor)
            {
                throw new DbSchemaVersionException(Message(found), null);
            }
        }

        private static string Message(Version found)
        {
            // The found version, or the unknown text, and the required version fill the resource
            // string's placeholders.
            return string.Format(BtStrings.IDS_DB_SCHEMA_VERSION, found == null ? BtStrings.IDS_UNKNOWN : found.ToString(), RequiredVersion);
        }
    }
}
