/*
 * Keeps a per-folder cache of SiteData for one library root and keeps it current through a
 * repository watcher. Callers fetch a folder's data either synchronously or on a background
 * thread. The background result is sent back to the calling thread's dispatcher. InitalizeRootPath
 * must run first, because asynchronous fetches wait for it to finish and it is what turns on the
 * watcher's events. Watcher handlers patch the cached listings in place and raise FolderChanged
 * and SiteDeleted on the application's UI dispatcher. A root that equals its own path root
 * disables caching: every fetch rebuilds its entry, and the watcher reports only directory-name
 * changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Threading;

using Seagull.Framework;
using Seagull.Repository;

using PrintStation.Controls.FolderNavigator;
using PrintStation.DocumentLibrary.Events;
using PrintStation.Support;
using PrintStation.Properties;

namespace PrintStation.DocumentLibrary
{
   public class Site : DocumentLibrary.ISite
   {

      /// <summary>
      /// The watcher is created in the constructor, but it raises no events until
      /// InitDataThreadProc has loaded the root folder successfully.
      /// </summary>
      private RepositoryWatcher watcher;

      private bool _noCache;
      /// <summary>
      /// Maps a folder path to its SiteData, and also serves as the lock for every read and write.
      /// A null value marks an entry that is being built or rebuilt. The field itself becomes null
      /// on dispose, and each watcher handler checks for that before doing any work.
      /// </summary>
      private Dictionary<string, SiteData> _data = new Dictionary<string, SiteData>();
      /// <summary>
      /// Set by InitDataThreadProc once the root load has been attempted, whether or not it
      /// succeeded. GetDataThreadProc polls this flag before it touches the cache.
      /// </summary>
      private bool _isInitialized;
      private bool _isDisposed;

      public event FolderChange FolderChanged;
      public event EventHandler SiteDeleted;

      /// <summary>
      /// Because this is a flags enum, ByName | ByFileType can be combined. The constructor
      /// defaults SortBy to ByFileType alone.
      /// </summary>
      [Flags]
      public enum SortFlags
      {
         ByName = 1,
         ByFileType = 2
      }

      public SortFlags SortBy
      {
         get;
         set;
      }

      public string Name
      {
         get;
         private set;
      }

      public string RootFolder
      {
         get;
         private set;
      }

      public IRepositoryFilter Filterer
      {
         get;
         set;
      }

      public string Title
      {
         get;
         set;
      }

      public double Zoom
      {
         get;
         set;
      }

      public Guid SiteId
      {
         get;
         set;
      }

      /// <summary>
      /// Throws once the site is disposed, and returns null for a path the repository does not
      /// report as existing. Otherwise it returns the cached (or freshly built) data, wrapped in
      /// the Filterer when filter is true.
      /// </summary>
      public SiteData GetDataForPath(string path, bool filter)
      {
         if (IsDisposed)
         {
            throw new ObjectDisposedException(RootFolder);
         }

         if (Seagull.Repository.Repository.Exists(path))
         {
            return GetSiteData(path, filter);
         }

         return null;
      }

      public void GetDataAsyncForPath(string path, bool filter, GetDataCallBack callback)
      {
         if (IsDisposed)
         {
            throw new ObjectDisposedException(RootFolder);
         }

         // The dispatcher is taken from the thread that calls this method, so the callback later
         // runs on that thread (normally the UI thread), not on the worker.
         Dispatcher callingDispatcher = Dispatcher.CurrentDispatcher;

         if (callback == null)
         {
            throw new ArgumentNullException("A callback must be specified");
         }

         // Background threads do not keep the process alive, so a fetch that is still waiting ends
         // with the application.
         new Thread(GetDataThreadProc)
         {
            IsBackground = true
         }
         .Start(new DataAsyncArgs(callingDispatcher, path, filter, callback));

      }

      /// <summary>
      /// Runs on the worker thread. It waits in 100 ms steps until the root initialization has
      /// finished, then loads the path. A missing path or any thrown exception is stored in the
      /// callback arguments. The finally block posts the callback either way, so the caller
      /// receives either SiteData or an Exception. An empty path returns before any callback is
      /// posted.
      /// </summary>
      private void GetDataThreadProc(object state)
      {
         if (state != null && state is DataAsyncArgs)
         {
            DataAsyncArgs args = state as DataAsyncArgs;

            if (args != null)
            {
               Dispatcher callingDispatcher = args.CallingDispatcher;
               GetDataCallBack callback = args.Callback;

               if (!String.IsNullOrEmpty(args.Path))
               {
                  GetDataCallbackArgs callbackArgs = new GetDataCallbackArgs();
                  try
                  {
                     while (!_isInitialized)
                     {
                        Thread.Sleep(100);
                     }

                     if (Seagull.Repository.Repository.Exists(args.Path))
                     {
                        callbackArgs.SiteData = GetSiteData(args.Path, args.UseFilter);
                     }
                     else
                     {
                        callbackArgs.Exception = new ArgumentException("Path does not exist");
                     }
                  }
                  catch (Exception ex)
                  {
                     callbackArgs.Exception = ex;
                  }
                  finally
                  {
                     if (callingDispatcher != null && callback != null)
                     {
                        callingDispatcher.BeginInvoke(callback, args.Path, callbackArgs);
                     }
                  }
               }
            }
         }
      }

      /// <summary>
      /// Loads the root folder unfiltered so that it is cached before any other fetch. The watcher
      /// field is copied to a local because Dispose can set it to null on another thread, and
      /// events are enabled only when the root loaded. _isInitialized is set on every exit path so
      /// that waiting fetches are released even if the load failed.
      /// </summary>
      private void InitDataThreadProc(object state)
      {
         if (state != null && state is DataAsyncArgs)
         {
            DataAsyncArgs args = state as DataAsyncArgs;

            if (args != null)
            {
               if (!String.IsNullOrEmpty(args.Path))
               {
                  SiteData data = GetSiteData(args.Path, args.UseFilter);
                  RepositoryWatcher currentWatcher = watcher;
                  if (data != null && currentWatcher != null)
                  {
                     currentWatcher.EnableRaisingEvents = true;
                  }
               }
            }
         }

         _isInitialized = true;
      }

      /// <summary>
      /// In cached mode, the first request for a path inserts a null placeholder, builds the
      /// SiteData and stores it. Later requests return that same instance. For example, two calls
      /// for one folder share a single SiteData, and the second call does not read the disk. If
      /// construction throws, the placeholder is removed and null is returned, so a later call
      /// tries again. The cache always holds unfiltered data; a FilteredSiteData wrapper is created
      /// per call when filtering is requested.
      /// </summary>
      private SiteData GetSiteData(string path, bool filter)
      {
         if (_data == null)
         {
            return null;
         }

         SiteData data;

         lock (_data)
         {
            if (_noCache)
            {
               try
               {
                  data = new SiteData(this, path);
                  if (_data.ContainsKey(path))
                  {
                     _data[path] = data;
                  }
                  else
                  {
                     _data.Add(path, data);
                  }
               }
               catch
               {
                  data = null;
               }
            }
            else
            {
               if (_data.ContainsKey(path))
               {
                  // Waits while the entry is still null, which is the state Watcher_Error leaves
                  // an entry in while rebuilding it.
                  while (_data[path] == null)
                  {
                     Thread.Sleep(100);
                  }

                  data = _data[path];
               }
               else
               {
                  try
                  {
                     _data.Add(path, null);
                     data = new SiteData(this, path);
                     _data[path] = data;
                  }
                  catch
                  {
                     if (_data.ContainsKey(path))
                     {
                        _data.Remove(path);
                     }

                     data = null;
                  }
               }
            }
         }

         if (data != null)
         {
            if (filter == true && Filterer != null)
            {
               return new FilteredSiteData(data, Filterer);
            }
         }

         return data;
      }

      /// <summary>
      /// FolderChanged subscribers always run on the application dispatcher. Invoke is synchronous,
      /// so a watcher thread blocks until the handlers return.
      /// </summary>
      protected virtual void OnFolderChange(FoldersChangedEventArgs e)
      {
         FolderChange handler = FolderChanged;
         if (handler != null)
         {
            // Make sure the event is executed on the UI thread
            if (Application.Current.Dispatcher.CheckAccess())
            {
               handler(this, e);
               return;
            }

            Application.Current.Dispatcher.Invoke(handler, this, e);
         }
      }

      /// <summary>
      /// Shutdown runs before subscribers are notified, so by the time they see SiteDeleted the
      /// cache is gone and the watcher is stopped.
      /// </summary>
      protected virtual void OnSiteDeleted()
      {
         Shutdown();

         EventHandler handler = SiteDeleted;
         if (handler != null)
         {
            // Make sure the event is executed on the UI thread
            if (Application.Current.Dispatcher.CheckAccess())
            {
               handler(this, new EventArgs());
               return;
            }

            Application.Current.Dispatcher.Invoke(handler, this, new EventArgs());
         }
      }

      /// <summary>
      /// A file rename is applied as a removal by its old name from the old directory's listing,
      /// then an addition to the new directory's listing. A folder rename does the same with folder
      /// entries and also raises a Rename FolderChanged carrying the old path. Only directories
      /// already present in the cache are updated.
      /// </summary>
      private void Watcher_Renamed(object sender, RepositoryRenameEventArgs e)
      {
         if (_data == null)
         {
            return;
         }

         if (e != null)
         {
            if (e.RepositoryItem is
               RepositoryFile)
            {
               string fileDir = Seagull.Repository.Path.GetDirectory(e.OldFullPath);

               if (!string.IsNullOrEmpty(fileDir))
               {
                  lock (_data)
                  {
                     if (_data.ContainsKey(fileDir))
                     {
                        _data[fileDir].RemoveFileByName(Seagull.Repository.Path.GetFileName(e.OldFullPath));
                     }
                  }
               }

               RepositoryFile file = e.RepositoryItem as RepositoryFile;

               if (file != null)
               {
                  fileDir = Seagull.Repository.Path.GetDirectory(file.FullName);
                  lock (_data)
                  {
                     if (_data.ContainsKey(fileDir))
                     {
                        _data[fileDir].AddFile(file);
                     }
                  }
               }
            }
            else if (e.RepositoryItem is RepositoryFolder)
            {
               RepositoryFolder rf = e.RepositoryItem as RepositoryFolder;

               if (rf != null)
               {
                  string oldFolderName = Seagull.Repository.Path.GetDirectory(e.OldFullPath);

                  if (!string.IsNullOrEmpty(oldFolderName))
                  {
                     lock (_data)
                     {
                        if (_data.ContainsKey(oldFolderName))
                        {
                           _data[oldFolderName].RemoveFolderByName(Seagull.Repository.Path.GetFileName(e.OldFullPath));
                        }
                     }
                  }

                  string newFolderName = Seagull.Repository.Path.GetDirectory(rf.FullName);
                  lock (_data)
                  {
                     if (_data.ContainsKey(newFolderName))
                     {
                        _data[newFolderName].AddFolder(rf);
                     }
                  }

                  OnFolderChange(new FoldersChangedEventArgs(LibraryChangeAction.Rename, new LocationData(this, rf.FullName, rf), e.OldFullPath));
               }
            }
         }
      }

      /// <summary>
      /// After a watcher error, the cache can no longer be trusted, so every cached entry is
      /// rebuilt from disk on a thread-pool thread. The field is copied to a local because Dispose
      /// can set it to null meanwhile. Entries whose folder can no longer be loaded are dropped. If
      /// none remain, the site is treated as deleted.
      /// </summary>
      private void Watcher_Error(object sender, RepositoryWatcherErrorEventArgs e)
      {
         if (_data == null)
         {
            return;
         }

         ThreadPool.QueueUserWorkItem(
            o =>
            {
               Dictionary<string, SiteData> cache = _data;
               if (cache == null)
               {
                  return;
               }

               lock (cache)
               {
                  // The keys are copied to an array first because entries are replaced or removed
                  // inside the loop, and the dictionary cannot change while it is being
                  // enumerated.
                  string[] keys = new string[cache.Keys.Count];
                  cache.Keys.CopyTo(keys, 0);

                  foreach (string key in keys)
                  {
                     cache[key] = null;

                     try
                     {
                        SiteData siteData = new SiteData(this, key);

                        cache[key] = siteData;
                     }
                     catch
                     {
                        cache.Remove(key);
                     }
                  }

                  if (cache.Count == 0)
                  {
                     OnSiteDeleted();
                  }
               }

            }
         );
      }

      /// <summary>
      /// A deleted item can no longer be inspected, so its name is first tried as a file in the
      /// parent's listing and then as a folder. Only a folder removal raises FolderChanged, and
      /// that happens after the lock is released. Deleting the root folder itself shuts the site
      /// down; the lock is reentrant, so Clear inside Shutdown does not block this thread.
      /// </summary>
      private void Watcher_Deleted(object sender, RepositoryWatcherEventArgs e)
      {
         if (_data == null)
         {
            return;
         }

         if (e != null)
         {
            string fileDir = Seagull.Repository.Path.GetDirectory(e.FullPath);
            bool folderRemoved = false;

            lock (_data)
            {
               if (_data.ContainsKey(fileDir))
               {
                  if (!_data[fileDir].RemoveFileByName(Seagull.Repository.Path.GetFileName(e.FullPath)))
                  {
                     if (_data[fileDir].RemoveFolderByName(Seagull.Repository.Path.GetFileName(e.FullPath)))
                     {
                        folderRemoved = true;
                     }
                  }
               }

               if (e.FullPath == RootFolder)
               {
                  OnSiteDeleted();
               }
            }

            if (folderRemoved)
            {
               OnFolderChange(new FoldersChangedEventArgs(LibraryChangeAction.Delete, e.FullPath));
            }
         }
      }

      /// <summary>
      /// New files and folders are added only to a parent directory that is already cached. A new
      /// folder also raises an Add FolderChanged even when its parent is not cached.
      /// </summary>
      private void Watcher_Created(object sender, RepositoryWatcherEventArgs e)
      {
         if (_data == null)
         {
            return;
         }

         if (e != null)
         {
            if (e.RepositoryItem is
               RepositoryFile)
            {
               RepositoryFile file = e.RepositoryItem as RepositoryFile;

               if (file != null)
               {
                  string fileDir = Seagull.Repository.Path.GetDirectory(file.FullName);
                  lock (_data)
                  {
                     if (_data.ContainsKey(fileDir))
                     {
                        _data[fileDir].AddFile(file);
                     }
                  }
               }
            }
            else if (e.RepositoryItem is RepositoryFolder)
            {
               RepositoryFolder rf = e.RepositoryItem as RepositoryFolder;

               if (rf != null)
               {
                  string folderPath = Seagull.Repository.Path.GetDirectory(rf.FullName);
                  lock (_data)
                  {
                     if (_data.ContainsKey(folderPath))
                     {
                        _data[folderPath].AddFolder(rf);
                     }
                  }

                  OnFolderChange(new FoldersChangedEventArgs(LibraryChangeAction.Add, new LocationData(this, rf.FullName, rf)));
               }
            }
         }
      }

      /// <summary>
      /// A changed item is refreshed by removing it and adding it back, but only if it was already
      /// listed. A change to an item the cache never listed therefore adds nothing.
      /// </summary>
      private void Watcher_Changed(object sender, RepositoryWatcherEventArgs e)
      {
         if (_data == null)
         {
            return;
         }

         if (e != null)
         {
            if (e.RepositoryItem is
               RepositoryFile)
            {
               RepositoryFile file = e.RepositoryItem as RepositoryFile;

               if (file != null)
               {
                  string fileDir = Seagull.Repository.Path.GetDirectory(file.FullName);
                  lock (_data)
                  {
                     if (_data.ContainsKey(fileDir))
                     {
                        if (_data[fileDir].RemoveFile(file))
                        {
                           _data[fileDir].AddFile(file);
                        }
                     }
                  }
               }
            }
            else if (e.RepositoryItem is RepositoryFolder)
            {
               RepositoryFolder rf = e.RepositoryItem as RepositoryFolder;

               if (rf != null)
               {
                  string folderPath = Seagull.Repository.Path.GetDirectory(rf.FullName);
                  lock (_data)
                  {
                     if (_data.ContainsKey(folderPath))
                     {
                        if (_data[folderPath].RemoveFolder(rf))
                        {
                           _data[folderPath].AddFolder(rf);
                        }
                     }
                  }
               }
            }
         }
      }

      public bool ShowNavigationTree
      {
         get;
         set;
      }

      public bool NavigationTreeAllowCustomImages
      {
         get;
         set;
      }

      public Dock? NavigationTreeImageLocation
      {
         get;
         set;
      }

      public bool IsPublicRootFolder
      {
         get;
         set;
      }

      public Site(string name, string siteRoot)
      {
         if (
               String.IsNullOrEmpty(siteRoot) ||
               !Seagull.Repository.Repository.Exists(siteRoot)
            )
         {
            throw new ArgumentException("Root path does not exist");
         }

         Name = name;
         RootFolder = siteRoot;
         SortBy = SortFlags.ByFileType;

         if (!siteRoot.StartsWith("lib://"))
         {
            string path = Seagull.Repository.Path.GetPathRoot(RootFolder);
            if (RootFolder.Equals(path, StringComparison.CurrentCultureIgnoreCase))
            {
               _noCache = true;
            }
         }

         watcher = RepositoryFactory.CreateWatcherInstance(siteRoot);
         watcher.IncludeSubdirectories = true;
         if (_noCache)
         {
            watcher.NotifyFilter = NotifyFilters.DirectoryName;
         }
         else
         {
            watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName |
                                   NotifyFilters.Attributes |
                                   NotifyFilters.LastWrite;
         }
         watcher.Changed += new RepositoryWatcherEventHandler(Watcher_Changed);
         watcher.Created += new RepositoryWatcherEventHandler(Watcher_Created);
         watcher.Deleted += new RepositoryWatcherEventHandler(Watcher_Deleted);
         watcher.Error += new RepositoryWatcherErrorEventHandler(Watcher_Error);
         watcher.Renamed += new RepositoryWatcherRenamedEventHandler(Watcher_Renamed);
      }

      /// <summary>
      /// Empties the cache without disposing the site, so the next fetch for any path rebuilds its
      /// entry.
      /// </summary>
      public void Clear()
      {
         lock (_data)
         {
            _data.Clear();
         }
      }

      public void Shutdown()
      {
         Dispose(true);
      }

      /// <summary>
      /// The finalizer passes false, so only the watcher is shut down and the cache dictionary is
      /// left for the garbage collector.
      /// </summary>
      ~Site()
      {
         Dispose(false);
      }

      /// <summary>
      /// Starts a background load of the root folder with no dispatcher and no callback; it only
      /// fills the cache and enables watcher events. Once initialization has completed, further
      /// calls do nothing.
      /// </summary>
      public void InitalizeRootPath()
      {
         if (_isDisposed)
         {
            throw new ObjectDisposedException(RootFolder);
         }

         if (!_isInitialized)
         {
            new Thread(InitDataThreadProc)
            {
               IsBackground = true
            }
            .Start(new DataAsyncArgs(null, RootFolder, false, null));
         }
      }

      #region ISite Members

      /// <summary>
      /// Two sites count as equal when both are undisposed and their name, root folder and title
      /// match ignoring case, and their SiteId, ShowNavigationTree and IsPublicRootFolder are
      /// equal. Filterers are compared only by whether each is set. Sort order, zoom and the
      /// navigation-image settings are not compared.
      /// </summary>
      public bool IsEqual(ISite another)
      {
         Site site = another as Site;
         if (site == null)
         {
            return false;
         }

         if (site.IsDisposed)
         {
            return false;
         }

         if (this.IsDisposed)
         {
            return false;
         }

         if (!string.Equals(this.Name, site.Name, StringComparison.CurrentCultureIgnoreCase))
         {
            return false;
         }

         if (!string.Equals(this.RootFolder, site.RootFolder, StringComparison.CurrentCultureIgnoreCase))
         {
            return false;
         }

         if (this.Filterer == null && site.Filterer != null)
         {
            return false;
         }

         if (this.Filterer != null && site.Filterer == null)
         {
            return false;
         }

         if (!string.Equals(this.Title, site.Title, StringComparison.CurrentCultureIgnoreCase))
         {
            return false;
         }

         if (this.SiteId != site.SiteId)
         {
            return false;
         }

         if (this.ShowNavigationTree != site.ShowNavigationTree)
         {
            return false;
         }

         if (this.IsPublicRootFolder != site.IsPublicRootFolder)
         {
            return false;
         }

         return true;
      }

      public void Dispose()
      {
         Dispose(true);
         GC.SuppressFinalize(this);
      }

      /// <summary>
      /// Runs at most once because _isDisposed is checked first. The cache is released only on an
      /// explicit dispose (disposing true), while the watcher is stopped and disposed on both
      /// paths. Setting _data to null is what makes later watcher callbacks return early.
      /// </summary>
      public void Dispose(bool disposing)
      {
         if (!_isDisposed)
         {
            if (disposing)
            {
               if (_data != null)
               {
                  this.Clear();
                  _data = null;
               }
            }

            if (watcher != null)
            {
               watcher.EnableRaisingEvents = false;
               watcher.Dispose();
               watcher = null;
            }

            _isDisposed = true;
         }
      }

      public bool IsDisposed
      {
         get { return _isDisposed; }
      }

      #endregion
   }
}
