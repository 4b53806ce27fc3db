/*
 * Serves the data service to remote callers as a MarshalByRefObject whose lease never expires.
 * Most methods pass straight through to ServiceProperties or to the maintenance and job-thread
 * managers held by DataServiceSingleton, so they depend on DataServiceSingleton.Start having
 * created those. The database methods open their own connections through EntityFactory.DbFactory
 * and read the schema version with the stored procedure named by DbSchemaVersion.ProcedureName.
 * ReadVersion turns every failure into null, and callers read null as "no schema".
 */
using System;
using System.Data;
using System.Data.Common;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.Server
{
    /// <summary>
    /// The data service that the Windows service publishes over TCP and IPC as a well-known
    /// singleton: options, maintenance and print-job tracking for the suite's programs.
    /// </summary>
    public class DataService : MarshalByRefObject, IDataService
    {
        /// <summary>The singleton lives as long as the service.</summary>
        public override object InitializeLifetimeService()
        {
            // A null lease means an infinite lifetime, so remoting keeps the object however long
            // it sits idle.
            return null;
        }

        public XmlDataService GetDataServiceOptions(bool bReload)
        {
            // With bReload the stored properties are read again and applied (Apply gets false)
            // before anything is returned.
            if (bReload)
            {
                ServiceProperties.Load();
                ServiceProperties.Apply(false);
            }
            XmlDataService options = ServiceProperties.DataServiceOptions;
            // Only Settings and Maintenance are carried into a new XmlDataService; the object
            // returned is not the one ServiceProperties holds.
            return new XmlDataService { Settings = options.Settings, Maintenance = options.Maintenance };
        }

        public SetPropertiesResult SetServiceProperties(string xmlSettings)
        {
            return ServiceProperties.Merge(xmlSettings);
        }

        public void RefreshMaintenancePlans(bool bForce)
        {
            DataServiceSingleton.Maintenance.Refresh();
        }

        public void BecomeMaintenancePrimary(bool bPrimary)
        {
            DataServiceSingleton.Maintenance.Primary = bPrimary;
        }

        public bool IsMaintenanceEnabled()
        {
            return DataServiceSingleton.Maintenance.Enabled;
        }

        public void EnableMaintenance(bool bEnable)
        {
            DataServiceSingleton.Maintenance.Enabled = bEnable;
        }

        public DbMaintenanceInfo GetScheduledPlanInfo(int taskIndex)
        {
            return DataServiceSingleton.Maintenance.GetScheduledPlanInfo(taskIndex);
        }

        public void GetMaintenanceServerTimes(out DateTime serverNow, out DateTime serverUtcNow)
        {
            // Both values come from one UtcNow reading, so they describe the same instant; the
            // local one uses the server's time zone.
            serverUtcNow = DateTime.UtcNow;
            serverNow = serverUtcNow.ToLocalTime();
        }

        public EPlanRunStatus GetPlanRunStatus(int planId)
        {
            return DataServiceSingleton.Maintenance.GetPlanRunStatus(planId);
        }

        public DbMaintenanceInfo GetPlanInfo(int planId)
        {
            return DataServiceSingleton.Maintenance.GetPlanInfo(planId);
        }

        public int RunPlanNow(string planName)
        {
            return DataServiceSingleton.Maintenance.RunNow(planName);
        }

        public int RunTask(DataServiceMaintenanceTasksTask task)
        {
            return DataServiceSingleton.Maintenance.RunTask(task);
        }

        public string GetDatabaseVersion()
        {
            Version version = ReadVersion(EntityFactory.ConnectionString);
            // Only major and minor count: version 10.3.1 gives 10*100 + 3*10 = 1030, and the build
            // part is dropped; no readable version gives null.
            return version == null ? null : (version.Major * 100 + version.Minor * 10).ToString();
        }

        /// <summary>True when the database can be opened; emptyDb when it holds no system database schema.</summary>
        public bool TestDbAccess(string connectionString, out bool emptyDb)
        {
            // Set before the try so the out value is defined on the failure path too.
            emptyDb = false;
            try
            {
                using (DbConnection connection = EntityFactory.DbFactory.CreateConnection())
                {
                    connection.ConnectionString = connectionString;
                    connection.Open();
                }
            }
            catch (Exception)
            {
                return false;
            }
            // The version is read only after the plain open succeeded, so emptyDb true means the
            // database opened but the version procedure gave nothing parseable, including when the
            // procedure call itself failed.
            emptyDb = ReadVersion(connectionString) == null;
            return true;
        }

        public bool IsDbUpgradeRequired()
        {
            Version version = ReadVersion(EntityFactory.ConnectionString);
            // Build and revision are cut off before comparing, so 5.1.9 against a required 5.1
            // needs no upgrade; a missing version never reports an upgrade.
            return version != null && new Version(version.Major, version.Minor) < DbSchemaVersion.RequiredVersion;
        }

        public void AddPrintJob(string printerName, string printerModel, string portName, uint spoolerId, Guid printJobGuid)
        {
            // While the request manager is stopped, jobs are dropped without any error to the
            // caller.
            if (BtRequestManager.IsStopped)
                return;
            DataServiceSingleton.JobThreadManager.AddPrintJob(printerName, printerModel, portName, spoolerId, printJobGuid);
        }

        /// <summary>The schema version the database reports, or null when it reports none.</summary>
        private static Version ReadVersion(string connectionString)
        {
            try
            {
                using (DbConnection connection = EntityFactory.DbFactory.CreateConnection())
                {
                    connection.ConnectionString = connectionString;
                    connection.Open();
                    using (DbCommand command = connection.CreateCommand())
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.CommandText = DbSchemaVersion.ProcedureName;
                        Version version;
                        // ExecuteScalar's first column of the first row is turned into text; null
                        // or DBNull becomes an empty string, which TryParse rejects, so the result
                        // is null.
                        return Version.TryParse(Convert.ToString(command.ExecuteScalar()), out version) ? version : null;
                    }
                }
            }
            catch (Exception)
            {
                // A failed connection or procedure call also yields null, so callers cannot tell
                // an unreachable database from one with no version.
                return null;
            }
        }
    }
}
