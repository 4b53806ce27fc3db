/*
 * Describes the btxml document type: its extension, an embedded fallback icon, preview sizes and a
 * sort rank of 3.
 */
using System.Windows.Media.Imaging;
using PrintStation.Controls.LabelBrowser.Core;

namespace PrintStation.DocumentLibrary.FileTypes
{
  /// <summary>
  /// BTXML File Type
  /// </summary>
  public class FileTypeBtXml : FileTypeBase
  {
    public FileTypeBtXml()
    {
      Extension = "btxml";
      DefaultImage = Controls.LabelBrowser.Core.DefaultImage.GetInstance("PrintStation.Controls.LabelBrowser.Icons.BatchMakerDoc.ico");
      ImageCreateSize = 400;
      ImageDecodeSize = 85;
    }

    public override int SortOrder { get { return 3; } }

    public override BitmapSource CreateImage(string fullPath, out bool usingDefaultImage, out System.Exception exception)
    {
      // Hands the path and both out results to the base overload, choosing the Thumbnail file
      // type.
      return CreateImage(fullPath, Seagull.Drawing.Imaging.Thumbnail.FileType.Thumbnail, out usingDefaultImage, out exception);
    }
  }
}
