using System.Collections.Generic;
using System.IO;
using System.Windows.Media.Imaging;

namespace PrintStation.Controls.LabelBrowser.Core
{
    /// <summary>The images embedded in this program (icons of file types, folders and home), loaded once each.</summary>
    public static class DefaultImage
    {
        private static readonly Dictionary<string, BitmapSource> _images = new Dictionary<string, BitmapSource>();

        /// <summary>The embedded image of that manifest name, frozen; null when there is none.</summary>
        public static BitmapSource GetInstance(string resourceName)
        {
            lock (_images)
            {
                BitmapSource image;
                if (!_images.TryGetValue(resourceName, out image))
                {
                    using (Stream stream = typeof(DefaultImage).Assembly.GetManifestResourceStream(resourceName))
                    {
                        if (stream != null)
                        {
                            BitmapDecoder decoder = BitmapDecoder.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                            image = decoder.Frames[0];
                            image.Freeze();
                        }
                    }
                    _images[resourceName] = image;
                }
                return image;
            }
        }
    }
}
