/*
 * Orders and describes the entries of a document browser, each wrapping a repository file or
 * folder in its Data property. DocumentBrowserItem is a DependencyObject whose name, image,
 * comment, information text and folder flag are dependency properties for binding. HasChanged
 * compares it with a previous item to tell whether it needs refreshing. CompareByName puts folders
 * before files and orders each group by name with NaturalStringComparer. CompareByType also puts
 * folders first, but groups files by their FileType sort order and uses CompareByName for folders,
 * ties and files without type information.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Imaging;
using Seagull.Repository;
using PrintStation.DocumentLibrary;
using PrintStation.DocumentLibrary.FileTypes;
using PrintStation.DocumentLibrary.Utils;
using PrintStation.Controls.LabelBrowser.Core;
using PrintStation.Controls.CustomToolTip;
namespace PrintStation.UI.Controls
{
    public class DocumentBrowserSorter
    {
        public class CompareByName : IComparer<IBrowserItem>
        {

            #region IComparer<IBrowserItem> Members


            /// <summary>
            /// Any argument that is not a DocumentBrowserItem becomes null here and so sorts after
            /// real items.
            /// </summary>
            public int Compare(IBrowserItem obj1, IBrowserItem obj2)
            {
                return Compare(obj1 as DocumentBrowserItem, obj2 as DocumentBrowserItem);
            }

            /// <summary>
            /// Precedence: null items last, then items whose Data is null, then folders before
            /// files; two folders or two files compare by Name. Example: a folder named Z against a
            /// file named A gives -1, so the folder comes first despite its name.
            /// </summary>
            private int Compare(DocumentBrowserItem obj1, DocumentBrowserItem obj2)
            {
                if (obj1 == null && obj2 == null) return 0; // equal
                if (obj1 == null) return 1; // The left is bigger
                if (obj2 == null) return -1; // The right one is bigger

                NaturalStringComparer comparer = new NaturalStringComparer();
                
                if(obj1.Data != null)
                {
                    if(obj2.Data != null)
                    {
                        if(obj1.Data is RepositoryFolder)
                        {
                            if(obj2.Data is RepositoryFolder)
                            {
                                return comparer.Compare((obj1.Data as RepositoryFolder).Name, (obj2.Data as RepositoryFolder).Name);
                            }
                            else if(obj2.Data is RepositoryFile)
                            {
                                return -1;
                            }
                        }
                        else if(obj1.Data is RepositoryFile)
                        {
                            if(obj2.Data is RepositoryFile)
                            {
                                return comparer.Compare((obj1.Data as RepositoryFile).Name, (obj2.Data as RepositoryFile).Name);
                            }
                            else if(obj2.Data is RepositoryFolder)
                            {
                                return 1;
                            }
                        }
                    }
                    else
                    {
                        return -1;
                    }
                }
                else
                {
                    if(obj2.Data != null)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
                // Reached when either Data is neither a RepositoryFolder nor a RepositoryFile;
                // such a pair counts as equal.
                return 0;
            }
            #endregion
        }

        /// <summary>
        /// Folders come first and sort by name; files sort by ascending FileType.SortOrder, falling
        /// back to name. Unlike CompareByName, a folder precedes any non-folder Data, not only
        /// files.
        /// </summary>
        public class CompareByType : IComparer<IBrowserItem>
        {

            #region IComparer<IBrowserItem> Members

            public int Compare(IBrowserItem obj1, IBrowserItem obj2)
            {
                if (obj1 == null && obj2 == null) return 0; // equal
                if (obj1 == null) return 1; // The left is bigger
                if (obj2 == null) return -1; // The right one is bigger

                // Arguments that are not DocumentBrowserItem become null and sort last in the
                // overload below.
                return Compare(obj1 as DocumentBrowserItem, obj2 as DocumentBrowserItem);
            }

            private int Compare(DocumentBrowserItem obj1, DocumentBrowserItem obj2)
            {
                if (obj1 == null && obj2 == null) return 0; // equal
                if (obj1 == null) return 1; // The left is bigger
                if (obj2 == null) return -1; // The right one is bigger

                // An item without Data sorts after one with Data, and two such items are equal.
                if (obj1.Data == null && obj2.Data == null) return 0;
                if(obj1.Data == null) return 1;
                if(obj2.Data == null) return -1;

                CompareByName comparer = new CompareByName();
                

                if(obj1.Data is RepositoryFolder)
                {
                    if(obj2.Data is RepositoryFolder)
                    {
                        // The original items are handed on, so CompareByName repeats the null
                        // checks before comparing folder names.
                        return comparer.Compare(obj1, obj2);
                    }
                    else
                    {
                        return -1;
                    }
                }
                else if(obj1.Data is RepositoryFile)
                {
                    if(obj2.Data is RepositoryFile)
                    {
                        RepositoryFile file1 = (RepositoryFile)obj1.Data;
                        RepositoryFile file2 = (RepositoryFile)obj2.Data;

                        // If either file lacks FileInfo or a FileType entry, the type order is
                        // skipped and names decide.
                        if(file1.FileInfo == null || !file1.FileInfo.ContainsKey("FileType") || 
                            file2.FileInfo == null || !file2.FileInfo.ContainsKey("FileType"))
                        {
                            return comparer.Compare(obj1, obj2);
                        }

                        FileTypeBase dataType1 = file1.FileInfo.GetPropertyValue<FileTypeBase>("FileType");
                        FileTypeBase dataType2 = file2.FileInfo.GetPropertyValue<FileTypeBase>("FileType");

                        // Lower SortOrder comes first: 2 against 5 returns -1, 5 against 2 returns
                        // 1, and equal values such as 3 and 3 leave the order to the names.
                        if(dataType1.SortOrder < dataType2.SortOrder)
                        {
                            return -1;
                        }
                        else if(dataType1.SortOrder > dataType2.SortOrder)
                        {
                            return 1;
                        }
                        else
                        {
                            return comparer.Compare(obj1, obj2);
                        }

                    }
                    else if(obj2.Data is RepositoryFolder)
                    {
                        return 1;
                    }
                }

                // Reached for a file against Data of another type, or when the first Data is
                // neither file nor folder; these count as equal.
                return 0;
            }

            #endregion
        }
    }
  

    /// <summary>
    /// Display state lives in dependency properties; Data, SiteData and the tooltip flags are plain
    /// properties that raise no change notification.
    /// </summary>
    public class DocumentBrowserItem : DependencyObject, IBrowserItem, ICustomToolTipData
    {
        #region DependencyProperies
        /// <summary>
        /// Defaults: empty strings for Name, Comment and DocumentInformation, no Image,
        /// Stretch.None, and IsFolder false.
        /// </summary>
        public static readonly DependencyProperty NameProperty = DependencyProperty.Register("Name", typeof(string), typeof(DocumentBrowserItem), new UIPropertyMetadata(""));
        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register("Image", typeof(BitmapSource), typeof(DocumentBrowserItem), new UIPropertyMetadata(null));
        public static readonly DependencyProperty ImageStretchProperty = DependencyProperty.Register("ImageStretch", typeof(System.Windows.Media.Stretch), typeof(DocumentBrowserItem), new UIPropertyMetadata(System.Windows.Media.Stretch.None));
        public static readonly DependencyProperty CommentProperty = DependencyProperty.Register("Comment", typeof(string), typeof(DocumentBrowserItem), new UIPropertyMetadata(""));
        public static readonly DependencyProperty DocumentInformationProperty = DependencyProperty.Register("DocumentInformation", typeof(string), typeof(DocumentBrowserItem), new UIPropertyMetadata(""));

        /// <summary>
        /// IsFolder is set by callers; nothing in this class derives it from the type of Data.
        /// </summary>
        public static readonly DependencyProperty IsFolderProperty = DependencyProperty.Register("IsFolder", typeof(bool), typeof(DocumentBrowserItem), new UIPropertyMetadata(false));
        #endregion

        #region ctor
        /// <summary>
        /// Only Name is set; Data, SiteData, the tooltip flags and the resource dictionary stay
        /// null or false until assigned.
        /// </summary>
        public DocumentBrowserItem(string name)
        {
            this.Name = name;  
        }
        #endregion

        #region Properties

        public string Name
        {
            get
            {
                return (string)GetValue(NameProperty);
            }
            set
            {
                SetValue(NameProperty, value);
            }
        }
        #endregion

        #region Properties
        public string Comment
        {
            get
            {
                return (string)GetValue(CommentProperty);
            }
            set
            {
                SetValue(CommentProperty, value);
            }
        }

        public string DocumentInformation
        {
            get
            {
                return (string)GetValue(DocumentInformationProperty);
            }
            set
            {
                SetValue(DocumentInformationProperty, value);
            }
        }

        /// <summary>
        /// Computed from Comment on each read; as a plain property it raises no notification when
        /// Comment changes.
        /// </summary>
        public bool HasComment
        {
            get
            {
                return !string.IsNullOrEmpty(Comment);
            }
        }
        #endregion 

        #region Properties
        public BitmapSource Image
        {
            get
            {
                return (BitmapSource)GetValue(ImageProperty);
            }

            set
            {           
                SetValue(ImageProperty, value);
                this.InvalidateProperty(ImageProperty);
            }
        }

        public System.Windows.Media.Stretch ImageStretch
        {
            get
            {
                return (System.Windows.Media.Stretch)GetValue(ImageStretchProperty);
            }
            set
            {
                SetValue(ImageStretchProperty, value);
            }
        }

        #endregion

        #region Properties
        public bool IsFolder
        {
            get
            {
                return (bool)GetValue(IsFolderProperty);
            }
            set
            {
                SetValue(IsFolderProperty, value);
            }
        }
        #endregion

        #region Properties
        public bool ShowToolTip { get; set; }
        public bool ShowCommentInToolTip { get; set; }
        public bool ShowInfoInToolTip { get; set; }

        /// <summary>
        /// Expected to hold a RepositoryFile or RepositoryFolder: the comparers and HasChanged
        /// branch on these two types and treat anything else as unmatched.
        /// </summary>
        public object Data { get; set; }
        public SiteData SiteData { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Returns false only when the old item is a DocumentBrowserItem with the same tooltip
        /// flags and the same file (full name and last-modified time) or the same folder (full
        /// name). Every other case counts as changed, including a thrown exception.
        /// </summary>
        public bool HasChanged(IBrowserItem oldVersion)
        {
            try
            {
                if (oldVersion == null) return true;
                if (oldVersion.Data == null) return true;
                if (this.Data == null) return true;

                // Starts true, so a file paired with a folder, or Data of any other type, stays
                // marked as changed.
                bool hasChanged = true;

                if (oldVersion.Data is RepositoryFile && this.Data is RepositoryFile)
                {
                    RepositoryFile file1 = oldVersion.Data as RepositoryFile;
                    RepositoryFile file2 = this.Data as RepositoryFile; 

                    // Names are compared ignoring case under the current culture, so Labels/A and
                    // labels/a match. A file must also have an equal last-modified time from
                    // RepositoryHelper to count as unchanged.
                    hasChanged = !file1.FullName.Equals(file2.FullName, StringComparison.CurrentCultureIgnoreCase);
                    hasChanged = hasChanged || !RepositoryHelper.GetLastModifiedTime(file1).Equals(RepositoryHelper.GetLastModifiedTime(file2));
                }
                else if (oldVersion.Data is RepositoryFolder && this.Data is RepositoryFolder)
                {
                    RepositoryFolder folder1 = oldVersion.Data as RepositoryFolder;
                    RepositoryFolder folder2 = this.Data as RepositoryFolder;

                    hasChanged = !folder1.FullName.Equals(folder2.FullName, StringComparison.CurrentCultureIgnoreCase);
                }

                DocumentBrowserItem tmpOldVersion = oldVersion as DocumentBrowserItem;
                // An old item of another IBrowserItem type has no tooltip flags to compare, so it
                // counts as changed.
                if(tmpOldVersion == null) return true;

                // A difference in any tooltip flag forces a refresh even when the underlying file
                // or folder is the same.
                if (this.ShowInfoInToolTip != tmpOldVersion.ShowInfoInToolTip) return true;
                if (this.ShowToolTip != tmpOldVersion.ShowToolTip) return true;
                if (this.ShowCommentInToolTip != tmpOldVersion.ShowCommentInToolTip) return true;

                return hasChanged;
            }
            catch
            {
                // Any exception during the comparison, for instance from a null FullName, is
                // reported as a change rather than propagated.
                return true;
            }
        }

        #endregion

        #region ToolTip
        /// <summary>
        /// Resource dictionary for the custom tooltip; a plain property with no default.
        /// </summary>
        public ResourceDictionary CustomToolTipResourceDictionary
        { get; set; }
        #endregion

    }

}
