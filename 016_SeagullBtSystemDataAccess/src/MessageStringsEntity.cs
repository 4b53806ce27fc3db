namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
    /// Represents a row in the MessageStrings table.
    /// </summary>
	public class MessageStringsEntity : BaseDataEntity
	{
		#region Constructors
		public MessageStringsEntity()
			: base("MessageStrings")
		{
			// The array order drives field enumeration for SQL generation and value assignment.
			m_dbFields = new IDbField[] { 
			m_stringId,
			m_secondaryKey,
			m_text
			};
		}
		#endregion

		#region Public Properties
        public int StringId
		{
            get { return m_stringId.Val; }
            set { m_stringId.Val = value; }
		}

        public byte[] SecondaryKey
		{
            get { return m_secondaryKey.Val; }
            set { m_secondaryKey.Val = value; }
		}

        public string Text
		{
            get { return m_text.Val; }
            set { m_text.Val = value; }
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
            // Overwrites StringId; it becomes int.MinValue when no row matched.
            StringId = FindKey(bTransactional, bUseLock, false);
            return StringId;
        }

        /// <summary>
        /// Inserts a new row into the table.
        /// </summary>
        /// <returns>The primary key value of the new row.</returns>
        public int Save()
        {
            StringId = Insert(true);
            return StringId;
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
            // The lookup uses fields that are both Selected and Key; StringId becomes the existing
            // or the new key.
            StringId = InsertIfNotFound(true, DbFlags.Selected | DbFlags.Key, out bExisted);
            return StringId;
        }

        /// <summary>
        /// Inserts a new row into the table.
        /// </summary>
        public override void SaveEntity()
        {
            StringId = Insert(true);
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
            StringId = InsertIfNotFound(true, keyFlag, out bExisted);
        }

        #endregion


        #region Private data members

		/// <summary>
		/// The only Key field. Its int.MinValue default is the same sentinel used for a missing
		/// key.
		/// </summary>
		private DbField<int> m_stringId = new DbField<int>("StringId", int.MinValue, DbFlags.Key);
		private DbBlob m_secondaryKey = new DbBlob("SecondaryKey");
		private DbField<string> m_text = new DbField<string>("Text");
		#endregion
	}
}
