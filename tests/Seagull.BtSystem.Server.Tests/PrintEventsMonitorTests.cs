/*
 * Tests how print-job events turn into status rows. The class fixture gives the whole class one
 * database; each test writes a settings file that enables the listener and ignores the Plain Paper
 * model, then starts a JobThreadManager. Tests insert a job row, register it under a fresh spooler
 * ID, raise events or monitor errors through EventMonitor, then poll the database until the
 * expected rows appear. Rows and Current read a job's history and current state back as short
 * strings.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Threading;
using Maestro.Interface;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.DataAccess.Tests;
using Xunit;

namespace Seagull.BtSystem.Server.Tests
{
    /// <summary>
    /// Print jobs tracked by the print-events monitor as the job-thread manager runs it, driven by
    /// the printer-monitor stand-in, writing into a fresh system database.
    /// </summary>
    public class PrintEventsMonitorTests : IClassFixture<SystemDatabase>, IDisposable
    {
        private readonly SystemDatabase m_db;
        private readonly string m_settings = Path.GetTempFileName();
        private readonly JobThreadManager m_jobs;
        /// <summary>
        /// Static and only ever incremented, so spooler IDs do not repeat within a run, even across
        /// test instances.
        /// </summary>
        private static uint m_spoolerId = 100;

        public PrintEventsMonitorTests(SystemDatabase db)
        {
            m_db = db;
            File.WriteAllText(m_settings, "<DataService><Settings><EnableDalListener>true</EnableDalListener>"
                + "<IgnoreStatusPrinters><Printer ModelName=\"Plain Paper\" /></IgnoreStatusPrinters></Settings></DataService>");
            // Set before the manager is built, so it is in place when the manager starts.
            ServiceProperties.FileName = m_settings;
            m_jobs = new JobThreadManager();
        }

        public void Dispose()
        {
            m_jobs.Dispose();
            File.Delete(m_settings);
        }

        private Guid NewJob()
        {
            Guid guid = Guid.NewGuid();
            // Each job starts with ErrorOccurred 0, so Current can show an error setting it to 1.
            SystemDatabase.Run(SystemDatabase.ConnectionString(m_db.Name), "INSERT INTO BtPrintJobs (GUID, ErrorOccurred) VALUES ('" + guid + "', 0)");
            return guid;
        }

        private static object Scalar(string sql)
        {
            using (DbConnection connection = EntityFactory.DbFactory.CreateConnection())
            {
                connection.ConnectionString = EntityFactory.ConnectionString;
                connection.Open();
                using (DbCommand command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    return command.ExecuteScalar();
                }
            }
        }

        /// <summary>The job's status rows as "CODE:printer status" joined by commas, in order (only errors carry a printer status).</summary>
        private static string Rows(Guid guid)
        {
            // A job with no status rows gives an empty string: the aggregate is NULL and
            // Convert.ToString turns DBNull into empty.
            return Convert.ToString(Scalar("SELECT GROUP_CONCAT(CONCAT(s.Code, ':', p.Status) ORDER BY j.UTC SEPARATOR ',') FROM BtJobStatus j "
                + "JOIN BtPrintJobs b ON b.PrintJobID = j.PrintJobID JOIN JobStates s ON s.JobStateID = j.JobStateID "
                + "JOIN PrinterStatus p ON p.PrinterStatusID = j.PrinterStatusID WHERE b.GUID = '" + guid + "'"));
        }

        private static string Current(Guid guid)
        {
            // Gives the state code, the error flag as 0 or 1, and 1 when the current status is the
            // job's latest row; after Spooled and Printed that is PRIN:0:1.
            return Convert.ToString(Scalar("SELECT CONCAT(s.Code, ':', b.ErrorOccurred + 0, ':', b.CurrentJobStatusID = (SELECT MAX(JobStatusID) FROM BtJobStatus j WHERE j.PrintJobID = b.PrintJobID)) "
                + "FROM BtPrintJobs b JOIN JobStates s ON s.JobStateID = b.CurrentJobStateID WHERE b.GUID = '" + guid + "'"));
        }

        private void WaitFor(Func<bool> done)
        {
            // Polls up to 100 times every 100 ms, about ten seconds, then asserts so a timeout
            // fails the test.
            for (int i = 0; i < 100 && !done(); i++)
                Thread.Sleep(100);
            Assert.True(done());
        }

        private static void Raise(string printer, uint id, JobEvent e, string status = "Ready", PrinterStatusSeverity severity = PrinterStatusSeverity.Information)
        {
            // The count must be 1 for a tracked job; untracked jobs get 0, as later tests check.
            Assert.Equal(1, EventMonitor.Raise(printer, id, e, new JobEventInfo { JobName = "label", PrinterStatus = status, PrinterStatusSeverity = severity }));
        }

        [Fact]
        public void EventsWriteStatusRowsAndMoveTheJobUntilItCompletes()
        {
            Guid guid = NewJob();
            uint id = ++m_spoolerId;
            m_jobs.AddPrintJob("Zebra", "ZT410", "USB001", id, guid);
            Raise("Zebra", id, JobEvent.Spooled);
            Raise("Zebra", id, JobEvent.Printed);
            // After Printed the current state is PRIN, the error flag stays 0 and the job is still
            // held.
            WaitFor(() => Rows(guid) == "SPOO:,PRIN:");
            Assert.Equal("PRIN:0:1", Current(guid));

            Raise("Zebra", id, JobEvent.Completed);
            // Completed releases the job, and then its subscription goes away.
            WaitFor(() => !m_jobs.IsHeld(guid));
            WaitFor(() => m_jobs.PrintEventsMonitor.EventMonitor.SubscriptionCount == 0);
            Assert.Equal("SPOO:,PRIN:,COMP:", Rows(guid));
        }

        [Fact]
        public void CancelAndErrorAreRecorded()
        {
            Guid cancelled = NewJob(), failed = NewJob(), unknown = NewJob();
            uint a = ++m_spoolerId, b = ++m_spoolerId, c = ++m_spoolerId;
            m_jobs.AddPrintJob("Zebra", "ZT410", "USB001", a, cancelled);
            m_jobs.AddPrintJob("Zebra", "ZT410", "USB001", b, failed);
            m_jobs.AddPrintJob("Zebra", "ZT410", "USB001", c, unknown);
            Raise("Zebra", a, JobEvent.Cancelled);
            // An Error of severity Error stores the printer status text, sets the error flag and
            // keeps the job held.
            Raise("Zebra", b, JobEvent.Error, "Out of paper", PrinterStatusSeverity.Error);
            // Severity None stores the unknown text instead of the raised status.
            Raise("Zebra", c, JobEvent.Error, "whatever", PrinterStatusSeverity.None);

            WaitFor(() => !m_jobs.IsHeld(cancelled));
            Assert.Equal("CANC:", Rows(cancelled));
            WaitFor(() => Rows(failed) == "ERRO:Out of paper");
            Assert.Equal("ERRO:1:1", Current(failed));
            Assert.True(m_jobs.IsHeld(failed));
            WaitFor(() => Rows(unknown) == "ERRO:" + BtStrings.IDS_UNKNOWN);
        }

        [Fact]
        public void IgnoredPrintersGetAnUnknownRowAndAreNotTracked()
        {
            Guid byModel = NewJob(), byPort = NewJob();
            uint a = ++m_spoolerId, b = ++m_spoolerId;
            // The ignored model matches case-insensitively: plain paper matches Plain Paper.
            m_jobs.AddPrintJob("Office", "plain paper", "LPT1:", a, byModel);
            // This model is not in the settings, so the job is ignored by its file-path port.
            m_jobs.AddPrintJob("PDF", "Writer", "Documents\\*.pdf", b, byPort);

            WaitFor(() => !m_jobs.IsHeld(byModel) && !m_jobs.IsHeld(byPort));
            Assert.Equal("UNKO:" + BtStrings.IDS_UNKNOWN_STATUS, Rows(byModel));
            Assert.Equal("UNKO:" + BtStrings.IDS_UNKNOWN_STATUS, Rows(byPort));
            // Ignored jobs have no subscription, so raising for them reaches none.
            Assert.Equal(0, EventMonitor.Raise("Office", a, JobEvent.Spooled, new JobEventInfo()));
        }

        [Fact]
        public void MonitorErrorMarksThatComputersJobsUnknown()
        {
            Guid remote = NewJob(), local = NewJob();
            uint a = ++m_spoolerId, b = ++m_spoolerId;
            m_jobs.AddPrintJob("\\\\PRINTHOST\\Zebra", "ZT410", "USB001", a, remote);
            m_jobs.AddPrintJob("Zebra", "ZT410", "USB001", b, local);

            // The computer name matches case-insensitively: printhost matches the PRINTHOST prefix
            // of the remote printer.
            EventMonitor.RaiseError(new ErrorInfo { ComputerName = "printhost", Type = ErrorType.MaestroNotRunning, Message = "down" });
            WaitFor(() => !m_jobs.IsHeld(remote));
            Assert.Equal("UNKO:" + BtStrings.IDS_UNKNOWN_MAESTRO_NOT_RUNNING, Rows(remote));
            // The local job is untouched: still held, with no rows.
            Assert.True(m_jobs.IsHeld(local));
            Assert.Equal(string.Empty, Rows(local));
        }

        [Fact]
        public void DisposingMarksPendingJobsUnknown()
        {
            Guid guid = NewJob();
            uint id = ++m_spoolerId;
            m_jobs.AddPrintJob("Zebra", "ZT410", "USB001", id, guid);
            Raise("Zebra", id, JobEvent.Started);

            // Disposal records each pending job as never received, after its last real state.
            m_jobs.Dispose();
            Assert.Equal("STAR:,UNKO:" + BtStrings.IDS_UNKNOWN_STATUS_NEVER_RECEIVED, Rows(guid));
            Assert.False(m_jobs.IsHeld(guid));
            // After disposal no subscription is left for the job.
            Assert.Equal(0, EventMonitor.Raise("Zebra", id, JobEvent.Spooled, new JobEventInfo()));
        }
    }
}
