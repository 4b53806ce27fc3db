/*
 * Checks the viewer's persistent classes against a real system database. Each test connects the
 * shared connection singleton in the constructor and disconnects it in Dispose. Tests insert rows
 * with raw SQL through Sql, then read them back through XpoCollectionUtility sources built from
 * parsed criteria in Rows. Both test classes shown here sit in the same xUnit collection, so tests
 * that share the singleton never run in parallel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.DataAccess.Tests;
using Seagull.DataViewer.DataAccess;
using Seagull.XpoDataAccess;
using Xunit;

namespace Seagull.DataViewer.Tests
{
    /// <summary>
    /// The history viewer's persistent classes on a system database made from CreateDB.sql, read
    /// through XpoDatabaseConnection and XpoCollectionUtility as the screens read them.
    /// </summary>
    [Collection("XpoDatabaseConnection")]
    public class DataAccessTests : IClassFixture<SystemDatabase>, IDisposable
    {
        /// <summary>
        /// xUnit creates this fixture once per class and shares it across the class's tests, so
        /// rows inserted by one test stay for the next. That is why each test filters on its own
        /// keys and texts, such as 'sev' or 'reload'.
        /// </summary>
        private readonly SystemDatabase m_db;

        public DataAccessTests(SystemDatabase db)
        {
            m_db = db;
            // xUnit builds a new instance for every test, so each test starts on a fresh
            // connection to the fixture database.
            XpoDatabaseConnection.Instance.Connect(EntityFactory.DbFactory, SystemDatabase.ConnectionString(db.Name));
        }

        public void Dispose()
        {
            XpoDatabaseConnection.Instance.Disconnect();
        }

        /// <summary>
        /// Writes straight to the database, outside XPO. Sources created earlier do not see these
        /// rows until they are reloaded, as the reload test shows.
        /// </summary>
        private void Sql(params string[] statements)
        {
            SystemDatabase.Run(SystemDatabase.ConnectionString(m_db.Name), statements);
        }

        /// <summary>
        /// Each ? in the criteria is bound in order to an entry of parameters. GetIList
        /// materializes the instant-feedback source, and the rows are cast to T.
        /// </summary>
        private static List<T> Rows<T>(string criteria, params object[] parameters)
        {
            XPInstantFeedbackSource source = XpoCollectionUtility.CreateInstantFeedbackCollection(typeof(T), CriteriaOperator.Parse(criteria, parameters));
            return XpoCollectionUtility.GetIList(source).Cast<T>().ToList();
        }

        /// <summary>
        /// Resolves a severity's StringID from its localized text, so tests need not hard-code ids.
        /// Single throws if no severity, or more than one, has that text.
        /// </summary>
        private static int Severity(string text)
        {
            XPCollection severities = XpoCollectionUtility.CreateCollection(typeof(StringResourcesSeverity), null, false);
            return severities.Cast<StringResourcesSeverity>().Single(s => s.Localized == text).StringID;
        }

        [Fact]
        public void PrinterEventsLoadWithTheirComputerPrinterAndCategory()
        {
            // The event row refers to server 10, printer 10 and category string 100 inserted just
            // before it, so all three references resolve on load.
            Sql("INSERT INTO Servers (ServerID, ServerDescription, Domain) VALUES (10, N'PRINTHOST', N'factory.local')",
                "INSERT INTO PmPrinters (PrinterID, PrinterDescription, Model, Port) VALUES (10, N'Zebra 1', N'ZT410', N'USB001')",
                "INSERT INTO StringResources (StringID, CategoryID, ResourceName, String) VALUES (100, 2, N'IDS_NO_SUCH_STRING', N'Media')",
                "INSERT INTO PmPrinterEvents (EventDateTime, UTC, SeverityStringID, Text, CategoryStringID, ServerID, PrinterID, PrintJobID) " +
                "VALUES ('2026-03-01 10:00:00', '2026-03-01 09:00:00', 1, N'Ribbon out', 100, 10, 10, 7)");

            PrinterEvent printerEvent = Rows<PrinterEvent>("[Text] = 'Ribbon out'").Single();

            // DateTime maps EventDateTime, the 10:00 value, not the 09:00 UTC column.
            Assert.Equal(new DateTime(2026, 3, 1, 10, 0, 0), printerEvent.DateTime);
            Assert.Equal("Media", printerEvent.CategoryStringID.Localized);
            Assert.Equal("PRINTHOST", printerEvent.ComputerId.ServerDescription);
            // The server tooltip joins the description and the domain with a newline. The printer
            // tooltip below joins description, model and port the same way.
            Assert.Equal("PRINTHOST" + Environment.NewLine + "factory.local", Server.GetServerTooltip(printerEvent.ComputerId));
            Assert.Equal("Zebra 1" + Environment.NewLine + "ZT410" + Environment.NewLine + "USB001", Printer.GetPrinterTooltip(printerEvent.PrinterId));
            // A parameterized lookup by print job 7 returns the same event.
            Assert.Equal(printerEvent.Id, Rows<PrinterEvent>("[PrintJobID] = ?", 7).Single().Id);
        }

        [Fact]
        public void SeverityAndTimeFiltersSelectAndCountTheEvents()
        {
            // Both ids are looked up rather than assumed, so the inserts below use whatever ids
            // the database assigns.
            int error = Severity("Error"), warning = Severity("Warning");
            // The severity collection comes back in this fixed order.
            Assert.Equal(new[] { "Error", "Warning", "Information", "Verbose" },
                         XpoCollectionUtility.CreateCollection(typeof(StringResourcesSeverity), null, false).Cast<StringResourcesSeverity>().Select(s => s.String));
            // Three rows are inserted: an error at 08:00, an error at 12:00 and a warning at
            // 12:30.
            Sql("INSERT INTO PmPrinterEvents (UTC, SeverityStringID, Text) VALUES " +
                "('2026-04-01 08:00', " + error + ", N'sev'), ('2026-04-01 12:00', " + error + ", N'sev'), ('2026-04-01 12:30', " + warning + ", N'sev')");
            // The bounds are inclusive from 10:00 to 13:00, so the 08:00 error falls outside.
            string timeSpan = "[UTC] >= #2026-04-01 10:00:00# And [UTC] <= #2026-04-01 13:00:00#";
            CriteriaOperator errors = CriteriaOperator.Parse("[Text] = 'sev' And [SeverityStringID] = " + error + " And " + timeSpan);

            // ToString turns the parsed criteria back into text, which Rows parses again. Only the
            // 12:00 error matches.
            Assert.Equal(new DateTime(2026, 4, 1, 12, 0, 0), Rows<PrinterEvent>(errors.ToString()).Single().UTC);
            // After a disconnect this returns null, as the reload test shows.
            Session session = XpoDatabaseConnection.Instance.ConnectToDatabase(false);
            // Evaluate computes Count() in the database over the same criteria, giving 1 for the
            // single error inside the window.
            Assert.Equal(1, session.Evaluate(typeof(PrinterEvent), CriteriaOperator.Parse("Count()"), errors));
            // Allowing either severity adds the 12:30 warning, so the count becomes 2.
            Assert.Equal(2, session.Evaluate(typeof(PrinterEvent), CriteriaOperator.Parse("Count()"),
                CriteriaOperator.Parse("[Text] = 'sev' And ([SeverityStringID] = ? Or [SeverityStringID] = ?) And " + timeSpan, error, warning)));
        }

        [Fact]
        public void CriteriaValuesReachTheDatabaseAsValuesOnly()
        {
            // The doubled quotes in the SQL literal store the text O'Brien's PC.
            Sql("INSERT INTO Servers (ServerID, ServerDescription) VALUES (20, N'O''Brien''s PC')",
                "INSERT INTO PmPrinterEvents (Text, ServerID) VALUES (N'quoted', 20)");

            // The criteria language also escapes a quote by doubling it. The path follows the
            // ComputerId reference to the server.
            Assert.Single(Rows<PrinterEvent>("[ComputerId.ServerDescription] = 'O''Brien''s PC'"));
            // The Like pattern arrives as a parameter whose % matches the rest of the text.
            // Contains matches 'uot' inside 'quoted'.
            Assert.Single(Rows<PrinterEvent>("[ComputerId].[ServerDescription] Like ? And Contains([Text], 'uot')", "O'Brien%"));
            // A parameter full of quotes is compared as one literal text, so no row matches.
            Assert.Empty(Rows<PrinterEvent>("[Text] = ?", "x' OR '1'='1"));
            // The quoted event has server 20, so Is Null excludes it.
            Assert.Empty(Rows<PrinterEvent>("[Text] = 'quoted' And [ComputerId] Is Null"));
            // An unterminated literal fails at parse time, before any query runs.
            Assert.Throws<CriteriaParserException>(() => CriteriaOperator.Parse("[Text] = 'open"));
        }

        [Fact]
        public void ReloadPicksUpNewRowsAndDisconnectEmptiesTheSources()
        {
            XPServerCollectionSource source = XpoCollectionUtility.CreateServerCollection(typeof(InventoryEvent), CriteriaOperator.Parse("[Text] = 'reload'"));
            Assert.Empty(XpoCollectionUtility.GetIList(source));
            Sql("INSERT INTO PmInventoryEvents (Text) VALUES (N'reload')");
            // The source still holds its first, empty load after the raw insert.
            Assert.Empty(XpoCollectionUtility.GetIList(source));
            XpoCollectionUtility.ReloadCollection(source);
            Assert.Single(XpoCollectionUtility.GetIList(source));

            List<string> raised = new List<string>();
            // Each handler records the Connected flag at the moment it runs. The expected order is
            // "before" while still connected, then "changed" once the connection is gone.
            DatabaseConnectionDelegate before = () => raised.Add("before:" + XpoDatabaseConnection.Instance.Connected);
            DatabaseConnectionDelegate changed = () => raised.Add("changed:" + XpoDatabaseConnection.Instance.Connected);
            XpoDatabaseConnection.Instance.OnBeforeDisconnect += before;
            XpoDatabaseConnection.Instance.OnConnectionChanged += changed;
            try
            {
                XpoDatabaseConnection.Instance.Disconnect();
                Assert.Equal(new[] { "before:True", "changed:False" }, raised);
                Assert.Null(XpoDatabaseConnection.Instance.ConnectToDatabase(false));
                // Reading while disconnected yields an empty list rather than an exception.
                Assert.Empty(Rows<InventoryEvent>("[Text] = 'reload'"));
                // Connecting to a database that does not exist throws and leaves the singleton
                // disconnected.
                Assert.ThrowsAny<Exception>(() => XpoDatabaseConnection.Instance.Connect(EntityFactory.DbFactory, SystemDatabase.ConnectionString(m_db.Name + "_missing")));
                Assert.False(XpoDatabaseConnection.Instance.Connected);
            }
            finally
            {
                // The singleton outlives this test, so the handlers are removed in finally.
                // Otherwise they would keep firing in later tests, including on the Disconnect in
                // Dispose.
                XpoDatabaseConnection.Instance.OnBeforeDisconnect -= before;
                XpoDatabaseConnection.Instance.OnConnectionChanged -= changed;
            }
        }

        [Fact]
        public void PrintJobDetailsFollowTheStatusRowsTheServiceWrites()
        {
            // Job 30 belongs to user 30. A new GUID is written on every run.
            Sql("INSERT INTO Users (UserID, Name) VALUES (30, N'operator')",
                "INSERT INTO BtPrintJobs (PrintJobID, GUID, Document, UserID, TotalPages) VALUES (30, '" + Guid.NewGuid() + "', N'Labels.btw', 30, 4)");
            EntityConnection connection = EntityFactory.CreateConnection(false);
            DateTime queued = new DateTime(2026, 5, 1, 8, 0, 0);
            // The states are written in order, queued first and then sent.
            foreach (string code in new[] { "SPOO", "SENT" })
            {
                JobStatesEntity state = EntityFactory.CreateEntity<JobStatesEntity>(connection);
                state.Code = code;
                BtJobStatusEntity status = EntityFactory.CreateEntity<BtJobStatusEntity>(connection);
                status.PrintJobID = 30;
                // The status row takes the id that the state entity resolves for its code.
                status.JobStateID = state.LookupKey(false, false);
                status.PrinterStatusID = 0;
                status.ChangeDateTime = queued.Ticks;
                // The spooled row gets a UTC one hour before the queued time (07:00) and the sent
                // row one hour after it (09:00). Both are stored as ticks.
                status.UTC = queued.AddHours(code == "SPOO" ? -1 : 1).Ticks;
                status.Save();
                // The job's current state is moved after each save, so it ends on the sent state.
                Sql("UPDATE BtPrintJobs SET CurrentJobStateID = " + status.JobStateID + " WHERE PrintJobID = 30");
            }

            MaestroJobDetails details = MaestroJobDetails.GetDetails(XpoDatabaseConnection.Instance.ConnectToDatabase(false), 30);

            Assert.Equal("Labels.btw", details.Document);
            Assert.Equal("Sent", details.CurrentState);
            // The history keeps the write order, and its first entry carries the 07:00 UTC.
            Assert.Equal(new[] { "Queued", "Sent" }, details.StatusHistory.Select(s => s.State.Description));
            Assert.Equal(queued.AddHours(-1), details.StatusHistory[0].UTC);
            Assert.Equal("Sent", JobState.GetJobState(Rows<MaestroJob>("[PrintJobID] = 30").Single().CurrentStateId).Description);
            // An unknown job id gives null instead of empty details.
            Assert.Null(MaestroJobDetails.GetDetails(XpoDatabaseConnection.Instance.ConnectToDatabase(false), 31));

            // The serialized details include the job's user, written as a Name element.
            StringWriter xml = new StringWriter();
            new XmlSerializer(typeof(MaestroJobDetails)).Serialize(xml, details);
            Assert.Contains("<Name>operator</Name>", xml.ToString());
        }

        [Fact]
        public void TheSizeReportCountsThePrinterMonitorsTablesAsItsData()
        {
            Seagull.BtSystem.DataAccess.SqlClient.DatabaseSizeInfo info = new Seagull.BtSystem.DataAccess.SqlClient.DatabaseSizeInfo();
            // ReadDbSizeInfo fills info and reports success through its return value.
            Assert.True(new Seagull.BtSystem.DataAccess.SqlClient.SqlClassifier(SystemDatabase.ConnectionString(m_db.Name)).ReadDbSizeInfo(info));
            // The fixture's printer-monitor tables must add a positive byte count.
            Assert.True(info.MaestroUsedBytes > 0);
        }

        [Fact]
        public void InventoryEventsSerializeForTheirOverview()
        {
            Sql("INSERT INTO PmInventoryStrings (StringID, Text) VALUES (40, N'4x6 labels')",
                "INSERT INTO PmInventoryEvents (Text, DescriptionID) VALUES (N'low stock', 40)");
            // The criteria follow DescriptionId to the text of inventory string 40.
            InventoryEvent inventoryEvent = Rows<InventoryEvent>("[DescriptionId.Text] = ?", "4x6 labels").Single();

            StringWriter xml = new StringWriter();
            new XmlSerializer(typeof(InventoryEvent)).Serialize(xml, inventoryEvent);

            // DescriptionText returns the referenced string's text, while the serialized XML
            // carries the event's own Text.
            Assert.Equal("4x6 labels", inventoryEvent.DescriptionText);
            Assert.Contains("<Text>low stock</Text>", xml.ToString());
        }
    }
}
