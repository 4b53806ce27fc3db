// Stand-in for the label engine SDK's label format and printers (namespace Seagull.BarTender.Print). Not
// the engine: it reads only its own plain label-format file (see Print.cs), renders nothing and prints
// to no device. Besides the lines Print.cs names, a stand-in label format may hold:
//
//     Printer=NAME              the format's printer
//     Size=400x200              label size in hundredths of an inch (preview pages and images)
//     Pages=2                   pages its print preview has
//     Positions=6               label positions on a sheet (starting position); 1 or absent = none
//     IdenticalCopies=1         identical copies of each label
//     SerializedLabels=1        serialized labels; with Serialize=NAME the data item NAME counts up
//     Prompt.NAME=VALUE         a data-entry prompt and its value
//     Query.NAME=VALUE          a database query prompt and its value
//     DataSource.NAME=VALUE     a named data source and its value
//     Minimum.NAME=N            the least number of characters the data item NAME takes
//
// The engine's printers come from its own settings: the file printers.txt, one printer a line,
// "NAME;DRIVER;PORT", in the stand-in's folder: $BARTENDER_STANDIN, else BarTender in the temp folder.
// Each print to a printer is recorded there as a line of printed.txt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Seagull.BarTender.Print
{
    /// <summary>A data item of a format: a prompt, a query prompt or a named data source.</summary>
    public class DataItem
    {
        private readonly LabelFormat _format;
        private string _value;

        internal DataItem(LabelFormat format, string key, string name, string value)
        {
            _format = format;
            Key = key;
            Name = name;
            _value = value;
        }

        internal string Key { get; private set; }

        public string Name { get; private set; }

        /// <summary>The least number of characters the value takes; 0 is none.</summary>
        public int MinimumLength { get; internal set; }

        public string Value
        {
            get { return _value; }
            set
            {
                if (_value != value)
                {
                    _value = value;
                    _format.IsModified = true;
                }
            }
        }
    }

    public class PrintSetup
    {
        private readonly LabelFormat _format;
        private string _printerName;
        private int _identicalCopies;
        private int _serializedLabels;

        internal PrintSetup(LabelFormat format)
        {
            _format = format;
        }

        public string PrinterName
        {
            get { return _printerName; }
            set { _format.IsModified |= _printerName != value; _printerName = value; }
        }

        public bool PrintToFile { get; set; }

        public string PrintToFileName { get; set; }

        public string PrintToFileLicense { get; set; }

        public bool SupportsIdenticalCopies
        {
            get { return true; }
        }

        /// <summary>True when the format names a data item that counts up with each serialized label.</summary>
        public bool SupportsSerializedLabels
        {
            get { return _format.SerialItem != null; }
        }

        public int IdenticalCopiesOfLabel
        {
            get { return _identicalCopies; }
            set { _format.IsModified |= _identicalCopies != value; _identicalCopies = value; }
        }

        public int NumberOfSerializedLabels
        {
            get { return _serializedLabels; }
            set { _format.IsModified |= _serializedLabels != value; _serializedLabels = value; }
        }

        /// <summary>Label positions on a sheet; 1 when the format prints no sheets.</summary>
        public int NumberOfPositions { get; internal set; }

        /// <summary>Position (from 1) of the first label on the sheet.</summary>
        public int StartingPosition { get; set; }
    }

    /// <summary>A label format, read from the stand-in's label-format file when it is made.</summary>
    public class LabelFormat
    {
        internal readonly List<string> _lines;
        private readonly List<DataItem> _items = new List<DataItem>();

        public LabelFormat(string fileName)
        {
            _lines = new List<string>(File.ReadAllLines(fileName));
            if (_lines.Count == 0 || _lines[0] != LabelFormatDocument.Header)
            {
                throw new InvalidDataException(fileName + " is not a label format.");
            }
            FileName = Path.GetFullPath(fileName);
            PrintSetup = new PrintSetup(this);
            PrintSetup.PrinterName = Read("Printer", "");
            PrintSetup.IdenticalCopiesOfLabel = int.Parse(Read("IdenticalCopies", "1"));
            PrintSetup.NumberOfSerializedLabels = int.Parse(Read("SerializedLabels", "1"));
            PrintSetup.NumberOfPositions = int.Parse(Read("Positions", "1"));
            PrintSetup.StartingPosition = 1;
            Pages = int.Parse(Read("Pages", "1"));
            string[] size = Read("Size", "400x200").Split('x');
            Width = int.Parse(size[0]);
            Height = int.Parse(size[1]);
            foreach (string line in _lines)
            {
                int dot = line.IndexOf('.'), equals = line.IndexOf('=');
                if (dot > 0 && equals > dot && line.StartsWith("Minimum.") == false)
                {
                    _items.Add(new DataItem(this, line.Substring(0, equals), line.Substring(dot + 1, equals - dot - 1), line.Substring(equals + 1)));
                }
            }
            foreach (DataItem item in _items)
            {
                item.MinimumLength = int.Parse(Read("Minimum." + item.Name, "0"));
            }
            SerialItem = _items.Find(i => i.Name == Read("Serialize", null));
            IsModified = false;
        }

        public string FileName { get; private set; }

        /// <summary>The folder that holds the format.</summary>
        public string Directory
        {
            get { return Path.GetDirectoryName(FileName); }
        }

        /// <summary>The file name without folder and extension.</summary>
        public string BaseName
        {
            get { return Path.GetFileNameWithoutExtension(FileName); }
        }

        public bool IsModified { get; set; }

        public PrintSetup PrintSetup { get; private set; }

        public List<DataItem> Prompts
        {
            get { return _items.FindAll(i => i.Key.StartsWith("Prompt.")); }
        }

        public List<DataItem> QueryPrompts
        {
            get { return _items.FindAll(i => i.Key.StartsWith("Query.")); }
        }

        public List<DataItem> NamedDataSources
        {
            get { return _items.FindAll(i => i.Key.StartsWith("DataSource.")); }
        }

        internal DataItem SerialItem { get; private set; }

        internal int Pages { get; private set; }

        internal int Width { get; private set; }

        internal int Height { get; private set; }

        /// <summary>Writes the values, printer and counts back into the file.</summary>
        internal void Save()
        {
            Write("Printer", PrintSetup.PrinterName);
            Write("IdenticalCopies", PrintSetup.IdenticalCopiesOfLabel.ToString(CultureInfo.InvariantCulture));
            Write("SerializedLabels", PrintSetup.NumberOfSerializedLabels.ToString(CultureInfo.InvariantCulture));
            foreach (DataItem item in _items)
            {
                Write(item.Key, item.Value);
            }
            File.WriteAllLines(FileName, _lines);
        }

        private string Read(string key, string absent)
        {
            string line = _lines.Find(l => l.StartsWith(key + "="));
            return line == null ? absent : line.Substring(key.Length + 1);
        }

        private void Write(string key, string value)
        {
            int index = _lines.FindIndex(l => l.StartsWith(key + "="));
            if (index < 0)
            {
                _lines.Add(key + "=" + value);
            }
            else
            {
                _lines[index] = key + "=" + value;
            }
        }
    }

    public class Printer
    {
        internal Printer(string line)
        {
            string[] fields = line.Split(';');
            PrinterName = fields[0].Trim();
            Driver = fields.Length > 1 ? fields[1].Trim() : "";
            Port = fields.Length > 2 ? fields[2].Trim() : "";
        }

        public string PrinterName { get; private set; }

        public string Driver { get; private set; }

        public string Port { get; private set; }

        public string Location
        {
            get { return ""; }
        }
    }

    /// <summary>The printers of the engine's settings (printers.txt in the stand-in's folder).</summary>
    public class Printers : IEnumerable<Printer>
    {
        private readonly List<Printer> _printers = new List<Printer>();

        public Printers()
        {
            string file = Path.Combine(Folder, "printers.txt");
            if (File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    if (line.Trim().Length > 0)
                    {
                        _printers.Add(new Printer(line));
                    }
                }
            }
        }

        /// <summary>The stand-in's folder: $BARTENDER_STANDIN, else BarTender in the temp folder.</summary>
        public static string Folder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("BARTENDER_STANDIN");
                return string.IsNullOrEmpty(folder) ? Path.Combine(Path.GetTempPath(), "BarTender") : folder;
            }
        }

        public int Count
        {
            get { return _printers.Count; }
        }

        /// <summary>The printer of that name, or null.</summary>
        public Printer this[string printerName]
        {
            get { return _printers.Find(p => p.PrinterName == printerName); }
        }

        public IEnumerator<Printer> GetEnumerator()
        {
            return _printers.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public enum MessageSeverity
    {
        Information,
        Warning,
        Error
    }

    public class Message
    {
        public Message(int id, MessageSeverity severity, string text)
        {
            ID = id;
            Severity = severity;
            Text = text;
        }

        public int ID { get; private set; }

        public MessageSeverity Severity { get; private set; }

        public string Text { get; private set; }
    }

    public class Messages : List<Message>
    {
    }

    public enum ImageType
    {
        PNG
    }

    public enum ColorDepth
    {
        ColorDepth24bit
    }

    public enum OverwriteOptions
    {
        Overwrite,
        DoNotOverwrite
    }

    public enum ImageResolution
    {
        Resolution88DPI = 88
    }

    public class Resolution
    {
        public Resolution(int dpi)
        {
            Dpi = dpi;
        }

        public Resolution(ImageResolution resolution) : this((int)resolution)
        {
        }

        public int Dpi { get; private set; }
    }
}
