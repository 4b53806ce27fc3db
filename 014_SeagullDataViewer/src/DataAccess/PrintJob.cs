/*
 * Maps the label engine's print job rows (table BtPrintJobs) to objects and loads one job by its
 * id for display. GetPrintJob reads the row through a session from the given connection, then
 * follows the job's server, user, printer and current status references and copies their
 * descriptions into non-persistent string fields. The reference properties are XmlIgnore, so XML
 * output carries these copied strings instead of the linked objects. A job loaded any other way
 * keeps those copied fields unset.
 */
using System;
using System.Xml.Serialization;
using DevExpress.Xpo;
using Seagull.XpoDataAccess;

namespace Seagull.DataViewer.DataAccess
{
    /// <summary>
    /// A print job of the label engine (a row of BtPrintJobs) with what the engine logged of its format,
    /// printer and settings. It serializes (root element PrintJob) into the overview report: plain values
    /// only; the looked-up names (server, user, printer, current status) are filled by GetPrintJob.
    /// Label sizes are in thousandths of an inch.
    /// </summary>
    [Persistent("BtPrintJobs")]
    public class PrintJob : XPLiteObject
    {
        /// <summary>
        /// GetPrintJob looks up rows by this value through GetObjectByKey.
        /// </summary>
        [Key]
        public int PrintJobID { get; set; }
        public string FormatPath { get; set; }
        public string FormatName { get; set; }
        public int Revision { get; set; }
        /// <summary>
        /// Not a column: only GetPrintJob sets it, from ServerID's description, so it stays null
        /// when the job has no server reference.
        /// </summary>
        [NonPersistent]
        public string ServerName { get; set; }
        public DateTime FormatModifiedDateTime { get; set; }
        public int SpoolerID { get; set; }
        /// <summary>
        /// The column is CreatedDateTime, though the property is CreatedTime.
        /// </summary>
        [Persistent("CreatedDateTime")]
        public DateTime CreatedTime { get; set; }
        [NonPersistent]
        public string CurrentJobStatus { get; set; }
        /// <summary>
        /// Stays default(DateTime) when the job has no current status reference, since only
        /// GetPrintJob assigns it.
        /// </summary>
        [NonPersistent]
        public DateTime CurrentJobStatusTime { get; set; }
        public string VersionDescription { get; set; }
        public string JobName { get; set; }
        [NonPersistent]
        public string UserName { get; set; }
        [NonPersistent]
        public string PrinterName { get; set; }
        [NonPersistent]
        public string PrinterModel { get; set; }
        public string PrinterComment { get; set; }
        [NonPersistent]
        public string PrinterPort { get; set; }
        public string CommandLine { get; set; }
        public int IdenticalCopies { get; set; }
        public int SerializedCopies { get; set; }
        public int TotalLabels { get; set; }
        public int TotalPages { get; set; }
        public int LabelWidth { get; set; }
        public int LabelHeight { get; set; }
        public int LabelRows { get; set; }
        public int LabelColumns { get; set; }
        public bool AllowFormatCaching { get; set; }
        public bool AllowGraphicCaching { get; set; }
        public bool AllowSerialization { get; set; }
        public bool AllowStaticGraphics { get; set; }
        public bool AllowStaticObjects { get; set; }
        public bool AllowVariableDataOptimization { get; set; }
        public bool WarnWhenUsingTrueTypeFonts { get; set; }
        public int TrueTypeText { get; set; }
        public int Unsupported1DBarCodes { get; set; }
        public int Unsupported2DBarCodes { get; set; }
        public int Lines { get; set; }
        public int Boxes { get; set; }
        public int Ellipses { get; set; }
        public string Action { get; set; }
        public string MediaHandlingItemName { get; set; }
        public string DataItemType { get; set; }
        public bool MediaHandlingIgnoreCase { get; set; }
        public int MediaHandlingNumberLabels { get; set; }
        public int Occurrence { get; set; }
        public bool LogPrintJob { get; set; }
        public bool AutoPrintAgain { get; set; }
        public bool EnablePrinterCodeModifier { get; set; }
        public bool PrintToFile { get; set; }
        public bool PrintOnBothSides { get; set; }
        public string PrintToFileFilename { get; set; }
        public bool ShowPrinterCode { get; set; }
        public bool EnablePrompting { get; set; }
        public bool RefreshDatabases { get; set; }

        /// <summary>
        /// These four references are the persisted links; XmlIgnore keeps the linked objects out of
        /// the XML, where the copied names stand in for them.
        /// </summary>
        [XmlIgnore]
        public Server ServerID { get; set; }
        [XmlIgnore]
        public User UserID { get; set; }
        [XmlIgnore]
        public Printer PrinterID { get; set; }
        [XmlIgnore]
        public JobStatus CurrentJobStatusID { get; set; }

        /// <summary>The job of that id with its looked-up names; null when there is none (or no database).</summary>
        public static PrintJob GetPrintJob(int printJobId, XpoDatabaseConnection connection)
        {
            // Every reference is read before the session is disposed at the end of this block.
            using (Session session = connection.ConnectToDatabase(false))
            {
                // A null session (no database) gives a null job, which returns null below just as
                // a missing id does.
                PrintJob job = session == null ? null : session.GetObjectByKey<PrintJob>(printJobId);
                if (job == null) return null;
                // Each reference is checked on its own, so a job without a user still gets its
                // server and printer names.
                if (job.ServerID != null) job.ServerName = job.ServerID.ServerDescription;
                if (job.UserID != null) job.UserName = job.UserID.Name;
                if (job.PrinterID != null)
                {
                    // Name, model and port all come from one printer row, so they are set together
                    // or not at all.
                    job.PrinterName = job.PrinterID.PrinterDescription;
                    job.PrinterModel = job.PrinterID.Model;
                    job.PrinterPort = job.PrinterID.Port;
                }
                if (job.CurrentJobStatusID != null)
                {
                    job.CurrentJobStatusTime = job.CurrentJobStatusID.ChangeDateTime;
                    // A status reference without a State sets the time but leaves CurrentJobStatus
                    // null, e.g. a status changed at 10:05 with no state shows that time and an
                    // empty status.
                    if (job.CurrentJobStatusID.State != null) job.CurrentJobStatus = job.CurrentJobStatusID.State.Description;
                }
                return job;
            }
        }
    }

    /// <summary>A print job's summary as the details panes hand it between threads (014 names it only).</summary>
    public class PrintJobSummary
    {
    }
}
