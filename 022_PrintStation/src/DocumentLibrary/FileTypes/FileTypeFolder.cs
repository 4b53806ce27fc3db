using System;
using System.Windows.Media.Imaging;

namespace PrintStation.DocumentLibrary.FileTypes
{
    /// <summary>The type of folders: shown with the folder icon, before every file.</summary>
    public class FileTypeFolder : FileTypeBase
    {
        public FileTypeFolder()
        {
            Extension = string.Empty;
            IsDirectory = true;
            // One shared icon for every folder.
            DefaultImage = Controls.LabelBrowser.Core.DefaultImage.GetInstance("PrintStation.Controls.LabelBrowser.Icons.Folder.png");
        }

        /// <summary>
        /// The order used when sorting by type; folders return 0.
        /// </summary>
        public override int SortOrder
        {
            get { return 0; }
        }

        /// <summary>
        /// The path is never read: every folder gets the folder icon, with no error.
        /// </summary>
        public override BitmapSource CreateImage(string fullPath, out bool usingDefaultImage, out Exception exception)
        {
            usingDefaultImage = true;
            exception = null;
            return DefaultImage;
        }
    }
}
