// Stand-in for the label engine's task server (namespace Seagull.BarTender.PrintServer). Not the engine's
// own code: its "engines" are worker threads of this process, each with an Engine of the stand-in
// (Print.cs). Tasks wait in one queue and the engines take them in order. Completed is raised for every
// task, with the task as sender, also for an aborted one; an exception thrown by a task, or by a
// Completed handler, is reported through ErrorOccurred.
using System;
using System.Collections.Generic;
using System.Threading;
using Seagull.BarTender.Print;
using Seagull.BarTender.PrintServer.Tasks;

namespace Seagull.BarTender.PrintServer
{
    public enum TaskStatus
    {
        Created,
        Queued,
        Running,
        Successful,
        Failure,
        Aborted
    }

    public class TaskEventArgs : EventArgs
    {
    }

    public class EngineErrorEventArgs : EventArgs
    {
        public EngineErrorEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }

    public partial class TaskManager
    {
        /// <summary>One engine: a thread with its own Engine.</summary>
        private class Worker
        {
            public readonly Engine Engine = new Engine();
            public Thread Thread;
            public Task Current;
            public bool Retire;
        }

        private readonly object _sync = new object();
        private readonly List<Task> _waiting = new List<Task>();
        private readonly List<Worker> _workers = new List<Worker>();

        public event EventHandler<EngineErrorEventArgs> ErrorOccurred;

        public TaskManager()
        {
            TaskQueue = new TaskQueue(this);
            TaskEngines = new TaskEngines(this);
        }

        public TaskQueue TaskQueue { get; private set; }

        public TaskEngines TaskEngines { get; private set; }

        /// <summary>Starts engines until the pool holds the given number.</summary>
        public void Start(int numberOfTaskEngines)
        {
            Resize(numberOfTaskEngines, Timeout.Infinite, false);
        }

        /// <summary>
        /// Grows the pool at once, or shrinks it: idle engines end first, busy ones after their task. It
        /// waits up to timeout milliseconds (-1: no limit) for them; when forced, running tasks are then
        /// aborted.
        /// </summary>
        public void Resize(int numberOfTaskEngines, int timeout, bool forced)
        {
            lock (_sync)
            {
                while (_workers.Count < numberOfTaskEngines)
                {
                    Worker worker = new Worker();
                    worker.Thread = new Thread(Work);
                    worker.Thread.IsBackground = true;
                    worker.Thread.Name = "Task engine";
                    _workers.Add(worker);
                    worker.Thread.Start(worker);
                }
            }
            Retire(numberOfTaskEngines, timeout, forced);
        }

        /// <summary>Aborts the queued tasks and ends every engine (see Resize for timeout and forced).</summary>
        public void Stop(int timeout, bool forced)
        {
            List<Task> dropped;
            lock (_sync)
            {
                dropped = new List<Task>(_waiting);
                _waiting.Clear();
            }
            foreach (Task task in dropped)
            {
                task.Status = TaskStatus.Aborted;
                Complete(task);
            }
            Retire(0, timeout, forced);
        }

        /// <summary>A queued task is taken out of the queue; a running one ends as aborted.</summary>
        public void AbortTask(Task task)
        {
            lock (_sync)
            {
                if (!_waiting.Remove(task))
                {
                    task.RequestAbort();
                    return;
                }
            }
            task.Status = TaskStatus.Aborted;
            Complete(task);
        }

        internal int WaitingCount
        {
            get { lock (_sync) return _waiting.Count; }
        }

        internal int AliveCount
        {
            get { lock (_sync) return _workers.Count; }
        }

        internal void Queue(Task task)
        {
            lock (_sync)
            {
                task.Status = TaskStatus.Queued;
                // Before the first waiting task of lower priority: equal priorities keep their order.
                int index = _waiting.FindIndex(t => t.Priority < task.Priority);
                _waiting.Insert(index < 0 ? _waiting.Count : index, task);
                Monitor.PulseAll(_sync);
            }
        }

