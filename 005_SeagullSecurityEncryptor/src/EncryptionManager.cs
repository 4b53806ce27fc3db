using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management;
using System.Threading;
using Seagull.BarTender.PrintServer;
using Seagull.BarTender.PrintServer.Tasks;
using Seagull.Security.Encryptor.Properties;

namespace Seagull.Security.Encryptor
{
    //---------------------------------------------------------------------------
    // class EncryptionManager
    //
    //  This singleton creates a task manager that can set encryption on
    //   label formats.
    //---------------------------------------------------------------------------
    internal class EncryptionManager
    {
        #region Member Events

        /// <summary>
        /// An event when a task is 
        /// finished processing.
        /// </summary>
        internal event EventHandler<TaskEventArgs> TaskCompleted;

        /// <summary>
        /// An event for any error that happens
        /// </summary>
        internal event EventHandler<EngineErrorEventArgs> ErrorOccurred;
        #endregion

        #region Member Variables

        private TaskManager _manager = new TaskManager();
        private List<Task> _pendingTasks = new List<Task>();
        private static EncryptionManager _instance = new EncryptionManager();
        private Settings _settings = new Settings();
        private int _tasksQueued = 0;
        private const int MaxBtPoolSize = 8;
        private int _btMemoryLimit = 0;
        private PerformanceCounter _ramCounter = new PerformanceCounter("Memory", "Available MBytes");
        private bool _isRunning = false;
        private object _lock = new object();

        #endregion

        #region Singleton Implementation
        /// <summary>
        /// One instance, created by the static field initializer, so every caller shares the same
        /// pending list and engine pool.
        /// </summary>
        internal static EncryptionManager Instance
        {
            get { return _instance; }
        }

        internal bool IsRunning
        {
            get
            {
                lock(_lock)
                {
                    return _isRunning;
                }
            }
        }
        #endregion

        #region Get Properties
        /// <summary>
        /// Pool size for the next round. A configured BtPoolSize wins outright. Otherwise the
        /// memory limit is capped by the queued task count divided by TasksPerBt, then by
        /// BtPoolMax. Example: 10 queued tasks at 4 per engine give 2 engines. With no queued tasks
        /// the result is 0, which is raised to 1. The final clamp is 1..8.
        /// </summary>
        private int BtPoolSize
        {
            get
            {
                int poolsize = 0;

                if (_settings.BtPoolSize > 0)
                {
                    poolsize = _settings.BtPoolSize;
                }
                else
                {
                    poolsize = BtMemoryLimit;
                    if (_settings.TasksPerBt > 0)
                    {
                        // _tasksQueued must already include the count for this round, so
                        // QueueAllPendingTasks sets it before reading this property.
                        int temp = _tasksQueued / _settings.TasksPerBt;

                        if (poolsize > temp)
                            poolsize = temp;
                    }
                    if(poolsize > _settings.BtPoolMax)
                        poolsize = _settings.BtPoolMax;
                }

                if (poolsize < 1)
                    poolsize = 1;
                if (poolsize > MaxBtPoolSize)
                    poolsize = MaxBtPoolSize;

                return poolsize;
            }
        }

        private int BtMemoryLimit
        {
            get
            {

                // The installed-memory part is computed once and cached. Afterwards _btMemoryLimit
                // is never 0, because it is at least 1, or 8 when MemoryPerBt is off.
                if (_btMemoryLimit == 0)
                {
                    if (_settings.MemoryPerBt > 0)
                    {
                        try
                        {
                            double temp = 0;
                            ObjectQuery query = new ObjectQuery("select * from Win32_PhysicalMemory");
                            ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);
                            ManagementObjectCollection aQuery = searcher.Get();
                            foreach (ManagementObject currentObject in aQuery)
                            {
                                temp += System.Convert.ToDouble(currentObject.GetPropertyValue("Capacity"));
                            }
                            // Capacity is in bytes. Example: 8 GB is 8589934592 bytes, which is 8192
                            // MB, and 8192 / 128 gives 64 engines.
                            temp = temp / 1048576;
                            // The cast applies to temp before the integer division, so any fraction of
                            // a megabyte is dropped first.
                            _btMemoryLimit = (int)temp / _settings.MemoryPerBt;
                            if (_btMemoryLimit == 0)
                            {
                                _btMemoryLimit = 1;
                            }
                        }
                        catch (NotImplementedException)
                        {
                            // No WMI here (Mono): no installed-memory limit, as with MemoryPerBt off.
                            _btMemoryLimit = 8;
                        }
                    }
                    else
                    {
                        _btMemoryLimit = 8;
                    }
                }

                int limit = _btMemoryLimit;

                // Free memory is re-read on every call and can only lower the cached limit.
                // Example: 200 MB free / 48 gives 4. Below 48 MB this gives 0, which BtPoolSize
                // raises to 1.
                if (_settings.AvailableMemoryPerBt > 0)
                {
                    float availableMemory = _ramCounter.NextValue();
                    int availlimit = ((int)availableMemory) / _settings.AvailableMemoryPerBt;
                    if (availlimit < _btMemoryLimit)
                        limit = availlimit;
                }
                
                return limit;

            }

        }
        #endregion
        
