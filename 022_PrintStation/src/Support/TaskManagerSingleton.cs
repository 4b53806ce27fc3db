using System;
using System.Diagnostics;
using Seagull.BarTender.Print;
using Seagull.BarTender.PrintServer;

namespace PrintStation.Support
{
    /// <summary>
    /// The one licensed task manager of the program, started on first use. Null when the engine
    /// could not be started (unlicensed, or not installed).
    /// </summary>
    public static class TaskManagerSingleton
    {
        private static readonly object _lock = new object();
        private static LicensedTaskManager _manager;
        private static bool _startTried;

        public static TaskManager GetInstance()
        {
            lock (_lock)
            {
                if (!_startTried)
                {
                    _startTried = true;
                    LicensedTaskManager manager = new LicensedTaskManager();
                    try
                    {
                        manager.Start(1, new EngineSettings());
                        _manager = manager;
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine("Print engine start failed: " + e.Message);
                    }
                }
                return _manager == null ? null : _manager.TaskManager;
            }
        }

        /// <summary>Stops the engines; the next GetInstance starts them again.</summary>
        public static void DeleteInstance()
        {
            lock (_lock)
            {
                if (_manager != null && _manager.TaskManager != null)
                {
                    _manager.TaskManager.Stop(5000, true);
                }
                _manager = null;
                _startTried = false;
            }
        }
    }
}
