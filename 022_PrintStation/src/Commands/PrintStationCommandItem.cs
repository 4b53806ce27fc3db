using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;


using Seagull.Repository;

using PrintStation.UI.Controls;
using PrintStation.Library.Graphics;
using PrintStation.DocumentLibrary.FileTypes;


namespace PrintStation.Commands
{
    /// <summary>
    /// This the Print Station command item. It also overrides the base class to let you
    /// get the information back out of the item. I need this information.
    /// </summary>
    public class PrintStationCommandItem : ICommandItem
    {
        #region Constructors
        /// <summary>
        /// Only repository files get a preview. Folders and other items keep a null Image.
        /// </summary>
        public PrintStationCommandItem(RepositoryItem item)
        {
            Name = item.Name;
            Data = item;
            ImageStretch = Stretch.Uniform;

            if (item is RepositoryFile)
            {
                RepositoryFile file = item as RepositoryFile;
                SetBitmapSource(file);
            }
        }

        #endregion

        #region AdditionalProperties
        public string Name { get; set; }


        public BitmapSource Image { get; set; }

    
        public Stretch ImageStretch { get; set; }


        /// <summary>
        /// This is the repository item as a referenced object without having to cast it. not really
        /// sure why i need this property.
        /// </summary>
        public object Data { get; set; }


        /// <summary>
        /// I need a link to the item in the browser so that I can delete the cell.
        /// </summary>
        public DocumentBrowserItem BrowserItem { get; set; }

        /// <summary>
        /// Printable only for a repository file tagged with a type under "FileType" by the filter.
        /// Untagged items count as not printable.
        /// </summary>
        public bool IsPrintable()
        {
            if (Data != null && Data is RepositoryFile)
            {
                RepositoryFile item = Data as RepositoryFile;
                if (item.FileInfo != null && item.FileInfo.ContainsKey("FileType"))
                {
                    FileTypeBase fileType = item.FileInfo.GetPropertyValue<FileTypeBase>("FileType");
                    return fileType.IsPrintable;
                }
            }

            return false;
        }

        #endregion

        /// <summary>
        /// Get's the image to display on this cell... the actual preview.
        /// </summary>
        private void SetBitmapSource(RepositoryFile file)
        {
            try
            {
                // The preview is requested at 150 by 150 on a grey background. That exact grey
                // becomes transparent below, so label pixels of the same colour turn transparent
                // too.
                System.Drawing.Image img = file.GetPreview(new System.Drawing.Size(150, 150), System.Drawing.Color.FromArgb(112, 112, 112));

                if (img == null)
                    throw new NullReferenceException();

                // Copying into a new Bitmap gives a bitmap owned here for MakeTransparent; it is
                // disposed when the block ends.
                using (Bitmap scrap = new Bitmap(img))
                {
                    if (scrap != null)
                    {
                        System.Drawing.Color keyColor = System.Drawing.Color.FromArgb(112, 112, 112);

                        scrap.MakeTransparent(keyColor);

                        // If the oversample just happens to be the size of the image then the system
                        // somehow keeps track of that and doesn't anti-alias the dimensions. Try to avoid that and
                        // use the "image size".
                        FileTypeBase fileType = (file.FileInfo != null) ? file.FileInfo.GetPropertyValue<FileTypeBase>("FileType") : null;

                        BitmapImage newImage = ImageHelper.GetBitmapImage(scrap, ImageFormat.Png, (fileType != null) ? fileType.ImageDecodeSize : 0);

                        Image = newImage;
                        // Frozen so the preview can no longer change and can be used from other
                        // threads.
                        Image.Freeze();
                    }
                }
            }
            catch
            {
                // Any failure, including a null preview, falls back to the file type's default
                // image shown at its natural size. Without a tagged type or a default image, Image
                // stays null.
                if (file.FileInfo != null && file.FileInfo.ContainsKey("FileType"))
                {
                    FileTypeBase fileType = file.FileInfo.GetPropertyValue<FileTypeBase>("FileType");

                    if (fileType != null && fileType.DefaultImage != null)
                    {
                        Image = fileType.DefaultImage;
                        Image.Freeze();
                        ImageStretch = Stretch.None;
                    }
                }
            } 
        }
    }
}
