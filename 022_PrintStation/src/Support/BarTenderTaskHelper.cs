/*
 * Queues tasks that open or refresh a label document by full path. The task goes to the given task
 * manager, or else to the shared singleton. Both helpers return silently when the path is null or
 * empty or when no task manager can be found, and the document work is handed to the task queue
 * rather than done here.
 */
using Seagull.BarTender.PrintServer;
using Seagull.BarTender.PrintServer.Tasks;
using PrintStation.Tasks;


namespace PrintStation.Support
{
    public class BarTenderTaskHelper
    {
        public static void LoadBarTenderDocument(string formatFullName, TaskManager taskManager)
        {
            if (string.IsNullOrEmpty(formatFullName))
            {
                return;
            }
            if (taskManager == null)
            {
                taskManager = PrintStation.Support.TaskManagerSingleton.GetInstance();
                if (taskManager == null)
                {
                    return;
                }
            }
            // The open request is queued at BelowNormal priority, while the refresh request below
            // keeps the task's default priority.
            BtTask_OpenDocument task = new BtTask_OpenDocument(formatFullName);
            task.Priority = TaskPriority.BelowNormal;
            if (taskManager != null)
            {
                taskManager.TaskQueue.QueueTask(task); //use it to load the document
            }
        }

        public static void RefreshBarTenderDocument(string formatFullName, TaskManager taskManager)
        {
            if (string.IsNullOrEmpty(formatFullName))
            {
                return;
            }

            if (taskManager == null)
            {
                taskManager = PrintStation.Support.TaskManagerSingleton.GetInstance();
                if (taskManager == null)
                {
                    return;
                }
            }

            BtTask_OpenDocument task = new BtTask_OpenDocument(formatFullName);
            // The same open task, marked as a refresh of an already known document.
            task.RefreshDocument = true;
            if (taskManager != null)
            {
                taskManager.TaskQueue.QueueTask(task);
            }
        }
    }
}
