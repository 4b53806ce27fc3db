// Stand-in for the printer monitor's interface (Maestro.Interface): an event monitor that
// subscribers register job events with. There is no printer monitor here: the monitor raises the
// job events and errors it is told to raise (Raise, RaiseError), on the caller's thread.
using System;
using System.Collections.Generic;

namespace Maestro.Interface
{
    public enum JobEvent { Spooled, Started, Paused, Resumed, Cancelled, Sent, Printed, Completed, Error }

    public enum PrinterStatusSeverity { None, Information, Warning, Error }

    public enum ErrorType { NoMaestroComputer, MaestroNotInstalled, MaestroNotResponding, MaestroNotRunning, Other }

    /// <summary>What a job event tells: the job and the printer's status text.</summary>
    public class JobEventInfo
    {
        public string JobName { get; set; }
        public string PrinterStatus { get; set; }
        public PrinterStatusSeverity PrinterStatusSeverity { get; set; }
    }

    /// <summary>A failure of the printer monitor of one computer.</summary>
    public class ErrorInfo
    {
        public string ComputerName { get; set; }
        public ErrorType Type { get; set; }
        public string Message { get; set; }
    }

    public delegate void JobEventHandler(JobEventInfo eventInfo);

    public delegate void ErrorHandler(ErrorInfo errorInfo);

    public class EventMonitor : IDisposable
    {
        private static readonly List<EventMonitor> m_monitors = new List<EventMonitor>();
        private readonly Dictionary<string, JobEventHandler> m_handlers = new Dictionary<string, JobEventHandler>();

        public EventMonitor()
        {
            lock (m_monitors)
                m_monitors.Add(this);
        }

        public ErrorHandler ErrorHandler { get; set; }

        private static string Key(string printerName, uint spoolerId, JobEvent jobEvent)
        {
            return printerName + "\n" + spoolerId + "\n" + jobEvent;
        }

        public void SubscribeJobEvent(string printerName, uint spoolerId, JobEvent jobEvent, JobEventHandler handler)
        {
            lock (m_handlers)
            {
                JobEventHandler existing;
                m_handlers.TryGetValue(Key(printerName, spoolerId, jobEvent), out existing);
                m_handlers[Key(printerName, spoolerId, jobEvent)] = existing + handler;
            }
        }

        /// <summary>Drops every subscription for the printer and spooler id.</summary>
        public void UnsubscribeJobEvents(string printerName, uint spoolerId)
        {
            lock (m_handlers)
            {
                foreach (JobEvent jobEvent in Enum.GetValues(typeof(JobEvent)))
                    m_handlers.Remove(Key(printerName, spoolerId, jobEvent));
            }
        }

        public int SubscriptionCount
        {
            get { lock (m_handlers) return m_handlers.Count; }
        }

        public void Dispose()
        {
            lock (m_monitors)
                m_monitors.Remove(this);
            lock (m_handlers)
                m_handlers.Clear();
        }

        /// <summary>Raises the event for the job on every live monitor; returns how many handlers ran.</summary>
        public static int Raise(string printerName, uint spoolerId, JobEvent jobEvent, JobEventInfo info)
        {
            int count = 0;
            foreach (EventMonitor monitor in Live())
            {
                JobEventHandler handler;
                lock (monitor.m_handlers)
                    monitor.m_handlers.TryGetValue(Key(printerName, spoolerId, jobEvent), out handler);
                if (handler != null)
                {
                    handler(info);
                    count++;
                }
            }
            return count;
        }

        /// <summary>Reports a monitor failure to the error handler of every live monitor.</summary>
        public static void RaiseError(ErrorInfo info)
        {
            foreach (EventMonitor monitor in Live())
            {
                ErrorHandler handler = monitor.ErrorHandler;
                if (handler != null)
                    handler(info);
            }
        }

        public static EventMonitor[] Live()
        {
            lock (m_monitors)
                return m_monitors.ToArray();
        }
    }
}
