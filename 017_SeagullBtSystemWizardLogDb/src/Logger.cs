/*
 * A single process-wide logger that passes entries to subscribed handlers. The logging methods map
 * to a TraceEventType and go through WriteEntry, which rejects over-long text, lets
 * OnProposeMessage handlers see the entry first, then raises the write handlers.
 * GetLogFileDelegator builds a handler that appends formatted lines to a file through
 * SafeLogWriter, which locks and retries. Subscribing the handler last returned by
 * GetMessageBoxDelegator turns on message boxes for the message-number overloads.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.Wizard.LogDb.Common;
using BTS = Seagull.BtSystem.BtStringResources.BtStrings;

namespace Seagull.BtSystem.Wizard.LogDb {
   internal class Logger {

      #region MessageHandlers
      public delegate void MessageWriteHandler(Object sender, LoggerEventArgs e);
      public delegate void MessageProposeHandler(Object sender, LoggerEventArgs e);
      #endregion //MessageHandlers

      #region Construction, Destruction, Initialization
      /// <summary>
      /// Static field initializers run before this body, so m_Instance and m_sAppName get their
      /// defaults first and the constructor's assignments stand.
      /// </summary>
      static Logger() {
         m_Instance = new Logger();
      }

      /// <summary>
      /// The application name defaults to the executing assembly's simple name. The internal error
      /// handler is also the first message-box delegate, so subscribing it to OnWriteEntry turns
      /// message boxes on.
      /// </summary>
      protected Logger() {
         Assembly appAssembly = Assembly.GetExecutingAssembly();
         if (appAssembly != null) {
            AssemblyName appAssemblyName = appAssembly.GetName();
            if (appAssemblyName != null) {
               m_sAppName = appAssemblyName.Name;
            }
         }
         m_showSeagullMessage = false;
         m_lastMessageBoxWritter = null;
         m_internalErrorMessageBox = GetMessageBoxDelegator();
      }
      #endregion //Construction, Destruction

      #region Properties
      public static Logger Instance {
         get {
            return m_Instance;
         }
      }
      public static Win32Handle ParentWindow {
         get { return m_winhandle; }
         set { m_winhandle = value; }
      }

      public static Form ParentForm {
         get { return m_parentForm; }
         set { m_parentForm = value; }
      }

      public String ApplicationName {
         get {
            return m_sAppName;
         }
         set {
            m_sAppName = value;
         }
      }

      /// <summary>
      /// Delegate equality compares target and method, so message boxes are toggled only by adding
      /// or removing the handler most recently returned by GetMessageBoxDelegator.
      /// </summary>
      public event MessageWriteHandler OnWriteEntry {
         add {
            m_OnWriteEntry += value;
            if (value == m_lastMessageBoxWritter) {
               m_showSeagullMessage = true;
            }
         }
         remove {
            m_OnWriteEntry -= value;
            if (value == m_lastMessageBoxWritter) {
               m_showSeagullMessage = false;
            }
         }
      }

      public event MessageProposeHandler OnProposeMessage;
      #endregion //Properties

      #region Methods
      public bool Start(String message) {
         return WriteEntry(message, String.Empty, TraceEventType.Start);
      }

      public bool Transfer(String message) {
         return WriteEntry(message, String.Empty, TraceEventType.Transfer);
      }

      public bool Suspend(String message) {
         return WriteEntry(message, String.Empty, TraceEventType.Suspend);
      }

      public bool Resume(String message) {
         return WriteEntry(message, String.Empty, TraceEventType.Resume);
      }

      public bool Verbose(String message) {
         return WriteEntry(message, String.Empty, TraceEventType.Verbose);
      }

      public bool Info(String message) {
         return WriteEntry(message, String.Empty, TraceEventType.Information);
      }

      /// <summary>
      /// A message box is shown only when write handlers exist and the message-box handler is among
      /// them. The entry is logged either way, with text built from the number and parameters.
      /// </summary>
      public bool Info(SeagullMessage.MsgNum id, params String[] parameters) {
         if (m_OnWriteEntry != null && m_showSeagullMessage) {
            Cursor.Current = Cursors.Default;
            SeagullMessage.Show(ParentForm, id, parameters);
         }
         return WriteEntry(id, SeagullMessage.GetDescription(id, parameters), String.Empty, TraceEventType.Information);
      }

      public bool Error(String message) {
         return WriteEntry(message, String.Empty, TraceEventType.Error);
      }

      public bool Error(String message, String details) {
         return WriteEntry(message, details, TraceEventType.Error);
      }

      public bool Error(SeagullMessage.MsgNum id, params String[] parameters) {
         if (m_OnWriteEntry != null && m_showSeagullMessage) {
            Cursor.Current = Cursors.Default;
            SeagullMessage.Show(ParentForm, id, parameters);
         }
         return WriteEntry(id, SeagullMessage.GetDescription(id, parameters), String.Empty, TraceEventType.Error);
      }

      /// <summary>
      /// Each FatalError overload logs as an error and returns false.
      /// </summary>
      public bool FatalError(String message) {
         WriteEntry(message, String.Empty, TraceEventType.Error);
         Process currentProcess;

         currentProcess = Process.GetCurrentProcess();
         currentProcess.Close();
         return false;
      }

      public bool FatalError(SeagullMessage.MsgNum id, params String[] parameters) {
         if (m_OnWriteEntry != null && m_showSeagullMessage) {
            Cursor.Current = Cursors.Default;
            SeagullMessage.Show(ParentForm, id, parameters);
         }
         SeagullMessage.Show(id, parameters);
         WriteEntry(id, SeagullMessage.GetDescription(id, parameters), String.Empty, TraceEventType.Error);
         Process currentProcess;

         currentProcess = Process.GetCurrentProcess();
         currentProcess.Close();
         return false;
      }

      public bool FatalError(String message, String details) {
         WriteEntry(message, details, TraceEventType.Error);
         Process currentProcess;

         currentProcess = Process.GetCurrentProcess();
         currentProcess.Close();
         return false;
      }

      public bool Warning(String message) {
         return WriteEntry(message, String.Empty, TraceEventType.Warning);
      }

      /// <summary>
      /// Success and failure notes use the Stop and Critical event types, so handlers can tell them
      /// apart from ordinary entries.
      /// </summary>
      public bool SuccessNote(String message) {
         return WriteEntry(message, String.Empty, TraceEventType.Stop);
      }

      public bool FailureNote(String message) {
         return WriteEntry(message, String.Empty, TraceEventType.Critical);
      }

      /// <summary>
      /// Each call creates a new handler with an empty body and makes it the one OnWriteEntry
      /// watches, so its only effect is the message-box switch.
      /// </summary>
      public MessageWriteHandler GetMessageBoxDelegator() {
         MessageWriteHandler writer = new MessageWriteHandler(delegate(Object sender, LoggerEventArgs e) {
         });
         m_lastMessageBoxWritter = writer;
         return writer;
      }

      /// <summary>
      /// The lock serializes writers that share this logger. Append mode creates a missing file,
      /// and a null message only creates or opens it. Up to 3 attempts are made, each failure
      /// sleeping 100 to 1100 ms, and the method returns false when all fail.
      /// </summary>
      public bool SafeLogWriter(String logfile, String message) {
         bool result = false;
         int retryCount = 0;
         lock (this) {
            do {
               try {
                  StreamWriter writer = new StreamWriter(logfile, true);
                  if (message != null) {
                     writer.WriteLine(message);
                     writer.Flush();
                  }
                  writer.Close();
                  result = true;
                  break;
               }
               catch {
                  Random rng = new Random();
                  Thread.Sleep(100 + rng.Next(1001));
                  ++retryCount;
               }
            } while (retryCount < 3);   // only retry 3 times.. just give it a go again a little later
         }
         return result;
      }

      public MessageWriteHandler GetLogFileDelegator(String logfile) {
         String tempFile = logfile;
         int separatorIndex = 0;
         if (String.IsNullOrEmpty(logfile)) {
            return null;
         }

         // Creates each missing directory up to the last separator, so the final segment is the
         // file name. For example, logs\wiz\run creates logs and logs\wiz, and the file becomes
         // run.log.
         while ((separatorIndex = tempFile.IndexOf(Path.DirectorySeparatorChar, separatorIndex + 1)) != -1) {
            if (!Directory.Exists(tempFile.Substring(0, separatorIndex))) {
               Directory.CreateDirectory(tempFile.Substring(0, separatorIndex));
            }
         }

         logfile = tempFile;
         if (Path.GetExtension(logfile) == String.Empty) {
            logfile += ".log";
         }
         // This first open creates the file before any entry arrives.
         SafeLogWriter(logfile, null);
         Logger.MessageWriteHandler writer =
            new Logger.MessageWriteHandler(delegate(Object sender, LoggerEventArgs e) {
               TraceEventType eventType = e.MessageType;
               String message;

               //our own formatting to match our text logging...stick with this!
               if (e.DetailMessage.Length == 0) {
                  // hh gives the 12-hour clock. Details follow the message after " : " only when
                  // present.
                  message = String.Format("[{0:MM/dd/yy,hh:mm:ss}] {1}", e.Occurred, e.Message);
               }
               else {
                  message = String.Format("[{0:MM/dd/yy,hh:mm:ss}] {1} : {2}", e.Occurred, e.Message, e.DetailMessage);
               }
               SafeLogWriter(logfile, message);
            });
         return writer;
      }
      #endregion

      #region internal methods
      private bool WriteEntry(String message, String details, TraceEventType eventType) {
         return WriteEntry(null, message, details, eventType);
      }

      /// <summary>
      /// Returns false when the text exceeds 32767 characters or a handler throws one of the four
      /// caught exception types, and reports those cases to the internal error handler. Other
      /// exceptions propagate.
      /// </summary>
      private bool WriteEntry(SeagullMessage.MsgNum? id, String message, String details, TraceEventType eventType) {
         bool result = false;

         try {
            if (message != null && message.Length > 32767) {
               m_internalErrorMessageBox(this, new LoggerEventArgs(
                  String.Format(BTS.IDS_MESSAGETOOLONG, message),
                  details,
                  TraceEventType.Error));
               return result;
            }
            LoggerEventArgs args = new LoggerEventArgs(message, details, eventType);
            if (id != null) {
               // The message number is stored as the text of its integer value.
               args.MessageID = Convert.ToInt32(id).ToString();
            }
            // Propose handlers run first and receive the same args object that the write handlers
            // then get.
            if (OnProposeMessage != null) {
               OnProposeMessage(this, args);
            }
            // Write handlers are skipped when the message is empty.
            if (m_OnWriteEntry != null &&
            args.Message != String.Empty) {
               m_OnWriteEntry(this, args);
            }
            result = true;
         }
         catch (FormatException e) {
            m_internalErrorMessageBox(this, new LoggerEventArgs(
               BTS.IDS_ERROR,
               e.Message,
               TraceEventType.Error));
         }
         catch (IOException e) {
            m_internalErrorMessageBox(this, new LoggerEventArgs(
               BTS.IDS_ERROR,
               e.Message,
               TraceEventType.Error));
         }
         catch (ArgumentException e) {
            m_internalErrorMessageBox(this, new LoggerEventArgs(
               BTS.IDS_ERROR,
               e.Message,
               TraceEventType.Error));
         }
         catch (ObjectDisposedException e) {
            m_internalErrorMessageBox(this, new LoggerEventArgs(
               BTS.IDS_ERROR,
               e.Message,
               TraceEventType.Error));
         }

         return result;
      }
      #endregion //internal methods

      #region internal data
      private static Logger m_Instance = null;
      private static String m_sAppName = String.Empty;
      private static Win32Handle m_winhandle = new Win32Handle();
      private static Form m_parentForm = null;
      private bool m_showSeagullMessage;
      private MessageWriteHandler m_internalErrorMessageBox;
      private event MessageWriteHandler m_OnWriteEntry;
      private MessageWriteHandler m_lastMessageBoxWritter;
      private static MessageWriteHandler m_consoleErrorMessageBox;
      #endregion //Data
   }
}
