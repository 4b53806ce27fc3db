// Thumbnails and comments of documents. Label formats and batch files are read in the label engine
// stand-in's own plain format (stubs/BarTender/Print.cs), which keeps Name=Value lines and holds no
// picture: such a document has no thumbnail here, and its comment is its "Comment=" line.
using System;
using System.Drawing;
using System.IO;

namespace Seagull.Drawing.Imaging
{
    public static class Thumbnail
    {
        public enum FileType
        {
            LabelFormat,
            BtBatch,
            Thumbnail
        }

        /// <summary>
        /// The document's picture fitted into size, centred on the background colour; null when the
        /// document holds none. A Thumbnail file is a picture itself.
        /// </summary>
        public static Image Create(string fileName, FileType type, Color background, Size size, object options)
        {
            if (type != FileType.Thumbnail || !File.Exists(fileName))
            {
                return null;
            }

            Image picture;
            try
            {
                picture = Image.FromFile(fileName);
            }
            catch (OutOfMemoryException)
            {
                // GDI+ reports a file that is not a picture this way.
                return null;
            }

            using (picture)
            {
                double scale = Math.Min((double)size.Width / picture.Width, (double)size.Height / picture.Height);
                int width = (int)(picture.Width * scale);
                int height = (int)(picture.Height * scale);
                Bitmap thumbnail = new Bitmap(size.Width, size.Height);
                using (Graphics graphics = Graphics.FromImage(thumbnail))
                {
                    graphics.Clear(background);
                    graphics.DrawImage(picture, (size.Width - width) / 2, (size.Height - height) / 2, width, height);
                }
                return thumbnail;
            }
        }
    }

    public static class LabelFormatThumbnail
    {
        private const string CommentLine = "Comment=";

        /// <summary>The label format's comment; null when it has none.</summary>
        public static string GetComment(string fileName)
        {
            foreach (string line in File.ReadAllLines(fileName))
            {
                if (line.StartsWith(CommentLine))
                {
                    return line.Substring(CommentLine.Length);
                }
            }
            return null;
        }
    }
}
