using System.Collections.Generic;

namespace Seagull.BtSystem.DataAccess
{
    /// <summary>
    /// The scripts that bring a database's schema up to date, by schema version.
    /// </summary>
    public interface IDbUpdateScripts
    {
        List<int> SchemaVersions { get; }
        int MinSchemaVersion { get; }
        string UpdateTableName { get; }
        string UpdateTableCreationScript { get; }
        string UpdateTableReadScript { get; }
        string UpdateTableInsertScript { get; }
        bool TryGetUpdates(int version, out List<DbUpdateSql> updates);
    }

    /// <summary>
    /// One update script and the version it brings the database to.
    /// </summary>
    public class DbUpdateSql
    {
        public DbUpdateSql(int versionId, string sql, bool bIgnoreErrors)
        {
            VersionId = versionId;
            Sql = sql;
            IgnoreErrors = bIgnoreErrors;
        }

        public int VersionId { get; private set; }

        public string Sql { get; private set; }

        public bool IgnoreErrors { get; private set; }
    }
}
