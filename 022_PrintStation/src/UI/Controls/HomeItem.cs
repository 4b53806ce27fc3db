/*
 * A browser entry backed by dependency properties, so bound views update when its name, comment,
 * image or stretch change. Data and SiteData are plain properties and raise no change notice.
 * HasChanged compares it against an earlier item so a caller can tell whether the entry must be
 * redrawn. The tooltip flags and texts are plain storage for the custom tooltip.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Input;

using PrintStation.Controls.LabelBrowser.Core;
using PrintStation.Controls.CustomToolTip;
using PrintStation.DocumentLibrary;

namespace PrintStation.UI.Controls
{
    public class HomeItem : DependencyObject, IBrowserItem, ICustomToolTipData
    {
        #region Dependency Properties

        public static readonly DependencyProperty NameProperty =
            DependencyProperty.Register("Name", typeof(string), typeof(HomeItem), new UIPropertyMetadata(""));

        public static readonly DependencyProperty ImageProperty =
            DependencyProperty.Register("Image", typeof(BitmapSource), typeof(HomeItem), new UIPropertyMetadata(null));

        /// <summary>
        /// The registered default is None, but the constructor sets Uniform on every new item.
        /// </summary>
        public static readonly DependencyProperty ImageStretchProperty =
           DependencyProperty.Register("ImageStretch", typeof(Stretch), typeof(HomeItem), new UIPropertyMetadata(Stretch.None));
        
        public static readonly DependencyProperty CommentProperty =
            DependencyProperty.Register("Comment", typeof(string), typeof(HomeItem), new UIPropertyMetadata(""));

        #endregion

        #region Constructors
        
        /// <summary>
        /// Every new item starts with empty texts and the folder icon until a caller sets its own
        /// image or name.
        /// </summary>
        public HomeItem()
        {
            Name = string.Empty;
            Comment = string.Empty;
            Image = DefaultImage.GetInstance("PrintStation.Controls.LabelBrowser.Icons.Folder.png");
            ImageStretch = Stretch.Uniform;
        }

        #endregion

        #region IBrowserItem Members

        /// <summary>
        /// These are ordinary auto-properties, not dependency properties, so changing them notifies
        /// no binding.
        /// </summary>
        public object Data { get; set; }
        public object SiteData { get; set; }      

        public string Comment
        {
            get { return (string)GetValue(CommentProperty); }
            set { SetValue(CommentProperty, value); }
        }

        public BitmapSource Image
        {
            get { return (BitmapSource)GetValue(ImageProperty); }
            set 
            { 
                SetValue(ImageProperty, value);
                // Re-evaluates the property's effective value right after setting it, so the new
                // local value is what the property system reports.
                InvalidateProperty(ImageProperty);
            }
        }

        /// <summary>
        /// Derived from Comment on each read and has no change notification of its own, so a
        /// binding to it is not refreshed when Comment changes.
        /// </summary>
        public bool HasComment
        {
            get { return !String.IsNullOrEmpty(Comment); }
        }

        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            get { return (string)GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }
        }

        public PrintStation.Commands.ICommand ExecuteCommand { get; set; }


        public Stretch ImageStretch
        {
            get { return (Stretch)GetValue(ImageStretchProperty); }
            set { SetValue(ImageStretchProperty, value); }
        }

        /// <summary>
        /// Write-only: the value is turned into a relative-or-absolute URI and loaded into a frozen
        /// bitmap. If building or loading the bitmap throws, the Home icon resource is used
        /// instead.
        /// </summary>
        public string ImageFileName { set 
                                      {
                                        try
                                        {
                                            BitmapImage bitmapImage = new BitmapImage();
                                            bitmapImage.BeginInit();
                                            bitmapImage.UriSource = new Uri(value, UriKind.RelativeOrAbsolute);
                                            bitmapImage.EndInit();

                                            Image = bitmapImage;
                                            Image.Freeze();
                                        }
                                        catch
                                        {
                                            // can't set image... set a default
                                            Image = DefaultImage.GetInstance("PrintStation.Controls.LabelBrowser.Icons.Home.ico");
                                        }
                                      }
                                    }


        #endregion
  
        #region ICustomtTooltipData Members

        /// <summary>
        /// Indicates whether or not this item should display a tooltip. Some items aren't appropriate to show tooltips on.
        /// </summary>
        public bool ShowToolTip
        {
            // These flags are auto-properties, so a new item starts with all three false until a
            // view sets them.
            get;
            set;
        }

        /// <summary>
        /// Indicates whether or not this item should show a comment. Generally the comment will display if there is one.
        /// Some views may want to not display the comment though.
        /// </summary>
        public bool ShowCommentInToolTip
        {
            get;
            set;
        }

        /// <summary>
        /// Indicates whether or not this item should show the properties section on a tooltip.
        /// </summary>
        public bool ShowInfoInToolTip
        {
            get;
            set;
        }

        #endregion

        #region IBrowserItem Members
        /// <summary>
        /// Returns true when the item must be treated as new: no old item, an old item of another
        /// type, or no Data here. Names are compared with a case-sensitive Equals. For example,
        /// "Home" against "home" counts as changed.
        /// </summary>
        public bool HasChanged(IBrowserItem oldVersion)
        {
            if (oldVersion == null)
                return true;

            // make sure other object is the same type
            if (!(oldVersion is HomeItem))
                return true;

            if (Data == null)
                return true;
                        
            if (Name == null && oldVersion.Name != null)
                return true;

            // Both names null counts as unchanged, even if Data differs.
            if (Name == null)
                return false;

            if (!Name.Equals(oldVersion.Name))
                return true;

            // With equal names, a site in Data is compared through IsEqual. If the old Data is not
            // a site, it is passed as null. Any other non-null Data counts as unchanged.
            if (Data is ISite)
            {
                ISite thisSite = (ISite)Data;

                return (!thisSite.IsEqual(oldVersion.Data as ISite));
            }

            return false;
        }

        #endregion

        #region ICustomToolTipData Members

        public ResourceDictionary CustomToolTipResourceDictionary
        {
            get;
            set;
        }

        public string DocumentInformation
        {
            get;
            set;
        }

        #endregion
    }
}
