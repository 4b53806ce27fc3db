/*
 * Maps a security event row to a key and nine value fields: IDs for the application, signature,
 * event type, login override, permission, server and user, plus two event times. The constructor
 * lists the fields in m_dbFields so the base entity can build statements from them. Each save and
 * lookup copies the ID returned by the base class into SecurityEventID.
 */
namespace Seagull.BtSystem.DataAccess
{
    public partial class ScSecurityEventsEntity : BaseDataEntity
    {
        #region fields of this table
        /// <summary>
        /// The key starts at Int32.MinValue and holds the stored event's ID after Save, SaveUnique
        /// or LookupKey.
        /// </summary>
        private DbField<int> m_securityEventID = new DbField<int>(cnsSecurityEventID, System.Int32.MinValue, (int)DbFieldFlags.Key);
        private DbField<int> m_application = new DbField<int>(cnsApplication);
        private DbField<int> m_digitalSignatureID = new DbField<int>(cnsDigitalSignatureID);
        /// <summary>
        /// Event times are longs, not DbField&lt;DateTime&gt;, so SqlAssistantSql.ConformValue
        /// writes them with ToString instead of its date pattern.
        /// </summary>
        private DbField<long> m_eventDateTime = new DbField<long>(cnsEventDateTime);
        private DbField<int> m_eventTypeID = new DbField<int>(cnsEventTypeID);
        private DbField<long> m_eventUTC = new DbField<long>(cnsEventUTC);
        private DbField<int> m_loginOverrideID = new DbField<int>(cnsLoginOverrideID);
        private DbField<int> m_permission = new DbField<int>(cnsPermission);
        private DbField<int> m_serverID = new DbField<int>(cnsServerID);
        private DbField<int> m_userID = new DbField<int>(cnsUserID);
        #endregion fields of this table

        public ScSecurityEventsEntity()
            : base(cnsScSecurityEvents)
        {
            // The base class reaches the fields only through this array, so a new column must be
            // listed here too.
            this.m_dbFields = new IDbField[]
            {
                m_securityEventID,
                m_application,
                m_digitalSignatureID,
                m_eventDateTime,
                m_eventTypeID,
                m_eventUTC,
                m_loginOverrideID,
                m_permission,
                m_serverID,
                m_userID,
            };
        }
        
        #region property
        public int SecurityEventID { get { return m_securityEventID.Val; } set{ m_securityEventID.Val=value;}} 
        public int Application { get { return m_application.Val; } set{ m_application.Val=value;}} 
        public int DigitalSignatureID { get { return m_digitalSignatureID.Val; } set{ m_digitalSignatureID.Val=value;}} 
        public long EventDateTime { get { return m_eventDateTime.Val; } set{ m_eventDateTime.Val=value;}} 
        public int EventTypeID { get { return m_eventTypeID.Val; } set{ m_eventTypeID.Val=value;}} 
        public long EventUTC { get { return m_eventUTC.Val; } set{ m_eventUTC.Val=value;}} 
        public int LoginOverrideID { get { return m_loginOverrideID.Val; } set{ m_loginOverrideID.Val=value;}} 
        public int Permission { get { return m_permission.Val; } set{ m_permission.Val=value;}} 
        public int ServerID { get { return m_serverID.Val; } set{ m_serverID.Val=value;}} 
        public int UserID { get { return m_userID.Val; } set{ m_userID.Val=value;}} 

        #endregion property

        public int LookupKey(bool bTransactional, bool bUseLock)
        {
            // Stores whatever FindKey returns, so after a failed lookup SecurityEventID holds that
            // return value rather than its old ID.
            m_securityEventID.Val = FindKey(bTransactional, bUseLock, false);
            return m_securityEventID.Val;
        }

        public int Save()
        {
            // A plain insert with no duplicate check; each call adds a new event row.
            m_securityEventID.Val = Insert(true);
            return m_securityEventID.Val;
        }

        public int SaveUnique(out bool bExisted)
        {
            // Reuses a row whose KeyOrPK fields match, and reports that through bExisted.
            m_securityEventID.Val = InsertIfNotFound(true, (int)DbFieldFlags.KeyOrPK, out bExisted);
            return m_securityEventID.Val;
        }

        #region abstract_overriding
        public override void SaveEntity()
        {
            m_securityEventID.Val = this.Insert(true);
        }

        public override void SaveEntityUnique(int keyFlag, out bool bExisted)
        {
            // Lets EntitySourcedCache pick the match flag through the base type.
            m_securityEventID.Val = this.InsertIfNotFound(true, keyFlag, out bExisted);
        }

        #endregion abstract_overriding
    }
}
