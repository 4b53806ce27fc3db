/*
 * Exercises the data-access layer against a live MariaDB database that the SystemDatabase fixture
 * provides; xUnit shares one fixture across all tests in this class, so they see the same database
 * and its rows. Most tests build entities through the Entity helper, write rows with Save or
 * Insert, and then read them back through a fresh entity, so the asserted values come from the
 * database rather than from the object that wrote them. Tests that need a transaction instead
 * create one EntityConnection and bind several entities or a stored procedure to it, so that
 * commit and rollback cover all of them together.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Seagull.BtSystem.DataAccess;
using Xunit;

namespace Seagull.BtSystem.DataAccess.Tests
{
    /// <summary>
    /// The data-access jobs against the running MariaDB, through the classes the programs use.
    /// </summary>
    public class EntityTests : IClassFixture<SystemDatabase>
    {
        /// <summary>
        /// Shared fixture; its Name database holds the schema the tests write to, and its Empty
        /// database is used for the schema-version check.
        /// </summary>
        private readonly SystemDatabase m_db;

        public EntityTests(SystemDatabase db)
        {
            m_db = db;
        }

        /// <summary>
        /// Each call gives the entity its own newly created connection, so entities made here never
        /// share a transaction with one another.
        /// </summary>
        private static T Entity<T>() where T : BaseDataEntity, new()
        {
            return EntityFactory.CreateEntity<T>(EntityFactory.CreateConnection(true));
        }

        /// <summary>
        /// Builds an unsaved message row whose Number and UTC both follow the argument, so two
        /// messages with different numbers differ in more than their GUID.
        /// </summary>
        private static MessageLogEntity NewMessage(int number)
        {
            MessageLogEntity message = Entity<MessageLogEntity>();
            message.Number = number;
            message.GUID = Guid.NewGuid();
            message.EventDaylightSavings = true;
            message.UTC = 636000000000000000L + number;
            return message;
        }

        [Fact]
        public void OpenTestsTheSchemaVersion()
        {
            using (EntityConnection connection = EntityFactory.CreateConnection(true))
            {
                connection.Open();
                Assert.True(EntityConnection.IsConnectionOpen(connection));
            }

            // The Empty database is expected to fail on Open with a schema-version error rather
            // than opening without any schema.
            using (EntityConnection connection = EntityFactory.CreateConnection(SystemDatabase.ConnectionString(m_db.Empty), true))
            {
                Assert.Throws<DbSchemaVersionException>(() => connection.Open());
            }

            // Here the failure is expected to surface as an EntityException flagged
            // ConnectionBroken, which separates an unreachable source from a schema mismatch.
            using (EntityConnection connection = EntityFactory.CreateConnection("Data Source=elsewhere\\BT;Initial Catalog=x;Integrated Security=True", true))
            {
                EntityException e = Assert.Throws<EntityException>(() => connection.Open());
                Assert.True(e.ConnectionBroken);
            }
        }

        [Fact]
        public void InsertReturnsTheNewIdThatFindAndCountSee()
        {
            MessageLogEntity first = NewMessage(101);
            int id = first.Save();
            Assert.True(id > 0);
            // Expects keys to be consecutive, so the second insert returns id + 1; this holds only
            // while nothing else inserts into the table between the two saves.
            Assert.Equal(id + 1, NewMessage(101).Save());

            MessageLogEntity lookup = Entity<MessageLogEntity>();
            lookup.Number = 101;
            // Counts rows matching only the fields set so far; both messages saved above carry
            // Number 101, hence 2.
            Assert.Equal(2, lookup.Count(true, true));
            lookup.GUID = first.GUID;
            // Adding the GUID narrows the match to the first message, so LookupKey returns its
            // key.
            Assert.Equal(id, lookup.LookupKey(true, false));

            MessageLogEntity found = Entity<MessageLogEntity>();
            found.MessageEventID = id;
            Assert.True(found.Find(true, false, ETableLockType.NoLock) > 0);
            Assert.Equal(first.GUID, found.GUID);
            Assert.True(found.EventDaylightSavings);
            Assert.Equal(first.UTC, found.UTC);

            MessageLogEntity missing = Entity<MessageLogEntity>();
            missing.Number = -5;
            // With no matching row, LookupKey returns int.MinValue rather than zero or an
            // exception.
            Assert.Equal(int.MinValue, missing.LookupKey(true, true));
        }

        [Fact]
        public void UpdateAndDeleteWorkOnTheKey()
        {
            StringResourcesEntity resource = Entity<StringResourcesEntity>();
            resource.ResourceName = "IDS_UPDATE";
            resource.String = "it's old";
            int id = resource.Save();

            StringResourcesEntity change = Entity<StringResourcesEntity>();
            change.StringID = id;
            change.String = "it's new";
            // Only the key and String are set; the later check that ResourceName is still
            // IDS_UPDATE shows that fields left unset are not written back.
            Assert.Equal(1, change.Update(true, true));

            StringResourcesEntity read = Entity<StringResourcesEntity>();
            read.StringID = id;
            read.Find(true, false, ETableLockType.None);
            Assert.Equal("it's new", read.String);
            Assert.Equal("IDS_UPDATE", read.ResourceName);

            Assert.Equal(1, read.Delete(true));
            StringResourcesEntity gone = Entity<StringResourcesEntity>();
            gone.StringID = id;
            // After the delete, Find on the same key returns 0 rows.
            Assert.Equal(0, gone.Find(true, false, ETableLockType.None));
        }

        [Fact]
        public void SaveUniqueInsertsOnlyOnceUnderTheTableLock()
        {
            byte[] key = { 0x01, 0xAB, 0xFF };
            BtFormatFileNamesEntity name = Entity<BtFormatFileNamesEntity>();
            name.Name = "unique.btw";
            name.SecondaryKey = key;
            bool existed;
            // The first SaveUnique inserts and reports existed false; a second entity with the
            // same Name and SecondaryKey gets the same id back with existed true, so no duplicate
            // row appears.
            int id = name.SaveUnique(out existed);
            Assert.False(existed);
            Assert.True(id > 0);

            BtFormatFileNamesEntity again = Entity<BtFormatFileNamesEntity>();
            again.Name = "unique.btw";
            again.SecondaryKey = key;
            Assert.Equal(id, again.SaveUnique(out existed));
            Assert.True(existed);
        }

        [Fact]
        public void LoadCollectionReadsTheMatchingRowsAndNullForNone()
        {
            // The millisecond part checks that ModifiedDateTime survives the round trip at
            // millisecond precision, not just whole seconds.
            DateTime modified = new DateTime(2024, 5, 6, 7, 8, 9, 123);
            BtFormatsEntity row = Entity<BtFormatsEntity>();
            row.FormatGUID = Guid.NewGuid();
            row.Revision = 3;
            row.Flags = 200;
            row.ModifiedDateTime = modified;
            int id = row.Save();

            BtFormatsEntity query = Entity<BtFormatsEntity>();
            query.FormatID = id;
            List<BtFormatsEntity> list = query.LoadCollection<BtFormatsEntity>(true, false, ETableLockType.None);
            BtFormatsEntity loaded = Assert.Single(list);
            Assert.Equal(row.FormatGUID, loaded.FormatGUID);
            Assert.Equal(200, loaded.Flags);
            Assert.Equal(modified, loaded.ModifiedDateTime);

            query.FormatID = -1;
            // No matching row yields null rather than an empty list, so callers must check for
            // null.
            Assert.Null(query.LoadCollection<BtFormatsEntity>(true, false, ETableLockType.None));
        }

        [Fact]
        public void TransactionsCommitAndRollBackAcrossEntities()
        {
            // Both entities are created on this one connection, so the transactions begun on it
            // cover each entity's Save.
            using (EntityConnection connection = EntityFactory.CreateConnection(true))
            {
                ScSecurityEventsEntity kept = EntityFactory.CreateEntity<ScSecurityEventsEntity>(connection);
                ScSecurityEventsEntity dropped = EntityFactory.CreateEntity<ScSecurityEventsEntity>(connection);

                Assert.True(connection.BeginTransaction());
                kept.UserID = 7001;
                kept.EventUTC = DateTime.UtcNow.Ticks;
                kept.Save();
                Assert.True(connection.CommitTransaction());

                Assert.True(connection.BeginTransaction());
                dropped.UserID = 7002;
                dropped.Save();
                Assert.True(connection.RollbackTransaction());
            }

            // A new entity on its own connection, opened after the shared one is disposed, sees
            // the committed 7001 row but not the rolled-back 7002 row.
            ScSecurityEventsEntity check = Entity<ScSecurityEventsEntity>();
            check.UserID = 7001;
            Assert.Equal(1, check.Count(true, true));
            check.UserID = 7002;
            Assert.Equal(0, check.Count(true, true));
        }

        /// <summary>A cache of "id:name" category items, as the service keeps its look-up tables.</summary>
        private class CategoryCache : EntitySourcedCache<string>
        {
            public CategoryCache(int capacity, ECacheLoadMethod method) : base(capacity, method) { }

            /// <summary>
            /// Turns each loaded row into the cached "id:name" string; the Get and test predicates
            /// match against this form.
            /// </summary>
            protected override string CopyItem(IDataEntity iEntity)
            {
                StringResourceCategoriesEntity category = (StringResourceCategoriesEntity)iEntity;
                return category.CategoryID + ":" + category.Name;
            }

            /// <summary>
            /// Matches on the ":" + name suffix, so the id prefix can be any value; the entity
            /// carries the Name used when the row must be read or created.
            /// </summary>
            public string Get(string name)
            {
                StringResourceCategoriesEntity entity = Entity<StringResourceCategoriesEntity>();
                entity.Name = name;
                // The test expects this call to create the row when none exists, taken under an
                // exclusive table lock; a second Get for the same name then finds that row instead
                // of inserting another.
                return Find(s => s.EndsWith(":" + name), entity, ETableLockType.Exclusive);
            }
        }

        [Fact]
        public void CacheFindsLoadsAndCreatesRowsAndOverwritesInARing()
        {
            string name = "cache-" + Guid.NewGuid().ToString("N");
            // Capacity 2 makes eviction visible: after a, b and c are added, c overwrites the
            // oldest item a while b stays.
            CategoryCache ring = new CategoryCache(2, ECacheLoadMethod.LoadLazy);
            string a = ring.Get(name + "a");
            int idA = int.Parse(a.Split(':')[0]);
            // A separate cache with capacity 0 must reach the database for the name, and it
            // returns the same "id:name" string, showing that the first Get saved the row.
            Assert.Equal(a, new CategoryCache(0, ECacheLoadMethod.LoadLazy).Get(name + "a"));
            StringResourceCategoriesEntity count = Entity<StringResourceCategoriesEntity>();
            count.Name = name + "a";
            // Exactly one row exists for the name, so the second cache found the row instead of
            // creating a duplicate.
            Assert.Equal(1, count.Count(true, true));

            string b = ring.Get(name + "b");
            ring.Get(name + "c");
            // This Find overload has no entity, so it searches only the items in memory; a has
            // been evicted, so the result is null.
            Assert.Null(ring.Find(s => s == a));
            Assert.NotNull(ring.Find(s => s == b));

            StringResourceCategoriesEntity byKey = Entity<StringResourceCategoriesEntity>();
            byKey.CategoryID = idA;
            // An empty cache is searched using only the fields flagged Key, so the row is located
            // by CategoryID alone and comes back as the string a.
            Assert.Equal(a, new CategoryCache(0, ECacheLoadMethod.LoadLazy).Find(s => s == a, byKey, (int)DbFieldFlags.Key, false, ETableLockType.None));

            CategoryCache all = new CategoryCache(0, ECacheLoadMethod.LoadAll);
            // The LoadAll cache loads the single row that matches the key, and the next Find
            // serves a from memory.
            Assert.Equal(1, all.Load(byKey, ETableLockType.NoLock));
            Assert.Equal(a, all.Find(s => s == a));
        }

        [Fact]
        public void StoredProcedureRunsWithParametersAndInsideTheCallersTransaction()
        {
            // Creates the procedure directly in the test database, so the DbStoredProcedure calls
            // below have a real target.
            SystemDatabase.Run(SystemDatabase.ConnectionString(m_db.Name),
                "CREATE PROCEDURE SpTestAddCategory(IN CatName nvarchar(255), OUT NewId int) " +
                "BEGIN INSERT INTO StringResourceCategories (Name) VALUES (CatName); SET NewId = LAST_INSERT_ID(); END");

            using (DbStoredProcedure proc = new DbStoredProcedure(null, true, true))
            {
                // The name is given in bracketed schema form, yet Exists is expected to find the
                // procedure created above without a schema.
                proc.Name = "[dbo].[SpTestAddCategory]";
                Assert.True(proc.Exists());
                DbCommandHelper.CreateAddParam(proc, "@CatName", ParameterDirection.Input, "from procedure");
                // The output parameter is declared as Int32 with size 4, so after Execute
                // ParseIntParam can read the inserted key out of it.
                System.Data.Common.DbParameter newId = DbCommandHelper.CreateAddParam(proc, "@NewId", ParameterDirection.Output, null, DbType.Int32, 4);
                proc.Execute();
                int id;
                Assert.True(DbCommandHelper.ParseIntParam(newId, out id));
                Assert.True(id > 0);

                // Renaming the same object to a procedure that does not exist makes Exists report
                // false.
                proc.Name = "SpNoSuchProcedure";
                Assert.False(proc.Exists());
            }

            using (EntityConnection connection = EntityFactory.CreateConnection(true))
            {
                connection.BeginTransaction();
                // ShareConnection makes the procedure run on the caller's connection inside its
                // open transaction, so the rollback below also discards the procedure's insert.
                DbStoredProcedure proc = new DbStoredProcedure(connection, true) { ShareConnection = true };
                proc.Name = "SpTestAddCategory";
                DbCommandHelper.CreateAddParam(proc, "@CatName", ParameterDirection.Input, "rolled back");
                DbCommandHelper.CreateAddParam(proc, "@NewId", ParameterDirection.Output, null, DbType.Int32, 4);
                proc.Execute();
                Assert.True(connection.RollbackTransaction());

                // A procedure that fails in a transaction of its own leaves none open behind it.
                DbStoredProcedure failing = new DbStoredProcedure(connection, true) { ShareConnection = true, Name = "SpNoSuchProcedure" };
                Assert.Throws<EntityException>(() => failing.Execute());
                Assert.True(connection.BeginTransaction());
            }
            // Checked through a separate connection: no "rolled back" category remains once the
            // transaction has been undone.
            StringResourceCategoriesEntity check = Entity<StringResourceCategoriesEntity>();
            check.Name = "rolled back";
            Assert.Equal(0, check.Count(true, true));
        }
        [Fact]
        public void AJobStatusIsWrittenAsTheServiceWritesIt()
        {
            Guid job = Guid.NewGuid();
            BtPrintJobsEntity submitted = Entity<BtPrintJobsEntity>();
            submitted.GUID = job;
            // The print job is inserted through its own connection before the shared transaction
            // starts, so the lookup by GUID inside it finds a committed row.
            int printJobId = submitted.Insert(true);

            using (EntityConnection connection = EntityFactory.CreateConnection(true))
            {
                JobStatesEntity state = EntityFactory.CreateEntity<JobStatesEntity>(connection);
                BtPrintJobsEntity printJob = EntityFactory.CreateEntity<BtPrintJobsEntity>(connection);
                BtJobStatusEntity status = EntityFactory.CreateEntity<BtJobStatusEntity>(connection);
                state.Code = "ERRO";
                printJob.GUID = job;
                connection.BeginTransaction();
                // The printer status id is resolved through the shared connection while the
                // transaction is open; after the commit, the same text is expected to give the
                // same id.
                status.PrinterStatusID = PrinterStatusCache.Instance.FindId("Paper out", connection);
                status.PrintJobID = printJob.LookupKey(true, false);
                status.JobStateID = state.LookupKey(true, false);
                status.UTC = DateTime.UtcNow.Ticks;
                // The status must be saved first: Save fills JobStatusID, which the print job then
                // stores as its current status.
                status.Save();
                printJob.CurrentJobStatusID = status.JobStatusID;
                printJob.ErrorOccurred = true;
                printJob.Update(true, true);
                connection.CommitTransaction();
                Assert.Equal(status.PrinterStatusID, PrinterStatusCache.Instance.FindId("Paper out", connection));
            }

            // A fresh entity reads the job back by the id from the insert, confirming that the
            // committed update set the error flag and the status link.
            BtPrintJobsEntity read = Entity<BtPrintJobsEntity>();
            read.PrintJobID = printJobId;
            read.Find(true, false, ETableLockType.None);
            Assert.True(read.ErrorOccurred);
            Assert.True(read.CurrentJobStatusID > 0);
        }
    }
}
