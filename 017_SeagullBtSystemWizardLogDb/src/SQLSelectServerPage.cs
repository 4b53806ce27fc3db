namespace Seagull.BtSystem.Wizard.LogDb
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows.Forms;
    using Seagull.BtSystem.BtStringResources;
    using Seagull.BtSystem.Client;
    using Seagull.BtSystem.Support;
    using Seagull.BtSystem.UI;
    using Seagull.Framework.Utility;

    /// <summary>
    ///     Page that allows the user to select an existing SQL server and the credentials used to
    ///     connect to it.
    /// </summary>
    public class SQLSelectServerPage : BaseActionPage
    {
        /// <summary>
        ///     Amount of time to wait (in milliseconds) before updating the available list of SQL servers.
        /// </summary>
        private const int cnUpdateTimeout = 1000;

        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button m_btnBrowse;
        private System.Windows.Forms.Label lblLogin;
        private System.Windows.Forms.Button m_btnTestConnection;
        private System.Windows.Forms.ComboBox m_cbxAuth;
        private System.Windows.Forms.ComboBox m_cbxServer;
        private System.Windows.Forms.TextBox m_txtPwd;
        private System.Windows.Forms.TextBox m_txtLoginName;
        private System.Windows.Forms.Label lblPasswd;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.Label lblAuth;
        private System.Windows.Forms.Label lblServer;
        private System.Windows.Forms.Label lblConnInfo;

        /// <summary>
        ///     Next time to update the SQL servers list.
        /// </summary>
        private Stopwatch m_updateTimeout = new Stopwatch();

        /// <summary>
        ///     The current server info that is being looked at on this page.
        /// </summary>
        private ServerSelectionInfo _pageServerInfo = new ServerSelectionInfo();

        /// <summary>
        ///     List of currently available servers.  This list is updated when LoadServers is called.
        /// </summary>
        private List<ServerSelectionInfo> _servers = new List<ServerSelectionInfo>();

        /// <summary>
        ///     Indicates if this page has been previously visited.
        /// </summary>
        private bool _wasVisited = false;

        /// <summary>
        ///     Indicates if the page is in the process of leaving.
        /// </summary>
        private bool _isLeaving = false;

        /// <summary>
        ///     Used to check for page activation.  Activation is done asynchronously,
        ///     but this page's OnActivate method doesn't support async.  Instead,
        ///     this boolean is used to do activation after OnActivate is called.
        /// </summary>
        private bool _isActivated = false;

        /// <summary>
        ///     Used to prevent the server selection changed event from being handled while the
        ///     page is loading its servers list.
        /// </summary>
        private bool _isLoadingServers = false;

        /// <summary>
        ///     Releases the unmanaged resources used by this page and optionally releases the managed
        ///     resources.
        /// </summary>
        /// <param name="disposing">
        ///     Indicates if this page should release its managed resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        ///     Sets up the page's controls.  Called from the Designer, do not call manually.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SQLSelectServerPage));
            this.m_btnBrowse = new System.Windows.Forms.Button();
            this.lblLogin = new System.Windows.Forms.Label();
            this.m_btnTestConnection = new System.Windows.Forms.Button();
            this.m_cbxAuth = new System.Windows.Forms.ComboBox();
            this.m_cbxServer = new System.Windows.Forms.ComboBox();
            this.m_txtPwd = new System.Windows.Forms.TextBox();
            this.m_txtLoginName = new System.Windows.Forms.TextBox();
            this.lblPasswd = new System.Windows.Forms.Label();
            this.lblUser = new System.Windows.Forms.Label();
            this.lblAuth = new System.Windows.Forms.Label();
            this.lblServer = new System.Windows.Forms.Label();
            this.lblConnInfo = new System.Windows.Forms.Label();
            this.m_panelContent.SuspendLayout();
            this.SuspendLayout();
            //
            // m_panelContent
            //
            this.m_panelContent.Controls.Add(this.m_btnBrowse);
            this.m_panelContent.Controls.Add(this.lblLogin);
            this.m_panelContent.Controls.Add(this.m_btnTestConnection);
            this.m_panelContent.Controls.Add(this.m_cbxAuth);
            this.m_panelContent.Controls.Add(this.m_cbxServer);
            this.m_panelContent.Controls.Add(this.m_txtPwd);
            this.m_panelContent.Controls.Add(this.m_txtLoginName);
            this.m_panelContent.Controls.Add(this.lblPasswd);
            this.m_panelContent.Controls.Add(this.lblUser);
            this.m_panelContent.Controls.Add(this.lblAuth);
            this.m_panelContent.Controls.Add(this.lblServer);
            this.m_panelContent.Controls.Add(this.lblConnInfo);
            //
            // m_btnBrowse
            //
            resources.ApplyResources(this.m_btnBrowse, "m_btnBrowse");
            this.m_btnBrowse.Name = "m_btnBrowse";
            this.m_btnBrowse.UseVisualStyleBackColor = true;
            this.m_btnBrowse.Click += new System.EventHandler(this.m_btnBrowse_Click);
            //
            // lblLogin
            //
            resources.ApplyResources(this.lblLogin, "lblLogin");
            this.lblLogin.Name = "lblLogin";
            //
            // m_btnTestConnection
            //
            resources.ApplyResources(this.m_btnTestConnection, "m_btnTestConnection");
            this.m_btnTestConnection.Name = "m_btnTestConnection";
            this.m_btnTestConnection.UseVisualStyleBackColor = true;
            //
            // m_cbxAuth
            //
            this.m_cbxAuth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.m_cbxAuth, "m_cbxAuth");
            this.m_cbxAuth.FormattingEnabled = true;
            this.m_cbxAuth.Items.AddRange(new object[] {
            resources.GetString("m_cbxAuth.Items"),
            resources.GetString("m_cbxAuth.Items1")});
            this.m_cbxAuth.Name = "m_cbxAuth";
            this.m_cbxAuth.SelectedIndexChanged += new System.EventHandler(this.m_cbxAuth_SelectedIndexChanged);
            //
            // m_cbxServer
            //
            resources.ApplyResources(this.m_cbxServer, "m_cbxServer");
            this.m_cbxServer.FormattingEnabled = true;
            this.m_cbxServer.Name = "m_cbxServer";
            this.m_cbxServer.SelectedIndexChanged += new System.EventHandler(this.m_cbxServer_SelectedIndexChanged);
            //
            // m_txtPwd
            //
            resources.ApplyResources(this.m_txtPwd, "m_txtPwd");
            this.m_txtPwd.Name = "m_txtPwd";
            //
            // m_txtLoginName
            //
            resources.ApplyResources(this.m_txtLoginName, "m_txtLoginName");
            this.m_txtLoginName.Name = "m_txtLoginName";
            //
            // lblPasswd
            //
            resources.ApplyResources(this.lblPasswd, "lblPasswd");
            this.lblPasswd.Name = "lblPasswd";
            //
            // lblUser
            //
            resources.ApplyResources(this.lblUser, "lblUser");
            this.lblUser.Name = "lblUser";
            //
            // lblAuth
            //
            resources.ApplyResources(this.lblAuth, "lblAuth");
            this.lblAuth.Name = "lblAuth";
            //
            // lblServer
            //
            resources.ApplyResources(this.lblServer, "lblServer");
            this.lblServer.Name = "lblServer";
            //
            // lblConnInfo
            //
            resources.ApplyResources(this.lblConnInfo, "lblConnInfo");
            this.lblConnInfo.Name = "lblConnInfo";
            //
            // SQLSelectServerPage
            //
            this.Name = "SQLSelectServerPage";
            this.m_panelContent.ResumeLayout(false);
            this.m_panelContent.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        ///     Initializes a new instance of the SQLSelectServerPage class.
        /// </summary>
        public SQLSelectServerPage()
            : base()
        {
            BasicInitialize();
            this.Title = BtStrings.IDS_WIZARD_DB_INFORMATION;
        }

        /// <summary>
        ///     Initializes a new instance of the SQLSelectServerPage class.
        /// </summary>
        /// <param name="sTitle"> Title of the page.</param>
        /// <param name="parent">
        ///     The parent page that is hosting this page. The parent of a wizard page determines how inter-page
        ///     navigation works.
        /// </param>
        /// <param name="config">
        ///     Initializes the configuration to use the SqlSetupConfiguration class.  The config
        ///     is used to determine values on the page and when navigating the wizard.
        /// </param>
        internal SQLSelectServerPage(string sTitle, IWizardController parent, WizardConfiguration config)
            : base(sTitle, parent, config)
        {
            BasicInitialize();
        }

        /// <summary>
        ///     Performs one-time activation steps when the page becomes the active page. This is called
        ///     by BaseWizardPage before the Activated event is fired. When this function returns false
        ///     the page should not become active.
        /// </summary>
        /// <param name="direction">
        ///     The button that was used to navigate to this page. The button may be
        ///     NavigationButton.NoButton if there is no specific start state.
        /// </param>
        /// <param name="bRefresh">
        ///     A false value if this page has not been activated before. If the page has been previously
        ///     activated, this value will return true
        /// </param>
        /// <returns> False if the page is not to be activated.</returns>
        public override bool Activate(ENavigation direction, bool bRefresh)
        {
            if (!base.Activate(direction, bRefresh))
            {
                return false;
            }

            /*
             * Get the latest server info from the configuration.
             */
            this._pageServerInfo.Name = this.m_config.ExistingDataSourceName;
            this._pageServerInfo.User = this.m_config.UserName;
            this._pageServerInfo.WindowsUser = WizardConfiguration.WindowsUser;
            this._pageServerInfo.Password = this.m_config.Password;
            this._pageServerInfo.Authentication = this.m_config.SqlAuthenticationType;

            /*
             * Load the servers and update the UI.
             */
            this.LoadServers();
            // LoadServers must fill the combo first: this searches its items and otherwise falls
            // back to index 0, which throws if the combo is empty.
            this.SelectConfiguredServer();
            // Restarting the stopwatch puts the next periodic reload in UpdateButtons at least
            // cnUpdateTimeout (1000 ms) away.
            this.m_updateTimeout.Reset();
            this.m_updateTimeout.Start();
            // Passing true sets the authentication combo, which raises
            // m_cbxAuth_SelectedIndexChanged when the index changes. On the first activation
            // _isActivated is still false, so the Windows branch there does not copy the text
            // boxes into the page info.
            this.ServerInfoToControls(this._pageServerInfo, true);
            this.m_cbxServer.Focus();

            this._isLeaving = false;
            this.UpdateButtons();
            // Set last so the selection and authentication changes above are not handled as user
            // edits. Nothing on this page clears it again, so this guard only covers the first
            // activation.
            this._isActivated = true;

            return true;
        }

        /// <summary>
        ///     Performs one-time deactivation steps when the page becomes non-active. This is called by
        ///     BaseWizardPage after the OnDeactivate method is called.
        /// </summary>
        /// <param name="direction">
        ///     A button identifier that was clicked to navigate away. This button can be None if the
        ///     navigation was not a result of clicking on a navigation button.
        /// </param>
        /// <returns> Deactivation allowed or denied.</returns>
        public override bool Deactivate(ENavigation direction)
        {
            if (!base.Deactivate(direction))
            {
                return false;
            }

            /*
             * Update the configuration from the UI.
             */
            this.ControlsToServerInfo(this._pageServerInfo, true);

            // Taken before the configuration is overwritten so it can be compared with the new
            // string below.
            var oldConnString = this.m_config.GetConnectionString(false);

            this.m_config.ExistingDataSourceName = this._pageServerInfo.Name;
            this.m_config.SqlAuthenticationType = this._pageServerInfo.Authentication;

            // Under Windows authentication the SQL user name and password already in the
            // configuration are kept as they were.
            if (this.m_config.SqlAuthenticationType == ESqlAuthenticationType.SqlServer)
            {
                this.m_config.UserName = this._pageServerInfo.User;
                this.m_config.Password = this._pageServerInfo.Password;
            }

            if (direction == ENavigation.Forward)
            {
                var newConnString = this.m_config.GetConnectionString(false);

                // Determine if a DB enumeration is needed.
                //
                WizardEngine engine = WizardEngine.Instance;
                // Databases are re-enumerated when the connection string changed or on the first
                // forward pass. Going forward twice with unchanged settings skips it.
                engine.EnumerationNeeded = (oldConnString != newConnString) || !this._wasVisited;

                if (engine.EnumerationNeeded && (m_parent != null))
                {
                    m_parent.ShowWaitMode(true);
                }

                // Only a forward exit counts as a visit; leaving with Back leaves the flag as it
                // was.
                this._wasVisited = true;
            }

            // Both navigation buttons stay disabled until the next Activate clears this flag.
            this._isLeaving = true;
            this.UpdateButtons();
            return true;
        }

        /// <summary>
        ///     Processes the navigation buttons for the page.  Button availability is also handled the
        ///     base class.
        /// </summary>
        protected override void UpdateButtons()
        {
            // Without the shared parent there is nothing to send the button state to.
            if (BaseWizardPage.m_parent == null)
            {
                return;
            }

            NavigationButtonMessage back = this.BackButtonMessage;
            NavigationButtonMessage next = this.NextButtonMessage;

            NavigationButtonEventArgs navigationEventArgs = this.NavigationEventArgs;
            bool isNextEnabled = true;
            // The event args object is reused, so old messages must be dropped before Back and
            // Next are added again.
            navigationEventArgs.Clear();

            /*
             * Update the navigation buttons.
             */
            if (this._isLeaving)
            {
                back.Enabled = next.Enabled = false;
            }
            else
            {
                /*
                 * Send an update to the controller if it's time.
                 */
                if (this.m_updateTimeout.ElapsedMilliseconds >= cnUpdateTimeout)
                {
                    this.LoadServers();
                    this.m_updateTimeout.Reset();
                    this.m_updateTimeout.Start();
                }

                // Next needs a server name, either selected from the list or typed into the combo.
                if (String.IsNullOrEmpty(this.m_cbxServer.Text))
                {
                    isNextEnabled = false;
                }

                next.Enabled = isNextEnabled;
                back.Enabled = true;
            }

            navigationEventArgs.Messages.Add(back);
            navigationEventArgs.Messages.Add(next);

            BaseWizardPage.m_parent.UpdateNavigationButtons(navigationEventArgs);
        }

        /// <summary>
        ///     Defines the Event handler for the Click event for Browse button.
        /// </summary>
        /// <param name="sender"> Control which triggered the event.</param>
        /// <param name="e"> Arguments about the event.</param>
        private void m_btnBrowse_Click(object sender, EventArgs e)
        {
            MsSqlSearcher searcher = null;
            BssNetwork network = null;
            BrowseServersForm browseServers = null;
            WizardEngine engine = WizardEngine.Instance;
            List<string> sqlInstances = engine.SqlInstances;

            try
            {
                using (searcher = new MsSqlSearcher())
                using (network = new BssNetwork())
                {
                    searcher.StartSearch();
                    network.Start();

                    using (DatasourceExtractor extractor = new DatasourceExtractor(network))
                    {
                        browseServers = new BrowseServersForm(
                            searcher,
                            extractor,
                            sqlInstances);

                        // Cancel, or OK with no name, leaves the list and selection unchanged.
                        if (browseServers.ShowDialog() == DialogResult.OK && !String.IsNullOrEmpty(browseServers.SelectedServerName))
                        {
                            String selectedServer = browseServers.SelectedServerName;

                            lock (this.m_cbxServer)
                            {
                                this.m_cbxServer.SuspendLayout();

                                int selectedIndex = this.m_cbxServer.Items.IndexOf(selectedServer);

                                if (selectedIndex != -1)
                                {
                                    // When the index changes this raises
                                    // m_cbxServer_SelectedIndexChanged, which stores the current
                                    // edits on the previous server and loads this one's details.
                                    this.m_cbxServer.SelectedIndex = selectedIndex;
                                }
                                else
                                {
                                    // Remember this server in the servers list and add it to the control's list.
                                    ServerSelectionInfo newServerInfo = this.PrepareNewSelection(selectedServer);
                                    // Adding the server to _servers lets FindServer resolve the
                                    // name. Sorting keeps the order that LoadServers copies into
                                    // the combo.
                                    this._servers.Add(newServerInfo);
                                    this._servers.Sort();

                                    // The page info is switched to the new server before it is
                                    // selected, so the selection handler finds and keeps these
                                    // details.
                                    this._pageServerInfo.CopyFrom(newServerInfo);
                                    this.ServerInfoToControls(this._pageServerInfo, true);

                                    // The item is appended at the end; the next LoadServers
                                    // rewrites the items in sorted order.
                                    this.m_cbxServer.SelectedIndex = this.m_cbxServer.Items.Add(selectedServer);
                                }

                                this.m_cbxServer.ResumeLayout(false);
                            }
                        }

                        // The search is stopped before the dialog is closed and the searcher
                        // disposed.
                        searcher.StopSearch();
                        browseServers.Close();
                    }
                }

                network.Stop();
            }
            catch (Exception)
            {
                // Swallow the exception; the server list will just be left as it is.
            }
        }

        /// <summary>
        ///     Handles when the user changes the authentication combo box.
        /// </summary>
        private void m_cbxAuth_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ConfigControlsForAuthenticationMode();
        }

        /// <summary>
        ///     Handles when the user changes the server combo box.
        /// </summary>
        private void m_cbxServer_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignored while LoadServers rewrites the items, and before the first activation, when
            // selections come from code rather than the user.
            if (this._isLoadingServers || !this._isActivated)
            {
                return;
            }

            /*
             * First get the current controls and remember them because they
             * will be changing.
             */
            this.ControlsToServerInfo(this._pageServerInfo, false);

            ServerSelectionInfo oldSelection = this.FindServer(this._pageServerInfo.Name);

            if (oldSelection != null)
            {
                oldSelection.CopyFrom(this._pageServerInfo);
            }

            /*
             * Now output the new server's information.
             */
            ServerSelectionInfo newSelection = this.FindServer(this.m_cbxServer.SelectedItem.ToString());

            // An unknown name leaves the page info and controls showing the previous server.
            if (newSelection != null)
            {
                this._pageServerInfo.CopyFrom(newSelection);
                this.ServerInfoToControls(this._pageServerInfo, true);
            }
        }

        /// <summary>
        ///     Initializes the page.
        /// </summary>
        private void BasicInitialize()
        {
            // Required for Windows Form Designer support
            InitializeComponent();

            m_btnTestConnection.Visible = false;
        }

        /// <summary>
        ///     Configures the available controls based on the authentication mode.
        /// </summary>
        private void ConfigControlsForAuthenticationMode()
        {
            // The authentication combo's item order must match ESqlAuthenticationType's values,
            // because the index is cast straight to the enum here and in ControlsToServerInfo.
            // ServerInfoToControls casts the other way.
            var authMode = (ESqlAuthenticationType)m_cbxAuth.SelectedIndex;

            if (authMode == ESqlAuthenticationType.Windows)
            {
                // Before the first activation the text boxes don't yet hold this page's
                // credentials, so they are only saved after it. Saving them keeps the SQL login
                // for when the user switches back.
                if (this._isActivated)
                {
                    this._pageServerInfo.User = this.m_txtLoginName.Text;
                    this._pageServerInfo.Password = this.m_txtPwd.Text;
                }

                this.lblUser.Visible = true;
                this.lblUser.Enabled = false;
                this.lblLogin.Visible = false;
                this.lblPasswd.Enabled = false;
                // The Windows account is shown read-only, and no password is used.
                this.m_txtLoginName.Text = this._pageServerInfo.WindowsUser;
                this.m_txtLoginName.Enabled = false;
                this.m_txtPwd.Enabled = false;
                this.m_txtPwd.Text = String.Empty;
            }
            else
            {
                // Recording the mode first makes ServerInfoToControls restore the stored SQL user
                // and password. Passing false keeps it from setting the combo and re-entering this
                // handler.
                this._pageServerInfo.Authentication = authMode;
                ServerInfoToControls(this._pageServerInfo, false);

                this.lblUser.Visible = false;
                this.lblLogin.Visible = true;
                this.lblPasswd.Enabled = true;
                this.m_txtLoginName.Enabled = true;
                this.m_txtPwd.Enabled = true;
            }
        }

        /// <summary>
        ///     Re-loads the current list of servers.
        /// </summary>
        private void LoadServers()
        {
            /*
             * Don't muck with the list when it's being updated.
             */
            if (this.m_cbxServer.DroppedDown)
            {
                // Rewriting items while the drop-down is open would change the list under the
                // user; the next poll tries again.
                return;
            }

            // Suppresses m_cbxServer_SelectedIndexChanged while the items and text are rewritten
            // below.
            this._isLoadingServers = true;

            /*
             * Copy the existing servers into the servers list.
             */
            if ((this._servers.Count == 0) && (this.m_config.SQLServerMRUList != null))
            {
                // The MRU list only seeds an empty list. Each entry becomes a new object carrying
                // the current Windows user, so setting properties on the page's entries leaves the
                // configuration's entries alone.
                foreach (ServerSelectionInfo info in this.m_config.SQLServerMRUList)
                {
                    var copyInfo = new ServerSelectionInfo(info);
                    copyInfo.WindowsUser = WizardConfiguration.WindowsUser;
                    this._servers.Add(copyInfo);
                }
            }

            /*
             * Get the list of existing SQL instances and create server infos for each of
             * these.
             */
            var engine = WizardEngine.Instance;
            ServerSelectionInfo newInfo = null;
            
            foreach (var instance in engine.SqlInstances)
            {
                newInfo = this.PrepareNewSelection(instance);

                // This runs on every poll, so an instance is added only when Contains finds no
                // equal entry, and an existing entry keeps its stored credentials.
                if (!this._servers.Contains(newInfo))
                {
                    this._servers.Add(newInfo);
                }
            }

            // The configured data source is always offered, even when neither the MRU list nor the
            // engine supplied it.
            newInfo = this.PrepareNewSelection(this.m_config.ExistingDataSourceName);
            if (!this._servers.Contains(newInfo))
            {
                this._servers.Add(newInfo);
            }

            // The combo mirrors this order index for index.
            this._servers.Sort();

            // Saved before the items change, since replacing items can change the combo's text.
            var save = this.m_cbxServer.Text;

            /*
             * Update the combo box's items to correspond to the list.
             */
            int ctrlsCount = this.m_cbxServer.Items.Count;
            // Items are overwritten in place, with extra ones appended or trailing ones removed,
            // instead of clearing the list. For example, 3 items and 5 servers gives 3 overwritten
            // and 2 added; 5 items and 3 servers gives 3 overwritten and the last 2 removed.
            for (int i = 0; i < this._servers.Count; ++i)
            {
                if (i < ctrlsCount)
                {
                    this.m_cbxServer.Items[i] = this._servers[i].Name;
                }
                else
                {
                    this.m_cbxServer.Items.Add(this._servers[i].Name);
                }
            }

            while (ctrlsCount > this._servers.Count)
            {
                this.m_cbxServer.Items.RemoveAt(--ctrlsCount);
            }

            /*
             * And preserve the current selection.
             */
            var selection = this.m_cbxServer.SelectedItem as String;

            // This restores what the user had. Typed text is put back if it was lost. If the item
            // at the selected index now names a different server, the selection is cleared and the
            // saved text restored.
            if (!String.IsNullOrEmpty(save))
            {
                if (String.IsNullOrEmpty(selection))
                {
                    if (this.m_cbxServer.Text != save)
                    {
                        this.m_cbxServer.SelectedText = save;
                    }
                }
                else
                {
                    if (selection != save)
                    {
                        this.m_cbxServer.SelectedIndex = -1;
                        this.m_cbxServer.SelectedText = save;
                    }
                }
            }

            this._isLoadingServers = false;
        }

        /// <summary>
        ///     Selects the configured server in the server list.  If there is no configured server, selects the first one in the list.
        /// </summary>
        private void SelectConfiguredServer()
        {
            // Names match ignoring case under the invariant culture; the first match wins.
            var idx = 0;

            foreach (var content in this.m_cbxServer.Items)
            {
                if (((String)content).EqualInvariantCultureIgnoreCase(this._pageServerInfo.Name))
                {
                    this.m_cbxServer.SelectedIndex = idx;
                    return;
                }

                ++idx;
            }

            // No match falls back to the first item.
            this.m_cbxServer.SelectedIndex = 0;
        }

        /// <summary>
        ///     Finds the server with the given name in the current servers list.
        /// </summary>
        /// <param name="serverName">
        ///     Name of the server to search for.
        /// </param>
        /// <returns>
        ///     The server info if found, null if not.
        /// </returns>
        private ServerSelectionInfo FindServer(String serverName)
        {
            return this._servers.Find((info) =>
                {
                    // Case-insensitive; returns the first matching entry, or null when none
                    // matches.
                    return (String.Compare(serverName, info.Name, true) == 0);
                });
        }

        /// <summary>
        ///     Moves info from a ServerSelectionInfo object to the text controls on the page.
        /// </summary>
        /// <param name="info">
        ///     The object to retrieve the information from.
        /// </param>
        /// <param name="setAuthentication">
        ///     Indicates if the authentication combo box should be set.
        /// </param>
        private void ServerInfoToControls(ServerSelectionInfo info, bool setAuthentication)
        {

            // Only SQL logins show stored credentials. Other modes show the Windows user and an
            // empty password.
            if (info.Authentication == ESqlAuthenticationType.SqlServer)
            {
                this.m_txtLoginName.Text = info.User;
                this.m_txtPwd.Text = info.Password;
            }
            else
            {
                this.m_txtLoginName.Text = info.WindowsUser;
                this.m_txtPwd.Text = string.Empty;
            }

            if (setAuthentication)
            {
                // Raises m_cbxAuth_SelectedIndexChanged when the index changes, which then sets
                // the controls for that mode.
                this.m_cbxAuth.SelectedIndex = (int)info.Authentication;
            }
        }

        /// <summary>
        ///     Moves info from the text controls on the page to a ServerSelectionInfo object.
        /// </summary>
        /// <param name="info">
        ///     The object to place the information in.
        /// </param>
        /// <param name="getName">
        ///     Indicates if the name of the server should be retrieved.
        /// </param>
        private void ControlsToServerInfo(ServerSelectionInfo info, bool getName)
        {
            if (getName)
            {

                // A name typed into the combo that is not one of its items is used as is.
                if (this.m_cbxServer.SelectedIndex > -1)
                {
                    info.Name = this.m_cbxServer.SelectedItem as String;
                }
                else
                {
                    info.Name = this.m_cbxServer.Text;
                }
            }

            info.Password = this.m_txtPwd.Text;
            info.Authentication = (ESqlAuthenticationType)this.m_cbxAuth.SelectedIndex;

            // In Windows mode the login box shows the Windows user, so it must not overwrite the
            // stored SQL user.
            if (info.Authentication == ESqlAuthenticationType.SqlServer)
            {
                info.User = this.m_txtLoginName.Text;
            }
        }

        /// <summary>
        ///     Creates a new server selection info object based on the wizard's configuration.
        /// </summary>
        /// <param name="serverName">
        ///     The name of the server
        /// </param>
        /// <returns>
        ///     The prepared selection info.
        /// </returns>
        private ServerSelectionInfo PrepareNewSelection(String serverName)
        {
            // A fresh entry carries only the name and the current Windows user; credentials and
            // authentication keep their defaults.
            return new ServerSelectionInfo()
            {
                Name = serverName,
                WindowsUser = WizardConfiguration.WindowsUser
            };
        }
    }
}
