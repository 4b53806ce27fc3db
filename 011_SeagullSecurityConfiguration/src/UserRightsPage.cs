/*
 * Edits the per-account permission table of a security document and its login-override option.
 * DataIn takes the document's UserRights dictionary, keyed by account name, and its
 * SecurityOptions, and lists one item per account, with the element kept in the item's Tag.
 * Selecting an item loads that account's allow and deny bitmasks into the report control. Checking
 * a box there writes them back to the same element. Every edit raises Modified. DataIn must run
 * before any handler that touches _userRights or _securityOptions, since both stay null until
 * then.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Schema;
using System.Drawing;
using Seagull.Security;
using System.Security.Principal;
using Seagull.Framework.Utility;

namespace Seagull.Security.Configuration
{
   internal partial class UserRightsPage : UserControl
   {
      //
      // Member data
      //
      private Dictionary<string, UserRightElement> _userRights;
      /// <summary>
      /// The login-override checkbox handler writes straight into this object.
      /// </summary>
      private SecurityOptionsElement _securityOptions;
      /// <summary>
      /// Started only when the selection becomes empty. Its Tick handler does not stop it, so it
      /// repeats every 100 ms until the next selection change stops it.
      /// </summary>
      private Timer _selectionTimer;
      /// <summary>
      /// Key in _userRights of the selected account, or null when nothing is selected. The
      /// ItemChecked and remove handlers use it to find which element to update or delete.
      /// </summary>
      private string _currentSelectedSecurityGroup;

      //
      // Events
      //
      public event ModifiedEventHandler Modified;

      //
      // Construction
      //
      public UserRightsPage()
      {
         // Must run first, because InitializePage uses imageList1, permissionReportControl and
         // buttonRemoveUser, which are created here.
         InitializeComponent();

         InitializePage();

         // Created stopped; the selection handler starts and stops it.
         _selectionTimer = new Timer();
         _selectionTimer.Interval = 100;
         _selectionTimer.Tick += new EventHandler(_selectionTimer_Tick);

         // Wired here rather than in the designer file, so Delete removes accounts through the
         // same confirmation path as the Remove button.
         userListView.KeyDown += new KeyEventHandler(userListView_KeyDown);
      }

      /// <summary>
      /// Image order matters. Items use (int)AccountType as their image index, so the positions 0,
      /// 1 and 2 added below must match the enum's numeric values.
      /// </summary>
      private void InitializePage()
      {
         imageList1.Images.Add(Properties.Resources.GroupIcon);
         imageList1.Images.Add(Properties.Resources.UserIcon);
         imageList1.Images.Add(Properties.Resources.ComputerIcon);
         
         // Report checkbox changes flow back into _userRights through this handler.
         permissionReportControl.ItemChecked += new System.EventHandler(permissonReportControl_ItemChecked);

         // performs a "UI update" whenever this is called...
         EnableListViewButtons();
      }

      //
      // Public methods
      //
      public void DataIn(SecurityXmlDoc securityDoc)
      {
         // All later edits are made on the objects these properties return. Nothing is written
         // back to securityDoc in this class.
         _userRights = securityDoc.UserRights;
         _securityOptions = securityDoc.SecurityOptions;

         // Cleared before repopulating so that no earlier document's account name is used as a
         // key.
         _currentSelectedSecurityGroup = null;

         userListView.Items.Clear();
         foreach (KeyValuePair<string, UserRightElement> user in _userRights)
         {
            string userName = user.Key;
            UserRightElement element = user.Value;
             
            // The item text starts as the dictionary key. UpdateListViewItemText may extend it
            // with the caption later.
            ListViewItem item = userListView.Items.Add(userName, (int)element.AccountType);
            item.Tag = element;
         }

         // sets the permission header on load...
         if (userListView.Items.Count > 0)
             userListView.Items[0].Selected = true;
         else
             labelPermissions.Text = Properties.Resources.UserPagePermissionHeaderEmpty;

         // The list sorts ascending, so Items[0] selected above is the alphabetically first name,
         // not necessarily the first dictionary entry. SelectedItems[0] is that same item.
         if (userListView.Items.Count > 0)
         {
             permissionReportControl.EnableCheckBoxes(true);
             LoadPermissions(userListView.SelectedItems[0].Tag as UserRightElement);
         }
         else
         {
             // With no accounts there is nothing to edit, so the checkboxes stay disabled.
             permissionReportControl.EnableCheckBoxes(false);
         }

         // Setting Checked raises CheckedChanged only when the value differs. That handler writes
         // the same value back and raises Modified, so loading can report a change.
         checkBoxLoginOverride.Checked = _securityOptions.AllowLoginOverride;

         // Runs after all items exist so that the column width fits the longest final text.
         UpdateListViewItemText();
      }

      /// <summary>
      /// Pushes the account's allow and deny bitmasks for every application in ApplicationMap into
      /// the report control, then redraws it once. It expects user.Application to have an entry for
      /// each key.
      /// </summary>
      private void LoadPermissions(UserRightElement user)
      {
         foreach (SecurityApplication app in SecurityPermissions.ApplicationMap.Keys)
         {
            permissionReportControl.SetAllowRights(app, user.Application[app].Allow);
            permissionReportControl.SetDenyRights(app, user.Application[app].Deny);
         }

         // Called after all rights are set, so the control is rebuilt once and not once per
         // application.
         permissionReportControl.Populate();
      }

      /// <summary>
      /// The reverse of LoadPermissions: it copies the report control's current bitmasks into the
      /// element in place.
      /// </summary>
      private void SetPermissions(UserRightElement user)
      {
         foreach (SecurityApplication app in SecurityPermissions.ApplicationMap.Keys)
         {
            user.Application[app].Allow = permissionReportControl.GetAllowRights(app);
            user.Application[app].Deny = permissionReportControl.GetDenyRights(app);
         }
      }

      private void UpdatePermissionHeader()
      {
         if (_currentSelectedSecurityGroup != null)
            labelPermissions.Text = string.Format(Properties.Resources.UserPagePermissionHeader, _currentSelectedSecurityGroup);
         else
            labelPermissions.Text = Properties.Resources.UserPagePermissionHeaderEmpty;
      }

      /// <summary>
      /// Sizes the single column to the widest item text plus a 24-pixel margin, but never narrower
      /// than the list minus 4. For example, with a list 300 wide and a widest text of 150, 174
      /// rises to 296. With a widest text of 400, the column becomes 424.
      /// </summary>
      private void ResizeListColumn()
      {
         // Reading Handle creates the window handle if it does not exist yet.
         Graphics graphics = Graphics.FromHwnd(userListView.Handle);
         int maxWidth = 0;
         foreach (ListViewItem item in userListView.Items)
         {
            SizeF size = graphics.MeasureString(item.Text, userListView.Font);
            int width = (int)size.Width;
            if (width > maxWidth)
               maxWidth = width;
         }
         maxWidth += 24;  // put 24 pixels of margin
         int minWidth = userListView.Width - 4;  // take into account 2 pixels of horizontal scrollbar on both sides
         if (maxWidth < minWidth)
            maxWidth = minWidth;
         userListView.Columns[0].Width = maxWidth;  // set the colum width
      }

      //
      // List view event handlers
      //
      private void UpdateListViewItemText()
      {
         // Text is rebuilt from Name each time, so repeated calls do not stack captions. Name
         // "Ops" with caption "X\Ops" shows as "Ops (X\Ops)". Items with an empty caption keep
         // their current text.
         foreach (ListViewItem item in userListView.Items)
         {
            UserRightElement element = item.Tag as UserRightElement;
            if (element != null && !string.IsNullOrEmpty(element.Caption))
               item.Text = element.Name + " (" + element.Caption + ")";
         }
         ResizeListColumn();
      }

      /// <summary>
      /// Returns true when the name is already a dictionary key, or when any stored element has
      /// both the same Name and the same Caption. A true result makes the add handler skip the
      /// account without any message.
      /// </summary>
      bool HasUserBeenAdded(UserRightElement userElement)
      {
         // Check if the added user is already in the list...
         if (_userRights.ContainsKey(userElement.Name))
             return true;

         // Check if the added user is currently in the list by "caption" but the
         // the domaib is different (i.e DomainA\user and DomainB\user)...
         foreach (UserRightElement element in _userRights.Values)
         {
             if ((userElement.Name == element.Name) && (userElement.Caption == element.Caption))
                 return true;
         }

         return false;
      }

      /// <summary>
      /// Called on load, on each selection UI update and from the timer, so the button follows the
      /// current selection.
      /// </summary>
      private void EnableListViewButtons()
      {
         bool isItemSelected = userListView.SelectedItems.Count > 0;

         // Remove buttons are dependent on selection
         buttonRemoveUser.Enabled = isItemSelected;
      }

      //
      // Event handlers
      //
      private void permissonReportControl_ItemChecked(object sender, EventArgs e)
      {
         // update the permissions in memory
         if (_currentSelectedSecurityGroup != null)
            SetPermissions(_userRights[_currentSelectedSecurityGroup]);

         // notify the main dialog to enable the OK/Apply buttons
         Modified?.Invoke(this, null);
      }

      /// <summary>
      /// Delete goes through RemoveSelectedUser, including its confirmation box.
      /// </summary>
      private void userListView_KeyDown(object sender, KeyEventArgs e)
      {
         if (e.KeyCode == Keys.Delete)
         {
             RemoveSelectedUser();
         }
      }

      private void userListView_SelectedIndexChanged(object sender, EventArgs e)
      {
         try
         {
             // Stops any pending tick from an earlier empty selection, so the timer cannot disable
             // the UI after this new selection.
             _selectionTimer.Stop();
             if (userListView.SelectedItems.Count > 0)
             {
                 UserRightElement user
                    = userListView.SelectedItems[0].Tag as UserRightElement;
                 // The name becomes the key that later checkbox edits and removal use.
                 _currentSelectedSecurityGroup = user.Name;

                 // Wrapped the permission load inside "if" statement to prevent
                 // an index out of range error caused by item being deleted
                 // from userListView, now _currentSelectedSecurityGroup will
                 // contain the "Name" property of userListView.SelectedItems[0].Tag
                 // that no longer exists... when the _currentSelectedSecurityGroup gets 
                 // assigned to another item when the user clicks from the delete 
                 // button... an index out of range error is thrown because the
                 // _currentSelectedSecurityGroup has been changed to the name of the new
                 // selected item after the removed item "was" at that index...

                 // check if the name ins the collection...
                 if (_userRights.ContainsKey(_currentSelectedSecurityGroup))
                 {
                     // Permissions are loaded only when the name is still a key. During a removal,
                     // the selection can briefly point at an item whose entry is already gone.
                     LoadPermissions(_userRights[_currentSelectedSecurityGroup]);
                 }

                 // Enables the checkboxes and context menu, updates the header and refreshes the
                 // Remove button.
                 UpdateSelectedIndexUI(true);
             }
             else
             {
                 // Cleared at once so that checkbox edits made before the tick are not written to
                 // a removed or unselected account.
                 _currentSelectedSecurityGroup = null;

                 // it appears that userListView.SelectedItems.Count is not updated until
                 // a slight delay when an item is removed from the list, so the Tick
                 // event will perform another check in case this event is prematurely reached
                 _selectionTimer.Start();
             }
         }
         catch (Exception exp)
         {
             // the user profile will be removed and the previous profile updated
             // in the handler called RemoveSelectedUser, however, when another item
             // is selected in the list, if the new item's name is not found in the
             // _userRights collection... an out of range error is thrown...
             Console.WriteLine(exp.Message);
         }
      }

      /// <summary>
      /// Runs the disabled-state update after the list has settled following a removal.
      /// </summary>
      private void _selectionTimer_Tick(object sender, EventArgs e)
      {
         UpdateSelectedIndexUI(false);
      }

      /// <summary>
      /// Shared by the selection handler, the timer and the bulk menu actions, so these UI states
      /// change together.
      /// </summary>
      private void UpdateSelectedIndexUI(bool itemSelected)
      {
         // Enable/Disable the permission checkbox list
         permissionReportControl.EnableCheckBoxes(itemSelected);

         // Enable/Disable right-click menu for report control
         permissionReportControl.ShowContextMenu = itemSelected;

         // Update the label at the top of permission list
         UpdatePermissionHeader();

         // The Remove button follows the selection, which may have changed since the last call.
         EnableListViewButtons();
      }

      //
      // Account Button handlers
      //
      private void buttonAddUser_Click(object sender, EventArgs e)
      {
         // The dialog collects the accounts to add; nothing changes unless it returns OK.
         AddSecurityGroupForm dlg = new AddSecurityGroupForm();

         if (dlg.ShowDialog(this) == DialogResult.OK)
         {
            List<UserAccount> accounts = dlg.SelectedAccounts;
            foreach (UserAccount account in accounts)
            {
               UserRightElement user = new UserRightElement();
               // LogonName is not copied. Name becomes the dictionary key and the list text.
               user.Name = account.Name;
               user.SID = account.SID;
               user.AccountType = account.AccountType;
               user.Domain = account.Domain;
               user.Caption = account.Caption;

               string userName = user.Name;
               // Duplicates are skipped silently, and the rest of the batch continues.
               if (!HasUserBeenAdded(user))
               {
                  // Add would throw on an existing key; the check above prevents that for matching
                  // names.
                  _userRights.Add(userName, user);

                  // New accounts start with each application's default allow mask and no denies.
                  foreach (SecurityApplication app in SecurityPermissions.ApplicationMap.Keys)
                     InitializeDefaultApplicationPermissions(user, app);

                  ListViewItem item = userListView.Items.Add(user.Name, (int)user.AccountType);
                  item.Tag = user;
                  // MultiSelect is off, so after a batch the last added account stays selected.
                  item.Selected = true;
                  permissionReportControl.EnableCheckBoxes(true);
               }
            }

            // Modified is raised whenever the dialog returns OK, even if every account was a
            // duplicate.
            UpdateListViewItemText();
            Modified?.Invoke(this, null);
         }
      }

      private void InitializeDefaultApplicationPermissions(UserRightElement userElement, 
		                                                   SecurityApplication application)
      {
         // The default allow mask comes from SecurityPermissions.GetDefaultApplicationPermissions.
         // Deny is reset to zero so that no earlier deny bits survive a reset.
         uint allowPermissions = SecurityPermissions.GetDefaultApplicationPermissions(application);

         userElement.Application[application].Allow = allowPermissions;
         userElement.Application[application].Deny = 0;
      }

      private void buttonRemoveUser_Click(object sender, EventArgs e)
      {
         RemoveSelectedUser();
      }

      /// <summary>
      /// It removes the dictionary entry by _currentSelectedSecurityGroup, which the selection
      /// handler set from the selected item's Name, and removes the list item by its index.
      /// </summary>
      private void RemoveSelectedUser()
      {
         if (userListView.SelectedIndices.Count == 0)
            return;

         UserRightElement user
            = userListView.SelectedItems[0].Tag as UserRightElement;
         string message;
         // The confirmation text differs for groups and other account types. Cancel leaves
         // everything unchanged.
         if (user.AccountType == AccountType.Group)
             message = Properties.Resources.ConfirmRemoveGroup;
         else
             message = Properties.Resources.ConfirmRemoveUser;

         if (MessageBox.Show(this, message, Properties.Resources.SecurityCenterName,
            MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
            return;

         if (_currentSelectedSecurityGroup != null)
         {
            _userRights.Remove(_currentSelectedSecurityGroup);
            _currentSelectedSecurityGroup = null;
         }

         // Removing the item empties the selection. The selection handler then clears the current
         // name and starts the timer.
         userListView.Items.RemoveAt(userListView.SelectedIndices[0]);

         // The checkboxes are disabled at once, without waiting for the timer tick.
         permissionReportControl.EnableCheckBoxes(false);

         ResizeListColumn();

         Modified?.Invoke(this, null);
      }

      private void checkBoxLoginOverride_CheckedChanged(object sender, EventArgs e)
      {
         _securityOptions.AllowLoginOverride = checkBoxLoginOverride.Checked;
         Modified?.Invoke(this, null);
      }

      //
      // Permissions context menu handlers
      //
      private void userContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
      {
         // With a selection, the menu shows per-account actions; without one, it shows Add. The
         // effective-permissions item is only ever set available, so it shows in both cases.
         if (userListView.SelectedItems.Count > 0)
         {
            userPageMenu_Add.Available = false;
            userPageMenu_AddEffectiveSeparator.Available = false;

            userPageMenu_EffectiveAllowSeparator.Available = true;
            userPageMenu_AllowAll.Available = true;
            userPageMenu_DenyAll.Available = true;
            userPageMenu_UncheckAll.Available = true;
            userPageMenu_ResetToDefaults.Available = true;
            userPageMenu_ResetRemoveSeparator.Available = true;
            userPageMenu_Remove.Available = true;
         }
         else
         {
            userPageMenu_Add.Available = true;
            userPageMenu_AddEffectiveSeparator.Available = true;
            userPageMenu_EffectivePermissions.Available = true;

            userPageMenu_EffectiveAllowSeparator.Available = false;
            userPageMenu_AllowAll.Available = false;
            userPageMenu_DenyAll.Available = false;
            userPageMenu_UncheckAll.Available = false;
            userPageMenu_ResetToDefaults.Available = false;
            userPageMenu_ResetRemoveSeparator.Available = false;
            userPageMenu_Remove.Available = false;
         }
      }

      private void addUserMenuItem_Click(object sender, EventArgs e)
      {
         buttonAddUser_Click(sender, e);
      }

      private void removeUserMenuItem_Click(object sender, EventArgs e)
      {
         buttonRemoveUser_Click(sender, e);
      }

      /// <summary>
      /// Needs a selected item. It edits the element in place. The dictionary and Tag reassignments
      /// store the same object under the same key, and the reload refreshes the checkboxes.
      /// </summary>
      private void ResetToDefaultPermissions()
      {
         UserRightElement user = userListView.SelectedItems[0].Tag as UserRightElement;
         string key = user.Name;
         foreach (SecurityApplication app in SecurityPermissions.ApplicationMap.Keys)
         {
            InitializeDefaultApplicationPermissions(user, app);
         }
         _userRights[key] = user;
         userListView.SelectedItems[0].Tag = user;

         // The checkboxes must be reloaded because this change bypasses the report control.
         LoadPermissions(_userRights[key]);
         UpdateSelectedIndexUI(true);
         Modified?.Invoke(this, null);
      }

      private void resetToDefaultsMenuItem_Click(object sender, EventArgs e)
      {
         ResetToDefaultPermissions();
      }

      /// <summary>
      /// Lists every account in the effective-rights form. The SecurityManager is disposed after
      /// the modal form closes.
      /// </summary>
      private void effectivePermissionsToolStripMenuItem_Click(object sender, EventArgs e)
      {
         using (SecurityManager sm = new SecurityManager())
         {
            UsersEffectiveRightsForm form = new UsersEffectiveRightsForm(sm);
            foreach (ListViewItem item in userListView.Items)
            {
               UserRightElement user = item.Tag as UserRightElement;
               // A local account has an empty domain or one equal to the machine name, compared
               // case-insensitively. It is passed by name with false; any other account is passed
               // by SID with true.
               if (string.IsNullOrEmpty(user.Domain) ||
                  Seagull.Framework.Utility.StringUtility.EqualInvariantCultureIgnoreCase(user.Domain, 
			                                                                              Environment.MachineName))
               {
                  form.AddUser(user.Name, user.Name, false);
               }
               else
               {
                  form.AddUser(user.Name, user.SID, true);
               }
            }

            // Preselects the selected account in the form, if there is one.
            if (userListView.SelectedItems.Count > 0)
            {
               UserRightElement user = userListView.SelectedItems[0].Tag as UserRightElement;
               form.GroupOrUserName = user.Name;
            }

            form.ShowDialog();
         }
      }

      /// <summary>
      /// 0xffffffff sets all 32 allow bits and clears every deny bit for every application. The
      /// menu shows this item only when an account is selected.
      /// </summary>
      private void allowAllMenuItem_Click(object sender, EventArgs e)
      {
         UserRightElement user = userListView.SelectedItems[0].Tag as UserRightElement;
         string key = user.Name;

         foreach (SecurityApplication app in SecurityPermissions.ApplicationMap.Keys)
         {
            user.Application[app].Allow = 0xffffffff;
            user.Application[app].Deny = 0;
         }
         _userRights[key] = user;
         userListView.SelectedItems[0].Tag = user;

         LoadPermissions(_userRights[key]);
         UpdateSelectedIndexUI(true);
         Modified?.Invoke(this, null);
      }

      /// <summary>
      /// The inverse of allow-all: every deny bit is set and every allow bit is cleared.
      /// </summary>
      private void denyAllMenuItem_Click(object sender, EventArgs e)
      {
         UserRightElement user = userListView.SelectedItems[0].Tag as UserRightElement;
         string key = user.Name;

         foreach (SecurityApplication app in SecurityPermissions.ApplicationMap.Keys)
         {
            user.Application[app].Allow = 0x00000000;
            user.Application[app].Deny = 0xffffffff;
         }
         _userRights[key] = user;
         userListView.SelectedItems[0].Tag = user;

         LoadPermissions(_userRights[key]);
         UpdateSelectedIndexUI(true);
         Modified?.Invoke(this, null);
      }

      /// <summary>
      /// Both masks become zero, so no right is explicitly allowed or denied.
      /// </summary>
      private void uncheckAllMenuItem_Click(object sender, EventArgs e)
      {
         UserRightElement user = userListView.SelectedItems[0].Tag as UserRightElement;
         string key = user.Name;

         foreach (SecurityApplication app in SecurityPermissions.ApplicationMap.Keys)
         {
            user.Application[app].Allow = 0x00000000;
            user.Application[app].Deny = 0x00000000;
         }
         _userRights[key] = user;
         userListView.SelectedItems[0].Tag = user;

         LoadPermissions(_userRights[key]);
         UpdateSelectedIndexUI(true);
         Modified?.Invoke(this, null);
      }
   }
}
