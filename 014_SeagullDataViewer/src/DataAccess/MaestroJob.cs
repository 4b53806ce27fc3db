using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using Seagull.XpoDataAccess;

namespace Seagull.DataViewer.DataAccess
{
    /// <summary>A print job as the printer monitor follows it (a row of BtPrintJobs).</summary>
    [Persistent("BtPrintJobs")]
    public class MaestroJob : XPLiteObject
    {
        [Key]
        public int PrintJobID { get; set; }
        public DateTime CreatedDateTime { get; set; }
        public DateTime CreatedUTC { get; set; }
        public string Client { get; set; }
        [Persistent("PrinterID")]
        public Printer PrinterId { get; set; }
        public string Document { get; set; }
        [Persistent("UserID")]
        public User UserId { get; set; }
        public long Size { get; set; }
        public int TotalPages { get; set; }
        public int PrintedPages { get; set; }
        [Persistent("CurrentJobStateID")]
        public int CurrentStateId { get; set; }
        public Server ServerID { get; set; }
        public int NumberOfErrors { get; set; }
        public int NumberOfWarnings { get; set; }
    }

    /// <summary>A state a print job can be in (a row of JobStates).</summary>
    [Persistent("JobStates")]
    public class JobState : XPLiteObject
    {
        [Key]
        public int JobStateID { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }

        /// <summary>The state of that id, read from the connected database; null when there is none.</summary>
        public static JobState GetJobState(int jobStateId)
        {
            Session session = XpoDatabaseConnection.Instance.ConnectToDatabase(false);
            return session != null ? session.GetObjectByKey<JobState>(jobStateId) : null;
        }
    }

    /// <summary>The printer's status text at a change of a job's state (a row of PrinterStatus).</summary>
    [Persistent("PrinterStatus")]
    public class PrinterStatus : XPLiteObject
    {
        [Key]
        public int PrinterStatusID { get; set; }
        public string Status { get; set; }
    }

    /// <summary>A state a print job passed through (a row of BtJobStatus; the times are stored as ticks).</summary>
    [Persistent("BtJobStatus")]
    public class JobStatus : XPLiteObject
    {
        [Key]
        public int JobStatusID { get; set; }
        public int PrintJobID { get; set; }
        [ValueConverter(typeof(TicksConverter))]
        public DateTime ChangeDateTime { get; set; }
        [ValueConverter(typeof(TicksConverter))]
        public DateTime UTC { get; set; }
        [Persistent("JobStateID")]
        public JobState State { get; set; }
        [Persistent("PrinterStatusID")]
        public PrinterStatus PrinterStatus { get; set; }

        /// <summary>The key of the state, as the image combo of the states takes it.</summary>
        public int JobStateID
        {
            get { return State != null ? State.JobStateID : 0; }
        }

        /// <summary>The printer's status at the change.</summary>
        public string Description
        {
            get { return PrinterStatus != null ? PrinterStatus.Status : null; }
        }
    }

    /// <summary>A time stored as its ticks (bigint).</summary>
    public class TicksConverter : ValueConverter
    {
        public override Type StorageType
        {
            get { return typeof(long); }
        }

        public override object ConvertToStorageType(object value)
        {
            return ((DateTime)value).Ticks;
        }

        public override object ConvertFromStorageType(object value)
        {
            return value == null ? DateTime.MinValue : new DateTime(Convert.ToInt64(value));
        }
    }

    /// <summary>
    /// What the overview of a print job shows: the job, its printer, computer and user, and the states
    /// it passed through in order, as one document for XmlSerializer.
    /// </summary>
    public class MaestroJobDetails
    {
        public MaestroJob Job { get; set; }
        public string Document { get; set; }
        public string CurrentState { get; set; }
        public List<JobStatus> StatusHistory { get; set; }

        /// <summary>The details of a job; null when there is no such job.</summary>
        public static MaestroJobDetails GetDetails(Session session, int printJobId)
        {
            MaestroJob job = session.GetObjectByKey<MaestroJob>(printJobId);
            if (job == null)
            {
                return null;
            }
            JobState state = session.GetObjectByKey<JobState>(job.CurrentStateId);
            ICollection<object> history = session.GetObjects(session.GetClassInfo(typeof(JobStatus)),
                CriteriaOperator.Parse("[PrintJobID] = ?", printJobId), null, 0, false, true).Cast<object>().ToList();
            return new MaestroJobDetails
            {
                Job = job,
                Document = job.Document,
                CurrentState = state != null ? state.Description : null,
                StatusHistory = history.Cast<JobStatus>().OrderBy(s => s.UTC).ToList()
            };
        }
    }
}
