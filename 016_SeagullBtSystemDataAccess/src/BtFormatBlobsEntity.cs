/*
 * Maps one table row to four typed fields: an integer key, a byte blob, an integer checksum and a
 * GUID. The constructor hands these fields to the base entity through m_dbFields, and the base
 * class builds and runs the database calls. Each save or lookup writes the ID returned by the base
 * class back into the key field, so after the call this instance and its BlobID carry that row's
 * ID.
 */
namespace Seagull.BtSystem.DataAccess
{
    public partial class BtFormatBlobsEntity : BaseDataEntity
    {
        #region fields of this table
        /// <summary>
        /// Created with Int32.MinValue and the Key flag, the flag that the Key and KeyOrPK match
        /// options in the save and lookup methods refer to.
        /// </summary>
        private DbField<int> m_blobID = new DbField<int>(cnsBlobID, System.Int32.MinValue, (int)DbFieldFlags.Key);
        private DbBlob m_blob = new DbBlob(cnsBlob);
        private DbField<int> m_checksumAll = new DbField<int>(cnsChecksumAll);
        private DbField<System.Guid> m_formatGUID = new DbField<System.Guid>(cnsFormatGUID);
        #endregion fields of this table

        public BtFormatBlobsEntity()
            : base(cnsBtFormatBlobs)
        {
            // Fields reach the base class only through this array, so a field declared above but
            // left out here is not part of m_dbFields.
            this.m_dbFields = new IDbField[]
            {
                m_blobID,
                m_blob,
                m_checksumAll,
                m_formatGUID,
            };
        }
        
        #region property
        public int BlobID { get { return m_blobID.Val; } set{ m_blobID.Val=value;}} 
        public byte[] Blob { get { return m_blob.Val; } set{ m_blob.Val=value;}} 
        public int ChecksumAll { get { return m_checksumAll.Val; } set{ m_checksumAll.Val=value;}} 
        public System.Guid FormatGUID { get { return m_formatGUID.Val; } set{ m_formatGUID.Val=value;}} 
        #endregion property

        public int LookupKey(bool bTransactional, bool bUseLock)
        {
            m_blobID.Val = FindKey(bTransactional, bUseLock, false);
            return m_blobID.Val;
        }

        public int Save()
        {
            m_blobID.Val = Insert(true);
            return m_blobID.Val;
        }

        public int SaveUnique(out bool bExisted)
        {
            // The returned ID is stored whether the row was inserted or matched an existing row on
            // its KeyOrPK fields; bExisted tells the caller which case happened.
            m_blobID.Val = InsertIfNotFound(true, (int)DbFieldFlags.KeyOrPK, out bExisted);
            return m_blobID.Val;
        }

        #region abstract_overriding
        public override void SaveEntity()
        {
            m_blobID.Val = this.Insert(true);
        }

        /// <summary>
        /// EntitySourcedCache.Find calls this through the base type with its own match flag to
        /// create a row it could not find.
        /// </summary>
        public override void SaveEntityUnique(int keyFlag, out bool bExisted)
        {
            m_blobID.Val = this.InsertIfNotFound(true, keyFlag, out bExisted);
        }

        #endregion abstract_overriding
    }
}
