/*
 * Holds a printer name and two copy counts, identical and serialized, as plain auto-properties
 * with no validation or change notification.
 */
namespace PrintStation.Support
{
    internal class PrintSetupItem
    {
        #region Construction
        public PrintSetupItem()
        {
        }
        #endregion

        public string PrinterName
        {
            get;
            set;
        }

        public int IdenticalCopies
        {
            get;
            set;
        }

        public int SerializedCopies
        {
            get;
            set;
        }
    }
}
