using System;
using System.Data.Common;

namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// Data Entity class.
	/// </summary>
	public class DsScheduledTasksEntity : BaseDataEntity
	{
		/// <summary>Constructor that takes no arguments.</summary>
		public DsScheduledTasksEntity() : base("DsScheduledTasks")
		{
            // A new column field has to be declared below and also listed in this array. TaskID,
            // the key, is listed first.
            m_dbFields = new IDbField[] { _taskID, _errorMessage, _lastAttemptedTime, _lastAttemptPassed, _lastSuccessfulTime, _name, _nextScheduledTime, _planID, _recurrence, _scheduledDayOfWeek, _scheduledTimeOfDay };
		}

        /// <summary>Property wrapper for the TaskID column.</summary>
		public int TaskID
		{
            get { return _taskID.Val; }
            set { _taskID.Val = value; }
		}

        /// <summary>Property wrapper for the ErrorMessage column.</summary>
		public string ErrorMessage
		{
            get { return _errorMessage.Val; }
            set { _errorMessage.Val = value; }
		}

        /// <summary>Property wrapper for the LastAttemptedTime column.</summary>
		public DateTime LastAttemptedTime
		{
            get { return _lastAttemptedTime.Val; }
            set { _lastAttemptedTime.Val = value; }
		}

        /// <summary>Property wrapper for the LastAttemptPassed column.</summary>
		public bool LastAttemptPassed
		{
            get { return _lastAttemptPassed.Val; }
            set { _lastAttemptPassed.Val = value; }
		}

        /// <summary>Property wrapper for the LastSuccessfulTime column.</summary>
		public DateTime LastSuccessfulTime
		{
            get { return _lastSuccessfulTime.Val; }
            set { _lastSuccessfulTime.Val = value; }
		}

        /// <summary>Property wrapper for the Name column.</summary>
		public string Name
		{
            get { return _name.Val; }
            set { _name.Val = value; }
		}

        /// <summary>Property wrapper for the NextScheduledTime column.</summary>
		public DateTime NextScheduledTime
		{
            get { return _nextScheduledTime.Val; }
            set { _nextScheduledTime.Val = value; }
		}

        /// <summary>Property wrapper for the PlanID column.</summary>
		public int PlanID
		{
            get { return _planID.Val; }
            set { _planID.Val = value; }
		}

        /// <summary>Property wrapper for the Recurrence column.</summary>
		public int Recurrence
		{
            get { return _recurrence.Val; }
            set { _recurrence.Val = value; }
		}

        /// <summary>Property wrapper for the ScheduledDayOfWeek column.</summary>
		public int ScheduledDayOfWeek
		{
            get { return _scheduledDayOfWeek.Val; }
            set { _scheduledDayOfWeek.Val = value; }
		}

        /// <summary>Property wrapper for the ScheduledTimeOfDay column.</summary>
		public DateTime ScheduledTimeOfDay
		{
            get { return _scheduledTimeOfDay.Val; }
            set { _scheduledTimeOfDay.Val = value; }
		}

		/// <summary>
		/// Looks up key and keeps results in data entity.
		/// </summary>
		/// <param name="bTransactional">Determines whether database operation is guarded by a transaction.</param>
        /// <param name="bUseLock">Determines whether a lock is set when reading.</param>
		/// <returns>The entity key.</returns>
        public int LookupKey(bool bTransactional, bool bUseLock)
        {
             // TaskID is overwritten with whatever FindKey returns, whether or not a matching row
             // was found.
             this._taskID.Val = FindKey(bTransactional, bUseLock, false);
             return this._taskID.Val;
        }

		/// <summary>
		/// Look up key and save all values in the entity.
		/// </summary>
		/// <returns>The new key.</returns>
        public int Save()
        {
            // The key held before the call is replaced by the value Insert returns.
            this._taskID.Val = Insert(true);
            return this._taskID.Val;
        }

		/// <summary>
		/// Save entity only if key fields are unique.
		/// </summary>
		/// <param name="bExisted">Determines whether the key fields already existed.</param>
		/// <returns>The new key.</returns>
        public int SaveUnique(out bool bExisted)
        {
            // The key flag is fixed at 3 here. SaveEntityUnique lets the caller pick it. TaskID
            // takes the returned key whether or not the row already existed.
            this._taskID.Val = InsertIfNotFound(true, 3, out bExisted);
            return this._taskID.Val;
        }

        /// <summary>
        /// Save the entity contents.
        /// </summary>
        public override void SaveEntity()
        {
            // Same as Save, but the key is only stored in TaskID, not returned.
            this._taskID.Val = Insert(true);
        }

        /// <summary>
        /// Save entity contents only if key fields are unique.
        /// </summary>
        /// <param name="keyFlag">Controls which fields are keyed when determining uniqueness.</param>
        /// <param name="bExisted">Determines whether the key fields already existed.</param>
        public override void SaveEntityUnique(int keyFlag, out bool bExisted)
        {
            // bExisted comes straight from InsertIfNotFound. TaskID takes its result in both the
            // found and inserted cases.
            this._taskID.Val = InsertIfNotFound(true, keyFlag, out bExisted);
        }

        /// <summary>
        /// Only the key field is built with the extra Int32.MinValue and 1 arguments. The other
        /// columns use the name-only form.
        /// </summary>
        private DbField<int>    _taskID = new DbField<int>("TaskID", Int32.MinValue, 1);
        private DbField<string> _errorMessage = new DbField<string>("ErrorMessage");
        private DbField<DateTime> _lastAttemptedTime = new DbField<DateTime>("LastAttemptedTime");
        private DbBit _lastAttemptPassed = new DbBit("LastAttemptPassed");
        private DbField<DateTime> _lastSuccessfulTime = new DbField<DateTime>("LastSuccessfulTime");
        private DbField<string> _name = new DbField<string>("Name");
        private DbField<DateTime> _nextScheduledTime = new DbField<DateTime>("NextScheduledTime");
        private DbField<int>    _planID = new DbField<int>("PlanID");
        private DbField<int>    _recurrence = new DbField<int>("Recurrence");
        private DbField<int>    _scheduledDayOfWeek = new DbField<int>("ScheduledDayOfWeek");
        private DbField<DateTime> _scheduledTimeOfDay = new DbField<DateTime>("ScheduledTimeOfDay");
     }
}
