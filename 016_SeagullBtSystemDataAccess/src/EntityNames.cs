// The table and column names of the entities whose files name them through cns* constants.
namespace Seagull.BtSystem.DataAccess
{
    public partial class BtFormatsEntity
    {
        /// <summary>
        /// This is the table name for BtFormatsEntity; the other constants in this class name its
        /// columns.
        /// </summary>
        private const string cnsBtFormats = "BtFormats";
        private const string cnsBTVersion = "BTVersion";
        private const string cnsBaseFileNameID = "BaseFileNameID";
        private const string cnsChecksumAll = "ChecksumAll";
        private const string cnsChecksumPCMActions = "ChecksumPCMActions";
        private const string cnsChecksumPCMScript = "ChecksumPCMScript";
        private const string cnsChecksumPageSetup = "ChecksumPageSetup";
        private const string cnsChecksumPrintMethod = "ChecksumPrintMethod";
        private const string cnsChecksumRegionalSettings = "ChecksumRegionalSettings";
        /// <summary>
        /// BtFormatFileNamesEntity has a column with this same name, FileNameID. BaseFileNameID,
        /// above, is a separate column.
        /// </summary>
        private const string cnsFileNameID = "FileNameID";
        private const string cnsFlags = "Flags";
        /// <summary>
        /// BtFormatBlobsEntity also has a FormatGUID column. Each class keeps its own copy of the
        /// constant because a private constant can only be seen inside its own class.
        /// </summary>
        private const string cnsFormatGUID = "FormatGUID";
        private const string cnsFormatID = "FormatID";
        private const string cnsModifiedDateTime = "ModifiedDateTime";
        private const string cnsRevision = "Revision";
    }

    public partial class BtFormatBlobsEntity
    {
        /// <summary>
        /// This is the table name for BtFormatBlobsEntity. Two of its columns, ChecksumAll and
        /// FormatGUID, share their names with BtFormats columns.
        /// </summary>
        private const string cnsBtFormatBlobs = "BtFormatBlobs";
        private const string cnsBlob = "Blob";
        private const string cnsBlobID = "BlobID";
        private const string cnsChecksumAll = "ChecksumAll";
        private const string cnsFormatGUID = "FormatGUID";
    }

    public partial class BtFormatFileNamesEntity
    {
        /// <summary>
        /// This is the table name for BtFormatFileNamesEntity, which has a column with the same
        /// name as BtFormats' FileNameID.
        /// </summary>
        private const string cnsBtFormatFileNames = "BtFormatFileNames";
        private const string cnsFileNameID = "FileNameID";
        private const string cnsName = "Name";
        private const string cnsSecondaryKey = "SecondaryKey";
    }

    public partial class ScSecurityEventsEntity
    {
        /// <summary>
        /// This is the table name for ScSecurityEventsEntity; each constant after it names one of
        /// its columns.
        /// </summary>
        private const string cnsScSecurityEvents = "ScSecurityEvents";
        private const string cnsApplication = "Application";
        private const string cnsDigitalSignatureID = "DigitalSignatureID";
        private const string cnsEventDateTime = "EventDateTime";
        private const string cnsEventTypeID = "EventTypeID";
        private const string cnsEventUTC = "EventUTC";
        private const string cnsLoginOverrideID = "LoginOverrideID";
        private const string cnsPermission = "Permission";
        private const string cnsSecurityEventID = "SecurityEventID";
        private const string cnsServerID = "ServerID";
        private const string cnsUserID = "UserID";
    }
}
