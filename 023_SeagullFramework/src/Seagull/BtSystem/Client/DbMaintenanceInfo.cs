/*
 * Carries one maintenance plan between the data service and its clients; being serializable, it
 * crosses the remoting boundary by value. Two sentinels mark what is not known: UninitializedId
 * for the id and DateTime.MaxValue for each time. CopyVitals and CompareTo cover the same eleven
 * fields, so a field added to one belongs in the other. ExportToTask and LoadFromTask convert to
 * and from a configured task, which holds only the name, type and schedule.
 */
using System;

namespace Seagull.BtSystem.Client
{
    /// <summary>
    /// A maintenance plan as the clients show it: schedule, last and next run, outcome. Times are
    /// the server's; DateTime.MaxValue marks a time not known yet.
    /// </summary>
    [Serializable]
    public class DbMaintenanceInfo
    {
        /// <summary>
        /// The value -1 also comes back from ServerStatelessConnection.RunPlanNow and RunTask when
        /// the call fails.
        /// </summary>
        public const int UninitializedId = -1;

        public int ID = UninitializedId;
        public string Name = string.Empty;
        public EMaintenanceTypes PlanType;
        public EMaintenancePeriods Recurrence;
        public DayOfWeek Weekday;
        public DateTime ScheduledTime = DateTime.MaxValue;
        public DateTime LastRunTime = DateTime.MaxValue;
        public DateTime NextRunTime = DateTime.MaxValue;
        public bool Passed;
        public string ErrorMessage = string.Empty;
        public EPlanRunStatus RunStatus;

        public static bool IsUninitialized(DateTime time) { return time == DateTime.MaxValue; }

        public static bool IsUninitializedId(int id) { return id == UninitializedId; }

        public static bool IsInProcess(EPlanRunStatus status)
        {
            // Unknown counts as not in process, like Passed and Failed.
            return status == EPlanRunStatus.Waiting || status == EPlanRunStatus.Running;
        }

        public void CopyVitals(DbMaintenanceInfo other)
        {
            ID = other.ID; Name = other.Name; PlanType = other.PlanType; Recurrence = other.Recurrence;
            Weekday = other.Weekday; ScheduledTime = other.ScheduledTime; LastRunTime = other.LastRunTime;
            NextRunTime = other.NextRunTime; Passed = other.Passed; ErrorMessage = other.ErrorMessage;
            RunStatus = other.RunStatus;
        }

        /// <summary>True when both describe the same plan state.</summary>
        public bool CompareTo(DbMaintenanceInfo other)
        {
            // This is field-by-field equality, not an ordering, and it is false for null. DateTime
            // equality compares ticks only, so the same clock value with a different Kind still
            // matches.
            return other != null && ID == other.ID && Name == other.Name && PlanType == other.PlanType
                && Recurrence == other.Recurrence && Weekday == other.Weekday && ScheduledTime == other.ScheduledTime
                && LastRunTime == other.LastRunTime && NextRunTime == other.NextRunTime && Passed == other.Passed
                && ErrorMessage == other.ErrorMessage && RunStatus == other.RunStatus;
        }

        /// <summary>Writes the plan's name and schedule into the task.</summary>
        public void ExportToTask(DataServiceMaintenanceTasksTask task)
        {
            if (task == null)
                return;
            task.Name = Name;
            task.Type = PlanType;
            task.Recurrence = Recurrence;
            task.Weekday = Weekday;
            // MinValue is skipped as well as MaxValue, leaving task.Time as it was. Otherwise the
            // time is written in 24-hour form with the date dropped, so 2:05 PM becomes '14:05'.
            if (!IsUninitialized(ScheduledTime) && ScheduledTime != DateTime.MinValue)
                task.Time = ScheduledTime.ToString("HH:mm");
        }

        /// <summary>Takes name and schedule from the task; the run times become unknown.</summary>
        public void LoadFromTask(DataServiceMaintenanceTasksTask task)
        {
            if (task == null)
                return;
            Name = task.Name;
            PlanType = task.Type;
            Recurrence = task.Recurrence;
            Weekday = task.Weekday;
            // The date part is the day of loading, not a run date.
            ScheduledTime = DateTime.Today + task.TimeOfDay;
            // Passed, ErrorMessage and RunStatus are not touched here and keep what they held.
            LastRunTime = NextRunTime = DateTime.MaxValue;
            ID = UninitializedId;
        }
    }
}
