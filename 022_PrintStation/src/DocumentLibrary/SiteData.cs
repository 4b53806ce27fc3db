using System;
using System.Collections.Generic;
using Seagull.Repository;
using PrintStation.DocumentLibrary.Events;

namespace PrintStation.DocumentLibrary
{
    /// <summary>
    /// The folders and files of one folder of a library, as loaded from the repository and then
    /// kept current by the site's watcher. FilesChanged reports each file added or removed.
    /// </summary>
    public class SiteData
    {
        private readonly List<RepositoryFolder> _folders;
        private readonly List<RepositoryFile> _files;

        public virtual event EventHandler<FilesChangedEventArgs> FilesChanged;

        /// <summary>Reads the folder; throws when it cannot be read.</summary>
        public SiteData(Site site, string path)
        {
            Site = site;
            Path = path;
            Seagull.Repository.Repository repository = RepositoryFactory.CreateInstance(path);
            if (repository == null)
            {
                throw new ArgumentException("Path does not exist", "path");
            }
            _folders = repository.GetFolders(path, null);
            _files = repository.GetFiles(path, null);
        }

        /// <summary>For a view over another instance's items.</summary>
        protected SiteData(SiteData source)
        {
            Site = source.Site;
            Path = source.Path;
            _folders = source._folders;
            _files = source._files;
        }

        public Site Site { get; private set; }

        public string Path { get; private set; }

        /// <summary>A copy of the folders, safe to enumerate while the watcher changes them.</summary>
        public virtual List<RepositoryFolder> Folders
        {
            get { lock (_files) return new List<RepositoryFolder>(_folders); }
        }

        public virtual List<RepositoryFile> Files
        {
            get { lock (_files) return new List<RepositoryFile>(_files); }
        }

        /// <summary>Adds the file, in place of one of the same name.</summary>
        public void AddFile(RepositoryFile file)
        {
            lock (_files)
            {
                _files.RemoveAll(f => SameName(f, file.Name));
                _files.Add(file);
            }
            OnFilesChanged(new FilesChangedEventArgs(LibraryChangeAction.Add, file));
        }

        public void AddFolder(RepositoryFolder folder)
        {
            lock (_files)
            {
                _folders.RemoveAll(f => SameName(f, folder.Name));
                _folders.Add(folder);
            }
        }

        public bool RemoveFile(RepositoryFile file)
        {
            return RemoveFileByName(file.Name);
        }

        public bool RemoveFolder(RepositoryFolder folder)
        {
            return RemoveFolderByName(folder.Name);
        }

        /// <summary>Whether a file of that name was there.</summary>
        public bool RemoveFileByName(string name)
        {
            bool removed;
            lock (_files)
            {
                removed = _files.RemoveAll(f => SameName(f, name)) > 0;
            }
            if (removed)
            {
                OnFilesChanged(new FilesChangedEventArgs(LibraryChangeAction.Delete, name));
            }
            return removed;
        }

        public bool RemoveFolderByName(string name)
        {
            lock (_files)
            {
                return _folders.RemoveAll(f => SameName(f, name)) > 0;
            }
        }

        private static bool SameName(RepositoryItem item, string name)
        {
            return string.Equals(item.Name, name, StringComparison.CurrentCultureIgnoreCase);
        }

        protected virtual void OnFilesChanged(FilesChangedEventArgs e)
        {
            EventHandler<FilesChangedEventArgs> handler = FilesChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }

    /// <summary>The items of a folder's data that a filter takes, read anew on each request.</summary>
    public class FilteredSiteData : SiteData
    {
        private readonly IRepositoryFilter _filter;
        private readonly SiteData _source;

        public FilteredSiteData(SiteData data, IRepositoryFilter filter)
            : base(data)
        {
            _source = data;
            _filter = filter;
        }

        /// <summary>The changes of the folder's own data.</summary>
        public override event EventHandler<FilesChangedEventArgs> FilesChanged
        {
            add { _source.FilesChanged += value; }
            remove { _source.FilesChanged -= value; }
        }

        public override List<RepositoryFolder> Folders
        {
            get { return base.Folders.FindAll(_filter.IsMatch); }
        }

        public override List<RepositoryFile> Files
        {
            get { return base.Files.FindAll(_filter.IsMatch); }
        }
    }
}
