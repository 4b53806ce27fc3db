using System;

namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
    /// Represents a row in the MessageLog table.
    /// </summary>
	public class MessageLogEntity : BaseDataEntity
	{
		#region Constructors
		public MessageLogEntity()
			: base("MessageLog")
		{
			// Field initializers run before this body, so every field object exists when the array
			// is built. The array order is the order in which fields are enumerated for SQL
			// generation and value assignment.
			m_dbFields = new IDbField[] { 
			m_messageEventID,
			m_applicationID,
			m_categoryStringID,
			m_eventDateTime,
			m_eventDaylightSavings,
			m_gUID,
			m_instanceGUID,
			m_instanceId,
			m_messageStringID,
			m_number,
			m_responseStringID,
			m_serverID,
			m_severityStringID,
			m_timeZone,
			m_uTC
			};
		}
		#endregion

		#region Public Properties
        public int MessageEventID
		{
            get { return m_messageEventID.Val; }
            set { m_messageEventID.Val = value; }
		}

        public int ApplicationID
		{
            get { return m_applicationID.Val; }
            set { m_applicationID.Val = value; }
		}

        public int CategoryStringID
		{
            get { return m_categoryStringID.Val; }
            set { m_categoryStringID.Val = value; }
		}

        public long EventDateTime
		{
            get { return m_eventDateTime.Val; }
            set { m_eventDateTime.Val = value; }
		}

        public bool EventDaylightSavings
		{
            get { return m_eventDaylightSavings.Val; }
            set { m_eventDaylightSavings.Val = value; }
		}

        public Guid GUID
		{
            get { return m_gUID.Val; }
            set { m_gUID.Val = value; }
		}

        public Guid InstanceGUID
		{
            get { return m_instanceGUID.Val; }
            set { m_instanceGUID.Val = value; }
		}

        public int InstanceId
		{
            get { return m_instanceId.Val; }
            set { m_instanceId.Val = value; }
		}

        public int MessageStringID
		{
            get { return m_messageStringID.Val; }
            set { m_messageStringID.Val = value; }
		}

        public int Number
		{
            get { return m_number.Val; }
            set { m_number.Val = value; }
		}

        public int ResponseStringID
		{
            get { return m_responseStringID.Val; }
            set { m_responseStringID.Val = value; }
		}

        public int ServerID
		{
            get { return m_serverID.Val; }
            set { m_serverID.Val = value; }
		}

        public int SeverityStringID
		{
            get { return m_severityStringID.Val; }
            set { m_severityStringID.Val = value; }
		}

        public int TimeZone
		{
            get { return m_timeZone.Val; }
            set { m_timeZone.Val = value; }
		}

        public long UTC
		{
            get { return m_uTC.Val; }
            set { m_uTC.Val = value; }
		}
		#endregion

		#region Public methods
        /// <summary>
        /// Searches the database using existing field values; selected fields are treated a key subset.
        /// </summary>
        /// <param name="bTransactional"></param>
        /// <param name="bUseLock"></param>
        /// <returns>The first available primary key value.</returns>
        public int LookupKey(bool bTransactional, bool bUseLock)
        {
            // Overwrites the key with the lookup result, which is int.MinValue when no row
            // matched.
            MessageEventID = FindKey(bTransactional, bUseLock, false);
            return MessageEventID;
        }

        /// <summary>
        /// Inserts a new row into the table.
        /// </summary>
        /// <returns>The primary key value of the new row.</returns>
        public int Save()
        {
            // Always runs in a transaction. The returned key replaces MessageEventID, or it
            // becomes int.MinValue if the insert gave none back.
            MessageEventID = Insert(true);
            return MessageEventID;
        }

        /// <summary>
        /// Inserts a new row into the table.
        /// <para>
        /// The insertion is conditional - The operation is rejected if a row with the given key(s && all field values) already exists.
        /// </para>
        /// </summary>
        /// <param name="bExisted"></param>
        /// <returns>The primary key value of the new row.</returns>
        public int SaveUnique(out bool bExisted)
        {
            // The lookup matches fields that are both Selected and Key. On a match, bExisted is
            // true and MessageEventID becomes the existing key.
            MessageEventID = InsertIfNotFound(true, DbFlags.Selected | DbFlags.Key, out bExisted);
            return MessageEventID;
        }

        /// <summary>
        /// Inserts a new row into the table.
        /// </summary>
        public override void SaveEntity()
        {
            MessageEventID = Insert(true);
        }

        /// <summary>
        /// Inserts a new row into the table.
        /// <para>
        /// The insertion is conditional - The operation is rejected if a row with the given key(s && all field values) already exists.
        /// </para>
        /// </summary>
        /// <param name="keyFlag"></param>
        /// <param name="bExisted"></param>
        public override void SaveEntityUnique(int keyFlag, out bool bExisted)
        {
            // The caller chooses the key flags for the lookup. The result replaces MessageEventID
            // whether the row existed or was inserted.
            MessageEventID = InsertIfNotFound(true, keyFlag, out bExisted);
        }

        #endregion


        #region Private data members

		/// <summary>
		/// The only Key field. Its int.MinValue default is the same sentinel the base class returns
		/// when no key comes back.
		/// </summary>
		private DbField<int> m_messageEventID = new DbField<int>("MessageEventID", int.MinValue, DbFlags.Key);
		private DbField<int> m_applicationID = new DbField<int>("ApplicationID");
		private DbField<int> m_categoryStringID = new DbField<int>("CategoryStringID");
		private DbField<long> m_eventDateTime = new DbField<long>("EventDateTime");
		private DbBit m_eventDaylightSavings = new DbBit("EventDaylightSavings");
		private DbField<Guid> m_gUID = new DbField<Guid>("GUID");
		private DbField<Guid> m_instanceGUID = new DbField<Guid>("InstanceGUID");
		private DbField<int> m_instanceId = new DbField<int>("InstanceId");
		private DbField<int> m_messageStringID = new DbField<int>("MessageStringID");
		private DbField<int> m_number = new DbField<int>("Number");
		private DbField<int> m_responseStringID = new DbField<int>("ResponseStringID");
		private DbField<int> m_serverID = new DbField<int>("ServerID");
		private DbField<int> m_severityStringID = new DbField<int>("SeverityStringID");
		private DbField<int> m_timeZone = new DbField<int>("TimeZone");
		private DbField<long> m_uTC = new DbField<long>("UTC");
		#endregion
	}
}
