namespace Seagull.BtSystem.DataAccess.SqlClient
{
    /// <summary>
    /// The space the system database takes, by the kind of data its tables hold: reserved (taken
    /// from the disk) and used, in bytes; and its data and transaction log files.
    /// </summary>
    public class DatabaseSizeInfo
    {
        public long MessagesReservedBytes, MessagesUsedBytes;
        public long PrintJobReservedBytes, PrintJobUsedBytes;
        public long TemplateDataReservedBytes, TemplateDataUsedBytes;
        public long DocumentReservedBytes, DocumentUsedBytes;
        public long LabelImageReservedBytes, LabelImageUsedBytes;
        public long LibrarianReservedBytes, LibrarianUsedBytes;
        public long MaestroReservedBytes, MaestroUsedBytes;
        public long GlobalDataReservedBytes, GlobalDataUsedBytes;
        public long DatabaseSizeBytes;
        public long TransLogSizeBytes;
    }
}
