using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.UI;
using Seagull.Security;

namespace Seagull.BtSystem.Setup
{
    /// <summary>
    /// The maintenance operations of the setup dialog and of the command line, through the data
    /// service: run the configured plan, back up, restore, purge, and follow a run to its end.
    /// Each operation returns the id of the run the service queued (DbMaintenanceInfo.UninitializedId
    /// when it queued none).
    /// </summary>
    public class MaintenanceHelper
    {
        private static readonly TimeSpan PollInterval = TimeSpan.FromMilliseconds(250);

        public ServiceClientHelper ClientHelper { get; set; }

        /// <summary>The backup file, on the database server's disk.</summary>
        public string BackupPath { get; set; }

        /// <summary>
        /// Whether this computer's edition includes the system database's maintenance. The label
        /// engine's licensing is not here, so no edition does.
        /// </summary>
        public static bool IsRequiredEdition()
        {
            BarTenderLicensingRegistryInfo.Refresh();
            return BarTenderLicensingRegistryInfo.IsPro() && !BarTenderLicensingRegistryInfo.IsExpiredTrial();
        }

        /// <summary>Whether the user may administer the setup; when not, the permission and its application, for the message.</summary>
        public static bool HasAdministerPermission(out string permission, out string application)
        {
            bool bPass;
            using (SecurityManager security = new SecurityManager())
                bPass = security.HasPermission(SecurityPermission.Administer);
            permission = bPass ? string.Empty : SecurityManager.SecurityPermissionText(SecurityPermission.Administer);
            application = bPass ? string.Empty : SecurityManager.SecurityApplicationText(SecurityPermission.Administer);
            return bPass;
        }

        /// <summary>Connects a new ServiceClientHelper to this computer's data service; logs why when it cannot.</summary>
        public bool ConnectToClientHelper()
        {
            ClientHelper = new ServiceClientHelper();
            if (ClientHelper.Connect())
                return true;
            SeagullMessage.MsgNum msg = SeagullMessage.MsgNum.IDS_RPC_NO_CONNECTION_E1008;
            LogPublisher.Error((int)msg, SeagullMessage.GetFormat(msg), UiHelper.AppName, BtStrings.IDS_DATASERVICE_NAME, Utils.LocalMachineName);
            return false;
        }

        private ServerStatelessConnection Connection
        {
            get { return ClientHelper == null ? null : ClientHelper.DataServiceConnection; }
        }

        /// <summary>The plan configured in the service, or null when there is none.</summary>
        public DbMaintenanceInfo GetConfiguredMaintenanceInfo()
        {
            if (Connection == null)
                return null;
            Exception ex = null;
            DbMaintenanceInfo info = Connection.GetScheduledPlanInfo(0, -1, ref ex);
            return info == null || string.IsNullOrEmpty(info.Name) ? null : info;
        }

        public string GetConfiguredPlanName()
        {
            DataServiceMaintenanceTasksTask task = ClientHelper == null ? null : ClientHelper.GetTask(0);
            return task == null ? ServiceClientHelper.DefaultPlanName : task.Name;
        }

        /// <summary>True, after showing the message, when the configured plan is running.</summary>
        public bool TestMaintenanceRunning(SeagullMessage.MsgNum msgNum)
        {
            DbMaintenanceInfo info = GetConfiguredMaintenanceInfo();
            if (info == null || !DbMaintenanceInfo.IsInProcess(info.RunStatus))
                return false;
            SeagullMessage.Show(msgNum);
            return true;
        }

        public int RunNow(string planName)
        {
            if (Connection == null)
                return DbMaintenanceInfo.UninitializedId;
            Exception ex = null;
            return Connection.RunPlanNow(planName, ref ex);
        }

        /// <summary>Sets BackupPath, when it is not set, to the database's name in the user's documents.</summary>
        public void InitializeBackupPath()
        {
            if (!string.IsNullOrEmpty(BackupPath))
                return;
            string name = ClientHelper == null || string.IsNullOrEmpty(ClientHelper.DatabaseName) ? "Backup" : ClientHelper.DatabaseName;
            BackupPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), name + ".bak");
        }

        public int Backup()
        {
            return RunTask(EMaintenanceTypes.Backup);
        }

        public int Restore()
        {
            return RunTask(EMaintenanceTypes.Restore);
        }

        /// <summary>Purges the records older than the configured plan keeps (the service's default when it sets none).</summary>
        public int Purge()
        {
            return RunTask(EMaintenanceTypes.Purge);
        }

        private int RunTask(EMaintenanceTypes type)
        {
            if (Connection == null)
                return DbMaintenanceInfo.UninitializedId;
            DataServiceMaintenanceTasksTask configured = ClientHelper.GetTask(0);
            DataServiceMaintenanceTasksTask task = new DataServiceMaintenanceTasksTask
            {
                Name = Utils.NameFromPlanType(type),
                Type = type,
                BackupFile = BackupPath,
                PurgeDays = configured == null ? 0 : configured.PurgeDays
            };
            Exception ex = null;
            return Connection.RunTask(task, ref ex);
        }

        /// <summary>The run's state, or null for no run (or when the service does not know it).</summary>
        public DbMaintenanceInfo GetCurrentMaintenanceInfo(int planId)
        {
            if (Connection == null || DbMaintenanceInfo.IsUninitializedId(planId))
                return null;
            Exception ex = null;
            return Connection.GetPlanInfo(planId, ref ex);
        }

        /// <summary>Waits until the run has passed or failed; false when it does not end in time or is unknown.</summary>
        public bool WaitForPlanToComplete(int planId, TimeSpan timeout)
        {
            if (Connection == null || DbMaintenanceInfo.IsUninitializedId(planId))
                return false;
            Stopwatch watch = Stopwatch.StartNew();
            while (true)
            {
                Exception ex = null;
                EPlanRunStatus status = Connection.GetPlanRunStatus(planId, ref ex);
                if (status == EPlanRunStatus.Passed || status == EPlanRunStatus.Failed)
                    return true;
                if (status == EPlanRunStatus.Unknown || watch.Elapsed >= timeout)
                    return false;
                Thread.Sleep(PollInterval);
            }
        }

        /// <summary>
        /// Tells the user (through the log's listeners) how the run ended: its error, or, for a run
        /// the user commanded, that it completed. info names the plan when the service's does not.
        /// </summary>
        public void ShowStatusNotification(int planId, bool bCommanded, DbMaintenanceInfo info)
        {
            DbMaintenanceInfo run = GetCurrentMaintenanceInfo(planId);
            if (run == null || DbMaintenanceInfo.IsInProcess(run.RunStatus))
                return;
            string name = string.IsNullOrEmpty(run.Name) && info != null ? info.Name : run.Name;
            if (!run.Passed)
            {
                SeagullMessage.MsgNum msg = SeagullMessage.MsgNum.PLAN_ERROR;
                LogPublisher.Error((int)msg, SeagullMessage.GetFormat(msg), name, run.ErrorMessage);
            }
            else if (bCommanded)
            {
                SeagullMessage.MsgNum msg = SeagullMessage.MsgNum.PLAN_COMPLETED;
                LogPublisher.Information((int)msg, SeagullMessage.GetFormat(msg), name);
            }
        }
    }
}
