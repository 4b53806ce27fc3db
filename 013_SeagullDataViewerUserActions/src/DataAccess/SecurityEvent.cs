using System;
using DevExpress.Xpo;

namespace Seagull.DataViewer.DataAccess
{
    /// <summary>
    /// A security event (a row of ScSecurityEvents; the times are stored as ticks): a permission check
    /// of a user in an application on a computer, with the login override or digital signature that
    /// went with it, if any.
    /// </summary>
    [Persistent("ScSecurityEvents")]
    public class SecurityEvent : XPLiteObject
    {
        [Key]
        public int SecurityEventID { get; set; }
        [ValueConverter(typeof(TicksConverter))]
        public DateTime EventDateTime { get; set; }
        [Persistent("EventUTC"), ValueConverter(typeof(TicksConverter))]
        public DateTime UTC { get; set; }
        public SecurityEventType EventTypeID { get; set; }
        public User UserID { get; set; }
        public User LoginOverrideID { get; set; }
        public User DigitalSignatureID { get; set; }
        public Server ServerID { get; set; }
        public int Application { get; set; }
        public int Permission { get; set; }
    }

    /// <summary>What came of a permission check (granted, denied), by resource name.</summary>
    [Persistent("ScSecurityEventTypes")]
    public class SecurityEventType : XPLiteObject
    {
        [Key, Persistent("EventTypeID")]
        public int Value { get; set; }
        public string EventTypeDescription { get; set; }
        public string ResourceName { get; set; }
    }
}
