// Stand-in for the label engine's task type (namespace Seagull.BarTender.PrintServer.Tasks): a unit of
// work that a TaskManager runs on one of its worker engines. Not the engine's own code.
using System;
using System.Threading;
using Seagull.BarTender.Print;

namespace Seagull.BarTender.PrintServer.Tasks
{
    public abstract partial class Task
    {
        private volatile bool _abortRequested;

        /// <summary>Raised when the task has run, failed or been aborted; the sender is the task.</summary>
        public event EventHandler<TaskEventArgs> Completed;

        /// <summary>The engine the task runs on; set while it runs.</summary>
        public Engine Engine { get; private set; }

        public TaskStatus Status { get; internal set; }

        /// <summary>What the engine reported while running the task.</summary>
        protected Messages messages = new Messages();

        public Messages Messages
        {
            get { return messages; }
        }

        /// <summary>The exception that ended the task, if any.</summary>
        public Exception Exception { get; private set; }

        /// <summary>Whether the format stays open on the engine after the task (document caching).</summary>
        public bool CloseFormatAfterCompletion { get; set; } = true;

        /// <summary>Whether an error message ends the task as failed even when its work was done.</summary>
        public bool TreatErrorMessagesAsFailure { get; set; }

        /// <summary>The task's work, run on an engine thread with Engine set. Returns whether it succeeded.</summary>
        protected virtual bool OnRun()
        {
            return true;
        }

        /// <summary>Asks a running task to end as aborted.</summary>
        internal void RequestAbort()
        {
            _abortRequested = true;
        }

        /// <summary>Runs the task on an engine; an exception thrown by OnRun is handed back.</summary>
        internal Exception Run(Engine engine)
        {
            Engine = engine;
            try
            {
                bool success = OnRun() && !(TreatErrorMessagesAsFailure && messages.Exists(m => m.Severity == MessageSeverity.Error));
                Status = _abortRequested ? TaskStatus.Aborted : success ? TaskStatus.Successful : TaskStatus.Failure;
                return null;
            }
            catch (ThreadAbortException)
            {
                // A forced stop or resize ends the task as aborted; the engine thread then ends.
                Thread.ResetAbort();
                Status = TaskStatus.Aborted;
                return null;
            }
            catch (Exception ex)
            {
                Status = TaskStatus.Failure;
                Exception = ex;
                return ex;
            }
        }

        internal void OnCompleted()
        {
            EventHandler<TaskEventArgs> completed = Completed;
            if (completed != null)
            {
                completed(this, new TaskEventArgs());
            }
        }
    }
}
