using System;
using System.Data.Common;

namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// Data Entity class.
	/// </summary>
	public class StringResourcesEntity : BaseDataEntity
	{
		/// <summary>Constructor that takes no arguments.</summary>
		public StringResourcesEntity() : base("StringResources")
		{
            // A new column field must be declared below and listed here. StringID, the key, stays
            // first.
            m_dbFields = new IDbField[] { m_stringID, m_categoryID, m_enumeration, m_resourceName, m_string };
		}

		/// <summary>Property wrapper for the StringID column.</summary>
		public int StringID
		{
            // StringID is the row key. CategoryID below is a separate column.
            get { return m_stringID.Val; }
            set { m_stringID.Val = value; }
		}

		/// <summary>Property wrapper for the CategoryID column.</summary>
		public int CategoryID
		{
            get { return m_categoryID.Val; }
            set { m_categoryID.Val = value; }
		}

		/// <summary>Property wrapper for the Enumeration column.</summary>
		public int Enumeration
		{
            get { return m_enumeration.Val; }
            set { m_enumeration.Val = value; }
		}

		/// <summary>Property wrapper for the ResourceName column.</summary>
		public string ResourceName
		{
            get { return m_resourceName.Val; }
            set { m_resourceName.Val = value; }
		}

		/// <summary>Property wrapper for the String column.</summary>
		public string String
		{
            get { return m_string.Val; }
            set { m_string.Val = value; }
		}

		/// <summary>
		/// Looks up key and keeps results in data entity.
		/// </summary>
		/// <param name="bTransactional">Determines whether database operation is guarded by a transaction.</param>
        /// <param name="bUseLock">Determines whether a lock is set when reading.</param>
		/// <returns>The entity key.</returns>
        public int LookupKey(bool bTransactional, bool bUseLock)
        {
             // StringID is replaced with FindKey's result, found or not.
             this.m_stringID.Val = FindKey(bTransactional, bUseLock, false);
             return this.m_stringID.Val;
        }

		/// <summary>
		/// Look up key and save all values in the entity.
		/// </summary>
		/// <returns>The new key.</returns>
        public int Save()
        {
            // Insert's return value replaces the previous StringID.
            this.m_stringID.Val = Insert(true);
            return this.m_stringID.Val;
        }

		/// <summary>
		/// Save entity only if key fields are unique.
		/// </summary>
		/// <param name="bExisted">Determines whether the key fields already existed.</param>
		/// <returns>The new key.</returns>
        public int SaveUnique(out bool bExisted)
        {
            // Uses the fixed key flag 3. StringID holds the returned key whether the row existed
            // or was inserted.
            this.m_stringID.Val = InsertIfNotFound(true, 3, out bExisted);
            return this.m_stringID.Val;
        }

        /// <summary>
        /// Save the entity contents.
        /// </summary>
        public override void SaveEntity()
        {
            // Same as Save, but the new key is only stored in StringID.
            this.m_stringID.Val = Insert(true);
        }

        /// <summary>
        /// Save entity contents only if key fields are unique.
        /// </summary>
        /// <param name="keyFlag">Controls which fields are keyed when determining uniqueness.</param>
        /// <param name="bExisted">Determines whether the key fields already existed.</param>
        public override void SaveEntityUnique(int keyFlag, out bool bExisted)
        {
            // bExisted comes straight from InsertIfNotFound. StringID gets its result either way.
            this.m_stringID.Val = InsertIfNotFound(true, keyFlag, out bExisted);
        }

        /// <summary>
        /// Only the key column gets the extra Int32.MinValue and 1 arguments.
        /// </summary>
        private DbField<int> m_stringID = new DbField<int>("StringID", Int32.MinValue, 1);
        private DbField<int> m_categoryID = new DbField<int>("CategoryID");
        private DbField<int> m_enumeration = new DbField<int>("Enumeration");
        private DbField<string> m_resourceName = new DbField<string>("ResourceName");
        private DbField<string> m_string = new DbField<string>("String");
     }
}
