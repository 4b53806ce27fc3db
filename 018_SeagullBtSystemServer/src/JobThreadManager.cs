using System;
using System.Collections.Generic;
using System.Threading;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.Diagnostics;
using Seagull.Framework.Threading;

namespace Seagull.BtSystem.Server
{
    /// <summary>
    /// A unit of database work queued for a print job. Execute gets the item itself; a failure
    /// (false or an exception) rolls back and is retried up to MaxAttempts times, unless the item
    /// cancelled retry mode.
    /// </summary>
    [Serializable]
    public abstract class BaseUserWorkItem
    {
        public const int MaxAttempts = 3;

        [NonSerialized]
        protected EntityConnection m_connection;
        private bool m_retry = true;
        private string m_lastError;

        protected abstract bool Execute(object stateInfo);

        /// <summary>Text put before this item's error messages.</summary>
        public virtual string MessagePrefix { get { return string.Empty; } }

        /// <summary>Bytes of data the item carries.</summary>
        public virtual int DataSize { get { return 0; } }

        public string LastError { get { return m_lastError; } }

        protected void CancelRetryMode()
        {
            m_retry = false;
        }

        protected void LogErrorMessage(string message)
        {
            m_lastError = MessagePrefix + message;
            DataServiceTrace.TraceError(MsgNum.IDS_INTERNAL_DAL_ERROR, DataServiceTrace.CategoryBtSystemService, m_lastError);
        }

        /// <summary>Runs the item until it succeeds or may not be retried; true when it succeeded.</summary>
        internal bool Run()
        {
            for (int attempt = 1; ; attempt++)
            {
                bool ok = false;
                try
                {
                    ok = Execute(this);
                }
                catch (Exception ex)
                {
                    LogErrorMessage(ex.Message);
                }
                finally
                {
                    if (m_connection != null)
                    {
                        m_connection.Dispose();
                        m_connection = null;
                    }
                }
                if (ok || !m_retry || attempt >= MaxAttempts)
                    return ok;
            }
        }
    }

    /// <summary>
    /// Runs the database work of print jobs on one thread, in the order it was queued, and holds each
    /// job from AddPrintJob until Release. It creates the PrintEventsMonitor and hands it the jobs
    /// to track.
    /// </summary>
    public class JobThreadManager : IThreadWorker, IDisposable
    {
        private class Entry
        {
            public Guid Guid;
            public BaseUserWorkItem Item;
        }

        private readonly ThreadMessageQueue<Entry> m_queue = new ThreadMessageQueue<Entry>();
        private readonly TemplateThread m_thread = new TemplateThread();
        private readonly ManualResetEvent m_running = new ManualResetEvent(true);
        private readonly HashSet<Guid> m_held = new HashSet<Guid>();
        private readonly PrintEventsMonitor m_monitor;
        private bool m_disposed;

        public JobThreadManager()
        {
            m_thread.Worker = this;
            m_thread.SyncroTimeout = TimeSpan.FromSeconds(5);
            m_thread.Start();
            m_monitor = new PrintEventsMonitor(this);
        }

        public PrintEventsMonitor PrintEventsMonitor { get { return m_monitor; } }

        /// <summary>Holds the job and has the monitor track it (or release it at once).</summary>
        public void AddPrintJob(string printerName, string printerModel, string portName, uint spoolerId, Guid printJobGuid)
        {
            lock (m_held)
                m_held.Add(printJobGuid);
            m_monitor.AddPrintJob(printerName, printerModel, portName, spoolerId, printJobGuid);
        }

        public bool IsHeld(Guid printJobGuid)
        {
            lock (m_held)
                return m_held.Contains(printJobGuid);
        }

        /// <param name="priority">Unused: a job's items run in the order queued.</param>
        public void QueueUserWorkItem(BaseUserWorkItem item, Guid printJobGuid, int priority)
        {
            m_queue.Send(new Entry { Guid = printJobGuid, Item = item });
        }

        /// <summary>Ends the hold on the job once the work queued before it has run.</summary>
        public void Release(Guid printJobGuid)
        {
            m_queue.Send(new Entry { Guid = printJobGuid });
        }

        public void Suspend() { m_running.Reset(); }

        public void Resume() { m_running.Set(); }

        /// <summary>Stops tracking (pending jobs get an Unknown row), runs what is queued, ends the thread.</summary>
        public void Dispose()
        {
            if (m_disposed)
                return;
            m_disposed = true;
            m_monitor.Dispose();
            Resume();
            m_thread.Stop(TimeSpan.FromSeconds(30));
        }

        private void RunNext(Entry entry)
        {
            if (entry.Item != null)
            {
                entry.Item.Run();
            }
            else
            {
                lock (m_held)
                    m_held.Remove(entry.Guid);
            }
        }

        #region IThreadWorker Members

        public bool NeedsReset { get { return false; } }

        public bool Initialize(TemplateThread context)
        {
            context.AddWaitHandle(m_queue.MessageAvailable, false);
            return true;
        }

        public bool Execute(TemplateThread context)
        {
            m_running.WaitOne();
            Entry entry;
            while ((entry = m_queue.Receive()) != null)
                RunNext(entry);
            return true;
        }

        public bool Reset(TemplateThread context) { return false; }

        public bool Shutdown(TemplateThread context)
        {
            Entry entry;
            while ((entry = m_queue.Receive()) != null)
                RunNext(entry);
            return true;
        }

        public void OnException(Exception ex)
        {
            DataServiceTrace.TraceError(MsgNum.IDS_INTERNAL_DAL_ERROR, DataServiceTrace.CategoryBtSystemService, ex);
        }

        #endregion
    }
}
