using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using DevExpress.Xpo;
using Seagull.BtSystem.DevExpressUtil;
using Seagull.XpoDataAccess;

namespace Seagull.DataViewer.DataAccess
{
    /// <summary>How the backs of a duplex job's labels pair with their fronts.</summary>
    public enum EDuplexType { Uninitialized, Full, Half, None }

    /// <summary>What the duplex helpers read of a printed label, whichever row it comes from.</summary>
    public interface ILabelDetails
    {
        int PrintedLabelID { get; }
        bool Back { get; }
        int PageNumber { get; }
        int PageLabelNumber { get; }
        int JobLabelNumber { get; }
    }

    public delegate void DelegateLabelObject(LabelObject label);
    public delegate void DelegateLabelDetails(LabelDetails label);
    public delegate string DelegateCriteriaFromLong(long id);

    /// <summary>
    /// A printed label (a row of BtLabels): one side of one label of a job. Its image is read on first use
    /// only, and kept in a cache shared by all rows of that label.
    /// </summary>
    [Persistent("BtLabels")]
    public class Label : XPLiteObject
    {
        private static readonly Dictionary<int, Image> s_imageCache = new Dictionary<int, Image>();

        [Key]
        public int PrintedLabelID { get; set; }
        public int PrintJobID { get; set; }
        public bool Back { get; set; }
        public int PageNumber { get; set; }
        public int PageLabelNumber { get; set; }
        public int LabelNumber { get; set; }

        /// <summary>Whether the image was read already (then Image does not go to the database).</summary>
        public bool IsImageCached
        {
            get { lock (s_imageCache) return s_imageCache.ContainsKey(PrintedLabelID); }
        }

        /// <summary>The label's image as the database holds it; null when it holds none.</summary>
        public Image Image
        {
            get
            {
                Image image;
                lock (s_imageCache)
                {
                    if (s_imageCache.TryGetValue(PrintedLabelID, out image)) return image;
                }
                using (Session session = XpoDatabaseConnection.Instance.ConnectToDatabase(false))
                {
                    LabelImage row = session == null ? null : session.GetObjectByKey<LabelImage>(PrintedLabelID);
                    if (row != null && row.Image != null && row.Image.Length > 0)
                    {
                        image = System.Drawing.Image.FromStream(new MemoryStream(row.Image));
                    }
                }
                lock (s_imageCache) s_imageCache[PrintedLabelID] = image;
                return image;
            }
        }

        /// <summary>Drops a label's image from the cache, so that it is read again.</summary>
        public static void RemoveImageFromCache(int printedLabelId)
        {
            lock (s_imageCache) s_imageCache.Remove(printedLabelId);
        }
    }

    /// <summary>The image column of a printed label, read apart from the label's other columns.</summary>
    [Persistent("BtLabels")]
    public class LabelImage : XPLiteObject
    {
        [Key]
        public int PrintedLabelID { get; set; }
        public byte[] Image { get; set; }
    }

    /// <summary>A printed label as the reprint pane lists it (a row of the view LabelDetailsView).</summary>
    [Persistent("LabelDetailsView")]
    public class LabelDetails : XPLiteObject, ILabelDetails
    {
        [Key]
        public int PrintedLabelID { get; set; }
        public int PrintJobID { get; set; }
        public bool Back { get; set; }
        public int PageNumber { get; set; }
        public int PageLabelNumber { get; set; }
        public int JobLabelNumber { get; set; }
        public bool Blank { get; set; }

        /// <summary>Whether the user ticked the label for a reprint.</summary>
        [NonPersistent]
        public bool Reprint { get; set; }
    }

    /// <summary>An object (text, bar code, graphic...) printed on a label, with the value it printed (a row of BtLabelObjects).</summary>
    [Persistent("BtLabelObjects")]
    public class LabelObject : XPLiteObject, ILabelDetails, IAbsorbGridRow
    {
        [Key]
        public int ObjectID { get; set; }
        public int PrintJobID { get; set; }
        public int PrintedLabelID { get; set; }
        public int PageLabelNumber { get; set; }
        public int PrintedPageNumber { get; set; }
        public int JobLabelNumber { get; set; }
        public bool Back { get; set; }
        public string ObjectString { get; set; }
        public ObjectName ObjectNameID { get; set; }
        public ObjectType TypeID { get; set; }

        public string Name
        {
            get { return ObjectNameID != null ? ObjectNameID.Name : null; }
        }

        int ILabelDetails.PageNumber
        {
            get { return PrintedPageNumber; }
        }

        /// <summary>Takes the values of a row of the grid (a label object, or a row that has its properties).</summary>
        public bool AbsorbRow(object row)
        {
            if (row == null) return false;
            foreach (System.Reflection.PropertyInfo property in typeof(LabelObject).GetProperties())
            {
                System.Reflection.PropertyInfo source = row.GetType().GetProperty(property.Name);
                if (property.CanWrite && source != null && property.PropertyType.IsAssignableFrom(source.PropertyType))
                {
                    property.SetValue(this, source.GetValue(row, null), null);
                }
            }
            return true;
        }
    }

    /// <summary>The name of a label object (a row of BtObjectNames).</summary>
    [Persistent("BtObjectNames")]
    public class ObjectName : XPLiteObject
    {
        [Key]
        public int ObjectNameID { get; set; }
        public string Name { get; set; }
    }

    /// <summary>A kind of label object (a row of BtObjectTypes); "MergeFields" are the data fields, not printed objects.</summary>
    [Persistent("BtObjectTypes")]
    public class ObjectType : XPLiteObject
    {
        [Key]
        public int TypeID { get; set; }
        public string ObjectTypeDescription { get; set; }

        public string Description
        {
            get { return ObjectTypeDescription; }
        }
    }
}
