/*
 * Starts the data service in-process for each test by calling OnStart and OnStop through
 * reflection. Each run gets its own settings file, port and IPC name, over the shared
 * SystemDatabase fixture. Tests talk to it through TCP or IPC clients, poll plan runs with
 * WaitForRun, and check MessageLog directly with Numbers. Dispose stops the service and deletes
 * the temporary directory.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using Microsoft.Win32;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.DataAccess.Tests;
using Seagull.BtSystem.Server;
using Seagull.BtSystem.UI;
using Xunit;

namespace Seagull.BtSystem.Tests
{
    /// <summary>
    /// The Windows service started and stopped as the service host does it (OnStart/OnStop), on its
    /// own ports and settings file, with clients connected the way the suite's programs connect.
    /// </summary>
    public class ServiceTests : IClassFixture<SystemDatabase>, IDisposable
    {
        private readonly SystemDatabase m_db;
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "btservice_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// A port from 15160 to 16159; the IPC name is derived from the same number.
        /// </summary>
        private readonly int m_port = 15160 + new Random().Next(1000);
        private Service m_service;

        public ServiceTests(SystemDatabase db)
        {
            m_db = db;
            Directory.CreateDirectory(m_dir);
            // The static settings path is pointed at this test's file before Start, so the service
            // reads these settings in OnStart.
            ServiceProperties.FileName = Path.Combine(m_dir, "DataService.xml");
            File.WriteAllText(ServiceProperties.FileName, "<DataService><Settings><TcpPortDataService>" + m_port + "</TcpPortDataService>"
                + "<IpcPortDataService>bttest" + m_port + "</IpcPortDataService><ConnectionString>" + SystemDatabase.ConnectionString(db.Name)
                + "</ConnectionString><SystemDbIsSetup>true</SystemDbIsSetup></Settings></DataService>");
            Start();
        }

        public void Dispose()
        {
            Stop();
            Directory.Delete(m_dir, true);
        }

        private void Start()
        {
            // A new Service each time, so a restart begins from a fresh instance.
            m_service = new Service();
            typeof(Service).GetMethod("OnStart", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(m_service, new object[] { new string[0] });
        }

        private void Stop()
        {
            // Safe to call twice: after the first call the field is null, so Dispose after a
            // test's own Stop does nothing more.
            if (m_service != null)
                typeof(Service).GetMethod("OnStop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(m_service, null);
            m_service = null;
        }

        private ServiceClientHelper Client(bool tcp)
        {
            // The port and IPC name match those written into the settings file by the constructor.
            ServiceClientHelper client = new ServiceClientHelper { UseTcp = tcp, TcpPort = m_port, IpcPortName = "bttest" + m_port };
            Assert.True(client.Connect());
            return client;
        }

        private static EPlanRunStatus WaitForRun(ServerStatelessConnection connection, int plan)
        {
            Exception ex = null;
            EPlanRunStatus status = EPlanRunStatus.Unknown;
            // Polls up to 300 times at 100 ms, about 30 seconds, until the run passes or fails. On
            // a timeout it returns the last status read, which the caller's assert then rejects.
            for (int i = 0; i < 300 && (status = connection.GetPlanRunStatus(plan, ref ex)) != EPlanRunStatus.Passed && status != EPlanRunStatus.Failed; i++)
                Thread.Sleep(100);
            Assert.Null(ex);
            return status;
        }

        [Fact]
        public void ClientsConnectOverTcpAndIpcUntilTheServiceStops()
        {
            ServiceClientHelper tcp = Client(true), ipc = Client(false);
            // The version comes back scaled by 100, so "1510" gives 15.1. Invariant formatting
            // keeps it "15.1" in any culture.
            Assert.Equal("15.1", (float.Parse(GetVersion(tcp)) / 100).ToString(CultureInfo.InvariantCulture));
            Assert.Equal(m_port, ipc.Settings.TcpPortDataService);
            Assert.Equal(m_db.Name, ipc.DatabaseName);
            bool empty;
            Assert.True(ipc.TestDbAccess(ipc.ConnectionStr, out empty));
            Assert.False(empty);
            Assert.False(ipc.IsDbUpgradeRequired(null));

            // After OnStop, the server state is Stopped and neither client can fetch settings.
            Stop();
            Assert.Equal(ServerState.States.Stopped, ServerState.State);
            Assert.Null(tcp.GetLatestSettings());
            Assert.Null(ipc.GetLatestSettings());
            Start();
        }

        private static string GetVersion(ServiceClientHelper client)
        {
            client.GetDatabaseVersion();
            return client.Contract.Database.Version;
        }

        [Fact]
        public void SubmittedPropertiesAreKeptAcrossARestart()
        {
            ServiceClientHelper client = Client(false);
            // Submitted over IPC, then read over TCP after a restart, so the values must have been
            // written to the settings file.
            client.Settings.IgnoreStatusPrinters = new[] { new DataServiceSettingsPrinter { ModelName = "Plain Paper" } };
            client.MaintenanceEnabled = true;
            client.SetTask(0, client.GetDefaultMaintenanceTask());
            Assert.True(client.SubmitServiceProperties());

            Stop();
            Start();
            client = Client(true);
            Assert.Equal("Plain Paper", client.Settings.IgnoreStatusPrinters[0].ModelName);
            Assert.True(client.MaintenanceEnabled);
            Assert.Equal(ServiceClientHelper.DefaultPlanName, client.GetTask(0).Name);
        }

        [Fact]
        public void MaintenanceIsEnabledScheduledAndRunNow()
        {
            ServerStatelessConnection connection = Client(false).DataServiceConnection;
            Exception ex = null;
            connection.EnableMaintenance(true, ref ex);
            Assert.True(connection.IsMaintenanceEnabled(ref ex));
            connection.EnableMaintenance(false, ref ex);
            Assert.False(connection.IsMaintenanceEnabled(ref ex));

            DataServiceMaintenanceTasksTask task = new DataServiceMaintenanceTasksTask { Name = "Weekly", Type = EMaintenanceTypes.UpdateStatistics, Recurrence = EMaintenancePeriods.Weekly, Weekday = DayOfWeek.Sunday, Time = "03:30" };
            // Submits only the Maintenance part of the properties. Plans are then refreshed, so
            // the schedule below reflects this task.
            Assert.Equal(SetPropertiesResult.Ok, connection.SetServiceProperties(XmlDataService.Serialize(new XmlDataService { Maintenance = new DataServiceMaintenance { Tasks = new[] { task } } }), null, -1));
            connection.RefreshMaintenancePlans(false, ref ex);
            DbMaintenanceInfo plan = connection.GetScheduledPlanInfo(0, 120, ref ex);
            Assert.Equal("Weekly", plan.Name);
            Assert.Equal(DayOfWeek.Sunday, plan.NextRunTime.DayOfWeek);
            Assert.Equal(new TimeSpan(3, 30, 0), plan.NextRunTime.TimeOfDay);
            // The plan has not run yet, so its last run time is still the uninitialized value.
            Assert.True(DbMaintenanceInfo.IsUninitialized(plan.LastRunTime));

            DateTime now, utc;
            connection.GetMaintenanceServerTimes(out now, out utc, ref ex);
            // The server's UTC clock must agree with the local one to within a minute.
            Assert.True(Math.Abs((utc - DateTime.UtcNow).TotalMinutes) < 1);

            int run = connection.RunPlanNow("Weekly", ref ex);
            Assert.Equal(EPlanRunStatus.Passed, WaitForRun(connection, run));
            plan = connection.GetScheduledPlanInfo(0, 120, ref ex);
            Assert.True(plan.Passed);
            Assert.False(DbMaintenanceInfo.IsUninitialized(plan.LastRunTime));
            // An unknown plan name returns UninitializedId without setting an error.
            Assert.Equal(DbMaintenanceInfo.UninitializedId, connection.RunPlanNow("none", ref ex));
            Assert.Null(ex);
        }

        [Fact]
        public void BackupRestoreAndPurge()
        {
            ServerStatelessConnection connection = Client(true).DataServiceConnection;
            Exception ex = null;
            string file = Path.Combine(m_dir, "system.bak");
            string db = SystemDatabase.ConnectionString(m_db.Name);
            long old = DateTime.UtcNow.AddDays(-40).Ticks, recent = DateTime.UtcNow.Ticks;
            // Resets the table to two rows: row 1 is 40 days old and row 2 is current.
            SystemDatabase.Run(db, "DELETE FROM MessageLog", "INSERT INTO MessageLog (Number, UTC) VALUES (1, " + old + "), (2, " + recent + ")");

            Assert.Equal(EPlanRunStatus.Passed, WaitForRun(connection, connection.RunTask(new DataServiceMaintenanceTasksTask { Name = "Backup", Type = EMaintenanceTypes.Backup, BackupFile = file }, ref ex)));
            Assert.True(File.Exists(file));

            Assert.Equal(EPlanRunStatus.Passed, WaitForRun(connection, connection.RunTask(new DataServiceMaintenanceTasksTask { Name = "Purge", Type = EMaintenanceTypes.Purge }, ref ex)));
            // The purge removed only the old row.
            Assert.Equal("2", Numbers(db));

            Assert.Equal(EPlanRunStatus.Passed, WaitForRun(connection, connection.RunTask(new DataServiceMaintenanceTasksTask { Name = "Restore", Type = EMaintenanceTypes.Restore, BackupFile = file }, ref ex)));
            Assert.Equal("1,2", Numbers(db));

            int failed = connection.RunTask(new DataServiceMaintenanceTasksTask { Name = "Restore", Type = EMaintenanceTypes.Restore, BackupFile = file + ".missing" }, ref ex);
            Assert.Equal(EPlanRunStatus.Failed, WaitForRun(connection, failed));
            // A restore from a missing file fails, and its error names the file.
            Assert.Contains(".missing", connection.GetPlanInfo(failed, ref ex).ErrorMessage);
        }

        private static string Numbers(string connectionString)
        {
            using (var connection = Seagull.BtSystem.DataAccess.EntityFactory.DbFactory.CreateConnection())
            {
                connection.ConnectionString = connectionString;
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText = "SELECT GROUP_CONCAT(Number ORDER BY Number) FROM MessageLog";
                return Convert.ToString(command.ExecuteScalar());
            }
        }

        [Fact]
        public void ALanguageChangeInTheRegistryIsPickedUp()
        {
            // The shorter poll interval is set before restarting, so the new instance polls every
            // 200 ms.
            Service.LanguagePollInterval = TimeSpan.FromMilliseconds(200);
            Stop();
            Start();
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(UiHelper.RegistryLanguagePath))
            {
                // Picks a language different from the current one, so the change can be observed.
                string language = BtStrings.Culture.Name == "de-DE" ? "fr-FR" : "de-DE";
                key.SetValue(UiHelper.RegistryLanguageValue, language);
                // Polls for up to 5 seconds until the service has switched the string culture.
                for (int i = 0; i < 50 && BtStrings.Culture.Name != language; i++)
                    Thread.Sleep(100);
                Assert.Equal(language, BtStrings.Culture.Name);
                key.DeleteValue(UiHelper.RegistryLanguageValue);
            }
        }
    }
}
