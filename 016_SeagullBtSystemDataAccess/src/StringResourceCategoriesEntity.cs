using System;
using System.Data.Common;

namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// Data Entity class.
	/// </summary>
	public class StringResourceCategoriesEntity : BaseDataEntity
	{
		/// <summary>Constructor that takes no arguments.</summary>
		public StringResourceCategoriesEntity() : base("StringResourceCategories")
		{
            // A new column field has to be declared below and also listed here, with the key
            // first.
            m_dbFields = new IDbField[] { m_categoryID, m_name };
		}

		/// <summary>Property wrapper for the CategoryID column.</summary>
		public int CategoryID
		{
            get { return m_categoryID.Val; }
            set { m_categoryID.Val = value; }
		}

		/// <summary>Property wrapper for the Name column.</summary>
		public string Name
		{
            get { return m_name.Val; }
            set { m_name.Val = value; }
		}

		/// <summary>
		/// Looks up key and keeps results in data entity.
		/// </summary>
		/// <param name="bTransactional">Determines whether database operation is guarded by a transaction.</param>
        /// <param name="bUseLock">Determines whether a lock is set when reading.</param>
		/// <returns>The entity key.</returns>
        public int LookupKey(bool bTransactional, bool bUseLock)
        {
             // CategoryID takes FindKey's result even when no matching row exists.
             this.m_categoryID.Val = FindKey(bTransactional, bUseLock, false);
             return this.m_categoryID.Val;
        }

		/// <summary>
		/// Look up key and save all values in the entity.
		/// </summary>
		/// <returns>The new key.</returns>
        public int Save()
        {
            // The key returned by Insert replaces the current CategoryID.
            this.m_categoryID.Val = Insert(true);
            return this.m_categoryID.Val;
        }

		/// <summary>
		/// Save entity only if key fields are unique.
		/// </summary>
		/// <param name="bExisted">Determines whether the key fields already existed.</param>
		/// <returns>The new key.</returns>
        public int SaveUnique(out bool bExisted)
        {
            // Uses the fixed key flag 3. SaveEntityUnique takes the flag from the caller.
            this.m_categoryID.Val = InsertIfNotFound(true, 3, out bExisted);
            return this.m_categoryID.Val;
        }

        /// <summary>
        /// Save the entity contents.
        /// </summary>
        public override void SaveEntity()
        {
            // Same as Save, but the new key is only kept in CategoryID.
            this.m_categoryID.Val = Insert(true);
        }

        /// <summary>
        /// Save entity contents only if key fields are unique.
        /// </summary>
        /// <param name="keyFlag">Controls which fields are keyed when determining uniqueness.</param>
        /// <param name="bExisted">Determines whether the key fields already existed.</param>
        public override void SaveEntityUnique(int keyFlag, out bool bExisted)
        {
            this.m_categoryID.Val = InsertIfNotFound(true, keyFlag, out bExisted);
        }

        /// <summary>
        /// Only the key column gets the extra Int32.MinValue and 1 arguments.
        /// </summary>
        private DbField<int> m_categoryID = new DbField<int>("CategoryID", Int32.MinValue, 1);
        private DbField<string> m_name = new DbField<string>("Name");
     }
}
