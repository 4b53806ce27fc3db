/*
 * Defines entities for the print-job tables and a cache of printer status texts. Each entity
 * creates its DbField members with their column names and lists all of them in m_dbFields. Each
 * key field gets int.MinValue as its null value and the Key flag. Public properties read and write
 * Val, so every assignment marks a field as assigned and selected. LookupKey, Save and
 * SaveEntityUnique store the results of the base class's FindKey, Insert and InsertIfNotFound back
 * into the key field. PrinterStatusCache keeps copies of the status entities it holds and looks
 * texts up by exact match.
 */
using System;

namespace Seagull.BtSystem.DataAccess
{
    /// <summary>
    /// A row of JobStates: one print-job state code (CreateDB.sql fills them in).
    /// </summary>
    public class JobStatesEntity : BaseDataEntity
    {
        /// <summary>
        /// The key reads as null while it holds int.MinValue, that is, until a real key is assigned
        /// or looked up.
        /// </summary>
        private DbField<int> m_jobStateID = new DbField<int>("JobStateID", Int32.MinValue, DbFlags.Key);
        /// <summary>
        /// A field with no null value reads as null until something is assigned, because IsNull
        /// then checks the Original flag.
        /// </summary>
        private DbField<string> m_code = new DbField<string>("Code");

        public JobStatesEntity()
            : base("JobStates")
        {
            m_dbFields = new IDbField[] { m_jobStateID, m_code };
        }

        public int JobStateID { get { return m_jobStateID.Val; } set { m_jobStateID.Val = value; } }
        public string Code { get { return m_code.Val; } set { m_code.Val = value; } }

        /// <summary>Finds the key of the row matching the assigned fields; int.MinValue when none.</summary>
        public int LookupKey(bool bTransactional, bool bUseLock)
        {
            // Storing through Val marks the key as assigned and selected. A result of int.MinValue
            // still reads as null because it equals the field's null value.
            m_jobStateID.Val = FindKey(bTransactional, bUseLock, false);
            return m_jobStateID.Val;
        }
    }

    /// <summary>
    /// A row of BtPrintJobs: a submitted print job and its current status.
    /// </summary>
    public class BtPrintJobsEntity : BaseDataEntity
    {
        private DbField<int> m_printJobID = new DbField<int>("PrintJobID", Int32.MinValue, DbFlags.Key);
        /// <summary>
        /// GUID has no null value, so the Guid.Empty in a new field reads as null until a value is
        /// assigned.
        /// </summary>
        private DbField<Guid> m_gUID = new DbField<Guid>("GUID");
        private DbField<int> m_currentJobStatusID = new DbField<int>("CurrentJobStatusID");
        private DbField<int> m_currentJobStateID = new DbField<int>("CurrentJobStateID");
        private DbBit m_errorOccurred = new DbBit("ErrorOccurred");

        public BtPrintJobsEntity()
            : base("BtPrintJobs")
        {
            m_dbFields = new IDbField[] { m_printJobID, m_gUID, m_currentJobStatusID, m_currentJobStateID, m_errorOccurred };
        }

        public int PrintJobID { get { return m_printJobID.Val; } set { m_printJobID.Val = value; } }
        public Guid GUID { get { return m_gUID.Val; } set { m_gUID.Val = value; } }
        public int CurrentJobStatusID { get { return m_currentJobStatusID.Val; } set { m_currentJobStatusID.Val = value; } }
        public int CurrentJobStateID { get { return m_currentJobStateID.Val; } set { m_currentJobStateID.Val = value; } }
        public bool ErrorOccurred { get { return m_errorOccurred.Val; } set { m_errorOccurred.Val = value; } }

        public int LookupKey(bool bTransactional, bool bUseLock)
        {
            // As in JobStatesEntity.LookupKey, the result of FindKey, which may be the null value,
            // replaces PrintJobID.
            m_printJobID.Val = FindKey(bTransactional, bUseLock, false);
            return m_printJobID.Val;
        }
    }

