// Stand-in for the label engine's print SDK (namespace Seagull.BarTender.Print). It is not the engine:
// it renders and prints nothing, and reads only its own plain label-format file, which is NOT the real
// file format. A stand-in label format is a text file:
//
//     LABEL FORMAT            first line, exactly; a file without it is not a label format
//     Encryption=2            Name=Value lines; Encryption is the format's encryption-key number
//     ...                     any other line is kept as it is
//
// Encryption is 0 when the line is absent. Close(SaveOptions.SaveChanges) writes the file back.
using System.Collections.Generic;
using System.IO;

namespace Seagull.BarTender.Print
{
    /// <summary>One engine; the task manager gives each of its worker engines one.</summary>
    public class Engine
    {
        private readonly Documents _documents = new Documents();

        internal Engine()
        {
        }

        public Documents Documents
        {
            get { return _documents; }
        }
    }

    public partial class Documents
    {
        internal Documents()
        {
        }

        /// <summary>
        /// The open document of that file, else opens it from disk; throws on a missing file or one that
        /// is not a label format. It stays open (in this collection) until closed.
        /// </summary>
        public LabelFormatDocument Open(string fileName)
        {
            LabelFormatDocument document = Find(fileName);
            if (document == null)
            {
                document = new LabelFormatDocument(fileName) { _documents = this };
                _open.Add(document);
            }
            return document;
        }
    }

    public enum SaveOptions
    {
        DoNotSaveChanges,
        SaveChanges
    }

    public partial class LabelFormatDocument : LabelFormat
    {
        internal const string Header = "LABEL FORMAT";
        private const string EncryptionLine = "Encryption=";
        private readonly string _fileName;

        /// <summary>Reads the file once, as a LabelFormat (its lines are the base's).</summary>
        internal LabelFormatDocument(string fileName)
            : base(fileName)
        {
            _fileName = fileName;
            string line = _lines.Find(l => l.StartsWith(EncryptionLine));
            Encryption = line == null ? 0 : int.Parse(line.Substring(EncryptionLine.Length));
        }

        /// <summary>Number of the format's encryption key; 0 is none.</summary>
        public int Encryption { get; set; }

        public void Close(SaveOptions saveChanges)
        {
            _documents._open.Remove(this);
            if (saveChanges == SaveOptions.SaveChanges)
            {
                _lines.RemoveAll(l => l.StartsWith(EncryptionLine));
                _lines.Insert(1, EncryptionLine + Encryption);
                File.WriteAllLines(_fileName, _lines);
                if (IsModified)
                {
                    // The printer and counts too (LabelFormat).
                    Save();
                }
            }
        }
    }
}
