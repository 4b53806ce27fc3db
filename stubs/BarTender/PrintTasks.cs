// Stand-in for the label engine SDK's format tasks (namespace Seagull.BarTender.PrintServer.Tasks): get a
// format, print it, export its print preview or an image of it. Not the engine's own code: a print goes
// to no device but is recorded as a line of printed.txt in the stand-in's folder (Printers.Folder), or
// written as a PostScript print file when printing to a file; preview pages and format images are blank
// placeholder PNGs of the label's size. See LabelFormat.cs for the stand-in's label-format file.
// No print-to-file licence exists here: a print to a file refuses every licence but one that a test's own
// call issued (PrintLabelFormatTask.IssuePrintToFileLicense).
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Seagull.BarTender.Print;

namespace Seagull.BarTender.PrintServer.Tasks
{
    /// <summary>A task on one label format, opened from its file when the task is given a file name.</summary>
    public abstract class LabelFormatTask : Task
    {
        private readonly string _fileName;

        protected LabelFormatTask(LabelFormat format)
        {
            LabelFormat = format;
        }

        protected LabelFormatTask(string fileName)
        {
            _fileName = fileName;
        }

        private LabelFormat _labelFormat;

        /// <summary>The format; given a file name, the engine's open document of that file (opened when first needed).</summary>
        public LabelFormat LabelFormat
        {
            get { return _labelFormat ?? (Engine == null ? null : _labelFormat = Engine.Documents.Open(_fileName)); }
            private set { _labelFormat = value; }
        }

        protected override bool OnRun()
        {
            if (LabelFormat == null)
            {
                LabelFormat = new LabelFormat(_fileName);
            }
            return true;
        }

        /// <summary>Writes a blank image of the label's size at the given resolution.</summary>
        protected void SaveBlankImage(string fileName, Resolution resolution, Color color, OverwriteOptions overwrite)
        {
            if (File.Exists(fileName) && overwrite != OverwriteOptions.Overwrite)
            {
                return;
            }
            int width = Math.Max(1, LabelFormat.Width * resolution.Dpi / 100);
            int height = Math.Max(1, LabelFormat.Height * resolution.Dpi / 100);
            using (Bitmap image = new Bitmap(width, height))
            using (Graphics graphics = Graphics.FromImage(image))
            {
                graphics.Clear(color);
                image.Save(fileName, ImageFormat.Png);
            }
        }
    }

    /// <summary>Opens the format on an engine and hands it back.</summary>
    public class GetLabelFormatTask : LabelFormatTask
    {
        public GetLabelFormatTask(LabelFormat format) : base(format)
        {
        }
    }

    /// <summary>Writes an image of the format into a file.</summary>
    public class ExportImageToFileTask : LabelFormatTask
    {
        private readonly string _fileName;
        private readonly Resolution _resolution;
        private readonly OverwriteOptions _overwrite;

        public ExportImageToFileTask(LabelFormat format, string fileName, ImageType imageType, Resolution resolution,
            ColorDepth colorDepth, OverwriteOptions overwrite) : base(format)
        {
            _fileName = fileName;
            _resolution = resolution;
            _overwrite = overwrite;
        }

        protected override bool OnRun()
        {
            base.OnRun();
            SaveBlankImage(_fileName, _resolution, Color.White, _overwrite);
            return true;
        }
    }

    /// <summary>Writes the format's print-preview pages as images; %PageNumber% in the name is the page.</summary>
    public class ExportPrintPreviewToFileTask : LabelFormatTask
    {
        private readonly string _directory;
        private readonly string _fileName;
        private readonly Resolution _resolution;
        private readonly Color _background;
        private readonly OverwriteOptions _overwrite;

        public ExportPrintPreviewToFileTask(LabelFormat format, string directory, string fileName, ImageType imageType,
            Resolution resolution, ColorDepth colorDepth, Color background, bool includeMargins, bool includeBorder,
            OverwriteOptions overwrite) : base(format)
        {
            _directory = directory;
            _fileName = fileName;
            _resolution = resolution;
            _background = background;
            _overwrite = overwrite;
        }

        /// <summary>Pages to export, "FIRST-LAST"; empty is all.</summary>
        public string PageRange { get; set; }

        protected override bool OnRun()
        {
            base.OnRun();
            int first = 1, last = LabelFormat.Pages;
            if (!string.IsNullOrEmpty(PageRange))
            {
                string[] range = PageRange.Split('-');
                first = int.Parse(range[0], CultureInfo.InvariantCulture);
                last = Math.Min(last, int.Parse(range[range.Length - 1], CultureInfo.InvariantCulture));
            }
            for (int page = first; page <= last; page++)
            {
                string name = _fileName.Replace("%PageNumber%", page.ToString(CultureInfo.InvariantCulture));
                SaveBlankImage(Path.Combine(_directory, name), _resolution, _background, _overwrite);
            }
            return true;
        }
    }

    /// <summary>Prints the format on its printer (PrintSetup.PrinterName), or into a print file.</summary>
    public class PrintLabelFormatTask : LabelFormatTask
    {
        private static readonly ConcurrentDictionary<string, bool> s_issuedLicenses = new ConcurrentDictionary<string, bool>();

