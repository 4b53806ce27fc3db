using System;
using DevExpress.Xpo;

namespace Seagull.DataViewer.DataAccess
{
    /// <summary>An inventory event of a printer's supplies (part number, description and type of the item).</summary>
    [Persistent("PmInventoryEvents")]
    public class InventoryEvent : XPLiteObject
    {
        [Key, Persistent("InventoryEventID")]
        public int Id { get; set; }
        [Persistent("EventDateTime")]
        public DateTime DateTime { get; set; }
        public DateTime UTC { get; set; }
        public int SeverityStringID { get; set; }
        public string Text { get; set; }
        [Persistent("ServerID")]
        public Server ComputerId { get; set; }
        [Persistent("PartNumberID")]
        public InventoryText PartNumberId { get; set; }
        [Persistent("DescriptionID")]
        public InventoryText DescriptionId { get; set; }
        [Persistent("TypeID")]
        public InventoryText TypeId { get; set; }
        [Persistent("UserID")]
        public User UserId { get; set; }

        public string DescriptionText
        {
            get { return DescriptionId != null ? DescriptionId.Text : string.Empty; }
        }
    }

    /// <summary>A text of the inventory items: a part number, description or type.</summary>
    [Persistent("PmInventoryStrings")]
    public class InventoryText : XPLiteObject
    {
        [Key]
        public int StringID { get; set; }
        public string Text { get; set; }
    }

    /// <summary>A user account named in the events.</summary>
    [Persistent("Users")]
    public class User : XPLiteObject
    {
        [Key]
        public int UserID { get; set; }
        public string Name { get; set; }
    }
}
