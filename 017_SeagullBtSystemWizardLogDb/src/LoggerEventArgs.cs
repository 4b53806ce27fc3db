namespace Seagull.BtSystem.Wizard.LogDb
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Threading;

    using Seagull.BtSystem.Support;
    /// <summary>
    /// This class defines the specific events fired from the logger to inform clients about log messages issued.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// This class defines the arguments used in events fired by the log library when issuing a message. Computer
    /// name, username as well as the current time stamp are captured and provided to log message consumer.
    /// </para>
    /// </remarks>
    internal class LoggerEventArgs : EventArgs
    {
        // Fields
        /// <summary>The username stored.</summary>
        private readonly string m_User;
        /// <summary>The computer name stored</summary>
        private readonly string m_Computer;
        /// <summary>The time the event occurred.</summary>
        private readonly DateTime m_Time;
        /// <summary>Holds the event type (critical, error, etc. see <see cref="System.Diagnostics.TraceEventType"/>)</summary>
        private readonly TraceEventType m_MessageType;
        /// <summary>The process id of the running process.</summary>
        private readonly int m_PID;
        /// <summary>The thread id of the running thread in the current process.</summary>
        private readonly int m_TID;
        /// <summary>Log entry message.</summary>
        private string m_Message;
        /// <summary>Additional details communicate to the upper layers.(Database only and file based logging (not in GUI) only).</summary>
        /// <remarks>
        /// <value>Optinal addition message contents usually reserved for database logging or debugging.</value>
        /// </remarks>
        private string m_DetailMessage;
        /// <summary>A unique id to made reference to the message in the project, for example UTR182.10.25.</summary>
        /// <remarks>
        /// <value>A unique id to made reference to the message in the project, for example UTR182.10.25.</value>
        /// </remarks>
        private string m_MessageID;

        #region Properties
        /// <summary>User accessor</summary>
        public string User
        {
            get { return m_User; }
        }
        /// <summary>Computer name accessor.</summary>
        public string Computer
        {
            get { return m_Computer; }
        }
        /// <summary>Time stamp accessor,</summary>
        public DateTime Occurred
        {
            get { return m_Time; }
        }
        /// <summary>The message type accessor.</summary>
        public TraceEventType MessageType
        {
            get { return m_MessageType; }
        }
        /// <summary>The process id accessor.</summary>
        public int PID
        {
            get { return m_PID; }
        }
        /// <summary>The thread id accessor.</summary>
        public int TID
        {
            get { return m_TID; }
        }
        /// <summary>Content message accessor.</summary>
        public string Message
        {
            get { return m_Message; }
            // Message, DetailMessage and MessageID are the only mutable parts; user, computer,
            // time, type and ids are fixed at construction.
            set { m_Message = value; }
        }
        /// <summary>Detailed message accessor (Database only and file based logging (not in GUI) only).</summary>
        public string DetailMessage
        {
            get { return m_DetailMessage; }
            set { m_DetailMessage = value; }
        }
        /// <summary>Message ID accessor.</summary>
        public string MessageID
        {
            get { return m_MessageID; }
            set { m_MessageID = value; }
        }
        #endregion

        #region Public methods
        /// <summary>Overloaded constructor.</summary>
        /// <param name="msg">The message string.</param>
        /// <param name="details">The detailed message to go to the database log only (UTR generic variable $(DETAILS)).</param>
        /// <param name="eventType">The message type.</param>
        public LoggerEventArgs(string msg, string details, TraceEventType eventType)
        {
            // The active identity:  Domain\User
            m_User = Environment.UserDomainName + Path.DirectorySeparatorChar + Environment.UserName;
            // The computer name.
            m_Computer = Utils.LocalMachineName;
            // Captured once when the object is built, in local time, not when a consumer handles
            // the event.
            m_Time = DateTime.Now;
            m_MessageType = eventType;
            m_Message = msg;
            m_DetailMessage = details;
            // PID and TID describe the thread that built these args, which may differ from the
            // thread that later handles the event.
            Process process = Process.GetCurrentProcess();
            m_PID = process.Id;
            Thread thread = Thread.CurrentThread;
            // This is the managed thread id, not the operating system thread id.
            m_TID = thread.ManagedThreadId;
        }
        /// <summary>Copy constructor.</summary>
        /// <param name="args">An instance of the event args object to copy.</param>
        public LoggerEventArgs(LoggerEventArgs args)
        {
            // Copies the captured time, PID and TID instead of reading them again, so the copy
            // still describes the original event.
            m_User = args.m_User;
            m_Computer = args.m_Computer;
            m_Time = args.m_Time;
            m_MessageType = args.m_MessageType;
            m_Message = args.Message;
            m_DetailMessage = args.DetailMessage;
            m_MessageID = args.MessageID;
            m_PID = args.m_PID;
            m_TID = args.m_TID;
        }
        #endregion
    }// end of class LoggerEventArgs
}// end of namespace Seagull.BtSystem.Wizard.LogDb
