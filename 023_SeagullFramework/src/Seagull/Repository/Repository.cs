using System;
using System.Collections.Generic;
using System.IO;

namespace Seagull.Repository
{
    /// <summary>
    /// A repository of label documents over the file system. A "lib://" location belongs to a
    /// document library server, which does not exist here: such a location never exists and no
    /// repository or watcher is made for it.
    /// </summary>
    public class Repository
    {
        internal const string LibraryScheme = "lib://";

        private readonly string _root;

        internal Repository(string root)
        {
            _root = root;
        }

        public string Root
        {
            get { return _root; }
        }

        /// <summary>Whether a file or a folder stands at the path.</summary>
        public static bool Exists(string path)
        {
            if (String.IsNullOrEmpty(path) || IsLibraryPath(path))
            {
                return false;
            }

            return File.Exists(path) || Directory.Exists(path);
        }

        internal static bool IsLibraryPath(string path)
        {
            return path.StartsWith(LibraryScheme, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The sub-folders of a folder that the filter accepts (all of them without one).</summary>
        public List<RepositoryFolder> GetFolders(string folder, IRepositoryFilter filter)
        {
            List<RepositoryFolder> folders = new List<RepositoryFolder>();
            foreach (string path in Directory.GetDirectories(folder))
            {
                RepositoryFolder item = new RepositoryFolder(path);
                if (filter == null || filter.IsMatch(item))
                {
                    folders.Add(item);
                }
            }
            return folders;
        }

        /// <summary>The files of a folder that the filter accepts (all of them without one).</summary>
        public List<RepositoryFile> GetFiles(string folder, IRepositoryFilter filter)
        {
            List<RepositoryFile> files = new List<RepositoryFile>();
            foreach (string path in Directory.GetFiles(folder))
            {
                RepositoryFile item = new RepositoryFile(path);
                if (filter == null || filter.IsMatch(item))
                {
                    files.Add(item);
                }
            }
            return files;
        }
    }

    public static class RepositoryFactory
    {
        /// <summary>The repository rooted at a folder; null when the folder does not exist.</summary>
        public static Repository CreateInstance(string path)
        {
            if (Repository.IsLibraryPath(path))
            {
                throw new NotSupportedException("No document library server is available: " + path);
            }

            return Directory.Exists(path) ? new Repository(path) : null;
        }

        /// <summary>A watcher over a folder, raising nothing until EnableRaisingEvents is set.</summary>
        public static RepositoryWatcher CreateWatcherInstance(string path)
        {
            if (Repository.IsLibraryPath(path))
            {
                throw new NotSupportedException("No document library server is available: " + path);
            }

            return new RepositoryWatcher(path);
        }
    }

    /// <summary>A location in a repository: a file-system path, or a "lib://server/folder/name" one.</summary>
    public class Path
    {
        private readonly string _fullName;

        public Path(string fullName)
        {
            _fullName = fullName;
        }

        public string FullName
        {
            get { return _fullName; }
        }

        public override string ToString()
        {
            return _fullName;
        }

        /// <summary>The folder that holds the item; null for a root.</summary>
        public static string GetDirectory(string path)
        {
            if (String.IsNullOrEmpty(path))
            {
                return path;
            }

            if (Repository.IsLibraryPath(path))
            {
                int slash = path.TrimEnd('/').LastIndexOf('/');
                return slash < Repository.LibraryScheme.Length ? null : path.Substring(0, slash);
            }

            return System.IO.Path.GetDirectoryName(path.TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar));
        }

        public static string GetFileName(string path)
        {
            if (String.IsNullOrEmpty(path))
            {
                return path;
            }

            if (Repository.IsLibraryPath(path))
            {
                string trimmed = path.TrimEnd('/');
                return trimmed.Substring(trimmed.LastIndexOf('/') + 1);
            }

            return System.IO.Path.GetFileName(path.TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar));
        }

        /// <summary>The root of the path: "/" or "C:\" on disk, "lib://server" for a library.</summary>
        public static string GetPathRoot(string path)
        {
            if (String.IsNullOrEmpty(path))
            {
                return path;
            }

            if (Repository.IsLibraryPath(path))
            {
                int slash = path.IndexOf('/', Repository.LibraryScheme.Length);
                return slash < 0 ? path : path.Substring(0, slash);
            }

            return System.IO.Path.GetPathRoot(path);
        }
    }
}