    /// <summary>
    /// A row of BtJobStatus: one state a print job passed through, with the printer's status.
    /// </summary>
    public class BtJobStatusEntity : BaseDataEntity
    {
        private DbField<int> m_jobStatusID = new DbField<int>("JobStatusID", Int32.MinValue, DbFlags.Key);
        private DbField<int> m_printJobID = new DbField<int>("PrintJobID");
        private DbField<int> m_jobStateID = new DbField<int>("JobStateID");
        private DbField<int> m_printerStatusID = new DbField<int>("PrinterStatusID");
        /// <summary>
        /// ChangeDateTime and UTC are longs, not DateTimes, so IsString is false and their literals
        /// are plain invariant-culture numbers.
        /// </summary>
        private DbField<long> m_changeDateTime = new DbField<long>("ChangeDateTime");
        private DbField<long> m_uTC = new DbField<long>("UTC");

        public BtJobStatusEntity()
            : base("BtJobStatus")
        {
            m_dbFields = new IDbField[] { m_jobStatusID, m_printJobID, m_jobStateID, m_printerStatusID, m_changeDateTime, m_uTC };
        }

        public int JobStatusID { get { return m_jobStatusID.Val; } set { m_jobStatusID.Val = value; } }
        public int PrintJobID { get { return m_printJobID.Val; } set { m_printJobID.Val = value; } }
        public int JobStateID { get { return m_jobStateID.Val; } set { m_jobStateID.Val = value; } }
        public int PrinterStatusID { get { return m_printerStatusID.Val; } set { m_printerStatusID.Val = value; } }
        public long ChangeDateTime { get { return m_changeDateTime.Val; } set { m_changeDateTime.Val = value; } }
        public long UTC { get { return m_uTC.Val; } set { m_uTC.Val = value; } }

        /// <summary>Inserts the row; JobStatusID holds the new key.</summary>
        public int Save()
        {
            // The value Insert returns replaces the key field, so JobStatusID holds it once Save
            // returns.
            m_jobStatusID.Val = Insert(true);
            return m_jobStatusID.Val;
        }
    }

    /// <summary>
    /// A row of PrinterStatus: one printer status text.
    /// </summary>
    public class PrinterStatusEntity : BaseDataEntity
    {
        private DbField<int> m_printerStatusID = new DbField<int>("PrinterStatusID", Int32.MinValue, DbFlags.Key);
        private DbField<string> m_status = new DbField<string>("Status");

        public PrinterStatusEntity()
            : base("PrinterStatus")
        {
            m_dbFields = new IDbField[] { m_printerStatusID, m_status };
        }

        public int PrinterStatusID { get { return m_printerStatusID.Val; } set { m_printerStatusID.Val = value; } }
        public string Status { get { return m_status.Val; } set { m_status.Val = value; } }

        /// <summary>
        /// keyFlag goes to InsertIfNotFound unchanged. The ID it returns becomes the key, and
        /// bExisted comes straight from it.
        /// </summary>
        public override void SaveEntityUnique(int keyFlag, out bool bExisted)
        {
            m_printerStatusID.Val = InsertIfNotFound(true, keyFlag, out bExisted);
        }
    }

    /// <summary>
    /// The printer status texts met so far, each with its PrinterStatus key; a text not yet in the
    /// table is added to it.
    /// </summary>
    public class PrinterStatusCache : EntitySourcedCache<PrinterStatusEntity>
    {
        /// <summary>
        /// Created once, when the class is first used; all callers share this instance and what it
        /// holds.
        /// </summary>
        private static readonly PrinterStatusCache m_instance = new PrinterStatusCache();

        public static PrinterStatusCache Instance { get { return m_instance; } }

        /// <summary>
        /// Copies the two values into a new entity that has no connection, so the cached object is
        /// separate from the one it came from.
        /// </summary>
        protected override PrinterStatusEntity CopyItem(IDataEntity iEntity)
        {
            // Passing any other entity type makes this cast throw InvalidCastException.
            PrinterStatusEntity entity = (PrinterStatusEntity)iEntity;
            return new PrinterStatusEntity { PrinterStatusID = entity.PrinterStatusID, Status = entity.Status };
        }

        public int FindId(string status, EntityConnection connection)
        {
            PrinterStatusEntity entity = EntityFactory.CreateEntity<PrinterStatusEntity>(connection);
            // Setting Status marks it selected, so it is the value the next statement uses as its
            // condition.
            entity.Status = status;
            // The predicate compares texts with ==, so a match must be exact and case-sensitive.
            // For example, "Ready" and "ready" are different entries.
            PrinterStatusEntity item = Find(p => p.Status == status, entity, ETableLockType.Exclusive);
            // When no item matches, the result is int.MinValue, the same value the key fields use
            // for null.
            return item == null ? int.MinValue : item.PrinterStatusID;
        }
    }
}
