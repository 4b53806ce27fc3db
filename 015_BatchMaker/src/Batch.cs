using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace BatchMaker
{
    /// <summary>
    /// A batch (.btbat file): the label formats printed in order, each with its media handling. Kept as
    /// XML written by XmlSerializer, whose enum names are those of the MediaHandling* types.
    /// </summary>
    [XmlRoot("Batch")]
    public class Batch
    {
        private List<BatchLabelFormat> _labelFormats = new List<BatchLabelFormat>();

        [XmlElement("LabelFormat")]
        public List<BatchLabelFormat> LabelFormats
        {
            get { return _labelFormats; }
            set { _labelFormats = value; }
        }

        /// <summary>Reads a batch file; throws InvalidOperationException on a file that is not one.</summary>
        public static Batch Load(string fileName)
        {
            using (FileStream stream = File.OpenRead(fileName))
            {
                return (Batch)new XmlSerializer(typeof(Batch)).Deserialize(stream);
            }
        }

        public void Save(string fileName)
        {
            using (FileStream stream = File.Create(fileName))
            {
                new XmlSerializer(typeof(Batch)).Serialize(stream, this);
            }
        }
    }

    /// <summary>One label format of a batch and what the printer does with the media while it prints.</summary>
    public class BatchLabelFormat
    {
        public BatchLabelFormat()
        {
            Action = MediaHandlingAction.btMHDriverSettings;
            Occurrence = MediaHandlingOccurrence.btMHAtEndOfPrintJob;
            NumberOfLabels = 1;
        }

        public BatchLabelFormat(string fileName)
            : this()
        {
            FileName = fileName;
        }

        [XmlAttribute]
        public string FileName { get; set; }

        /// <summary>What is done with the media; btMHDriverSettings leaves it to the printer driver.</summary>
        public MediaHandlingAction Action { get; set; }

        /// <summary>When the action is done.</summary>
        public MediaHandlingOccurrence Occurrence { get; set; }

        /// <summary>For btMHAfterDataChange: the kind of data item watched, and its name.</summary>
        public MediaHandlingDataItemType DataItemType { get; set; }

        public string DataItemName { get; set; }

        /// <summary>For btMHAfterNumberOfLabels: after how many labels.</summary>
        public int NumberOfLabels { get; set; }

        /// <summary>The format's file name, as the list and its drag cursor show it.</summary>
        public override string ToString()
        {
            return Path.GetFileName(FileName);
        }
    }
}
