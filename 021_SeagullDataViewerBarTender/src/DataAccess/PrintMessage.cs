using System;
using DevExpress.Xpo;

namespace Seagull.DataViewer.DataAccess
{
    /// <summary>A message the engine reported while printing a job (a row of BtPrintMessages).</summary>
    [Persistent("BtPrintMessages")]
    public class PrintMessage : XPLiteObject
    {
        [Key]
        public int MessageEventID { get; set; }
        public int PrintJobID { get; set; }
        /// <summary>The key of the message's MessageSeverity.</summary>
        public int SeverityID { get; set; }
        public string Text { get; set; }
        public DateTime EventDateTime { get; set; }
        public DateTime UTC { get; set; }
        public int Number { get; set; }
        public MessageType MessageTypeID { get; set; }
        public MessageResponse ResponseID { get; set; }
        public MessageApplication ApplicationID { get; set; }
        public Server ServerID { get; set; }
    }

    /// <summary>The severities of the messages (Error, Warning, Information, Verbose), from the string resources.</summary>
    [Persistent("StringResourcesSeverity")]
    public class MessageSeverity : StringResource
    {
    }

    /// <summary>The kind of a message (a row of BtMessageTypes).</summary>
    [Persistent("BtMessageTypes")]
    public class MessageType : XPLiteObject
    {
        [Key]
        public int MessageTypeID { get; set; }
        public string MessageDescription { get; set; }
    }

    /// <summary>The answer given to a message (a row of BtMessageResponses).</summary>
    [Persistent("BtMessageResponses")]
    public class MessageResponse : XPLiteObject
    {
        [Key]
        public int ResponseID { get; set; }
        public string ResponseDescription { get; set; }
    }

    /// <summary>The program that reported a message (a row of BtApplications).</summary>
    [Persistent("BtApplications")]
    public class MessageApplication : XPLiteObject
    {
        [Key]
        public int ApplicationID { get; set; }
        public string Name { get; set; }
        public string Version { get; set; }
    }
}
