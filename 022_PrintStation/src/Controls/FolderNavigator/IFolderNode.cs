using System.Collections.ObjectModel;

namespace PrintStation.Controls.FolderNavigator
{
    /// <summary>A node of the folder tree.</summary>
    public interface IFolderNode
    {
        bool IsExpanded { get; set; }
        bool IsSelected { get; set; }
        string DisplayName { get; set; }
        string FullPath { get; set; }
        ObservableCollection<IFolderNode> Children { get; }
        /// <summary>
        /// Null only for a library's root node.
        /// </summary>
        IFolderNode Parent { get; }
    }
}
