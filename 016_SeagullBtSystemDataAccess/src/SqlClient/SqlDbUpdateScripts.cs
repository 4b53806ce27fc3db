using System;
using System.Collections.Generic;

namespace Seagull.BtSystem.DataAccess.SqlClient
{
    /// <summary>
    /// Encapsulates all sql commands used to update the database.
    /// </summary>
    public class SqlDbUpdateScripts : IDbUpdateScripts
    {
        /// <summary>
        /// The version identifer used to track updates to the database update table.
        /// Used in the code below to insert a row to indicate we have successfully
        /// update the database to this version.
        /// </summary>
        public static int VersionUpdateTable = (int)0x00000001;

        /// <summary>
        /// Constant identifying the version 15.1 (Build 4) update(s).
        /// </summary>
        public static int Version151 = 151;

        /// <summary>
        /// Constructor to initialize object used to update the database, if needed.
        /// </summary>
        public SqlDbUpdateScripts()
        {
            (SchemaVersions = new List<int>()).Add(Version151);
            // SchemaVersions and _updates must stay in step. Adding a version means adding it to
            // the list and registering its scripts.
            Initialize151();
        }

        /// <summary>
        /// List of all of the schema versions identified by this object.
        /// </summary>
        public List<int> SchemaVersions { get; private set; }

        /// <summary>
        /// The oldest/first schema version managed by this object.
        /// </summary>
        public int MinSchemaVersion { get { return Version151; } }

        /// <summary>
        /// The name of the database table that tracks updates.
        /// </summary>
        public string UpdateTableName { get { return _dbUpdateTable; } }

        /// <summary>
        /// The script to create the database update table.
        /// </summary>
        public string UpdateTableCreationScript { get { return _createUpdateTableSql; } }

        /// <summary>
        /// The script to query the database for its latest version.
        /// </summary>
        public string UpdateTableReadScript { get { return _readUpdateTableSql; } }

        /// <summary>
        /// The script to insert a update version into the database.
        /// </summary>
        public string UpdateTableInsertScript { get { return _insertUpdateTableSql; } }

        /// <summary>
        /// Get a list of updates available for the given database version.
        /// </summary>
        /// <param name="version">The version of the database.</param>
        /// <param name="updates">List of updates used to bring the database up to the one past the given version.</param>
        /// <returns>True if there are updates for the give version.</returns>
        public bool TryGetUpdates(int version, out List<DbUpdateSql> updates)
        {
            // Only 151 has scripts, so every other version returns false, and updates is then
            // null.
            return _updates.TryGetValue(version, out updates);
        }

        // Initializes the 151 updates.
        private void Initialize151()
        {
            // The scripts run in list order, folder move first, then space used. Both use ALTER
            // PROC, so the procedures must already exist. Both entries carry Version151 as their
            // version id. The space-used script multiplies page counts by
            // 8192, so 10 pages report as 81920 bytes. It casts file size to bigint because 262144
            // pages times 8192 is 2^31, which would overflow int for a 2 GB file.
            _updates.Add(Version151, new List<DbUpdateSql>()
            {
                new DbUpdateSql(Version151, _updateMoveFoldersSql, false),
                new DbUpdateSql(Version151, _updateSpaceUsedSql, false)
            });
        }

        /// <summary>
        /// Keyed by schema version. Dictionary.Add throws on a duplicate key, so each version can
        /// be registered only once per instance.
        /// </summary>
        private Dictionary<int, List<DbUpdateSql>> _updates = new Dictionary<int,List<DbUpdateSql>>();

