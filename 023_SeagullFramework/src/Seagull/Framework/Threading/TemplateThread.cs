using System;
using System.Collections.Generic;
using System.Threading;

namespace Seagull.Framework.Threading
{
    /// <summary>The work a TemplateThread runs.</summary>
    public interface IThreadWorker
    {
        /// <summary>When Execute fails: true calls Reset and goes on, false ends the thread.</summary>
        bool NeedsReset { get; }
        /// <summary>Runs once on the thread before the first Execute; false ends the thread.</summary>
        bool Initialize(TemplateThread context);
        /// <summary>Runs each time a wait handle is signalled or SyncroTimeout passes; false counts as a failure.</summary>
        bool Execute(TemplateThread context);
        bool Reset(TemplateThread context);
        /// <summary>Runs once as the thread ends.</summary>
        bool Shutdown(TemplateThread context);
        void OnException(Exception ex);
    }

    /// <summary>
    /// A worker thread that calls its IThreadWorker's Execute whenever one of its wait handles is
    /// signalled, or SyncroTimeout has passed without one, until Stop.
    /// </summary>
    public class TemplateThread
    {
        private readonly ManualResetEvent m_stop = new ManualResetEvent(false);
        private readonly List<WaitHandle> m_handles = new List<WaitHandle>();
        private readonly List<bool> m_stopOnSignal = new List<bool>();
        private Thread m_thread;

        public IThreadWorker Worker { get; set; }
        public TimeSpan SyncroTimeout { get; set; } = TimeSpan.FromSeconds(1);
        public bool IsBackground { get; set; } = true;
        public bool IsAlive { get { return m_thread != null && m_thread.IsAlive; } }

        /// <summary>Execute also runs when handle is signalled; with bStopOnSignal the thread ends instead.</summary>
        public void AddWaitHandle(WaitHandle handle, bool bStopOnSignal)
        {
            lock (m_handles)
            {
                m_handles.Add(handle);
                m_stopOnSignal.Add(bStopOnSignal);
            }
        }

        public void Start()
        {
            m_stop.Reset();
            m_thread = new Thread(Run) { IsBackground = IsBackground, Name = "TemplateThread" };
            m_thread.Start();
        }

        /// <summary>Signals the thread to end and waits for it up to timeout; true when it ended.</summary>
        public bool Stop(TimeSpan timeout)
        {
            m_stop.Set();
            if (m_thread == null || Thread.CurrentThread == m_thread)
                return true;
            return m_thread.Join(timeout);
        }

        private void Run()
        {
            IThreadWorker worker = Worker;
            try
            {
                if (!worker.Initialize(this))
                    return;
                while (true)
                {
                    WaitHandle[] handles;
                    lock (m_handles)
                    {
                        handles = new WaitHandle[m_handles.Count + 1];
                        handles[0] = m_stop;
                        m_handles.CopyTo(handles, 1);
                    }
                    int signalled = WaitHandle.WaitAny(handles, SyncroTimeout);
                    if (signalled == 0 || (signalled != WaitHandle.WaitTimeout && m_stopOnSignal[signalled - 1]))
                        break;
                    bool ok;
                    try
                    {
                        ok = worker.Execute(this);
                    }
                    catch (Exception ex)
                    {
                        worker.OnException(ex);
                        ok = false;
                    }
                    if (!ok && !(worker.NeedsReset && worker.Reset(this)))
                        break;
                }
            }
            catch (Exception ex)
            {
                worker.OnException(ex);
            }
            finally
            {
                try
                {
                    worker.Shutdown(this);
                }
                catch (Exception ex)
                {
                    worker.OnException(ex);
                }
            }
        }
    }

    /// <summary>
    /// A first-in first-out queue between threads; MessageAvailable stays signalled while it holds
    /// messages.
    /// </summary>
    public class ThreadMessageQueue<T> where T : class
    {
        private readonly Queue<T> m_queue = new Queue<T>();
        private readonly ManualResetEvent m_available = new ManualResetEvent(false);

        public WaitHandle MessageAvailable { get { return m_available; } }

        public void Send(T message)
        {
            lock (m_queue)
            {
                m_queue.Enqueue(message);
                m_available.Set();
            }
        }

        /// <summary>The oldest message, or null when the queue is empty.</summary>
        public T Receive()
        {
            lock (m_queue)
            {
                T message = m_queue.Count > 0 ? m_queue.Dequeue() : null;
                if (m_queue.Count == 0)
                    m_available.Reset();
                return message;
            }
        }

        public void Clear()
        {
            lock (m_queue)
            {
                m_queue.Clear();
                m_available.Reset();
            }
        }
    }
}
