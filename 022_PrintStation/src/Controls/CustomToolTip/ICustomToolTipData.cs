/*
 * Declares the data a browser item supplies to its tooltip: switches for showing it, its comment
 * and its information, a resource dictionary, and the text, image and name it shows.
 */
using System.Windows;
using System.Windows.Media.Imaging;

namespace PrintStation.Controls.CustomToolTip
{
    /// <summary>What a browser item's tooltip shows.</summary>
    public interface ICustomToolTipData
    {
        bool ShowToolTip { get; set; }
        bool ShowCommentInToolTip { get; set; }
        bool ShowInfoInToolTip { get; set; }
        ResourceDictionary CustomToolTipResourceDictionary { get; set; }
        string DocumentInformation { get; set; }
        string Comment { get; set; }
        bool HasComment { get; }
        BitmapSource Image { get; set; }
        string Name { get; set; }
    }
}