        // Internal settings for the database update table.
        private static readonly string _dbUpdateTable = "DsDbVersionUpdates";
        /// <summary>
        /// SELECT 1 runs only when the table is created, so the batch returns 1 on creation and no
        /// result set if the table already existed. The first UpdateID is -2147483647, one above
        /// Int32.MinValue.
        /// </summary>
        private static readonly string _createUpdateTableSql = "If NOT EXISTS " +
	                                                            "(SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = N'" + _dbUpdateTable + "') " +
                                                                "BEGIN CREATE TABLE " + _dbUpdateTable +
                                                                "([UpdateID] [int] IDENTITY(-2147483647,1) NOT NULL, [VersionID] [int] NOT NULL, " +
                                                                "CONSTRAINT [PK_DsDbVersionUpdates] PRIMARY KEY CLUSTERED "+
                                                                "([UpdateID] ASC) WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]) ON [PRIMARY]; SELECT 1 END";
        /// <summary>
        /// Returns every row in no set order. Finding the latest version is left to the code that
        /// reads it.
        /// </summary>
        private static readonly string _readUpdateTableSql = "SELECT * FROM " + _dbUpdateTable;
        /// <summary>
        /// {0} is filled by string.Format and appears twice, so any literal brace added later must
        /// be doubled. A version already recorded is not inserted again.
        /// </summary>
        private static readonly string _insertUpdateTableSql = "IF NOT EXISTS (SELECT VersionID FROM " + _dbUpdateTable +
                                                                " WITH (TABLOCKX,XLOCK) WHERE VersionID = {0}) " +
                                                                "BEGIN INSERT INTO " + _dbUpdateTable +
                                                                " WITH (TABLOCKX,XLOCK) VALUES ({0}) END";

        /// <summary>
        /// SpGDFPathMoveFolder - Moves a global data folder from one location in the tree to another.
        /// </summary>
        /// <remarks>
        /// Difference from v15.0:
        ///     Version 15.0 did not set the ParentFolderId after locating the parent folder.
        /// </remarks>
        private static readonly string _updateMoveFoldersSql =
            "ALTER PROC [dbo].[SpGDFPathMoveFolder](@oldPath nvarchar(4000), @newPath nvarchar(4000), @folder nvarchar(262), @pathDelimiter nvarchar(10), @success int output)\r\n"
            + "AS\r\n"
            + "   Set @success = -4 /* -4 = Bad Parameter to clients. */\r\n"
            + "\r\n"
            + "   IF (@oldPath IS NULL OR @oldPath = N'') AND (@newPath IS NULL OR @newPath = N'') RETURN\r\n"
            + "   IF @folder IS NULL OR @folder = N'' RETURN\r\n"
            + "\r\n"
            + "   Set @success = 0\r\n"
            + "\r\n"
            + "   Declare @tempPath nvarchar(4000)\r\n"
            + "   Declare @childFolderId int\r\n"
            + "   Declare @newParentId int\r\n"
            + "\r\n"
            + "   Set @childFolderId = 0\r\n"
            + "   Set @newParentId = 0\r\n"
            + "\r\n"
            + "   IF @oldPath IS NOT NULL AND @oldPath <> N''\r\n"
            + "   BEGIN\r\n"
            + "      IF RIGHT(@oldPath, 1) = @pathDelimiter Set @tempPath = @oldPath + @folder\r\n"
            + "      ELSE Set @tempPath = @oldPath + @pathDelimiter + @folder\r\n"
            + "   END\r\n"
            + "   ELSE set @tempPath = @folder\r\n"
            + "\r\n"
            + "   BEGIN TRAN\r\n"
            + "      EXEC [dbo].[SpGDFPathGetLeafFolderId] @tempPath, @pathDelimiter, @childFolderId output\r\n"
            + "      /* -12 = Folder Not Found to clients. */\r\n"
            + "      IF @childFolderId = 0 BEGIN ROLLBACK SET @success = -12 RETURN END\r\n"
            + "\r\n"
            + "      IF @newPath IS NOT NULL AND @newPath <> N'' EXEC [dbo].[SpGDFPathGetLeafFolderId] @newPath, @pathDelimiter, @newParentId output\r\n"
            + "      \r\n"
            + "      UPDATE [dbo].[BtGlobalDataFolders] WITH (TABLOCKX) SET ParentFolderId = @newParentId WHERE FolderId = @childFolderId\r\n"
            + "      IF @@ROWCOUNT = 0 BEGIN ROLLBACK RETURN END\r\n"
            + "\r\n"
            + "      EXEC [dbo].[SpGDFPathMoveLink] @newParentId, @childFolderId\r\n"
            + "   COMMIT\r\n"
            + "   Set @success = 1";

