using System;
using System.Diagnostics;

namespace Seagull.BtSystem.Diagnostics
{
    /// <summary>Message numbers of the data service's trace entries.</summary>
    public enum MsgNum
    {
        kCannotLoadServerOptionFromFile = 2001,
        kCannotCreateTcpIpChannel,
        kCannotCreateIpcChannel,
        kCannotRegisterRemoteServiceTypes,
        kMaintenancePlanFailed,
        IDS_INTERNAL_DAL_ERROR = 2100,
        IDS_CANNOT_ADD_PRINT_JOB,
        IDS_CANNOT_REMOVE_PRINT_JOB,
        IDS_CANNOT_REMOVE_EVENT_HANDLERS,
        IDS_ERROR_LOGGING_JOB_STATUS,
        IDS_EVENT_MONITOR_ERROR,
        IDS_DAL_GC_ERROR,
        IDS_WARNING_UNABLE_TO_RELEASE_JOB_THREAD,
        IDS_PRINT_JOB_FINALIZED,
        IDS_PRINT_JOB_STATUS_CHANGED,
        IDS_COMPLETED_PRINT_JOB,
        IDS_CANCELLED_PRINT_JOB,
        IDS_JOB_STARTED,
        IDS_JOB_SENT,
        IDS_JOB_RESUMED,
        IDS_JOB_PRINTED,
        IDS_JOB_PAUSED,
        IDS_JOB_SPOOLED,
    }

    /// <summary>
    /// The data service's trace: entries go to System.Diagnostics.Trace as "category [number] text".
    /// Verbose entries are written only when Verbose is on (appSettings "DataServiceTraceVerbose" = true).
    /// </summary>
    public static class DataServiceTrace
    {
        public const string CategoryBtSystemService = "BtSystemService";

        public static bool Verbose = string.Equals(System.Configuration.ConfigurationManager.AppSettings["DataServiceTraceVerbose"], "true", StringComparison.OrdinalIgnoreCase);

        public static void TraceError(MsgNum number, string category, string message, Exception ex = null)
        {
            Trace.TraceError(Format(number, category, message, ex));
        }

        public static void TraceError(MsgNum number, string category, Exception ex)
        {
            TraceError(number, category, string.Empty, ex);
        }

        public static void TraceWarning(MsgNum number, string category, Exception ex)
        {
            Trace.TraceWarning(Format(number, category, string.Empty, ex));
        }

        public static void TraceVerbose(MsgNum number, string category, string message, Exception ex = null)
        {
            if (Verbose)
                Trace.TraceInformation(Format(number, category, message, ex));
        }

        private static string Format(MsgNum number, string category, string message, Exception ex)
        {
            return string.Format("{0} [{1}] {2}{3}", category, (int)number, message, ex == null ? string.Empty : ex.Message);
        }
    }

    /// <summary>One reading of the data service's load, posted to the PerformancePublisher.</summary>
    public class PerformanceMsg
    {
        public int ThreadID;
        public int PrintersInDal;
        public int PrintJobsInDal;
    }

    /// <summary>
    /// Keeps the latest reading of the data service's counters (Windows performance counters are
    /// not available here) and traces each one.
    /// </summary>
    public class PerformancePublisher
    {
        private static readonly PerformancePublisher m_instance = new PerformancePublisher();
        private PerformanceMsg m_last = new PerformanceMsg();

        public static PerformancePublisher Instance { get { return m_instance; } }

        public PerformanceMsg Last { get { return m_last; } }

        public void PostResult(PerformanceMsg msg)
        {
            m_last = msg;
            Trace.WriteLine(string.Format("{0}: printers {1}, print jobs {2}", DataServiceTrace.CategoryBtSystemService, msg.PrintersInDal, msg.PrintJobsInDal));
        }
    }
}
