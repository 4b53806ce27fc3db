using System;
using DevExpress.Xpo;

namespace Seagull.DataViewer.DataAccess
{
    /// <summary>An event that the printer monitor recorded of a printer, and of a print job when it names one.</summary>
    [Persistent("PmPrinterEvents")]
    public class PrinterEvent : XPLiteObject
    {
        [Key, Persistent("PrinterEventID")]
        public int Id { get; set; }
        [Persistent("EventDateTime")]
        public DateTime DateTime { get; set; }
        public DateTime UTC { get; set; }
        public int SeverityStringID { get; set; }
        public string Text { get; set; }
        public StringResourcesCategory CategoryStringID { get; set; }
        [Persistent("ServerID")]
        public Server ComputerId { get; set; }
        [Persistent("PrinterID")]
        public Printer PrinterId { get; set; }
        public int PrintJobID { get; set; }
    }
}
