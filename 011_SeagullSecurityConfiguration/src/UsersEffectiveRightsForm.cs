/*
 * Shows the effective permissions of one user or group, chosen by name in a combo box. When the
 * form loads, a background worker gathers account names from the directory (when it can connect)
 * and from local accounts. The completion handler merges them into a name-to-lookup map and makes
 * them the combo's autocomplete list. Picking an item, picking through the select dialog, leaving
 * the combo, or pausing while typing all end in LoadEffectivePermissionsForUser. That method
 * resolves the name through the map, asks the security manager which permissions are granted, and
 * writes per-application bit masks into the report.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using Seagull.Security.Configuration.Properties;

using Seagull.Security;
using Seagull.Framework.Controls;

namespace Seagull.Security.Configuration
{
    /// <summary>
    /// A form to show the effective rights for users.
    /// </summary>
    public partial class UsersEffectiveRightsForm : FrameworkForm
    {
        /// <summary>
        /// Pairs the value passed to the security manager with a flag telling whether that value is
        /// a SID (true) or an account name (false); both are fixed at construction.
        /// </summary>
        private class AccountInfo
        {
            private bool _bySID;
            private string _lookupValue = String.Empty;

            public AccountInfo(string lookupValue, bool bySID)
            {
                _lookupValue = lookupValue;
                _bySID = bySID;
            }

            public string LookupValue { get { return _lookupValue; } }
            public bool BySID { get { return _bySID; } }
        }

        /// <summary>
        /// UTC ticks of the last edit to the combo text; zero means no debounced lookup is pending.
        /// </summary>
        private long _lastTextChange;
        private SecurityManager _securityMan;
        private string _groupOrUserName = String.Empty;
        private System.Windows.Forms.AutoCompleteStringCollection _autoCompleteUserList =
            new AutoCompleteStringCollection();
        /// <summary>
        /// Maps a display name to how that account is looked up; filled by AddUser, the select
        /// dialog and the worker's completion handler, and the first entry for a name is always
        /// kept.
        /// </summary>
        private Dictionary<string, AccountInfo> _userNameToLookupValueCollection =
            new Dictionary<string, AccountInfo>();
        BackgroundWorker _autoCompleteWorker = new BackgroundWorker();

        /// <summary>
        /// Initializes a new instance of the <see cref="UsersEffectiveRightsForm"/> class.
        /// </summary>
        /// <param name="securityManager">The security manager.</param>
        public UsersEffectiveRightsForm(SecurityManager securityManager)
        {
            InitializeComponent();

            _securityMan = securityManager;

            // Leaves only column 5 shown among these, the same number
            // LoadEffectivePermissionsForUser passes to SetPermissions.
            effectiveRightsReportControl.ShowColumn(0, false);
            effectiveRightsReportControl.ShowColumn(3, false);
            effectiveRightsReportControl.ShowColumn(4, false);
            effectiveRightsReportControl.ShowColumn(5, true);
            effectiveRightsReportControl.ShowContextMenu = false;
            effectiveRightsReportControl.AddEffectiveRightsIcons();

            // Initialize the report.
            effectiveRightsReportControl.InitializeReport();

            _autoCompleteWorker.WorkerReportsProgress = false;
            // Needed so closeButton_Click can call CancelAsync while the worker is still loading.
            _autoCompleteWorker.WorkerSupportsCancellation = true;
            _autoCompleteWorker.DoWork +=
                new DoWorkEventHandler(LoadAutoCompleteData);
            _autoCompleteWorker.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(_autoCompleteWorker_RunWorkerCompleted);
        }

        /// <summary>
        /// Gets or sets the name of the group or user.
        /// </summary>
        /// <value>The name of the group or user.</value>
        public string GroupOrUserName
        {
            get { return _groupOrUserName; }
            set { _groupOrUserName = value; }
        }

        #region LOADING DATA FOR AUTO-COMPLETE

        /// <summary>
        /// Loads the auto complete data.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.DoWorkEventArgs"/> instance containing the event data.</param>
        void LoadAutoCompleteData(object sender, DoWorkEventArgs e)
        {
            // Result is assigned before any work, so the completion handler receives a dictionary
            // even when the loop returns early on cancellation; that return leaves e.Cancel false,
            // so the partial result is merged.
            Dictionary<string, AccountInfo> loaded = new Dictionary<string, AccountInfo>();
            e.Result = loaded;
            try
            {
                if (ActiveDirectoryManager.CanConnect() == true)
                {
                    // Directory accounts are added before local ones and keyed by SID; a local
                    // account with the same name is then skipped by ContainsKey, so the directory
                    // SID wins for that name.
                    foreach (UserAccount account in ActiveDirectoryManager.Find(String.Empty))
                    {
                        // Cancellation is checked only inside the directory loop; the
                        // local-account loop always runs to the end.
                        if (_autoCompleteWorker.CancellationPending == true)
                        {
                            return;
                        }

                        _autoCompleteUserList.Add(account.Name);

                        if (loaded.ContainsKey(account.Name) == false)
                        {
                            loaded.Add(account.Name, new AccountInfo(account.SID, true));
                        }
                    }
                }

                foreach (UserAccount account in LocalAccountManager.Find(String.Empty))
                {
                    _autoCompleteUserList.Add(account.Name);

                    if (loaded.ContainsKey(account.Name) == false)
                    {
                        loaded.Add(account.Name, new AccountInfo(account.Name, false));
                    }
                }
            }
            catch (Exception)
            {
                // Any exception marks the run cancelled, so the completion handler neither merges
                // the results nor sets up autocomplete.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Handles the RunWorkerCompleted event of the _autoCompleteWorker control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.RunWorkerCompletedEventArgs"/> instance containing the event data.</param>
        void _autoCompleteWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Setup the autocomplete feature.
            if (e.Cancelled == false)
            {
                // Names that are already present, for example from AddUser or the select dialog,
                // keep their existing lookup entry.
                foreach (KeyValuePair<string, AccountInfo> pair in (Dictionary<string, AccountInfo>)e.Result)
                {
                    if (_userNameToLookupValueCollection.ContainsKey(pair.Key) == false)
                    {
                        _userNameToLookupValueCollection.Add(pair.Key, pair.Value);
                    }
                }
                groupUserNameComboBox.AutoCompleteCustomSource = _autoCompleteUserList;
                groupUserNameComboBox.AutoCompleteMode = AutoCompleteMode.Suggest;
                groupUserNameComboBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
            }
            
            // The wait cursor is cleared whether the load succeeded or not.
            UseWaitCursor = false;
        }
        #endregion  //  LOADING DATA FOR AUTO-COMPLETE

        /// <summary>
        /// Handles the Load event of the form control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void UsersEffectiveRightsForm_Load(object sender, EventArgs e)
        {
            // The wait cursor stays on until the worker's completion handler clears it.
            UseWaitCursor = true;
 
            // Load the data for auto-complete.
            _autoCompleteWorker.RunWorkerAsync();
  
            // Load the combo selection.
            if(String.IsNullOrEmpty(GroupOrUserName) == false )
            {
                // IndexOf returns -1 for a name not in Items, which leaves nothing selected; a
                // match fires SelectedIndexChanged and loads that account's rights, which works
                // only if AddUser put the name in the map.
                groupUserNameComboBox.SelectedIndex = groupUserNameComboBox.Items.IndexOf(GroupOrUserName);
            }

            // Readonly effective rights box.
            effectiveRightsReportControl.ReadOnlyActionBoxes(3);
        }

        /// <summary>
        /// Loads the effective permissions for user.
        /// </summary>
        /// <param name="user">The user.</param>
        void LoadEffectivePermissionsForUser(string user)
        {
            try
            {
                // Create a list of all permissions to get.
                List<SecurityPermission> allPermissions = new List<SecurityPermission>();
                foreach (SecurityPermission permission in SecurityPermissions.PermissionMap.Keys)
                {
                    allPermissions.Add(permission);
                }

                // Throws KeyNotFoundException for a name not in the map, such as partly typed
                // text; the catch below then clears the report.
                AccountInfo info = _userNameToLookupValueCollection[user];

                // Get the permissions.
                List<SecurityPermission> permissions = _securityMan.UserHasPermissions(info.LookupValue, info.BySID, allPermissions) as List<SecurityPermission>;
                
                // Convert the permissons to rights bits.
                Dictionary<SecurityApplication, UInt32> rights = new Dictionary<SecurityApplication, UInt32>();
                // Every application starts at 0, so applications with no granted permission are
                // also written, which clears their previous bits.
                foreach (SecurityApplication app in Enum.GetValues(typeof(SecurityApplication)))
                {
                    rights.Add(app, 0);
                }

                foreach (SecurityPermission permission in permissions)
                {
                    // ORs each granted permission's bit into its application's mask; for example,
                    // two permissions of one application with bits 1 and 4 give 5.
                    rights[SecurityManager.GetSecurityApplication(permission)] |= SecurityManager.GetPermissionBit(permission);
                }

                // Now add the rights bits to the report.
                foreach (SecurityApplication app in rights.Keys)
                {
                    effectiveRightsReportControl.SetPermissions(app, rights[app], 5);
                }

                effectiveRightsReportControl.Populate();

            }
            catch
            {
                // Any failure, including an unknown name or a null result from the cast above,
                // leaves an emptied report rather than the previous account's rights.
                effectiveRightsReportControl.ClearEffectivePermissions();
                effectiveRightsReportControl.Populate();
            }
        }

        /// <summary>
        /// Handles the Click event of the closeButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void closeButton_Click(object sender, EventArgs e)
        {
            // Asks a running load to stop; its completion handler can still run after this.
            if(_autoCompleteWorker.IsBusy)
            {
                _autoCompleteWorker.CancelAsync();
            }
            // The click sets OK, although the designer gives this button DialogResult Cancel.
            DialogResult = DialogResult.OK;
            Close();
        }
        /// <summary>
        /// Registers a name with a known lookup value; Dictionary.Add throws on a duplicate name
        /// and the catch swallows it, so the name is then not added to the combo a second time.
        /// </summary>
        internal void AddUser(string name, string lookupValue, bool bySID)
        {
            try
            {
                _userNameToLookupValueCollection.Add(name, new AccountInfo(lookupValue,bySID));
                groupUserNameComboBox.Items.Add(name);
            }
            catch
            {
            }
        }

        private void groupUserNameComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when the selection is cleared, and there is nothing to load
            // then.
            if (groupUserNameComboBox.SelectedIndex < 0)
            {
                return;
            }
            string userName = groupUserNameComboBox.Items[groupUserNameComboBox.SelectedIndex] as string;
            
            LoadEffectivePermissionsForUser(userName);
            effectiveRightsReportControl.Update();
        }

        private void selectButton_Click(object sender, EventArgs e)
        {
            AddSecurityGroupForm SCG = new AddSecurityGroupForm();
            SCG.MultiSelect = false;
            SCG.SetTitle(Resources.SelectUser);
            SCG.SetDescription( Resources.SelectUserDescription );
            // MultiSelect is false, so only the first selected account is read.
            if (SCG.ShowDialog(this) == DialogResult.OK)
            {
                UserAccount selected = SCG.SelectedAccounts[0];
                groupUserNameComboBox.Text = selected.Name;
                groupUserNameComboBox.Items.Add(selected.Name);

                if (_userNameToLookupValueCollection.ContainsKey(selected.Name) == false)
                {
                    // An account without a SID is looked up by its logon name instead.
                    if (String.IsNullOrEmpty(selected.SID) == true)
                    {
                        _userNameToLookupValueCollection.Add(selected.Name, new AccountInfo(selected.LogonName, false));
                    }
                    else
                    {
                        _userNameToLookupValueCollection.Add(selected.Name, new AccountInfo(selected.SID, true));
                    }
                }

                LoadEffectivePermissionsForUser( selected.Name   );
                effectiveRightsReportControl.Update();
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Nothing has been typed since the last lookup.
            if (_lastTextChange == 0)
                return;

            long ticksNow = DateTime.UtcNow.Ticks;
            // Debounces typing: the timer ticks every 75 ms, but a lookup runs only once the text
            // has stayed unchanged for more than 0.5 s (5,000,000 ticks); an edit at time t
            // followed by a tick at t + 0.55 s triggers it.
            if (ticksNow - _lastTextChange > TimeSpan.FromSeconds(0.5).Ticks)
            {
                // Reset before loading so each pause in typing triggers one lookup.
                _lastTextChange = 0;
                LoadEffectivePermissionsForUser(groupUserNameComboBox.Text);
            }
        }

        private void groupUserNameComboBox_TextChanged(object sender, EventArgs e)
        {
            // Get the last time the text changed.
            _lastTextChange = DateTime.UtcNow.Ticks;
        }

        /// <summary>
        /// The timer runs only while the combo has focus.
        /// </summary>
        private void groupUserNameComboBox_Enter(object sender, EventArgs e)
        {
            // Start the timer.
            selectUserTimer.Start();
        }

        /// <summary>
        /// Leaving stops the debounce and loads right away, so any pending edit is handled once
        /// here and not again by the timer.
        /// </summary>
        private void groupUserNameComboBox_Leave(object sender, EventArgs e)
        {
            // Stop the timer.
            selectUserTimer.Stop();

            // Reset the timer.
            _lastTextChange = 0;

            // Select the current combo text.
            string userName = groupUserNameComboBox.Text;
            LoadEffectivePermissionsForUser(userName);
        }
    }
}
