using System.Drawing;

namespace Seagull.BtSystem.UI.Properties
{
    /// <summary>
    /// The shared images of the suite's windows. Their pictures are not in the tree: each is a blank
    /// placeholder of the size the windows lay out (icons use the system's application icon).
    /// </summary>
    public static partial class Resources
    {
        public static Icon Database_Setup { get { return SystemIcons.Application; } }
        public static Bitmap error_hires { get { return new Bitmap(48, 48); } }
        public static Bitmap Information_hires { get { return new Bitmap(48, 48); } }
        public static Bitmap Connect_Existing_LogDB { get { return new Bitmap(48, 48); } }
        public static Bitmap OverviewFrame_Image { get { return new Bitmap(164, 314); } }
    }
}
