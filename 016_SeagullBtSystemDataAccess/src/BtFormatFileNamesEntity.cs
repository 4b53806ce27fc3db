/*
 * Maps a row of file names to an integer key, a name string and a secondary key stored as a byte
 * blob. The three fields are registered with the base entity in the constructor. Every save and
 * lookup method copies the ID returned by the base class into FileNameID, so the instance reflects
 * the stored row afterwards.
 */
namespace Seagull.BtSystem.DataAccess
{
    public partial class BtFormatFileNamesEntity : BaseDataEntity
    {
        #region fields of this table
        /// <summary>
        /// Key field, created with Int32.MinValue until a save or lookup replaces it with a
        /// database ID.
        /// </summary>
        private DbField<int> m_fileNameID = new DbField<int>(cnsFileNameID, System.Int32.MinValue, (int)DbFieldFlags.Key);
        private DbField<string> m_name = new DbField<string>(cnsName);
        /// <summary>
        /// The secondary key is raw bytes rather than text, so it goes through DbBlob like the blob
        /// in BtFormatBlobsEntity.
        /// </summary>
        private DbBlob m_secondaryKey = new DbBlob(cnsSecondaryKey);
        #endregion fields of this table

        public BtFormatFileNamesEntity()
            : base(cnsBtFormatFileNames)
        {
            // The base class sees only the fields in this array.
            this.m_dbFields = new IDbField[]
            {
                m_fileNameID,
                m_name,
                m_secondaryKey,
            };
        }
        
        #region property
        public int FileNameID { get { return m_fileNameID.Val; } set{ m_fileNameID.Val=value;}} 
        public string Name { get { return m_name.Val; } set{ m_name.Val=value;}} 
        public byte[] SecondaryKey { get { return m_secondaryKey.Val; } set { m_secondaryKey.Val = value; } }
        #endregion property

        public int LookupKey(bool bTransactional, bool bUseLock)
        {
            m_fileNameID.Val = FindKey(bTransactional, bUseLock, false);
            return m_fileNameID.Val;
        }

        public int Save()
        {
            m_fileNameID.Val = Insert(true);
            return m_fileNameID.Val;
        }

        public int SaveUnique(out bool bExisted)
        {
            // When a row with the same KeyOrPK values already exists, its ID is returned and
            // bExisted is set; otherwise a new row is inserted.
            m_fileNameID.Val = InsertIfNotFound(true, (int)DbFieldFlags.KeyOrPK, out bExisted);
            return m_fileNameID.Val;
        }

        #region abstract_overriding
        public override void SaveEntity()
        {
            m_fileNameID.Val = this.Insert(true);
        }

        public override void SaveEntityUnique(int keyFlag, out bool bExisted)
        {
            // Uses the caller's flag to choose the match fields, which lets EntitySourcedCache
            // create rows through the base type.
            m_fileNameID.Val = this.InsertIfNotFound(true, keyFlag, out bExisted);
        }

        #endregion abstract_overriding
    }
}