        #region Constructor
        public EncryptionManager()
        {
            // Engine errors are re-raised with this manager as the sender.
            _manager.ErrorOccurred += new EventHandler<EngineErrorEventArgs>(_manager_ErrorOccurred);
        }
        #endregion

        #region Member Methods
        /// <summary>
        /// Starts the process of encrypting a single 
        /// label format. You may call this as often as you 
        /// wish. All calls queue up new tasks and start
        /// processing after the current queue is finished.
        /// </summary>
        /// <param name="tasks"></param>
        internal void QueueTasks(List<Task> tasks)
        {
            // An empty list returns at once without using a pool thread. Otherwise the list is
            // read later on a pool thread.
            if (tasks.Count == 0)
            {
                return;
            }

            ThreadPool.QueueUserWorkItem(new WaitCallback(QueueTasksInvoked), tasks);

        }

        /// <summary>
        /// Aborts a queued task or stops a current one.
        /// </summary>
        /// <param name="task"></param>
        internal void AbortTask(Task task)
        {
            lock (_lock)
            {
                try
                {
                    // Pending tasks never reached the task manager, so removing them is enough. A
                    // running SetEncryptionTask is left alone. Failures are swallowed.
                    if (_pendingTasks.Contains(task))
                    {
                        //we can just remove it from the queue
                        _pendingTasks.Remove(task);
                    }
                    else if (task.GetType() != typeof(SetEncryptionTask) || task.Status != TaskStatus.Running)
                    {
                        _manager.AbortTask(task);
                    }
                }
                catch (Exception)
                {
                    //just catch it for consistency
                }
            }
        }

        /// <summary>
        /// Stops all BarTender instances and stops the task manager
        /// </summary>
        internal void Stop()
        {
            try
            {
                // Forced termination is requested only when a timeout is configured. -1 waits
                // without forcing.
                bool forced = _settings.StopTimeout != -1;
                _manager.Stop(_settings.StopTimeout, forced);
            }
            finally
            {
                // Cleared even if Stop throws, so the wait loop in Main can exit.
                lock (_lock)
                {
                    _isRunning = false;
                }

            }
        }

        /// <summary>
        /// Calls this from the thread pool to prevent UI
        /// blockage.
        /// </summary>
        /// <param name="state"></param>
        private void QueueTasksInvoked(object state)
        {
            List<Task> tasks = state as List<Task>;

            if (tasks == null)
            {
                return;
            }

            //need to synchronize
            lock (_lock)
            {
                _pendingTasks.AddRange(tasks);

                // If a round is still in the manager queue, these tasks wait until task_Completed
                // finishes that round.
                if (_manager.TaskQueue.Count == 0)
                {
                    //if there are no active tasks
                    //queue up our tasks right away.
                    QueueAllPendingTasks();
                }
            }
        }

        /// <summary>
        /// Queues up the encryption tasks we have
        /// to perform. Call after previous round has 
        /// been completed.
        /// </summary>
        private void QueueAllPendingTasks()
        {
            lock (_lock)
            {
                try
                {
                    //if there are any tasks in the queue, don't add more yet
                    if (_manager.TaskQueue.Count != 0)
                    {
                        return;
                    }

                    // Set before BtPoolSize is read, because the pool size depends on this count.
                    _tasksQueued += _pendingTasks.Count;

                    // _isRunning becomes true only when engines are started here.
                    if (_manager.TaskEngines.AliveCount == 0)
                    {
                        //if there are no engines start them all
                        _isRunning = true;
                     
                        // The pool only grows between rounds and is never shrunk while tasks may
                        // be active.
                        _manager.Start(BtPoolSize);
                    }
                    else if (_manager.TaskEngines.AliveCount < BtPoolSize)
                    {
                        //if there are engines running, but not poolsize, get to poolsize
                        //using resize takes care of any unhandled exceptions

                        //DO NOT resize to get down to poolsize, will cause problems
                        //to active tasks
                        _manager.Resize(BtPoolSize, -1, false);

                    }

                    foreach (Task task in _pendingTasks)
                    {
                        // Attached before queuing, so every completion decrements _tasksQueued.
                        task.Completed += new EventHandler<TaskEventArgs>(task_Completed);
                        _manager.TaskQueue.QueueTask(task);
                    }

                    _pendingTasks.Clear();
                }
                catch (Exception)
                {
                    //just eat it don't interrupt the loop
                }
            }

        }

        private void task_Completed(object sender, TaskEventArgs e)
        {
            lock (_lock)
            {
                // Runs under the same lock that QueueAllPendingTasks takes again. The lock is
                // re-entrant, so the nested call does not block.
                _tasksQueued -= 1;

                if (_tasksQueued == 0 && _pendingTasks.Count > 0)
                {
                    QueueAllPendingTasks();
                }
            }

            // Raised outside the lock, so handlers cannot hold up queuing.
            TaskCompleted(sender, e);
        }

        /// <summary>
        /// An event from the task manager
        /// </summary>
        private void _manager_ErrorOccurred(object sender, EngineErrorEventArgs e)
        {

            ErrorOccurred(this, e);
        }
        #endregion
    }
}
