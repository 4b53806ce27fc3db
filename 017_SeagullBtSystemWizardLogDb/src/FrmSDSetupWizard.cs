namespace Seagull.BtSystem.Wizard.LogDb
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using Seagull.Framework.Controls;
    using Seagull.BtSystem.UI;
    using Seagull.BtSystem.BtStringResources;
    using Seagull.BtSystem.Client;

    /// <summary>
    /// Series of wizard windows to walk the user through the setup of the system database.
    /// </summary>
    /// <remarks>This form implements <see cref="IWizardController"/> and the windows wizard pattern.
    /// Pages are shown and removed as the user navigates through the wizard.
    /// </remarks>
    public class FrmSDSetupWizard : FrameworkForm, IWizardController
    {
        #region property: CurrentPage
        /// <summary>returns the currnent page</summary>
        protected IWizardPage CurrentPage
        {
            get
            {
                // Null until Shown has created the paginator, and whenever the paginator has no
                // current step.
                if (m_paginator == null || m_paginator.Current == null)
                    return null;
                return m_paginator.Current.Page;
            }
        }
        #endregion

        #region Constructor.
        /// <summary>
        /// Initializes a new instance of the <see cref="FrmSDSetupWizard"/> class.
        /// </summary>
        public FrmSDSetupWizard()
        {
            // These singletons are read before InitializeComponent, so they exist before any
            // designer-raised event can reach a handler.
            m_config = WizardConfiguration.Instance;
            m_logger = Logger.Instance;
            m_msgLogger = new MsgboxLogger();

            WizardFactory factory = WizardFactory.Instance;
            // The factory gets this form as its container before any page is created in Shown.
            factory.Container = this;

            // Form default font.
            Font = SystemFonts.DialogFont;

            InitializeComponent();

            // Both arrays use the same index order, because RestoreButtonTexts pairs them by
            // index. The texts are captured after InitializeComponent, so they hold the
            // resource-applied defaults.
            m_navigationButtons = new Button[] { m_btnBack, m_btnNext, m_btnCancel };
            m_buttonTexts = new string[] { m_btnBack.Text, m_btnNext.Text, m_btnCancel.Text };

            Icon = Seagull.BtSystem.UI.Properties.Resources.Database_Setup;
        }
        #endregion

        #region public IWizardController io members

        /// <include file='IWizardControllerDoc.xml' path='docs/members[@name="IWizardController"]/SurrenderControl/*' />
        public void SurrenderControl()
        {
            // Switching TopMost on and off brings the window to the front without leaving it
            // topmost.
            TopMost = true;
            TopMost = false;
            // Suspend the wizard; let a derived page run its UI.
            Enabled = false;
        }

        /// <include file='IWizardControllerDoc.xml' path='docs/members[@name="IWizardController"]/ResumeControl/*' />
        public void ResumeControl(ENavigation direction)
        {
            // Re-enable before activating and navigating. The click handlers are called directly
            // with null arguments, and any direction other than Forward or Backward only resumes
            // without moving.
            Enabled = true;

            Activate();

            if (direction == ENavigation.Forward)
                m_btnNext_Click(null, null);
            else if (direction == ENavigation.Backward)
                m_btnBack_Click(null, null);
        }

        /// <include file='IWizardControllerDoc.xml' path='docs/members[@name="IWizardController"]/ResetNavigationButtons/*' />
        public void ResetNavigationButtons()
        {
            RestoreButtonTexts();
            EnableAllButtons(true);
            ShowAllButtons(true);
            SetButtonPositions(true);
        }
        /// <include file='IWizardControllerDoc.xml' path='docs/members[@name="IWizardController"]/UpdateNavigationButtons/*' />
        public void UpdateNavigationButtons(NavigationButtonEventArgs args)
        {
            // Set the message if requested (that means the fields are not
            // empty nor null strings. Setting the values to null is not allowed.

            bool bLayoutChanged = false;
            // Messages with an id not listed below are ignored.
            foreach (NavigationButtonMessage msg in args.Messages)
            {
                bool bButtonLayoutChanged = false;
                switch (msg.Id)
                {
                    case ENavigationButtons.Forward:
                        bButtonLayoutChanged = UpdateButton(msg, m_btnNext);
                        break;
                    case ENavigationButtons.Backward:
                        bButtonLayoutChanged = UpdateButton(msg, m_btnBack);
                        break;
                    case ENavigationButtons.Cancel:
                        bButtonLayoutChanged = UpdateButton(msg, m_btnCancel);
                        break;
                }

                // Once any button reports a change, the flag stays true for the rest of the loop.
                bLayoutChanged = (bLayoutChanged ? true : bButtonLayoutChanged);
            }

            // The buttons are swapped only when Next has just been hidden and Back is still
            // visible. The reverse swap happens only through ResetNavigationButtons.
            if (bLayoutChanged && !m_btnNext.Visible && m_btnBack.Visible)
            {
                SetButtonPositions(false);
            }
        }

        /// <include file='IWizardControllerDoc.xml' path='docs/members[@name="IWizardController"]/EnableVisibleMessages/*' />
        public void EnableVisibleMessages(bool bOnOff)
        {
            if (m_msgLogger != null)
                m_msgLogger.Enabled = bOnOff;
        }

        /// <include file='IWizardControllerDoc.xml' path='docs/members[@name="IWizardController"]/ShowWaitMode/*' />
        public void ShowWaitMode(bool bOnOff)
        {
            Cursor = (bOnOff ? Cursors.WaitCursor : Cursors.Default);
        }
        #endregion

        #region private event handlers
        /// <summary>
        /// Event Handler: FrmSDSetupWizard_Shown
        /// </summary>
        /// <remarks>Fires just after the form has shown.</remarks>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event parameters.</param>
        private void FrmSDSetupWizard_Shown(object sender, EventArgs e)
        {
            // Set the window title text if there is a connection.
            if (m_config.BssHost == null)
            {
                // Without a BssHost the full name is shown. Otherwise the title is formatted with
                // the default server name.
                Text = BtStrings.IDS_SYSTEM_DATABASE_WIZARD_FULLNAME;
            }
            else
            {
                Text = string.Format(BtStrings.IDS_SYSTEM_DATABASE_WIZARD_TITLE,
                    WizardConfiguration.DefaultServerName);
            }

            WizardFactory factory = WizardFactory.Instance;
            WizardEngine engine = WizardEngine.Instance;

            factory.ClearCache();

            // m_paginator is null until here. Activated fires before Shown, which is why the form
            // event handlers check it for null.
            m_paginator = new WizardPaginator(engine.CreateFirstStep());

            m_logger.Verbose(
                string.Format(
                    LogStrings.IDS_ACTIVE_PAGE,
                    WizardFactory.GetPageTitle(m_paginator.Current.Id)));

            // Set up a default location for the message boxes.
            Logger.ParentWindow = new Common.Win32Handle(this.Handle);
            Logger.ParentForm = this;

            // Check configuration settings.
            if (m_config.InitializationErrorMsg != null)
            {
                // Log configuration errors.
                if (m_config.InitializationErrors.Length > 0)
                {
                    SeagullMessage.Show(m_config.InitializationErrorMsg.Value, m_config.InitializationErrors);
                }
                else
                {
                    SeagullMessage.Show(m_config.InitializationErrorMsg.Value);
                }

                // Closing here happens before Begin and before the idle handler is attached. The
                // unsubscribe in FormClosing then removes nothing, which is allowed.
                Close();
                return;
            }

            m_paginator.Begin();
            ShowActivePage(null, m_paginator.Current.Page);
            // OnApplicationIdle dereferences m_paginator without a check, so it is attached only
            // after the paginator exists.
            Application.Idle += OnApplicationIdle;
            Cursor.Current = Cursors.Default;

            // Only center if dialog has default WindowsDefault start position.
            if (StartPosition == FormStartPosition.WindowsDefaultLocation)
            {
                // Centers on the primary screen. For example, a 500 pixel wide form on a 1920
                // pixel screen at X 0 gets X = 0 + (1920 - 500) / 2 = 710.
                Location = new Point((Screen.PrimaryScreen.Bounds.X + (Screen.PrimaryScreen.Bounds.Width - Width) / 2),
                                     (Screen.PrimaryScreen.Bounds.Y + (Screen.PrimaryScreen.Bounds.Height - Height) / 2));
            }

            // Do not show until form is initialized.
            if (IsDisposed)
                return;

            // Show the form
            if (Opacity == 0.0)
                Opacity = 100;

            Activate();

        }
        /// <summary>
        /// Event Handler: FrmSDSetupWizard_FormClosing
        /// </summary>
        /// <remarks>Fires just before the form closes.</remarks>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event parameters.</param>
        private void FrmSDSetupWizard_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Application.Idle is static, so without this the handler would keep running and keep
            // the form reachable after it closes.
            Application.Idle -= OnApplicationIdle;
        }
        /// <summary>
        /// Event Handler: FrmSDSetupWizard_Activated
        /// </summary>
        /// <remarks>Fires just after the form has activated.</remarks>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event parameters.</param>
        private void FrmSDSetupWizard_Activated(object sender, EventArgs e)
        {
            // Resend the event so that the active form will
            // receive the OnFormEvent.
            if (m_paginator != null && m_paginator.Current != null && m_paginator.Current.Page != null)
                m_paginator.Current.Page.OnFormEvent(EFormNotification.Activate);
        }
        /// <summary>
        /// Event Handler: FrmSDSetupWizard_Deactivate
        /// </summary>
        /// <remarks>Fires just after the form deactivates.</remarks>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event parameters.</param>
        private void FrmSDSetupWizard_Deactivate(object sender, EventArgs e)
        {
            if (m_paginator != null && m_paginator.Current != null && m_paginator.Current.Page != null)
                m_paginator.Current.Page.OnFormEvent(EFormNotification.Deactivate);
        }
        /// <summary>
        /// Event Handler: FrmSDSetupWizard_ResizeBegin
        /// </summary>
        /// <remarks>Fires just after resize begin.</remarks>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event parameters.</param>
        private void FrmSDSetupWizard_ResizeBegin(object sender, EventArgs e)
        {
            // ResizeBegin and ResizeEnd also fire when the user moves the form, which is why they
            // are forwarded as MoveBegin and MoveEnd.
            if (m_paginator != null && m_paginator.Current != null && m_paginator.Current.Page != null)
                m_paginator.Current.Page.OnFormEvent(EFormNotification.MoveBegin);
        }
        /// <summary>
        /// Event Handler: FrmSDSetupWizard_ResizeEnd
        /// </summary>
        /// <remarks>Fires just after resize end.</remarks>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event parameters.</param>
        private void FrmSDSetupWizard_ResizeEnd(object sender, EventArgs e)
        {
            if (m_paginator != null && m_paginator.Current != null && m_paginator.Current.Page != null)
                m_paginator.Current.Page.OnFormEvent(EFormNotification.MoveEnd);
        }
        /// <summary>
        /// Event Handler: OnApplicationIdle
        /// </summary>
        /// <remarks>Fires when there is a free time slice.</remarks>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event parameters.</param>
        private void OnApplicationIdle(object sender, EventArgs e)
        {
            if (m_config.NeedDelayedConnectionFailedMessage)
            {
                // The flag is cleared before logging, so a re-entrant Idle during the Error call
                // cannot report the failure twice.
                m_config.NeedDelayedConnectionFailedMessage = false;
                m_logger.Error(SeagullMessage.MsgNum.IDE_MSG_129, new string[] { m_config.ExistingDataSourceName });
            }
            // Call idle handlers for the control managing the content.
            if (m_paginator.Current != null && m_paginator.Current.Page != null)
                m_paginator.Current.Page.OnIdle();
        }


        /// <summary>
        /// Event Handler: m_btnBack_Click
        /// </summary>
        /// <remarks>Fires just after the back navigation button has been clicked.</remarks>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event parameters.</param>
        private void m_btnBack_Click(object sender, EventArgs e)
        {
            if (m_paginator.Current == null)
                return;

            // The old page is captured before moving, so ShowActivePage can remove it from the
            // panel.
            IWizardPage iPrevious = m_paginator.Current.Page;
            if (m_paginator.Previous())
            {
                ShowActivePage(iPrevious, m_paginator.Current.Page);
            }
        }
        /// <summary>
        /// Event Handler: m_btnNext_Click
        /// </summary>
        /// <remarks>Fires just after the next navigation button has been clicked.</remarks>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event parameters.</param>
        private void m_btnNext_Click(object sender, EventArgs e)
        {
            if (m_paginator.Current == null)
                return;

            IWizardPage iPrevious = m_paginator.Current.Page;
            if (m_paginator.Next())
            {
                ShowActivePage(iPrevious, m_paginator.Current.Page);
            }
            else
            {
                // A refused move closes the wizard only on the last step. On any other step the
                // current page stays.
                if (m_paginator.Current != null && m_paginator.Current.IsLast)
                    Close();
            }
        }
        /// <summary>
        /// Event Handler: m_btnCancel_Click
        /// </summary>
        /// <remarks>Fires just after the cancel button has been clicked.</remarks>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event parameters.</param>
        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            // Escape also arrives here, because this button is the form's CancelButton. The form
            // ends with the button's result.
            DialogResult = m_btnCancel.DialogResult;
            Close();
        }
        #endregion

        #region private member functions
        private void ShowActivePage(IWizardPage iPrevious, IWizardPage iNext)
        {
            // Showing the same page again would remove and re-add it, so that case is skipped.
            if (iPrevious == iNext)
                return;

            // Pages must derive from UserControl; otherwise next is null and setting Dock fails.
            UserControl next = iNext as UserControl;

            // Layout is suspended so the removal and the addition are laid out once.
            m_panelContent.SuspendLayout();
            if (iPrevious != null)
                m_panelContent.Controls.Remove(iPrevious as Control);

            // Add to the layout.
            m_panelContent.Controls.Add(next as Control);
            next.Dock = DockStyle.Fill;
            m_panelContent.ResumeLayout(true);
        }
        private void RestoreButtonTexts()
        {
            // Buttons and texts are paired by index, and the loop stops at the shorter array.
            for (int i = 0; i < m_navigationButtons.Length; i++)
            {
                if (i >= m_buttonTexts.Length)
                    return;

                m_navigationButtons[i].Text = m_buttonTexts[i];
            }
        }
        private void EnableAllButtons(bool bOnOff)
        {
            foreach (Button button in m_navigationButtons)
            {
                button.Enabled = bOnOff;
            }
        }
        private void ShowAllButtons(bool bOnOff)
        {
            foreach (Button button in m_navigationButtons)
            {
                button.Visible = bOnOff;
            }
        }
        private bool UpdateButton(NavigationButtonMessage msg, Button button)
        {
            bool bLayoutChange = false;

            // A null or empty text leaves the label unchanged, so a page cannot blank a button.
            if (!string.IsNullOrEmpty(msg.Text) && button.Text != msg.Text)
            {
                button.Text = msg.Text;
                bLayoutChange = true;
            }

            // A null Enabled or Visible means leave the button as it is. A change is flagged only
            // when the value actually differs.
            if (msg.Enabled != null &&
                (button.Enabled != msg.Enabled || msg.Enabled == null))
            {
                button.Enabled = msg.Enabled.Value;
                bLayoutChange = true;
            }

            if (msg.Visible != null &&
                (button.Visible != msg.Visible || msg.Visible == null))
            {
                button.Visible = msg.Visible.Value;
                bLayoutChange = true;
            }

            // The result the wizard ends with when the button is clicked (the exit page's OK or
            // Cancel).
            if (msg.Result != DialogResult.None)
                button.DialogResult = msg.Result;
            return bLayoutChange;
        }

        private void SetButtonPositions(bool bNextVisible)
        {
            // Rearrange layout; the user only sees a BACK button.
            if (bNextVisible)
            {
                // Restore the default order.
                TableLayoutPanelCellPosition oldest = m_tlpButtons.GetCellPosition(m_btnBack);
                // Back in column 0 means the default order is already in place.
                if (oldest.Column == 0) return;

                // Both buttons keep Back's current row; only the columns change.
                oldest.Column = 0;
                m_tlpButtons.SetCellPosition(m_btnBack, oldest);

                oldest.Column = 1;
                m_tlpButtons.SetCellPosition(m_btnNext, oldest);
            }
            else
            {
                // Base NEXT at leftmost location.
                TableLayoutPanelCellPosition newest = new TableLayoutPanelCellPosition(0, 0);
                // Next goes to column 0 and Back to column 1, both in row 0. Cancel stays in
                // column 2.
                m_tlpButtons.SetCellPosition(m_btnNext, newest);
                newest.Column = 1;
                m_tlpButtons.SetCellPosition(m_btnBack, newest);
            }
        }
        #endregion

        #region IWizardController Members

        System.Drawing.Rectangle IWizardController.ClientRectangle
        {
            get
            {
                // Exposes the form's client area to callers that hold only the IWizardController
                // interface.
                return base.ClientRectangle;
            }
        }
        #endregion
        /// <summary>
        /// Clean up resources allocated.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Private members
        private System.ComponentModel.IContainer components;
        private Panel m_panelButtons;
        private TableLayoutPanel m_tlpButtons;
        private Button m_btnBack;
        private Button m_btnNext;
        private Button m_btnCancel;
        private UCHorizontalSeparator m_separator;
        private Panel m_panelContent;
        private WizardPaginator m_paginator;
        private WizardConfiguration m_config;
        private Logger m_logger;
        private MsgboxLogger m_msgLogger;
        private Button[] m_navigationButtons;
        private string[] m_buttonTexts;
        #endregion
        #region Windows designer generated code.
        //--------------------------------------------------------------------------------------------------------------------//
        /// <summary>
        /// Required method for designer support; do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSDSetupWizard));
            this.m_panelButtons = new System.Windows.Forms.Panel();
            this.m_tlpButtons = new System.Windows.Forms.TableLayoutPanel();
            this.m_btnBack = new System.Windows.Forms.Button();
            this.m_btnNext = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_panelContent = new System.Windows.Forms.Panel();
            this.m_separator = new Seagull.BtSystem.Wizard.LogDb.UCHorizontalSeparator();
            this.m_panelButtons.SuspendLayout();
            this.m_tlpButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelButtons
            // 
            this.m_panelButtons.Controls.Add(this.m_tlpButtons);
            resources.ApplyResources(this.m_panelButtons, "m_panelButtons");
            this.m_panelButtons.Name = "m_panelButtons";
            // 
            // m_tlpButtons
            // 
            resources.ApplyResources(this.m_tlpButtons, "m_tlpButtons");
            this.m_tlpButtons.Controls.Add(this.m_btnBack, 0, 0);
            this.m_tlpButtons.Controls.Add(this.m_btnNext, 1, 0);
            this.m_tlpButtons.Controls.Add(this.m_btnCancel, 2, 0);
            this.m_tlpButtons.Name = "m_tlpButtons";
            // 
            // m_btnBack
            // 
            resources.ApplyResources(this.m_btnBack, "m_btnBack");
            this.m_btnBack.Name = "m_btnBack";
            this.m_btnBack.UseVisualStyleBackColor = true;
            this.m_btnBack.Click += new System.EventHandler(this.m_btnBack_Click);
            // 
            // m_btnNext
            // 
            resources.ApplyResources(this.m_btnNext, "m_btnNext");
            this.m_btnNext.Name = "m_btnNext";
            this.m_btnNext.UseVisualStyleBackColor = true;
            this.m_btnNext.Click += new System.EventHandler(this.m_btnNext_Click);
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // m_panelContent
            // 
            resources.ApplyResources(this.m_panelContent, "m_panelContent");
            this.m_panelContent.Name = "m_panelContent";
            // 
            // m_separator
            // 
            resources.ApplyResources(this.m_separator, "m_separator");
            this.m_separator.Name = "m_separator";
            this.m_separator.TabStop = false;
            // 
            // FrmSDSetupWizard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.Controls.Add(this.m_panelContent);
            this.Controls.Add(this.m_separator);
            this.Controls.Add(this.m_panelButtons);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FrmSDSetupWizard";
            this.ShowIcon = false;
            this.Deactivate += new System.EventHandler(this.FrmSDSetupWizard_Deactivate);
            this.ResizeBegin += new System.EventHandler(this.FrmSDSetupWizard_ResizeBegin);
            this.Shown += new System.EventHandler(this.FrmSDSetupWizard_Shown);
            this.Activated += new System.EventHandler(this.FrmSDSetupWizard_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmSDSetupWizard_FormClosing);
            this.ResizeEnd += new System.EventHandler(this.FrmSDSetupWizard_ResizeEnd);
            this.m_panelButtons.ResumeLayout(false);
            this.m_panelButtons.PerformLayout();
            this.m_tlpButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion Windows designer generated code.
        //--------------------------------------------------------------------------------------------------------------------//
    }// end of class FrmSDSetupWizard
}// end of namespace Seagull.BtSystem.Wizard.LogDb
