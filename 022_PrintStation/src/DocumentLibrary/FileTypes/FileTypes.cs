/*
 * Describes a document file type: its extension, sort order, default icon, open and execute
 * commands, display labels and thumbnail sizes. The base class renders a thumbnail through
 * Thumbnail.Create, converts it to a WPF image and falls back to DefaultImage on any failure. It
 * reports the outcome through two out parameters instead of throwing. FileTypeBtw configures this
 * for "btw" label formats and reads a format's comment through LabelFormatThumbnail.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Media.Imaging;
using Seagull.BarTender.Print;
using Seagull.BtSystem.Support;
using PrintStation.Commands;
using PrintStation.DocumentLibrary.Commands;
using PrintStation.Library.Graphics;
using PrintStation.Repository.Graphics;
using PrintStation.DocumentLibrary.FileTypes;
using Seagull.Repository;
using PrintStation.Support;
using Seagull.Drawing.Imaging;
using PrintStation.Controls.LabelBrowser.Core;


namespace PrintStation.DocumentLibrary.FileTypes
{
    public abstract class FileTypeBase
    {
        public abstract int SortOrder { get; }

        public abstract BitmapSource CreateImage(string fullPath, out bool usingDefaultImage, out Exception e);

        public string Extension { get; internal set; }

        public ICommand OpenCommand { get; set; }

        public ICommand ExecuteCommand { get; set; }

        public BitmapSource DefaultImage { get; set; }

        /// <summary>
        /// Printable and openable depend only on whether the matching command has been assigned.
        /// </summary>
        public bool IsPrintable
        {
            get { return ExecuteCommand != null; }
        }

        public bool IsOpenable
        {
            get { return OpenCommand != null; }
        }

        public string StringDescription { get; set; }

        public string StringDateModified { get; set; }

        public string StringFileSize { get; set; }

        public int ImageCreateSize { get; set; }

        public int ImageDecodeSize { get; set; }

        public bool IsDirectory { get; set; }

        /// <summary>
        /// These per-path getters return the fixed property by default; subclasses can override
        /// them to vary by file.
        /// </summary>
        public virtual ICommand GetExecuteCommand(string fullPath)
        {
            return ExecuteCommand;
        }

        public virtual BitmapSource GetDefaultImage(string fullPath)
        {
            return DefaultImage;
        }

        public virtual string GetStringDescription(string fullPath)
        {
            return StringDescription;
        }

        public virtual string CreateComment(string fullPath, out Exception e)
        {
            e = null;
            return "";
        }

        public virtual string ParseFullName(string fullPath)
        {
            return fullPath;
        }

        /// <summary>
        /// Renders a square thumbnail of ImageCreateSize pixels with a fixed color argument, then
        /// converts it to a PNG-backed BitmapImage decoded at ImageDecodeSize. usingDefaultImage
        /// becomes false only when that conversion succeeds.
        /// </summary>
        internal BitmapSource CreateImage(string fullPath, Thumbnail.FileType typeOfThumbnail, out bool usingDefaultImage, out Exception exception)
        {
            exception = null;
            // The result starts as DefaultImage with usingDefaultImage true, so every failure path
            // returns the default icon.
            BitmapSource result = DefaultImage;
            usingDefaultImage = true;

            try
            {
                using (System.Drawing.Image thumbnail = Thumbnail.Create(fullPath, typeOfThumbnail, System.Drawing.Color.FromArgb(115, 115, 115), new System.Drawing.Size(ImageCreateSize, ImageCreateSize), null))
                {
                    if (thumbnail == null)
                    {
                        // A null thumbnail is reported as a new NullReferenceException that is not
                        // thrown.
                        exception = new NullReferenceException();
                    }
                    else
                    {
                        using (System.Drawing.Bitmap thumbnailBitmap = new System.Drawing.Bitmap(thumbnail))
                        {
                            try
                            {
                                if (thumbnailBitmap != null)
                                {
                                    BitmapImage image = ImageHelper.GetBitmapImage(thumbnailBitmap, System.Drawing.Imaging.ImageFormat.Png, ImageDecodeSize);
                                    result = image;
                                    usingDefaultImage = false;
                                }
                            }
                            catch
                            {
                                // A conversion failure here is swallowed: the default image is
                                // kept and exception stays null.
                                result = DefaultImage;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures in Thumbnail.Create or the Bitmap copy are returned through exception
                // and written to the trace output, not rethrown.
                exception = ex;
                System.Diagnostics.Trace.WriteLine("FileTypeBase exception: " + ex.Message);
            }

            return result;
        } //CreateImage
    }

    public class FileTypeBtw : FileTypeBase
    {
        public FileTypeBtw()
            : base()
        {
            Extension = "btw";
            DefaultImage = PrintStation.Controls.LabelBrowser.Core.DefaultImage.GetInstance("PrintStation.Controls.LabelBrowser.Icons.BTDOC.ico");
            // Renders at 400 pixels and decodes at 85, so the stored preview is smaller than the
            // rendered thumbnail.
            ImageCreateSize = 400;
            ImageDecodeSize = 85;
        }

        public override int SortOrder { get { return 1; } }

        public override BitmapSource CreateImage(string fullPath, out bool usingDefaultImage, out Exception exception)
        {
            return base.CreateImage(fullPath, Thumbnail.FileType.LabelFormat, out usingDefaultImage, out exception);
        }

        BitmapImage GetBitMapImage(System.Drawing.Bitmap sourceBitmap, System.Drawing.Imaging.ImageFormat sourceImageFormat)
        {
            BitmapImage bmpImg = new BitmapImage();
            using (MemoryStream memoryStream = new MemoryStream())
            {
                sourceBitmap.Save(memoryStream, sourceImageFormat);
                bmpImg.BeginInit();
                // The bytes are copied into a new MemoryStream, so the image does not hold the
                // stream that the using block disposes.
                bmpImg.StreamSource = new MemoryStream(memoryStream.ToArray());
                bmpImg.EndInit();
            }

            return bmpImg;
        }

        public override string CreateComment(string fullPath, out Exception exception)
        {
            exception = null;
            // The base ParseFullName returns the path unchanged.
            fullPath = ParseFullName(fullPath);

            try
            {
                String comment = LabelFormatThumbnail.GetComment(fullPath);

                // A null comment is normalized to "", and any exception becomes "" with the error
                // passed back through exception.
                if (String.IsNullOrEmpty(comment))
                    comment = "";

                return comment;
            }
            catch (Exception e)
            {
                exception = e;
                return "";
            }
        }
    }
}
