using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Seagull.BarTender.PrintServer;
using Seagull.Framework.About;
using Seagull.Repository;
using PrintStation.Commands;
using PrintStation.Controls.LabelBrowser.Core;
using PrintStation.DocumentLibrary;
using PrintStation.DocumentLibrary.Events;
using PrintStation.DocumentLibrary.FileTypes;
using PrintStation.Support;
using PrintStation.Tasks;
using PrintStation.UI.Controls;
using PrintStation.UI.Windows;

namespace PrintStation
{
    /// <summary>
    /// The print station's window: the libraries (home), a library's folders (navigation tree and
    /// bread crumbs) and their label documents, searched, viewed as thumbnails or tiles at the
    /// zoom's size; choosing a document prints it. Full screen makes it a kiosk that only an
    /// allowed user (with the administrator password, when set so) can leave.
    /// </summary>
    public partial class Main : Window
    {
        private readonly AppData _appData;
        private readonly FileTypeFilterer _filterer = new FileTypeFilterer();
        private readonly CommandRunCommandFile _runCommand;
        private readonly IDocumentInformationFormatter _formatter = new DocumentInfomationFormatter();
        /// <summary>
        /// Range of the item size the slider sets; its ticks mark the four preset sizes.
        /// </summary>
        private readonly ZoomSliderData _zoom = new ZoomSliderData { Minimum = 48, Maximum = 400, SmallMultiplier = 1.5, MediumMultiplier = 2, LargeMultiplier = 3, ExtraLargeMultiplier = 4 };
        private readonly List<Site> _sites = new List<Site>();
        private readonly Stack<string> _history = new Stack<string>();
        private Site _site;
        private string _path;
        private SiteData _data;
        /// <summary>
        /// Keys ignore case, so one document reached with differently cased paths counts once.
        /// </summary>
        private readonly Dictionary<string, DateTime> _documentsUsed = new Dictionary<string, DateTime>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Checks once a minute; it runs only when a limit or idle closing is set.
        /// </summary>
        private readonly DispatcherTimer _documentCacheTimer = new DispatcherTimer { Interval = TimeSpan.FromMinutes(1) };
        private bool _fullScreen;
        private WindowState _stateBeforeFullScreen;

