/*
 * Shows one site's folders as a tree of FolderNode items bound through _roots, and reports the
 * path of the folder the user selects. Sub-folders are read lazily. Populate asks the site for a
 * node's folders and fills its children in the callback, guarded by the node's populated and
 * populating flags so each node has at most one request at a time. Expanding a node reads its
 * children's folders one level ahead, and selecting a node reads its own. SelectPath sets
 * _selecting so that selections made by code raise no FolderSelected.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using PrintStation.Controls.FolderNavigator.Support;
using PrintStation.DocumentLibrary;
using PrintStation.DocumentLibrary.Events;
using Seagull.Repository;

namespace PrintStation.Controls.FolderNavigator
{
    public delegate void FolderSelectedEventHandler(object sender, string path);

    /// <summary>
    /// The folder tree of one library. A node's sub-folders are read (through the site's cache,
    /// all of them) when it is expanded or selected; selecting a node raises FolderSelected.
    /// </summary>
    public partial class FolderNavigator : UserControl
    {
        /// <summary>
        /// Holds only the root node of the current site, or nothing when no site is set.
        /// </summary>
        private readonly ObservableCollection<IFolderNode> _roots = new ObservableCollection<IFolderNode>();
        private Site _site;
        private bool _selecting;

        public event FolderSelectedEventHandler FolderSelected;

        public FolderNavigator()
        {
            InitializeComponent();
            _tree.ItemsSource = _roots;
        }

        /// <summary>Shows the library's tree, its root expanded.</summary>
        public void SetSite(Site site)
        {
            _site = site;
            _roots.Clear();
            if (site != null)
            {
                FolderNode root = new FolderNode(site.Name, site.RootFolder, null, null);
                _roots.Add(root);
                Populate(root);
                root.IsExpanded = true;
            }
        }

        /// <summary>Reads the tree again (after folders were added, deleted or renamed).</summary>
        public void Refresh()
        {
            // SetSite builds new nodes, so the old tree's expansion and selection are not carried
            // over.
            SetSite(_site);
        }

        /// <summary>Marks the node of the path as selected when it is in the tree, without raising FolderSelected.</summary>
        public void SelectPath(string path)
        {
            FolderNode node = Find(_roots, path);
            if (node != null)
            {
                _selecting = true;
                node.IsSelected = true;
                _selecting = false;
            }
        }

        /// <summary>
        /// Searches depth-first, comparing paths case-insensitively by the current culture. Only
        /// nodes already read are searched, so a folder under a node never populated is not found
        /// and nothing is selected.
        /// </summary>
        private static FolderNode Find(ObservableCollection<IFolderNode> nodes, string path)
        {
            foreach (FolderNode node in nodes)
            {
                if (string.Equals(node.FullPath, path, System.StringComparison.CurrentCultureIgnoreCase))
                {
                    return node;
                }
                FolderNode found = Find(node.Children, path);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private void Populate(FolderNode node)
        {
            // A missing or disposed site, or a node already read or being read, is left alone.
            // This keeps one request per node at a time.
            if (_site == null || _site.IsDisposed || node.ChildrenPopulated || node.ChildrenPopulating)
            {
                return;
            }
            node.ChildrenPopulating = true;
            node.ShowLoadingBar = true;
            _site.GetDataAsyncForPath(node.FullPath, false, (path, args) =>
            {
                // When no data comes back, ChildrenPopulated stays false, so a later expand or
                // select asks again.
                if (args.SiteData != null)
                {
                    foreach (RepositoryFolder folder in args.SiteData.Folders)
                    {
                        // A name already among the children is not added twice.
                        if (!node.ContainsChild(folder.Name))
                        {
                            node.Children.Add(new FolderNode(folder.Name, folder.FullName, folder, node));
                        }
                    }
                    node.ChildrenPopulated = true;
                }
                node.ChildrenPopulating = false;
                node.ShowLoadingBar = false;
            });
        }

        /// <summary>
        /// Reads the sub-folders of the expanded node's children, one level below what is now
        /// visible. The node's own children come from an earlier Populate.
        /// </summary>
        private void Tree_Expanded(object sender, RoutedEventArgs e)
        {
            FolderNode node = ((FrameworkElement)e.OriginalSource).DataContext as FolderNode;
            if (node != null)
            {
                foreach (FolderNode child in node.Children)
                {
                    Populate(child);
                }
            }
        }

        private void Tree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            FolderNode node = e.NewValue as FolderNode;
            if (node == null)
            {
                return;
            }
            // The node's folders are read even when the selection comes from SelectPath.
            Populate(node);
            FolderSelectedEventHandler handler = FolderSelected;
            // FolderSelected is raised only for selections made while _selecting is false, that
            // is, not from SelectPath.
            if (!_selecting && handler != null)
            {
                handler(this, node.FullPath);
            }
        }
    }
}
