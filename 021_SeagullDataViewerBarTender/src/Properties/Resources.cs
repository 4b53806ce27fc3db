using System.Drawing;

namespace Seagull.DataViewer.BarTender.Properties
{
    /// <summary>The part's images: blank placeholders of the icons' size (the navigator shows its buttons' initials over them).</summary>
    internal static class Resources
    {
        internal static Image LabelFront { get { return new Bitmap(16, 16); } }
        internal static Image LabelBack { get { return new Bitmap(16, 16); } }
    }
}
