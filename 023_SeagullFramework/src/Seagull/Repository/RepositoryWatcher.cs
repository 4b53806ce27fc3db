/*
 * Turns the file-system watcher's notifications for a folder into events that carry the repository
 * item now at the path, with its disk properties already read. Created and Changed look the path
 * up when they fire and are dropped when nothing is there any more. Deleted always carries a null
 * item, and Renamed carries whatever the lookup finds at the new path, possibly null. Nothing is
 * reported until EnableRaisingEvents is set to true, and Dispose stops the underlying watcher.
 */
using System;
using System.IO;

namespace Seagull.Repository
{
    /// <summary>
    /// Every event of RepositoryWatcher passes the RepositoryWatcher itself as sender, not the
    /// underlying FileSystemWatcher.
    /// </summary>
    public delegate void RepositoryWatcherEventHandler(object sender, RepositoryWatcherEventArgs e);
    public delegate void RepositoryWatcherRenamedEventHandler(object sender, RepositoryRenameEventArgs e);
    public delegate void RepositoryWatcherErrorEventHandler(object sender, RepositoryWatcherErrorEventArgs e);

    public class RepositoryWatcherEventArgs : EventArgs
    {
        public RepositoryWatcherEventArgs(string fullPath, RepositoryItem item)
        {
            FullPath = fullPath;
            RepositoryItem = item;
        }

        public string FullPath { get; private set; }

        /// <summary>The item at FullPath; null when it is gone (deleted).</summary>
        public RepositoryItem RepositoryItem { get; private set; }
    }

    public class RepositoryRenameEventArgs : RepositoryWatcherEventArgs
    {
        public RepositoryRenameEventArgs(string fullPath, string oldFullPath, RepositoryItem item)
            : base(fullPath, item)
        {
            OldFullPath = oldFullPath;
        }

        public string OldFullPath { get; private set; }
    }

    public class RepositoryWatcherErrorEventArgs : EventArgs
    {
        public RepositoryWatcherErrorEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }

    /// <summary>
    /// Reports the files and folders created, changed, renamed and deleted under a folder, with the
    /// repository item now at the path.
    /// </summary>
    public class RepositoryWatcher : IDisposable
    {
        /// <summary>
        /// Owned by this object: it is created in the constructor, its events are routed through
        /// the handlers set there, and Dispose releases it.
        /// </summary>
        private readonly FileSystemWatcher _watcher;

        public event RepositoryWatcherEventHandler Changed;
        public event RepositoryWatcherEventHandler Created;
        public event RepositoryWatcherEventHandler Deleted;
        public event RepositoryWatcherRenamedEventHandler Renamed;
        public event RepositoryWatcherErrorEventHandler Error;

        internal RepositoryWatcher(string path)
        {
            _watcher = new FileSystemWatcher(path);
            _watcher.Changed += (s, e) => Raise(Changed, e.FullPath);
            _watcher.Created += (s, e) => Raise(Created, e.FullPath);
            _watcher.Deleted += (s, e) =>
            {
                // The handler is copied to a local before the null check, so a listener that
                // unsubscribes on another thread between the check and the call cannot leave a
                // null to be called.
                RepositoryWatcherEventHandler handler = Deleted;
                if (handler != null)
                {
                    handler(this, new RepositoryWatcherEventArgs(e.FullPath, null));
                }
            };
            _watcher.Renamed += (s, e) =>
            {
                RepositoryWatcherRenamedEventHandler handler = Renamed;
                if (handler != null)
                {
                    // There is no null filter here: when the renamed entry is already gone,
                    // listeners still get the event with a null RepositoryItem.
                    handler(this, new RepositoryRenameEventArgs(e.FullPath, e.OldFullPath, ItemAt(e.FullPath)));
                }
            };
            _watcher.Error += (s, e) =>
            {
                RepositoryWatcherErrorEventHandler handler = Error;
                if (handler != null)
                {
                    handler(this, new RepositoryWatcherErrorEventArgs(e.GetException()));
                }
            };
        }

        public bool EnableRaisingEvents
        {
            get { return _watcher.EnableRaisingEvents; }
            set { _watcher.EnableRaisingEvents = value; }
        }

        public bool IncludeSubdirectories
        {
            get { return _watcher.IncludeSubdirectories; }
            set { _watcher.IncludeSubdirectories = value; }
        }

        public NotifyFilters NotifyFilter
        {
            get { return _watcher.NotifyFilter; }
            set { _watcher.NotifyFilter = value; }
        }

        /// <summary>
        /// Listeners are checked before ItemAt, so the disk is not queried when nobody listens. For
        /// example, a file created and deleted at once may reach here after it is gone; ItemAt then
        /// returns null and Created is not raised.
        /// </summary>
        private void Raise(RepositoryWatcherEventHandler handler, string fullPath)
        {
            if (handler != null)
            {
                RepositoryItem item = ItemAt(fullPath);
                if (item != null)
                {
                    handler(this, new RepositoryWatcherEventArgs(fullPath, item));
                }
            }
        }

        /// <summary>The folder or file at the path; null when nothing is there any more.</summary>
        private static RepositoryItem ItemAt(string fullPath)
        {
            // A folder is tried first. When the path is neither a folder nor a file, the null
            // return tells Raise to drop the event.
            if (Directory.Exists(fullPath))
            {
                return new RepositoryFolder(fullPath);
            }
            if (File.Exists(fullPath))
            {
                return new RepositoryFile(fullPath);
            }
            return null;
        }

        public void Dispose()
        {
            _watcher.Dispose();
        }
    }
}
