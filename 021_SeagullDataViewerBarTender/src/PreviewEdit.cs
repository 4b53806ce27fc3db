using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Seagull.DataViewer.BarTender
{
    /// <summary>The label image of the preview pane: copied to the clipboard or saved to a file on request.</summary>
    internal class PreviewEdit : PictureEdit
    {
        /// <summary>The engine's result of a generated preview (null for an image from the database).</summary>
        public object Result { get; set; }

        /// <summary>Where the null text is drawn (the whole control here).</summary>
        public Rectangle NullTextDisplayRectangle { get; set; }

        public void CopyPreview()
        {
            if (Image != null)
            {
                Clipboard.SetImage(Image);
            }
        }

        /// <summary>Asks for a file and saves the image there, as PNG, JPEG, BMP or GIF after its extension.</summary>
        public void SavePreview()
        {
            if (Image == null) return;
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "PNG (*.png)|*.png|JPEG (*.jpg)|*.jpg|Bitmap (*.bmp)|*.bmp|GIF (*.gif)|*.gif";
                dialog.DefaultExt = "png";
                if (dialog.ShowDialog(FindForm()) != DialogResult.OK) return;
                Image.Save(dialog.FileName, FormatOf(dialog.FileName));
            }
        }

        internal static ImageFormat FormatOf(string fileName)
        {
            switch (System.IO.Path.GetExtension(fileName).ToLowerInvariant())
            {
                case ".jpg":
                case ".jpeg": return ImageFormat.Jpeg;
                case ".bmp": return ImageFormat.Bmp;
                case ".gif": return ImageFormat.Gif;
                default: return ImageFormat.Png;
            }
        }
    }
}
