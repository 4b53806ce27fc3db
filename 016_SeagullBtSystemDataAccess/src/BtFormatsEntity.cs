/*
 * Maps a format row to fourteen typed fields: a key, file-name IDs, a version, six checksums,
 * flags, a GUID, a modification time and a revision. The constructor lists every field in
 * m_dbFields so that the base entity can read, write and compare them. LookupKey, Save, SaveUnique
 * and the two abstract overrides all hand the work to the base class and then store the ID it
 * returns in FormatID. As a result, one instance can be filled through its properties, saved, and
 * then used with its new key.
 */
namespace Seagull.BtSystem.DataAccess
{
    public partial class BtFormatsEntity : BaseDataEntity
    {
        #region fields of this table
        /// <summary>
        /// The only field with the Key flag. It starts at Int32.MinValue and holds the database ID
        /// once a save or lookup has run.
        /// </summary>
        private DbField<int> m_formatID = new DbField<int>(cnsFormatID, System.Int32.MinValue, (int)DbFieldFlags.Key);
        /// <summary>
        /// Two separate file-name IDs are kept as plain integers; nothing in this class checks them
        /// against the file-name table.
        /// </summary>
        private DbField<int> m_baseFileNameID = new DbField<int>(cnsBaseFileNameID);
        private DbField<int> m_bTVersion = new DbField<int>(cnsBTVersion);
        /// <summary>
        /// The six checksum columns are plain integers written and read as given; this class does
        /// not compute them.
        /// </summary>
        private DbField<int> m_checksumAll = new DbField<int>(cnsChecksumAll);
        private DbField<int> m_checksumPageSetup = new DbField<int>(cnsChecksumPageSetup);
        private DbField<int> m_checksumPCMActions = new DbField<int>(cnsChecksumPCMActions);
        private DbField<int> m_checksumPCMScript = new DbField<int>(cnsChecksumPCMScript);
        private DbField<int> m_checksumPrintMethod = new DbField<int>(cnsChecksumPrintMethod);
        private DbField<int> m_checksumRegionalSettings = new DbField<int>(cnsChecksumRegionalSettings);
        private DbField<int> m_fileNameID = new DbField<int>(cnsFileNameID);
        /// <summary>
        /// Stored in a single byte, so the Flags property takes and returns byte values.
        /// </summary>
        private DbField<byte> m_flags = new DbField<byte>(cnsFlags);
        private DbField<System.Guid> m_formatGUID = new DbField<System.Guid>(cnsFormatGUID);
        /// <summary>
        /// A DbField&lt;DateTime&gt;, the type that SqlAssistantSql.ConformValue formats with its
        /// fixed invariant date pattern when the field reports IsString.
        /// </summary>
        private DbField<System.DateTime> m_modifiedDateTime = new DbField<System.DateTime>(cnsModifiedDateTime);
        private DbField<int> m_revision = new DbField<int>(cnsRevision);
        #endregion fields of this table

        public BtFormatsEntity()
            : base(cnsBtFormats)
        {
            // Every column field declared above appears here exactly once; a new column needs an
            // entry in this array, or the base class never reaches it.
            this.m_dbFields = new IDbField[]
            {
                m_formatID,
                m_baseFileNameID,
                m_bTVersion,
                m_checksumAll,
                m_checksumPageSetup,
                m_checksumPCMActions,
                m_checksumPCMScript,
                m_checksumPrintMethod,
                m_checksumRegionalSettings,
                m_fileNameID,
                m_flags,
                m_formatGUID,
                m_modifiedDateTime,
                m_revision,
            };
        }
        
        #region property
        public int FormatID { get { return m_formatID.Val; } set{ m_formatID.Val=value;}} 
        public int BaseFileNameID { get { return m_baseFileNameID.Val; } set{ m_baseFileNameID.Val=value;}} 
        public int BTVersion { get { return m_bTVersion.Val; } set{ m_bTVersion.Val=value;}} 
        public int ChecksumAll { get { return m_checksumAll.Val; } set{ m_checksumAll.Val=value;}} 
        public int ChecksumPageSetup { get { return m_checksumPageSetup.Val; } set{ m_checksumPageSetup.Val=value;}} 
        public int ChecksumPCMActions { get { return m_checksumPCMActions.Val; } set{ m_checksumPCMActions.Val=value;}} 
        public int ChecksumPCMScript { get { return m_checksumPCMScript.Val; } set{ m_checksumPCMScript.Val=value;}} 
        public int ChecksumPrintMethod { get { return m_checksumPrintMethod.Val; } set{ m_checksumPrintMethod.Val=value;}} 
        public int ChecksumRegionalSettings { get { return m_checksumRegionalSettings.Val; } set{ m_checksumRegionalSettings.Val=value;}} 
        public int FileNameID { get { return m_fileNameID.Val; } set{ m_fileNameID.Val=value;}} 
        public byte Flags { get { return m_flags.Val; } set{ m_flags.Val=value;}} 
        public System.Guid FormatGUID { get { return m_formatGUID.Val; } set{ m_formatGUID.Val=value;}} 
        public System.DateTime ModifiedDateTime { get { return m_modifiedDateTime.Val; } set{ m_modifiedDateTime.Val=value;}} 
        public int Revision { get { return m_revision.Val; } set{ m_revision.Val=value;}} 
        #endregion property

        public int LookupKey(bool bTransactional, bool bUseLock)
        {
            // Asks the base class for the key of the row matching the current field values and
            // stores whatever it returns in FormatID, including any value that means not found.
            m_formatID.Val = FindKey(bTransactional, bUseLock, false);
            return m_formatID.Val;
        }

        public int Save()
        {
            // Insert(true) returns the new ID, which replaces the Int32.MinValue placeholder.
            m_formatID.Val = Insert(true);
            return m_formatID.Val;
        }

        public int SaveUnique(out bool bExisted)
        {
            // Uses KeyOrPK as the match flag, so an existing format row is reused instead of being
            // inserted twice.
            m_formatID.Val = InsertIfNotFound(true, (int)DbFieldFlags.KeyOrPK, out bExisted);
            return m_formatID.Val;
        }

        #region abstract_overriding
        public override void SaveEntity()
        {
            m_formatID.Val = this.Insert(true);
        }

        public override void SaveEntityUnique(int keyFlag, out bool bExisted)
        {
            // Same as SaveUnique, but EntitySourcedCache chooses the match flag through the base
            // type.
            m_formatID.Val = this.InsertIfNotFound(true, keyFlag, out bExisted);
        }

        #endregion abstract_overriding
    }
}
