using System.Windows.Media.Imaging;
using PrintStation.Controls.LabelBrowser.Core;

namespace PrintStation.Repository.Graphics
{
    public static class ImageWorker
    {
        /// <summary>An embedded image by its manifest name (see DefaultImage).</summary>
        public static BitmapSource GetImage(string resourceName)
        {
            return DefaultImage.GetInstance(resourceName);
        }
    }
}