        /// <summary>
        /// SpSeagullSpaceUsed - reports the space used by the Maestro database.
        /// </summary>
        /// <remarks>
        /// Difference from v15.0:
        ///     New table, BtGlobalIndex, replaces old BtGlobalDataFields table.
        /// </remarks>
        private static readonly string _updateSpaceUsedSql =
            "ALTER PROC [dbo].[SpSeagullSpaceUsed]\r\n"
            + "AS\r\n"
            + "   Declare @pageSize int\r\n"
            + "   set @pageSize = 8192; -- 8 KB\r\n"
            + "\r\n"
            + "   /*-----------------------------------*/\r\n"
            + "   /* Sizes of the various database     */\r\n"
            + "   /* components.                       */\r\n"
            + "   /*-----------------------------------*/\r\n"
            + "   WITH SizeCTE (Name, Used, Reserved)\r\n"
            + "   AS\r\n"
            + "   (\r\n"
            + "      select object_name(object_id),\r\n"
            + "             (@pageSize*sum(used_page_count)),\r\n"
            + "             (@pageSize*sum(reserved_page_count))\r\n"
            + "      from sys.dm_db_partition_stats\r\n"
            + "      where object_id > 1024\r\n"
            + "      group by object_name(object_id)\r\n"
            + "   )\r\n"
            + "\r\n"
            + "   SELECT N'Librarian' as Category, sum(Used) as UsedBytes, sum(Reserved) as ReservedBytes\r\n"
            + "   from SizeCTE \r\n"
            + "   WHERE Name Like N'Lib%'\r\n"
            + "   UNION\r\n"
            + "   SELECT N'Messages' as Category, sum(Used) as UsedBytes, sum(Reserved) as ReservedBytes\r\n"
            + "   from SizeCTE \r\n"
            + "   WHERE Name Like N'Message%'\r\n"
            + "   UNION\r\n"
            + "   SELECT N'Maestro' as Category, sum(Used) as UsedBytes, sum(Reserved) as ReservedBytes\r\n"
            + "   from SizeCTE \r\n"
            + "   WHERE Name Like N'Pm%'\r\n"
            + "   UNION\r\n"
            + "   SELECT N'GlobalDataFields' as Category, sum(Used) as UsedBytes, sum(Reserved) as ReservedBytes\r\n"
            + "   from SizeCTE \r\n"
            + "   WHERE Name Like N'BtGlobalDat%' OR Name = N'BtGlobalIndex'\r\n"
            + "   UNION\r\n"
            + "   SELECT N'Documents' as Category, sum(Used) as UsedBytes, sum(Reserved) as ReservedBytes\r\n"
            + "   from SizeCTE \r\n"
            + "   WHERE Name like N'BtForm%' OR Name = N'BtObjectChecksums'\r\n"
            + "   UNION\r\n"
            + "   SELECT N'LabelImages' as Category, sum(Used) as UsedBytes, sum(Reserved) as ReservedBytes\r\n"
            + "   from SizeCTE \r\n"
            + "   WHERE Name = N'BtPrintedLabelImages'\r\n"
            + "   UNION\r\n"
            + "   SELECT N'TemplateData' as Category, sum(Used) as UsedBytes, sum(Reserved) as ReservedBytes\r\n"
            + "   from SizeCTE \r\n"
            + "   WHERE Name in \r\n"
            + "   ( N'BtObjectNames', N'BtObjectProperties', N'BtObjectPropertyValues', N'BtObjects', \r\n"
            + "     N'BtOutputFileNames', N'BtPrintedLabels', N'BtPrintJobCommandLines', N'BtPrintJobNames', N'BtPrintJobOptions',\r\n"
            + "     N'BtPrintJobs', N'BtSubStrings', N'BtSubStringValues'\r\n"
            + "   );\r\n"
            + "\r\n"
            + "   /*-------------------------------------*/\r\n"
            + "   /* Sizes of the database and log files */\r\n"
            + "   /*-------------------------------------*/\r\n"
            + "   WITH DbSizeCTE(FileId, SizeBytes)\r\n"
            + "   AS\r\n"
            + "   (\r\n"
            + "      SELECT data_space_id, (CAST(size AS bigint) * @pageSize)\r\n"
            + "      FROM sys.database_files\r\n"
            + "      WHERE data_space_id = 1 OR data_space_id = 0   -- 1 = Db, 0 = Log file\r\n"
            + "   )\r\n"
            + "   SELECT N'Database' AS FileType, SizeBytes\r\n"
            + "   FROM DbSizeCTE\r\n"
            + "   WHERE FileId = 1\r\n"
            + "   UNION\r\n"
            + "   SELECT N'LogFile' AS FileType, SizeBytes\r\n"
            + "   FROM DbSizeCTE\r\n"
            + "   WHERE FileId = 0";
    }
}
