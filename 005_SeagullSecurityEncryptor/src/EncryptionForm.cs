/*
 * Lets the user pick label format files, shows each file's current encryption key and re-encrypts
 * the selected files with the key chosen in the combo box. Adding files queues a GetEncryptionTask
 * per new file, and Encrypt queues SetEncryptionTask objects, both on the shared
 * EncryptionManager. Completions come back on another thread through TaskCompleted and are
 * marshalled to the UI thread by Invoke. Each list item's Tag holds the task currently working on
 * it. _setEncryptionTasks counts outstanding encryptions so EnableButtons can lock editing until
 * they finish. The combo index doubles as the encryption value, so index 0 is no key and index n
 * is _keys[n - 1].
 */
using System;
using System.Windows.Forms;
using System.Security.Principal;
using Seagull.BarTender.PrintServer;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Seagull.BarTender.PrintServer.Tasks;
using Seagull.Framework.Controls;
using Microsoft.Win32;
using System.IO;
using System.Threading;
using Seagull.BtSystem.BtStringResources;
using System.Reflection;

namespace Seagull.Security.Encryptor
{
    public partial class EncryptionForm : FrameworkForm
    {
        /// <summary>
        /// Index of the subitem that holds the key text, after the file name column.
        /// </summary>
        const int ItemPassword = 1;
        const string PasswordBrackets = "<{0}>";
        /// <summary>
        /// Loaded once in Load. It stays null if the security manager returns none, and then every
        /// nonzero encryption shows as unknown.
        /// </summary>
        ReadOnlyCollection<EncryptionKey> _keys;
        /// <summary>
        /// Incremented per queued SetEncryptionTask and decremented in UpdateEncryption, so it is
        /// nonzero while any encryption result is still due.
        /// </summary>
        int _setEncryptionTasks;
        /// <summary>
        /// Static, so the last folder is shared by every form instance in the process, though
        /// AddFormats reloads it from the registry each time.
        /// </summary>
        static string _initialBtwDir;

        public EncryptionForm()
        {
            this.InitializeComponent();

            // Called before Load fills the combo box, so Remove, Encrypt and Select All start
            // disabled while the list and combo are empty.
            this.EnableButtons();

            this.FormClosed += new FormClosedEventHandler(this.ModifyEncryptionKeyForm_FormClosed);
            this.Load +=new EventHandler(EncryptionForm_Load);
            this.Icon = Properties.Resources.Encryptor;
            // The manager is a shared instance, so these handlers receive events for every task it
            // runs, not only this form's.
            EncryptionManager.Instance.TaskCompleted += new EventHandler<TaskEventArgs>(this.Instance_TaskCompleted);
            EncryptionManager.Instance.ErrorOccurred += new EventHandler<EngineErrorEventArgs>(this.Instance_ErrorOccurred);
        }

        void EncryptionForm_Load(object sender, EventArgs e)
        {
            using (SecurityManager manager = new SecurityManager())
            {
                // Combo item 0 is the "none" entry and item n is _keys[n - 1], so SelectedIndex
                // can be passed straight to SetEncryptionTask as the encryption value.
                _keys = manager.FormatEncryptionKeys ;
                if (_keys != null)
                {
                    this.comboNewKey.Items.Clear();
                    this.comboNewKey.Items.Add(String.Format(PasswordBrackets ,BtStrings.IDS_NONE));

                    string keyName;
                    foreach (EncryptionKey key in _keys)
                    {
                        keyName = key.EncryptionKeyName;
                        this.comboNewKey.Items.Add(keyName);
                    }

                    // Preselects the first real key when at least one exists, or "none" otherwise;
                    // with three keys the combo holds four items and index 1 is chosen.
                    this.comboNewKey.SelectedIndex = this.comboNewKey.Items.Count > 1 ? 1 : 0;
                }

                this.EnableButtons();
            }
        }

        #region Event handling

        // Add button clicked event handling.
        // ---------------------------------------------------------------------
        void buttonAdd_Click(object sender, EventArgs e)
        {
            this.AddFormats();

            //Enable buttons.
            this.EnableButtons();
         }

