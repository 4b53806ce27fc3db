/*
 * Refresh rebuilds the scheduled plans from the settings. A background TemplateThread then makes
 * repeated passes. On each pass it first waits while suspended. Next, when this service is primary
 * and maintenance is enabled, it queues every scheduled plan whose time has come. Finally it
 * performs every waiting run through DatabaseMaintenance, which issues SQL statements on
 * connections of its own. Each run, whether scheduled or asked for by a client, gets a fresh id
 * and a record in m_runs that the status queries read. One lock guards all shared state, and it is
 * not held while the SQL runs.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Threading;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.Diagnostics;
using Seagull.Framework.Threading;

namespace Seagull.BtSystem.Server
{
    /// <summary>
    /// Runs the system database's maintenance: the plans kept in the service's settings, at their
    /// scheduled times while maintenance is enabled and this service is the primary one, and the
    /// runs that clients ask for (a plan now, or a one-off backup, restore or purge). Every run
    /// gets a plan id whose status and outcome clients can poll.
    /// </summary>
    public class MaintenanceManager : IThreadWorker
    {
        /// <summary>
        /// Used when a Purge task gives no positive number of days; the combined default plan does
        /// not fall back to it.
        /// </summary>
        public const int DefaultPurgeDays = 30;

        /// <summary>
        /// One queued run: the task to perform, the run's own record, and the scheduled plan it
        /// came from, which stays null for one-off tasks from RunTask.
        /// </summary>
        private class PlanRun
        {
            public DataServiceMaintenanceTasksTask Task;
            public DbMaintenanceInfo Info;
            public DbMaintenanceInfo Plan;
        }

        /// <summary>
        /// Guards m_runs, m_tasks, m_plans, m_lastId and the status fields of their records;
        /// callers of Queue must already hold it.
        /// </summary>
        private readonly object m_lock = new object();
        private readonly TemplateThread m_thread = new TemplateThread();
        private readonly ThreadMessageQueue<PlanRun> m_waiting = new ThreadMessageQueue<PlanRun>();
        /// <summary>
        /// Starts signalled; Suspend resets it so the worker blocks at the top of Execute until
        /// Resume.
        /// </summary>
        private readonly ManualResetEvent m_running = new ManualResetEvent(true);
        /// <summary>
        /// Every run queued since start, keyed by the id Queue returns; entries are not removed, so
        /// an id can still be polled after its run ends.
        /// </summary>
        private readonly Dictionary<int, DbMaintenanceInfo> m_runs = new Dictionary<int, DbMaintenanceInfo>();
        /// <summary>
        /// m_tasks and m_plans are index-aligned: m_plans[i] describes m_tasks[i], and Refresh
        /// replaces both together under the lock.
        /// </summary>
        private DataServiceMaintenanceTasksTask[] m_tasks = new DataServiceMaintenanceTasksTask[0];
        private List<DbMaintenanceInfo> m_plans = new List<DbMaintenanceInfo>();
        /// <summary>
        /// Last id handed out; ids begin at 1 and only grow.
        /// </summary>
        private int m_lastId;

        public MaintenanceManager()
        {
            Primary = true;
            m_thread.Worker = this;
            m_thread.SyncroTimeout = TimeSpan.FromSeconds(1);
        }

        /// <summary>Only the primary service runs the scheduled plans of a database.</summary>
        public bool Primary { get; set; }

        public bool Enabled
        {
            get { return ServiceProperties.DataServiceOptions.Maintenance.Enable; }
            set
            {
                // Setting the flag writes the whole settings file; the worker reads the flag again
                // on each pass.
                ServiceProperties.DataServiceOptions.Maintenance.Enable = value;
                ServiceProperties.Save();
            }
        }

        public void Start()
        {
            // Plans are loaded before the thread starts, so the first pass already sees their run
            // times.
            Refresh();
            m_thread.Start();
        }

        public void Stop()
        {
            // Resumes first, so a suspended worker is not left waiting on m_running while the
            // thread is being stopped.
            Resume();
            m_thread.Stop(TimeSpan.FromMinutes(1));
        }

        public void Suspend() { m_running.Reset(); }

        public void Resume() { m_running.Set(); }

        /// <summary>Takes the plans from the settings again; a plan keeps its last run by name.</summary>
        public void Refresh()
        {
            // A missing task list counts as empty, so Refresh then clears all plans.
            DataServiceMaintenanceTasksTask[] tasks = ServiceProperties.DataServiceOptions.Maintenance.Tasks ?? new DataServiceMaintenanceTasksTask[0];
            lock (m_lock)
            {
                List<DbMaintenanceInfo> plans = new List<DbMaintenanceInfo>();
                foreach (DataServiceMaintenanceTasksTask task in tasks)
                {
                    DbMaintenanceInfo plan = new DbMaintenanceInfo();
                    plan.LoadFromTask(task);
                    // Matching is by name: a renamed plan starts with no history, and with
                    // duplicate names each new plan takes the history of the first old one.
                    DbMaintenanceInfo old = m_plans.Find(p => p.Name == task.Name);
                    if (old != null)
                    {
                        plan.ID = old.ID; plan.LastRunTime = old.LastRunTime; plan.Passed = old.Passed;
                        plan.ErrorMessage = old.ErrorMessage; plan.RunStatus = old.RunStatus;
                    }
                    // The next run is always recomputed from now, so an edited plan is never due
                    // at once.
                    plan.NextRunTime = NextRun(task, DateTime.Now);
                    plans.Add(plan);
                }
                m_tasks = tasks;
                m_plans = plans;
            }
        }

        /// <summary>The plan at index, or an empty one (no name, times unknown) when there is none.</summary>
        public DbMaintenanceInfo GetScheduledPlanInfo(int index)
        {
            DbMaintenanceInfo info = new DbMaintenanceInfo();
            lock (m_lock)
            {
                // An out-of-range index yields the empty record created above rather than an
                // exception.
                if (index >= 0 && index < m_plans.Count)
                    info.CopyVitals(m_plans[index]);
            }
            return info;
        }

        /// <summary>Queues the plan of that name (the first plan when no name is given).</summary>
        public int RunNow(string planName)
        {
            lock (m_lock)
            {
                // Scans in order and returns on the first hit; a null or empty name picks index 0,
                // and with no plans or no match the uninitialized id comes back.
                for (int i = 0; i < m_tasks.Length; i++)
                {
                    if (string.IsNullOrEmpty(planName) || m_tasks[i].Name == planName)
                        return Queue(m_tasks[i], m_plans[i]);
                }
            }
            return DbMaintenanceInfo.UninitializedId;
        }

        /// <summary>
        /// A one-off task has no scheduled plan, so only its own record in m_runs shows its status
        /// and outcome.
        /// </summary>
        public int RunTask(DataServiceMaintenanceTasksTask task)
        {
            lock (m_lock)
                return Queue(task, null);
        }

        public EPlanRunStatus GetPlanRunStatus(int planId)
        {
            lock (m_lock)
            {
                DbMaintenanceInfo info;
                // An id that was never issued gives Unknown.
                return m_runs.TryGetValue(planId, out info) ? info.RunStatus : EPlanRunStatus.Unknown;
            }
        }

        public DbMaintenanceInfo GetPlanInfo(int planId)
        {
            lock (m_lock)
            {
                DbMaintenanceInfo info;
                if (!m_runs.TryGetValue(planId, out info))
                    return null;
                // The caller gets a fresh record filled by CopyVitals, not the one the worker
                // keeps updating.
                DbMaintenanceInfo copy = new DbMaintenanceInfo();
                copy.CopyVitals(info);
                return copy;
            }
        }

        /// <summary>
        /// Callers must hold m_lock, because the id increment, m_runs and the plan's fields change
        /// here without locking. The run record is built from the task, not from the plan.
        /// </summary>
        private int Queue(DataServiceMaintenanceTasksTask task, DbMaintenanceInfo plan)
        {
            DbMaintenanceInfo info = new DbMaintenanceInfo();
            info.LoadFromTask(task);
            info.ID = ++m_lastId;
            info.RunStatus = EPlanRunStatus.Waiting;
            m_runs[info.ID] = info;
            if (plan != null)
            {
                // The scheduled plan points at its latest run, so that id can be polled through
                // GetPlanRunStatus.
                plan.ID = info.ID;
                plan.RunStatus = EPlanRunStatus.Waiting;
            }
            // Sending sets MessageAvailable, the handle Initialize registered with the thread.
            m_waiting.Send(new PlanRun { Task = task, Info = info, Plan = plan });
            return info.ID;
        }

        /// <summary>The first scheduled time of the task after the given time.</summary>
        public static DateTime NextRun(DataServiceMaintenanceTasksTask task, DateTime after)
        {
            // Starts from the task's time of day on the date of after. For example, daily at 02:00
            // with after at 10:00 gives today's 02:00, which is not later than after, so one day
            // is added for tomorrow's 02:00.
            DateTime next = after.Date + task.TimeOfDay;
            switch (task.Recurrence)
            {
                case EMaintenancePeriods.Weekly:
                    // Moves forward 0 to 6 days to the task's weekday, comparing its numeric value
                    // with DayOfWeek, where Sunday is 0. A value of 1 seen from a Wednesday (3)
                    // gives (1 - 3 + 7) % 7 = 5 days ahead. If the result is today with the time
                    // already passed, a week is added.
                    next = next.AddDays(((int)task.Weekday - (int)next.DayOfWeek + 7) % 7);
                    return next > after ? next : next.AddDays(7);
                case EMaintenancePeriods.Monthly:
                    // The day of month is clamped to 1 through the month's length, so 31 in a
                    // 30-day month runs on the 30th and 0 runs on the 1st. When this month's time
                    // has passed, the following month is used; the date computed at the top is not
                    // used here.
                    Func<DateTime, DateTime> inMonth = month => new DateTime(month.Year, month.Month, Math.Min(Math.Max(task.DayOfMonth, 1), DateTime.DaysInMonth(month.Year, month.Month))) + task.TimeOfDay;
                    next = inMonth(after);
                    return next > after ? next : inMonth(after.AddMonths(1));
                default:
                    return next > after ? next : next.AddDays(1);
            }
        }

        /// <summary>
        /// Runs on the worker thread. The lock is held only to set statuses, not during the SQL, so
        /// status queries still answer while a long backup runs.
        /// </summary>
        private void Perform(PlanRun run)
        {
            lock (m_lock)
            {
                run.Info.RunStatus = EPlanRunStatus.Running;
                if (run.Plan != null)
                    run.Plan.RunStatus = EPlanRunStatus.Running;
            }
            string error = string.Empty;
            try
            {
                DatabaseMaintenance.Perform(run.Task);
            }
            catch (Exception ex)
            {
                // Any exception marks the run failed with its message; it is traced and not
                // rethrown, so the worker goes on to the next run.
                error = ex.Message;
                DataServiceTrace.TraceError(MsgNum.kMaintenancePlanFailed, DataServiceTrace.CategoryBtSystemService, run.Task.Name + ": ", ex);
            }
            lock (m_lock)
            {
                // The run's record and its scheduled plan, when there is one, get the same time
                // and outcome.
                DbMaintenanceInfo[] infos = run.Plan == null ? new[] { run.Info } : new[] { run.Info, run.Plan };
                foreach (DbMaintenanceInfo info in infos)
                {
                    info.LastRunTime = DateTime.Now;
                    info.Passed = error.Length == 0;
                    info.ErrorMessage = error;
                    info.RunStatus = info.Passed ? EPlanRunStatus.Passed : EPlanRunStatus.Failed;
                }
            }
        }

        #region IThreadWorker Members

        public bool NeedsReset { get { return false; } }

        public bool Initialize(TemplateThread context)
        {
            context.AddWaitHandle(m_waiting.MessageAvailable, false);
            return true;
        }

        public bool Execute(TemplateThread context)
        {
            // Blocks here while suspended.
            m_running.WaitOne();
            // Scheduled plans are queued only on the primary service with maintenance enabled;
            // runs already queued are performed either way.
            if (Primary && Enabled)
            {
                lock (m_lock)
                {
                    DateTime now = DateTime.Now;
                    for (int i = 0; i < m_plans.Count; i++)
                    {
                        // A due plan is queued once and its next time is taken from now, so
                        // several missed times yield a single run.
                        if (m_plans[i].NextRunTime <= now)
                        {
                            Queue(m_tasks[i], m_plans[i]);
                            m_plans[i].NextRunTime = NextRun(m_tasks[i], now);
                        }
                    }
                }
            }
            PlanRun run;
            // Drains every waiting run, including those just queued, one after another before
            // returning.
            while ((run = m_waiting.Receive()) != null)
                Perform(run);
            return true;
        }

        public bool Reset(TemplateThread context) { return false; }

        public bool Shutdown(TemplateThread context)
        {
            // Runs still waiting at shutdown are dropped unperformed, and their records keep the
            // Waiting status.
            m_waiting.Clear();
            return true;
        }

        public void OnException(Exception ex)
        {
            DataServiceTrace.TraceError(MsgNum.kMaintenancePlanFailed, DataServiceTrace.CategoryBtSystemService, ex);
        }

        #endregion
    }

    /// <summary>
    /// What the maintenance plans do to the system database, in SQL Server's statements:
    /// statistics, backup to a file, restore from it, purge of old records.
    /// </summary>
    public static class DatabaseMaintenance
    {
        /// <summary>
        /// Any type other than the four named ones runs the combined plan: statistics always, then
        /// a backup only when a file is given, and a purge only when PurgeDays is positive, with no
        /// default days.
        /// </summary>
        public static void Perform(DataServiceMaintenanceTasksTask task)
        {
            switch (task.Type)
            {
                case EMaintenanceTypes.UpdateStatistics:
                    UpdateStatistics();
                    break;
                case EMaintenanceTypes.Backup:
                    Backup(task.BackupFile);
                    break;
                case EMaintenanceTypes.Restore:
                    Restore(task.BackupFile);
                    break;
                case EMaintenanceTypes.Purge:
                    Purge(task.PurgeDays > 0 ? task.PurgeDays : DefaultPurgeDays);
                    break;
                default:
                    UpdateStatistics();
                    if (!string.IsNullOrEmpty(task.BackupFile))
                        Backup(task.BackupFile);
                    if (task.PurgeDays > 0)
                        Purge(task.PurgeDays);
                    break;
            }
        }

        private const int DefaultPurgeDays = MaintenanceManager.DefaultPurgeDays;

        public static void UpdateStatistics()
        {
            Execute(EntityFactory.ConnectionString, "EXEC sp_updatestats");
        }

        public static void Backup(string file)
        {
            // Throws before connecting; under Perform the message becomes the run's error.
            if (string.IsNullOrEmpty(file))
                throw new ArgumentException("No backup file is given.");
            // Connects through ServerConnectionString rather than the system database's own
            // connection string. The database name is bracketed into the text, while the file goes
            // in as the @file parameter. WITH INIT overwrites earlier backup sets in that file.
            Execute(ServerConnectionString, "BACKUP DATABASE [" + DbProviderProperties.Instance.DatabaseName + "] TO DISK = @file WITH INIT", "@file", file);
        }

        public static void Restore(string file)
        {
            if (string.IsNullOrEmpty(file))
                throw new ArgumentException("No backup file is given.");
            // WITH REPLACE overwrites the existing database; the caches are cleared afterwards
            // because what they held came from the replaced data.
            Execute(ServerConnectionString, "RESTORE DATABASE [" + DbProviderProperties.Instance.DatabaseName + "] FROM DISK = @file WITH REPLACE", "@file", file);
            DataServiceSingleton.ClearAllCaches();
        }

        /// <summary>Deletes the messages and the print jobs (with their status rows) last changed more than days ago.</summary>
        public static void Purge(int days)
        {
            // The cutoff is a UTC tick count, which is compared with the [UTC] columns below; days
            // 30 gives the ticks of 30 days before now, and 0 gives now.
            long cutoff = DateTime.UtcNow.AddDays(-days).Ticks;
            Execute(EntityFactory.ConnectionString,
                "DELETE FROM [dbo].[MessageLog] WHERE [UTC] < @cutoff", "@cutoff", cutoff);
            // A print job is deleted by the age of its current status row only.
            Execute(EntityFactory.ConnectionString,
                "DELETE FROM [dbo].[BtPrintJobs] WHERE [CurrentJobStatusID] IN (SELECT [JobStatusID] FROM [dbo].[BtJobStatus] WHERE [UTC] < @cutoff)", "@cutoff", cutoff);
            // Must run after the job delete: it removes the status rows of every job no longer
            // present, whatever their age.
            Execute(EntityFactory.ConnectionString,
                "DELETE FROM [dbo].[BtJobStatus] WHERE [PrintJobID] NOT IN (SELECT [PrintJobID] FROM [dbo].[BtPrintJobs])");
        }

        private static string ServerConnectionString
        {
            get { return DbProviderProperties.Instance.ConnectionStringForDatabase(string.Empty); }
        }

        /// <summary>
        /// Opens a new connection for each statement and disposes of it afterwards; at most one
        /// parameter is bound, and only when a name is given.
        /// </summary>
        private static void Execute(string connectionString, string sql, string name = null, object value = null)
        {
            using (DbConnection connection = EntityFactory.DbFactory.CreateConnection())
            {
                connection.ConnectionString = connectionString;
                connection.Open();
                using (DbCommand command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    // A timeout of 0 removes the time limit, so long backups and restores are not
                    // cut off by the default 30-second limit.
                    command.CommandTimeout = 0;
                    if (name != null)
                    {
                        DbParameter parameter = command.CreateParameter();
                        parameter.ParameterName = name;
                        parameter.Value = value;
                        command.Parameters.Add(parameter);
                    }
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
