using System;

namespace Seagull.BtSystem.Client
{
    public enum ConnectionStatus { NotConnected, Connected }

    public enum ServiceStatus { Stopped, Running }

    public enum SetPropertiesResult { Ok, AccessDenied, InvalidSettings, Failed }

    /// <summary>Where a maintenance plan run stands: queued, running, or its outcome.</summary>
    public enum EPlanRunStatus { Unknown, Waiting, Running, Passed, Failed }

    public enum EMaintenancePeriods { Daily, Weekly, Monthly }

    public enum EMaintenanceTypes { Maintenance, UpdateStatistics, Backup, Purge, Restore }

    /// <summary>
    /// What the data service publishes over .NET Remoting (TCP and IPC): the one contract that the
    /// service's DataService implements and ServerStatelessConnection calls.
    /// </summary>
    public interface IDataService
    {
        /// <summary>The service's options; bReload reads its settings file again first.</summary>
        XmlDataService GetDataServiceOptions(bool bReload);
        /// <summary>Merges the sections of an XmlDataService document into the settings and saves them.</summary>
        SetPropertiesResult SetServiceProperties(string xmlSettings);
        void RefreshMaintenancePlans(bool bForce);
        void BecomeMaintenancePrimary(bool bPrimary);
        bool IsMaintenanceEnabled();
        void EnableMaintenance(bool bEnable);
        /// <summary>The configured plan at taskIndex with its last and next run.</summary>
        DbMaintenanceInfo GetScheduledPlanInfo(int taskIndex);
        void GetMaintenanceServerTimes(out DateTime serverNow, out DateTime serverUtcNow);
        EPlanRunStatus GetPlanRunStatus(int planId);
        DbMaintenanceInfo GetPlanInfo(int planId);
        /// <summary>Queues the configured plan of that name; returns the run's plan id.</summary>
        int RunPlanNow(string planName);
        /// <summary>Queues a one-off plan (backup, restore, purge...); returns the run's plan id.</summary>
        int RunTask(DataServiceMaintenanceTasksTask task);
        /// <summary>The schema version of the system database as major*100+minor*10 ("1510"), or null.</summary>
        string GetDatabaseVersion();
        bool TestDbAccess(string connectionString, out bool emptyDb);
        bool IsDbUpgradeRequired();
        /// <summary>A spooled print job to track through the printer monitor until it ends.</summary>
        void AddPrintJob(string printerName, string printerModel, string portName, uint spoolerId, Guid printJobGuid);
    }
}
