/*
 * Lets the user switch database maintenance on or off, edit the maintenance schedule, and start a
 * backup, restore, purge or immediate run through the data service, then shows that plan's
 * progress and result. The owning setup form must call Init(LogDBSetupForm) first, because it
 * supplies the client helper that every service call goes through; Active, Save and CancelSave
 * follow as the tab is used. Each action button checks that nothing is already running, then
 * PrepareToRun switches the status panel to its running layout. The action keeps the returned plan
 * id in m_runningPlan and starts a 500 ms timer. On each tick the handler polls the run state, and
 * once the plan is reported as not running it notifies the user, restores the panel and re-enables
 * the buttons. State shared between ticks includes m_operation, m_bCommanded, m_bQueued,
 * m_updateCount, m_cycleCount and two DbMaintenanceInfo copies, while m_runState is only touched
 * under m_stateLock.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using Seagull.BtSystem.BtStringResources;

using Seagull.BtSystem.Client;
using Seagull.BtSystem.DataAccess.SqlClient;
using Seagull.BtSystem.Setup.Properties;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.Setup
{
    /// <summary>
    /// A control that manages database maintenance settings.
    /// </summary>
    public class MaintenanceControl : UserControl, ILogDBSetupTabPage
    {
        #region private enum ECurrentOperation
        /// <summary>
        /// An enumeration of the maintenance operations available on this tab.
        /// </summary>
        private enum ECurrentOperation
        {
            /// <summary>
            /// Backup, Restore and Purge are started from this tab's buttons, and PrepareToRun maps
            /// each to the matching EMaintenanceTypes plan type.
            /// </summary>
            Backup = 0,
            Restore = 1,
            Purge = 2,

            /// <summary>
            /// RunNow is a user-started run of the configured plan. Running is a run found by
            /// polling that this control did not start, so it is prepared with bCommanded false.
            /// </summary>
            RunNow = 3,
            Running = 4,

            /// <summary>
            /// None means no operation is being watched, and the handlers, Active and
            /// UpdateControlStates branch on it before re-preparing the panel or enabling buttons.
            /// </summary>
            None = 5
        }
        #endregion private enum ECurrentOperation

        #region private enum ERunState
        /// <summary>
        /// An enumeration of the maintenance run states.
        /// </summary>
        private enum ERunState
        {
            /// <summary>
            /// PrepareToRun passes through PrepareRun, and a commanded plan stays in PrepareRun
            /// while the service still lists it as Waiting; the tick handler forces no repaint in
            /// this state.
            /// </summary>
            PrepareRun = 0,
            Running = 1,
            /// <summary>
            /// NotRunning is the initial value of m_runState and the state that lets the tick
            /// handler finish a watched operation.
            /// </summary>
            NotRunning = 2,
        }
        #endregion private enum ERunState

        #region private enum EStatusShowState
        /// <summary>
        /// An enumeration of the group box status visibility states.
        /// </summary>
        private enum EStatusShowState
        {
            /// <summary>
            /// UpdateShowState chooses one of these values and UpdateStatusControls applies it by
            /// moving, showing and hiding the status labels.
            /// </summary>
            Normal = 0,
            Commanded = 1,
            /// <summary>
            /// ServiceNotConnected and DBNotConnected have no case of their own in
            /// UpdateStatusControls, so they get the same default layout as Normal.
            /// </summary>
            ServiceNotConnected = 2,
            DBNotConnected = 3,
            Invisible = 4,
            Running = 5,
            RunNow = 6
        }
        #endregion private enum EStatusShowState

        #region constants
        /// <summary>
        /// Connection string keyword for the data source name.
        /// </summary>
        private const string cnsDataSource = "data source";

        /// <summary>
        /// Name to use for backup file.
        /// </summary>
        private const string cnsBackupFile = "Backup.bak";

        /// <summary>
        /// Name of localhost
        /// </summary>
        private const string cnsLocalhost = "localhost";
        #endregion constants

        #region public properties

        #region public bool ReadOnly
        /// <summary>
        /// Indicates whether or not the control should show only read-only data.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(false)]
        public bool ReadOnly
        {
            get
            {
                return (m_bReadOnly);
            }
            set
            {
                // Read-only disables both setup and task group boxes wholesale, rather than
                // disabling their buttons one at a time.
                m_bReadOnly = value;
                gbMaintenanceSetup.Enabled = !m_bReadOnly;
                gbOtherMaintenanceTasks.Enabled = !m_bReadOnly;
                // Run stays usable only when maintenance is checked and the control is writable.
                // Setup sits inside gbMaintenanceSetup and is disabled with it.
                m_Run.Enabled = (m_DBEnabled.Checked && !m_bReadOnly);
            }
        }
        #endregion public bool ReadOny

        #region public bool MaintenanceEnabled
        /// <summary>
        /// Write-only; when set to false, UpdateControlEnabledState stops tying this control's
        /// Enabled state to the parent form's database connection.
        /// </summary>
        public bool MaintenanceEnabled
        {
            set
            {
                m_bMaintenanceEnabled = value;
            }
        }
        #endregion

        #region public string HelpFile
        /// <summary>
        /// Passed to DatabaseSizeForm when Show size is clicked.
        /// </summary>
        public string HelpFile { get; set; }
        #endregion public string HelpFile

        #endregion public properties

        #region MaintenanceControl Constructor
        /// <summary>
        /// Class constructor:  Use when the control is to be created in the designer.
        /// </summary>
        public MaintenanceControl()
        {
            // InitializeComponent builds the controls and wires their events, and must come first
            // because every line below reads a control it creates.
            InitializeComponent();
            if (!this.DesignMode)
            {
                // m_runningPlan starts at Int32.MinValue from its field initializer. Outside the
                // designer it is set to DbMaintenanceInfo.UninitializedId, the value the tick
                // handler restores and UpdateQueuedStatus tests.
                m_runningPlan = DbMaintenanceInfo.UninitializedId;
            }

            // save the resource text for the status prompt, if this looks like it's the designer's
            m_sLblStatus = lblStatusPrompt.Text;

            // set up special draw mode for progress bar
            this.DoubleBuffered = true;

            // save original locations of the label and picture box
            m_lblStatusLoc = lblStatusPrompt.Location;
            m_lblSchedLoc = lblSchedulePrompt.Location;
            m_statusLoc = m_Status.Location;
            m_schedLoc = m_Schedule.Location;
            // UpdateStatusControls moves lblStatusPrompt, m_Status and m_progress back to these
            // saved points in its RunNow and default layouts, after the Commanded and Running
            // layouts have shifted them.
            m_progressLoc = m_progress.Location;
        }
        #endregion

        #region event handlers

        #region MaintenanceControl.MaintenanceControl_Load
        /// <summary>
        /// UiHelper.ReplaceIDSString is applied to the setup label only at run time, so the
        /// designer keeps the label's raw text.
        /// </summary>
        private void MaintenanceControl_Load(object sender, EventArgs e)
        {
            if (!this.DesignMode)
            {
                UiHelper.ReplaceIDSString(lblMaintenanceSetup);
            }
        }
        #endregion

        #region MaintenanceControl.m_Setup_Click
        /// <summary>
        /// Event handler for when the user clicks on the Setup button.
        /// </summary>
        /// <param name="sender">Event originator.</param>
        /// <param name="e">Event descriptor.</param>
        private void m_Setup_Click(object sender, EventArgs e)
        {
            // When the control has no parent form, the server is treated as local.
            bool bIsRemote = (m_parentForm != null && m_parentForm.IsRemoteServer);

            MaintenanceSetupForm form = new MaintenanceSetupForm(MaintenanceSetupForm.CallingApps.LOGDB, bIsRemote);
            // If the helper returns a configured plan, its values are exported into m_task, so the
            // dialog opens with the service's current settings rather than a task cached earlier.
            DbMaintenanceInfo configuredMaintenanceInfo = m_maintenanceHelper.GetConfiguredMaintenanceInfo();
            if (configuredMaintenanceInfo != null)
            {
                configuredMaintenanceInfo.ExportToTask(m_task);
            }

            // The dialog edits m_task in place. Nothing is sent unless it closes with OK.
            form.SetValue(m_task);
            if (form.ShowDialog() == DialogResult.OK)
            {
                // Without a service connection the dialog result is dropped. m_task and the helper
                // keep their previous values.
                if (m_ClientHelper.DataServiceConnection == null)
                {
                    return;
                }

                // The as-cast leaves m_task null if the dialog hands back some other type.
                m_task = form.GetValue() as DataServiceMaintenanceTasksTask;

                m_ClientHelper.MaintenanceEnabled = m_DBEnabled.Checked;
                // The edited task goes into slot 0, the same slot Init reads back with GetTask(0).
                m_ClientHelper.SetTask(0, m_task);

                // PrepareSettings wraps m_task in an XmlDataService document with maintenance
                // enabled. An empty result stops here, before the cursor is changed.
                string sXmlSettings = PrepareSettings();
                if (String.IsNullOrEmpty(sXmlSettings))
                {
                    return;
                }

                Cursor saveCursor = this.Cursor;
                Exception exception = null;

                this.Cursor = Cursors.WaitCursor;
                // Only an Ok result goes on to the follow-up calls. AccessDenied and any other
                // result each show their own save-failure message naming the data service and this
                // machine.
                SetPropertiesResult setResult
                    = m_ClientHelper.DataServiceConnection.SetServiceProperties(sXmlSettings, null, -1);
                if (setResult == SetPropertiesResult.Ok)
                {
                    // After a successful save the service is asked to take the primary maintenance
                    // role and reload its plans, and after a 100 ms pause Init(true) reads the
                    // checkbox, task and plan info back.
                    m_ClientHelper.DataServiceConnection.BecomeMaintenancePrimary(true, ref exception);
                    m_ClientHelper.DataServiceConnection.RefreshMaintenancePlans(true, ref exception);

                    // sleep for .1 second
                    Thread.Sleep(100);
                    Init(true);
                    // Resetting m_updateCount makes the next UpdateStatusPanel calls redraw even
                    // when the plan info equals the reference copy.
                    m_updateCount = 0;
                }
                else if (setResult == SetPropertiesResult.AccessDenied)
                {
                    SeagullMessage.Show(SeagullMessage.MsgNum.SAVE_FAIL_ACCESSDENIED_ERR,
                        BtStrings.IDS_DATASERVICE_NAME, Utils.LocalMachineName);
                }
                else
                {
                    SeagullMessage.Show(SeagullMessage.MsgNum.SAVE_FAIL_GENERAL_ERR, 
                        BtStrings.IDS_DATASERVICE_NAME, Utils.LocalMachineName);
                }

                // The cursor saved before the service call is put back on all three result
                // branches.
                this.Cursor = saveCursor;

            }
            form.Dispose();
        }
        #endregion

        #region MaintenanceControl.m_Run_Click
        /// <summary>
        /// Event handler for when the user clicks on the Run now button.
        /// </summary>
        /// <param name="sender">Event originator.</param>
        /// <param name="e">Event descriptor.</param>
        private void m_Run_Click(object sender, EventArgs e)
        {
            // TestMaintenanceRunning receives this operation's "already running" message number,
            // and a true result ends the click before the user is asked anything.
            if (m_maintenanceHelper.TestMaintenanceRunning(SeagullMessage.MsgNum.RUNNOW_FAIL_RUNNING_ERR))
            {
                return;
            }

            // Only an OK answer to the confirmation starts the run.
            DialogResult result = SeagullMessage.Show(SeagullMessage.MsgNum.START_RUNNOW_QUERY, BtStrings.IDS_SYSTEM_DATABASE);
            if (result != DialogResult.OK)
            {
                return;
            }
            // PrepareToRun runs before the service request, so the panel already shows the running
            // layout and the buttons are disabled when the request is made.
            PrepareToRun(ECurrentOperation.RunNow, true);

            // The service is asked to run the plan named in the reference info, and the returned
            // plan id is what the timer polls from now on.
            m_runningPlan = m_maintenanceHelper.RunNow(m_origInfo.Name);
            // PrepareToRun stops the timer, so it must be restarted here for polling to begin.
            m_runTimer.Start();
        }
        #endregion

        #region MaintenanceControl.m_Backup_Click
        /// <summary>
        /// Event handler for when the user clicks on the Backup button.
        /// </summary>
        /// <param name="sender">Event originator.</param>
        /// <param name="e">Event descriptor.</param>
        private void m_Backup_Click(object sender, EventArgs e)
        {
            if (m_maintenanceHelper.TestMaintenanceRunning(SeagullMessage.MsgNum.BACKUP_FAIL_RUNNING_ERR))
            {
                return;
            }

            // BackupDatabase handles file selection and starts the plan. The Purge handler calls
            // it too, when the user asks to back up first.
            BackupDatabase();
        }
        #endregion

        #region MaintenanceControl.m_Restore_Click
        /// <summary>
        /// Event handler for when the user clicks on the Restore button.
        /// </summary>
        /// <param name="sender">Event originator.</param>
        /// <param name="e">Event descriptor.</param>
        private void m_Restore_Click(object sender, EventArgs e)
        {
            if (m_maintenanceHelper.TestMaintenanceRunning(SeagullMessage.MsgNum.RESTORE_FAIL_RUNNING_ERR))
            {
                return;
            }

            // InitializeBackupPath is called before either dialog, so BackupPath already holds a
            // default to show.
            m_maintenanceHelper.InitializeBackupPath();
            bool bIsRemote = (m_parentForm != null && m_parentForm.IsRemoteServer);
            // A local server gets the standard open-file dialog, which requires the chosen file to
            // exist. A remote server gets DatabaseFileForm, seeded with the current backup path.
            if (!bIsRemote)
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.FileName = m_maintenanceHelper.BackupPath;
                dlg.CheckFileExists = true;
                dlg.Filter = BtStrings.IDS_BACKUP_FILE_MASK;
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                m_maintenanceHelper.BackupPath = dlg.FileName;
            }
            else
            {
                DatabaseFileForm form = new DatabaseFileForm(Resources.IDS_DBSETUP_SELECTRESTORE, m_maintenanceHelper.BackupPath);
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                m_maintenanceHelper.BackupPath = form.FileName;
            }

            // The order is the same as for the other operations: prepare the panel, start the
            // plan, keep its id, then start the timer.
            PrepareToRun(ECurrentOperation.Restore, true);
            m_runningPlan = m_maintenanceHelper.Restore();

            // Database updates in the parent form are suspended for a restore only. The tick
            // handler clears the flag whenever it sees the plan not running.
            m_parentForm.SuspendDbUpdates = true;
            m_runTimer.Start();
        }
        #endregion

        #region MaintenanceControl.m_Purge_Click
        /// <summary>
        /// Event handler for when the user clicks on the Purge button.
        /// </summary>
        /// <param name="sender">Event originator.</param>
        /// <param name="e">Event descriptor.</param>
        private void m_Purge_Click(object sender, EventArgs e)
        {
            if (m_maintenanceHelper.TestMaintenanceRunning(SeagullMessage.MsgNum.PURGE_FAIL_RUNNING_ERR))
            {
                return;
            }

            // The query has three outcomes. Cancel stops. Yes starts a backup instead, and the
            // purge is not started afterwards in this click. Any other answer, such as No, purges
            // straight away.
            DialogResult result = SeagullMessage.Show(SeagullMessage.MsgNum.START_PURGE_QUERY, BtStrings.IDS_SYSTEM_DATABASE, BtStrings.IDS_SYSTEM_DATABASE);
            if (result == DialogResult.Cancel)
            {
                return;
            }
            if (result == DialogResult.Yes)
            {
                BackupDatabase();
                return;
            }
            PrepareToRun(ECurrentOperation.Purge, true);
            m_runningPlan = m_maintenanceHelper.Purge();
            m_runTimer.Start();
        }
        #endregion

        #region MaintenanceControl.m_showSize_Click
        /// <summary>
        /// Event handler for when the user clicks on the Show size button.
        /// </summary>
        /// <param name="sender">Event originator.</param>
        /// <param name="e">Event descriptor.</param>
        private void m_showSize_Click(object sender, EventArgs e)
        {
            // With no connection string there is no database to measure, so the click does
            // nothing.
            if (String.IsNullOrEmpty(m_ClientHelper.ConnectionStr))
            {
                return;
            }
            DatabaseSizeInfo info = new DatabaseSizeInfo();


            // Sizes are read directly with the connection string through SqlClassifier, not
            // through the data service. A false result ends the click without a message.
            SqlClassifier classifier = new SqlClassifier(m_ClientHelper.ConnectionStr);
            if (!classifier.ReadDbSizeInfo(info))
            {
                return;
            }

            // The size form receives the help file path and the database name, and is shown
            // modally.
            DatabaseSizeForm form = new DatabaseSizeForm(info, HelpFile);
            form.DatabaseName = m_ClientHelper.DatabaseName;
            form.ShowDialog();
        }
        #endregion

        #region MaintenanceControl.m_DBEnabled_CheckedChanged
        /// <summary>
        /// Event handler for when the user changes the maintenance enabled checkbox.
        /// </summary>
        /// <param name="sender">Event originator.</param>
        /// <param name="e">Event descriptor.</param>
        private void m_DBEnabled_CheckedChanged(object sender, EventArgs e)
        {
            // Setup's Enabled state is set to match the checkbox below, so a match here means
            // there is nothing to apply, and the handler returns before changing the cursor.
            if (m_Setup.Enabled == m_DBEnabled.Checked)
            {
                return;
            }
            this.Cursor = Cursors.WaitCursor;
            // enable or disable the Setup button
            m_Setup.Enabled = m_DBEnabled.Checked;
            // The client helper gets the new flag at once, so a later Save only writes the same
            // value again.
            m_ClientHelper.MaintenanceEnabled = m_DBEnabled.Checked;
            // While the first Init is still loading the checkbox, m_bInitialized is false and the
            // change stays local. After that, each toggle is sent to the service immediately.
            if (m_bInitialized)
            {
                // this is necessary because of a delay in the receipt of the notification:
                m_runTimer.Stop();
                // Unchecking hides the status group box, and UpdateStatusPanel draws nothing while
                // it is hidden.
                gbMaintenanceStatus.Visible = m_DBEnabled.Checked;
                EnableMaintenanceImmediately(m_DBEnabled.Checked);
                // The timer is stopped while the service is updated, so no tick polls half-applied
                // state. m_updateCount is reset so the next status update redraws.
                m_updateCount = 0;
                m_runTimer.Start();
            }

            // An operation being watched gets its running layout redrawn. A Running operation
            // keeps bCommanded false, because it was not started here.
            if (m_operation != ECurrentOperation.None)
            {
                PrepareToRun(m_operation, m_operation != ECurrentOperation.Running);
                m_runTimer.Start();
            }
            else
            {
                // Otherwise buttons, layout and status fields are recomputed for the new checkbox
                // state, with the update counter reset so the panel is redrawn.
                m_updateCount = 0;
                UpdateControlStates();
                UpdateStatusControls();
                UpdateStatusPanel(m_currInfo, true);
            }
            // The cursor is set to Default, not back to whatever it was before.
            this.Cursor = Cursors.Default;
        }
        #endregion

        #region MaintenanceControl.m_errorLink_LinkClicked
        /// <summary>
        /// Event handler for when the user clicks on the error message link.
        /// </summary>
        /// <param name="sender">Event originator.</param>
        /// <param name="e">Event descriptor.</param>
        private void m_errorLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string sErrorMsg = string.Empty;
            string sPlanName = string.Empty;
            // Name and error text are copied together under a lock on m_currInfo, and the message
            // box is shown after the lock is released.
            lock(m_currInfo)
            {
                sErrorMsg = m_currInfo.ErrorMessage;
                sPlanName = m_currInfo.Name;
            }
            // Nothing is shown when the current plan carries no error text.
            if (string.IsNullOrEmpty(sErrorMsg))
            {
                return;
            }

            SeagullMessage.Show(SeagullMessage.MsgNum.PLAN_ERROR, sPlanName, sErrorMsg);
        }
        #endregion

        #region MaintenanceControl.m_runTimer_Tick
        /// <summary>
        /// Event handler for when the maintenance timer ticks.  The tick interval is half a second.
        /// </summary>
        /// <param name="sender">Event originator.</param>
        /// <param name="e">Event descriptor.</param>
        private void m_runTimer_Tick(object sender, EventArgs e)
        {
            // The run state is read first because it may query the service and refresh m_currInfo.
            // The enabled-state check then reports whether this control's Enabled flag changed,
            // which decides the Update call at the end.
            ERunState runState = UpdateCurrentRunState();
            bool bFormUpdate = UpdateControlEnabledState();
            switch (runState)
            {
                case ERunState.PrepareRun:
                {
                    // While a commanded plan still waits in the service queue, no repaint is
                    // forced even if Enabled changed.
                    bFormUpdate = false;
                    break;
                }

                case ERunState.Running:
                {
                    // A running plan seen while no operation is watched was started outside this
                    // control. It is adopted as Running with bCommanded false, so no completion
                    // notification follows.
                    if (m_operation == ECurrentOperation.None)
                    {
                        PrepareToRun(ECurrentOperation.Running, false);
                        // PrepareToRun stopped the timer, so it is started again here.
                        m_runTimer.Start();
                    }
                    break;
                }

                case ERunState.NotRunning:
                {
                    // A commanded run is given a grace period. Ticks with m_cycleCount 0 to 3
                    // return, and only the fifth NotRunning tick, about two seconds at 500 ms, is
                    // allowed through. This keeps a plan the service has not yet reported as
                    // running from being treated as finished.
                    if (m_bCommanded)
                    {
                        if (m_cycleCount++ < 4)
                        {
                            return;
                        }
                    }
                    // With nothing being watched, a NotRunning tick just refreshes the panel and
                    // lifts the parent's update suspension. The timer keeps running, so idle
                    // polling goes on.
                    if (m_operation == ECurrentOperation.None)
                    {
                        UpdateStatusPanel(m_currInfo, true);

                        // just an extra startup insurance
                        m_parentForm.SuspendDbUpdates = false;
                        return;
                    }
                    // From here on a watched operation has ended. The timer is stopped while the
                    // panel is reset, and restarted at the end of this case.
                    m_runTimer.Stop();

                    // allow suspended SetupForm startup updates again
                    m_parentForm.SuspendDbUpdates = false;

                    // Clearing the status text lets UpdateStatusVisibility hide both the status
                    // prompt and the status label.
                    m_Status.Text = string.Empty;
                    UpdateStatusVisibility();
                    m_progress.Visible = false;

                    // Only runs started from this control produce a completion notification.
                    // Clearing both flags afterwards keeps the next pass from repeating it.
                    if (m_bCommanded)
                    {
                        m_maintenanceHelper.ShowStatusNotification(m_runningPlan, m_bCommanded, m_origInfo);
                        m_bCommanded = false;
                        m_bQueued = false;
                    }

                    m_updateCount = 0;
                    // Resetting the plan id stops later queries from targeting the finished plan,
                    // and makes UpdateQueuedStatus return early.
                    m_runningPlan = DbMaintenanceInfo.UninitializedId;

                    // m_bCommanded is false by now and m_runState is NotRunning, so
                    // UpdateShowState picks Invisible, a not-connected state or Normal. All of
                    // these except Invisible restore the default positions saved in the
                    // constructor.
                    UpdateStatusControls();
                    if (m_parentForm != null)
                    {
                        // The parent form's plan info replaces m_currInfo, so the panel shows the
                        // plan's state after the run rather than the last progress snapshot.
                        m_parentForm.GetMaintenanceInfo(m_currInfo);
                    }
                    UpdateStatusPanel(m_currInfo, false);

                    // m_operation returns to None only after the panel has been redrawn. From then
                    // on the handlers and Active treat the control as idle.
                    m_operation = ECurrentOperation.None;
                    m_updateCount = 0;
                    EnableRunButtons(true);
                    m_progress.Invalidate();
                    m_Status.Invalidate();
                    m_runTimer.Start();
                    break;
                }
            }

            // The control is repainted synchronously only when its Enabled state flipped and the
            // tick did not end early or stay in PrepareRun.
            if (bFormUpdate)
            {
                this.Update();
            }
        }
        #endregion

        #endregion event handlers

        #region ILogDBSetupTabPage interface

        #region Init(LogDBSetupForm)
        /// <summary>
        /// Initializes the control from the LogDBSetupForm.
        /// </summary>
        /// <param name="theForm">The LogDBSetupForm instance into which we are being placed.</param>
        public void Init(LogDBSetupForm theForm)
        {
            // A null form leaves any earlier parent and client helper in place. On a first call
            // with null, Init(false) runs without either.
            if (theForm != null)
            {
                m_parentForm = theForm;
                m_ClientHelper = theForm.ClientHelper;
                // The maintenance helper shares the client helper, so its backup, restore, purge
                // and run calls go over the same service connection.
                m_maintenanceHelper.ClientHelper = m_ClientHelper;
            }

            // Init(false) runs while m_bInitialized is still false, so the checkbox it sets is not
            // sent back to the service by the change handler.
            Init(false);
            // m_bEnabled keeps the enabled state as loaded. CancelSave compares the checkbox with
            // it to undo a toggle that was already sent to the service.
            m_bEnabled = m_DBEnabled.Checked;
            m_bInitialized = true;
        }
        #endregion

        #region Active(bool)
        /// <summary>
        /// Called by the owning LogDBSetupForm when the tab page becomes active or inactive.
        /// </summary>
        /// <param name="bOnOff">True if the tab page has become active, false if it has become inactive.</param>
        public void Active(bool bOnOff)
        {
            if (this.DesignMode)
            {
                return;
            }

            // On activation, settings are reloaded only when no operation is being watched, so an
            // active run's placeholder info is not replaced by stored settings.
            if (bOnOff)
            {
                if (m_operation == ECurrentOperation.None)
                {
                    Init(false);
                }

                // Without a parent form there is no plan info to fetch, and the button and status
                // updates in this block are skipped.
                if (m_parentForm != null)
                {
                    // get the current plan info
                    m_parentForm.GetMaintenanceInfo(m_currInfo);
                    UpdateControlEnabledState();
                    UpdateControlStates();
                    if (m_operation == ECurrentOperation.None)
                    {
                        UpdateStatusPanel(m_currInfo, true);
                    }

                }
                if (m_operation != ECurrentOperation.None)
                {
                    // A watched operation has its running layout restored. PrepareToRun also
                    // resets m_cycleCount, so a commanded run gets a fresh grace period after the
                    // tab is shown again.
                    PrepareToRun(m_operation, m_operation != ECurrentOperation.Running);
                }
                // Polling runs only while the tab is active. Deactivating stops the timer, and any
                // watched operation resumes being polled on the next activation.
                m_runTimer.Start();
            }
            else
            {
                m_runTimer.Stop();
            }
        }
        #endregion

        #region IsValid()
        /// <summary>
        /// Verifies user entries.
        /// </summary>
        /// <returns>A value indicating whether or not the control has valid user entries.</returns>
        public bool IsValid()
        {
            // Nothing on this tab is validated, so the check always passes.
            return true;
        }
        #endregion

        #region Save()
        /// <summary>
        /// Saves the control's user entries.
        /// </summary>
        public void Save()
        {
            // A read-only control leaves the helper's maintenance flag unchanged.
            if (m_bReadOnly)
            {
                return;
            }

            // Only the enabled flag is saved here. Schedule edits were already sent to the service
            // when the Setup dialog closed with OK.
            m_ClientHelper.MaintenanceEnabled = m_DBEnabled.Checked;
        }
        #endregion

        #region CancelSave()
        /// <summary>
        /// Cancels all changes made to the control.
        /// </summary>
        public void CancelSave()
        {
            // If the checkbox differs from the state loaded by Init, the service is set back to
            // that state, because the checkbox handler had already applied the toggle. The
            // checkbox itself is not changed back, and the call is made even in read-only mode.
            bool bIsEnabled = m_DBEnabled.Checked;
            if (bIsEnabled != m_bEnabled)
            {
                EnableMaintenanceImmediately(m_bEnabled);
            }
        }
        #endregion

        #endregion ILogDBSetupTabPage interface

        #region protected/private methods

        #region Init(bool)
        /// <summary>
        /// Reloads the enabled flag, task and plan info through the parent form and its helper,
        /// then decides which DbMaintenanceInfo is the reference copy, m_origInfo, and draws it.
        /// </summary>
        protected void Init(bool bReloadInfo)
        {
            Exception exception = null;
            if (m_parentForm != null)
            {
                if (m_ClientHelper != null)
                {
                    // get maintenance enabled from logdbd rather than from connectstring
                    if (m_ClientHelper.DataServiceConnection != null)
                    {
                        m_DBEnabled.Checked = m_ClientHelper.DataServiceConnection.IsMaintenanceEnabled(ref exception);
                    }
                    else
                    {
                        // Without a service connection the helper's cached flag is used. Assigning
                        // Checked raises m_DBEnabled_CheckedChanged whenever the value changes.
                        m_DBEnabled.Checked = m_ClientHelper.MaintenanceEnabled;
                    }

                    // The task in slot 0 is the one edited by the Setup dialog and sent by
                    // PrepareSettings.
                    m_task = m_ClientHelper.GetTask(0) as DataServiceMaintenanceTasksTask;
                }

                // The parent form fills m_currInfo with the plan info it holds.
                m_parentForm.GetMaintenanceInfo(m_currInfo);
            }

            // When the plan info has both a last and a next run time, the live info becomes the
            // reference. Otherwise the reference is built from the configured task, falling back
            // to the helper's default task, which is then stored in slot 0 as well.
            if (!DbMaintenanceInfo.IsUninitialized(m_currInfo.LastRunTime)
                && !DbMaintenanceInfo.IsUninitialized(m_currInfo.NextRunTime))
            {
                m_origInfo.CopyVitals(m_currInfo);
            }
            else
            {
                if (m_task == null && m_ClientHelper != null)
                {
                    m_task = m_ClientHelper.GetTask(0) as DataServiceMaintenanceTasksTask;
                    if (m_task == null)
                    {
                        m_task = m_ClientHelper.GetDefaultMaintenanceTask();
                        m_ClientHelper.SetTask(0, m_task);
                    }
                }
                m_origInfo.LoadFromTask(m_task);
                // Here the live copy takes the reference's values, so both start out describing
                // the configured task.
                m_currInfo.CopyVitals(m_origInfo);
            }
            // The reference copy is drawn with an immediate repaint.
            UpdateStatusPanel(m_origInfo, true);
        }
        #endregion

        #region BackupDatabase()
        /// <summary>
        /// Performs common database backup code.
        /// </summary>
        protected void BackupDatabase()
        {
            // The default backup path is set up first, so its directory can start the save dialog.
            m_maintenanceHelper.InitializeBackupPath();
            bool bIsRemote = (m_parentForm != null && m_parentForm.IsRemoteServer);
            if (!bIsRemote)
            {
                SaveFileDialog dlg = new SaveFileDialog();
                // Only the directory is taken from the default path, so the file name is left for
                // the user, unlike the restore dialog, which prefills the full path.
                dlg.InitialDirectory = Path.GetDirectoryName(m_maintenanceHelper.BackupPath);
                dlg.CheckPathExists = true;
                dlg.Filter = BtStrings.IDS_BACKUP_FILE_MASK;
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                m_maintenanceHelper.BackupPath = dlg.FileName;
            }
            else
            {
                // On a remote server the file is picked with DatabaseFileForm instead, seeded with
                // the current backup path.
                DatabaseFileForm form = new DatabaseFileForm(Resources.IDS_DBSETUP_SELECTBACKUP, m_maintenanceHelper.BackupPath);
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                m_maintenanceHelper.BackupPath = form.FileName;
            }

            // The panel is prepared before the backup starts, and the plan id the helper returns
            // is what the timer polls.
            PrepareToRun(ECurrentOperation.Backup, true);
            m_runningPlan = m_maintenanceHelper.Backup();
            m_runTimer.Start();
        }
        #endregion

        #region EnableRunButtons(bool)
        /// <summary>
        /// Enables or disables the buttons that can initiate an operation.
        /// </summary>
        /// <param name="bOnOff">True to enable the buttons, false to disable them.</param>
        private void EnableRunButtons(bool bOnOff)
        {
            // Read-only forces every button off, whatever bOnOff asks for.
            bool bEnabled = (m_bReadOnly ? false : bOnOff);
            // Run also needs maintenance checked. Setup copies Run's state, so Setup is disabled
            // during an operation even when maintenance is checked.
            m_Run.Enabled = (bEnabled && m_DBEnabled.Checked);
            m_Run.Invalidate();

            m_Setup.Enabled = m_Run.Enabled;
            m_Setup.Invalidate();

            m_Backup.Enabled = bEnabled;
            m_Backup.Invalidate();

            m_Restore.Enabled = bEnabled;
            m_Restore.Invalidate();

            m_Purge.Enabled = bEnabled;
            m_Purge.Invalidate();

            // Show size is switched only here. UpdateControlStates leaves it as it is.
            m_ShowSize.Enabled = bEnabled;
            m_ShowSize.Invalidate();
        }
        #endregion

        #region UpdateStatusPanel(DbMaintenanceInfo, bool)
        /// <summary>
        /// Updates the status panel to the Information state using the received information.
        /// </summary>
        /// <param name="info">The data with which to update the status panel.</param>
        private void UpdateStatusPanel(DbMaintenanceInfo info, bool bRefresh)
        {
            // Nothing is drawn while the status group box is hidden, for example after maintenance
            // has been unchecked.
            if (info == null || !gbMaintenanceStatus.Visible)
            {
                return;
            }

            if (info != m_origInfo)
            {
                // The condition groups as (no last run and no next run) or no name. An info other
                // than the reference that matches it is filled from m_origInfo, so a blank
                // snapshot shows the configured plan instead of empty fields.
                if (DbMaintenanceInfo.IsUninitialized(info.LastRunTime)
                    && DbMaintenanceInfo.IsUninitialized(info.NextRunTime)
                    || String.IsNullOrEmpty(info.Name))
                {
                    info.CopyVitals(m_origInfo);
                }
            }

            if (m_parentForm != null && m_ClientHelper != null)
            {
                // The service connection is tested before the database connection. Each failure
                // clears the fields, shows its own not-connected text and resets m_updateCount, so
                // the first update after reconnecting is drawn.
                if (!m_ClientHelper.TestServiceConnection())
                {
                    ClearStatusFields();

                    // show the service is not connected
                    m_Status.Text = BtStrings.IDS_BSS_NOT_RUNNING;
                    lblStatusPrompt.Text = BtStrings.IDS_CURRENT_STATUS;
                    UpdateStatusVisibility();
                    m_updateCount = 0;
                    return;
                }
                else if (!m_parentForm.IsConnected)
                {
                    ClearStatusFields();

                    // show the database is not connected
                    m_Status.Text = BtStrings.IDS_SYSTEM_DATABASE_NOT_CONNECTED;
                    lblStatusPrompt.Text = BtStrings.IDS_CURRENT_STATUS;
                    UpdateStatusVisibility();
                    m_updateCount = 0;
                    return;
                }
            }

            // check to see if there's anything to change:
            if (info.CompareTo(m_origInfo) && m_updateCount > 4)
            {
                return;
            }

            ++m_updateCount;
            // A different info with a real next-run time becomes the new reference. PrepareToRun's
            // placeholder, whose NextRunTime is DateTime.MinValue, is drawn without replacing it.
            if (m_origInfo != info && info.NextRunTime != DateTime.MinValue)
            {
                m_origInfo.CopyVitals(info);
            }

            // Fields are written only when maintenance is checked or a commanded operation is
            // shown, so a manual backup still shows its name and status while scheduled
            // maintenance is off.
            if (m_DBEnabled.Checked || m_bCommanded)
            {
                UpdateStatusFields(info);
            }

            lblStatusPrompt.Invalidate();
            m_Name.Invalidate();
            m_Schedule.Invalidate();
            m_NextRun.Invalidate();
            m_LastRun.Invalidate();
            m_errorLink.Invalidate();
            m_Status.Invalidate();

            // Update paints the invalidated labels synchronously instead of waiting for the
            // message loop.
            if (bRefresh)
            {
                this.Update();
            }
        }
        #endregion

        #region ClearStatusFields()
        /// <summary>
        /// Clears every value label and hides the error link, but leaves the prompts' text and
        /// visibility alone.
        /// </summary>
        private void ClearStatusFields()
        {
            m_Name.Text = string.Empty;
            m_Schedule.Text = string.Empty;
            m_NextRun.Text = string.Empty;
            m_LastRun.Text = string.Empty;
            m_Status.Text = String.Empty;
            m_errorLink.Visible = false;
        }
        #endregion

        #region UpdateStatusFields(DbMaintenanceInfo)
        private void UpdateStatusFields(DbMaintenanceInfo info)
        {
            m_Name.Text = info.Name;
            // A ScheduledTime of DateTime.MinValue, which PrepareToRun sets, is shown as
            // "immediately" instead of a schedule.
            if (info.ScheduledTime == System.DateTime.MinValue)
            {
                m_Schedule.Text = BtStrings.IDS_IMMEDIATELY;
            }
            else
            {
                // Monthly shows only the time, and Weekly adds the weekday name. Daily and any
                // unlisted recurrence use the daily format.
                switch (info.Recurrence)
                {
                    case EMaintenancePeriods.Monthly:
                        m_Schedule.Text = string.Format(BtStrings.IDS_MONTHLY, info.ScheduledTime.ToShortTimeString());
                        break;

                    case EMaintenancePeriods.Weekly:
                        m_Schedule.Text = string.Format(BtStrings.IDS_WEEKLY, info.Weekday.ToString(), info.ScheduledTime.ToShortTimeString());
                        break;

                    case EMaintenancePeriods.Daily:
                    default:
                        m_Schedule.Text = string.Format(BtStrings.IDS_SCHEDULEDAILY, info.ScheduledTime.ToShortTimeString());
                        break;
                }
            }

            // An uninitialized next-run time leaves the label's previous text in place.
            // DateTime.MinValue shows "immediately", and any other value is converted by
            // FormatRemoteTimeString.
            if (!DbMaintenanceInfo.IsUninitialized(info.NextRunTime))
            {
                if (info.NextRunTime == DateTime.MinValue)
                {
                    m_NextRun.Text = BtStrings.IDS_IMMEDIATELY;
                }
                else
                {
                    m_NextRun.Text = FormatRemoteTimeString(info.NextRunTime);
                }
            }

            // When there is no last run, a DateTime.MinValue next run, as in a just-started
            // operation, shows "now". Otherwise the last-run row and status prompt are hidden and
            // the status text cleared. In both cases the error link is hidden.
            if (DbMaintenanceInfo.IsUninitialized(info.LastRunTime))
            {
                if (info.NextRunTime == DateTime.MinValue)
                {
                    m_LastRun.Text = BtStrings.IDS_NOW;
                }
                else
                {
                    // if last run is uninitialized, do not display it, the status or field labels OR display the next run time
                    lblLastRunPrompt.Visible = false;
                    m_LastRun.Visible = false;

                    lblStatusPrompt.Visible = false;
                    m_Status.Text = string.Empty;
                }
                m_errorLink.Visible = false;
            }
            else
            {
                m_LastRun.Text = FormatRemoteTimeString(info.LastRunTime);

                lblStatusPrompt.Visible = true;
                // With a last run, the status text is the success or error string, chosen by
                // Passed.
                m_Status.Text = info.Passed ? BtStrings.IDS_TASKSUCCESS : BtStrings.IDS_ERROR;
            }

            Point pt;
            // An error is detected by comparing the displayed text with the error resource string.
            // The link appears only when there is error text to show, and is placed 2 pixels to
            // the right of the status label's width on the same row.
            if (m_Status.Text == BtStrings.IDS_ERROR)
            {
                if (!string.IsNullOrEmpty(info.ErrorMessage))
                {
                    pt = m_Status.Location;
                    pt = new Point(pt.X + m_Status.Size.Width + 2, m_Status.Location.Y);
                    m_errorLink.Location = pt;

                    m_errorLink.Visible = true;
                }
                else
                {
                    m_errorLink.Visible = false;
                }
            }
            else
            {
                m_errorLink.Visible = false;
            }
            // Done last, so an empty status text hides the prompt even where the branches above
            // made it visible.
            UpdateStatusVisibility();
        }
        #endregion

        #region UpdateCurrentRunState()
        /// <summary>
        /// Gets the current maintenance running status from the database and, while the plan is running, uses
        /// the progress notifications coming from the poller.
        /// </summary>
        /// <returns>The new run state.</returns>
        private ERunState UpdateCurrentRunState()
        {
            lock (m_stateLock)
            {
                // Outside a commanded operation, PrepareRun is returned as it stands, without
                // querying the service.
                if (m_runState == ERunState.PrepareRun && !m_bCommanded)
                {
                    return m_runState;
                }
            }
            bool bIsRunning = false;
            // For a commanded run the queue status is refreshed first, so m_bQueued is current
            // when the state is chosen below. The service calls run outside the lock.
            if (m_bCommanded)
            {
                //query wait statys only while waiting for the queued command to start:
                UpdateQueuedStatus();
            }
            // As a side effect, m_currInfo is refreshed from the service or from the parent form.
            bIsRunning = UpdateCurrentMaintenanceInfo();

            lock (m_stateLock)
            {
                // A commanded plan still listed as Waiting stays in PrepareRun, whatever the
                // running flag says. Once it has left the queue, or for a run not commanded here,
                // the running flag decides.
                if (m_bCommanded && !m_bQueued)
                {
                    m_runState = ERunState.PrepareRun;
                }
                else
                {
                    m_runState = bIsRunning ? ERunState.Running : ERunState.NotRunning;
                }

                return (m_runState);
            }
        }
        #endregion

        #region UpdateQueued
        /// <summary>
        /// Queries the database for the waiting status of the queued maintenance plan (avoid unnecessary queries while
        /// waiting for the plan to start.)
        /// </summary>
        private void UpdateQueuedStatus()
        {
            // The query is skipped once the plan is known to have left the queue, for runs not
            // commanded here, and when no plan id has been received.
            if (m_bQueued || !m_bCommanded || m_runningPlan == DbMaintenanceInfo.UninitializedId)
            {
                return;
            }

            ServerStatelessConnection connection = m_ClientHelper.DataServiceConnection;
            Exception exception = null;
            // Without a connection m_bQueued stays false, so a commanded run keeps reporting
            // PrepareRun.
            if (connection == null)
            {
                return;

            }
            EPlanRunStatus planStatus = connection.GetPlanRunStatus(m_runningPlan, ref exception);
            // Any status other than Waiting marks the plan as having left the queue. The flag then
            // stays true until the tick handler or ShowErrorMessage clears it.
            if (planStatus != EPlanRunStatus.Waiting)
            {
                m_bQueued = true;
            }
        }
        #endregion

        #region UpdateControlEnabledState()
        /// <summary>
        /// Updates the control's Enabled state based on the parent form's database connection state.
        /// </summary>
        /// <returns>true if the Enabled status has changed; otherwise false.</returns>
        private bool UpdateControlEnabledState()
        {
            // When maintenance is switched off through MaintenanceEnabled, or there is no parent,
            // Enabled is left alone and no change is reported.
            if (!m_bMaintenanceEnabled || m_parentForm == null)
            {
                return false;
            }

            bool bIsEnabled = this.Enabled;
            // The whole control is disabled while the parent form has no database connection.
            this.Enabled = m_parentForm.IsConnected;
            return (bIsEnabled != this.Enabled);
        }
        #endregion

        #region UpdateControlStates()
        private void UpdateControlStates()
        {
            // Unlike EnableRunButtons, this works from m_operation instead of an argument, lets
            // Setup follow the checkbox even during an operation, and leaves Show size alone.
            bool bMaintEnabled = (!m_bReadOnly && m_DBEnabled.Checked);
            bool bOpInactive = (m_operation == ECurrentOperation.None);

            // disable the Setup button based on enabled box state
            m_Setup.Enabled = bMaintEnabled;

            // disable the run now button if setup button is down
            // and no maintenance operation is underway
            m_Run.Enabled = (bMaintEnabled
                && bOpInactive
                );

            m_Backup.Enabled = !m_bReadOnly && bOpInactive;
            m_Restore.Enabled = !m_bReadOnly && bOpInactive;
            m_Purge.Enabled = !m_bReadOnly && bOpInactive;

            m_Setup.Invalidate();
            m_Run.Invalidate();
            m_Backup.Invalidate();
            m_Restore.Invalidate();
            m_Purge.Invalidate();
            // Update repaints the invalidated buttons at once.
            this.Update();
        }
        #endregion

        #region UpdateShowState()
        private void UpdateShowState()
        {
            // A commanded operation picks its layout before any connection check: RunNow for a
            // user-started run, Commanded for Backup, Restore or Purge.
            if (m_bCommanded)
            {
                // if user clicked run in studio
                if (m_operation == ECurrentOperation.RunNow)
                {
                    m_showState = EStatusShowState.RunNow;
                }
                else
                {
                    // if scheduled task was run now from DSAdmin
                    m_showState = EStatusShowState.Commanded;
                }
                return;
            }

            // no maintenance - hide group box
            if (!m_DBEnabled.Checked)
            {
                // Unchecked maintenance hides the status group box entirely.
                m_showState = EStatusShowState.Invisible;
            }
            else if (m_parentForm != null && m_ClientHelper != null)
            {
                // As in UpdateStatusPanel, the service connection is checked before the database
                // connection.
                if (!m_ClientHelper.TestServiceConnection())
                {
                    m_showState = EStatusShowState.ServiceNotConnected;
                }
                else if (!m_parentForm.IsConnected)
                {
                    m_showState = EStatusShowState.DBNotConnected;
                }
                else if (CurrentRunState == ERunState.PrepareRun)
                {
                    m_showState = EStatusShowState.Running;
                }
                else if (CurrentRunState == ERunState.Running)
                {
                    m_showState = EStatusShowState.Running;
                }
                else
                {
                    m_showState = EStatusShowState.Normal;
                }
            }
            else
            {
                // Without a parent form or helper, connections can't be tested, so only the run
                // state decides.
                if (CurrentRunState == ERunState.PrepareRun)
                {
                    m_showState = EStatusShowState.Running;
                }
                else if (CurrentRunState == ERunState.Running)
                {
                    m_showState = EStatusShowState.Running;
                }
                else
                {
                    m_showState = EStatusShowState.Normal;
                }
            }
        }
        #endregion

        #region UpdateStatusControls()
        // NOTE: this method must be called on the main thread of the form.
        /// <summary>
        /// Shows or hides the status controls as appropriate.
        /// </summary>
        private void UpdateStatusControls()
        {
            UpdateShowState();

            bool bVisible = true;
            switch (m_showState)
            {
                // Invisible returns before the row visibility at the end is set, so the rows keep
                // their last state while the box is hidden.
                case EStatusShowState.Invisible:
                    gbMaintenanceStatus.Visible = false;
                    return;

                // The Commanded layout shows the box, hides the schedule, next-run and last-run
                // rows and the Run button, moves the status prompt to the schedule prompt's spot,
                // and lines the progress image and status text up on the schedule row.
                case EStatusShowState.Commanded:
                    gbMaintenanceStatus.Visible = true;
                    bVisible = false;

                    lblStatusPrompt.Location = lblSchedulePrompt.Location;
                    lblStatusPrompt.Text = BtStrings.IDS_STATUS;

                    // pt is declared in this case but is in scope for the whole switch block, and
                    // each later case assigns it before reading it.
                    Point pt = m_progress.Location;
                    pt = new Point(pt.X, m_Schedule.Location.Y);
                    m_progress.Location = pt;

                    pt = new Point(m_progress.Location.X + m_progress.Size.Width + 2, m_progress.Location.Y);
                    m_Status.Location = pt;
                    m_progress.Visible = true;

                    break;

                // RunNow keeps all rows, returns the prompt and progress image to their saved
                // points, and puts the status text just right of the progress image. It does not
                // change the group box's visibility.
                case EStatusShowState.RunNow:
                    {
                        lblStatusPrompt.Location = m_lblStatusLoc;
                        m_progress.Location = m_progressLoc;

                        m_progress.Visible = true;
                        pt = new Point(m_progress.Location.X + m_progress.Size.Width + 2, m_progress.Location.Y);
                        m_Status.Location = pt;

                        lblStatusPrompt.Text = BtStrings.IDS_STATUS;
                        break;
                    }

                case EStatusShowState.Running:
                    {
                        // Plan types other than Maintenance and UpdateStatistics get a compact
                        // layout like Commanded, with the progress image on the schedule row and
                        // the detail rows hidden. The two full plan types keep their rows and only
                        // return the prompt to its saved point.
                        if (m_currInfo.PlanType != EMaintenanceTypes.Maintenance
                            && m_currInfo.PlanType != EMaintenanceTypes.UpdateStatistics)
                        {
                            m_progress.Location = m_Schedule.Location;
                            lblStatusPrompt.Location = lblSchedulePrompt.Location;
                            bVisible = false;
                        }
                        else
                        {
                            lblStatusPrompt.Location = m_lblStatusLoc;
                        }

                        // The status text always sits 2 pixels to the right of the progress image,
                        // wherever the image ended up.
                        pt = new Point(m_progress.Location.X + m_progress.Size.Width + 2, m_progress.Location.Y);
                        m_Status.Location = pt;

                        m_progress.Visible = true;
                        lblStatusPrompt.Text = BtStrings.IDS_STATUS;
                        break;
                    }

                // Normal and both not-connected states restore the positions and prompt text
                // captured in the constructor, and hide the progress image.
                default:
                    gbMaintenanceStatus.Visible = true;
                    lblStatusPrompt.Location = m_lblStatusLoc;
                    lblStatusPrompt.Text = m_sLblStatus;
                    m_Status.Location = m_statusLoc;
                    m_progress.Location = m_progressLoc;
                    m_progress.Visible = false;
                    break;
            }

            // These rows, and the Run button, are shown or hidden together for every state except
            // Invisible.
            lblNextRunPrompt.Visible = bVisible;
            m_NextRun.Visible = bVisible;
            lblLastRunPrompt.Visible = bVisible;
            m_LastRun.Visible = bVisible;
            lblSchedulePrompt.Visible = bVisible;
            m_Schedule.Visible = bVisible;
            m_Run.Visible = bVisible;
        }
        #endregion

        #region UpdateStatusVisibility()
        /// <summary>
        /// Shows or hides the status text field depending on whether or not the field is empty.  Reduces clutter
        /// in some circumstances.
        /// </summary>
        private void UpdateStatusVisibility()
        {
            // Both the prompt and the label are driven only by whether the status text is empty,
            // overriding any visibility set earlier.
            bool bVisible = !String.IsNullOrEmpty(m_Status.Text);
            lblStatusPrompt.Visible = bVisible;
            m_Status.Visible = bVisible;
        }
        #endregion

        #region PrepareToRun(ECurrentOperation, bool)
        /// <summary>
        /// Sets up the control to begin monitoring a plan run.
        /// </summary>
        /// <param name="op">The operation to be performed.</param>
        /// <param name="bCommanded">True if the operation has beein commanded, false if it has not.</param>
        private void PrepareToRun(ECurrentOperation op, bool bCommanded)
        {
            // The timer is stopped first so no tick sees half-set state. Every caller restarts it
            // afterwards.
            m_runTimer.Stop();
            // Resetting m_cycleCount gives a commanded run its full grace period of NotRunning
            // ticks.
            m_cycleCount = 0;
            m_operation = op;
            m_bCommanded = bCommanded;
            // The state is PrepareRun while the layout is chosen, so a non-commanded run gets the
            // Running layout. It becomes Running at the end, and later ticks may move a commanded
            // run back to PrepareRun until it leaves the queue.
            CurrentRunState = ERunState.PrepareRun;
            EnableRunButtons(false);
            UpdateStatusControls();

            DbMaintenanceInfo info = new DbMaintenanceInfo();

            // The placeholder info shown while running is named after the plan type for Backup,
            // Purge and Restore. Running copies the live info, and RunNow or any other value uses
            // the reference plan's name.
            switch (op)
            {
                case ECurrentOperation.Backup:
                {
                    info.PlanType = EMaintenanceTypes.Backup;
                    info.Name = Utils.NameFromPlanType(info.PlanType);
                    break;
                }
                case ECurrentOperation.Purge:
                {
                    info.PlanType = EMaintenanceTypes.Purge;
                    info.Name = Utils.NameFromPlanType(info.PlanType);
                    break;
                }
                case ECurrentOperation.Restore:
                {
                    info.PlanType = EMaintenanceTypes.Restore;
                    info.Name = Utils.NameFromPlanType(info.PlanType);
                    break;
                }
                case ECurrentOperation.Running:
                {
                    info.CopyVitals(m_currInfo);
                    break;
                }
                default:
                {
                    info.Name = m_origInfo.Name;
                    break;
                }
            }
            // Both times are set to DateTime.MinValue, so UpdateStatusFields shows "immediately"
            // for the schedule and next run, and "now" when there is no last run.
            // UpdateStatusPanel also won't adopt this placeholder as the reference.
            info.ScheduledTime = DateTime.MinValue;
            info.NextRunTime = DateTime.MinValue;
            // Resetting the counter guarantees the placeholder is drawn even if it compares equal
            // to the reference.
            m_updateCount = 0;

            UpdateStatusPanel(info, false);
            m_errorLink.Visible = false;
            // The running text is set after the panel update, so it replaces the status the
            // placeholder produced.
            m_Status.Text = BtStrings.IDS_RUNNING;
            UpdateStatusVisibility();
            m_Name.Invalidate();
            m_errorLink.Invalidate();
            CurrentRunState = ERunState.Running;
            this.Update();
        }
        #endregion

        #region PrepareSettings
        /// <summary>
        /// Builds a string of XML in the form of XmlDataService for initial housekeeping approval of the
        /// task.
        /// </summary>
        /// <returns>An XML string for SetServiceProperties call.</returns>
        private string PrepareSettings()
        {
            // building a task for approval
            XmlDataService props = new XmlDataService();
            // A new XmlDataService may come without a Maintenance section, so one is created when
            // missing.
            if (props.Maintenance == null)
            {
                props.Maintenance = new DataServiceMaintenance();
            }
            // Enable is always true in this document, whatever the checkbox shows. The checkbox
            // state reaches the helper separately, and unlike EnableMaintenanceImmediately,
            // EnableSpecified is not set here.
            props.Maintenance.Enable = true;
            props.Maintenance.Tasks = new DataServiceMaintenanceTasksTask[1];
            props.Maintenance.Tasks[0] = m_task;
            // An empty serialization makes m_Setup_Click stop before anything is sent.
            return XmlDataService.Serialize(props);
        }
        #endregion

        #region ShowErrorMessage(string, Exception)
        /// <summary>
        /// Shows an error message based on message type.
        /// </summary>
        /// <param name="sCommand">The message with which to identify the cause of the error.</param>
        /// <param name="ex">The exception that indicates what the error was.</param>
        private void ShowErrorMessage(string sCommand, Exception ex)
        {
            // The commanded and queued flags are cleared first, so the tick handler won't send a
            // completion notification for a failed start.
            m_bCommanded = false;
            m_bQueued = false;
            // A plan id equal to Int32.MaxValue is reported with the run-now "already running"
            // message, before the exception is considered.
            if (m_runningPlan == Int32.MaxValue)
            {
                SeagullMessage.Show(SeagullMessage.MsgNum.RUNNOW_FAIL_RUNNING_ERR);
            }
            else if (ex is System.Runtime.Remoting.RemotingException || ex == null)
            {
                SeagullMessage.Show(SeagullMessage.MsgNum.SERVICE_NOT_RUNNING, sCommand,
                    BtStrings.IDS_DATASERVICE_NAME, Utils.LocalMachineName);
            }
            else if (ex != null)
            {
                SeagullMessage.Show(SeagullMessage.MsgNum.PLAN_ERROR, sCommand, ex.Message);
            }
            // The reference info is redrawn with an immediate repaint.
            UpdateStatusPanel(m_origInfo, true);
        }
        #endregion

        #region UpdateCurrentMaintenanceInfo()
        /// <summary>
        /// Gets the current maintenance status info from the service helper.
        /// </summary>
        /// <returns>True if the plan is running, false if not.</returns>
        private bool UpdateCurrentMaintenanceInfo()
        {
            // Without a service connection the plan is reported as not running, and m_currInfo is
            // left unchanged.
            if (m_ClientHelper == null || m_ClientHelper.DataServiceConnection == null)
            {
                return false;
            }

            // The helper is asked about the watched plan id. When it returns nothing, the parent
            // form's plan info is used, and the run is reported as not running.
            DbMaintenanceInfo info = m_maintenanceHelper.GetCurrentMaintenanceInfo(m_runningPlan);
            bool bIsRunning = false;

            if (info != null)
            {
                bIsRunning = DbMaintenanceInfo.IsInProcess(info.RunStatus);
            }
            else if (this.m_parentForm != null)
            {
                info = new DbMaintenanceInfo();
                m_parentForm.GetMaintenanceInfo(info);
            }

            if (info != null)
            {
                // The live copy takes whichever info was found, so later panel updates and the
                // error link read current values.
                m_currInfo.CopyVitals(info);
            }

            return bIsRunning;
        }
        #endregion

        #region EnableMaintenanceImmediately(bool)
        /// <summary>
        /// Modifies and sends updated maintenance properties to the service in order to alter the current
        /// enabled state immediately for status notifications if the settings are to be canceled from the form.
        /// </summary>
        /// <param name="bOnOff">Indicates whether to set maintenance enabled (true) or disabled (false).</param>
        private void EnableMaintenanceImmediately(bool bOnOff)
        {
            XmlDataService props = new XmlDataService();
            bool bRefreshNeeded = false;

            //now init the tasks so searchService will get maintenance log polls
            if (props.Maintenance == null)
            {
                props.Maintenance = new DataServiceMaintenance();
            }
            // EnableSpecified marks Enable as present in the serialized document, so a false value
            // is sent rather than omitted.
            props.Maintenance.Enable = bOnOff;
            props.Maintenance.EnableSpecified = true;

            // When maintenance is turned on with a task at hand, that task is sent and plans are
            // reloaded. Without a task, the helper's default task is used when there is no
            // reference plan or its id is uninitialized. With an existing plan and no task, only
            // the enabled flag is sent.
            if (bOnOff)
            {
                // if setup dialog was canceled after setting enabled on then turning the check off
                if (m_task != null)
                {
                    props.Maintenance.Tasks = new DataServiceMaintenanceTasksTask[1];
                    props.Maintenance.Tasks[0] = m_task;
                    bRefreshNeeded = true;
                }

                // if the plan was turned on from no plan
                else if (m_origInfo == null || DbMaintenanceInfo.IsUninitializedId(m_origInfo.ID))
                {
                    if (m_task == null && m_ClientHelper != null)
                    {
                        m_task = m_ClientHelper.GetDefaultMaintenanceTask();
                    }

                    if (m_task != null)
                    {
                        props.Maintenance.Tasks = new DataServiceMaintenanceTasksTask[1];
                        props.Maintenance.Tasks[0] = m_task;
                        bRefreshNeeded = true;
                    }
                }
            }
            else if (m_task != null)
            {
                // must leave the task intact in order for on check to work properly if canceled

                props.Maintenance.Tasks = new DataServiceMaintenanceTasksTask[1];
                props.Maintenance.Tasks[0] = m_task;
            }

            string sXmlSettings = XmlDataService.Serialize(props);

			// Nothing is sent without a service connection. Otherwise the properties go out with 1
			// as last argument, followed by an explicit enable or disable with the same flag.
			if(!String.IsNullOrEmpty(sXmlSettings) && m_ClientHelper.DataServiceConnection != null)
			{
				Exception exception = null;
				m_ClientHelper.DataServiceConnection.SetServiceProperties(sXmlSettings, null, 1);
				m_ClientHelper.DataServiceConnection.EnableMaintenance(bOnOff, ref exception);

				if (bRefreshNeeded)
				{
					// The plan reload happens only when a task was included, followed by a 100 ms
					// pause as in m_Setup_Click.
					m_ClientHelper.DataServiceConnection.RefreshMaintenancePlans(false, ref exception);

					// sleep for .1 second
					Thread.Sleep(100);
				}
			}
        }
        #endregion

        #region FormatRemoteTimeString
        private string FormatRemoteTimeString(DateTime remoteUTC)
        {
            // Without a parent form the time is printed as received, with no conversion.
            if (m_parentForm == null)
            {
                return remoteUTC.ToString();
            }

            // ToLocalTime treats a value whose Kind is not Local as UTC. The parent form's
            // ToRemoteTime then maps the local time before formatting.
            DateTime localUTC = remoteUTC.ToLocalTime();
            return m_parentForm.ToRemoteTime(localUTC).ToString();
        }
        #endregion

        #endregion protected/private methods

        #region Disposing new MaintenanceControl
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The container holds the run timer created with it, so disposing it also disposes the
            // timer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MaintenanceControl));
            this.gbOtherMaintenanceTasks = new System.Windows.Forms.GroupBox();
            this.panelOtherTasks = new System.Windows.Forms.TableLayoutPanel();
            this.m_Backup = new System.Windows.Forms.Button();
            this.m_ShowSize = new System.Windows.Forms.Button();
            this.m_Purge = new System.Windows.Forms.Button();
            this.m_Restore = new System.Windows.Forms.Button();
            this.gbMaintenanceSetup = new System.Windows.Forms.GroupBox();
            this.panelMaintenanceOptions = new System.Windows.Forms.TableLayoutPanel();
            this.m_DBEnabled = new System.Windows.Forms.CheckBox();
            this.lblMaintenanceSetup = new System.Windows.Forms.Label();
            this.m_Setup = new System.Windows.Forms.Button();
            this.gbMaintenanceStatus = new System.Windows.Forms.GroupBox();
            this.m_progress = new System.Windows.Forms.PictureBox();
            this.m_errorLink = new System.Windows.Forms.LinkLabel();
            this.m_Run = new System.Windows.Forms.Button();
            this.m_Status = new System.Windows.Forms.Label();
            this.m_LastRun = new System.Windows.Forms.Label();
            this.m_NextRun = new System.Windows.Forms.Label();
            this.m_Schedule = new System.Windows.Forms.Label();
            this.m_Name = new System.Windows.Forms.Label();
            this.lblStatusPrompt = new System.Windows.Forms.Label();
            this.lblLastRunPrompt = new System.Windows.Forms.Label();
            this.lblNextRunPrompt = new System.Windows.Forms.Label();
            this.lblSchedulePrompt = new System.Windows.Forms.Label();
            this.lblNamePrompt = new System.Windows.Forms.Label();
            this.m_runTimer = new System.Windows.Forms.Timer(this.components);
            this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.gbOtherMaintenanceTasks.SuspendLayout();
            this.panelOtherTasks.SuspendLayout();
            this.gbMaintenanceSetup.SuspendLayout();
            this.panelMaintenanceOptions.SuspendLayout();
            this.gbMaintenanceStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_progress)).BeginInit();
            this.tableLayoutPanelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbOtherMaintenanceTasks
            // 
            resources.ApplyResources(this.gbOtherMaintenanceTasks, "gbOtherMaintenanceTasks");
            this.gbOtherMaintenanceTasks.Controls.Add(this.panelOtherTasks);
            this.gbOtherMaintenanceTasks.Name = "gbOtherMaintenanceTasks";
            this.gbOtherMaintenanceTasks.TabStop = false;
            // 
            // panelOtherTasks
            // 
            resources.ApplyResources(this.panelOtherTasks, "panelOtherTasks");
            this.panelOtherTasks.Controls.Add(this.m_Backup, 0, 0);
            this.panelOtherTasks.Controls.Add(this.m_ShowSize, 1, 1);
            this.panelOtherTasks.Controls.Add(this.m_Purge, 1, 0);
            this.panelOtherTasks.Controls.Add(this.m_Restore, 0, 1);
            this.panelOtherTasks.Name = "panelOtherTasks";
            // 
            // m_Backup
            // 
            resources.ApplyResources(this.m_Backup, "m_Backup");
            this.m_Backup.Name = "m_Backup";
            this.m_Backup.UseVisualStyleBackColor = true;
            this.m_Backup.Click += new System.EventHandler(this.m_Backup_Click);
            // 
            // m_ShowSize
            // 
            resources.ApplyResources(this.m_ShowSize, "m_ShowSize");
            this.m_ShowSize.Name = "m_ShowSize";
            this.m_ShowSize.UseVisualStyleBackColor = true;
            this.m_ShowSize.Click += new System.EventHandler(this.m_showSize_Click);
            // 
            // m_Purge
            // 
            resources.ApplyResources(this.m_Purge, "m_Purge");
            this.m_Purge.Name = "m_Purge";
            this.m_Purge.UseVisualStyleBackColor = true;
            this.m_Purge.Click += new System.EventHandler(this.m_Purge_Click);
            // 
            // m_Restore
            // 
            resources.ApplyResources(this.m_Restore, "m_Restore");
            this.m_Restore.Name = "m_Restore";
            this.m_Restore.UseVisualStyleBackColor = true;
            this.m_Restore.Click += new System.EventHandler(this.m_Restore_Click);
            // 
            // gbMaintenanceSetup
            // 
            this.gbMaintenanceSetup.Controls.Add(this.panelMaintenanceOptions);
            resources.ApplyResources(this.gbMaintenanceSetup, "gbMaintenanceSetup");
            this.gbMaintenanceSetup.Name = "gbMaintenanceSetup";
            this.gbMaintenanceSetup.TabStop = false;
            // 
            // panelMaintenanceOptions
            // 
            resources.ApplyResources(this.panelMaintenanceOptions, "panelMaintenanceOptions");
            this.panelMaintenanceOptions.Controls.Add(this.m_DBEnabled, 0, 0);
            this.panelMaintenanceOptions.Controls.Add(this.lblMaintenanceSetup, 0, 2);
            this.panelMaintenanceOptions.Controls.Add(this.m_Setup, 0, 1);
            this.panelMaintenanceOptions.Name = "panelMaintenanceOptions";
            // 
            // m_DBEnabled
            // 
            resources.ApplyResources(this.m_DBEnabled, "m_DBEnabled");
            this.m_DBEnabled.Checked = true;
            this.m_DBEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_DBEnabled.Name = "m_DBEnabled";
            this.m_DBEnabled.UseVisualStyleBackColor = true;
            this.m_DBEnabled.CheckedChanged += new System.EventHandler(this.m_DBEnabled_CheckedChanged);
            // 
            // lblMaintenanceSetup
            // 
            resources.ApplyResources(this.lblMaintenanceSetup, "lblMaintenanceSetup");
            this.lblMaintenanceSetup.Name = "lblMaintenanceSetup";
            // 
            // m_Setup
            // 
            resources.ApplyResources(this.m_Setup, "m_Setup");
            this.m_Setup.Name = "m_Setup";
            this.m_Setup.UseVisualStyleBackColor = true;
            this.m_Setup.Click += new System.EventHandler(this.m_Setup_Click);
            // 
            // gbMaintenanceStatus
            // 
            this.gbMaintenanceStatus.Controls.Add(this.m_progress);
            this.gbMaintenanceStatus.Controls.Add(this.m_errorLink);
            this.gbMaintenanceStatus.Controls.Add(this.m_Run);
            this.gbMaintenanceStatus.Controls.Add(this.m_Status);
            this.gbMaintenanceStatus.Controls.Add(this.m_LastRun);
            this.gbMaintenanceStatus.Controls.Add(this.m_NextRun);
            this.gbMaintenanceStatus.Controls.Add(this.m_Schedule);
            this.gbMaintenanceStatus.Controls.Add(this.m_Name);
            this.gbMaintenanceStatus.Controls.Add(this.lblStatusPrompt);
            this.gbMaintenanceStatus.Controls.Add(this.lblLastRunPrompt);
            this.gbMaintenanceStatus.Controls.Add(this.lblNextRunPrompt);
            this.gbMaintenanceStatus.Controls.Add(this.lblSchedulePrompt);
            this.gbMaintenanceStatus.Controls.Add(this.lblNamePrompt);
            resources.ApplyResources(this.gbMaintenanceStatus, "gbMaintenanceStatus");
            this.gbMaintenanceStatus.Name = "gbMaintenanceStatus";
            this.gbMaintenanceStatus.TabStop = false;
            // 
            // m_progress
            // 
            this.m_progress.Image = global::Seagull.BtSystem.Setup.Properties.Resources.Progress;
            resources.ApplyResources(this.m_progress, "m_progress");
            this.m_progress.Name = "m_progress";
            this.m_progress.TabStop = false;
            // 
            // m_errorLink
            // 
            resources.ApplyResources(this.m_errorLink, "m_errorLink");
            this.m_errorLink.Name = "m_errorLink";
            this.m_errorLink.TabStop = true;
            this.m_errorLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_errorLink_LinkClicked);
            // 
            // m_Run
            // 
            resources.ApplyResources(this.m_Run, "m_Run");
            this.m_Run.Name = "m_Run";
            this.m_Run.UseVisualStyleBackColor = true;
            this.m_Run.Click += new System.EventHandler(this.m_Run_Click);
            // 
            // m_Status
            // 
            resources.ApplyResources(this.m_Status, "m_Status");
            this.m_Status.Name = "m_Status";
            // 
            // m_LastRun
            // 
            resources.ApplyResources(this.m_LastRun, "m_LastRun");
            this.m_LastRun.Name = "m_LastRun";
            // 
            // m_NextRun
            // 
            resources.ApplyResources(this.m_NextRun, "m_NextRun");
            this.m_NextRun.Name = "m_NextRun";
            // 
            // m_Schedule
            // 
            resources.ApplyResources(this.m_Schedule, "m_Schedule");
            this.m_Schedule.Name = "m_Schedule";
            // 
            // m_Name
            // 
            resources.ApplyResources(this.m_Name, "m_Name");
            this.m_Name.Name = "m_Name";
            // 
            // lblStatusPrompt
            // 
            resources.ApplyResources(this.lblStatusPrompt, "lblStatusPrompt");
            this.lblStatusPrompt.Name = "lblStatusPrompt";
            // 
            // lblLastRunPrompt
            // 
            resources.ApplyResources(this.lblLastRunPrompt, "lblLastRunPrompt");
            this.lblLastRunPrompt.Name = "lblLastRunPrompt";
            // 
            // lblNextRunPrompt
            // 
            resources.ApplyResources(this.lblNextRunPrompt, "lblNextRunPrompt");
            this.lblNextRunPrompt.Name = "lblNextRunPrompt";
            // 
            // lblSchedulePrompt
            // 
            resources.ApplyResources(this.lblSchedulePrompt, "lblSchedulePrompt");
            this.lblSchedulePrompt.Name = "lblSchedulePrompt";
            // 
            // lblNamePrompt
            // 
            resources.ApplyResources(this.lblNamePrompt, "lblNamePrompt");
            this.lblNamePrompt.Name = "lblNamePrompt";
            // 
            // m_runTimer
            // 
            this.m_runTimer.Interval = 500;
            this.m_runTimer.Tick += new System.EventHandler(this.m_runTimer_Tick);
            // 
            // tableLayoutPanelMain
            // 
            resources.ApplyResources(this.tableLayoutPanelMain, "tableLayoutPanelMain");
            this.tableLayoutPanelMain.Controls.Add(this.gbMaintenanceSetup, 0, 0);
            this.tableLayoutPanelMain.Controls.Add(this.gbMaintenanceStatus, 0, 2);
            this.tableLayoutPanelMain.Controls.Add(this.gbOtherMaintenanceTasks, 0, 1);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            // 
            // MaintenanceControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanelMain);
            this.DoubleBuffered = true;
            this.Name = "MaintenanceControl";
            this.Load += new System.EventHandler(this.MaintenanceControl_Load);
            this.gbOtherMaintenanceTasks.ResumeLayout(false);
            this.gbOtherMaintenanceTasks.PerformLayout();
            this.panelOtherTasks.ResumeLayout(false);
            this.gbMaintenanceSetup.ResumeLayout(false);
            this.panelMaintenanceOptions.ResumeLayout(false);
            this.panelMaintenanceOptions.PerformLayout();
            this.gbMaintenanceStatus.ResumeLayout(false);
            this.gbMaintenanceStatus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_progress)).EndInit();
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.tableLayoutPanelMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region private methods

        #region this.CurrentRunState
        /// <summary>
        /// Gets or sets the current running state.
        /// </summary>
        private ERunState CurrentRunState
        {
            get
            {
                // Reads and writes of m_runState take the same lock as UpdateCurrentRunState's
                // locked sections.
                lock (m_stateLock)
                {
                    return m_runState;
                }
            }

            set
            {
                lock (m_stateLock)
                {
                    m_runState = value;
                }
            }
        }
        #endregion

        #endregion

        #region private attributes

        /// <summary>
        /// Set only through Init(LogDBSetupForm) with a non-null form. Several methods skip their
        /// parent-dependent steps while it is null.
        /// </summary>
        private LogDBSetupForm m_parentForm;
        private bool m_bReadOnly;
        /// <summary>
        /// True while an operation started from this control is being watched. Cleared when the
        /// tick handler finishes the run, or by ShowErrorMessage.
        /// </summary>
        private bool m_bCommanded;
        /// <summary>
        /// Becomes true once a commanded plan is no longer Waiting in the service queue, which lets
        /// the run state leave PrepareRun.
        /// </summary>
        private bool m_bQueued;
        /// <summary>
        /// Reference plan info. UpdateStatusPanel compares against it and fills blank snapshots
        /// from it, and Run now takes its plan name from it.
        /// </summary>
        private DbMaintenanceInfo m_origInfo = new DbMaintenanceInfo();
        /// <summary>
        /// Latest plan info from the service or the parent form, refreshed on every poll and read
        /// by the error link and the Running layout.
        /// </summary>
        private DbMaintenanceInfo m_currInfo = new DbMaintenanceInfo();

        private bool m_bInitialized;
        /// <summary>
        /// Enabled state as loaded by Init(LogDBSetupForm), used by CancelSave.
        /// </summary>
        private bool m_bEnabled;

        /// <summary>
        /// Number of status redraws since the last reset. Above 4, UpdateStatusPanel skips info
        /// equal to the reference.
        /// </summary>
        private int m_updateCount;

        /// <summary>
        /// NotRunning ticks counted during a commanded run's grace period, reset by PrepareToRun.
        /// </summary>
        private int m_cycleCount;

        /// <summary>
        /// The operation being watched, or None when idle.
        /// </summary>
        private ECurrentOperation m_operation = ECurrentOperation.None;

        // the -2147483648 is "unassigned" deliberate to make sure uninitalized or not yet accessed comparisons are referring 
        // to the sql equivalent
        private int m_runningPlan = Int32.MinValue;

        /// <summary>
        /// Designer text of the status prompt, captured in the constructor and restored by the
        /// default layout.
        /// </summary>
        private string m_sLblStatus = string.Empty;
        #endregion

        #region private constants

        /// <summary>
        /// Layout chosen by UpdateShowState, read only by UpdateStatusControls.
        /// </summary>
        private EStatusShowState m_showState;

        /// <summary>
        /// Maintenance task kept for slot 0 of the client helper. It may be null until Init or the
        /// Setup dialog supplies one.
        /// </summary>
        private DataServiceMaintenanceTasksTask m_task;

        /// <summary>
        /// Positions of the status controls captured in the constructor.
        /// </summary>
        private Point m_lblStatusLoc = Point.Empty;
        private Point m_statusLoc = Point.Empty;
        private Point m_lblSchedLoc = Point.Empty;
        private Point m_schedLoc = Point.Empty;
        private Point m_progressLoc = Point.Empty;

        /// <summary>
        /// Guarded by m_stateLock and read through CurrentRunState or UpdateCurrentRunState.
        /// </summary>
        private ERunState m_runState = ERunState.NotRunning;

        private object m_stateLock = new object();

        /// <summary>
        /// Taken from the parent form in Init(LogDBSetupForm) and shared with m_maintenanceHelper.
        /// </summary>
        private ServiceClientHelper m_ClientHelper;

        /// <summary>
        /// Created with the control, and handed its client helper in Init(LogDBSetupForm).
        /// </summary>
        private MaintenanceHelper m_maintenanceHelper = new MaintenanceHelper();

        /// <summary>
        /// True by default, so the control follows the parent's database connection until
        /// MaintenanceEnabled is set to false.
        /// </summary>
        private bool m_bMaintenanceEnabled = true;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbOtherMaintenanceTasks;
        private System.Windows.Forms.Button m_Restore;
        private System.Windows.Forms.Button m_Purge;
        private System.Windows.Forms.Button m_Backup;
        private System.Windows.Forms.GroupBox gbMaintenanceSetup;
        private System.Windows.Forms.CheckBox m_DBEnabled;
        private System.Windows.Forms.Button m_Setup;
        private System.Windows.Forms.Label lblMaintenanceSetup;
        private System.Windows.Forms.GroupBox gbMaintenanceStatus;
        private System.Windows.Forms.Button m_Run;
        private System.Windows.Forms.Label m_Status;
        private System.Windows.Forms.Label m_LastRun;
        private System.Windows.Forms.Label m_NextRun;
        private System.Windows.Forms.Label m_Schedule;
        private System.Windows.Forms.Label m_Name;
        private System.Windows.Forms.Label lblStatusPrompt;
        private System.Windows.Forms.Label lblLastRunPrompt;
        private System.Windows.Forms.Label lblNextRunPrompt;
        private System.Windows.Forms.Label lblSchedulePrompt;
        private System.Windows.Forms.Label lblNamePrompt;
        /// <summary>
        /// Ticks every 500 ms, set in InitializeComponent, and drives all run-state polling.
        /// </summary>
        private System.Windows.Forms.Timer m_runTimer;
        private System.Windows.Forms.LinkLabel m_errorLink;
        /// <summary>
        /// Shows the Progress image from the resources. The running layouts move it next to the
        /// status text and show it, and the default layout hides it.
        /// </summary>
        private System.Windows.Forms.PictureBox m_progress;
        private System.Windows.Forms.Button m_ShowSize;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
        private System.Windows.Forms.TableLayoutPanel panelOtherTasks;
        private System.Windows.Forms.TableLayoutPanel panelMaintenanceOptions;
        #endregion private attributes
    }
}
