/*
 * Drives the security console the way a user does. Each test writes a local settings file and
 * opens SecurityCenterForm on it, or hosts a single page in a plain Form. It then clicks buttons,
 * menu items and grid cells, and answers the modal dialogs that open through Dialogs handlers
 * keyed by form type. Finally it checks the SecurityXmlDoc the form edits, the account list, or
 * what StorageManager, Program.LoadSecurityXmlDoc and SecurityManager read back from disk. Private
 * controls and handlers are named as strings, so a rename in the forms is not caught by the
 * compiler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Seagull.BtSystem.Support;
using Xunit;
using static Seagull.Security.Configuration.Tests.Ui;
using static Members;

namespace Seagull.Security.Configuration.Tests
{
    /// <summary>The console's jobs, through its forms and pages as the program joins them.</summary>
    public class SecurityCenterTests
    {
        /// <summary>
        /// Shared starting document: Everyone allows Designer bit 0; clerk allows Designer bits 0
        /// and 1 (3) and PrintStation bit 0; there is one key, Alpha. Single quotes keep the XML
        /// readable inside a C# string.
        /// </summary>
        const string Settings =
            "<SecuritySettings><Security SecurityEnabled='true'/><UserRights>" +
            "<UserRight Name='Everyone' SID='S-1-1-0' AccountType='Group'><Application Name='Designer' Allow='1'/></UserRight>" +
            "<UserRight Name='clerk' AccountType='User'><Application Name='Designer' Allow='3'/><Application Name='PrintStation' Allow='1'/></UserRight>" +
            "</UserRights><EncryptionKeys><EncryptionKey Name='Alpha'/></EncryptionKeys></SecuritySettings>";

        /// <summary>The console on the settings saved on this computer, as Main opens it.</summary>
        static SecurityCenterForm Open()
        {
            // BtEdition.None is the licence the tests check against:
            // Open_ShowsTheAccounts_AndOnlyTheTabsTheLicenceAllows relies on it to hide the
            // licensed tabs.
            SecurityCenterForm form = new SecurityCenterForm(Program.LoadSecurityXmlDoc(), BtEdition.None);
            form.Show();
            Application.DoEvents();
            return form;
        }

        static UserRightsPage Page(SecurityCenterForm form) { return Get<UserRightsPage>(form, "userRightsPage"); }
        static SecurityXmlDoc Doc(SecurityCenterForm form) { return Get<SecurityXmlDoc>(form, "_xmlDoc"); }
        /// <summary>
        /// Reads the document the form holds, so assertions see an edit right after the click,
        /// before any Apply or OK.
        /// </summary>
        static ApplicationRightElement Rights(SecurityCenterForm form, string account, SecurityApplication app) { return Doc(form).UserRights[account].Application[app]; }
        static PermissonReportControl Report(SecurityCenterForm form) { return Get<PermissonReportControl>(Page(form), "permissionReportControl"); }
        static void Click(object owner, string button) { Get<Button>(owner, button).PerformClick(); }

        /// <summary>
        /// Every item is set, true for the match and false for the rest, so exactly one account
        /// ends up selected. DoEvents then lets the page react to the selection before the next
        /// step.
        /// </summary>
        static void Select(SecurityCenterForm form, string account)
        {
            foreach (ListViewItem item in Get<ListView>(Page(form), "userListView").Items)
                item.Selected = item.Text == account;
            Application.DoEvents();
        }

        static string[] Accounts(SecurityCenterForm form)
        {
            return Get<ListView>(Page(form), "userListView").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        /// <summary>
        /// Runs the whole startup from Main with no settings file. The storage dialog is expected
        /// first and security is switched on there; the console then opens and is cancelled.
        /// </summary>
        [Fact]
        public void Start_WithSecurityOff_AsksForStorageFirst_ThenOpensTheConsole()
        {
            NewLocalFile();
            bool consoleShown = false, stayedOpen = false;
            using (new Dialogs()
                .On<ModifyStorageSecurityForm>(f => { Get<CheckBox>(f, "checkBoxEnableSecurity").Checked = true; Click(f, "buttonOK"); })
                .On<SecurityCenterForm>(f =>
                {
                    consoleShown = true;
                    Click(f, "buttonCancel");
                    // Posted to the form's message queue, so it runs after the Cancel click has
                    // been handled. If the console is still visible, this records it and closes
                    // the form so Main can return instead of hanging.
                    f.BeginInvoke((MethodInvoker)(() => { if (f.Visible) { stayedOpen = true; f.Close(); } }));
                }))
            {
                typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            }
            Assert.True(consoleShown);
            Assert.False(stayedOpen, "Cancel left the console open");
            // Read from disk after Main returns: the choice made in the storage dialog was saved,
            // even though the console was cancelled.
            Assert.True(StorageManager.GetSecurityXmlDocument().Security.SecurityEnabled);
        }

        [Fact]
        public void Open_ShowsTheAccounts_AndOnlyTheTabsTheLicenceAllows()
        {
            NewLocalFile(Settings);
            using (SecurityCenterForm form = Open())
            {
                TabControl tabs = Get<TabControl>(form, "tabControl1");
                // Under BtEdition.None only these two tabs remain, and the encryption tab shows
                // UnlicensedFeaturePage in place of its page.
                Assert.Equal(new[] { "tabUserRights", "tabEncryption" }, tabs.TabPages.Cast<TabPage>().Select(t => t.Name));
                Assert.IsType<UnlicensedFeaturePage>(Get<TabPage>(form, "tabEncryption").Controls[0]);
                // clerk is listed before Everyone; the label shows the first account is selected
                // on open, and Apply stays off until something changes.
                Assert.Equal(new[] { "clerk", "Everyone" }, Accounts(form));
                Assert.Equal("Permissions for clerk:", Get<Label>(Page(form), "labelPermissions").Text);
                Assert.False(Get<Button>(form, "buttonApply").Enabled);
            }
        }

        [Fact]
        public void AddAccounts_FindsTheBuiltInGroups_AndAddsThemWithTheDefaultRights()
        {
            NewLocalFile(Settings);
            using (SecurityCenterForm form = Open())
            using (new Dialogs().On<AddSecurityGroupForm>(f =>
            {
                // A partial name, "adm", is searched, and the first result is taken.
                Get<TextBox>(f, "textBoxName").Text = "adm";
                Click(f, "buttonFind");
                Get<ListView>(f, "listViewAccounts").Items[0].Selected = true;
                Click(f, "buttonOK");
            }))
            {
                Click(Page(form), "buttonAddUser");
                UserRightElement admins = Doc(form).UserRights["Administrators"];
                // S-1-5-32-544 is the well-known SID of the built-in Administrators group. The new
                // account gets the default PrintStation rights, and the list shows it with its
                // domain-qualified name.
                Assert.Equal("S-1-5-32-544", admins.SID);
                Assert.Equal(AccountType.Group, admins.AccountType);
                Assert.Equal(SecurityPermissions.GetDefaultApplicationPermissions(SecurityApplication.PrintStation), admins.Application[SecurityApplication.PrintStation].Allow);
                Assert.Contains("Administrators (BUILTIN\\Administrators)", Accounts(form));
                Assert.True(Get<Button>(form, "buttonApply").Enabled);
            }
        }

        [Fact]
        public void Remove_AsksFirst_AndRemovesOnlyOnOK()
        {
            NewLocalFile(Settings);
            using (SecurityCenterForm form = Open())
            {
                Select(form, "clerk");
                // Message boxes are answered Cancel, so the confirmation refuses the removal and
                // clerk stays in the document.
                using (new Dialogs { Answer = "Cancel" })
                    Click(Page(form), "buttonRemoveUser");
                Assert.Contains("clerk", Doc(form).UserRights.Keys);

                using (Dialogs dialogs = new Dialogs())
                {
                    Click(Page(form), "buttonRemoveUser");
                    // With no Answer set, the same confirmation leads to removal; Messages proves
                    // exactly one question was asked.
                    Assert.Equal(new[] { "Remove this user and its permissions?" }, dialogs.Messages);
                }
                Assert.DoesNotContain("clerk", Doc(form).UserRights.Keys);
                Assert.Equal(new[] { "Everyone" }, Accounts(form));
            }
        }

        [Fact]
        public void AllowAndDeny_AreExclusive_AndLinkedPermissionsFollow()
        {
            NewLocalFile(Settings);
            using (SecurityCenterForm form = Open())
            {
                Select(form, "Everyone");
                // Allowing Administer allows the Run it needs; denying Run denies what needs it.
                ClickCell(Report(form), Row(Report(form), SecurityPermission.PrintStation_Administer), PermissonReportControl.ColumnIndex.AllowCheckbox);
                // Everyone starts with no PrintStation rights. Allowing Administer (bit 1) also
                // allows Run (bit 0), giving 3.
                Assert.Equal(3u, Rights(form, "Everyone", SecurityApplication.PrintStation).Allow);
                ClickCell(Report(form), Row(Report(form), SecurityPermission.PrintStation_Run), PermissonReportControl.ColumnIndex.DenyCheckbox);
                Assert.Equal(0u, Rights(form, "Everyone", SecurityApplication.PrintStation).Allow);
                // Denying Run clears every allow and denies all three PrintStation bits (7),
                // including the two that need Run.
                Assert.Equal(7u, Rights(form, "Everyone", SecurityApplication.PrintStation).Deny);
                Assert.True(Get<Button>(form, "buttonApply").Enabled);
            }
        }

        [Fact]
        public void ChecksInACollapsedGroup_DoNotPassToTheNextAccount()
        {
            NewLocalFile(Settings);
            using (SecurityCenterForm form = Open())
            {
                Select(form, "clerk");
                // Collapses clerk's Designer group, whose checks show Allow 3, then switches to
                // Everyone. Everyone's Designer must stay 1, so the collapsed rows' checks were
                // not written into the next account.
                Row(Report(form), "Designer").Expanded = false;
                Select(form, "Everyone");
                ClickCell(Report(form), Row(Report(form), SecurityPermission.PrintStation_Run), PermissonReportControl.ColumnIndex.AllowCheckbox);
                Assert.Equal(1u, Rights(form, "Everyone", SecurityApplication.Designer).Allow);
                Assert.Equal(1u, Rights(form, "Everyone", SecurityApplication.PrintStation).Allow);
            }
        }

        [Fact]
        public void BulkEdits_FromTheAccountMenu_AndFromTheGridMenu()
        {
            NewLocalFile(Settings);
            using (SecurityCenterForm form = Open())
            {
                Select(form, "clerk");
                Get<ToolStripMenuItem>(Page(form), "userPageMenu_DenyAll").PerformClick();
                // Deny All sets every one of the 32 bits of the Designer deny mask.
                Assert.Equal(0xffffffffu, Rights(form, "clerk", SecurityApplication.Designer).Deny);
                Get<ToolStripMenuItem>(Page(form), "userPageMenu_ResetToDefaults").PerformClick();
                // Reset to defaults brings Designer back to Allow 1, Deny 0 for clerk.
                Assert.Equal(1u, Rights(form, "clerk", SecurityApplication.Designer).Allow);
                Assert.Equal(0u, Rights(form, "clerk", SecurityApplication.Designer).Deny);

                // Right click on the Print Station group: its part of the menu, then the part for all.
                ClickCell(Report(form), Row(Report(form), "Print Station"), PermissonReportControl.ColumnIndex.Action, MouseButtons.Right);
                ContextMenuStrip menu = Get<ContextMenuStrip>(Report(form), "contextMenu");
                // A right click on a group row heads the menu with a section for that application.
                // Item 1 allows all three PrintStation bits (7) and leaves Designer's 1 untouched.
                Assert.Equal("Print Station Only", menu.Items[0].Text);
                menu.Items[1].PerformClick();   // Allow All
                Assert.Equal(7u, Rights(form, "clerk", SecurityApplication.PrintStation).Allow);
                Assert.Equal(1u, Rights(form, "clerk", SecurityApplication.Designer).Allow);
                // Item 9 belongs to the section for all applications, so it clears the allows of
                // both PrintStation and Designer. The menu the right click opened is closed
                // afterwards.
                Assert.Equal("Uncheck All", menu.Items[9].Text);
                menu.Items[9].PerformClick();
                menu.Close();
                Assert.Equal(0u, Rights(form, "clerk", SecurityApplication.PrintStation).Allow);
                Assert.Equal(0u, Rights(form, "clerk", SecurityApplication.Designer).Allow);
            }
        }

        [Fact]
        public void OK_Saves_TheNextStartReadsItBack_AndTheEncryptorSeesTheKeys()
        {
            NewLocalFile(Settings);
            string saved;
            using (SecurityCenterForm form = Open())
            {
                Get<CheckBox>(Page(form), "checkBoxLoginOverride").Checked = true;
                EncryptionPage keys = Get<EncryptionPage>(form, "encryptionPage");
                // The key handlers are called directly by name with a null sender. The new key
                // sits at index 1 after Alpha, so that is the one renamed to Beta.
                Call(keys, "buttonAdd_Click", null, EventArgs.Empty);
                Call(keys, "listViewKeys_AfterLabelEdit", null, new LabelEditEventArgs(1, "Beta"));
                Click(form, "buttonOK");
                Assert.Equal(DialogResult.OK, form.DialogResult);
                // The document's text is captured before the form is disposed, then compared with
                // a fresh load from disk. SecurityManager must list both keys in order.
                saved = Doc(form).ToString();
            }
            SecurityXmlDoc next = Program.LoadSecurityXmlDoc();
            Assert.Equal(saved, next.ToString());
            Assert.True(next.SecurityOptions.AllowLoginOverride);
            using (SecurityManager encryptor = new SecurityManager())
                Assert.Equal(new[] { "Alpha", "Beta" }, encryptor.FormatEncryptionKeys.Select(k => k.EncryptionKeyName));
        }

        [Fact]
        public void OK_WhenTheSaveFails_SaysWhy_AndKeepsTheConsoleOpen()
        {
            // NewLocalFile returns the settings path, and creating a folder there makes every
            // write of the file fail.
            Directory.CreateDirectory(NewLocalFile());   // a folder where the file should go
            using (SecurityCenterForm form = new SecurityCenterForm(new SecurityXmlDoc(), BtEdition.None))
            using (Dialogs dialogs = new Dialogs().On<ModifyStorageSecurityForm>(f => { Get<CheckBox>(f, "checkBoxEnableSecurity").Checked = false; Click(f, "buttonOK"); }))
            {
                form.Show();
                Get<CheckBox>(Page(form), "checkBoxLoginOverride").Checked = true;
                Click(form, "buttonOK");
                // The failed save shows one message and leaves DialogResult at None. Apply stays
                // enabled, so the changes are still pending.
                Assert.StartsWith("The security settings could not be saved", Assert.Single(dialogs.Messages));
                Assert.Equal(DialogResult.None, form.DialogResult);
                Assert.True(Get<Button>(form, "buttonApply").Enabled);

                // Disabling security saves at once; that save fails too, and the console stays.
                Click(form, "buttonModifySecurityStorage");
                Assert.Equal(2, dialogs.Messages.Count);
                Assert.NotEqual(DialogResult.OK, form.DialogResult);
                Assert.True(form.Visible);
            }
        }

        [Fact]
        public void EncryptionKeys_AddRenameRemove_RefusingEmptyAndTakenNames()
        {
            SecurityXmlDoc doc = new SecurityXmlDoc();
            doc.EncryptionKeys.Add(new EncryptionKey { EncryptionKeyName = "Alpha" });
            EncryptionPage page = new EncryptionPage();
            using (Form host = new Form())
            {
                host.Controls.Add(page);
                host.Show();
                int modified = 0;
                page.Modified += delegate { modified++; };
                page.DataIn(doc);
                // Two adds create "New Key" and then "New Key 2" at indexes 1 and 2.
                Call(page, "buttonAdd_Click", null, EventArgs.Empty);
                Call(page, "buttonAdd_Click", null, EventArgs.Empty);
                foreach (string name in new[] { "alpha", " " })
                {
                    // Renaming index 2 to "alpha" clashes with "Alpha" regardless of case, and " "
                    // is blank; the handler must cancel both edits.
                    LabelEditEventArgs refused = new LabelEditEventArgs(2, name);
                    Call(page, "listViewKeys_AfterLabelEdit", null, refused);
                    Assert.True(refused.CancelEdit);
                }
                Get<ListView>(page, "listViewKeys").Items[0].Selected = true;
                Call(page, "buttonRemove_Click", null, EventArgs.Empty);
                // Removing the selected Alpha leaves the two new keys. Three Modified events are
                // counted across the two adds, the two refused renames and the remove.
                Assert.Equal(new[] { "New Key", "New Key 2" }, doc.EncryptionKeys.Select(k => k.EncryptionKeyName));
                Assert.Equal(3, modified);
            }
        }

        [Fact]
        public void EffectiveRights_ShowWhatTheSavedSettingsGrant_ForAListedAndAPickedAccount()
        {
            NewLocalFile(Settings);
            Dictionary<string, int[]> icons = new Dictionary<string, int[]>();
            // Reads the effective-rights icon of four permissions, in this order, from the
            // dialog's report grid.
            Func<UsersEffectiveRightsForm, int[]> read = f =>
            {
                PermissonReportControl report = Get<PermissonReportControl>(f, "effectiveRightsReportControl");
                return new[] { SecurityPermission.CreateLabelFormatView, SecurityPermission.ModifyEncryptionKey, SecurityPermission.PrintStation_Run, SecurityPermission.Administer }
                    .Select(p => Row(report, p).Record[PermissonReportControl.ColumnIndex.EffectiveRights].Icon).ToArray();
            };
            using (SecurityCenterForm form = Open())
            using (new Dialogs()
                .On<UsersEffectiveRightsForm>(f =>
                {
                    // The same dialog is read twice: first for clerk, then for Administrators
                    // after selectButton opens AddSecurityGroupForm, which the second handler
                    // answers.
                    icons["clerk"] = read(f);
                    Click(f, "selectButton");
                    icons["Administrators"] = read(f);
                    Click(f, "closeButton");
                })
                .On<AddSecurityGroupForm>(f =>
                {
                    Get<TextBox>(f, "textBoxName").Text = "Administrators";
                    Click(f, "buttonFind");
                    Get<ListView>(f, "listViewAccounts").Items[0].Selected = true;
                    Click(f, "buttonOK");
                }))
            {
                Select(form, "clerk");
                Get<ToolStripMenuItem>(Page(form), "userPageMenu_EffectivePermissions").PerformClick();
            }
            // 2 allowed, 1 denied: the clerk's own rights; the group gets Everyone's only.
            Assert.Equal(new[] { 2, 2, 2, 1 }, icons["clerk"]);
            // Administrators is not in the saved settings, so only Everyone's Designer bit 0
            // applies: just the first permission shows as allowed.
            Assert.Equal(new[] { 2, 1, 1, 1 }, icons["Administrators"]);
        }

        [Fact]
        public void LoggedAndSignedActions_BehindTheLicence_AreWrittenIntoTheDocument()
        {
            SecurityXmlDoc doc = new SecurityXmlDoc();
            LoggingPage logging = new LoggingPage { Dock = DockStyle.Left };
            DigitalSignaturePage signatures = new DigitalSignaturePage { Dock = DockStyle.Fill };
            using (Form host = new Form { Width = 1200, Height = 500 })
            {
                host.Controls.Add(signatures);
                host.Controls.Add(logging);
                host.Show();
                // Both pages bind to the same document; with no system database, the logging page
                // offers its setup button.
                logging.DataIn(doc);
                signatures.DataIn(doc);
                // No system database here: the page offers its setup instead of the list.
                Assert.True(Get<Button>(logging, "buttonDatabaseSetup").Visible);
                Call(logging, "buttonCheckAll_Click", null, EventArgs.Empty);
                // Check All on logging sets every action of each application, giving 3, 7 and 1.
                Assert.Equal(new uint[] { 3, 7, 1 }, doc.Logging.Values.Select(a => a.Actions));

                PermissonReportControl report = Get<PermissonReportControl>(signatures, "digitalSignatureReportControl");
                ClickCell(report, Row(report, SecurityPermission.PrintStation_Run), PermissonReportControl.ColumnIndex.ActionCheckbox);
                // One click on Run's action checkbox signs only that action: bit 0 of the middle
                // entry.
                Assert.Equal(new uint[] { 0, 1, 0 }, doc.DigitalSignatures.Values.Select(a => a.Actions));
            }
        }

        [Fact]
        public void Storage_ToASharedFileAndBack()
        {
            string local = NewLocalFile(Settings);
            string shared = Path.Combine(Path.GetDirectoryName(local), "shared.xml");
            using (SecurityCenterForm form = Open())
            {
                using (Dialogs dialogs = new Dialogs().On<ModifyStorageSecurityForm>(f =>
                {
                    Get<RadioButton>(f, "radioButtonSharedFile").Checked = true;
                    Get<TextBox>(f, "textBoxSharedFileName").Text = shared;
                    Click(f, "buttonOK");
                }))
                {
                    // Moving storage to a shared file reports that the file was created.
                    Click(form, "buttonModifySecurityStorage");
                    Assert.Contains("has been created", Assert.Single(dialogs.Messages));
                }
                Click(form, "buttonApply");
                string error;
                // Apply wrote the settings into the shared file, while the local document now only
                // points to it, by Method "File" and the file name.
                Assert.Contains("clerk", StorageManager.GetSecurityXmlFile(shared, out error).UserRights.Keys);
                Assert.Equal("File", StorageManager.GetSecurityXmlDocument().SecurityStorage.Method);
                Assert.Equal(shared, Program.LoadSecurityXmlDoc().SecurityStorage.FileName);

                using (new Dialogs().On<ModifyStorageSecurityForm>(f => { Get<RadioButton>(f, "radioButtonLocalFile").Checked = true; Click(f, "buttonOK"); }))
                    Click(form, "buttonModifySecurityStorage");
                // Switching back to the local file and applying restores Method "Local", and the
                // local copy keeps the accounts, clerk included.
                Click(form, "buttonApply");
                SecurityXmlDoc back = StorageManager.GetSecurityXmlDocument();
                Assert.Equal("Local", back.SecurityStorage.Method);
                Assert.Contains("clerk", back.UserRights.Keys);
            }
        }

        [Fact]
        public void DisableSecurity_AfterTakingASharedFilesSettings_IsSaved_AndClosesTheConsole()
        {
            string local = NewLocalFile(Settings);
            string shared = Path.Combine(Path.GetDirectoryName(local), "shared.xml");
            // The shared file differs from the local one only in naming packer in place of clerk.
            File.WriteAllText(shared, Settings.Replace("clerk", "packer"));
            using (SecurityCenterForm form = Open())
            {
                // Message boxes are answered Yes, so the console takes the shared file's settings;
                // packer in the list proves it.
                using (Dialogs dialogs = new Dialogs { Answer = "Yes" }.On<ModifyStorageSecurityForm>(f =>
                {
                    Get<RadioButton>(f, "radioButtonSharedFile").Checked = true;
                    Get<TextBox>(f, "textBoxSharedFileName").Text = shared;
                    Click(f, "buttonOK");
                }))
                    Click(form, "buttonModifySecurityStorage");
                Assert.Contains("packer", Accounts(form));

                using (new Dialogs().On<ModifyStorageSecurityForm>(f => { Get<CheckBox>(f, "checkBoxEnableSecurity").Checked = false; Click(f, "buttonOK"); }))
                    Click(form, "buttonModifySecurityStorage");
                // Disabling security saves at once and closes the console with OK.
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.False(form.Visible);
            }
            // On disk, security is off and storage is back to "Local", so a new SecurityManager
            // allows Administer.
            SecurityXmlDoc saved = StorageManager.GetSecurityXmlDocument();
            Assert.False(saved.Security.SecurityEnabled);
            Assert.Equal("Local", saved.SecurityStorage.Method);
            using (SecurityManager manager = new SecurityManager())
                Assert.True(manager.HasPermission(SecurityPermission.Administer));
        }
    }
}
