using System.Drawing;

namespace Seagull.DataViewer.Properties
{
    /// <summary>
    /// The viewer's images: Information is the system's icon at 16 x 16; the print-state pictures are
    /// not in the tree and are blank placeholders.
    /// </summary>
    public static class Resources
    {
        public static Bitmap Information { get { return new Bitmap(SystemIcons.Information.ToBitmap(), 16, 16); } }
        public static Bitmap PrintStart { get { return new Bitmap(16, 16); } }
        public static Bitmap PrintPause { get { return new Bitmap(16, 16); } }
        public static Bitmap PrintCancel { get { return new Bitmap(16, 16); } }
        public static Bitmap PrintComplete { get { return new Bitmap(16, 16); } }
        public static Bitmap PrintError { get { return new Bitmap(SystemIcons.Error.ToBitmap(), 16, 16); } }
        public static Bitmap PrintUnknown { get { return new Bitmap(16, 16); } }
        public static Bitmap Print { get { return new Bitmap(16, 16); } }
        public static Bitmap RepeatHS { get { return new Bitmap(16, 16); } }
        public static Bitmap PrintSpooled { get { return new Bitmap(16, 16); } }
        public static Bitmap CheckBox { get { return new Bitmap(16, 16); } }
        public static Bitmap EmptyCheckBox { get { return new Bitmap(16, 16); } }
    }
}
