using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.Server
{
    /// <summary>
    /// The data service's running parts, shared by the remoted DataService and the Windows
    /// service: the print-job threads (with the print-events monitor) and the maintenance plans.
    /// </summary>
    public static class DataServiceSingleton
    {
        private static readonly object m_lock = new object();

        public static JobThreadManager JobThreadManager { get; private set; }
        public static MaintenanceManager Maintenance { get; private set; }

        public static void Start()
        {
            lock (m_lock)
            {
                if (JobThreadManager != null)
                    return;
                BtRequestManager.Start();
                JobThreadManager = new JobThreadManager();
                Maintenance = new MaintenanceManager();
                Maintenance.Start();
                ServerState.State = ServerState.States.Running;
            }
        }

        public static void Stop()
        {
            lock (m_lock)
            {
                if (Maintenance != null)
                    Maintenance.Stop();
                if (JobThreadManager != null)
                    JobThreadManager.Dispose();
                Maintenance = null;
                JobThreadManager = null;
                ServerState.State = ServerState.States.Stopped;
            }
        }

        public static void SuspendAllThreads()
        {
            if (JobThreadManager != null)
                JobThreadManager.Suspend();
            if (Maintenance != null)
                Maintenance.Suspend();
        }

        public static void ResumeAllThreads()
        {
            if (JobThreadManager != null)
                JobThreadManager.Resume();
            if (Maintenance != null)
                Maintenance.Resume();
        }

        /// <summary>Drops cached texts read from the database (they are read again in the new language).</summary>
        public static void ClearAllCaches()
        {
            PrinterStatusCache.Instance.Clear();
        }
    }
}