        private void Work(object state)
        {
            Worker worker = (Worker)state;
            try
            {
                while (true)
                {
                    Task task;
                    lock (_sync)
                    {
                        while (!worker.Retire && _waiting.Count == 0)
                        {
                            Monitor.Wait(_sync);
                        }
                        if (worker.Retire)
                        {
                            return;
                        }
                        task = _waiting[0];
                        _waiting.RemoveAt(0);
                        task.Status = TaskStatus.Running;
                        worker.Current = task;
                    }
                    Exception error = task.Run(worker.Engine);
                    lock (_sync)
                    {
                        worker.Current = null;
                    }
                    if (error != null)
                    {
                        OnError(error);
                    }
                    Complete(task);
                }
            }
            finally
            {
                lock (_sync)
                {
                    _workers.Remove(worker);
                    Monitor.PulseAll(_sync);
                }
            }
        }

        private void Retire(int keep, int timeout, bool forced)
        {
            lock (_sync)
            {
                List<Worker> retiring = new List<Worker>(_workers.FindAll(w => w.Current == null));
                retiring.AddRange(_workers.FindAll(w => w.Current != null));
                retiring.RemoveRange(0, Math.Min(keep, retiring.Count));
                foreach (Worker worker in retiring)
                {
                    worker.Retire = true;
                }
                Monitor.PulseAll(_sync);

                if (WaitForExit(retiring, timeout) || !forced)
                {
                    return;
                }
                foreach (Worker worker in retiring.FindAll(_workers.Contains))
                {
                    worker.Thread.Abort();
                }
                WaitForExit(retiring, Timeout.Infinite);
            }
        }

        /// <summary>Waits, holding _sync, until the workers have ended; false on timeout.</summary>
        private bool WaitForExit(List<Worker> workers, int timeout)
        {
            DateTime end = DateTime.UtcNow.AddMilliseconds(Math.Max(timeout, 0));
            while (workers.Exists(_workers.Contains))
            {
                int left = timeout < 0 ? Timeout.Infinite : (int)Math.Ceiling((end - DateTime.UtcNow).TotalMilliseconds);
                if (timeout >= 0 && left <= 0)
                {
                    return false;
                }
                Monitor.Wait(_sync, left);
            }
            return true;
        }

        private void Complete(Task task)
        {
            try
            {
                task.OnCompleted();
            }
            catch (Exception ex)
            {
                OnError(ex);
            }
        }

        private void OnError(Exception exception)
        {
            EventHandler<EngineErrorEventArgs> handler = ErrorOccurred;
            if (handler != null)
            {
                try
                {
                    handler(this, new EngineErrorEventArgs(exception));
                }
                catch (Exception)
                {
                    // A failing error handler must not end the engine thread.
                }
            }
        }
    }

    /// <summary>The manager's queue of tasks that no engine has taken yet.</summary>
    public class TaskQueue
    {
        private readonly TaskManager _manager;

        internal TaskQueue(TaskManager manager)
        {
            _manager = manager;
        }

        /// <summary>Tasks waiting for an engine (running ones are not counted).</summary>
        public int Count
        {
            get { return _manager.WaitingCount; }
        }

        public void QueueTask(Task task)
        {
            _manager.Queue(task);
        }

        /// <summary>
        /// Queues the task and waits up to timeout milliseconds (-1: no limit) for it to end. A task
        /// still waiting or running then is aborted and gets message 9001; its status is returned.
        /// </summary>
        public TaskStatus QueueTaskAndWait(Task task, int timeout)
        {
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                EventHandler<TaskEventArgs> completed = (sender, e) => done.Set();
                task.Completed += completed;
                QueueTask(task);
                if (!done.WaitOne(timeout))
                {
                    task.Messages.Add(new Message(9001, MessageSeverity.Error, "Process timeout expired"));
                    _manager.AbortTask(task);
                }
                task.Completed -= completed;
                return task.Status;
            }
        }
    }

    public class TaskEngines
    {
        private readonly TaskManager _manager;

        internal TaskEngines(TaskManager manager)
        {
            _manager = manager;
        }

        /// <summary>Engines whose thread is still running.</summary>
        public int AliveCount
        {
            get { return _manager.AliveCount; }
        }
    }
}
