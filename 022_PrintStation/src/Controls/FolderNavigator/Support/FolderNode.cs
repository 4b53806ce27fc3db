/*
 * A folder-tree node for WPF bindings. Display name, selection, expansion, loading-bar and image
 * values are dependency properties, so bound views see their changes; path, payload object and
 * population flags are plain properties. Selecting or expanding a node expands its parent, and a
 * FolderNode parent repeats this in its own setter, so the change climbs to the root. The
 * constructor fixes the parent and loads the default folder icon. Callers fill Children themselves
 * and can use ContainsChild to test for a name before adding a child.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media.Imaging;
using Seagull.Repository;
using PrintStation.DocumentLibrary;
using PrintStation.DocumentLibrary.FileTypes;
using PrintStation.Repository.Graphics;
using System;

namespace PrintStation.Controls.FolderNavigator.Support
{
    public class FolderNode : DependencyObject, IFolderNode
    {
        #region Private objects

        /// <summary>
        /// Backing list for Children. No code in this class replaces it, so bindings to Children
        /// stay attached while items are added or removed.
        /// </summary>
        ObservableCollection<IFolderNode> _children = new ObservableCollection<IFolderNode>();

        #endregion


        #region Dependency Properties
        /// <summary>
        /// Defaults come from UIPropertyMetadata: an empty name, false flags, a null image and an
        /// empty image path. A fresh node therefore shows no text and is unselected and collapsed
        /// until values are set.
        /// </summary>
        public static readonly DependencyProperty DisplayNameProperty =
            DependencyProperty.Register("DisplayName", typeof(string), typeof(FolderNode),
            new UIPropertyMetadata(""));

        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(FolderNode),
            new UIPropertyMetadata(false));

        public static readonly DependencyProperty IsExpandedProperty =
            DependencyProperty.Register("IsExpanded", typeof(bool), typeof(FolderNode),
            new UIPropertyMetadata(false));

        public static readonly DependencyProperty ShowLoadingBarProperty =
            DependencyProperty.Register("ShowLoadingBar", typeof(bool), typeof(FolderNode),
            new UIPropertyMetadata(false));

        public static readonly DependencyProperty ImageProperty =
            DependencyProperty.Register("Image", typeof(System.Windows.Media.Imaging.BitmapSource), typeof(FolderNode),
            new UIPropertyMetadata(null));

        public static readonly DependencyProperty ImagePathProperty =
            DependencyProperty.Register("ImagePath", typeof(string), typeof(FolderNode),
            new UIPropertyMetadata(string.Empty));


        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set
            {
                // Selecting a node expands its parent, and deselecting leaves the parent
                // unchanged. WPF bindings write the dependency property directly and skip this CLR
                // setter, so the parent is expanded only when code assigns IsSelected through this
                // property.
                SetValue(IsSelectedProperty, value);

                if (Parent != null)
                {
                    if (value == true)
                        Parent.IsExpanded = true;
                }
            }
        }

        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set
            {
                SetValue(IsExpandedProperty, value);

                // Expanding also expands the parent, whose setter repeats the step. For example,
                // expanding a node three levels down opens its parent, its grandparent and the
                // root. Collapsing never touches the parent.
                if (Parent != null)
                {
                    if (value == true)
                        Parent.IsExpanded = true;
                }
            }
        }

        public bool ShowLoadingBar
        {
            get { return (bool)GetValue(ShowLoadingBarProperty); }
            set
            {
                SetValue(ShowLoadingBarProperty, value);
            }
        }

        public BitmapSource Image
        {
            get { return (BitmapSource)GetValue(ImageProperty); }
            set
            {
                SetValue(ImageProperty, value);
            }
        }


        public string ImagePath
        {
            get { return (string)GetValue(ImagePathProperty); }
            set
            {
                SetValue(ImagePathProperty, value);
            }
        }
        #endregion


        #region Properties

        /// <summary>
        /// The name of the this node
        /// </summary>
        public string DisplayName
        {
            get { return (string)GetValue(DisplayNameProperty); }
            set { SetValue(DisplayNameProperty, value); }
        }

        /// <summary>
        /// The full path of this node
        /// </summary>
        public string FullPath { get; set; }

        /// <summary>
        /// Contains the actual data we want for this node
        /// </summary>
        public object Data { get; set; }

        /// <summary>
        /// Determines whether we have populated the children collection
        /// </summary>
        public bool ChildrenPopulated { get; set; }

        /// <summary>
        /// Determines if we are in the process of populating children
        /// </summary>
        public bool ChildrenPopulating { get; set; }

        /// <summary>
        /// This node's children nodes
        /// </summary>
        public ObservableCollection<IFolderNode> Children
        {
            get { return _children; }
        }

        /// <summary>
        /// This node's parent node
        /// </summary>
        public IFolderNode Parent { get; private set; }


        /// <summary>
        /// Starts false, so the constructor's assignment of true passes the change check in
        /// UseDefaultImage and loads the icon.
        /// </summary>
        private bool _useDefaulImage;
        public bool UseDefaultImage 
        {
            get 
            { 
                return _useDefaulImage; 
            }
            set
            {
                // Image changes only when the flag changes: true loads the embedded folder icon
                // through ImageWorker, and false clears Image to null. Setting the current value
                // again keeps any image assigned in the meantime.
                if (value != _useDefaulImage)
                {
                    _useDefaulImage = value;

                    if (_useDefaulImage == true)
                    {
                        Image = ImageWorker.GetImage("PrintStation.Controls.FolderNavigator.Icons.Folder.png");
                    }
                    else
                    {
                        Image = null;
                    }
                }
            }
        }

        #endregion


        #region Constructor

        public FolderNode(string itemName, string itemFullPath, object item, IFolderNode parent)
        {
            // Parent is assigned only here because of its private setter, so a node's place in the
            // tree is fixed at construction. Children start empty, and ChildrenPopulated and
            // ChildrenPopulating are flags that nothing in this class reads.
            DisplayName = itemName;
            FullPath = itemFullPath;
            Data = item;
            Parent = parent;
            UseDefaultImage = true;
        }

        #endregion


        #region Control Methods

        /// <summary>
        /// Returns true when any child's DisplayName matches name, ignoring case under the current
        /// culture; for example, "Labels" matches a child named "LABELS". An empty Children list
        /// gives false.
        /// </summary>
        public bool ContainsChild(string name)
        {
            lock (this)
            {
                foreach (FolderNode fn in this.Children)
                {
                    if (string.Equals(fn.DisplayName, name, System.StringComparison.CurrentCultureIgnoreCase) == true)
                        return true;
                }
            }

            return false;
        }
        #endregion

    }

}
