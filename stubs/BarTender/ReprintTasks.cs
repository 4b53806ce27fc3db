// Stand-in for the label engine SDK's tasks on logged print jobs (namespace Seagull.BarTender.PrintServer.Tasks):
// reprint labels of a job the system database logged, and generate a preview of a logged label. Not the
// engine's own code: there is no engine to print again, so a reprint goes to no device but is recorded as a
// line of reprinted.txt in the stand-in's folder (Printers.Folder); a generated preview is a blank white
// placeholder image of the label's size.
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using Seagull.BarTender.Print;

namespace Seagull.BarTender.PrintServer.Tasks
{
    /// <summary>Prints the given printed labels of a logged print job again.</summary>
    public class ReprintTask : Task
    {
        public ReprintTask(int printJobId, int[] printedLabelIds)
        {
            PrintJobID = printJobId;
            PrintedLabelIDs = printedLabelIds;
        }

        public int PrintJobID { get; private set; }
        public int[] PrintedLabelIDs { get; private set; }

        protected override bool OnRun()
        {
            if (PrintedLabelIDs == null || PrintedLabelIDs.Length == 0)
            {
                messages.Add(new Message(2001, MessageSeverity.Error, "There are no labels to reprint."));
                return false;
            }
            Directory.CreateDirectory(Printers.Folder);
            File.AppendAllText(Path.Combine(Printers.Folder, "reprinted.txt"), string.Format(CultureInfo.InvariantCulture,
                "{0:yyyy-MM-dd HH:mm:ss}\tprint job {1}\tlabels {2}{3}", DateTime.Now, PrintJobID,
                string.Join(",", PrintedLabelIDs.Select(id => id.ToString(CultureInfo.InvariantCulture)).ToArray()), Environment.NewLine));
            messages.Add(new Message(0, MessageSeverity.Information, string.Format(CultureInfo.InvariantCulture,
                "{0} label(s) of print job {1} reprinted.", PrintedLabelIDs.Length, PrintJobID)));
            return true;
        }
    }

    /// <summary>Generates the preview image of a logged label; Preview holds it once the task succeeded.</summary>
    public class GenerateLabelPreviewTask : Task
    {
        /// <summary>Width and height in thousandths of an inch.</summary>
        public GenerateLabelPreviewTask(int printedLabelId, int width, int height, Resolution resolution)
        {
            PrintedLabelID = printedLabelId;
            Width = width;
            Height = height;
            Resolution = resolution;
        }

        public int PrintedLabelID { get; private set; }
        public int Width { get; private set; }
        public int Height { get; private set; }
        public Resolution Resolution { get; private set; }
        public Color BackgroundColor { get; set; } = Color.White;
        public Image Preview { get; private set; }

        protected override bool OnRun()
        {
            if (Width <= 0 || Height <= 0)
            {
                messages.Add(new Message(2002, MessageSeverity.Error, "The label has no size."));
                return false;
            }
            Bitmap image = new Bitmap(Math.Max(1, Width * Resolution.Dpi / 1000), Math.Max(1, Height * Resolution.Dpi / 1000));
            using (Graphics graphics = Graphics.FromImage(image))
            {
                graphics.Clear(BackgroundColor);
            }
            Preview = image;
            return true;
        }
    }
}
