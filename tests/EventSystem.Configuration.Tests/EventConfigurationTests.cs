/*
 * Drives the event configuration dialog through helpers that reach its controls and handlers by
 * name, then checks what the controls show and the XML the dialog writes when OK is pressed. Most
 * tests open the dialog on the sample routing document, select a target by its name, change
 * controls and compare the filter tree's text or the saved XML of that target. A Dialogs scope
 * answers the modal dialogs the form opens: its On handlers act per dialog type, Answer replies to
 * message boxes, and Messages holds the text shown. SMTP tests talk to a local SmtpListener, and
 * the help test runs the program in an AppDomain of its own.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using EventSystem.Router;
using Xunit;
using static EventSystem.Configuration.Tests.Ui;
using static Members;
using R = EventSystem.Configuration.Properties.Resources;

namespace EventSystem.Configuration.Tests
{
    /// <summary>The dialog's jobs, opened as its caller opens it, on the example's sample router file.</summary>
    public class EventConfigurationTests
    {
        /// <summary>
        /// These must equal the Name attributes of the sample document's targets; Names sorts its
        /// result, so assertions list them alphabetically (Log, Night pager, Print room, Shift
        /// lead, System Database).
        /// </summary>
        const string Mail = "Print room e-mail", Pager = "Night pager (AIM)", Yahoo = "Shift lead (Yahoo!)", Log = "Log (All Events)", Database = "System Database (All Events)";

        /// <summary>
        /// Parses into a fresh document; malformed text throws XmlException, which fails the test
        /// at once.
        /// </summary>
        static XmlDocument Xml(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc;
        }

        /// <summary>
        /// Sorting keeps assertions independent of the order in which the list view shows its
        /// items.
        /// </summary>
        static string[] Names(EventConfigurationForm form)
        {
            return Get<ListView>(form, "targetListView").Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(n => n).ToArray();
        }

        /// <summary>
        /// The cast throws InvalidCastException if the mail target was loaded as any other channel
        /// type.
        /// </summary>
        static SMTPConfiguration MailSettings(EventConfigurationForm form)
        {
            return (SMTPConfiguration)Target(form, Mail).Configuration;
        }

        /// <summary>
        /// OK is pressed before GetXml is read, so the text reflects the controls' pending edits;
        /// returning a string lets tests use Contains or reparse it with Xml.
        /// </summary>
        static string Ok(EventConfigurationForm form)
        {
            Click(form, "okButton_Click");
            return form.GetXml().OuterXml;
        }

        /// <summary>The new-filter dialog picks the field, then the field's own dialog is handled.</summary>
        static Dialogs AddCriterion(string field)
        {
            // Only the NewFilterForm step is set here; callers chain a second On for the dialog of
            // the chosen field, such as SeverityFilterForm or CustomFilterForm.
            return new Dialogs().On<NewFilterForm>(f => PickField(f, field));
        }

        /// <summary>
        /// Searches the top-level nodes and their direct children only, matching the node Tag (the
        /// field key, not its display text); Single throws if no node or more than one node
        /// matches. The insert-variable dialog is passed here too.
        /// </summary>
        static void PickField(NewFilterForm dialog, string field)
        {
            TreeView fields = Get<TreeView>(dialog, "fieldTree");
            fields.SelectedNode = fields.Nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>())).Single(n => (string)n.Tag == field);
            Get<Button>(dialog, "okButton").PerformClick();
        }

        /// <summary>
        /// The listener is disposed on return, so the port it had is one nothing listens on
        /// afterwards, and a send to it fails.
        /// </summary>
        static int FreePort()
        {
            using (SmtpListener listener = new SmtpListener())
                return listener.Port;
        }

        [Fact]
        public void Load_ShowsTheTargets_WithPasswordsDecrypted_AndFieldsByName()
        {
            using (EventConfigurationForm form = Open())
            {
                // All five sample targets load; compare with the licence test, where the database
                // target is missing.
                Assert.Equal(new[] { Log, Pager, Mail, Yahoo, Database }, Names(form));
                // The form holds the password decrypted; the saved file holds it encrypted (see
                // the OK round-trip test).
                Assert.Equal("alertpass", MailSettings(form).Password);
                Assert.Equal("yahoopass", ((YahooConfiguration)Target(form, Yahoo).Configuration).Password);
                // A field whose display name another field has too stays under its key.
                Assert.Equal("{Category} {Severity} on {IP Address}", MailSettings(form).Subject);
                // The subject shows display names such as {IP Address}, yet the saved subject
                // holds {Computer.IPAddress}; the body's keys have no differing display name and
                // stay as written.
                Assert.Equal("{Message} (printer {Printer.Name}, job {Job.Name})", MailSettings(form).Body);

                Select(form, Mail);
                Assert.Equal("alertpass", Get<TextBox>(form, "emailPasswordText").Text);
                // TreeText puts each node on its own line, indented two spaces per level, with the
                // condition between « and » and several values joined by ", ".
                Assert.Equal("OR\n  Severity «is Equal to» Error\n  AND\n    Category «is Equal to» Printer, Job\n" +
                    "    Message ID «is Not equal to» 1003\n    Name «Contains» Warehouse", TreeText(form));
            }
        }

        [Fact]
        public void AddTarget_OfEachType_NumbersRepeatedNames_AndOffersTheLogAndDatabaseOnce()
        {
            // The order here fixes the order of the targets; SMTP appears twice to test the
            // numbering of repeated names.
            string[] channels = { R.eventChannelEMailSMTP, R.eventChannelEMailSMTP, R.eventChannelYahoo, R.eventChannelMSN, R.eventChannelAIM, R.eventChannelLog, R.eventChannelSystemDatabase };
            using (EventConfigurationForm form = Open(Xml("<EventRouting/>")))
            {
                // Each pass opens its own Dialogs scope that picks the channel in targetList and
                // presses OK in the NewTargetForm.
                foreach (string channel in channels)
                    using (new Dialogs().On<NewTargetForm>(f => Choose(f, "targetList", channel, "OKButton_Click")))
                        Click(form, "addTargetMenuItem_Click");

                Assert.Equal(new[] { "SMTP", "SMTP", "Yahoo", "MSN", "AIM", "EventLog", "SystemDatabase" }, Targets(form).Select(t => t.Type.ToString()));
                // The second SMTP target gets the channel name plus "[2]"; the first keeps the
                // plain name.
                Assert.Equal(R.eventChannelEMailSMTP + "[2]", Targets(form)[1].Name);
                Assert.IsType<MSNConfiguration>(Targets(form)[3].Configuration);

                string[] offered = null;
                using (new Dialogs().On<NewTargetForm>(f => { offered = Get<ListView>(f, "targetList").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray(); Click(f, "cancelButton_Click"); }))
                    Click(form, "addTargetMenuItem_Click");
                // Once a Log and a System Database target exist, they are no longer offered; only
                // SMTP and the three messengers remain, compared sorted.
                Assert.Equal(new[] { R.eventChannelAIM, R.eventChannelEMailSMTP, R.eventChannelMSN, R.eventChannelYahoo }.OrderBy(n => n), offered.OrderBy(n => n));
            }
        }

        [Fact]
        public void CopyRenameDisableAndDelete_ChangeOnlyTheirTarget()
        {
            using (EventConfigurationForm form = Open())
            {
                // Kept to prove afterwards that editing the copy left the pager's filters
                // untouched.
                string pagerFilter = Target(form, Pager).Filters.OuterXml;
                Select(form, Mail);
                Click(form, "copyTargetMenuItem_Click");
                // The copy takes the next free number, "[2]", and carries the same filters and the
                // decrypted password.
                Assert.Equal(Target(form, Mail).Filters.OuterXml, Target(form, Mail + "[2]").Filters.OuterXml);
                Assert.Equal("alertpass", ((SMTPConfiguration)Target(form, Mail + "[2]").Configuration).Password);

                ListView list = Get<ListView>(form, "targetListView");
                int copy = list.Items.Cast<ListViewItem>().Single(i => i.Text == Mail + "[2]").Index;
                // Renaming goes through the label-edit handler with the copy's list index; the
                // copy is the last target, so Last() finds the new name.
                Call(form, "targetListView_AfterLabelEdit", list, new LabelEditEventArgs(copy, "Backup e-mail"));
                Assert.Equal("Backup e-mail", Targets(form).Last().Name);

                // Unchecking enable disables the target and leaves only one tab page in the setup
                // tab control.
                Get<CheckBox>(form, "enableCheckBoxAdvanced").Checked = false;
                Assert.False(Targets(form).Last().Enabled);
                Assert.Equal(1, Get<TabControl>(form, "setupTabControl").TabPages.Count);

                using (Dialogs dialogs = new Dialogs { Answer = "Yes" })
                {
                    Click(form, "deleteTargetMenuItem_Click");
                    // The confirmation quotes the target's current name, after the rename.
                    Assert.Equal("Delete \"Backup e-mail\"?", dialogs.Messages.Single());
                }
                Assert.DoesNotContain(Targets(form), t => t.Name == "Backup e-mail");
                Assert.Equal(pagerFilter, Target(form, Pager).Filters.OuterXml);

                // Once no target is left, Delete and Copy do nothing.
                using (Dialogs dialogs = new Dialogs { Answer = "Yes" })
                {
                    // Five targets remain after the copy is deleted, each deletion showing one
                    // confirmation, so five messages in all; Delete by key and Copy with nothing
                    // left must add none, hence the count of 5.
                    while (Targets(form).Count > 0)
                        Click(form, "deleteTargetMenuItem_Click");
                    Call(form, "targetListView_KeyUp", list, new KeyEventArgs(Keys.Delete));
                    Click(form, "copyTargetMenuItem_Click");
                    Assert.Equal(5, dialogs.Messages.Count);
                    Assert.Empty(Targets(form));
                }
            }
        }

        [Fact]
        public void BasicFilter_WritesTheSeverity_AndTheCheckedCategories()
        {
            using (EventConfigurationForm form = Open())
            {
                Select(form, Pager);
                // The sample stores the pager with errors only.
                Assert.True(Get<RadioButton>(form, "severityErrorsOnlyRadioButton").Checked);
                Get<RadioButton>(form, "severityErrorsAndWarningsRadioButton").Checked = true;
                CheckedListBox categories = Get<CheckedListBox>(form, "filterByCategoryCheckedListBox");
                categories.SetItemChecked(categories.FindStringExact("Job"), false);
                // Category changes are taken from the checked list when the mouse leaves it, so
                // this call is needed before the values reach the target.
                Click(form, "filterByCategoryCheckedListBox_MouseLeave");

                // Switching targets before OK checks that the pager's edits survive leaving it.
                Select(form, Yahoo);
                string saved = Ok(form);
                Assert.Contains("<Target Name=\"Night pager (AIM)\" Enabled=\"Yes\">", saved);
                // With Job unchecked, four of the five categories remain, in list order.
                Assert.Contains("<FilterGroup Operator=\"And\"><Criteria Field=\"Severity\" Condition=\"Equals\"><Value>Error</Value><Value>Warning</Value></Criteria>" +
                    "<Criteria Field=\"Category\" Condition=\"Equals\"><Value>Printer</Value><Value>Computer</Value><Value>Database</Value><Value>Resource</Value></Criteria></FilterGroup>",
                    Saved(form.GetXml(), Pager).OuterXml);
                // The disabled target keeps the filter it had.
                Assert.Contains("<Criteria Field=\"Severity\" Condition=\"Equals\"><Value>Error</Value><Value>Warning</Value></Criteria>", Saved(form.GetXml(), Yahoo).OuterXml);
            }
        }

        [Fact]
        public void SystemDatabaseTarget_KeepsAllMessages_WithoutTheWarning()
        {
            using (EventConfigurationForm form = Open())
            using (Dialogs dialogs = new Dialogs())
            {
                Select(form, Database);
                Assert.True(Get<RadioButton>(form, "severityAllRadioButton").Checked);
                // Toggling severity away and back must not raise a warning for the database
                // target, which keeps all messages.
                Get<RadioButton>(form, "severityErrorsOnlyRadioButton").Checked = true;
                Get<RadioButton>(form, "severityAllRadioButton").Checked = true;
                Select(form, Log);
                Select(form, Database);
                Assert.True(Get<RadioButton>(form, "severityAllRadioButton").Checked);
                Assert.Empty(dialogs.Messages);
            }
        }

        [Fact]
        public void AdvancedFilter_AddsCriteriaAndGroups_CutCopyPaste_AndDragAndDrop()
        {
            using (EventConfigurationForm form = Open())
            {
                Select(form, Mail);
                TreeView tree = Tree(form);
                // In the sample the root is OR with [0] Severity and [1] the AND group holding
                // Category, Message ID and Name.
                TreeNode and = tree.Nodes[0].Nodes[1];
                tree.SelectedNode = and;
                // Unchecking the first severity adds "Severity is Not equal to Warning" as the
                // group's fourth child.
                using (AddCriterion("Severity").On<SeverityFilterForm>(f =>
                {
                    CheckedListBox severities = Get<CheckedListBox>(f, "severityCheckedListBox");
                    severities.SetItemChecked(0, false);
                    Click(f, "okButton_Click");
                }))
                    Click(form, "addNewFilterMenuItem_Click");
                using (AddCriterion("Printer.Location").On<CustomFilterForm>(f => { Get<TextBox>(f, "valueTextBox").Lines = new[] { "Hall A", "Hall B" }; Click(f, "okButton_Click"); }))
                    Click(form, "addNewFilterMenuItem_Click");
                // The group becomes OR, then an empty new group is added as its sixth child,
                // and.Nodes[5].
                Click(form, "orGroupCriteriaMenuItem_Click");
                Click(form, "addNewGroupCriteriaMenuItem_Click");

                tree.SelectedNode = tree.Nodes[0].Nodes[0];
                Click(form, "copyMenuItem_Click");
                // The root's Severity criterion is copied into the new group; then Name
                // (and.Nodes[2]) is cut and pasted on the root, which leaves the new group at
                // and.Nodes[4].
                tree.SelectedNode = and.Nodes[5];
                Click(form, "pasteMenuItem_Click");
                tree.SelectedNode = and.Nodes[2];
                Click(form, "cutMenuItem_Click");
                tree.SelectedNode = tree.Nodes[0];
                Click(form, "pasteMenuItem_Click");

                // Drag the new group onto the root; a group dropped into its own branch stays.
                Drop(form, and, and.Nodes[4]);
                // The first drop puts the group into its own branch and changes nothing; the
                // second moves it to the end of the root, as the expected text shows.
                Drop(form, and.Nodes[4], tree.Nodes[0]);
                Assert.Equal("OR\n  Severity «is Equal to» Error\n  OR\n    Category «is Equal to» Printer, Job\n    Message ID «is Not equal to» 1003\n" +
                    "    Severity «is Not equal to» Warning\n    Location «is Equal to» Hall A, Hall B\n" +
                    "  Name «Contains» Warehouse\n  AND\n    Severity «is Equal to» Error", TreeText(form));

                // With nothing selected, a paste goes into the root group.
                tree.SelectedNode = null;
                // The clipboard still holds the cut Name criterion, so with no selection a second
                // copy lands last in the root.
                Click(form, "pasteMenuItem_Click");
                Assert.Equal("Name «Contains» Warehouse", tree.Nodes[0].LastNode.Text);

                Ok(form);
                // The saved order follows the tree: the OR group ends with Location, then Name,
                // then the moved AND group.
                Assert.Contains("<Criteria Field=\"Printer.Location\" Condition=\"Equals\"><Value>Hall A</Value><Value>Hall B</Value></Criteria></FilterGroup>" +
                    "<Criteria Field=\"Printer.Name\" Condition=\"Contains\"><Value>Warehouse</Value></Criteria><FilterGroup Operator=\"And\"><Criteria Field=\"Severity\"",
                    Saved(form.GetXml(), Mail).OuterXml);
            }
        }

        static void Drop(EventConfigurationForm form, TreeNode source, TreeNode target)
        {
            TreeView tree = Tree(form);
            tree.SelectedNode = source;
            // The drag handler reads the source node and its XML from these private fields, which
            // a real drag start would set; setting them here lets the drop run alone.
            typeof(EventConfigurationForm).GetField("_sourceNode", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(form, source);
            typeof(EventConfigurationForm).GetField("_dragXMLClipboard", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(form, Call(form, "writeXMLforNode", source, new XmlDocument()));
            tree.SelectedNode = target;
            // The drop point is given in screen coordinates, two pixels inside the target's
            // bounds, so the handler's hit test lands on the target node.
            System.Drawing.Point point = tree.PointToScreen(new System.Drawing.Point(target.Bounds.X + 2, target.Bounds.Y + 2));
            Call(form, "eventFilterTreeView_DragDrop", tree, new DragEventArgs(new DataObject(DataFormats.Text, source.Text), 0, point.X, point.Y, DragDropEffects.Move, DragDropEffects.Move));
        }

        [Fact]
        public void SwitchingToBasic_WarnsBeforeDroppingTheAdvancedCriteria()
        {
            using (EventConfigurationForm form = Open())
            using (Dialogs dialogs = new Dialogs { Answer = "No" })
            {
                Select(form, Mail);
                // Answer "No" keeps the advanced view, so the advanced panel stays visible after
                // the warning.
                Click(form, "messagesModeButton_Click");
                Assert.Equal(new[] { R.filterAdvancedViewWarning }, dialogs.Messages);
                Assert.True(Get<Panel>(form, "messagesAdvancedPanel").Visible);

                dialogs.Answer = "Yes";
                // With "Yes" the basic view opens and the severity radio buttons reflect the
                // advanced criteria that were dropped.
                Click(form, "messagesModeButton_Click");
                Assert.True(Get<Panel>(form, "messagesBasicPanel").Visible);
                Assert.True(Get<RadioButton>(form, "severityErrorsAndWarningsRadioButton").Checked);

                // Going back to advanced shows no warning, so the count stays at 2, and the tree
                // is rebuilt from the basic settings as one AND group.
                Click(form, "messagesModeButton_Click");
                Assert.Equal(2, dialogs.Messages.Count);
                Assert.Equal("AND\n  Severity «is Equal to» Error, Warning", TreeText(form));
            }
        }

        [Fact]
        public void EmailSettings_ContactBrowserFindsNoAddressBook_InsertFieldAddsTheField()
        {
            using (EventConfigurationForm form = Open())
            {
                Select(form, Mail);
                int contacts = -1;
                // The session's address book holds no lists, so the browser shows no contacts and
                // the no-address-books text.
                using (new Dialogs().On<ContactBrowserForm>(f => { contacts = Get<ListView>(f, "contactListView").Items.Count; Assert.Equal(R.noAddressBooks, Get<ComboBox>(f, "bookComboBox").Text); f.Close(); }))
                    Click(form, "emailToSelectButton_Click");
                Assert.Equal(0, contacts);

                Get<TextBox>(form, "emailCcText").Text = "lead@localhost";
                TextBox subject = Get<TextBox>(form, "emailSubjectText");
                // The insertion goes at the caret: first at the end, then at position 0 for
                // Message ID.
                subject.SelectionStart = subject.Text.Length;
                using (new Dialogs().On<InsertVariableForm>(f => PickField(f, "Printer.Name")))
                    Click(form, "emailSubjectInsertButton_Click");
                subject.SelectionStart = 0;
                using (new Dialogs().On<InsertVariableForm>(f => PickField(f, "Message.ID")))
                    Click(form, "emailSubjectInsertButton_Click");
                Assert.Equal("{Message ID}{Category} {Severity} on {IP Address}{Printer.Name}", subject.Text);

                XmlElement mail = (XmlElement)Saved(Xml(Ok(form)), Mail).SelectSingleNode(".//Mail");
                // Saved text uses field keys: {Message ID} becomes {Message.ID} and {IP Address}
                // becomes {Computer.IPAddress}.
                Assert.Equal("{Message.ID}{Category} {Severity} on {Computer.IPAddress}{Printer.Name}", mail.GetAttribute("Subject"));
                Assert.Equal("lead@localhost", mail.GetAttribute("Cc"));
            }
        }

        [Fact]
        public void TestAccount_SendsTheTestMailThroughTheTargetsServer_AndReportsFailures()
        {
            using (EventConfigurationForm form = Open())
            using (SmtpListener server = new SmtpListener())
            using (Dialogs dialogs = new Dialogs())
            {
                Select(form, Mail);
                Get<TextBox>(form, "emailServerText").Text = "127.0.0.1";
                Get<NumericUpDown>(form, "emailPortNumericUpDown").Value = server.Port;
                // Authentication off, so the listener sees no login for this send.
                Get<CheckBox>(form, "emailAuthCheckbox").Checked = false;
                Click(form, "accountTestButton_Click");
                Assert.Equal(R.testAccountSuccess, dialogs.Messages.Last());
                Assert.Contains("To: operator@localhost", server.Data);
                // The body follows the first blank line of the received data and is base64 of the
                // UTF-8 test body.
                Assert.Equal(R.testAccountSMTPBody, System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(server.Data.Substring(server.Data.IndexOf("\n\n") + 2))));

                // A port without a listener makes the send fail with the unknown-error message.
                Get<NumericUpDown>(form, "emailPortNumericUpDown").Value = FreePort();
                Click(form, "accountTestButton_Click");
                Assert.Equal(R.testAccountUnknownError, dialogs.Messages.Last());
            }
        }

        [Fact]
        public void TestAccount_ReportsARefusedLogin()
        {
            using (EventConfigurationForm form = Open())
            using (SmtpListener server = new SmtpListener { RefuseLogin = true })
            using (Dialogs dialogs = new Dialogs())
            {
                Select(form, Mail);
                Get<TextBox>(form, "emailServerText").Text = "127.0.0.1";
                Get<NumericUpDown>(form, "emailPortNumericUpDown").Value = server.Port;
                Click(form, "accountTestButton_Click");
                // A refused login gives the failure message formatted with the invalid-password
                // reason, and only that message.
                Assert.Equal(string.Format(R.testAccountFailure, R.testAccountInvalidPassword), dialogs.Messages.Single());
            }
        }

        [Fact]
        public void TestAccount_OfAMessengerTarget_ReportsTheRefusal()
        {
            using (EventConfigurationForm form = Open())
            using (Dialogs dialogs = new Dialogs())
            {
                Select(form, Pager);
                Click(form, "accountTestButton_Click");
                // A messenger channel's Open throws ChannelsConnectionException, which the test
                // button reports as an unknown error.
                Assert.Equal(R.testAccountUnknownError, dialogs.Messages.Single());
            }
        }

        [Fact]
        public void Ok_WritesTheXml_WithPasswordsEncrypted_AndLoadingItAgainGivesTheSameTargets()
        {
            XmlDocument sample = Sample();
            // An ampersand in a value checks that text read from XML is escaped once on saving,
            // not twice.
            Saved(sample, Mail).SelectSingleNode(".//Criteria[@Field='Printer.Name']/Value").InnerText = "Hall A & B";
            using (EventConfigurationForm form = Open(sample))
            {
                string[] names = Names(form);
                Select(form, Mail);
                XmlDocument saved = Xml(Ok(form));
                // A value with markup characters is saved as it was read, escaped once.
                Assert.Contains("<Value>Hall A &amp; B</Value>", Saved(saved, Mail).OuterXml);
                XmlElement smtp = (XmlElement)Saved(saved, Mail).SelectSingleNode(".//SMTP");
                // The saved password must differ from the plain text yet decrypt back to it.
                Assert.NotEqual("alertpass", smtp.GetAttribute("Password"));
                Assert.Equal("alertpass", Encryption.Decrypt(smtp.GetAttribute("Password")));
                XmlElement mail = (XmlElement)Saved(saved, Mail).SelectSingleNode(".//Mail");
                Assert.Equal("{Category} {Severity} on {Computer.IPAddress}", mail.GetAttribute("Subject"));
                Assert.Equal("{Message} (printer {Printer.Name}, job {Job.Name})", mail.GetAttribute("Body"));

                // Reopening the saved XML must give the same names, types, enabled flags and
                // filters for every target.
                using (EventConfigurationForm again = Open(saved))
                {
                    Assert.Equal(names, Names(again));
                    foreach (TargetItem target in Targets(form))
                    {
                        TargetItem loaded = Target(again, target.Name);
                        Assert.Equal(target.Type, loaded.Type);
                        Assert.Equal(target.Enabled, loaded.Enabled);
                        Assert.Equal(target.Filters.OuterXml, loaded.Filters.OuterXml);
                    }
                    Assert.Equal("alertpass", MailSettings(again).Password);
                }
            }
        }

        [Fact]
        public void MissingPasswords_LoadAndSaveAsEmpty()
        {
            XmlDocument sample = Sample();
            ((XmlElement)Saved(sample, Mail).SelectSingleNode(".//SMTP")).RemoveAttribute("Password");
            using (EventConfigurationForm form = Open(sample))
            {
                // A missing Password attribute loads as an empty string and is written back as an
                // empty attribute.
                Assert.Equal("", MailSettings(form).Password);
                Assert.Equal("", ((XmlElement)Saved(Xml(Ok(form)), Mail).SelectSingleNode(".//SMTP")).GetAttribute("Password"));
            }
        }

        [Fact]
        public void CodePagesAndPorts_ReloadAsWritten()
        {
            XmlDocument sample = Sample();
            ((XmlElement)Saved(sample, Mail).SelectSingleNode(".//Mail")).SetAttribute("Encoding", "GB18030");
            ((XmlElement)Saved(sample, Mail).SelectSingleNode(".//SMTP")).SetAttribute("Port", "25000");
            using (EventConfigurationForm form = Open(sample))
            using (EventConfigurationForm again = Open(Xml(Ok(form))))
            {
                Select(again, Mail);
                Assert.EndsWith("(GB18030)", Get<ComboBox>(again, "emailEncodingComboBox").Text);
                NumericUpDown port = Get<NumericUpDown>(again, "emailPortNumericUpDown");
                Assert.Equal("25000", port.Text);
                // The typed text reaches the control's value only when focus leaves it, hence the
                // focus move before OK.
                port.Focus();
                port.Text = "65535";
                Get<TextBox>(again, "emailServerText").Focus();
                Assert.Equal("65535", ((XmlElement)Saved(Xml(Ok(again)), Mail).SelectSingleNode(".//SMTP")).GetAttribute("Port"));
            }
            Assert.Equal(14, CodePageVariables.CodePageToIndex("iso-8859-13"));
        }

        [Fact]
        public void WithoutTheLicence_SystemDatabaseTargetsAreDroppedAndNotOffered()
        {
            using (EventConfigurationForm form = Open(null, false))
            {
                // Opened with false, the sample's System Database target is dropped on load,
                // leaving four.
                Assert.Equal(new[] { Log, Pager, Mail, Yahoo }, Names(form));
                string[] offered = null;
                using (new Dialogs().On<NewTargetForm>(f => { offered = Get<ListView>(f, "targetList").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray(); Click(f, "cancelButton_Click"); }))
                    Click(form, "addTargetMenuItem_Click");
                Assert.DoesNotContain(R.eventChannelSystemDatabase, offered);
                Assert.DoesNotContain("SystemDatabase", Ok(form));
            }
        }

        [Fact]
        public void CategoryFilter_ChecksTheStoredCategoriesByKeyOrName_AndTakesKeyboardChecks()
        {
            FilterItem item = new FilterItem { Field = "Category", Value = "Job, Database" };
            using (CategoryFilterForm form = new CategoryFilterForm(item, Messages))
            {
                form.Show();
                CheckedListBox categories = Get<CheckedListBox>(form, "categoryCheckedListBox");
                // The stored value "Job, Database" checks exactly those two items.
                Assert.Equal(new[] { "Job", "Database" }, categories.CheckedItems.Cast<string>());
                categories.SetItemChecked(0, true);
                Click(form, "okButton_Click");
                // Checking item 0 (Printer) gives the values in list order, not the order they
                // were checked.
                Assert.Equal("Printer, Job, Database", item.Value);
            }
            // The value "All" checks all five categories.
            using (CategoryFilterForm form = new CategoryFilterForm(new FilterItem { Field = "Category", Value = "All" }, Messages))
                Assert.Equal(5, Get<CheckedListBox>(form, "categoryCheckedListBox").CheckedItems.Count);
        }

        [Fact]
        public void Help_AsksTheViewerForMaestroChm()
        {
            string viewer = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sh");
            // The script writes the arguments it was started with to a file next to it, named as
            // the script plus ".args".
            File.WriteAllText(viewer, "#!/bin/sh\necho \"$@\" > \"$0.args\"\n");
            Process.Start("chmod", "+x \"" + viewer + "\"").WaitForExit();
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            Sample().Save(file);
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // The example's Main in a domain of its own, so that the entry assembly is the program's.
            AppDomain domain = AppDomain.CreateDomain("event-config", null, new AppDomainSetup { ApplicationBase = dir, ShadowCopyFiles = "false" });
            try
            {
                ((HelpDriver)domain.CreateInstanceAndUnwrap(typeof(HelpDriver).Assembly.FullName, typeof(HelpDriver).FullName)).Start();
                // The program is expected to exit with 1 after HelpDriver presses Cancel.
                Assert.Equal(1, domain.ExecuteAssembly(Path.Combine(dir, "EventConfig.exe"), new[] { file }));
            }
            finally
            {
                // Unloading and clearing the viewer variable run even when the program fails, so
                // later tests start clean.
                AppDomain.Unload(domain);
                Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", null);
            }
            // The viewer runs on its own, so this waits up to 100 times 100 ms, ten seconds, for
            // its arguments file.
            for (int i = 0; i < 100 && !File.Exists(viewer + ".args"); i++)
                Thread.Sleep(100);
            // The viewer is asked for the help file under the program's folder, joined with "::"
            // to the Events page.
            Assert.Equal(dir.TrimEnd('/') + "/Help/Maestro.chm::/EventsPage.html\n", File.ReadAllText(viewer + ".args"));
        }
    }

    /// <summary>In the program's domain: presses Help, then Cancel, once the dialog is open.</summary>
    public class HelpDriver : MarshalByRefObject
    {
        /// <summary>
        /// Runs in the program's domain, reached through the MarshalByRefObject proxy, so
        /// Application.OpenForms sees the program's forms; the background thread polls every 100 ms
        /// for a visible EventConfigurationForm, and BeginInvoke runs the clicks on the form's own
        /// thread.
        /// </summary>
        public void Start()
        {
            new Thread(() =>
            {
                Form form;
                while ((form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is EventConfigurationForm && f.Visible)) == null)
                    Thread.Sleep(100);
                form.BeginInvoke((MethodInvoker)(() => { Click(form, "buttonHelp_Click"); Click(form, "cancelButton_Click"); }));
            }) { IsBackground = true }.Start();
        }
    }
}