        /// <summary>A print-to-file licence that prints of this process accept; only a test calls this.</summary>
        public static string IssuePrintToFileLicense()
        {
            string license = Guid.NewGuid().ToString("N");
            s_issuedLicenses[license] = true;
            return license;
        }

        public enum SaveTypes
        {
            UpdateCurrentFormat
        }

        [Flags]
        public enum SaveAfterPrintConditions
        {
            None = 0,
            OnSerialNumberMode = 1,
            OnlyIfDocumentWasChanged = 2
        }

        public PrintLabelFormatTask(LabelFormat format) : base(format)
        {
        }

        public PrintLabelFormatTask(string fileName) : base(fileName)
        {
        }

        public SaveTypes SaveType { get; set; }

        public bool SaveAfterPrint { get; set; }

        public SaveAfterPrintConditions SaveAfterPrintCondition { get; set; }

        public bool DeletePrintFileAfterPrint { get; set; } = true;

        /// <summary>Milliseconds the printer driver may take.</summary>
        public int PrintTimeout { get; set; }

        protected override bool OnRun()
        {
            base.OnRun();
            LabelFormat format = LabelFormat;
            PrintSetup setup = format.PrintSetup;
            Printer printer = new Printers()[setup.PrinterName];
            if (printer == null)
            {
                messages.Add(new Message(1001, MessageSeverity.Error, "The printer '" + setup.PrinterName + "' was not found."));
                return false;
            }
            DataItem tooShort = format.Prompts.Concat(format.QueryPrompts).Concat(format.NamedDataSources)
                .FirstOrDefault(i => (i.Value ?? "").Length < i.MinimumLength);
            if (tooShort != null)
            {
                messages.Add(new Message(1002, MessageSeverity.Error, string.Format(CultureInfo.InvariantCulture,
                    "'{0}' needs at least {1} characters.", tooShort.Name, tooShort.MinimumLength)));
                return false;
            }
            if (setup.PrintToFile && !s_issuedLicenses.ContainsKey(setup.PrintToFileLicense ?? ""))
            {
                messages.Add(new Message(1003, MessageSeverity.Error, string.IsNullOrEmpty(setup.PrintToFileLicense)
                    ? "Printing to a file needs a print-to-file license." : "The print-to-file license is not valid."));
                return false;
            }

            int serialized = setup.SupportsSerializedLabels ? Math.Max(1, setup.NumberOfSerializedLabels) : 1;
            int labels = Math.Max(1, setup.IdenticalCopiesOfLabel) * serialized;
            StringBuilder record = new StringBuilder();
            record.AppendFormat(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss}\t{1}\t{2}\tidentical copies {3}\tserialized labels {4}\tstarting position {5}",
                DateTime.Now, setup.PrinterName, format.FileName, setup.IdenticalCopiesOfLabel, serialized, setup.StartingPosition);
            foreach (DataItem item in format.Prompts.Concat(format.QueryPrompts).Concat(format.NamedDataSources))
            {
                record.Append('\t').Append(item.Name).Append('=').Append(item.Value);
            }
            if (setup.PrintToFile)
            {
                WritePrintFile(setup.PrintToFileName, record.ToString(), labels);
            }
            else
            {
                Directory.CreateDirectory(Printers.Folder);
                File.AppendAllText(Path.Combine(Printers.Folder, "printed.txt"), record + Environment.NewLine);
            }

            if (setup.SupportsSerializedLabels)
            {
                // The serial number counts on past the labels printed, keeping its width.
                string value = format.SerialItem.Value;
                long number;
                if (long.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out number))
                {
                    format.SerialItem.Value = (number + serialized).ToString(CultureInfo.InvariantCulture).PadLeft(value.Length, '0');
                }
            }
            if (setup.NumberOfPositions > 1)
            {
                setup.StartingPosition = (setup.StartingPosition - 1 + labels) % setup.NumberOfPositions + 1;
            }
            if (SaveAfterPrint &&
                (((SaveAfterPrintCondition & SaveAfterPrintConditions.OnSerialNumberMode) != 0 && setup.SupportsSerializedLabels) ||
                 ((SaveAfterPrintCondition & SaveAfterPrintConditions.OnlyIfDocumentWasChanged) != 0 && format.IsModified)))
            {
                format.Save();
            }
            messages.Add(new Message(0, MessageSeverity.Information, string.Format(CultureInfo.InvariantCulture,
                "{0} label(s) sent to {1}.", labels, setup.PrinterName)));
            return true;
        }

        /// <summary>A PostScript print file: one page a label, showing the print's record.</summary>
        private static void WritePrintFile(string fileName, string record, int labels)
        {
            StringBuilder ps = new StringBuilder("%!PS-Adobe-3.0\n/Courier findfont 10 scalefont setfont\n");
            for (int i = 0; i < labels; i++)
            {
                int y = 750;
                foreach (string field in record.Split('\t'))
                {
                    ps.AppendFormat(CultureInfo.InvariantCulture, "40 {0} moveto ({1}) show\n", y,
                        field.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)"));
                    y -= 14;
                }
                ps.Append("showpage\n");
            }
            File.WriteAllText(fileName, ps.ToString(), Encoding.ASCII);
        }
    }
}
