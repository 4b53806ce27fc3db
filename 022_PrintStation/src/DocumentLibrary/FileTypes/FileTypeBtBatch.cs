/*
 * Describes the batch command file type: its lower-case extension, a bundled icon used as the
 * fallback image, thumbnail sizes, and a fixed sort position. It builds thumbnails by passing the
 * batch thumbnail kind to the base class helper.
 */
using System;
using System.Windows.Media.Imaging;

using PrintStation.Controls.LabelBrowser.Core;
using Seagull.Drawing.Imaging;

namespace PrintStation.DocumentLibrary.FileTypes
{
   public class FileTypeBtBatch : FileTypeBase
   {
      public FileTypeBtBatch()
      {
         // Extension should be lower case!
         Extension = "btbat";
         DefaultImage = Controls.LabelBrowser.Core.DefaultImage.GetInstance("PrintStation.Controls.LabelBrowser.Icons.BatchMakerDoc.ico");
         ImageCreateSize = 400;
         ImageDecodeSize = 85;
      }

      public override int SortOrder
      {
         get
         {
            return 2;
         }
      }

      /// <summary>
      /// The base helper reports through usingDefaultImage and exception whether the thumbnail
      /// could not be built from the file.
      /// </summary>
      override public BitmapSource CreateImage(string fullPath, out bool usingDefaultImage, out Exception exception)
      {
         return CreateImage(fullPath, Thumbnail.FileType.BtBatch, out usingDefaultImage, out exception);
      }
   }
}