        // Delete button clicked event handling.
        // ---------------------------------------------------------------------
        void buttonRemove_Click(object sender, EventArgs e)
        {
            GetEncryptionTask task;

            foreach (ListViewItem item in this.listViewFormats.SelectedItems)
            {
                // Only lookups still pending are aborted; a SetEncryptionTask cannot be here
                // because Remove is disabled while any encryption is outstanding.
                task = item.Tag as GetEncryptionTask;
                if (task != null)
                {
                    EncryptionManager.Instance.AbortTask(task );
                }

                //Remove label format from list.
                this.listViewFormats.Items.Remove(item);
            }

            //Enable buttons.
            this.EnableButtons();
        }

        // Selecte All button clicked event handling.
        // ---------------------------------------------------------------------
        void buttonSelectAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in this.listViewFormats.Items)
            {
                item.Selected = true;
            }
        }

        // Encrypt button clicked event handling.
        // ---------------------------------------------------------------------
        void buttonEncrypt_Click(object sender, EventArgs e)
        {
            this.EncryptFormats();
        }

        // Close button clicked event handling.
        // ---------------------------------------------------------------------
        void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        // Help button clicked event handling.
        // ---------------------------------------------------------------------
        void buttonHelp_Click(object sender, EventArgs e)
        {
            // The topic name is resolved inside the help file located by ShowTopic.
            this.ShowTopic(this, "SecCenterViewModifyFormatEncryptionKeyForm.html");
        }

        // List view selection changed event handling.
        // ---------------------------------------------------------------------
        void listViewFormats_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Enable buttons.
            this.EnableButtons();
        }

        void ModifyEncryptionKeyForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Close handler: aborts every task still tied to an item, whether lookup or
            // encryption.
            Cursor.Current = Cursors.WaitCursor;
            EncryptionTask task;

            //Abort pending tasks.
            foreach (ListViewItem item in this.listViewFormats.Items)
            {
                task = item.Tag as EncryptionTask;
                if (task != null)
                {
                    EncryptionManager.Instance.AbortTask(task);
                }
            }

            // Stop runs on a pool thread, so this handler does not wait for it.
            ThreadPool.QueueUserWorkItem(new WaitCallback(Cleanup));
            Cursor.Current = Cursors.Default;
        }

        #endregion

        // Enable or disable buttons.
        // ---------------------------------------------------------------------
        void EnableButtons()
        {
            // While any encryption is pending, Remove, the key combo and Encrypt stay disabled;
            // Select All only needs a non-empty list.
            bool setting = (_setEncryptionTasks > 0);

            this.buttonRemove.Enabled = !setting && (this.listViewFormats.SelectedItems.Count > 0);
            this.buttonSelectAll.Enabled = this.listViewFormats.Items.Count > 0;

            this.labelNewKey.Enabled = this.comboNewKey.Enabled = 
                !setting && (this.comboNewKey.Items.Count > 0);
            this.buttonEncrypt.Enabled = !setting &&
                (this.listViewFormats.SelectedItems.Count > 0) && (comboNewKey.SelectedItem != null);
        }

        // Ask user to selected an existing label format or create a new one.
        // ---------------------------------------------------------------------
        void AddFormats()
        {
            // The permission check comes first, so a denied user sees the message and no file
            // dialog.
            if (!HasPermission(SecurityPermission.CreateLabelFormatView))
            {
                return;
            }

            //Create file selection dialog.
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Multiselect = true;
            fileDialog.Filter = Properties.Resources.BtwFileTypeFilter;
            fileDialog.Title = Properties.Resources.AddLabelFormats;

            //Get initial directory from regestry.
            RegistryKey key = Registry.CurrentUser.CreateSubKey(
                @"SOFTWARE\Seagull Scientific\Security Center");
            // The user's last folder is preferred. Only when it is missing or empty is the
            // product's format install directory tried. Any registry failure there, including a
            // missing key, is swallowed and leaves the dialog without an initial folder.
            _initialBtwDir = key.GetValue("Add Label Formats Directory") as string;
            if (string.IsNullOrEmpty(_initialBtwDir))
            {
                try
                {
                    RegistryKey root = Registry.LocalMachine;
                    RegistryKey generalKey = root.OpenSubKey(
                        @"SOFTWARE\Seagull Scientific\BarTender\General");
                    string directory = generalKey.GetValue("Format Install Directory") as string;
                    if (string.IsNullOrEmpty(fileDialog.InitialDirectory))
                    {
                        _initialBtwDir = directory;
                    }
                }
                catch
                {
                }
            }
            fileDialog.InitialDirectory = _initialBtwDir;

            //Open file selection dialog, add selected lable formats.
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                //Save selected folder to registry.
                _initialBtwDir = Path.GetDirectoryName(fileDialog.FileName);
                key.SetValue("Add Label Formats Directory", _initialBtwDir);

                //Add selected label formats.
                GetEncryptionTask task;
                // Files already listed, matched by exact path text, are skipped, so adding the
                // same file twice keeps one item and one pending lookup.
                ListViewItem item;
                bool exist;
                List<Task> tasks = new List<Task>();
                foreach (string filename in fileDialog.FileNames)
                {
                    exist = false;
                    foreach (ListViewItem itemTemp in this.listViewFormats.Items)
                    {
                        if (itemTemp.Text == filename)
                        {
                            exist = true;
                            break;
                        }
                    }

                    if (!exist)
                    {
                        //Add file name item.
                        item = new ListViewItem(filename);
                        // The item's Name is the path so UpdateEncryption can find it with
                        // Items[task.Filename].
                        item.Name = filename;

                        //Add password item.
                        item.SubItems.Add(
                            String.Format(PasswordBrackets,Properties.Resources.PasswordRetrieving));

                        this.listViewFormats.Items.Add(item);

                        //Add task to retrieve current encryption value.
                        task = new GetEncryptionTask(filename);
                        item.Tag = task;
                        // Tag links the item to its lookup, so a later result can be checked
                        // against the task the item is still waiting on.
                        tasks.Add(task);

                    }
                }

                if (tasks.Count != 0)
                {
                    EncryptionManager.Instance.QueueTasks(tasks);
                }
            }
        }

        // Encrypt selected label formats.
        // ---------------------------------------------------------------------
        void EncryptFormats()
        {
            // Nothing is done with an empty selection, and a denied permission shows a message and
            // returns.
            if (this.listViewFormats.SelectedItems.Count == 0)
            {
                return;
            }

            if (!HasPermission(SecurityPermission.ModifyEncryptionKey))
            {
                return;
            }

            List<Task> tasks = new List<Task>();
            // SelectedIndex is the encryption value: 0 means no key and, for example, 2 means
            // _keys[1].
            int key = this.comboNewKey.SelectedIndex;
            GetEncryptionTask getTask;
            SetEncryptionTask setTask;

            //Check the label format and encrypt.
            foreach (ListViewItem item in this.listViewFormats.SelectedItems)
            {
                // An item already showing the text for this index, such as the key name for index
                // 2, is skipped. Items still showing the retrieving or unknown text are always
                // re-encrypted.
                if (item.SubItems[ItemPassword].Text == this.GetPasswordString(key))
                {
                    //Don't reencrypt a label format.
                    continue;
                }

                getTask = item.Tag as GetEncryptionTask;
                if (getTask != null)
                {
                    // A pending lookup is abandoned because the new encryption supersedes it.
                    // Clearing Tag makes the check below pass.
                    EncryptionManager.Instance.AbortTask(getTask);
                    item.Tag = null;
                }

                // A non-null Tag here can only be an encryption already in progress, so such an
                // item is left alone.
                if (item.Tag == null)
                {
                    //Set password item.
                    item.SubItems[1].Text =
                        String.Format(PasswordBrackets, Properties.Resources.PasswordEncrypting);

                    //Add task to encrypt the file.
                    setTask = new SetEncryptionTask(item.Text, key);
                    item.Tag = setTask;
                    tasks.Add(setTask);
                    // The counter rises once per queued task, and EnableButtons below locks the
                    // controls until every result has come back.
                    _setEncryptionTasks++;
                }
            }

            if (tasks.Count != 0)
            {
                EncryptionManager.Instance.QueueTasks(tasks);
            }

            this.EnableButtons();
        }

        void Instance_TaskCompleted(object sender, TaskEventArgs e)
        {
            try
            {
                EncryptionTask task = sender as EncryptionTask;
                if (task != null)
                {
                    // Invoke runs the update on the UI thread and waits for it. Any exception from
                    // marshalling or from the update itself is swallowed.
                    this.Invoke(new DelegateEncryption(this.UpdateEncryption), task);
                }
            }
            catch
            {
            }
        }

        void UpdateEncryption(EncryptionTask task)
        {
            if (task.GetType() == typeof(SetEncryptionTask))
            {
                // The count falls for every finished encryption, even one whose item was removed,
                // so it matches the number queued.
                _setEncryptionTasks--;
            }

            // The lookup uses the item Name set in AddFormats. A removed file yields null and only
            // the buttons are refreshed.
            ListViewItem item = this.listViewFormats.Items[task.Filename];
            if (item != null)
            {
                // The result is ignored when the item now belongs to a newer task, for example a
                // lookup that finished after Encrypt replaced it.
                if (item.Tag != task)
                {
                    return;
                }

                //Clear encryption task
                item.Tag = null;

                string text;
                if (task.Success)
                {
                    // For a SetEncryptionTask this is the value written, and for a
                    // GetEncryptionTask the value read from the file.
                    text = GetPasswordString(task.Encryption);
                }
                else
                {
                    text = String.Format(PasswordBrackets, BtStrings.IDS_UNKNOWN);
                }

                item.SubItems[ItemPassword].Text = text;
            }

            this.EnableButtons();
        }

        void Instance_ErrorOccurred(object sender, EngineErrorEventArgs e)
        {
            try
            {
                if (e.Exception != null)
                {
                    // This is marshalled like task completions. Errors without an exception are
                    // not shown.
                    this.Invoke(new DelegateError(this.ShowError), e.Exception);
                }
            }
            catch
            {
            }
        }

        //Show any exceptions.
        // ---------------------------------------------------------------------
        void ShowError(Exception ex)
        {
            SecurityMessage.Show(this, SecurityMessage.MsgNum.ConfigurationThreadError, ex.Message);
        }

        void Cleanup (Object state)
        {
            // Runs on a thread pool thread after the form closes.
            EncryptionManager.Instance.Stop();
        }

        // Dispose.
        // ---------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        // Get the text of the password.
        // ---------------------------------------------------------------------
        string GetPasswordString(int encryption)
        {
            // The rule is 0 → no key and n → _keys[n - 1]; for example, 3 gives _keys[2]. Values
            // with no loaded key show as unknown.
            if (encryption == 0)
            {
                return String.Format(PasswordBrackets, BtStrings.IDS_NONE);
            }
            else if (_keys == null || encryption < 0 || encryption > _keys.Count)
            {
                return String.Format(PasswordBrackets, BtStrings.IDS_UNKNOWN);
            }
            else
            {
                return _keys[encryption - 1].EncryptionKeyName;
            }
        }

        // Open help topic.
        // ---------------------------------------------------------------------
        void ShowTopic(Control parent, string url)
        {
            Assembly entrance = Assembly.GetEntryAssembly();
            // The help file is looked up in a Help folder beside the entry executable, not the
            // current directory.
            string exePath = Path.GetDirectoryName(entrance.Location);
            string helpPath = Path.Combine(exePath, @"Help\SecurityCenter.chm");
            Help.ShowHelp(parent, helpPath, url);
        }

        // Check the permission and show a message if the user doesn't have permission.
        // ---------------------------------------------------------------------
        bool HasPermission(SecurityPermission permission)
        {
            // The manager is disposed before any message is shown. A denied request names the
            // current Windows user, the permission and its application.
            using (SecurityManager manager = new SecurityManager())
            {
                if (manager.HasPermission(permission))
                {
                    return true;
                }
            }

            SecurityMessage.Show(SecurityMessage.MsgNum.PermDenied, 
                WindowsIdentity.GetCurrent().Name,
                SecurityManager.SecurityPermissionText(permission),
                SecurityManager.SecurityApplicationText(permission));
            return false;
        }
    }
}
