/*
 * Runs a tabbed dialog for setting up the log database, its maintenance plans and its data
 * service, with each tab holding one control that implements ILogDBSetupTabPage. When the form is
 * first shown it checks the edition, connects through a ServiceClientHelper and checks
 * permissions, then either goes read-only or runs the database wizard before Reload initialises
 * the tabs. A background TemplateThread then calls Execute, which polls service, connection,
 * maintenance and server-time data into shared objects guarded by locks. The tab controls read
 * snapshots through the Get* and To* methods. LaunchWizard starts the wizard as a separate
 * process, and the Application.Idle handler finishes the job once that process exits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Diagnostics;
using System.Drawing;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.UI;
using Seagull.Framework.Controls;
using Seagull.Framework.Threading;
using Seagull.Framework.Utility;
using Seagull.Security;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.UI.Properties;


namespace Seagull.BtSystem.Setup
{
  /// <summary>
  /// Summary description for LogDBSetupForm.
  /// </summary>
  public class LogDBSetupForm : FrameworkForm, IThreadWorker
  {
    /// <summary>
    /// Keys read from the connection string through DbConnectionStringBuilder, whose key lookup
    /// ignores case.
    /// </summary>
    internal static readonly String DATA_SOURCE = "data source";
    internal static readonly String INITIAL_CATALOG = "initial catalog";

    /// <summary>
    /// Time in milliseconds allowed for the update thread to stop each time it is stopped.
    /// </summary>
    internal static readonly double ShutdownMsecs = 333;
    /// <summary>
    /// Serves both as the update thread's SyncroTimeout and as the maintenance refresh interval for
    /// a local server.
    /// </summary>
    internal static readonly double UpdateMsecs = 500;
    /// <summary>
    /// Maintenance refresh interval used instead of UpdateMsecs when the connection information
    /// reports a remote server.
    /// </summary>
    internal static readonly double RemoteUpdateMsecs = 5000;

    private ServiceClientHelper m_ClientHelper;
    private String m_MachineName = String.Empty;

    /// <summary>
    /// These four objects are written by the update thread and read from the UI thread; every
    /// access locks the object itself.
    /// </summary>
    private RemoteTimeHelper m_serverTimeHelper = new RemoteTimeHelper();
    private ConnectionInformation m_connInfo = new ConnectionInformation();
    private DbMaintenanceInfo m_maintenanceInfo = new DbMaintenanceInfo();
    private ServiceInformation m_serviceInfo = new ServiceInformation();
    /// <summary>
    /// Kept so Reload can recognise the maintenance tab by name at index 1, and re-insert it after
    /// it has been removed.
    /// </summary>
    private TabPage m_LocalMaintenTabPage;
    private bool m_ReadOnly;
      /// <summary>
      /// While true, Execute refreshes only the service information and skips the connection and
      /// maintenance polls.
      /// </summary>
      private bool m_SuspendDbUpdates;
      /// <summary>
      /// Set only by LaunchWizard; OnApplicationIdle polls it until the process exits and then
      /// clears it.
      /// </summary>
      private Process m_wizardProc;
    private TemplateThread m_updateThread;
    /// <summary>
    /// Created on the first maintenance update with a zero interval; its interval becomes five
    /// minutes after a good time read and thirty seconds after a failed one.
    /// </summary>
    private CountdownInterval m_serverTimeUpdateInterval;
    /// <summary>
    /// Built in the constructor with a zero interval; UpdateMaintenanceInformation sets the real
    /// interval and calls Reset only after a fetch that returns data.
    /// </summary>
    private CountdownInterval m_maintenanceUpdateInterval;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.Button m_SetupHelp;
    private System.Windows.Forms.Button m_SetupCancel;
    private System.Windows.Forms.Button m_SetupOK;
    private System.Windows.Forms.TabControl tcLogDBSetup;
    private System.Windows.Forms.TabPage tpDatabase;
    private System.Windows.Forms.TabPage tpMaintenance;
    private System.Windows.Forms.TabPage tpService;
    private MaintenanceControl maintenanceControl1;
    private ServiceControl serviceControl1;
    private DatabaseControl databaseControl1;

    [DefaultValue(false), Category("Appearance")]
    public bool ReadOnly
    {
      get { return m_ReadOnly; }
      set
        {
        // Only the window title changes here; Reload passes the flag on to each tab page, and the
        // OK handler checks it.
        m_ReadOnly = value;
        if ( m_ReadOnly )
          Text = BtStrings.IDS_SYSTEM_DB_SETUP_READONLY_NAME;
        else
          Text = BtStrings.IDS_SYSTEM_DB_SETUP_NAME;
        }
    }

    #region Base class overrides

    public new String Title { get { return BtStrings.IDS_SYSTEM_DB_SETUP_NAME; } }
    /// <summary>
    /// Relative path; the help handler localises it through HelpUtility, and the constructor hands
    /// it to the maintenance control.
    /// </summary>
    public new String HelpFile { get { return @"Help\BtSystem.Configure.chm"; } }

    #endregion

    #region Public Methods

    internal ServiceClientHelper ClientHelper { get { return m_ClientHelper; } }

    internal Boolean IsConnected
    {
      get
      {
        // Locked because the update thread replaces these values through UpdateValues.
        lock (m_connInfo)
          return m_connInfo.IsConnected;
      }
    }

    internal Boolean IsRemoteServer
    {
      get
      {
        lock (m_connInfo)
          return m_connInfo.IsRemote;
      }
    }

        internal bool SuspendDbUpdates
        {
            // Write-only; it takes effect on the next Execute pass of the update thread.
            set { m_SuspendDbUpdates = value; }
        }

        public LogDBSetupForm()
    {
      Font = SystemFonts.DialogFont;

      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      m_MachineName = Utils.LocalMachineName.ToLowerInvariant();
      m_LocalMaintenTabPage = tpMaintenance;
      Icon = Resources.Database_Setup;
      // Zero opacity plus Hide keeps the dialog invisible until the Shown handler decides whether
      // a wizard runs first.
      Opacity = 0;
      Hide();

      DoubleBuffered = true;

      // Makes the form the parent of messages sent through the named trace listener, if that
      // listener is registered.
      SeagullMessageTraceListener listener = LogPublisher.FindListener(Program.SeagullListenerName) as SeagullMessageTraceListener;
      if ( listener != null )
        listener.ParentForm = this;

      m_maintenanceUpdateInterval = CountdownInterval.FromMilliseconds(0);
      m_maintenanceUpdateInterval.ManualReset = true;

      // Relies on the designer layout that puts the maintenance control on tab index 1.
      MaintenanceControl control = GetMaintenanceTabControl();
      if ( control != null )
        control.HelpFile = HelpFile;

      // The thread is only built here; the Shown handler starts it after Reload.
      PrepareUpdateThread();
    }

    public void GetConnectionInfo(ConnectionInformation connInfo)
    {
      // Copies under the lock, so the caller gets a consistent snapshot and does not hold the lock
      // afterwards.
      lock (m_connInfo)
        connInfo.CopyVitals(m_connInfo);
    }

    public void GetMaintenanceInfo(DbMaintenanceInfo maintInfo)
    {
      lock (m_maintenanceInfo)
        maintInfo.CopyVitals(m_maintenanceInfo);
    }

    public void GetServiceInfo(ServiceInformation servInfo)
    {
      lock (m_serviceInfo)
        servInfo.CopyVitals(m_serviceInfo);
    }

    /// Convert a value in remote UTC to this machine's UTC time
    public DateTime ToLocalUTC(DateTime remoteUTC)
    {
      DateTime result;

      // The update thread refreshes this helper with server times at most every thirty seconds, so
      // every conversion takes the same lock.
      lock (m_serverTimeHelper)
        result = m_serverTimeHelper.ToLocalUTC(remoteUTC);

      return result;
    }

    /// Convert a value in remote time to this machine's local time
    public DateTime ToLocalTime(DateTime remoteTime)
    {
      DateTime result;

      lock (m_serverTimeHelper)
        result = m_serverTimeHelper.ToLocalTime(remoteTime);

      return result;
    }

    /// Convert a value in this machine's local time to remote time
    public DateTime ToRemoteTime(DateTime localTime)
    {
      DateTime result;

      lock (m_serverTimeHelper)
        result = m_serverTimeHelper.ToRemoteTime(localTime);

      return result;
    }

    public void PrepareWizardParams(List<string> wizParams, bool bUpgrade)
    {
      // Example: with culture "de-DE", upgrade requested and maintenance enabled, the list becomes
      // "/Language=de-DE", "/ParentHWND=<handle>", "/Upgrade", "/EnableMaintenance=true". The
      // language argument is left out when the culture name is empty, as for the invariant
      // culture.
      wizParams.Clear();

      if ( !String.IsNullOrEmpty(Thread.CurrentThread.CurrentUICulture.Name) )
        wizParams.Add("/Language=" + Thread.CurrentThread.CurrentUICulture.Name);
      wizParams.Add("/ParentHWND=" + Handle.ToInt32().ToString());
      if ( bUpgrade )
        wizParams.Add("/Upgrade");
      if ( m_ClientHelper.MaintenanceEnabled )
        wizParams.Add("/EnableMaintenance=true");
      else
        wizParams.Add("/EnableMaintenance=false");
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// Form opens.
    /// </summary>
    private void LogDBSetupForm_Shown(object sender, EventArgs e)
    {
      // The checks below run in order: edition, connection, then permission. A failure in either
      // of the first two closes the dialog before anything is shown.
      ReadOnly = false;

      // Stops a running update thread so that the connection can be rebuilt without the worker
      // using the old helper.
      if ( !DesignMode && m_updateThread.IsAlive )
        m_updateThread.Stop(TimeSpan.FromMilliseconds(ShutdownMsecs));

      if ( !MaintenanceHelper.IsRequiredEdition() )
      {
        Close();
        return;
      }

      // Create and test the ServiceClientHelper connection object.
      if ( !ConnectToClientHelper() )
      {
        Close();
        return;
      }

      string requiredPermission = String.Empty;
      string requiredApplication = String.Empty;
      if ( !MaintenanceHelper.HasAdministerPermission(out requiredPermission, out requiredApplication) )
      {
        SeagullMessage.Show(SeagullMessage.MsgNum.IDS_INSUFFICIENT_PRIVS_E1107, WindowsIdentity.GetCurrent().Name, requiredPermission, requiredApplication);
        // Without administer permission the wizard is skipped and the dialog is shown read-only at
        // once; RunWizard makes the form visible on the other path.
        ReadOnly = true;
        if ( Opacity == 0 )
        {
          Opacity = 1;
          Show();
        }
      }
      else
        RunWizard();

      // Runs after the permission decision, so every tab receives the final ReadOnly value and the
      // new connection.
      Reload();

      if ( !DesignMode )
        m_updateThread.Start();

      // The idle handler watches for a wizard started later by LaunchWizard.
      Application.Idle += new EventHandler(OnApplicationIdle);
    }

    /// <summary>
    /// Form closes
    /// </summary>
    private void LogDBSetupForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      // A new delegate for the same target and method compares equal, so this removes the handler
      // added in Shown.
      Application.Idle -= new EventHandler(OnApplicationIdle);

      if ( !DesignMode && m_updateThread != null )
        m_updateThread.Stop(TimeSpan.FromMilliseconds(ShutdownMsecs));
    }

    private void tcLogDBSetup_SelectedIndexChanged(object sender, EventArgs e)
    {
      TabPage tp = tcLogDBSetup.SelectedTab;
      // Pages are expected to hold exactly one setup control; other pages are ignored.
      if ( tp.Controls.Count == 1 )
      {
        ILogDBSetupTabPage ldbsTabPage = tp.Controls[0] as ILogDBSetupTabPage;
        if ( ldbsTabPage != null )
          ldbsTabPage.Active(true);
      }
    }

    private void tcLogDBSetup_Deselecting(object sender, TabControlCancelEventArgs e)
    {
      TabPage tp = tcLogDBSetup.SelectedTab;
      if ( tp.Controls.Count == 1 )
      {
        ILogDBSetupTabPage ldbsTabPage = tp.Controls[0] as ILogDBSetupTabPage;
        // Cancelling the event keeps the user on a page whose IsValid check fails.
        if ( !ldbsTabPage.IsValid() )
        {
          e.Cancel = true;
          return;
        }
        ldbsTabPage.Active(false);
      }
    }

    private void m_SetupOK_Click(object sender, EventArgs e)
    {
      // In read-only mode nothing is saved or submitted.
      if ( m_ReadOnly )
      {
        DialogResult = DialogResult.OK;
        Close();
        return;
      }

      // All pages are validated before any page is saved, so a single invalid page leaves every
      // page unsaved and the dialog open.
      foreach (TabPage tp in tcLogDBSetup.TabPages)
      {
        if ( tp.Controls.Count == 1 )
        {
          ILogDBSetupTabPage ldbsTabPage = tp.Controls[0] as ILogDBSetupTabPage;
          if ( !ldbsTabPage.IsValid() )
            return;
        }
      }

      // Save info from each control
      foreach (TabPage tp in tcLogDBSetup.TabPages)
      {
        if ( tp.Controls.Count == 1 )
        {
          ILogDBSetupTabPage ldbsTabPage = tp.Controls[0] as ILogDBSetupTabPage;
          if ( ldbsTabPage != null )
            ldbsTabPage.Save();
        }
      }

      // Write the settings to the DataService's config file
      if ( m_ClientHelper.SubmitServiceProperties() )
      {
        if ( m_ClientHelper.DataServiceConnection != null )
        {
          Exception ex = null;
          m_ClientHelper.DataServiceConnection.RefreshMaintenancePlans(false, ref ex);
        }
        DialogResult = DialogResult.OK;
      }
      else
        SeagullMessage.Show(SeagullMessage.MsgNum.IDS_LOG_DATABASE_SERIALIZATION_E1086, BtStrings.IDS_SYSTEM_DB_SETUP_NAME, BtStrings.IDS_DATASERVICE_NAME);
      // Reached on success and on failure alike; the connection is dropped and the dialog closes
      // in both cases.
      m_ClientHelper.DataServiceConnection.Disconnect();
      Close();
    }

    private void m_SetupCancel_Click(object sender, EventArgs e)
    {
      // Each page discards its pending edits; the designer already gives this button
      // DialogResult.Cancel.
      foreach (TabPage tp in tcLogDBSetup.TabPages)
      {
        if ( tp.Controls.Count == 1 )
        {
          ILogDBSetupTabPage ldbsTabPage = tp.Controls[0] as ILogDBSetupTabPage;
          if ( ldbsTabPage != null )
            ldbsTabPage.CancelSave();
        }
      }

      m_ClientHelper.DataServiceConnection.Disconnect();

      Close();
    }

        private void m_SetupHelp_Click(object sender, EventArgs e)
        {
            String file = HelpUtility.GetLocalizedHelpFilePath(HelpFile);
            String topic;
            TabPage tp = tcLogDBSetup.SelectedTab;
            // The topic is chosen from the selected tab's Name; any unknown tab falls back to the
            // introduction topic.
            switch (tp.Name)
            {
                case "tpDatabase":
                    topic = "HIDD_LogDatabase_Database.htm";
                    break;
                case "tpMaintenance":
                    topic = "HIDD_LogDatabase_Maintenance.htm";
                    break;
                case "tpService":
                    topic = "HIDD_LogDatabase_Service.htm";
                    break;
                default:
                    topic = "Introduction.htm";
                    break;
            }
            if (!UiHelper.ShowHelpFileWithTopic(this, file, topic))
                SeagullMessage.Show(SeagullMessage.MsgNum.IDS_HELP_FILE_NOT_FOUND_E1058, file);
        }

    private void LogDBSetupForm_HelpButtonClicked(object sender, CancelEventArgs e)
    {
      // The title-bar help button and F1 both reuse the Help button's handler.
      m_SetupHelp_Click(sender, e);
    }

    private void LogDBSetupForm_HelpRequested(object sender, HelpEventArgs hlpevent)
    {
      m_SetupHelp_Click(sender, hlpevent);
    }

    private void OnApplicationIdle(object sender, EventArgs e)
    {
      // Idle fires on the UI thread whenever the message queue empties, so this returns at once
      // until a launched wizard has exited.
      if ( m_wizardProc == null || !m_wizardProc.HasExited )
        return;

      m_wizardProc.Close();
      m_wizardProc = null;

      // Create and test the ServiceClientHelper connection object.
      if ( !ConnectToClientHelper() )
      {
        Close();
        return;
      }

      // Clearing drops stale values so readers do not see the old database until the new thread
      // reports.
      lock (m_connInfo)
        m_connInfo.Clear();

      Reload();

      // A new thread is built rather than restarting the one LaunchWizard stopped.
      PrepareUpdateThread();
      m_updateThread.Start();

      // Undoes the disabled state and wait cursor that LaunchWizard set.
      Enabled = true;
      Cursor = Cursors.Default;
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Grows the form and tab control by the largest amount any page's child exceeds its page, then
    /// centres each child. Example: pages of 400x300 holding 460x280 and 380x330 give +60 wide and
    /// +30 high; the first child then sits at Left (400+60-460)/2=0 and Top (300+30-280)/2=25. The
    /// deltas start at zero, so the form never shrinks, and every page must have a child at index
    /// 0.
    /// </summary>
    private void adjustTabPage()
    {
      int wdepsilon = 0;
      int htdelta = 0;
      int i;

      SuspendLayout();
      tcLogDBSetup.SuspendLayout();
      for (i = 0; i < tcLogDBSetup.TabPages.Count; i++ )
      {
        TabPage tp = tcLogDBSetup.TabPages[i];
        wdepsilon = Math.Max(tp.Controls[0].Width - tp.Width, wdepsilon);
        htdelta = Math.Max(tp.Controls[0].Height - tp.Height, htdelta);
      }
      Width += wdepsilon;
      tcLogDBSetup.Width += wdepsilon;
      Height += htdelta;
      tcLogDBSetup.Height += htdelta;

      for (i = 0; i < tcLogDBSetup.TabPages.Count; i++ )
      {
        TabPage tp = tcLogDBSetup.TabPages[i];
        tp.Controls[0].Left = (tp.Width + wdepsilon - tp.Controls[0].Width) / 2;
        tp.Controls[0].Top = (tp.Height + htdelta - tp.Controls[0].Height) / 2;
      }
      tcLogDBSetup.ResumeLayout();
      ResumeLayout();
    }

    private void Reload()
    {
      // Read before the tabs change, from the connection's settings and connection string.
      bool bMaintEnabled = IsMaintenanceEnabled();

      // Show or activate the Maintenance tabpage
      if ( !tcLogDBSetup.Contains(tpMaintenance) )
        tcLogDBSetup.TabPages.Insert(1, tpMaintenance);
      // If index 1 holds the maintenance page with its single control, that control is enabled
      // only when the database is configured; otherwise the page is removed.
      if ( tcLogDBSetup.TabPages[1].Name == m_LocalMaintenTabPage.Name
        && tcLogDBSetup.TabPages[1].Controls.Count == 1 )
      {
        MaintenanceControl mc = tcLogDBSetup.TabPages[1].Controls[0] as MaintenanceControl;
        if ( mc != null )
        {
          mc.Enabled = bMaintEnabled;
          mc.MaintenanceEnabled = bMaintEnabled;
        }
      }
      else
        tcLogDBSetup.TabPages.Remove(tpMaintenance);

      adjustTabPage();

      for (int i = 0; i < tcLogDBSetup.TabPages.Count; i++ )
      {
        TabPage page = tcLogDBSetup.TabPages[i];
        if ( page.Controls.Count == 1 )
        {
          ILogDBSetupTabPage ldbsTabPage = page.Controls[0] as ILogDBSetupTabPage;
          if ( ldbsTabPage != null )
          {
            // Init gives each page this form so it can pull connection, maintenance and service
            // snapshots.
            ldbsTabPage.Init(this);
            ldbsTabPage.ReadOnly = m_ReadOnly;
            if ( i == 0 )
              ldbsTabPage.Active(true);
          }
        }
      }
      // Always returns the user to the first tab, which was activated just above.
      tcLogDBSetup.SelectedIndex = 0;
    }

    private bool IsMaintenanceEnabled()
    {
      bool bEnabled = false;
  
      // Maintenance is reported enabled only when tab 0 holds a DatabaseControl and the database
      // is configured.
      DatabaseControl dbControl = GetDatabaseTabControl();

      if ( null != dbControl )
      {
        bEnabled = IsDatabaseConfigured();
      }
      return bEnabled;

    }

    private MaintenanceControl GetMaintenanceTabControl()
    {
      // Both lookups depend on fixed tab indexes; a page with no child makes the indexer throw
      // rather than return null.
      return tcLogDBSetup.TabPages[1].Controls[0] as MaintenanceControl;
    }

    private DatabaseControl GetDatabaseTabControl()
    {
      return tcLogDBSetup.TabPages[0].Controls[0] as DatabaseControl;
    }

    private void RunWizard()
    {
      bool bUpgrade;
      // A wizard run is needed when the database is not configured, or when it is configured and
      // the user accepts an upgrade.
      bool bOkContinue = UpgradeTest(out bUpgrade);
      if ( !bOkContinue || bUpgrade )
      {
        Opacity = 0;
        // On Windows major version 6 and later the form is hidden as well as made transparent.
        if ( Environment.OSVersion.Version.Major >= 6 )
          Hide();

        // Prepare the command parameters
        try
        {
          List<string> wizParams = new List<string>();
          PrepareWizardParams(wizParams, bUpgrade);

          SeagullAppManager.RunDatabaseWizard(wizParams.ToArray());
          // After the wizard returns, the helper is rebuilt; failure closes the dialog.
          if ( !ConnectToClientHelper() )
          {
            Close();
            return;
          }
        }
        catch (SeagullMessageException ex)
        {
          // Wizard errors are reported with their parameters when any are given; the form is still
          // shown afterwards.
          if ( ex.Parameters.Length > 0 )
            SeagullMessage.Show(ex.MsgNum, ex.Parameters);
          else
            SeagullMessage.Show(ex.MsgNum);
        }
      }

      // Makes the form visible whether or not the wizard ran.
      if ( Opacity == 0 )
      {
        Opacity = 1;
        Show();
      }
    }

    /// <summary>
    /// Starts the wizard without waiting: the form is disabled and polling stops, then
    /// OnApplicationIdle restores both once the process exits.
    /// </summary>
    internal void LaunchWizard()
    {
      Enabled = false;
      Cursor = Cursors.WaitCursor;

      m_updateThread.Stop(TimeSpan.FromMilliseconds(ShutdownMsecs));

      bool bUpgrade = false;
      // Prepare the command parameters
      try
      {
        List<string> wizParams = new List<string>();
        PrepareWizardParams(wizParams, bUpgrade);
        m_wizardProc = SeagullAppManager.LaunchDatabaseWizardProcess(wizParams.ToArray());
      }
      catch (SeagullMessageException ex)
      {
        if ( ex.Parameters.Length > 0 )
          SeagullMessage.Show(ex.MsgNum, ex.Parameters);
        else
          SeagullMessage.Show(ex.MsgNum);
      }

      // A null process means the launch failed or threw, so the form is enabled again at once.
      if ( m_wizardProc == null )
      {
        Enabled = true;
        Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Returns whether the database is configured. bUpgrade is true only when it is configured, an
    /// upgrade is required and the user answers Yes; a No answer shows a rollback warning and
    /// leaves bUpgrade false.
    /// </summary>
    private bool UpgradeTest(out bool bUpgrade)
    {
      bool bResult = IsDatabaseConfigured();
      bUpgrade = false;

      if ( bResult && m_ClientHelper.IsDbUpgradeRequired(null) )
      {
        if ( DialogResult.Yes == SeagullMessage.Show(SeagullMessage.MsgNum.IDS_LOG_DATABASE_UPGRADE_QRY1104, BtStrings.IDS_SYSTEM_DATABASE) )
          bUpgrade = true;
        else
          SeagullMessage.Show(SeagullMessage.MsgNum.IDS_LOG_DATABASE_UPGRADE_ROLLBACK_W1105, BtStrings.IDS_SYSTEM_DATABASE);
      }

      return bResult;
    }
 
    private bool ConnectToClientHelper()
    {
      // Each call replaces the helper, so any earlier connection object is dropped.
      m_ClientHelper = null;

      m_ClientHelper = new ServiceClientHelper();
      // A connection counts only if Connect succeeds and the data service returns options.
      if ( !m_ClientHelper.Connect() || null == m_ClientHelper.DataServiceConnection.GetDataServiceOptions(false, -1) )
      {
        // The message names the local machine when the host is localhost, and the host's full name
        // otherwise.
        if ( m_ClientHelper.Host.Name.EqualInvariantCultureIgnoreCase(ConnectionInformation.LOCALHOST) )
          SeagullMessage.Show(SeagullMessage.MsgNum.IDS_RPC_NO_CONNECTION_E1008, UiHelper.AppName, BtStrings.IDS_DATASERVICE_NAME, Utils.LocalMachineName);
        else
          SeagullMessage.Show(SeagullMessage.MsgNum.IDS_RPC_NO_CONNECTION_E1009, UiHelper.AppName, BtStrings.IDS_DATASERVICE_NAME, m_ClientHelper.Host.GetFullName());
        return false;
      }

      return true;
    }

    /// <summary>
    /// True only when the helper connects, its settings report SystemDbIsSetup and the connection
    /// string has a non-empty data source and initial catalog. Example: "Data Source=srv;Initial
    /// Catalog=" has an empty catalog and yields false. A missing helper or a failed Connect also
    /// yields false.
    /// </summary>
    private bool IsDatabaseConfigured()
    {
      if ( null == m_ClientHelper || null == m_ClientHelper.DataServiceConnection )
        return false;

      bool bEnabled = false;
      String dataSource = String.Empty;
      String initialCatalog = String.Empty;

      if ( m_ClientHelper.Connect() && m_ClientHelper.Contract != null )
      {
        if ( m_ClientHelper.Settings != null )
          bEnabled = m_ClientHelper.Settings.SystemDbIsSetup;
        if ( m_ClientHelper.ConnectionStr != null )
        {
          DbConnectionStringBuilder bldr = new DbConnectionStringBuilder();
          bldr.ConnectionString = m_ClientHelper.ConnectionStr;
          if ( bldr.ContainsKey(DATA_SOURCE) )
            dataSource = bldr[DATA_SOURCE] as String;
          if ( bldr.ContainsKey(INITIAL_CATALOG) )
            initialCatalog = bldr[INITIAL_CATALOG] as String;
          if ( String.IsNullOrEmpty(dataSource) || String.IsNullOrEmpty(initialCatalog) )
            bEnabled = false;
        }
        else
          bEnabled = false;
      }

      return bEnabled;
    }

    private bool HasAdministerPermission(out String permission, out String application)
    {
      bool bPass;
      using (SecurityManager security = new SecurityManager())
      {
        bool _unused;
        IntPtr owner = Application.OpenForms.Count == 0 ? IntPtr.Zero : Application.OpenForms[0].Handle;
        bPass = security.HasPermission(SecurityPermission.Administer, owner, false, out _unused /* in this instance we don't care about the readonly pref or the reason */);
      }

      if ( !bPass )
      {
        permission = SecurityManager.SecurityPermissionText(SecurityPermission.Administer);
        application = SecurityManager.SecurityApplicationText(SecurityApplication.Setup);
      }
      else
      {
        permission = String.Empty;
        application = String.Empty;
      }

      return bPass;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if ( disposing )
      {
        if ( components != null )
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #endregion

    #region TemplateThread Worker

    public bool NeedsReset { get { return false; } }

    public bool Initialize(TemplateThread context) { return true; }
    /// <summary>
    /// Called through IThreadWorker by the update thread, not on the UI thread; a null context
    /// makes it return false.
    /// </summary>
    public bool Execute(TemplateThread context)
    {
      if ( context == null )
        return false;

      // Service status is refreshed even while database updates are suspended.
      UpdateServiceInformation();
        if (m_SuspendDbUpdates)
            return true;
      UpdateConnectionInfo();
      UpdateMaintenanceInformation();

      return true;
    }
    public bool Reset(TemplateThread context) { return false; }
    public bool Shutdown(TemplateThread context) { return true; }
    public void OnException(Exception ex) { }

    /// <summary>
    /// Stops and discards any earlier thread before building a new one, so at most one worker uses
    /// this form.
    /// </summary>
    private void PrepareUpdateThread()
    {
      if ( m_updateThread != null )
      {
        m_updateThread.Stop(TimeSpan.FromMilliseconds(ShutdownMsecs));
        m_updateThread = null;
      }

      m_updateThread = new TemplateThread();
      m_updateThread.Worker = this;
      // Marked as a background thread; UpdateMsecs becomes its SyncroTimeout.
      m_updateThread.IsBackground = true;
      m_updateThread.SyncroTimeout = TimeSpan.FromMilliseconds(UpdateMsecs);
    }

    private void UpdateConnectionInfo()
    {
      if ( null == m_ClientHelper || null == m_ClientHelper.DataServiceConnection )
        return;

      // These defaults are what reach m_connInfo when Connect fails: empty names, unknown setup
      // and version, and NotConnected.
      bool? bSetup = null;
      float? version = null;
      ConnectionStatus connStatus = ConnectionStatus.NotConnected;

      String dataSource = "";
      String initialCatalog = "";

      if ( m_ClientHelper.Connect() && m_ClientHelper.Contract != null )
      {
        m_ClientHelper.GetDatabaseVersion();
        if ( m_ClientHelper.Contract.Database != null && !String.IsNullOrEmpty(m_ClientHelper.Contract.Database.Version) )
        {
          try
          {
            // The version string is divided by 100, so "750" becomes 7.5; a FormatException leaves
            // the version unknown.
            version = float.Parse(m_ClientHelper.Contract.Database.Version) / 100;
          }
          catch (FormatException)
          {
            version = null;
          }
        }
        if ( m_ClientHelper.Settings != null )
        {
          /* just because they said its setup doesn't mean it actually is */
            bSetup = m_ClientHelper.Settings.SystemDbIsSetup;
            bool emptyDB;
            // Connected is reported only when the settings claim setup and a real access test
            // against the connection string passes; the emptyDB output is not used.
            if (bSetup.HasValue && bSetup.Value && m_ClientHelper.TestDbAccess(m_ClientHelper.ConnectionStr, out emptyDB))
              connStatus = ConnectionStatus.Connected;
        }
        if ( m_ClientHelper.ConnectionStr != null )
        {
          DbConnectionStringBuilder bldr = new DbConnectionStringBuilder();
          bldr.ConnectionString = m_ClientHelper.ConnectionStr;
          if ( bldr.ContainsKey(DATA_SOURCE) )
            dataSource = bldr[DATA_SOURCE] as String;
          if ( bldr.ContainsKey(INITIAL_CATALOG) )
            initialCatalog = bldr[INITIAL_CATALOG] as String;
        }
      }
      // All values are written in one locked call, so readers never see a mix of old and new
      // fields.
      lock (m_connInfo)
        m_connInfo.UpdateValues(dataSource, initialCatalog, bSetup, version, connStatus);
    }

    private void UpdateMaintenanceInformation()
    {
      DbMaintenanceInfo planInfo = new DbMaintenanceInfo();
      Exception ex = null;

      // Update maintenance info at the maintenance update interval
      if ( m_maintenanceUpdateInterval.Expired )
      {
        // With no data service connection, the empty DbMaintenanceInfo created above is copied in;
        // a null fetch result returns early and also skips the time update.
        if ( m_ClientHelper.DataServiceConnection != null )
          planInfo = m_ClientHelper.DataServiceConnection.GetScheduledPlanInfo(0, 120, ref ex);
        if ( planInfo == null )
          return;

        // Tell the Maintenance control to update its data
        lock (m_maintenanceInfo)
          m_maintenanceInfo.CopyVitals(planInfo);

        // The next fetch uses 5000 ms for a remote server and 500 ms for a local one.
        double interval = IsRemoteServer ? RemoteUpdateMsecs : UpdateMsecs;
        m_maintenanceUpdateInterval.Interval = TimeSpan.FromMilliseconds(interval);
        m_maintenanceUpdateInterval.Reset();
      }

      if ( m_serverTimeUpdateInterval == null )
        m_serverTimeUpdateInterval = CountdownInterval.FromSeconds(0);

      // Update client and server times at the server time update interval
      if ( m_ClientHelper.DataServiceConnection != null
        && m_serverTimeUpdateInterval.Expired )
      {
        DateTime svrNow;
        DateTime absNow;

        m_ClientHelper.DataServiceConnection.GetMaintenanceServerTimes(out svrNow, out absNow, ref ex);
        // DateTime.MinValue signals a failed read: a good read schedules the next one in five
        // minutes, a failed read retries in thirty seconds.
        if ( svrNow != DateTime.MinValue )
        {
          lock (m_serverTimeHelper)
            m_serverTimeHelper.Update(svrNow, absNow);

          m_serverTimeUpdateInterval.Interval = TimeSpan.FromMinutes(5);
        }
        else
          m_serverTimeUpdateInterval.Interval = TimeSpan.FromSeconds(30);
      }
    }

    private void UpdateServiceInformation()
    {
      /* this is not foolproof */
      ServiceStatus status = ServiceStatus.Stopped;
      String version = String.Empty;
      String serviceAcct = String.Empty;

      // The service is reported Running only when settings come back; otherwise it is Stopped,
      // with an empty version and account.
      DataServiceSettings settings = m_ClientHelper.GetLatestSettings();
      if ( settings != null )
      {
        version = settings.ServiceVersion;
        serviceAcct = settings.ServiceAccount;
        status = ServiceStatus.Running;
      }

      lock (m_serviceInfo)
        m_serviceInfo.UpdateValues(BtStrings.IDS_DATASERVICE_NAME, version, status, serviceAcct);
    }
    #endregion
    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(LogDBSetupForm));
      tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
      tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      m_SetupHelp = new System.Windows.Forms.Button();
      m_SetupCancel = new System.Windows.Forms.Button();
      m_SetupOK = new System.Windows.Forms.Button();
      tcLogDBSetup = new System.Windows.Forms.TabControl();
      tpDatabase = new System.Windows.Forms.TabPage();
      databaseControl1 = new DatabaseControl();
      tpMaintenance = new System.Windows.Forms.TabPage();
      maintenanceControl1 = new MaintenanceControl();
      tpService = new System.Windows.Forms.TabPage();
      serviceControl1 = new ServiceControl();
      tableLayoutPanel2.SuspendLayout();
      tableLayoutPanel1.SuspendLayout();
      tcLogDBSetup.SuspendLayout();
      tpDatabase.SuspendLayout();
      tpMaintenance.SuspendLayout();
      tpService.SuspendLayout();
      SuspendLayout();
      // 
      // tableLayoutPanel2
      // 
      resources.ApplyResources(tableLayoutPanel2, "tableLayoutPanel2");
      tableLayoutPanel2.Controls.Add(tableLayoutPanel1, 0, 1);
      tableLayoutPanel2.Controls.Add(tcLogDBSetup, 0, 0);
      tableLayoutPanel2.Name = "tableLayoutPanel2";
      // 
      // tableLayoutPanel1
      // 
      resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
      tableLayoutPanel1.Controls.Add(m_SetupHelp, 3, 0);
      tableLayoutPanel1.Controls.Add(m_SetupCancel, 2, 0);
      tableLayoutPanel1.Controls.Add(m_SetupOK, 1, 0);
      tableLayoutPanel1.Name = "tableLayoutPanel1";
      // 
      // m_SetupHelp
      // 
      resources.ApplyResources(m_SetupHelp, "m_SetupHelp");
      m_SetupHelp.Name = "m_SetupHelp";
      m_SetupHelp.UseVisualStyleBackColor = true;
      m_SetupHelp.Click += new System.EventHandler(m_SetupHelp_Click);
      // 
      // m_SetupCancel
      // 
      m_SetupCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      resources.ApplyResources(m_SetupCancel, "m_SetupCancel");
      m_SetupCancel.Name = "m_SetupCancel";
      m_SetupCancel.UseVisualStyleBackColor = true;
      m_SetupCancel.Click += new System.EventHandler(m_SetupCancel_Click);
      // 
      // m_SetupOK
      // 
      resources.ApplyResources(m_SetupOK, "m_SetupOK");
      m_SetupOK.Name = "m_SetupOK";
      m_SetupOK.UseVisualStyleBackColor = true;
      m_SetupOK.Click += new System.EventHandler(m_SetupOK_Click);
      // 
      // tcLogDBSetup
      // 
      tcLogDBSetup.Controls.Add(tpDatabase);
      tcLogDBSetup.Controls.Add(tpMaintenance);
      tcLogDBSetup.Controls.Add(tpService);
      resources.ApplyResources(tcLogDBSetup, "tcLogDBSetup");
      tcLogDBSetup.Name = "tcLogDBSetup";
      tcLogDBSetup.SelectedIndex = 0;
      tcLogDBSetup.Deselecting += new System.Windows.Forms.TabControlCancelEventHandler(tcLogDBSetup_Deselecting);
      tcLogDBSetup.SelectedIndexChanged += new System.EventHandler(tcLogDBSetup_SelectedIndexChanged);
      // 
      // tpDatabase
      // 
      tpDatabase.Controls.Add(databaseControl1);
      resources.ApplyResources(tpDatabase, "tpDatabase");
      tpDatabase.Name = "tpDatabase";
      tpDatabase.UseVisualStyleBackColor = true;
      // 
      // databaseControl1
      // 
      resources.ApplyResources(databaseControl1, "databaseControl1");
      databaseControl1.Name = "databaseControl1";
      // 
      // tpMaintenance
      // 
      tpMaintenance.Controls.Add(maintenanceControl1);
      resources.ApplyResources(tpMaintenance, "tpMaintenance");
      tpMaintenance.Name = "tpMaintenance";
      tpMaintenance.UseVisualStyleBackColor = true;
      // 
      // maintenanceControl1
      // 
      resources.ApplyResources(maintenanceControl1, "maintenanceControl1");
      maintenanceControl1.Name = "maintenanceControl1";
      // 
      // tpService
      // 
      tpService.Controls.Add(serviceControl1);
      resources.ApplyResources(tpService, "tpService");
      tpService.Name = "tpService";
      tpService.UseVisualStyleBackColor = true;
      // 
      // serviceControl1
      // 
      resources.ApplyResources(serviceControl1, "serviceControl1");
      serviceControl1.Name = "serviceControl1";
      // 
      // LogDBSetupForm
      // 
      AcceptButton = m_SetupOK;
      resources.ApplyResources(this, "$this");
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      CancelButton = m_SetupCancel;
      Controls.Add(tableLayoutPanel2);
      DoubleBuffered = true;
      FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "LogDBSetupForm";
      HelpButtonClicked += new System.ComponentModel.CancelEventHandler(LogDBSetupForm_HelpButtonClicked);
      Shown += new System.EventHandler(LogDBSetupForm_Shown);
      FormClosing += new System.Windows.Forms.FormClosingEventHandler(LogDBSetupForm_FormClosing);
      HelpRequested += new System.Windows.Forms.HelpEventHandler(LogDBSetupForm_HelpRequested);
      tableLayoutPanel2.ResumeLayout(false);
      tableLayoutPanel2.PerformLayout();
      tableLayoutPanel1.ResumeLayout(false);
      tcLogDBSetup.ResumeLayout(false);
      tpDatabase.ResumeLayout(false);
      tpDatabase.PerformLayout();
      tpMaintenance.ResumeLayout(false);
      tpMaintenance.PerformLayout();
      tpService.ResumeLayout(false);
      tpService.PerformLayout();
      ResumeLayout(false);
      PerformLayout();

    }

    #endregion
  }
}
