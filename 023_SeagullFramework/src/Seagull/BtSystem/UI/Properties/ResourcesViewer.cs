using System.Drawing;

namespace Seagull.BtSystem.UI.Properties
{
    // The history viewer's shared images: the severity icons are the system's own at 16 x 16; the
    // button pictures are not in the tree and are blank placeholders.
    public static partial class Resources
    {
        public static Bitmap error { get { return new Bitmap(SystemIcons.Error.ToBitmap(), 16, 16); } }
        public static Bitmap Warning { get { return new Bitmap(SystemIcons.Warning.ToBitmap(), 16, 16); } }
        public static Bitmap CopyButton { get { return new Bitmap(16, 16); } }
        public static Bitmap CopyRowButton { get { return new Bitmap(16, 16); } }
        public static Bitmap SaveButton { get { return new Bitmap(16, 16); } }
    }
}
