/*
 * Three wizard pages built on BaseActionPage, each reading and writing the shared
 * WizardConfiguration held in m_config. The upgrade page asks whether to upgrade, optionally with
 * a backup, or to stop. The download page collects the path of a SQL installer and can start a
 * download through the wizard engine. The progress page prints messages and a percentage while
 * setup runs, then shows the final outcome. All three follow one cycle: Activate prepares the
 * controls on arrival, UpdateButtons fills a NavigationButtonEventArgs with the buttons it wants
 * to change and hands it to the parent controller, and Deactivate copies the control values back
 * into m_config.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Drawing.Design;
using System.IO;
using Seagull.BtSystem.Common;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.Wizard.LogDb.Common;
using Seagull.BtSystem.Interfaces;
using System.ComponentModel.Design;

namespace Seagull.BtSystem.Wizard.LogDb
{
    /// <summary>
    /// Upgrade dialog
    /// </summary>
    public class UpgradePage : BaseActionPage
    {
        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblNoUpgrade;
        private RadioButton m_rbNoUpgrade;
        private CheckBox m_chkBackup;
        private Label m_lblUpgrade;
        private Label lblSelectUpgrade;
        private RadioButton m_rbUpgrade;
        private PictureBox m_picWarning;
        private Label m_lblWarning;

        #region construction

        /// <summary>
        /// Sets Title from a resource string itself, whereas the wizard constructor passes its
        /// title to the base class.
        /// </summary>
        public UpgradePage()
        {
            BasicInitialization();
            this.Title = BtSystem.BtStringResources.BtStrings.IDS_WIZARD_UPGRADE;
        }

        /// <summary>
        /// Constructor for main wizard page class
        /// </summary>
        /// <param name="sTitle"></param>
        /// <param name="parent"></param>
        /// <param name="config"></param>
        internal UpgradePage(string sTitle, IWizardController parent, WizardConfiguration config)
            : base(sTitle, parent, config)
        {
            BasicInitialization();
        }
        #endregion

        #region override
        /// <summary>
        /// Prepare when page is about to navigated to
        /// </summary>
        public override bool Activate(ENavigation direction, bool bRefresh)
        {
            // When the base class refuses activation, the method returns before touching any
            // control state.
            if (!base.Activate(direction, bRefresh))
                return false;

            //Enable radio button's tool-tips in multiple-monitor environment
            m_rbNoUpgrade.TabStop = true;
            m_rbUpgrade.TabStop = true;

            // A refresh only re-applies the TabStop settings above; the selection and the buttons
            // are left untouched.
            if (bRefresh)
                return true;
                
            // Arriving in any direction other than Forward keeps the user's earlier choice and
            // only rebuilds the buttons.
            if (direction !=  ENavigation.Forward)
            {
                UpdateButtons();
                return true;
            }
            
            // Toggling twice raises CheckedChanged twice. Setting the button true also unchecks
            // m_rbUpgrade, which sits in the same panel. So if m_rbNoUpgrade was checked, it ends
            // checked with the backup box disabled. Otherwise both buttons end unchecked, the box
            // is disabled, and Next stays disabled until the user picks a button.
            m_rbNoUpgrade.Checked = !m_rbNoUpgrade.Checked;
            m_rbNoUpgrade.Checked = !m_rbNoUpgrade.Checked;

            // In upgrade-only mode the upgrade choice is forced, and its CheckedChanged handler
            // enables the backup box.
            if(m_config.UpgradeOnlyMode)
                m_rbUpgrade.Checked = true;

            UpdateButtons();
            return true;
        }

        /// <summary>
        /// Update page when leaving
        /// </summary>
        /// <param name="direction"></param>
        /// <returns></returns>
        public override bool Deactivate(ENavigation direction)
        {
            if (!base.Deactivate(direction))
                return false;

            // DoUpgrade is written every time. DoBackup is written only when upgrading with the
            // box visible; otherwise the earlier value in m_config stays.
            m_config.DoUpgrade = m_rbUpgrade.Checked;
            if (m_rbUpgrade.Checked && m_chkBackup.Visible)
                m_config.DoBackup = m_chkBackup.Checked;
            // Choosing not to upgrade sets m_bLastPage, which matches the Exit text that
            // UpdateButtons puts on the Next button.
            m_bLastPage = m_rbNoUpgrade.Checked;
            return true;
        }
        protected override void UpdateButtons()
        {
            // Without a parent controller there is nothing to send the button state to.
            if (m_parent == null)
                return;

            NavigationButtonMessage nextMessage = NextButtonMessage;
            NavigationButtonEventArgs args = NavigationEventArgs;
            bool bNextEnabled = false;
            // Clear removes any messages left in the args, so only the messages added below are
            // sent.
            args.Clear();
            if (m_rbNoUpgrade.Checked || m_rbUpgrade.Checked)
            {
                bNextEnabled = true;
            }

            nextMessage.Enabled = bNextEnabled;
            // With neither button checked, Next keeps its current text and only becomes disabled.
            if (m_rbUpgrade.Checked)
            {
                nextMessage.Text = BtSystem.BtStringResources.BtStrings.IDS_NEXT;
            }
            else if (m_rbNoUpgrade.Checked)
            {
                nextMessage.Text = BtSystem.BtStringResources.BtStrings.IDS_EXIT;
            }

            // In upgrade-only mode the Back button is hidden. Its message is added before the Next
            // message.
            if (m_config.UpgradeOnlyMode)
            {
                // no back button
                NavigationButtonMessage backMessage = BackButtonMessage;
                backMessage.Visible = false;
                args.Messages.Add(backMessage);
            }
            args.Messages.Add(nextMessage);
            m_parent.UpdateNavigationButtons(args);
        }
        #endregion

        /// <summary>
        /// This handler only enables the backup box; disabling happens in
        /// m_rbNoUpgrade_CheckedChanged. With neither button checked, the box keeps its last state.
        /// </summary>
        private void m_rbUpgrade_CheckedChanged(object sender, EventArgs e)
        {
            //Enable radio button's tool-tips in multiple-monitor environment
            m_rbNoUpgrade.TabStop = true;
            m_rbUpgrade.TabStop = true;

            if (!m_rbUpgrade.Checked)
                return;

            m_chkBackup.Enabled = true;
        }

        private void m_rbNoUpgrade_CheckedChanged(object sender, EventArgs e)
        {
            // Need to force the setting to true every time the default upgrade button is checked
            //       TabStop. Without this line, you will not be able to keep the tool-tips of "upgrade" button
            //       after minimize and maximize
            m_rbNoUpgrade.TabStop = true;
            m_rbUpgrade.TabStop = true;

            if (!m_rbNoUpgrade.Checked)
                return;
            m_chkBackup.Enabled = false;
        }
        private void BasicInitialization()
        {
            InitializeComponent();
            // The backup box starts enabled only if m_rbUpgrade is already checked once
            // InitializeComponent has run.
            m_chkBackup.Enabled = (m_rbUpgrade.Checked);
            // The warning icon and text appear only for an upgrade that is not backwards
            // compatible. In the other case the upgrade label gets the compatibility text instead.
            m_picWarning.Visible = !m_config.UpgradeIsBackwardsCompatible;
            m_lblWarning.Visible = m_picWarning.Visible;

            if (!m_lblWarning.Visible)
            {
                m_lblUpgrade.Text = Resources.IDS_OLDER_COMPATIBLE;
            }

            // These calls come after the label text is chosen, so IDS_OLDER_COMPATIBLE goes
            // through ReplaceIDSString as well.
            UiHelper.ReplaceIDSString(lblNoUpgrade);
            UiHelper.ReplaceIDSString(m_lblUpgrade);
            UiHelper.ReplaceIDSString(lblSelectUpgrade);
            UiHelper.ReplaceIDSString(m_lblWarning);
            UiHelper.ReplaceIDSString(m_rbNoUpgrade);
            UiHelper.ReplaceIDSString(m_rbUpgrade);
            UiHelper.ReplaceIDSString(m_chkBackup);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout and text come from the resource manager. Within the grid, column 2 holds the
        /// upgrade radio in row 1, its description in row 2, the warning icon in row 3 (with the
        /// warning text in column 3), the backup box in row 4, and the no-upgrade radio and its
        /// label in rows 5 and 6.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UpgradePage));
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.lblNoUpgrade = new Label();
            this.m_rbNoUpgrade = new RadioButton();
            this.m_chkBackup = new CheckBox();
            this.m_lblUpgrade = new Label();
            this.lblSelectUpgrade = new Label();
            this.m_rbUpgrade = new RadioButton();
            this.m_picWarning = new PictureBox();
            this.m_lblWarning = new Label();
            this.m_panelContent.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)(this.m_picWarning)).BeginInit();
            this.SuspendLayout();
            // 
            // m_panelContent
            // 
            this.m_panelContent.Controls.Add(this.tableLayoutPanel1);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.lblNoUpgrade, 2, 6);
            this.tableLayoutPanel1.Controls.Add(this.m_rbNoUpgrade, 2, 5);
            this.tableLayoutPanel1.Controls.Add(this.m_chkBackup, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.m_lblUpgrade, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblSelectUpgrade, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_rbUpgrade, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_picWarning, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.m_lblWarning, 3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // lblNoUpgrade
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.lblNoUpgrade, 2);
            resources.ApplyResources(this.lblNoUpgrade, "lblNoUpgrade");
            this.lblNoUpgrade.Name = "lblNoUpgrade";
            // 
            // m_rbNoUpgrade
            // 
            resources.ApplyResources(this.m_rbNoUpgrade, "m_rbNoUpgrade");
            this.tableLayoutPanel1.SetColumnSpan(this.m_rbNoUpgrade, 2);
            this.m_rbNoUpgrade.Name = "m_rbNoUpgrade";
            this.m_rbNoUpgrade.TabStop = true;
            this.m_rbNoUpgrade.UseVisualStyleBackColor = true;
            this.m_rbNoUpgrade.CheckedChanged += new EventHandler(this.m_rbNoUpgrade_CheckedChanged);
            // 
            // m_chkBackup
            // 
            resources.ApplyResources(this.m_chkBackup, "m_chkBackup");
            this.m_chkBackup.Checked = true;
            this.m_chkBackup.CheckState = CheckState.Checked;
            this.tableLayoutPanel1.SetColumnSpan(this.m_chkBackup, 2);
            this.m_chkBackup.Name = "m_chkBackup";
            this.m_chkBackup.UseVisualStyleBackColor = true;
            // 
            // m_lblUpgrade
            // 
            resources.ApplyResources(this.m_lblUpgrade, "m_lblUpgrade");
            this.tableLayoutPanel1.SetColumnSpan(this.m_lblUpgrade, 2);
            this.m_lblUpgrade.MaximumSize = new Size(420, 0);
            this.m_lblUpgrade.Name = "m_lblUpgrade";
            // 
            // lblSelectUpgrade
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.lblSelectUpgrade, 3);
            resources.ApplyResources(this.lblSelectUpgrade, "lblSelectUpgrade");
            this.lblSelectUpgrade.Name = "lblSelectUpgrade";
            // 
            // m_rbUpgrade
            // 
            resources.ApplyResources(this.m_rbUpgrade, "m_rbUpgrade");
            this.tableLayoutPanel1.SetColumnSpan(this.m_rbUpgrade, 2);
            this.m_rbUpgrade.Name = "m_rbUpgrade";
            this.m_rbUpgrade.TabStop = true;
            this.m_rbUpgrade.UseVisualStyleBackColor = true;
            this.m_rbUpgrade.CheckedChanged += new EventHandler(this.m_rbUpgrade_CheckedChanged);
            // 
            // m_picWarning
            // 
            this.m_picWarning.Image = Resources.Warning;
            resources.ApplyResources(this.m_picWarning, "m_picWarning");
            this.m_picWarning.Name = "m_picWarning";
            this.m_picWarning.TabStop = false;
            // 
            // m_lblWarning
            // 
            resources.ApplyResources(this.m_lblWarning, "m_lblWarning");
            this.m_lblWarning.Name = "m_lblWarning";
            // 
            // UpgradePage
            // 
            this.Name = "UpgradePage";
            this.m_panelContent.ResumeLayout(false);
            this.m_panelContent.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)(this.m_picWarning)).EndInit();
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Stores the SQL installer path in m_config.SqlInstallerPath. A link lets the user start the
    /// download through the wizard engine.
    /// </summary>
    public class SQLDownloadPage : BaseActionPage
    {
        private IContainer components;
        private LinkLabel m_lnkDownloadSqlExpress;
        private Label lblInstallSqlExpress;
        private TextBox m_txtSqlExpressFile;
        private Button m_btnBrowseSqlExpressFile;

        #region construction

        public SQLDownloadPage()
        {
            InitializeComponent();
            this.Title = BtSystem.BtStringResources.BtStrings.IDS_WIZARD_DOWNLOAD_INSTALL;
        }

        /// <summary>
        /// Constructor for main wizard page class
        /// </summary>
        /// <param name="sTitle"></param>
        /// <param name="parent"></param>
        /// <param name="config"></param>
        internal SQLDownloadPage(string sTitle, IWizardController parent, WizardConfiguration config)
            : base(sTitle, parent, config)
        {
            InitializeComponent();
        }
        #endregion

        private void m_lnkDownloadSqlExpress_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Uses the WizardEngine singleton rather than m_parent. The link is marked visited
            // only after DownloadSQLExpress returns.
            WizardEngine parent = WizardEngine.Instance;
            parent.DownloadSQLExpress();
            m_lnkDownloadSqlExpress.LinkVisited = true;
        }

        private void m_txtSqlExpressFile_TextChanged(object sender, EventArgs e)
        {
            // Every edit re-checks whether Next should be enabled.
            UpdateButtons();
        }

        private void m_btnBrowseSqlExpressFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();

            dialog.AddExtension = true;
            dialog.CheckFileExists = true;
            dialog.CheckPathExists = true;
            dialog.Multiselect = false;

            // Uses the Windows 8 filter when IsWindows8 reports NT 6.2, and the general filter
            // otherwise.
            dialog.Filter = IsWindows8() ? BtSystem.BtStringResources.BtStrings.IDS_SQL_EXPRESS_FILTER_WINDOWS8 : BtSystem.BtStringResources.BtStrings.IDS_SQL_EXPRESS_FILTER;

            dialog.Title = BtSystem.BtStringResources.BtStrings.IDS_SQL_EXPRESS_PROMPT;

            // The current text is kept as the initial location only when its directory part
            // exists. Empty text, a bare file name such as x.exe (whose directory part is empty)
            // or a missing folder fall back to the user's Documents folder.
            string folder = m_txtSqlExpressFile.Text;
            if (!string.IsNullOrEmpty(folder))
            {
                string directory = Path.GetDirectoryName(folder);
                if (string.IsNullOrEmpty(directory) || !new DirectoryInfo(directory).Exists)
                    folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            else
            {
                folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            dialog.InitialDirectory = folder;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                m_txtSqlExpressFile.Text = dialog.FileName;

                // An installer whose check does not return OSSufficient switches the wizard to
                // interactive mode. The chosen path is kept in either case.
                if (SqlServerProductManager.TestCompatibility(dialog.FileName) != CompatibilityResult.OSSufficient)
                    m_config.ForcedInteractiveMode = true;

                return;
            }
        }
        #region override
        /// <summary>
        /// Prepare when page is about to navigated to
        /// </summary>
        public override bool Activate(ENavigation direction, bool bRefresh)
        {
            if (!base.Activate(direction, bRefresh))
                return false;

            // A refresh only puts the focus back in the path box.
            if (bRefresh)
            {
                m_txtSqlExpressFile.Focus();
                return true;
            }

            // Arriving Forward reloads the saved path, and setting the text also triggers
            // TextChanged. Arriving Back keeps whatever was typed.
            if (direction == ENavigation.Forward)
                m_txtSqlExpressFile.Text = m_config.SqlInstallerPath;

            UpdateButtons();
            return true;
        }
        /// <summary>
        /// Update page when leaving
        /// </summary>
        /// <param name="direction"></param>
        /// <returns></returns>
        public override bool Deactivate(ENavigation direction)
        {

            // The method never refuses to leave and does not consult the base class. The trimmed
            // path is stored even when it is empty.
            m_config.SqlInstallerPath = m_txtSqlExpressFile.Text.Trim();
            return true;
        }
        protected override void UpdateButtons()
        {
            if (m_parent == null)
                return;

            NavigationButtonMessage nextMessage = NextButtonMessage;
            NavigationButtonEventArgs args = NavigationEventArgs;

            // Next is enabled for any non-empty text, whitespace included, because the check uses
            // the untrimmed text. The file itself is not checked here.
            nextMessage.Enabled = !string.IsNullOrEmpty(m_txtSqlExpressFile.Text);

            args.Clear();
            args.Messages.Add(nextMessage);
            m_parent.UpdateNavigationButtons(args);
        }
        #endregion

        /// <summary>
        /// Returns true only for NT version 6.2. For example, 6.2 gives true, while 6.1, 6.3 or
        /// 10.0 give false.
        /// </summary>
        private bool IsWindows8()
        {
            OperatingSystem os = Environment.OSVersion;
            if (os.Platform == PlatformID.Win32NT
                && os.Version.Major == 6
                && os.Version.Minor == 2)
            {
                return true;
            }
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SQLDownloadPage));
            this.m_lnkDownloadSqlExpress = new LinkLabel();
            this.lblInstallSqlExpress = new Label();
            this.m_txtSqlExpressFile = new TextBox();
            this.m_btnBrowseSqlExpressFile = new Button();
            this.m_panelContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelContent
            // 
            this.m_panelContent.Controls.Add(this.m_btnBrowseSqlExpressFile);
            this.m_panelContent.Controls.Add(this.m_txtSqlExpressFile);
            this.m_panelContent.Controls.Add(this.lblInstallSqlExpress);
            this.m_panelContent.Controls.Add(this.m_lnkDownloadSqlExpress);
            // 
            // m_lnkDownloadSqlExpress
            // 
            resources.ApplyResources(this.m_lnkDownloadSqlExpress, "m_lnkDownloadSqlExpress");
            this.m_lnkDownloadSqlExpress.Name = "m_lnkDownloadSqlExpress";
            this.m_lnkDownloadSqlExpress.TabStop = true;
            this.m_lnkDownloadSqlExpress.UseCompatibleTextRendering = true;
            this.m_lnkDownloadSqlExpress.UseMnemonic = false;
            this.m_lnkDownloadSqlExpress.LinkClicked += new LinkLabelLinkClickedEventHandler(this.m_lnkDownloadSqlExpress_LinkClicked);
            // 
            // lblInstallSqlExpress
            // 
            resources.ApplyResources(this.lblInstallSqlExpress, "lblInstallSqlExpress");
            this.lblInstallSqlExpress.Name = "lblInstallSqlExpress";
            // 
            // m_txtSqlExpressFile
            // 
            this.m_txtSqlExpressFile.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.m_txtSqlExpressFile.AutoCompleteSource = AutoCompleteSource.FileSystem;
            resources.ApplyResources(this.m_txtSqlExpressFile, "m_txtSqlExpressFile");
            this.m_txtSqlExpressFile.Name = "m_txtSqlExpressFile";
            this.m_txtSqlExpressFile.TextChanged += new EventHandler(this.m_txtSqlExpressFile_TextChanged);
            // 
            // m_btnBrowseSqlExpressFile
            // 
            resources.ApplyResources(this.m_btnBrowseSqlExpressFile, "m_btnBrowseSqlExpressFile");
            this.m_btnBrowseSqlExpressFile.Name = "m_btnBrowseSqlExpressFile";
            this.m_btnBrowseSqlExpressFile.UseVisualStyleBackColor = true;
            this.m_btnBrowseSqlExpressFile.Click += new EventHandler(this.m_btnBrowseSqlExpressFile_Click);
            // 
            // SQLDownloadPage
            // 
            this.Name = "SQLDownloadPage";
            this.m_panelContent.ResumeLayout(false);
            this.m_panelContent.PerformLayout();
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Executing SQL script page
    /// </summary>
    public class SetupProgressPage : BaseActionPage
    {
        /// <summary>
        /// Set once ShowFinalStatus has rearranged the page, so that rearrangement happens only
        /// once.
        /// </summary>
        bool m_bStatusShown;
        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private PictureBox m_picSetupDb;
        private Label m_lblSetUp;
        private Label lblCreateDB;
        private ProgressBar m_pbCreateDB;
        private TextBox m_txtCreateDB;

        #region construction

        public SetupProgressPage()
        {
            BasicInitialization();
            this.Title = BtSystem.BtStringResources.BtStrings.IDS_WIZARD_SETTING_UP;
        }
        /// <summary>
        /// Constructor for main wizard page class
        /// </summary>
        /// <param name="sTitle"></param>
        /// <param name="parent"></param>
        /// <param name="config"></param>
        internal SetupProgressPage(string sTitle, IWizardController parent, WizardConfiguration config)
            : base(sTitle, parent, config)
        {
            BasicInitialization();
        }

        #endregion

        #region override
        /// <summary>
        /// Stays true until UpdateButtons completes its first pass after an activation. Activate
        /// sets it back to true.
        /// </summary>
        bool m_bFirstUpdate = true;
        /// <summary>
        /// Prepare when page is about to navigated to
        /// </summary>
        public override bool Activate(ENavigation direction, bool bRefresh)
        {
            if (!base.Activate(direction, bRefresh))
                return false;

            m_bFirstUpdate = true;
            UpdateButtons();
            return true;
        }
        protected override void UpdateButtons()
        {

            NavigationButtonEventArgs args = NavigationEventArgs;
            args.Clear();

            // On the first pass after activation, the Next button is hidden.
            if (m_bFirstUpdate)
            {
                NavigationButtonMessage nextMessage = NextButtonMessage;
                nextMessage.Visible = false;
                args.Messages.Add(nextMessage);
            }

            // Later passes send nothing, not even the cleared args, until m_config.SetupAttempted
            // becomes true.
            if (!m_bFirstUpdate && !m_config.SetupAttempted)
                return;

            m_bFirstUpdate = false;

            NavigationButtonMessage backMessage = BackButtonMessage;
            NavigationButtonMessage cancelMessage = CancelButtonMessage;
            // Cancel stays disabled until setup has been attempted. For example, the first pass
            // hides Next and Back and disables Cancel; a later pass with SetupAttempted true and
            // SetupSuccess true enables Cancel as Finish, or as Exit on failure, and shows the
            // final status.
            bool bCancelEnabled = m_config.SetupAttempted;

            backMessage.Visible = false;
            cancelMessage.Enabled = bCancelEnabled;

            if (bCancelEnabled)
            {
                if (m_config.SetupSuccess)
                {
                    cancelMessage.Text = BtSystem.BtStringResources.BtStrings.IDS_FINISH;
                }
                // use the Cancel button if setup fails
                else
                {
                    cancelMessage.Text = BtSystem.BtStringResources.BtStrings.IDS_EXIT;
                }
                ShowFinalStatus();
            }
            args.Messages.Add(backMessage);
            args.Messages.Add(cancelMessage);
            m_parent.UpdateNavigationButtons(args);
        }

        /// <summary>
        /// Update progress when user state is updated.
        /// </summary>
        public override void OnProgressUpdate(ProgressChangedEventArgs args)
        {
            // Null args are ignored.
            if (args == null)
                return;
            try
            {
                if (args.UserState != null)
                {
                    // msg would be instance of string from the delegate
                    string msg = args.UserState as string;
                    // Each non-empty message becomes its own line. Once Lines reports more than 8
                    // entries, a vertical scrollbar is switched on.
                    if (!string.IsNullOrEmpty(msg))
                        m_txtCreateDB.AppendText(msg + Environment.NewLine);
                    if (m_txtCreateDB.Lines.Length > 8)
                        m_txtCreateDB.ScrollBars = ScrollBars.Vertical;
                }

                // ProgressBar.Value throws ArgumentOutOfRangeException for a value outside
                // Minimum..Maximum. The catch below drops that update, together with any text box
                // error.
                m_pbCreateDB.Value = args.ProgressPercentage;
            }
            catch (Exception)
            {
                // ignore

            }
        }
        #endregion

        private void BasicInitialization()
        {
            // The font is set before InitializeComponent so that the child controls created there
            // inherit the dialog font.
            Font = SystemFonts.DialogFont; 
            InitializeComponent();
            m_picSetupDb.Image = Seagull.BtSystem.UI.Properties.Resources.Connect_Existing_LogDB;

            // The caption follows a priority: upgrade first, then creating a new database,
            // otherwise connecting. For example, UpgradeRequired and CreateNewDatabase both true
            // give the upgrade text.
            if (m_config.UpgradeRequired)
            {
                lblCreateDB.Text = BtSystem.BtStringResources.BtStrings.IDS_UPGRADING_DB;
            }
            else if (m_config.CreateNewDatabase)
            {
                lblCreateDB.Text = BtSystem.BtStringResources.BtStrings.IDS_CREATING_DB;
            }
            else
            {
                lblCreateDB.Text = BtSystem.BtStringResources.BtStrings.IDS_CONNECTING_DB;
            }
        }

        // called from UpdateButtons once final result is shown.
        private void ShowFinalStatus()
        {
            if (m_bStatusShown)
                return;

            // Gives the caption label the progress bar's Y position while keeping its X, and hides
            // the bar. The icon and heading then switch to the success or failure versions
            // according to SetupSuccess.
            Point pt;
            Point ptNoUpgrade = lblCreateDB.Location;
            pt = new Point(ptNoUpgrade.X, m_pbCreateDB.Location.Y);
            lblCreateDB.Text = Resources.IDS_WIZARD_DETAILS;
            lblCreateDB.Location = pt;
            m_pbCreateDB.Visible = false;
            if (m_config.SetupSuccess)
            {
                m_picSetupDb.Image = Seagull.BtSystem.UI.Properties.Resources.Information_hires;
                m_lblSetUp.Text = UiHelper.ReplaceIDSString(Resources.IDS_WIZARD_SETUP_SUCCESS);
            }
            else // failure
            {
                m_picSetupDb.Image = Seagull.BtSystem.UI.Properties.Resources.error_hires;
                 m_lblSetUp.Text = UiHelper.ReplaceIDSString(Resources.IDS_WIZARD_SETUP_FAILURE);
            }
            // Invalidate(true) repaints the child controls as well, so the new images and texts
            // show at once.
            Invalidate(true);
            m_bStatusShown = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// In the grid, the icon sits in column 0, row 0. Column 1 holds the heading in row 0, the
        /// caption in row 1, the progress bar in row 2 and the read-only message box in row 3.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SetupProgressPage));
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.m_picSetupDb = new PictureBox();
            this.m_lblSetUp = new Label();
            this.lblCreateDB = new Label();
            this.m_pbCreateDB = new ProgressBar();
            this.m_txtCreateDB = new TextBox();
            this.m_panelContent.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)(this.m_picSetupDb)).BeginInit();
            this.SuspendLayout();
            // 
            // m_panelContent
            // 
            this.m_panelContent.Controls.Add(this.tableLayoutPanel1);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.m_picSetupDb, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_lblSetUp, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblCreateDB, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_pbCreateDB, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.m_txtCreateDB, 1, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // m_picSetupDb
            // 
            resources.ApplyResources(this.m_picSetupDb, "m_picSetupDb");
            this.m_picSetupDb.Name = "m_picSetupDb";
            this.m_picSetupDb.TabStop = false;
            // 
            // m_lblSetUp
            // 
            resources.ApplyResources(this.m_lblSetUp, "m_lblSetUp");
            this.m_lblSetUp.MaximumSize = new Size(428, 0);
            this.m_lblSetUp.Name = "m_lblSetUp";
            // 
            // lblCreateDB
            // 
            resources.ApplyResources(this.lblCreateDB, "lblCreateDB");
            this.lblCreateDB.Name = "lblCreateDB";
            // 
            // m_pbCreateDB
            // 
            resources.ApplyResources(this.m_pbCreateDB, "m_pbCreateDB");
            this.m_pbCreateDB.Name = "m_pbCreateDB";
            // 
            // m_txtCreateDB
            // 
            this.m_txtCreateDB.BackColor = SystemColors.InactiveBorder;
            resources.ApplyResources(this.m_txtCreateDB, "m_txtCreateDB");
            this.m_txtCreateDB.Name = "m_txtCreateDB";
            this.m_txtCreateDB.ReadOnly = true;
            // 
            // SetupProgressPage
            // 
            this.Name = "SetupProgressPage";
            this.m_panelContent.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)(this.m_picSetupDb)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