        public Main(AppData appData)
        {
            InitializeComponent();
            _appData = appData;
            _runCommand = new CommandRunCommandFile(appData, this, _labelBrowser, _folderNavigator, _breadCrumb);

            _filterer.AddFileType(new FileTypeBtw { ExecuteCommand = _runCommand, StringDescription = Properties.Resources.Control_BarTenderLabelFormatDescription, StringDateModified = Properties.Resources.Control_DateModified, StringFileSize = Properties.Resources.Control_FileSize });
            _filterer.AddFileType(new FileTypeBtBatch { ExecuteCommand = _runCommand, StringDescription = Properties.Resources.Control_BarTenderBatchDescription, StringDateModified = Properties.Resources.Control_DateModified, StringFileSize = Properties.Resources.Control_FileSize });
            _filterer.AddFileType(new FileTypeBtXml { StringDescription = Properties.Resources.Control_BarTenderXMLScriptDescription, StringDateModified = Properties.Resources.Control_DateModified, StringFileSize = Properties.Resources.Control_FileSize });
            _filterer.AddFileType(new FileTypeFolder());

            _labelBrowser.ItemExecuted += LabelBrowser_ItemExecuted;
            _folderNavigator.FolderSelected += (s, path) => ShowFolder(path, true);
            _breadCrumb.PathSelected += (s, path) => ShowFolder(path, true);
            _viewCombo.ItemsSource = Enum.GetValues(typeof(AppData.SiteView));
            _zoomSlider.Minimum = _zoom.Minimum;
            _zoomSlider.Maximum = _zoom.Maximum;
            _zoomSlider.Ticks = new DoubleCollection { _zoom.Small, _zoom.Medium, _zoom.Large, _zoom.ExtraLarge };
            _zoomSlider.TickPlacement = System.Windows.Controls.Primitives.TickPlacement.BottomRight;
            // The startup window raises routed events that reach the root grid. These handlers are
            // added before it can be shown.
            _rootGrid.AddHandler(StartupWindow.OKButtonClickEvent, new RoutedEventHandler(Startup_OK));
            _rootGrid.AddHandler(StartupWindow.ExitButtonClickEvent, new RoutedEventHandler((s, e) => Close()));

            // A width of 0 means no bounds were saved, and the window keeps its default size.
            if (appData.LastMainWindowPositionAndSize.Width > 0)
            {
                Rect bounds = appData.LastMainWindowPositionAndSize;
                Left = bounds.Left;
                Top = bounds.Top;
                Width = bounds.Width;
                Height = bounds.Height;
                // A window saved minimized reopens as normal, so it does not start hidden.
                WindowState = appData.LastMainWindowState == WindowState.Minimized ? WindowState.Normal : appData.LastMainWindowState;
            }

            // The saved zoom is set on the slider before its ValueChanged handler is attached, so
            // loading the level does not run the handler.
            ApplySettings();
            _zoomSlider.ValueChanged += ZoomSlider_ValueChanged;
            // With no library to show, the startup window asks for the first one.
            if (appData.FirstRun || appData.PublicLibraries.Count == 0)
            {
                StartupWindow startup = new StartupWindow(_rootGrid);
                startup.Background = SystemColors.WindowBrush;
                startup.Show();
            }
            if (appData.ShowFullScreenAtStartup)
            {
                // Waits for Loaded, so the state stored on entering full screen is the window's
                // real one.
                Loaded += (s, e) => SetFullScreen(true);
            }
            // Every label document in each library's top folder is opened in the engine and marked
            // as used now. The cache timer then counts its idle time from startup.
            if (appData.OpenDocumentsOnStartup)
            {
                foreach (Site site in _sites)
                {
                    SiteData data = site.GetDataForPath(site.RootFolder, true);
                    if (data != null)
                    {
                        foreach (RepositoryFile file in data.Files)
                        {
                            if (file.FileInfo.GetPropertyValue<FileTypeBase>("FileType") is FileTypeBtw)
                            {
                                _documentsUsed[file.FullName] = DateTime.Now;
                                BarTenderTaskHelper.LoadBarTenderDocument(file.FullName, null);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>Reads the settings into the window and shows the libraries anew.</summary>
        private void ApplySettings()
        {
            _titleText.Text = _appData.SiteTitle;
            _labelBrowser.Sorter = _appData.LastArrangeItems == AppData.ArrangeItems.ByType
                ? (IComparer<IBrowserItem>)new DocumentBrowserSorter.CompareByType() : new DocumentBrowserSorter.CompareByName();
            _labelBrowser.ClickMethod = _appData.ClickPrintMethod;
            _labelBrowser.ClickWaitMilliseconds = _appData.ClickWaitMilliseconds;
            _labelBrowser.TileColumns = _appData.TileViewColumns;
            _viewCombo.SelectedItem = _appData.CurrentSiteView;
            _viewCombo.IsEnabled = _zoomSlider.IsEnabled = _showExtension.IsEnabled = _appData.AllowChangingViewOptions;
            _zoomSlider.Value = _appData.ZoomLevel;
            _labelBrowser.ItemSize = _appData.ZoomLevel;
            _showExtension.IsChecked = _appData.ShowFileExtension;
            _searchText.Visibility = _appData.EnableDocumentSearch ? Visibility.Visible : Visibility.Collapsed;
            _searchText.Text = _appData.EnableDocumentSearch ? _appData.LastSearchTerm : string.Empty;
            _filterer.FirstPassFilterString = _searchText.Text;
            // Removed before being added, so repeated ApplySettings leaves one handler attached.
            _documentCacheTimer.Tick -= DocumentCacheTimer_Tick;
            _documentCacheTimer.Tick += DocumentCacheTimer_Tick;
            _documentCacheTimer.IsEnabled = _appData.LimitOpenDocuments || _appData.CloseUnusedDocuments;
            LoadSites();
            GoHome();
        }

        /// <summary>The libraries this user may see, each watched for changes; one that cannot be opened is left out.</summary>
        private void LoadSites()
        {
            // The old sites are disposed before new ones are made for the same libraries.
            foreach (Site site in _sites)
            {
                site.Dispose();
            }
            _sites.Clear();
            // Which libraries are shown depends on the current Windows user.
            WindowsIdentity user = WindowsIdentity.GetCurrent();
            foreach (PrintSiteData data in _appData.PublicLibraries)
            {
                if (!data.IsVisibleTo(user))
                {
                    continue;
                }
                try
                {
                    Site site = new Site(data.NameToDisplay, data.Location);
                    site.SiteId = data.SiteId;
                    site.ShowNavigationTree = data.ShowNavigationTree;
                    site.IsPublicRootFolder = data.IsPublicRootFolder;
                    site.Filterer = _filterer;
                    site.FolderChanged += Site_FolderChanged;
                    // A deleted library is dropped, and home is shown again.
                    site.SiteDeleted += (s, e) => { _sites.Remove((Site)s); GoHome(); };
                    site.InitalizeRootPath();
                    _sites.Add(site);
                    // The top folder's file changes are watched only when documents were opened at
                    // startup.
                    SiteData root = _appData.OpenDocumentsOnStartup ? site.GetDataForPath(site.RootFolder, false) : null;
                    if (root != null)
                    {
                        root.FilesChanged += Document_FilesChanged;
                    }
                }
                catch (ArgumentException)
                {
                    _statusText.Text = string.Format(Properties.Resources.Message_InvalidFolder, data.Location);
                }
            }
        }

        private void GoHome()
        {
            _site = null;
            _path = null;
            // Unhooks the shown folder, so its file changes no longer redraw the list at home.
            SetData(null);
            _history.Clear();
            _breadCrumb.SetPath(null, null, null);
            _folderNavigator.Visibility = Visibility.Collapsed;
            List<IBrowserItem> items = new List<IBrowserItem>();
            foreach (Site site in _sites)
            {
                items.Add(new HomeItem { Name = site.Name, Data = site, Comment = site.RootFolder });
            }
            _labelBrowser.EmptyMessage = Properties.Resources.Message_NoBrowserItemsFound;
            _labelBrowser.SetItems(items);
        }

        /// <summary>Shows a folder of one of the libraries; it loads in the background.</summary>
        private void ShowFolder(string path, bool remember)
        {
            // The first library whose root begins the path, ignoring case. When roots are nested,
            // list order decides.
            Site site = _sites.Find(s => path.StartsWith(s.RootFolder, StringComparison.CurrentCultureIgnoreCase));
            if (site == null)
            {
                return;
            }
            // History gets the previous folder only when asked and only when it differs. Back and
            // refreshes pass false.
            if (remember && _path != null && _path != path)
            {
                _history.Push(_path);
            }
            // The tree is rebuilt only when the library changes.
            if (site != _site)
            {
                _site = site;
                _folderNavigator.SetSite(site);
            }
            _path = path;
            _breadCrumb.SetPath(site.Name, site.RootFolder, path);
            _folderNavigator.Visibility = (site.ShowNavigationTree || _appData.ShowNavigationTree) ? Visibility.Visible : Visibility.Collapsed;
            _folderNavigator.SelectPath(path);
            _appData.LastSitePathShown = path;
            _appData.LastDocumentLibraryDisplayedId = site.SiteId;
            _statusText.Text = string.Empty;
            site.GetDataAsyncForPath(path, true, (loaded, args) =>
            {
                // A read that finishes after the user moved on is dropped; only the folder now
                // shown is drawn.
                if (loaded != _path)
                {
                    return;
                }
                // A failed read shows a message, and SetData(null) empties the list.
                if (args.SiteData == null)
                {
                    _statusText.Text = string.Format(Properties.Resources.Message_NavigationToFolderFailed, loaded);
                }
                SetData(args.SiteData);
                ShowData();
            });
        }

        private void SetData(SiteData data)
        {
            // Only the folder shown stays subscribed, so other folders' changes never redraw the
            // list.
            if (_data != null)
            {
                _data.FilesChanged -= Data_FilesChanged;
            }
            _data = data;
            if (_data != null)
            {
                _data.FilesChanged += Data_FilesChanged;
            }
        }

        /// <summary>The entries of the folder shown: its folders (when shown) and its documents.</summary>
        private void ShowData()
        {
            List<IBrowserItem> items = new List<IBrowserItem>();
            if (_data != null)
            {
                if (_appData.ShowFolders)
                {
                    foreach (RepositoryFolder folder in _data.Folders)
                    {
                        DocumentBrowserItem item = NewItem(folder.Name, folder);
                        item.IsFolder = true;
                        item.Image = DefaultImage.GetInstance("PrintStation.Controls.LabelBrowser.Icons.Folder.png");
                        item.ImageStretch = Stretch.Uniform;
                        items.Add(item);
                    }
                }
                foreach (RepositoryFile file in _data.Files)
                {
                    PrintStationCommandItem command = new PrintStationCommandItem(file);
                    // SetItems reuses unchanged entries by this name, so toggling the extension
                    // builds new entries.
                    DocumentBrowserItem item = NewItem(_appData.ShowFileExtension ? file.Name : System.IO.Path.GetFileNameWithoutExtension(file.Name), file);
                    item.Image = command.Image;
                    item.ImageStretch = command.ImageStretch;
                    FileTypeBase fileType = file.FileInfo.GetPropertyValue<FileTypeBase>("FileType");
                    Exception error;
                    // Comments are read only when they are shown.
                    if (_appData.ShowFileComments && fileType != null)
                    {
                        item.Comment = fileType.CreateComment(file.FullName, out error);
                    }
                    items.Add(item);
                }
            }
            _labelBrowser.EmptyMessage = string.IsNullOrEmpty(_filterer.FirstPassFilterString) ? Properties.Resources.Message_NoBrowserItemsFound : Properties.Resources.Message_NoSearchItemsFound;
            _labelBrowser.SetItems(items);
        }

        private DocumentBrowserItem NewItem(string name, RepositoryItem data)
        {
            DocumentBrowserItem item = new DocumentBrowserItem(name);
            item.Data = data;
            item.SiteData = _data;
            item.DocumentInformation = _formatter.GenerateDocumentInformation(data);
            item.ShowToolTip = _appData.ShowInformationOnHover;
            item.ShowInfoInToolTip = _appData.ShowFileInformation;
            item.ShowCommentInToolTip = _appData.ShowFileComments;
            return item;
        }

        private void Data_FilesChanged(object sender, FilesChangedEventArgs e)
        {
            // Queued on the window's dispatcher, since ShowData changes the list.
            Dispatcher.BeginInvoke(new Action(ShowData));
        }

        /// <summary>Documents opened at startup (a library's top folder) are read again by the engine when their file changes, whichever folder is shown.</summary>
        private void Document_FilesChanged(object sender, FilesChangedEventArgs e)
        {
            // Only label documents are read again; the ending is checked on TargetName, the
            // refresh uses FullName.
            if (e.File != null && e.File.TargetName.EndsWith(".btw", StringComparison.OrdinalIgnoreCase))
            {
                BarTenderTaskHelper.RefreshBarTenderDocument(e.File.FullName, null);
            }
        }

        private void Site_FolderChanged(object sender, FoldersChangedEventArgs e)
        {
            // Folder changes in a library not shown are ignored.
            if (sender != _site)
            {
                return;
            }
            _folderNavigator.Refresh();
            // When a removed or renamed folder contains the one shown (its old path on rename),
            // the view goes to the library root. Otherwise the shown folder is reloaded.
            if (e.ActionType != LibraryChangeAction.Add && _path != null && _path.StartsWith(e.OldPath ?? e.Path, StringComparison.CurrentCultureIgnoreCase))
            {
                ShowFolder(_site.RootFolder, false);
            }
            else if (_path != null)
            {
                ShowFolder(_path, false);
            }
        }

        private void LabelBrowser_ItemExecuted(object sender, IBrowserItem item)
        {
            if (item.Data is Site)
            {
                ShowFolder(((Site)item.Data).RootFolder, true);
            }
            else if (item.Data is RepositoryFolder)
            {
                ShowFolder(((RepositoryFolder)item.Data).FullName, true);
            }
            else if (item.Data is RepositoryFile)
            {
                // Marked as used before printing, so the cache timer keeps the document open.
                _documentsUsed[((RepositoryFile)item.Data).FullName] = DateTime.Now;
                _runCommand.Execute(new PrintStationCommandItem((RepositoryFile)item.Data) { BrowserItem = item as DocumentBrowserItem });
            }
        }

        /// <summary>
        /// Keeps the engine's open documents within the settings: those unused for the idle time
        /// are closed, and beyond the limit the least recently used ones.
        /// </summary>
        private void DocumentCacheTimer_Tick(object sender, EventArgs e)
        {
            TaskManager taskManager = TaskManagerSingleton.GetInstance();
            if (taskManager == null)
            {
                return;
            }
            BtTask_GetOpenDocument task = new BtTask_GetOpenDocument();
            // Handled on the window's dispatcher, since it reads _documentsUsed and the settings.
            task.Completed += (s, args) => Dispatcher.BeginInvoke(new Action(() =>
            {
                List<string> open = task.OpenDocumentPathsCollection;
                // Most recently used first; documents never used (MinValue) last. With a limit of
                // 3 and five open, indexes 3 and 4 close.
                open.Sort((a, b) => LastUsed(b).CompareTo(LastUsed(a)));
                for (int i = 0; i < open.Count; i++)
                {
                    // A document never used here counts as idle, since its time is MinValue.
                    bool idle = _appData.CloseUnusedDocuments && DateTime.Now - LastUsed(open[i]) > TimeSpan.FromMinutes(_appData.OpenDocumentIdleTime);
                    if (idle || (_appData.LimitOpenDocuments && i >= _appData.OpenDocumentLimit))
                    {
                        taskManager.TaskQueue.QueueTask(new BtTask_CloseDocument(open[i]));
                    }
                }
            }));
            // The handler is attached before the task is queued, so completion is never missed.
            taskManager.TaskQueue.QueueTask(task);
        }

        private DateTime LastUsed(string fileName)
        {
            DateTime used;
            return _documentsUsed.TryGetValue(fileName, out used) ? used : DateTime.MinValue;
        }

        private void Startup_OK(object sender, RoutedEventArgs e)
        {
            StartupWindow startup = (StartupWindow)e.OriginalSource;
            // Trailing separators are trimmed so a folder path ending in a separator still gives
            // its last name. A location with no name part is shown as the location itself.
            string name = System.IO.Path.GetFileName(startup.SiteLocation.TrimEnd('\\', '/'));
            _appData.PublicLibraries.Add(new PrintSiteData { NameToDisplay = string.IsNullOrEmpty(name) ? startup.SiteLocation : name, Location = startup.SiteLocation });
            _appData.FirstRun = false;
            _appData.Save();
            LoadSites();
            GoHome();
        }

        private void Home_Click(object sender, RoutedEventArgs e)
        {
            GoHome();
        }

        private void Back_Click(object sender, RoutedEventArgs e)
        {
            // With no history, Back goes home.
            if (_history.Count > 0)
            {
                ShowFolder(_history.Pop(), false);
            }
            else
            {
                GoHome();
            }
        }

        private void SearchText_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // The search applies on Enter only and reloads the folder shown. At home it is
                // stored and used on the next folder.
                _filterer.FirstPassFilterString = _searchText.Text;
                _appData.LastSearchTerm = _searchText.Text;
                if (_path != null)
                {
                    ShowFolder(_path, false);
                }
            }
        }

        private void ViewCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewCombo.SelectedItem != null)
            {
                _appData.CurrentSiteView = (AppData.SiteView)_viewCombo.SelectedItem;
                _labelBrowser.View = _appData.CurrentSiteView;
            }
        }

        private void ZoomSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            _appData.ZoomLevel = e.NewValue;
            _labelBrowser.ItemSize = e.NewValue;
        }

        private void ShowExtension_Click(object sender, RoutedEventArgs e)
        {
            _appData.ShowFileExtension = _showExtension.IsChecked;
            ShowData();
        }

        private void Setup_Click(object sender, RoutedEventArgs e)
        {
            // Only a user with permission opens setup; settings are applied only when it closes
            // with OK.
            if (SecuritySupport.HasAdministerPermission() && new PrintStationSetupWindow(_appData) { Owner = this }.ShowDialog() == true)
            {
                ApplySettings();
            }
        }

        private void PasswordSetup_Click(object sender, RoutedEventArgs e)
        {
            if (SecuritySupport.HasAdministerPermission())
            {
                new AdminPasswordSetupWindow(_appData) { Owner = this }.ShowDialog();
            }
        }

        private void FullScreen_Click(object sender, RoutedEventArgs e)
        {
            SetFullScreen(!_fullScreen);
        }

        private void Help_Click(object sender, RoutedEventArgs e)
        {
            HelpUtility.ShowHelp("PrintStation");
        }

        private void About_Click(object sender, RoutedEventArgs e)
        {
            Splash.Instance.Title = Properties.Resources.Control_MainWindowTitle;
            Splash.Instance.SubTitle = Properties.Resources.Control_AboutSubTitle;
            Splash.Instance.CollectData();
            Splash.Instance.Show();
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // F11 toggles; Escape only leaves full screen.
            if (e.Key == Key.F11 || (e.Key == Key.Escape && _fullScreen))
            {
                SetFullScreen(!_fullScreen);
                e.Handled = true;
            }
        }

        private void Window_SourceInitialized(object sender, EventArgs e)
        {
            // Set once the window has a handle, for SecuritySupport's prompts.
            SecuritySupport.ParentWindow = this;
        }

        /// <summary>Full screen, or back: leaving it needs the permission and, when set so, the administrator password.</summary>
        private void SetFullScreen(bool fullScreen)
        {
            // Nothing changes when already in that mode or when leaving is refused.
            if (fullScreen == _fullScreen || (!fullScreen && !MayLeaveFullScreen()))
            {
                return;
            }
            _fullScreen = fullScreen;
            if (fullScreen)
            {
                // Set to Normal before removing the border, then Maximized, so a window already
                // maximized is maximized again without its border and covers the whole screen.
                _stateBeforeFullScreen = WindowState;
                WindowState = WindowState.Normal;
                WindowStyle = WindowStyle.None;
                WindowState = WindowState.Maximized;
                Topmost = true;
                _toolbar.Visibility = _appData.ShowToolbarInFullScreen ? Visibility.Visible : Visibility.Collapsed;
                _statusText.Text = Properties.Resources.Message_PressESCKey;
            }
            else
            {
                Topmost = false;
                WindowStyle = WindowStyle.SingleBorderWindow;
                // Returns to the state saved on entering.
                WindowState = _stateBeforeFullScreen;
                _toolbar.Visibility = Visibility.Visible;
                _statusText.Text = string.Empty;
            }
            _fullScreenItem.Header = fullScreen ? Properties.Resources.Menu_ExitFullScreen : Properties.Resources.Menu_FullScreen;
        }

        private bool MayLeaveFullScreen()
        {
            if (!SecuritySupport.HasExitFullScreenPermission())
            {
                return false;
            }
            // When no password is stored, none is asked even if one is required.
            if (!_appData.RequireAdminPasswordToExitFullscreen || string.IsNullOrEmpty(_appData.AdminPassword))
            {
                return true;
            }

            PasswordBox password = new PasswordBox { Margin = new Thickness(0, 4, 0, 8) };
            Button ok = new Button { Content = Properties.Resources.Control_OK, IsDefault = true, MinWidth = 75, HorizontalAlignment = HorizontalAlignment.Right };
            StackPanel panel = new StackPanel { Margin = new Thickness(12) };
            panel.Children.Add(new TextBlock { Text = Properties.Resources.Control_EnterAdminPassword });
            panel.Children.Add(password);
            panel.Children.Add(ok);
            // Topmost, because the full-screen window is topmost and would cover the prompt.
            Window prompt = new Window { Title = Properties.Resources.Control_AdminPasswordTitle, Content = panel, Owner = this, Topmost = true, Width = 320, SizeToContent = SizeToContent.Height, WindowStartupLocation = WindowStartupLocation.CenterOwner, ResizeMode = ResizeMode.NoResize };
            ok.Click += (s, e) => prompt.DialogResult = true;
            prompt.Loaded += (s, e) => password.Focus();
            // Closing the prompt without OK refuses leaving.
            if (prompt.ShowDialog() != true)
            {
                return false;
            }
            if (password.Password != _appData.AdminPassword)
            {
                MessageBox.Show(this, Properties.Resources.Message_IncorrectPassword, Properties.Resources.Control_MainWindowTitle);
                return false;
            }
            return true;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (_fullScreen && !MayLeaveFullScreen())
            {
                e.Cancel = true;
                return;
            }
            // RestoreBounds keeps the normal size and place even when the window is maximized.
            _appData.LastMainWindowPositionAndSize = RestoreBounds;
            _appData.LastMainWindowState = WindowState;
            _appData.Save();
            foreach (Site site in _sites)
            {
                site.Dispose();
            }
        }
    }
}
