using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Text.RegularExpressions;

using Seagull.Repository;
using PrintStation.DocumentLibrary.FileTypes;

namespace PrintStation.DocumentLibrary
{
    /// <summary>
    /// This class filters items as they are returned from the old document library
    /// code for whether or not an item is printable.
    /// </summary>
    public class FileTypeFilterer : IRepositoryFilter
    {
        List<FileTypeBase> _fileTypes;
        private bool _filteringFolders = false;
        private FileTypeFolder _folderType = null;

        public FileTypeFilterer()
        {
            _fileTypes = new List<FileTypeBase>();
        }

        /// <summary>
        /// Adding a folder type turns on folder matching. If several folder types are added, the
        /// last one is the type tagged onto folders.
        /// </summary>
        public void AddFileType(FileTypeBase fileType)
        {
            if (fileType is FileTypeFolder)
            {
                _filteringFolders = true;
                _folderType = fileType as FileTypeFolder;
            }

            _fileTypes.Add(fileType);
        }

        #region IRepositoryFilter Members

        /// <summary>
        /// The Repository is going to ask for every item it reads off the disk or server whether
        /// to include that item in the returned item set or not. This method solely do's that. If
        /// we don't add items, they just aren't returned and then they don't have to sit there and
        /// take up space.
        /// </summary>
        public bool IsMatch(RepositoryItem item)
        {
            if (item == null)
                return false;

            RepositoryFolder folder;

            // Folders match only after a folder type has been added. Each folder is tagged with
            // that type once, and an existing tag is kept.
            if (item is RepositoryFolder && _filteringFolders)
            {
                folder = item as RepositoryFolder;

                if (!folder.DirectoryInfo.ContainsKey("FileType")) 
                {
                    folder.DirectoryInfo.Add("FileType", _folderType);
                }

                return true;
            }

            RepositoryFile file;

            if (item is RepositoryFile)
            {
                file = item as RepositoryFile;

                if (file == null)
                    return false;

                // Get the filter.
                Regex filterString = null;

                if (!string.IsNullOrEmpty(FirstPassFilterString))
                {
                    // Wildcard pattern: '*' matches any run of characters and '?' matches one
                    // character. Case is ignored and everything else is literal. The pattern is
                    // not anchored, so "ab*" also matches "xabc".
                    filterString = new Regex(Regex.Escape(FirstPassFilterString).Replace(@"\*", ".*").Replace(@"\?", "."), RegexOptions.IgnoreCase);
                }

                foreach (FileTypeBase fi in _fileTypes)
                {
                    if (!(fi is FileTypeFolder))
                    {
                        // Types are tried in the order they were added. The first type whose
                        // extension ends the name decides the result, even when the name filter
                        // then rejects the file.
                        if (file.TargetName.EndsWith(fi.Extension, StringComparison.CurrentCultureIgnoreCase))
                        {

                            bool found = false;

                            if (filterString == null)
                            {
                                found = true;
                            }
                            else
                            {
                                found = filterString.IsMatch(file.TargetName);
                            }

                            // A file is tagged with its type only when it passes. The tag is what
                            // IsPrintable and the preview code read back under "FileType".
                            if ((found) && (!file.FileInfo.ContainsKey("FileType")))
                            {
                                file.FileInfo.Add("FileType", fi);
                            }


                            return found;
                        }
                    }
                }
            }

            return false;
        }

        #endregion

        public string FirstPassFilterString { get; set; }
    }
}
