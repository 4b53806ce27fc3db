/*
 * Shows the details of one print job in two tabs: an HTML overview report in a read-only rich edit
 * control (tab 0) and a grid of printer events filtered by the job ID (tab 1). Populate stores the
 * job ID in m_currentPrintJobID, where int.MinValue means no job, and then either refreshes or
 * rebuilds the selected tab. The report is built on a thread-pool thread by serializing the job
 * details to XML and transforming them with an XSL stylesheet, and the HTML is marshalled back to
 * the UI thread. Toolbar state follows the selected tab and whether its content is empty. Database
 * connect and disconnect events, language changes and registry-saved layout also drive the view.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;    
using System.Xml.Xsl;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.Xpo;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraPrinting;      
using DevExpress.XtraRichEdit;
using DevExpress.XtraTab;
using Microsoft.Win32;    
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.DevExpressUtil;
using Seagull.BtSystem.Support;    
using Seagull.BtSystem.UI;
using Seagull.DataViewer.DataAccess;
using Seagull.DataViewer.Properties;
using Seagull.Framework.Utility;    
using Seagull.XpoDataAccess;
using System.Xml.XPath;

namespace Seagull.DataViewer.MaestroJobs
{
    /// <summary>
    /// Created by a plugin and docked to fill its host. Implements ILocalizable so that a language
    /// change re-applies resource strings and regenerates the report.
    /// </summary>
    internal class PrintJobsDetails : XtraUserControl, ILocalizable
    {
        /// <summary>
        /// Sub key under the plugin's key. SaveState and LoadState keep the selected tab index here
        /// and the event grid layout in a further sub key named after the grid's main view.
        /// </summary>
        private static readonly string RegistryPath = MaestroJobsPlugin.RegistryPath + "\\Details";

        private IViewerPlugin m_plugin;
        private ImageComboPreQuery m_comboHelper;
        private LookupDatasourceManager m_lookupDataSourceManager;
        /// <summary>
        /// int.MinValue means no job is shown. Populate compares against it to choose refresh or
        /// rebuild, and ConfigureDetailsReportHtml reads it on a thread-pool thread.
        /// </summary>
        private int m_currentPrintJobID;
        /// <summary>
        /// Last HTML handed to the rich edit control. ConfigureReportControl uses it to skip
        /// reloading identical text.
        /// </summary>
        private string m_htmlString;
        /// <summary>
        /// Document name taken from the last loaded job details and given to the print preview
        /// document. It is reset to empty at the start of each report build.
        /// </summary>
        private string m_reportDocumentName;

        internal PrintJobsDetails(IViewerPlugin plugin)
        {
            // Set before InitializeComponent so that any handler fired during setup sees that no
            // job is selected.
            m_currentPrintJobID = int.MinValue;
            InitializeComponent();
            m_plugin = plugin;

            // setup status icons
            m_messageIcons.AddImage(Seagull.BtSystem.UI.Properties.Resources.error);
            // The severity combo draws from this collection. DetermineSeverityImageIndex returns 0
            // for Error, 1 for Warning and 2 for Information or Verbose, counted from the start of
            // the collection, and that count includes any images the designer already loaded from
            // resources.
            m_messageIcons.AddImage(Seagull.BtSystem.UI.Properties.Resources.Warning);
            m_messageIcons.AddImage(Properties.Resources.Information);

            // DetermineJobStateImageIndex returns 0 to 5 in the order added here (start, pause,
            // cancel, complete, error, unknown), counted from the start of the collection
            // including designer-loaded images.
            m_statusIcons.AddImage(Properties.Resources.PrintStart);
            m_statusIcons.AddImage(Properties.Resources.PrintPause);
            m_statusIcons.AddImage(Properties.Resources.PrintCancel);
            m_statusIcons.AddImage(Properties.Resources.PrintComplete);
            m_statusIcons.AddImage(Properties.Resources.PrintError);
            m_statusIcons.AddImage(Properties.Resources.PrintUnknown);

            // setup toolbar icons
            m_toolbarIcons.AddImage(Properties.Resources.Print);
            // InitializeComponent gives the print button ImageIndex 0, the copy button 1 and the
            // copy-row button 2, so these images are looked up by position.
            m_toolbarIcons.AddImage(Seagull.BtSystem.UI.Properties.Resources.CopyButton);
            m_toolbarIcons.AddImage(Seagull.BtSystem.UI.Properties.Resources.CopyRowButton);

            Support.CustomizeSuperTip(m_copyToolbarButton.SuperTip);
            Support.CustomizeSuperTip(m_printToolbarButton.SuperTip);
            Support.CustomizeSuperTip(barButtonItem1.SuperTip);

            Dock = DockStyle.Fill;

            // allow for changing localization
            GeneralPreferences.LanguageChanging += Localize;

            // update when the connection happens
            XpoDatabaseConnection.Instance.OnBeforeDisconnect += OnBeforeDisconnect;
            // OnBeforeDisconnect empties both tabs before the connection goes away.
            // OnConnectionChanged puts the grid into its retrieving state and reloads lookup and
            // combo data.
            XpoDatabaseConnection.Instance.OnConnectionChanged += OnConnectionChanged;

            // the html that is being displayed
            m_textMemo.Customize();
            // Runs after InitializeComponent so that the saved tab index and grid layout land on
            // controls that already exist.
            LoadState();

            // a little enhancement
            m_printEventGridView.PopupMenuShowing += SGridView.AddCopyToGridViewMenu;

            m_printEventGridView.RegisterDateColumn(m_timeColumn);
            m_printEventGridView.RegisterDateColumn(m_timeUtcColumn);

            // The category column shows localized category names through this manager. It is
            // reloaded on refresh, bound on connect, cleared on disconnect and flushed on language
            // change.
            m_lookupDataSourceManager = new LookupDatasourceManager(this);
            m_lookupDataSourceManager.RegisterLookup(m_categoryLookup,
                                                     typeof (StringResourcesCategory));

            m_comboHelper = new ImageComboPreQuery();
            // Severity items for the image combo come from the severity string resources.
            // DetermineSeverityImageIndex, registered below, picks the icon for each item by its
            // fallback text.
            m_comboHelper.RegisterType(typeof (StringResourcesSeverity),
                                       m_severityImageCombo.Items);

            m_comboHelper.RegisterView(m_printEventGridView,
                                       m_severityColumn);

            m_comboHelper.RegisterDelegate(
                typeof (StringResourcesSeverity),
                DetermineSeverityImageIndex);

            // The designer leaves the memo editor's parent null. It is attached to the event grid
            // here, after InitializeComponent has created both.
            m_textMemo.Parent = m_printEventsGrid;

            InternetFeaturesHelper.DisableSound();

            // Sets the buttons for whichever tab LoadState restored. When the overview is
            // selected, the report Tag is still null and the buttons start enabled.
            UpdateToolbar();

            // reset group by options
            m_printEventGridView.GroupEnabled = false;

            // Sets the texts that the resource manager does not cover. LocalizeInvoked calls this
            // again on every language change.
            NonResourceManagerLocalize();

        }

        /// <summary>
        /// Returns the report stylesheet as a new in-memory stream that the caller owns. A
        /// stylesheet file in the application startup folder takes precedence over the embedded
        /// resource. In both cases the whole text is read and re-encoded as UTF-16 bytes. On any
        /// exception it returns null, for example when the resource is missing and StreamReader
        /// rejects the null stream.
        /// </summary>
        private Stream LoadXslFromResources()
        {
            try
            {
                string filestring = string.Empty;
                byte[] bytes = null;

                // check to see if we have an override
                string overridePath = Application.StartupPath + "\\MaestroJobsOverview.xsl";
                // The override file is read instead of the resource, so a stylesheet can be
                // swapped without rebuilding.
                if (File.Exists(overridePath))
                {
                    using (FileStream xslFile = new FileStream(overridePath, FileMode.Open, FileAccess.Read))
                    {
                        using (StreamReader stream = new StreamReader(xslFile))
                        {
                            filestring = stream.ReadToEnd();
                            stream.Close();
                        }

                        xslFile.Close();
                    }

                    // The file has been fully read and closed at this point, so the returned
                    // stream does not hold the file open.
                    bytes = Encoding.Unicode.GetBytes(filestring);
                    return new MemoryStream(bytes);
                }

                using (Stream xslResource =
                    Assembly.GetExecutingAssembly().GetManifestResourceStream(
                        "Seagull.DataViewer.Maestro.Resources.MaestroJobsOverview.xsl"))
                {
                    using (StreamReader stream = new StreamReader(xslResource))
                    {
                        filestring = stream.ReadToEnd();
                        stream.Close();
                    }
                    xslResource.Close();
                }

                bytes = Encoding.Unicode.GetBytes(filestring);
                return new MemoryStream(bytes);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Can be called from any thread. When off the UI thread, Invoke blocks until the toolbar
        /// has been updated. Exceptions are swallowed.
        /// </summary>
        private void UpdateToolbar()
        {
            try
            {
                if (InvokeRequired)
                    Invoke(new Support.DelegateUpdate(UpdateToolbarInvoked));
                else
                    UpdateToolbarInvoked();
            }
            catch
            {
                // ignore
            }
        }

        /// <summary>
        /// Overview tab (no grid): print and copy are shown, copy-row is hidden, and all three are
        /// enabled unless the report is flagged empty. Events tab: copy and copy-row are shown,
        /// print is hidden, and all are enabled unless the grid has no rows. The copy tooltip is
        /// switched to match each mode.
        /// </summary>
        private void UpdateToolbarInvoked()
        {
            try
            {
                SuspendLayout();
                try
                {
                    GridControl grid = GetCurrentGrid();
                    if (grid == null)
                    {
                        // Reads the flag that ConfigureReportControl stores in the rich edit
                        // control's Tag.
                        if (IsOverviewReportEmpty())
                        {
                            barButtonItem1.Enabled = false;
                            m_copyToolbarButton.Enabled = false;
                            m_printToolbarButton.Enabled = false;
                        }
                        else
                        {
                            barButtonItem1.Enabled = true;
                            m_copyToolbarButton.Enabled = true;
                            m_printToolbarButton.Enabled = true;
                        }
                        m_printToolbarButton.Visibility = BarItemVisibility.Always;
                        m_copyToolbarButton.Visibility = BarItemVisibility.Always;
                        barButtonItem1.Visibility = BarItemVisibility.Never;

                        DxGridUtility.SetSupertipText(m_copyToolbarButton.SuperTip,
                                                      BtStrings.IDS_COPY,
                                                      BtStrings.IDS_COPY_REPORT_TOOLTIP);
                        DxGridUtility.SetSupertipText(m_printToolbarButton.SuperTip,
                                                      BtStrings.IDS_PRINT,
                                                      BtStrings.IDS_PRINT_DETAIL_TOOLTIP);
                    }
                    else
                    {
                        if (DxGridUtility.IsGridEmpty(grid))
                        {
                            barButtonItem1.Enabled = false;
                            m_copyToolbarButton.Enabled = false;
                            m_printToolbarButton.Enabled = false;
                        }
                        else
                        {
                            barButtonItem1.Enabled = true;
                            m_copyToolbarButton.Enabled = true;
                            m_printToolbarButton.Enabled = true;
                        }

                        GridView gridView = grid.MainView as GridView;

                        // Visibility and the copy tooltip change only when the grid's main view is
                        // the event view. The enabled state was already set above.
                        if (gridView == m_printEventGridView)
                        {
                            barButtonItem1.Visibility = BarItemVisibility.Always;
                            m_copyToolbarButton.Visibility = BarItemVisibility.Always;
                            m_printToolbarButton.Visibility = BarItemVisibility.Never;
                            DxGridUtility.SetSupertipText(m_copyToolbarButton.SuperTip, BtStrings.IDS_COPY_CELL,
                                                          BtStrings.IDS_COPY_CELL_TOOLTIP);
                        }
                    }
                }
                catch
                {
                    // just return
                }
                // Sits outside the inner try so that layout resumes even when the inner block
                // throws.
                ResumeLayout();
            }
            catch
            {
                // just return
            }
        }

        /// <summary>
        /// Wraps a text in a minimal HTML page with a fixed font style. GeneratingText and
        /// NoDataText rebuild their string on every read from the current localized resources. As a
        /// result, a placeholder created before a language change no longer compares equal to the
        /// new one.
        /// </summary>
        private static string DecorateText(string text)
        {
            return string.Format(
                "<html><body><font style=font:12px/1.0;font-family:\"Tahoma\", \"Bitstream Vera Sans\", Verdana, Helvetica, sans-serif> {0}</font></body></html>",
                text);
        }

        public static string GeneratingText
        {
            get { return DecorateText(BtStrings.IDS_GENERATING); }
        }

        public static string NoDataText
        {
            get { return DecorateText(BtStrings.IDS_NO_DATA); }
        }

        /// <summary>
        /// Clears the clipboard first, then copies the full document range of the report. Any
        /// failure leaves the clipboard as it is and is ignored.
        /// </summary>
        private void CopyOverview()
        {
            try
            {
                Clipboard.Clear();
                m_richEditMaestroPJ.Document.Copy(m_richEditMaestroPJ.Document.Range);
            }
            catch
            {
                // ignore any failure
            }
        }

        /// <summary>
        /// Only tab index 1 maps to an entity type (PrinterEvent). The overview tab yields null.
        /// </summary>
        private Type GetCurrentType()
        {
            int nIndex = m_tabs.SelectedTabPageIndex;

            if (nIndex == 1)
                return typeof (PrinterEvent);

            return null;
        }

        /// <summary>
        /// Null signals the overview tab. The print, copy and refresh paths use that null to act on
        /// the report instead of a grid.
        /// </summary>
        private GridControl GetCurrentGrid()
        {
            int nIndex = m_tabs.SelectedTabPageIndex;
            if (nIndex == 1)
                return m_printEventsGrid;

            return null;
        }

        /// <summary>
        /// Empties both tabs, then shows the grid's retrieving state. Both steps run on the UI
        /// thread.
        /// </summary>
        internal void ClearAndRetrievingSync()
        {
            try
            {
                if (InvokeRequired)
                    Invoke(new Support.DelegateUpdate(ClearAndRetrievingInvoked));
                else
                    ClearAndRetrievingInvoked();
            }
            catch
            {
                // ignore
            }
        }

        private void ClearAndRetrievingInvoked()
        {
            try
            {
                ClearInvoked();

                DxGridUtility.SetGridRetrievingInvoked(m_printEventsGrid, true);
            }
            catch
            {
                // ignore
            }
        }

        /// <summary>
        /// Marshals ClearInvoked to the UI thread and blocks until it finishes.
        /// </summary>
        internal void ClearSync()
        {
            try
            {
                if (InvokeRequired)
                    Invoke(new Support.DelegateUpdate(ClearInvoked));
                else
                    ClearInvoked();
            }
            catch (Exception)
            {
                // just return 
                return;
            }
        }

        /// <summary>
        /// Resetting the ID means the next Populate rebuilds even for the job that was shown
        /// before. The report gets the no-data text and the event grid is cleared.
        /// </summary>
        private void ClearInvoked()
        {
            try
            {
                m_currentPrintJobID = int.MinValue;

                // grids
                ConfigureReportControl(NoDataText);

                DxGridUtility.ClearGridSync(m_printEventsGrid);
            }
            catch (Exception)
            {
                // just return
            }
        }

        /// <summary>
        /// Does nothing while disconnected. Example: Populate(42) with 42 already current only
        /// refreshes; Populate(42) with 7 current stores 42 and rebuilds the selected tab.
        /// int.MinValue is never treated as a match, so Populate(int.MinValue) always rebuilds and
        /// ends with the no-data report.
        /// </summary>
        internal void Populate(int printJobID)
        {
            try
            {
                if (!XpoDatabaseConnection.Instance.Connected)
                    return;

                if (printJobID != int.MinValue && m_currentPrintJobID != int.MinValue &&
                    m_currentPrintJobID == printJobID)
                {
                    // just refresh the current grid
                    RefreshGrid();
                    return;
                }

                m_currentPrintJobID = printJobID;

                // populate new items
                PopulateCurrentDetail(null);
            }
            catch (Exception)
            {
                // just return
            }
        }

        /// <summary>
        /// On the events tab it reloads the grid and its cached lookup collections. On the overview
        /// tab it regenerates the report without first showing the generating placeholder.
        /// </summary>
        public void RefreshGrid()
        {
            try
            {
                GridControl grid = GetCurrentGrid();

                if (grid != null)
                {
                    DxGridUtility.RefreshGrid(grid);

                    //refresh any cached lookups that the grid might 
                    //use - this enables the combos to be *live*
                    m_lookupDataSourceManager.ReloadCollections();
                }
                else
                    PopulateDetailsReport(false);
            }
            catch
            {
                // just return...
            }
        }

        private bool GridsAreClear()
        {
            try
            {
                return true;
            }
            catch
            {
                // ignore anything
            }

            return false;
        }

        /// <summary>
        /// The optional generating placeholder is shown synchronously through Invoke, which needs
        /// the control's handle. With no job, the no-data text is posted and nothing is queued.
        /// Otherwise the build runs on a thread-pool thread.
        /// </summary>
        private void PopulateDetailsReport(bool showGenerating)
        {
            try
            {
                if (showGenerating)
                    Invoke(new DelegateString(ConfigureReportControl),
                           new object[] {GeneratingText});

                if (m_currentPrintJobID == int.MinValue)
                {
                    BeginInvoke(new DelegateString(ConfigureReportControl),
                                new object[] {NoDataText});
                    return;
                }

                ThreadPool.QueueUserWorkItem(ConfigureDetailsReportHtml);
            }
            catch (Exception)
            {
                // just return...
            }
        }

        /// <summary>
        /// Runs on the UI thread when called from Populate, or on a thread-pool thread after a tab
        /// change, so grid work is posted back with BeginInvoke. A grid that already has a data
        /// source is refreshed in place. A new filtered collection is built only when DataSource is
        /// null.
        /// </summary>
        private void PopulateCurrentDetail(object state)
        {
            try
            {
                if (m_tabs.SelectedTabPageIndex == 0)
                {
                    PopulateDetailsReport(true);
                    return;
                }
                GridControl grid = GetCurrentGrid();

                if (grid.DataSource != null)
                {
                    BeginInvoke(new DelegateGridCollection(RefreshInvoked),
                                new object[] {grid, null});
                    return;
                }

                // The job ID is passed as a parameter, not spliced into the text. For example, ID
                // 42 gives the filter [PrintJobID] = 42.
                CriteriaOperator co = CriteriaOperator.Parse("[PrintJobID] = ?", m_currentPrintJobID);

                XPServerCollectionSource xpCollection = XpoCollectionUtility.CreateServerCollection(GetCurrentType(), co);

                BeginInvoke(new DelegateGridCollection(InitializeGridInvoked),
                            new object[] {grid, xpCollection});
            }
            catch
            {
                // ignore the exceptions
                return;
            }
        }

        /// <summary>
        /// The collection argument is ignored. The method only shares the delegate signature used
        /// for posting grid work.
        /// </summary>
        private void RefreshInvoked(GridControl grid, XPServerCollectionSource collection)
        {
            DxGridUtility.RefreshGrid(grid);
            UpdateToolbar();
        }

        /// <summary>
        /// A wait cursor is shown during binding. If binding or applying preferences fails, both
        /// tabs are cleared and the job ID is reset through ClearSync.
        /// </summary>
        private void InitializeGridInvoked(GridControl grid, XPServerCollectionSource collection)
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                grid.DataSource = collection;
                SGridView.ApplyPreferencesToGridView(grid.MainView);
                UpdateToolbar();
            }
            catch (Exception)
            {
                ClearSync();
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Runs on a thread-pool thread. It loads the details with its own session, serializes them
        /// to XML, transforms them with the stylesheet and posts the HTML to the UI thread. Each
        /// marshal is guarded by IsHandleCreated because Invoke and BeginInvoke throw without a
        /// window handle. Any failure shows the no-data text.
        /// </summary>
        private void ConfigureDetailsReportHtml(Object state)
        {
            try
            {
                m_reportDocumentName = string.Empty;
                if (m_currentPrintJobID == int.MinValue)
                {
                    if (IsHandleCreated)
                    {
                        Invoke(new DelegateString(ConfigureReportControl),
                               new object[] {NoDataText});
                    }
                    return;
                }

                MaestroJobDetails details = null;
                // A session is opened for each build and disposed in the finally block, so it
                // never outlives this call.
                Session uow = XpoDatabaseConnection.Instance.ConnectToDatabase(false);
                try
                {
                    if (uow != null)
                    {
                        details = MaestroJobDetails.GetDetails(uow, m_currentPrintJobID);
                    }
                }
                finally
                {
                    if (uow != null)
                        uow.Dispose();
                }

                // When no details are found, the report shows the no-data text.
                if (details == null)
                {
                    if (IsHandleCreated)
                        BeginInvoke(new DelegateString(ConfigureReportControl), new object[] {NoDataText});
                    return;
                }
                // Stored before the transform so that the print preview names its document after
                // the job's document.
                m_reportDocumentName = details.Document;
                XmlSerializer serializer = new XmlSerializer(typeof (MaestroJobDetails));
                StringBuilder temp = new StringBuilder();
                StringWriter writer = new StringWriter(temp);

                serializer.Serialize(writer, details);

                XmlDocument docOut = new SafeXmlDocument();

                //	Load the generated document to transform it with XSL later.
                docOut.LoadXml(temp.ToString());

                XslCompiledTransform xslt = new XslCompiledTransform();

                // A null stream makes XmlReader.Create throw, and the catch below then shows the
                // no-data text.
                Stream xslStream = LoadXslFromResources();

                XmlReader xslReader = XmlReader.Create(xslStream);

                //	Load XSL style sheet.
                xslt.Load(xslReader);

                StringBuilder htmlOut = new StringBuilder();
                XmlWriterSettings settings = new XmlWriterSettings();
                // Auto conformance lets the writer accept whatever the stylesheet emits, whether a
                // fragment or a full document.
                settings.ConformanceLevel = ConformanceLevel.Auto;
                
                //	Create a XML writer used for the transformation output.
                XmlWriter htmlOutWriter = XmlWriter.Create(htmlOut, settings);

                //	Transform the document using XSL style sheet and previously created output writer.
                xslt.Transform(docOut, htmlOutWriter);
                xslStream.Dispose();

                // BeginInvoke returns at once, so this worker thread does not wait for the rich
                // edit control to load the HTML.
                if (IsHandleCreated)
                {
                    BeginInvoke(new DelegateString(ConfigureReportControl),
                                new object[] {htmlOut.ToString()});
                }
            }
            catch (Exception)
            {
                if (IsHandleCreated)
                {
                    Invoke(new DelegateString(ConfigureReportControl),
                           new object[] {NoDataText});
                }
            }
        }

        /// <summary>
        /// Must run on the UI thread. If the HTML equals the last one, the method returns at once,
        /// including skipping the toolbar update. Tag becomes true for the two placeholder texts
        /// and false for a real report. IsOverviewReportEmpty reads that flag.
        /// </summary>
        private void ConfigureReportControl(string html)
        {
            try
            {
                try
                {
                    // only set up if the html is different
                    
                    if(m_htmlString == html) return;

                    m_htmlString = html;
                    
                    if (html == GeneratingText || html == NoDataText)
                        m_richEditMaestroPJ.Tag = true;
                    else
                        m_richEditMaestroPJ.Tag = false;

                    m_richEditMaestroPJ.HtmlText = html;
                }
                catch (Exception)
                {
                    // just return...
                }

                UpdateToolbar();
            }
            catch
            {
                // ignore
            }
        }

        /// <summary>
        /// Before any report has been set, Tag is null and this returns false, so the overview
        /// buttons count as enabled.
        /// </summary>
        private bool IsOverviewReportEmpty()
        {
            try
            {
                if (m_richEditMaestroPJ != null && m_richEditMaestroPJ.Tag != null)
                {
                    return (bool) m_richEditMaestroPJ.Tag;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        #region State Persistence

        /// <summary>
        /// CreateSubKey opens or creates the key under the current user. The grid layout goes to
        /// RegistryPath plus the main view's name. Errors are ignored and the key is always closed.
        /// </summary>
        public void SaveState()
        {
            RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPath);

            try
            {
                if (key == null)
                    return;

                key.SetValue("CurrentTab", m_tabs.SelectedTabPageIndex);

                string tempRegistryPath = RegistryPath + "\\";

                m_printEventsGrid.MainView.SaveLayoutToRegistry(tempRegistryPath +
                                                                m_printEventsGrid.MainView.Name);
            }
            catch (Exception)
            {
            }
            finally
            {
                if (key != null)
                    key.Close();
            }
        }

        /// <summary>
        /// OpenSubKey returns null when nothing was ever saved, leaving the designer defaults. If
        /// the tab value is missing, the cast throws and the grid layout is not restored either.
        /// </summary>
        public void LoadState()
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryPath);

            try
            {
                if (key == null)
                    return;

                m_tabs.SelectedTabPageIndex = (int) key.GetValue("CurrentTab");

                string tempRegistryPath = RegistryPath + "\\";

                m_printEventsGrid.MainView.RestoreLayoutFromRegistry(tempRegistryPath +
                                                                     m_printEventsGrid.MainView.Name);
            }
            catch (Exception)
            {
            }
            finally
            {
                if (key != null)
                    key.Close();
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Updates the toolbar at once, then fills the new tab on a thread-pool thread.
        /// PopulateCurrentDetail posts the UI work back.
        /// </summary>
        private void OnTabsSelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            UpdateToolbar();
            ThreadPool.QueueUserWorkItem(PopulateCurrentDetail);
        }

        #endregion

        #region Design Stuff

        /// <summary>
        /// Maps a job state's fallback text to an index in m_statusIcons. resourceName is not read.
        /// Example: "Sent (Printing Verified)" gives 3, and any unlisted text gives -1.
        /// </summary>
        private int DetermineJobStateImageIndex(string resourceName, string fallbackValue)
        {
            string stateName = fallbackValue;

            switch (stateName)
            {
                case "Creating":
                case "Queued":
                case "Sending":
                case "Resumed":
                    return 0;

                case "Paused":
                    return 1;
                case "Cancelled":
                    return 2;
                case "Sent":
                case "Sent (Printing Verified)":
                    return 3;

                case "Error":
                    return 4;

                case "Unknown":
                    return 5;

                default:
                    break;
            }

            return -1;
        }

        /// <summary>
        /// Maps severity text to an m_messageIcons index, with Verbose sharing the Information
        /// icon. Example: "Warning" gives 1, and unlisted text gives -1.
        /// </summary>
        private int DetermineSeverityImageIndex(string resourceName, string fallbackValue)
        {
            string severity = fallbackValue;

            switch (severity)
            {
                case "Error":
                    return 0;
                case "Warning":
                    return 1;
                case "Information":
                    return 2;
                case "Verbose":
                    return 2;

                default:
                    break;
            }

            return -1;
        }

        #endregion

        #region Database Events

        /// <summary>
        /// Raised by the shared database connection. It shows the retrieving state, rebinds the
        /// lookup sources and reloads the severity combo items. Exceptions are ignored.
        /// </summary>
        private void OnConnectionChanged()
        {
            try
            {
                DxGridUtility.SetGridRetrievingSync(m_printEventsGrid, true);
                m_lookupDataSourceManager.SetDatasources();
                m_comboHelper.PopulateSync();
            }
            catch
            {
            }
        }

        /// <summary>
        /// ClearSync already sets the no-data text. The posted call repeats it and is skipped by
        /// ConfigureReportControl's equality check unless the text has changed in the meantime.
        /// </summary>
        private void OnBeforeDisconnect()
        {
            try
            {
                ClearSync();

                BeginInvoke(new DelegateString(ConfigureReportControl),
                            new object[] {NoDataText});
                m_lookupDataSourceManager.ClearDatasources();
            }
            catch
            {
                //it may throw an exception if the host is closed while
                //the plugin's still trying to unload its data
            }
        }

        /// <summary>
        /// Acts only on the overview tab, where GetCurrentGrid returns null. The printable link is
        /// pointed at the rich edit control, the document is built and named after the job's
        /// document, and the preview dialog is opened. On the events tab this button is hidden and
        /// the handler does nothing.
        /// </summary>
        private void OnPrintToolbarButtonItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                var grid = GetCurrentGrid();

                if (grid == null)
                {
                    m_maestroPrintableComponentLink1.Component = m_richEditMaestroPJ;
                    m_maestroPrintableComponentLink1.CreateDocument();
                    m_maestroPrintableComponentLink1.PrintingSystem.Document.Name = m_reportDocumentName;

                    m_maestroPrintableComponentLink1.ShowPreviewDialog();
                }
            }
            catch
            {
                        
            }
        }

        /// <summary>
        /// On the overview tab it copies the whole report. On the events tab it calls
        /// SGridView.Copy with true, while the copy-row button passes false.
        /// </summary>
        private void OnCopyToolbarButtonItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                GridControl grid = GetCurrentGrid();
                if (grid == null)
                    CopyOverview();
                else
                {
                    GridView gridView = grid.MainView as GridView;

                    SGridView.Copy(true, gridView);
                }
            }
            catch
            {
                // ignore any null ref exception
            }
        }

        /// <summary>
        /// On the overview tab the grid is null, and the resulting exception is swallowed.
        /// UpdateToolbarInvoked hides this button there.
        /// </summary>
        private void OnCopyRowItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                GridControl grid = GetCurrentGrid();
                GridView gridView = grid.MainView as GridView;
                SGridView.Copy(false, gridView);
            }
            catch
            {
                // ignore any null ref exception
            }
        }

        #endregion

        #region ILocalizable Members

        /// <summary>
        /// Subscribed to the language-change event in the constructor. It can be raised on any
        /// thread, so the work is marshalled and blocks until done.
        /// </summary>
        public void Localize(System.Globalization.CultureInfo culture)
        {
            try
            {
                if (InvokeRequired)
                    Invoke(new DelegateCulture(LocalizeInvoked),
                           new object[] {culture});
                else
                    LocalizeInvoked(culture);
            }
            catch
            {
                // ignore
            }
        }

        /// <summary>
        /// Re-applies the non-resource strings first, then the designer resources. It regenerates
        /// the report so the placeholders and report text use the new language, and re-localizes
        /// grid captions and tabs. Finally it flushes lookup caches so category names are fetched
        /// again.
        /// </summary>
        private void LocalizeInvoked(System.Globalization.CultureInfo culture)
        {
            NonResourceManagerLocalize();
            UiHelper.Localize(this, typeof (PrintJobsDetails), culture, false);
            PopulateDetailsReport(true);
            DxGridUtility.LocalizeGrid(m_printEventsGrid, typeof (PrintJobsDetails));

            // Tooltip keys follow InitializeComponent: item 1 is the copy-row button, item 2 the
            // copy button and item 3 the print button. Index 0 is each title and index 1 each
            // description.
            ComponentResourceManager resourceManager = UiHelper.GetResourceManager(typeof (PrintJobsDetails));

            resourceManager.ApplyResources(m_copyToolbarButton.SuperTip.Items[0], "toolTipTitleItem2");
            resourceManager.ApplyResources(m_copyToolbarButton.SuperTip.Items[1], "toolTipItem2");

            resourceManager.ApplyResources(barButtonItem1.SuperTip.Items[0], "toolTipTitleItem1");
            resourceManager.ApplyResources(barButtonItem1.SuperTip.Items[1], "toolTipItem1");

            resourceManager.ApplyResources(m_printToolbarButton.SuperTip.Items[0], "toolTipTitleItem3");
            resourceManager.ApplyResources(m_printToolbarButton.SuperTip.Items[1], "toolTipItem3");

            DxGridUtility.LocalizeTabs(m_tabs, typeof (PrintJobsDetails));

            m_lookupDataSourceManager.FlushCaches();
        }

        /// <summary>
        /// This loads non resource manager variables
        /// </summary>
        public void NonResourceManagerLocalize()
        {
            //the NavigatorFormat is not a ResourceString
            m_printEventsGrid.EmbeddedNavigator.TextStringFormat =
                BtStrings.IDS_STATUS_TEXT_STRING_FORMAT;

            //forces a repopulation of the data used by the combo box
            m_comboHelper.PopulateSync();

            // when there is no data available
            m_printEventGridView.EmptyMessage = BtStrings.IDS_NO_DATA;
            gridView5.EmptyMessage = BtStrings.IDS_NO_DATA;
        }

        #endregion

        #region Delegates

        /// <summary>
        /// Signature shared by RefreshInvoked and InitializeGridInvoked so that either can be
        /// posted with BeginInvoke along with the grid and collection.
        /// </summary>
        private delegate void DelegateGridCollection(GridControl grid, XPServerCollectionSource collection);

        public delegate void DelegateLong(long i);

        private delegate void DelegatePopulate();

        private delegate void DelegatePrintJob(PrintJob printJob);

        #endregion

        #region Component Designer generated code

        private IContainer components;
        private SXtraTabControl m_tabs;
        private XtraTabPage xtraTabPage1;
        private XtraTabPage xtraTabPage2;
        private GridColumn gridColumn17;
        private GridColumn gridColumn18;
        private GridColumn gridColumn19;
        private RepositoryItemImageEdit m_labelPreviewChildGridItem;
        /// <summary>
        /// Grid on the second tab. Its main view shows printer events filtered by the current job
        /// ID.
        /// </summary>
        private SGridControl m_printEventsGrid;
        private GridColumn m_timeColumn;
        private RepositoryItemTimeEdit repositoryItemTimeEdit2;
        private SGridView gridView5;
        private SGridView m_printEventGridView;
        private ImageCollection m_messageIcons;
        private ImageCollection m_statusIcons;
        private GridColumn m_timeUtcColumn;
        private RepositoryItemTimeEdit repositoryItemTimeEdit4;
        private BarManager barManager1;
        private Bar m_toolbar;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarButtonItem m_printToolbarButton;
        private BarButtonItem m_copyToolbarButton;
        private ImageCollection m_toolbarIcons;
        /// <summary>
        /// The copy-row button. UpdateToolbarInvoked shows it only on the events tab.
        /// </summary>
        private BarButtonItem barButtonItem1;
        private GridColumn m_categoryColumn;
        private GridColumn m_textColumn;
        private GridColumn m_severityColumn;
        private SRepositoryItemLookup m_categoryLookup;
        private SGridView repositoryItemGridLookUpEdit1View;
        private SRepositoryItemMemoExEdit m_textMemo;
        private RepositoryItemImageComboBox m_severityImageCombo;
        /// <summary>
        /// Read-only display of the overview HTML. Its Tag holds the bool empty flag set by
        /// ConfigureReportControl.
        /// </summary>
        private RichEditControl m_richEditMaestroPJ;
        private PrintingSystem m_maestroPrintSystem1;
        /// <summary>
        /// Printable link used to preview and print the rich edit report. Its component is assigned
        /// when printing.
        /// </summary>
        private PrintableComponentLink m_maestroPrintableComponentLink1;

        /// <summary>
        /// Disposes the designer container, which owns the bar manager, image collections and
        /// printing components created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds two tabs (report and event grid) and a toolbar with three buttons bound to the
        /// click handlers. Event columns are bound to DateTime, UTC, CategoryStringID, Text and
        /// SeverityStringID. Captions and tooltips come from resource keys that LocalizeInvoked
        /// later re-applies.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof (PrintJobsDetails));
            SuperToolTip superToolTip1 = new SuperToolTip();
            ToolTipTitleItem toolTipTitleItem1 = new ToolTipTitleItem();
            ToolTipItem toolTipItem1 = new ToolTipItem();
            SuperToolTip superToolTip2 = new SuperToolTip();
            ToolTipTitleItem toolTipTitleItem2 = new ToolTipTitleItem();
            ToolTipItem toolTipItem2 = new ToolTipItem();
            SuperToolTip superToolTip3 = new SuperToolTip();
            ToolTipTitleItem toolTipTitleItem3 = new ToolTipTitleItem();
            ToolTipItem toolTipItem3 = new ToolTipItem();
            m_tabs = new SXtraTabControl();
            xtraTabPage1 = new XtraTabPage();
            m_richEditMaestroPJ = new RichEditControl();
            barManager1 = new BarManager(components);
            m_toolbar = new Bar();
            barButtonItem1 = new BarButtonItem();
            m_copyToolbarButton = new BarButtonItem();
            m_printToolbarButton = new BarButtonItem();
            barDockControlTop = new BarDockControl();
            barDockControlBottom = new BarDockControl();
            barDockControlLeft = new BarDockControl();
            barDockControlRight = new BarDockControl();
            m_toolbarIcons = new ImageCollection(components);
            xtraTabPage2 = new XtraTabPage();
            m_printEventsGrid = new SGridControl();
            m_printEventGridView = new SGridView();
            m_timeColumn = new GridColumn();
            repositoryItemTimeEdit2 = new RepositoryItemTimeEdit();
            m_timeUtcColumn = new GridColumn();
            repositoryItemTimeEdit4 = new RepositoryItemTimeEdit();
            m_categoryColumn = new GridColumn();
            m_categoryLookup = new SRepositoryItemLookup();
            repositoryItemGridLookUpEdit1View = new SGridView();
            m_textColumn = new GridColumn();
            m_textMemo = new SRepositoryItemMemoExEdit();
            m_severityColumn = new GridColumn();
            m_severityImageCombo = new RepositoryItemImageComboBox();
            m_messageIcons = new ImageCollection(components);
            m_statusIcons = new ImageCollection(components);
            gridView5 = new SGridView();
            gridColumn17 = new GridColumn();
            gridColumn18 = new GridColumn();
            gridColumn19 = new GridColumn();
            m_labelPreviewChildGridItem = new RepositoryItemImageEdit();
            m_maestroPrintSystem1 = new PrintingSystem(components);
            m_maestroPrintableComponentLink1 = new PrintableComponentLink(components);
            ((ISupportInitialize) (m_tabs)).BeginInit();
            m_tabs.SuspendLayout();
            xtraTabPage1.SuspendLayout();
            ((ISupportInitialize) (barManager1)).BeginInit();
            ((ISupportInitialize) (m_toolbarIcons)).BeginInit();
            xtraTabPage2.SuspendLayout();
            ((ISupportInitialize) (m_printEventsGrid)).BeginInit();
            ((ISupportInitialize) (m_printEventGridView)).BeginInit();
            ((ISupportInitialize) (repositoryItemTimeEdit2)).BeginInit();
            ((ISupportInitialize) (repositoryItemTimeEdit4)).BeginInit();
            ((ISupportInitialize) (m_categoryLookup)).BeginInit();
            ((ISupportInitialize) (repositoryItemGridLookUpEdit1View)).BeginInit();
            ((ISupportInitialize) (m_textMemo)).BeginInit();
            ((ISupportInitialize) (m_severityImageCombo)).BeginInit();
            ((ISupportInitialize) (m_messageIcons)).BeginInit();
            ((ISupportInitialize) (m_statusIcons)).BeginInit();
            ((ISupportInitialize) (gridView5)).BeginInit();
            ((ISupportInitialize) (m_labelPreviewChildGridItem)).BeginInit();
            ((ISupportInitialize) (m_maestroPrintSystem1)).BeginInit();
            ((ISupportInitialize) (m_maestroPrintableComponentLink1.ImageCollection)).BeginInit();
            SuspendLayout();
            // 
            // m_tabs
            // 
            m_tabs.DialogKeyProcessingEnabled = true;
            resources.ApplyResources(m_tabs, "m_tabs");
            m_tabs.Name = "m_tabs";
            m_tabs.SelectedTabPage = xtraTabPage1;
            m_tabs.TabPages.AddRange(new XtraTabPage[]
                                         {
                                             xtraTabPage1,
                                             xtraTabPage2
                                         });
            m_tabs.SelectedPageChanged += new TabPageChangedEventHandler(OnTabsSelectedPageChanged);
            // 
            // xtraTabPage1
            // 
            xtraTabPage1.Controls.Add(m_richEditMaestroPJ);
            xtraTabPage1.Name = "xtraTabPage1";
            resources.ApplyResources(xtraTabPage1, "xtraTabPage1");
            // 
            // m_richEditMaestroPJ
            // 
            m_richEditMaestroPJ.ActiveViewType = RichEditViewType.Simple;
            resources.ApplyResources(m_richEditMaestroPJ, "m_richEditMaestroPJ");
            m_richEditMaestroPJ.MenuManager = barManager1;
            m_richEditMaestroPJ.Name = "m_richEditMaestroPJ";
            m_richEditMaestroPJ.Options.DocumentCapabilities.Tables = DocumentCapability.Enabled;
            m_richEditMaestroPJ.Options.HorizontalRuler.Visibility = RichEditRulerVisibility.Hidden;
            m_richEditMaestroPJ.Options.VerticalRuler.Visibility = RichEditRulerVisibility.Hidden;
            m_richEditMaestroPJ.ReadOnly = true;
            m_richEditMaestroPJ.ShowCaretInReadOnly = false;
            // 
            // barManager1
            // 
            barManager1.AllowCustomization = false;
            barManager1.AllowMoveBarOnToolbar = false;
            barManager1.AllowQuickCustomization = false;
            barManager1.AllowShowToolbarsPopup = false;
            barManager1.Bars.AddRange(new Bar[]
                                          {
                                              m_toolbar
                                          });
            barManager1.DockControls.Add(barDockControlTop);
            barManager1.DockControls.Add(barDockControlBottom);
            barManager1.DockControls.Add(barDockControlLeft);
            barManager1.DockControls.Add(barDockControlRight);
            barManager1.Form = this;
            barManager1.Images = m_toolbarIcons;
            barManager1.Items.AddRange(new BarItem[]
                                           {
                                               m_printToolbarButton,
                                               m_copyToolbarButton,
                                               barButtonItem1
                                           });
            barManager1.MaxItemId = 9;
            barManager1.ShowFullMenusAfterDelay = false;
            barManager1.ShowShortcutInScreenTips = false;
            barManager1.UseAltKeyForMenu = false;
            barManager1.UseF10KeyForMenu = false;
            // 
            // m_toolbar
            // 
            m_toolbar.BarName = "Tools";
            m_toolbar.CanDockStyle = BarCanDockStyle.Top;
            m_toolbar.DockCol = 0;
            m_toolbar.DockRow = 0;
            m_toolbar.DockStyle = BarDockStyle.Top;
            m_toolbar.LinksPersistInfo.AddRange(new LinkPersistInfo[]
                                                    {
                                                        new LinkPersistInfo(barButtonItem1),
                                                        new LinkPersistInfo(m_copyToolbarButton),
                                                        new LinkPersistInfo(m_printToolbarButton)
                                                    });
            m_toolbar.OptionsBar.AllowQuickCustomization = false;
            m_toolbar.OptionsBar.DrawDragBorder = false;
            m_toolbar.OptionsBar.RotateWhenVertical = false;
            m_toolbar.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(m_toolbar, "m_toolbar");
            // 
            // barButtonItem1
            // 
            resources.ApplyResources(barButtonItem1, "barButtonItem1");
            barButtonItem1.Id = 8;
            barButtonItem1.ImageIndex = 2;
            barButtonItem1.Name = "barButtonItem1";
            resources.ApplyResources(toolTipTitleItem1, "toolTipTitleItem1");
            toolTipItem1.LeftIndent = 6;
            resources.ApplyResources(toolTipItem1, "toolTipItem1");
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            barButtonItem1.SuperTip = superToolTip1;
            barButtonItem1.ItemClick += new ItemClickEventHandler(OnCopyRowItemClick);
            // 
            // m_copyToolbarButton
            // 
            resources.ApplyResources(m_copyToolbarButton, "m_copyToolbarButton");
            m_copyToolbarButton.Id = 1;
            m_copyToolbarButton.ImageIndex = 1;
            m_copyToolbarButton.Name = "m_copyToolbarButton";
            resources.ApplyResources(toolTipTitleItem2, "toolTipTitleItem2");
            toolTipItem2.LeftIndent = 6;
            resources.ApplyResources(toolTipItem2, "toolTipItem2");
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            m_copyToolbarButton.SuperTip = superToolTip2;
            m_copyToolbarButton.ItemClick += new ItemClickEventHandler(OnCopyToolbarButtonItemClick);
            // 
            // m_printToolbarButton
            // 
            resources.ApplyResources(m_printToolbarButton, "m_printToolbarButton");
            m_printToolbarButton.Id = 0;
            m_printToolbarButton.ImageIndex = 0;
            m_printToolbarButton.ItemShortcut = new BarShortcut((Keys.Control | Keys.P));
            m_printToolbarButton.Name = "m_printToolbarButton";
            resources.ApplyResources(toolTipTitleItem3, "toolTipTitleItem3");
            toolTipItem3.LeftIndent = 6;
            resources.ApplyResources(toolTipItem3, "toolTipItem3");
            superToolTip3.Items.Add(toolTipTitleItem3);
            superToolTip3.Items.Add(toolTipItem3);
            m_printToolbarButton.SuperTip = superToolTip3;
            m_printToolbarButton.ItemClick += new ItemClickEventHandler(OnPrintToolbarButtonItemClick);
            // 
            // barDockControlTop
            // 
            barDockControlTop.CausesValidation = false;
            resources.ApplyResources(barDockControlTop, "barDockControlTop");
            // 
            // barDockControlBottom
            // 
            barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(barDockControlBottom, "barDockControlBottom");
            // 
            // barDockControlLeft
            // 
            barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(barDockControlLeft, "barDockControlLeft");
            // 
            // barDockControlRight
            // 
            barDockControlRight.CausesValidation = false;
            resources.ApplyResources(barDockControlRight, "barDockControlRight");
            // 
            // m_toolbarIcons
            // 
            m_toolbarIcons.ImageStream = ((ImageCollectionStreamer) (resources.GetObject("m_toolbarIcons.ImageStream")));
            // 
            // xtraTabPage2
            // 
            xtraTabPage2.Controls.Add(m_printEventsGrid);
            xtraTabPage2.Name = "xtraTabPage2";
            resources.ApplyResources(xtraTabPage2, "xtraTabPage2");
            // 
            // m_printEventsGrid
            // 
            resources.ApplyResources(m_printEventsGrid, "m_printEventsGrid");
            m_printEventsGrid.EmbeddedNavigator.Buttons.Append.Visible = false;
            m_printEventsGrid.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            m_printEventsGrid.EmbeddedNavigator.Buttons.Edit.Visible = false;
            m_printEventsGrid.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            m_printEventsGrid.EmbeddedNavigator.Buttons.Remove.Visible = false;
            m_printEventsGrid.EmbeddedNavigator.TextStringFormat =
                resources.GetString("m_printEventsGrid.EmbeddedNavigator.TextStringFormat");
            m_printEventsGrid.MainView = m_printEventGridView;
            m_printEventsGrid.Name = "m_printEventsGrid";
            m_printEventsGrid.RepositoryItems.AddRange(new RepositoryItem[]
                                                           {
                                                               repositoryItemTimeEdit2,
                                                               repositoryItemTimeEdit4,
                                                               m_textMemo,
                                                               m_categoryLookup,
                                                               m_severityImageCombo
                                                           });
            m_printEventsGrid.ShowOnlyPredefinedDetails = true;
            m_printEventsGrid.UseEmbeddedNavigator = true;
            m_printEventsGrid.ViewCollection.AddRange(new BaseView[]
                                                          {
                                                              m_printEventGridView
                                                          });
            // 
            // m_printEventGridView
            // 
            m_printEventGridView.Appearance.Empty.BackColor =
                ((Color) (resources.GetObject("m_printEventGridView.Appearance.Empty.BackColor")));
            m_printEventGridView.Appearance.Empty.BackColor2 =
                ((Color) (resources.GetObject("m_printEventGridView.Appearance.Empty.BackColor2")));
            m_printEventGridView.Appearance.Empty.BorderColor =
                ((Color) (resources.GetObject("m_printEventGridView.Appearance.Empty.BorderColor")));
            m_printEventGridView.Appearance.Empty.Options.UseBackColor = true;
            m_printEventGridView.Appearance.Empty.Options.UseBorderColor = true;
            m_printEventGridView.Appearance.FocusedRow.BackColor =
                ((Color) (resources.GetObject("m_printEventGridView.Appearance.FocusedRow.BackColor")));
            m_printEventGridView.Appearance.FocusedRow.ForeColor =
                ((Color) (resources.GetObject("m_printEventGridView.Appearance.FocusedRow.ForeColor")));
            m_printEventGridView.Appearance.FocusedRow.Options.UseBackColor = true;
            m_printEventGridView.Appearance.FocusedRow.Options.UseForeColor = true;
            m_printEventGridView.Appearance.HideSelectionRow.BackColor =
                ((Color) (resources.GetObject("m_printEventGridView.Appearance.HideSelectionRow.BackColor")));
            m_printEventGridView.Appearance.HideSelectionRow.ForeColor =
                ((Color) (resources.GetObject("m_printEventGridView.Appearance.HideSelectionRow.ForeColor")));
            m_printEventGridView.Appearance.HideSelectionRow.Options.UseBackColor = true;
            m_printEventGridView.Appearance.HideSelectionRow.Options.UseForeColor = true;
            m_printEventGridView.Columns.AddRange(new GridColumn[]
                                                      {
                                                          m_timeColumn,
                                                          m_timeUtcColumn,
                                                          m_categoryColumn,
                                                          m_textColumn,
                                                          m_severityColumn
                                                      });
            m_printEventGridView.EmptyMessage = "There is no data available for this view.";
            m_printEventGridView.GridControl = m_printEventsGrid;
            m_printEventGridView.GroupEnabled = true;
            m_printEventGridView.KeyFieldName = "";
            m_printEventGridView.Name = "m_printEventGridView";
            m_printEventGridView.OptionsCustomization.AllowGroup = false;
            m_printEventGridView.OptionsFilter.AllowFilterEditor = false;
            m_printEventGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            m_printEventGridView.OptionsSelection.MultiSelect = true;
            m_printEventGridView.OptionsView.ShowGroupPanel = false;
            m_printEventGridView.RetrievingMessage = "Retrieving Information...";
            m_printEventGridView.SearchMode = false;
            m_printEventGridView.ShowRetrievingMessage = false;
            m_printEventGridView.SortInfo.AddRange(new GridColumnSortInfo[]
                                                       {
                                                           new GridColumnSortInfo(m_timeColumn,
                                                                                  DevExpress.Data.ColumnSortOrder.Ascending)
                                                       });
            // 
            // m_timeColumn
            // 
            m_timeColumn.AppearanceCell.Options.UseTextOptions = true;
            m_timeColumn.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;
            resources.ApplyResources(m_timeColumn, "m_timeColumn");
            m_timeColumn.ColumnEdit = repositoryItemTimeEdit2;
            m_timeColumn.FieldName = "DateTime";
            m_timeColumn.Name = "m_timeColumn";
            m_timeColumn.OptionsColumn.AllowEdit = false;
            m_timeColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
            m_timeColumn.OptionsColumn.AllowMerge = DefaultBoolean.False;
            m_timeColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
            m_timeColumn.OptionsColumn.ReadOnly = true;
            m_timeColumn.OptionsFilter.AllowFilter = false;
            // 
            // repositoryItemTimeEdit2
            // 
            resources.ApplyResources(repositoryItemTimeEdit2, "repositoryItemTimeEdit2");
            repositoryItemTimeEdit2.Buttons.AddRange(new EditorButton[]
                                                         {
                                                             new EditorButton()
                                                         });
            repositoryItemTimeEdit2.DisplayFormat.FormatString = "g";
            repositoryItemTimeEdit2.EditFormat.FormatString = "g";
            repositoryItemTimeEdit2.Name = "repositoryItemTimeEdit2";
            // 
            // m_timeUtcColumn
            // 
            m_timeUtcColumn.AppearanceCell.Options.UseTextOptions = true;
            m_timeUtcColumn.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;
            resources.ApplyResources(m_timeUtcColumn, "m_timeUtcColumn");
            m_timeUtcColumn.ColumnEdit = repositoryItemTimeEdit4;
            m_timeUtcColumn.FieldName = "UTC";
            m_timeUtcColumn.Name = "m_timeUtcColumn";
            m_timeUtcColumn.OptionsColumn.AllowEdit = false;
            m_timeUtcColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
            m_timeUtcColumn.OptionsColumn.AllowMerge = DefaultBoolean.False;
            m_timeUtcColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
            m_timeUtcColumn.OptionsColumn.ReadOnly = true;
            m_timeUtcColumn.OptionsFilter.AllowFilter = false;
            // 
            // repositoryItemTimeEdit4
            // 
            resources.ApplyResources(repositoryItemTimeEdit4, "repositoryItemTimeEdit4");
            repositoryItemTimeEdit4.Buttons.AddRange(new EditorButton[]
                                                         {
                                                             new EditorButton()
                                                         });
            repositoryItemTimeEdit4.DisplayFormat.FormatString = "g";
            repositoryItemTimeEdit4.EditFormat.FormatString = "g";
            repositoryItemTimeEdit4.Name = "repositoryItemTimeEdit4";
            repositoryItemTimeEdit4.ReadOnly = true;
            // 
            // m_categoryColumn
            // 
            resources.ApplyResources(m_categoryColumn, "m_categoryColumn");
            m_categoryColumn.ColumnEdit = m_categoryLookup;
            m_categoryColumn.FieldName = "CategoryStringID";
            m_categoryColumn.Name = "m_categoryColumn";
            m_categoryColumn.OptionsColumn.AllowEdit = false;
            m_categoryColumn.OptionsColumn.AllowGroup = DefaultBoolean.True;
            m_categoryColumn.OptionsColumn.AllowMerge = DefaultBoolean.False;
            m_categoryColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
            m_categoryColumn.OptionsColumn.ReadOnly = true;
            // 
            // m_categoryLookup
            // 
            resources.ApplyResources(m_categoryLookup, "m_categoryLookup");
            m_categoryLookup.Buttons.AddRange(new EditorButton[]
                                                  {
                                                      new EditorButton(
                                                          ((ButtonPredefines) (resources.GetObject("m_categoryLookup.Buttons"))))
                                                  });
            m_categoryLookup.DisplayMember = "Localized";
            m_categoryLookup.Name = "m_categoryLookup";
            m_categoryLookup.NoneText = "Unknown";
            m_categoryLookup.ValueMember = "StringID";
            m_categoryLookup.View = repositoryItemGridLookUpEdit1View;
            // 
            // repositoryItemGridLookUpEdit1View
            // 
            repositoryItemGridLookUpEdit1View.EmptyMessage = "There is no data available for this view.";
            repositoryItemGridLookUpEdit1View.FocusRectStyle = DrawFocusRectStyle.RowFocus;
            repositoryItemGridLookUpEdit1View.GroupEnabled = true;
            repositoryItemGridLookUpEdit1View.KeyFieldName = "";
            repositoryItemGridLookUpEdit1View.Name = "repositoryItemGridLookUpEdit1View";
            repositoryItemGridLookUpEdit1View.OptionsSelection.EnableAppearanceFocusedCell = false;
            repositoryItemGridLookUpEdit1View.OptionsView.ShowGroupPanel = false;
            repositoryItemGridLookUpEdit1View.RetrievingMessage = "Retrieving Information...";
            repositoryItemGridLookUpEdit1View.SearchMode = false;
            repositoryItemGridLookUpEdit1View.ShowRetrievingMessage = false;
            // 
            // m_textColumn
            // 
            resources.ApplyResources(m_textColumn, "m_textColumn");
            m_textColumn.ColumnEdit = m_textMemo;
            m_textColumn.FieldName = "Text";
            m_textColumn.Name = "m_textColumn";
            m_textColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
            m_textColumn.OptionsColumn.AllowMerge = DefaultBoolean.False;
            m_textColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
            m_textColumn.OptionsColumn.ReadOnly = true;
            m_textColumn.OptionsFilter.AllowFilter = false;
            m_textColumn.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
            // 
            // m_textMemo
            // 
            m_textMemo.Appearance.BackColor = ((Color) (resources.GetObject("m_textMemo.Appearance.BackColor")));
            m_textMemo.Appearance.ForeColor = ((Color) (resources.GetObject("m_textMemo.Appearance.ForeColor")));
            m_textMemo.Appearance.Options.UseBackColor = true;
            m_textMemo.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(m_textMemo, "m_textMemo");
            m_textMemo.Buttons.AddRange(new EditorButton[]
                                            {
                                                new EditorButton(
                                                    ((ButtonPredefines) (resources.GetObject("m_textMemo.Buttons"))))
                                            });
            m_textMemo.Name = "m_textMemo";
            m_textMemo.Parent = null;
            m_textMemo.PopupFormSize = new Size(300, 300);
            m_textMemo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            m_textMemo.ShowIcon = false;
            // 
            // m_severityColumn
            // 
            resources.ApplyResources(m_severityColumn, "m_severityColumn");
            m_severityColumn.ColumnEdit = m_severityImageCombo;
            m_severityColumn.FieldName = "SeverityStringID";
            m_severityColumn.Name = "m_severityColumn";
            m_severityColumn.OptionsColumn.AllowEdit = false;
            m_severityColumn.OptionsColumn.AllowGroup = DefaultBoolean.True;
            m_severityColumn.OptionsColumn.AllowMerge = DefaultBoolean.False;
            m_severityColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
            m_severityColumn.OptionsColumn.ReadOnly = true;
            // 
            // m_severityImageCombo
            // 
            resources.ApplyResources(m_severityImageCombo, "m_severityImageCombo");
            m_severityImageCombo.Buttons.AddRange(new EditorButton[]
                                                      {
                                                          new EditorButton(
                                                              ((ButtonPredefines) (resources.GetObject("m_severityImageCombo.Buttons"))))
                                                      });
            m_severityImageCombo.LargeImages = m_messageIcons;
            m_severityImageCombo.Name = "m_severityImageCombo";
            m_severityImageCombo.SmallImages = m_messageIcons;
            // 
            // m_messageIcons
            // 
            m_messageIcons.ImageStream = ((ImageCollectionStreamer) (resources.GetObject("m_messageIcons.ImageStream")));
            // 
            // m_statusIcons
            // 
            m_statusIcons.ImageStream = ((ImageCollectionStreamer) (resources.GetObject("m_statusIcons.ImageStream")));
            // 
            // gridView5
            // 
            gridView5.Columns.AddRange(new GridColumn[]
                                           {
                                               gridColumn17,
                                               gridColumn18,
                                               gridColumn19
                                           });
            gridView5.EmptyMessage = "There is no data available for this view.";
            gridView5.GroupEnabled = true;
            gridView5.KeyFieldName = "";
            gridView5.Name = "gridView5";
            gridView5.OptionsView.AllowCellMerge = true;
            gridView5.RetrievingMessage = "Retrieving Information...";
            gridView5.SearchMode = false;
            gridView5.ShowRetrievingMessage = false;
            // 
            // gridColumn17
            // 
            resources.ApplyResources(gridColumn17, "gridColumn17");
            gridColumn17.FieldName = "PrintedPageNumber";
            gridColumn17.Name = "gridColumn17";
            gridColumn17.OptionsColumn.AllowMerge = DefaultBoolean.False;
            gridColumn17.OptionsColumn.ReadOnly = true;
            // 
            // gridColumn18
            // 
            resources.ApplyResources(gridColumn18, "gridColumn18");
            gridColumn18.FieldName = "LabelNumber";
            gridColumn18.Name = "gridColumn18";
            gridColumn18.OptionsColumn.AllowMerge = DefaultBoolean.False;
            gridColumn18.OptionsColumn.ReadOnly = true;
            // 
            // gridColumn19
            // 
            resources.ApplyResources(gridColumn19, "gridColumn19");
            gridColumn19.ColumnEdit = m_labelPreviewChildGridItem;
            gridColumn19.FieldName = "Image";
            gridColumn19.Name = "gridColumn19";
            gridColumn19.OptionsColumn.AllowMerge = DefaultBoolean.False;
            gridColumn19.OptionsColumn.ReadOnly = true;
            gridColumn19.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
            // 
            // m_labelPreviewChildGridItem
            // 
            resources.ApplyResources(m_labelPreviewChildGridItem, "m_labelPreviewChildGridItem");
            m_labelPreviewChildGridItem.Buttons.AddRange(new EditorButton[]
                                                             {
                                                                 new EditorButton()
                                                             });
            m_labelPreviewChildGridItem.Name = "m_labelPreviewChildGridItem";
            m_labelPreviewChildGridItem.PopupFormSize = new Size(400, 600);
            m_labelPreviewChildGridItem.ReadOnly = true;
            m_labelPreviewChildGridItem.ShowDropDown = ShowDropDown.Never;
            m_labelPreviewChildGridItem.SizeMode = PictureSizeMode.Squeeze;
            // 
            // m_maestroPrintSystem1
            // 
            m_maestroPrintSystem1.Links.AddRange(new object[]
                                                     {
                                                         m_maestroPrintableComponentLink1
                                                     });
            // 
            // m_maestroPrintableComponentLink1
            // 
            m_maestroPrintableComponentLink1.ImageCollection.ImageStream =
                ((ImageCollectionStreamer) (resources.GetObject("m_maestroPrintableComponentLink1.ImageCollection.ImageStream")));
            m_maestroPrintableComponentLink1.PrintingSystem = m_maestroPrintSystem1;
            m_maestroPrintableComponentLink1.PrintingSystemBase = m_maestroPrintSystem1;
            // 
            // PrintJobsDetails
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(m_tabs);
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            LookAndFeel.SkinName = "Office 2007 Blue";
            Name = "PrintJobsDetails";
            ((ISupportInitialize) (m_tabs)).EndInit();
            m_tabs.ResumeLayout(false);
            xtraTabPage1.ResumeLayout(false);
            ((ISupportInitialize) (barManager1)).EndInit();
            ((ISupportInitialize) (m_toolbarIcons)).EndInit();
            xtraTabPage2.ResumeLayout(false);
            ((ISupportInitialize) (m_printEventsGrid)).EndInit();
            ((ISupportInitialize) (m_printEventGridView)).EndInit();
            ((ISupportInitialize) (repositoryItemTimeEdit2)).EndInit();
            ((ISupportInitialize) (repositoryItemTimeEdit4)).EndInit();
            ((ISupportInitialize) (m_categoryLookup)).EndInit();
            ((ISupportInitialize) (repositoryItemGridLookUpEdit1View)).EndInit();
            ((ISupportInitialize) (m_textMemo)).EndInit();
            ((ISupportInitialize) (m_severityImageCombo)).EndInit();
            ((ISupportInitialize) (m_messageIcons)).EndInit();
            ((ISupportInitialize) (m_statusIcons)).EndInit();
            ((ISupportInitialize) (gridView5)).EndInit();
            ((ISupportInitialize) (m_labelPreviewChildGridItem)).EndInit();
            ((ISupportInitialize) (m_maestroPrintSystem1)).EndInit();
            ((ISupportInitialize) (m_maestroPrintableComponentLink1.ImageCollection)).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
