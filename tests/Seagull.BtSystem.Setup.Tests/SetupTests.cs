/*
 * Drives the setup dialog and the setup program's entry class against the data service and
 * database that the SetupService fixture starts once for the whole class. Each test builds its
 * form on an STA thread through Ui.Run and opens it through Open, which replays the shown
 * handler's steps past the edition check. It then reaches tabs, fields and buttons by reflection,
 * while a Ui.Dialogs timer answers whatever message boxes and modal forms pop up. Results are
 * checked on the service side with fresh clients, or in the database directly through Numbers.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.DataAccess.Tests;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.UI;
using Seagull.Framework.Threading;
using Xunit;

namespace Seagull.BtSystem.Setup.Tests
{
    /// <summary>
    /// The setup dialog and the command line against the running data service and database. The
    /// edition check (MaintenanceHelper.IsRequiredEdition) answers "not licensed" here, so the dialog
    /// closes and the command line stops at it; the tests run what it guards, as the program runs it.
    /// </summary>
    public class SetupTests : IClassFixture<SetupService>
    {
        /// <summary>
        /// The setup program's entry class, looked up by name in the assembly that holds
        /// LogDBSetupForm; the tests reach its non-public static Main, ValidateOptionCombinations
        /// and PerformOperations through this Type.
        /// </summary>
        private static readonly Type SetupExe = typeof(LogDBSetupForm).Assembly.GetType("Seagull.BtSystem.Setup.SetupExe");
        private readonly SetupService m_service;

        public SetupTests(SetupService service)
        {
            m_service = service;
            // xUnit builds a new instance for each test, so this runs before every test against
            // the shared fixture. It switches maintenance off on the service and empties
            // MessageLog, so plans enabled or rows inserted by one test do not carry into the
            // next.
            ServerStatelessConnection connection = SetupService.Client().DataServiceConnection;
            Exception ex = null;
            connection.EnableMaintenance(false, ref ex);
            SystemDatabase.Run(Db, "DELETE FROM MessageLog");
        }

        /// <summary>
        /// Connection string of the fixture's database, used for SQL that goes straight to the
        /// database rather than through the service.
        /// </summary>
        private string Db { get { return SystemDatabase.ConnectionString(m_service.Db.Name); } }

        /// <summary>What LogDBSetupForm_Shown does once past the edition check.</summary>
        private static LogDBSetupForm Open()
        {
            LogDBSetupForm form = new LogDBSetupForm();
            // CreateDelegate builds a delegate with the same target and method as the one the form
            // subscribed, which is what lets -= remove it. Without this, Show would run the real
            // Shown handler and its edition check.
            form.Shown -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), form, "LogDBSetupForm_Shown");
            form.Show();
            // Pins the premise the replay rests on: the edition check fails in this environment,
            // so everything after it has to be run by hand.
            Assert.False(MaintenanceHelper.IsRequiredEdition());
            // Must succeed, because every later step talks to the service through the form's
            // client helper.
            Assert.True((bool)Ui.Call(form, "ConnectToClientHelper"));
            string permission, application;
            // Without administer permission the form shows the insufficient-privileges message and
            // turns read-only, skipping the wizard. The first test reaches this branch by turning
            // security on in a local settings file.
            if (!MaintenanceHelper.HasAdministerPermission(out permission, out application))
            {
                SeagullMessage.Show(SeagullMessage.MsgNum.IDS_INSUFFICIENT_PRIVS_E1107, Environment.UserName, permission, application);
                form.ReadOnly = true;
            }
            else
            {
                Ui.Call(form, "RunWizard");
            }
            // Reload, the update thread and the idle hook are the shown handler's last steps.
            // After them, the tabs fill in asynchronously, so callers wait with Ui.Until instead
            // of reading the controls at once.
            Ui.Call(form, "Reload");
            Ui.Field<TemplateThread>(form, "m_updateThread").Start();
            Application.Idle += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), form, "OnApplicationIdle");
            return form;
        }

        private static MaintenanceControl MaintenanceTab(LogDBSetupForm form)
        {
            // Pumps messages until the form reports it is connected, and only then selects the
            // second tab. Reading the maintenance control before that could see it still unfilled.
            Ui.Until(() => (bool)form.GetType().GetProperty("IsConnected", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form));
            Ui.Field<TabControl>(form, "tcLogDBSetup").SelectedIndex = 1;
            return Ui.Field<MaintenanceControl>(form, "maintenanceControl1");
        }

        private static void Click(object owner, string button)
        {
            // PerformClick raises Click just as a user's click would. The owner can be the form, a
            // tab control or a dialog handed to a Dialogs callback.
            Ui.Field<Button>(owner, button).PerformClick();
        }

        private static string Texts(Control control)
        {
            // Joins the Text of each child and grandchild with "|". For example, a panel "Status"
            // holding a label "Connected", followed by a label "x", gives "Status|Connected|x".
            // Searching for "|Connected|" therefore matches a whole text, not part of one.
            // Controls deeper than two levels are not read.
            return string.Join("|", control.Controls.Cast<Control>().SelectMany(c => new[] { c.Text }.Concat(c.Controls.Cast<Control>().Select(k => k.Text))));
        }

        /// <summary>Points the setup at a wizard that records its arguments; returns that record's path.</summary>
        private string FakeWizard()
        {
            string script = Path.Combine(m_service.Dir, "wizard.sh"), record = Path.Combine(m_service.Dir, "wizard.args");
            // The script writes all its arguments on one line into the record file, so a test can
            // check which switches the setup passed to the wizard.
            File.WriteAllText(script, "#!/bin/sh\necho \"$@\" > '" + record + "'\n");
            Process.Start("chmod", "+x " + script).WaitForExit();
            SeagullAppManager.DatabaseWizardPath = script;
            // Removes any record left by an earlier test, so the record existing afterwards means
            // the wizard ran during this test.
            File.Delete(record);
            return record;
        }

        private static void SetPlan(DataServiceMaintenanceTasksTask task)
        {
            // Makes the task plan 0, with maintenance enabled, and submits both. It then asks the
            // service to refresh its maintenance plans, so the form or command line reads the new
            // plan rather than the previous one.
            ServiceClientHelper client = SetupService.Client();
            client.MaintenanceEnabled = true;
            client.SetTask(0, task);
            Assert.True(client.SubmitServiceProperties());
            Exception ex = null;
            client.DataServiceConnection.RefreshMaintenancePlans(true, ref ex);
        }

        private static void MakeRemote(LogDBSetupForm form)
        {
            // Sets the form's SuspendDbUpdates and waits a second before overwriting DataSource in
            // m_connInfo under that object's lock. The backup-and-restore test calls this before
            // each of those buttons.
            form.GetType().GetProperty("SuspendDbUpdates", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, true);
            System.Threading.Thread.Sleep(1000);
            ConnectionInformation info = Ui.Field<ConnectionInformation>(form, "m_connInfo");
            lock (info)
                info.DataSource = "dbserver";
        }

        private static string Numbers(string db)
        {
            using (var connection = Seagull.BtSystem.DataAccess.EntityFactory.DbFactory.CreateConnection())
            {
                connection.ConnectionString = db;
                connection.Open();
                var command = connection.CreateCommand();
                // Rows 1 and 2 give "1,2". An empty table gives SQL NULL, which comes back as
                // DBNull and converts to an empty string.
                command.CommandText = "SELECT GROUP_CONCAT(Number ORDER BY Number) FROM MessageLog";
                return Convert.ToString(command.ExecuteScalar());
            }
        }

        [Fact]
        public void OpeningRunsTheWizardForADatabaseNotSetUpAndIsReadOnlyWithoutPermission()
        {
            string record = FakeWizard();
            ServiceClientHelper client = SetupService.Client();
            // A database marked as not set up makes Open's RunWizard start the wizard, which gets
            // /EnableMaintenance=false. The form stays editable, but the maintenance control stays
            // disabled.
            client.Settings.SystemDbIsSetup = false;
            Assert.True(client.SubmitServiceProperties());
            Ui.Run(() =>
            {
                using (LogDBSetupForm form = Open())
                {
                    Assert.Contains("/EnableMaintenance=false", File.ReadAllText(record));
                    Assert.True(form.Visible && !form.ReadOnly);
                    Assert.False(Ui.Field<MaintenanceControl>(form, "maintenanceControl1").Enabled);
                    form.Close();
                }
            });
            // The fixture is shared by the whole class, so the setting is put back before the
            // second half and before other tests.
            client.Settings.SystemDbIsSetup = true;
            Assert.True(client.SubmitServiceProperties());

            // Points StorageManager's static local settings file at a file that turns security on.
            // The asserts below then check that the current user lacks administer permission. The
            // saved path is restored in finally, because the field is static and outlives this
            // test.
            FieldInfo localFile = typeof(Seagull.Security.StorageManager).GetField("_localFile", BindingFlags.Static | BindingFlags.NonPublic);
            object saved = localFile.GetValue(null);
            localFile.SetValue(null, Path.Combine(m_service.Dir, "SecuritySettings.xml"));
            File.WriteAllText((string)localFile.GetValue(null), "<SecuritySettings><Security SecurityEnabled=\"true\" /></SecuritySettings>");
            try
            {
                Ui.Run(() =>
                {
                    // Single() also checks that the privileges box was the only message shown
                    // while the form opened.
                    using (Ui.Dialogs dialogs = new Ui.Dialogs(f => DialogResult.OK))
                    using (LogDBSetupForm form = Open())
                    {
                        Assert.True(form.ReadOnly);
                        Assert.Contains("permission", dialogs.Messages.Single());
                        // In read-only mode, the maintenance buttons such as Backup stay disabled.
                        Assert.False(Ui.Field<Button>(MaintenanceTab(form), "m_Backup").Enabled);
                        form.Close();
                    }
                });
            }
            finally
            {
                localFile.SetValue(null, saved);
            }
        }

        [Fact]
        public void TheDatabaseAndServiceTabsShowWhatTheRefreshReadsAndTheWizardRunsAgain()
        {
            string record = FakeWizard();
            Ui.Run(() =>
            {
                using (LogDBSetupForm form = Open())
                {
                    DatabaseControl database = Ui.Field<DatabaseControl>(form, "databaseControl1");
                    // The database tab is filled by the form's background refresh, so the test
                    // waits for the status text before checking the database name and the version
                    // "15.1".
                    Ui.Until(() => Texts(database).Contains("|Connected|"));
                    Assert.Contains(m_service.Db.Name, Texts(database));
                    Assert.Contains("15.1", Texts(database));

                    Ui.Field<TabControl>(form, "tcLogDBSetup").SelectedIndex = 2;
                    ServiceControl service = Ui.Field<ServiceControl>(form, "serviceControl1");
                    // The service tab is index 2; the test waits until its status reads Running,
                    // then checks the service's display name and the account it runs as.
                    Ui.Until(() => Texts(service).Contains("Running"));
                    Assert.Contains("|" + Seagull.BtSystem.BtStringResources.BtStrings.IDS_DATASERVICE_NAME + "|", Texts(service));
                    Assert.Contains(Environment.UserName, Texts(service));

                    Ui.Field<TabControl>(form, "tcLogDBSetup").SelectedIndex = 0;
                    // The first Button in the database control starts the wizard again.
                    Ui.Find<Button>(database).PerformClick();
                    // Invoke returns null for a void method, so the first term always holds. The
                    // call is there for its effect: it runs the idle handler on each poll, until
                    // the form is enabled again and the wizard has written its record.
                    Ui.Until(() => Ui.Call(form, "OnApplicationIdle", null, EventArgs.Empty) == null && form.Enabled && File.Exists(record));
                    // The wizard is given the form's window handle as its parent.
                    Assert.Contains("/ParentHWND=" + form.Handle.ToInt32(), File.ReadAllText(record));
                    form.Close();
                }
            });
        }

        [Fact]
        public void MaintenanceTurnedOnAtOnceIsTurnedOffAgainByCancel()
        {
            ServerStatelessConnection connection = SetupService.Client().DataServiceConnection;
            Exception ex = null;
            Ui.Run(() =>
            {
                using (LogDBSetupForm form = Open())
                {
                    // Ticking the box switches maintenance on at the service straight away, before
                    // OK. Cancel must therefore switch it back off.
                    Ui.Field<CheckBox>(MaintenanceTab(form), "m_DBEnabled").Checked = true;
                    Assert.True(connection.IsMaintenanceEnabled(ref ex));
                    Click(form, "m_SetupCancel");
                    Assert.False(connection.IsMaintenanceEnabled(ref ex));
                }
            });
        }

        [Fact]
        public void AConfiguredMonthlyPlanIsSavedAndShown()
        {
            SetPlan(new DataServiceMaintenanceTasksTask { Name = "Plan", Type = EMaintenanceTypes.UpdateStatistics });
            Ui.Run(() =>
            {
                using (Ui.Dialogs dialogs = new Ui.Dialogs(f => DialogResult.OK, f =>
                {
                    Ui.Field<TextBox>(f, "m_name").Text = "Nightly";
                    // The combo index is cast from the enum, so its item order must follow
                    // EMaintenancePeriods.
                    Ui.Field<ComboBox>(f, "m_recurrence").SelectedIndex = (int)EMaintenancePeriods.Monthly;
                    Ui.Field<TextBox>(f, "m_time").Text = "04:15";
                    Click(f, "m_ok");
                }))
                using (LogDBSetupForm form = Open())
                {
                    MaintenanceControl maintenance = MaintenanceTab(form);
                    Ui.Field<CheckBox>(maintenance, "m_DBEnabled").Checked = true;
                    // m_Setup opens the plan dialog modally. Its message loop lets the Dialogs
                    // timer fill the dialog and close it, so when the click returns the labels
                    // already show the new plan.
                    Click(maintenance, "m_Setup");
                    Assert.Equal("Nightly", Ui.Field<Label>(maintenance, "m_Name").Text);
                    Assert.StartsWith("Monthly", Ui.Field<Label>(maintenance, "m_Schedule").Text);
                    form.Close();
                }
            });
            // Read back from the service, to show the dialog's values were submitted and not only
            // displayed.
            DataServiceMaintenanceTasksTask task = SetupService.Client().GetTask(0);
            Assert.Equal("Nightly", task.Name);
            Assert.Equal(EMaintenancePeriods.Monthly, task.Recurrence);
            Assert.Equal("04:15", task.Time);
        }

        [Fact]
        public void RunNowRunsThePlanAndTellsItsEnd()
        {
            SetPlan(new DataServiceMaintenanceTasksTask { Name = "Stats", Type = EMaintenanceTypes.UpdateStatistics });
            Ui.Run(() =>
            {
                // Sets up logging with the message listener, as the program does. The plan's end
                // then reaches the user as a message box, and that box is the second message
                // expected below.
                LogPublisher.Initialize("setup", SourceLevels.All, false, true);
                LogPublisher.AddListener(new SeagullMessageTraceListener { Name = "SeagullMessageListener" });
                using (Ui.Dialogs dialogs = new Ui.Dialogs(f => DialogResult.OK))
                using (LogDBSetupForm form = Open())
                {
                    MaintenanceControl maintenance = MaintenanceTab(form);
                    Ui.Field<CheckBox>(maintenance, "m_DBEnabled").Checked = true;
                    Click(maintenance, "m_Run");
                    // Two boxes are expected: the confirmation to run, then the completion notice.
                    // On a timeout, the failure text lists whatever messages did arrive.
                    Ui.Until(() => dialogs.Messages.Count == 2, () => string.Join(" / ", dialogs.Messages));
                    Assert.Contains("Run the maintenance plan", dialogs.Messages[0]);
                    Assert.Equal("The plan Stats completed.", dialogs.Messages[1]);
                    form.Close();
                }
                LogPublisher.Close();
            });
            Exception ex = null;
            // The service itself records plan 0's last run as passed.
            Assert.True(SetupService.Client().DataServiceConnection.GetScheduledPlanInfo(0, -1, ref ex).Passed);
        }

        [Fact]
        public void BackupToAFileRestoresFromItAndPurgeDeletesOldRecords()
        {
            string file = Path.Combine(m_service.Dir, "tab.bak");
            long old = DateTime.UtcNow.AddDays(-40).Ticks, recent = DateTime.UtcNow.Ticks;
            // Row 1 is 40 days old and row 2 is current, so the purge below leaves only "2", and
            // restoring the earlier backup brings "1,2" back.
            SystemDatabase.Run(Db, "INSERT INTO MessageLog (Number, UTC) VALUES (1, " + old + "), (2, " + recent + ")");
            Ui.Run(() =>
            {
                // Message boxes are answered No. Modal forms get the backup file path and are
                // confirmed with OK.
                using (Ui.Dialogs dialogs = new Ui.Dialogs(f => DialogResult.No, f =>
                {
                    Ui.Field<TextBox>(f, "m_file").Text = file;
                    Click(f, "m_ok");
                }))
                using (LogDBSetupForm form = Open())
                {
                    MaintenanceControl maintenance = MaintenanceTab(form);
                    // The control counts as idle once no plan is running and Backup is enabled
                    // again. Each operation is waited on this before the next starts.
                    Func<bool> idle = () => Ui.Field<int>(maintenance, "m_runningPlan") == DbMaintenanceInfo.UninitializedId && Ui.Field<Button>(maintenance, "m_Backup").Enabled;
                    MakeRemote(form);
                    Click(maintenance, "m_Backup");
                    Ui.Until(idle);
                    Assert.True(File.Exists(file));

                    Click(maintenance, "m_Purge");
                    Ui.Until(() => idle() && Numbers(Db) == "2");
                    // The last box, answered No, mentions backing up; it was shown by the purge
                    // step.
                    Assert.Contains("Back up", dialogs.Messages.Last());

                    MakeRemote(form);
                    Click(maintenance, "m_Restore");
                    Ui.Until(() => idle() && Numbers(Db) == "1,2");
                    form.Close();
                }
            });
        }

        [Fact]
        public void TheDatabaseSizeIsShownByKindOfData()
        {
            string[] rows = null;
            // Reads the size information directly first, so a failure there shows up apart from
            // the dialog.
            Assert.True(new Seagull.BtSystem.DataAccess.SqlClient.SqlClassifier(Db).ReadDbSizeInfo(new Seagull.BtSystem.DataAccess.SqlClient.DatabaseSizeInfo()));
            Ui.Run(() =>
            {
                using (Ui.Dialogs dialogs = new Ui.Dialogs(f => DialogResult.OK, f =>
                {
                    // Collects each ListView row as its sub-item texts joined with "|", then
                    // cancels the size dialog.
                    rows = Ui.Find<ListView>(f).Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
                    f.DialogResult = DialogResult.Cancel;
                }))
                using (LogDBSetupForm form = Open())
                {
                    Click(MaintenanceTab(form), "m_ShowSize");
                    form.Close();
                }
            });
            Assert.Equal("Tables|Reserved|Used", rows[0]);
            Assert.StartsWith("Messages|", rows[1]);
            Assert.StartsWith("    Templates|", rows[3]);
            // The transaction-log row ends in "|", meaning its last column is empty.
            Assert.Contains(rows, r => r.StartsWith("Transaction log|") && r.EndsWith("|"));
        }

        [Fact]
        public void TheLastPlanErrorIsShownFromItsLink()
        {
            // A backup file path in a directory that does not exist makes the run fail. The test
            // waits for Failed before opening the form, so the error link has an error to show.
            SetPlan(new DataServiceMaintenanceTasksTask { Name = "Broken", Type = EMaintenanceTypes.Maintenance, BackupFile = "/nonexistent/dir/x.bak" });
            ServerStatelessConnection connection = SetupService.Client().DataServiceConnection;
            Exception ex = null;
            int run = connection.RunPlanNow("Broken", ref ex);
            Ui.Run(() =>
            {
                Ui.Until(() => connection.GetPlanRunStatus(run, ref ex) == EPlanRunStatus.Failed);
                using (Ui.Dialogs dialogs = new Ui.Dialogs(f => DialogResult.OK))
                using (LogDBSetupForm form = Open())
                {
                    MaintenanceControl maintenance = MaintenanceTab(form);
                    Ui.Field<CheckBox>(maintenance, "m_DBEnabled").Checked = true;
                    Ui.Until(() => Ui.Field<LinkLabel>(maintenance, "m_errorLink").Visible);
                    // The link's handler is called directly with null sender and arguments; it
                    // shows the stored error as a message box.
                    Ui.Call(maintenance, "m_errorLink_LinkClicked", null, null);
                    Assert.StartsWith("The plan Broken failed: ", dialogs.Messages.Single());
                    form.Close();
                }
            });
        }

        [Fact]
        public void OkSavesEveryTabAndTheServiceKeepsItAndHelpTellsOfAMissingFile()
        {
            Ui.Run(() =>
            {
                using (Ui.Dialogs dialogs = new Ui.Dialogs(f => DialogResult.OK))
                using (LogDBSetupForm form = Open())
                {
                    // The help file is missing here, so Help shows a message naming it instead of
                    // opening it.
                    Click(form, "m_SetupHelp");
                    Assert.Contains("BtSystem.Configure.chm", dialogs.Messages.Single());
                    Ui.Field<CheckBox>(MaintenanceTab(form), "m_DBEnabled").Checked = true;
                    Click(form, "m_SetupOK");
                    Assert.Equal(DialogResult.OK, form.DialogResult);
                }
            });
            // OK wrote the enabled maintenance flag into the service's settings file, and the
            // service reports it too.
            Assert.Contains("Enable=\"true\"", File.ReadAllText(Seagull.BtSystem.Server.ServiceProperties.FileName));
            Assert.True(SetupService.Client().MaintenanceEnabled);
        }
    
        [Fact]
        public void TheCommandLineStopsAtTheEditionCheckAndRunsItsOperationsBehindIt()
        {
            string file = Path.Combine(m_service.Dir, "cmd.bak"), log = Path.Combine(m_service.Dir, "cmd.log");
            SystemDatabase.Run(Db, "INSERT INTO MessageLog (Number, UTC) VALUES (1, " + DateTime.UtcNow.AddDays(-40).Ticks + "), (2, " + DateTime.UtcNow.Ticks + ")");
            MethodInfo main = SetupExe.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            Func<string[], CommandLineParser> parse = args =>
            {
                CommandLineParser parser = new CommandLineParser(false, new[] { "ParentHWND:", "Language:", "Backup:", "Restore:", "Log:", "Purge", "RunMaintenance", "Silent", "?" });
                parser.Parse(args);
                parser.Validate();
                SetupExe.GetMethod("ValidateOptionCombinations", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { parser });
                return parser;
            };
            Ui.Run(() =>
            {
                using (Ui.Dialogs dialogs = new Ui.Dialogs(f => DialogResult.OK))
                {
                    // With /Silent and /Log, Main stops at the edition check without a message and
                    // without backing up. The log file stays empty, as checked below.
                    main.Invoke(null, new object[] { new[] { "/Backup:" + file, "/Silent", "/Log:" + log } });
                    Assert.False(File.Exists(file));
                    main.Invoke(null, new object[] { new[] { "/?" } });
                    main.Invoke(null, new object[] { new[] { "/Backup:" } });
                    main.Invoke(null, new object[] { new[] { "/Purge:now" } });
                    main.Invoke(null, new object[] { new[] { "/Bogus" } });
                    // Each of the four later calls adds one box: the help text (its file missing),
                    // a switch without a value, a value on a switch that takes none, and an
                    // unknown switch.
                    Assert.Equal(4, dialogs.Messages.Count);
                    Assert.Contains("BtSystem.Configure.chm", dialogs.Messages[0]);
                    Assert.Equal("The option /Backup needs a value.", dialogs.Messages[1]);
                    Assert.Equal("'now' cannot be used with /Purge.", dialogs.Messages[2]);
                    Assert.Equal("Invalid command line option: /Bogus", dialogs.Messages[3]);
                    Assert.Empty(File.ReadAllText(log));

                    // What Main does past the edition check with /Silent and /Log: only the file hears of it.
                    LogPublisher.Initialize("setup", SourceLevels.All, false, true);
                    LogPublisher.AddListener(new SeagullMessageTraceListener { Name = "SeagullMessageListener" });
                    // The message listener is added but switched off, and a file listener is
                    // added, so results go only to the log and no new boxes appear, as the second
                    // count of 4 confirms.
                    LogPublisher.FilterListener("SeagullMessageListener", SourceLevels.Off);
                    LogPublisher.AddFileListener("File01", log, true);
                    // Backup, then purge, then restore from the same file, so the table ends with
                    // both rows again.
                    SetupExe.GetMethod("PerformOperations", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { parse(new[] { "/Backup:" + file, "/Purge", "/Restore:" + file }) });
                    SetPlan(new DataServiceMaintenanceTasksTask { Name = "Stats", Type = EMaintenanceTypes.UpdateStatistics });
                    SetupExe.GetMethod("PerformOperations", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { parse(new[] { "/RunMaintenance" }) });
                    LogPublisher.Close();
                    Assert.Equal(4, dialogs.Messages.Count);
                }
            });
            Assert.Equal("1,2", Numbers(Db));
            string[] lines = File.ReadAllText(log).Split('\n');
            // For a line containing "The plan Backup completed.", Substring after "The plan " (9
            // characters) gives "Backup completed.", and the first word is "Backup". The expected
            // order is the order the operations ran.
            Assert.Equal(new[] { "Backup", "Purge", "Restore", "Stats" }, lines.Where(l => l.Contains("completed")).Select(l => l.Substring(l.IndexOf("The plan ") + 9).Split(' ')[0]));
            // ValidateOptionCombinations rejects /RunMaintenance together with /Backup. Because it
            // is called by reflection, its exception arrives wrapped in TargetInvocationException.
            Assert.Throws<TargetInvocationException>(() => parse(new[] { "/RunMaintenance", "/Backup:" + file }));
        }
}
}
