/*
 * Exercises the log database wizard's command-line parsing, engine, steps and form against a
 * database server on localhost. The configuration and engine are single shared instances, and test
 * parallelization is off for the assembly. Each test object therefore re-initializes the
 * configuration in its constructor and points it at the existing local server. It records every
 * database name it generates so that Dispose can drop them. The form tests drive the real pages
 * through private members reached by reflection: Page reads the current page, Control fetches a
 * named control, Next clicks Next and waits for the page to change, and Pump runs the message loop
 * until a condition holds.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.DataAccess.Tests;
using Seagull.BtSystem.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Seagull.BtSystem.Wizard.LogDb.Tests
{
    /// <summary>
    /// The wizard's jobs against the running SQL Server stand-in (./run.sh start db): each test
    /// starts from a fresh configuration and drops the databases it made.
    /// </summary>
    public class WizardTests : IDisposable
    {
        /// <summary>
        /// The configuration is the shared instance, so settings left by one test would reach the
        /// next one unless the constructor resets them.
        /// </summary>
        private readonly WizardConfiguration m_config = WizardConfiguration.Instance;
        /// <summary>
        /// Every name handed out by NewName, whether or not its database was ever made; Dispose
        /// drops each one.
        /// </summary>
        private readonly List<string> m_databases = new List<string>();

        public WizardTests()
        {
            // Initialize has to come first, since the two assignments after it would otherwise be
            // reset. Together they make every test use the server already running on localhost
            // instead of installing an instance.
            m_config.Initialize();
            m_config.InstallNewSqlInstance = false;
            m_config.ExistingDataSourceName = "localhost";
        }

        private string NewName()
        {
            // The "N" format gives 32 hex digits with no hyphens, of which the first eight are
            // kept, giving names such as "wiz_test_" plus eight digits. The name is recorded
            // before it is returned, so a test that fails midway still has its database dropped.
            string name = "wiz_test_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            m_databases.Add(name);
            return name;
        }

        private static void Run(string database, params string[] statements)
        {
            SystemDatabase.Run("data source=localhost;integrated security=SSPI;initial catalog=" + database, statements);
        }

        public void Dispose()
        {
            // IF EXISTS keeps Dispose from failing on names whose databases a test never reached
            // the point of creating.
            foreach (string name in m_databases)
                Run("", "DROP DATABASE IF EXISTS [" + name + "]");
        }

        /// <summary>The new database answers the data-access library's version check.</summary>
        private static void AssertSchemaVersion(string database)
        {
            // There is no Assert here: the check passes when Open returns without throwing.
            using (EntityConnection connection = EntityFactory.CreateConnection("data source=localhost;integrated security=SSPI;initial catalog=" + database, true))
                connection.Open();
        }

        [Fact]
        public void CommandLineSwitchesSetTheConfiguration()
        {
            // One switch for each setting the parser handles; the return value is the /Log file
            // name, and the settings land in m_config.
            string log = LogDBWizard.ParseCommandLine(new[] { "/Language=de-DE", "/ParentHWND=42", "/Upgrade", "/EnableMaintenance=false", "/Silent",
                "/Server=(local)", "/Database=Logs", "/Authentication=SQL", "/Username=u", "/Password=p", "/Log=w.log" }, m_config);
            Assert.Equal("w.log", log);
            Assert.Equal("de-DE", m_config.UICulture.Name);
            Assert.Equal(new IntPtr(42), Logger.ParentWindow.Handle);
            Assert.True(m_config.UpgradeOnlyMode && m_config.SilentMode);
            Assert.False(m_config.MaintenanceSettings.Enable);
            Assert.False(m_config.InstallNewSqlInstance);
            Assert.Equal("Logs", m_config.FinalDatabaseName);
            Assert.Equal(ESqlAuthenticationType.SqlServer, m_config.SqlAuthenticationType);
            // With SQL authentication chosen, the connection string built with true carries the
            // /Username value.
            Assert.Contains("user id=u", m_config.GetConnectionString(true));
            Assert.Null(m_config.InitializationErrorMsg);

            // An unknown switch does not throw; it leaves the invalid-switch message in
            // InitializationErrorMsg, and the returned log name is ignored.
            LogDBWizard.ParseCommandLine(new[] { "/Bogus" }, m_config);
            Assert.Equal(SeagullMessage.MsgNum.IDS_WIZARD_INVALID_SWITCH, m_config.InitializationErrorMsg);
        }

        [Fact]
        public void InstanceListHoldsThisMachinesServer()
        {
            // The instance list names the default instance as machine name, a backslash and the
            // instance name.
            Assert.Contains(Environment.MachineName + "\\" + WizardConfiguration.DefaultInstanceName, WizardEngine.Instance.SqlInstances);
        }

        [Fact]
        public void DatabaseListTellsProductEmptyAndOldDatabasesApart()
        {
            string current = NewName(), old = NewName(), empty = NewName();
            m_config.NewDatabaseName = current;
            m_config.CreateNewDatabase = true;
            Assert.True(WizardEngine.Instance.PerformSetup());
            Run("", "CREATE DATABASE [" + old + "]", "CREATE DATABASE [" + empty + "]");
            Run(old, "CREATE TABLE [MessageLog] ([Id] int)", "CREATE PROCEDURE [SpGetDBVersion]() SELECT N'15.0.0.0' AS [DBVersion]");

            // Enumeration fills m_config.Facets, which the following assertions read.
            Assert.True(WizardEngine.Instance.EnumerateDatabases(false));
            DatabaseFacets facets = m_config.Facets;
            Assert.Contains(current, facets.GetBtCompatibleDatabases());
            Assert.Contains(old, facets.GetBtCompatibleDatabases());
            Assert.Contains(empty, facets.GetEmptyDatabases());
            Assert.DoesNotContain(empty, facets.GetBtCompatibleDatabases());
            // The old database counts as compatible and upgradable because it has the message
            // table and reports a version.
            Assert.True(facets.UserCanCreate && facets.CanUpgrade(old, true));
            Assert.Equal(UserOptions.UseOrCreateDatabase, facets.Options);
            // The uppercased name still finds the database, and the version is the one setup
            // writes, which is newer than old's 15.0.0.0.
            Assert.Equal(new Version(15, 1, 0, 0), facets.FindDatabase(current.ToUpperInvariant(), true).Version);

            // The upgrade check: the older schema needs one (same major version: compatible), the current does not.
            m_config.CreateNewDatabase = false;
            m_config.ExistingDatabaseName = old;
            Assert.True(WizardEngine.Instance.DatabaseUpgradeRequired());
            Assert.True(WizardEngine.Instance.UpgradeIsBackwardsCompatible);
            m_config.ExistingDatabaseName = current;
            Assert.False(WizardEngine.Instance.DatabaseUpgradeRequired());
            // FindString returns null when no entry of the list matches.
            Assert.Null(WizardEngine.FindString(facets.GetEmptyDatabases(), "no such database", true));
        }

        [Fact]
        public void SetupCreatesTheDatabaseOrFillsAnEmptyOneWithTheSchema()
        {
            string created = NewName(), empty = NewName();
            // First path: CreateNewDatabase makes the database and its schema in one setup run.
            m_config.NewDatabaseName = created;
            m_config.CreateNewDatabase = true;
            Assert.True(WizardEngine.Instance.PerformSetup());
            Assert.True(m_config.SetupAttempted && m_config.SetupSuccess);
            AssertSchemaVersion(created);

            Run("", "CREATE DATABASE [" + empty + "]");
            // Second path: the database already exists, and CreateSchemaOnly with
            // SchemaDatabaseName only adds the schema to it.
            m_config.CreateNewDatabase = false;
            m_config.CreateSchemaOnly = true;
            m_config.SchemaDatabaseName = empty;
            Assert.True(WizardEngine.Instance.PerformSetup());
            AssertSchemaVersion(empty);

            // The schema cannot go into a database that has it already: the setup fails.
            Assert.False(WizardEngine.Instance.PerformSetup());
            // SetupSuccess reflects the latest run, not the first successful one.
            Assert.False(m_config.SetupSuccess);
        }

        [Fact]
        public void NewDatabaseNamesAreCheckedAndTheDefaultIsNumberedUntilFree()
        {
            // Names are rejected for a space, a leading digit and a doubled underscore.
            Assert.False(DatabaseNameValidator.IsValid("bad name"));
            Assert.False(DatabaseNameValidator.IsValid("1st"));
            Assert.False(DatabaseNameValidator.IsValid("a__b"));
            Assert.True(DatabaseNameValidator.IsValid("Good_Name1"));

            // Two taken names that differ from the default only by letter case and by a "1"
            // suffix.
            m_config.Facets = new DatabaseFacets(new[] {
                new DatabaseInfo { Name = "BarTender", IsBtCompatible = true }, new DatabaseInfo { Name = "bartender1", IsBtCompatible = true } }, true);
            DBNameStep step = new DBNameStep(null);
            m_config.NewDatabaseName = "BARTENDER";
            // The check on leaving ignores case, so the uppercase default counts as taken and the
            // step refuses to move forward.
            Assert.False(step.OnLeave(ENavigation.Forward));
            m_config.NewDatabaseName = "bad-name";
            // A hyphen is rejected even though the name is free.
            Assert.False(step.OnLeave(ENavigation.Forward));
            m_config.NewDatabaseName = "Fresh";
            Assert.True(step.OnLeave(ENavigation.Forward));

            using (DBNamePage page = new DBNamePage("New", null, m_config))
            {
                m_config.NewDatabaseName = "BarTender";
                // Activating the page with a taken name proposes the next free numbered one: the
                // plain name and its "1" form are both taken (case ignored), so the proposal is
                // the name followed by 2.
                page.Activate(ENavigation.Forward, false);
                Assert.Equal("BarTender2", Control<TextBox>(page, "m_textNewDbName").Text);
            }
        }

        [Fact]
        public void LoginWithoutRightsEndsOnTheNotEnoughRightsPage()
        {
            string user = "wiz_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Run("", "CREATE USER '" + user + "'@'localhost' IDENTIFIED BY 'pw'", "CREATE USER '" + user + "'@'127.0.0.1' IDENTIFIED BY 'pw'");
            try
            {
                m_config.SilentMode = false;
                m_config.SqlAuthenticationType = ESqlAuthenticationType.SqlServer;
                m_config.UserName = user;
                m_config.Password = "pw";
                // With the correct password the enumeration itself succeeds; what it finds is a
                // login that has no rights.
                Assert.True(WizardEngine.Instance.EnumerateDatabases(false));
                Assert.Equal(UserOptions.NoRights, m_config.Facets.Options);
                Assert.False(m_config.Facets.UserCanCreate);

                // The server's empty databases (if any) could still take the schema; without them the wizard ends.
                m_config.Facets = new DatabaseFacets(new DatabaseInfo[0], false);
                // From the server selection, a user who cannot create and has no empty database is
                // sent to the unprivileged page, which ends the wizard.
                IWizardStep next = new SQLSelectServerStep(null).CalculateNext();
                Assert.IsType<UnpriviligedUserPage>(next.Page);
                Assert.True(next.IsLast);

                m_config.Password = "wrong";
                // A wrong password makes enumeration fail and sets the login-error flag rather
                // than throwing.
                Assert.False(WizardEngine.Instance.EnumerateDatabases(false));
                Assert.True(m_config.DatabaseServerLoginError);
            }
            finally
            {
                Run("", "DROP USER '" + user + "'@'localhost'", "DROP USER '" + user + "'@'127.0.0.1'");
            }
        }

        [Fact]
        public void InstallerThatCannotRunEndsOnTheInstallFailurePage()
        {
            // The installer path lies in a directory that does not exist, so the installer cannot
            // start.
            m_config.SqlInstallerPath = Path.Combine(Path.GetTempPath(), "no-such-dir", "sqlexpr.exe");
            SQLInstallInstanceStep step = new SQLInstallInstanceStep(null);
            // Leaving the step still succeeds and records the attempt; the failure shows only in
            // the step computed next, the last one.
            Assert.True(step.OnLeave(ENavigation.Forward));
            Assert.True(m_config.SqlInstallAttempted);
            IWizardStep next = step.CalculateNext();
            Assert.Equal(EWizardSteps.SQLInstallFail, next.Id);
            Assert.True(next.IsLast);
        }

        [Fact]
        public void SilentRunSetsUpTheNamedDatabaseAndWritesTheLog()
        {
            string name = NewName();
            string log = Path.Combine(Path.GetTempPath(), name + ".log");
            try
            {
                // Exit code 0 means the silent run made the named database with its schema and
                // wrote the command line and result to the log.
                Assert.Equal(0, LogDBWizard.Main(new[] { "/Silent", "/Server=localhost", "/Database=" + name, "/Log=" + log }));
                AssertSchemaVersion(name);
                string text = File.ReadAllText(log);
                Assert.Contains("Command Line: /Silent", text);
                // The log names the database and the schema version the setup wrote.
                Assert.Contains(name + ", Type: 15.1.0.0", text);

                // Run again on the database it made: it is used as it is.
                Assert.Equal(0, LogDBWizard.Main(new[] { "/Silent", "/Server=localhost", "/Database=" + name, "/Log=" + log }));
                // An unknown switch gives exit code 2.
                Assert.Equal(2, LogDBWizard.Main(new[] { "/Silent", "/Nonsense", "/Log=" + log }));
            }
            finally
            {
                // File.Delete does not throw when the file is missing, so the cleanup also holds
                // after an early failure.
                File.Delete(log);
            }
        }

        [Fact]
        public void WizardFormWalksFromWelcomeToTheFinishedSetup()
        {
            string name = NewName();
            // A second Initialize undoes the constructor's localhost settings, so the form starts
            // from defaults and the choices are made on its pages instead.
            m_config.Initialize();
            using (FrmSDSetupWizard form = new FrmSDSetupWizard())
            {
                form.EnableVisibleMessages(false);
                form.Show();
                // Page returns null until the form has made its paginator, so this waits for the
                // first page.
                Pump(() => Page(form) != null);
                Assert.IsType<MessagePage>(Page(form));
                Next(form);
                SQLConnectOrInstallPage choice = Assert.IsType<SQLConnectOrInstallPage>(Page(form));
                Control<RadioButton>(choice, "m_rbExistingInstance").Checked = true;
                Next(form);
                SQLSelectServerPage server = Assert.IsType<SQLSelectServerPage>(Page(form));
                // The connection-info label must not keep a raw % placeholder.
                Assert.DoesNotContain("%", Control<Label>(server, "lblConnInfo").Text);
                Control<ComboBox>(server, "m_cbxServer").Text = "localhost";
                Next(form);
                // The database selection page may appear here; when it does, the new-database
                // choice is taken so the name page follows.
                if (Page(form) is SelectDBPage)
                {
                    Control<RadioButton>(Page(form), "m_rbNewDB").Checked = true;
                    Next(form);
                }
                DBNamePage dbName = Assert.IsType<DBNamePage>(Page(form));
                Control<TextBox>(dbName, "m_textNewDbName").Text = name;
                Next(form);
                Assert.IsType<MaintenancePage>(Page(form));
                Next(form);
                Assert.IsType<ReadyToSetupPage>(Page(form));
                Next(form);
                Assert.IsType<SetupProgressPage>(Page(form));
                // Setup runs while the loop is pumped; SetupAttempted marks that it is over.
                Pump(() => m_config.SetupAttempted);
                Assert.True(m_config.SetupSuccess);
                // Pumping with the form runs its idle handler, which is where the Cancel button
                // turns into an enabled Finish button.
                Pump(() => Control<Button>(form, "m_btnCancel").Enabled, form);
                Assert.Equal("&Finish", Control<Button>(form, "m_btnCancel").Text);
                // The whole result text, and a details box of several lines where a failure's reason can be read.
                Label result = Control<Label>(Page(form), "m_lblSetUp");
                TextBox details = Control<TextBox>(Page(form), "m_txtCreateDB");
                // MeasureText with the label's width and a height of 0 gives the wrapped text
                // height, which must fit in the label.
                Assert.True(TextRenderer.MeasureText(result.Text, result.Font, new System.Drawing.Size(result.Width, 0), TextFormatFlags.WordBreak).Height <= result.Height, "result text cut");
                // The details box must lie fully inside every parent and be taller than four lines
                // of its font.
                Assert.True(Uncut(result) && Uncut(details) && details.Height > 4 * details.Font.Height, "result page cut: details " + details.Size);
                Control<Button>(form, "m_btnCancel").PerformClick();
                Pump(() => !form.Visible);
            }
            // Checked after the form is disposed, against the database the pages named.
            AssertSchemaVersion(name);
        }

        [Fact]
        public void WizardFormUpgradesAnOlderDatabaseAfterBackingItUpIntoTheLogFolderMadeForIt()
        {
            string old = NewName();
            Run("", "CREATE DATABASE [" + old + "]");
            // The same older schema as in the database-list test, reporting 15.0.0.0.
            Run(old, "CREATE TABLE [MessageLog] ([Id] int)", "CREATE PROCEDURE [SpGetDBVersion]() SELECT N'15.0.0.0' AS [DBVersion]");
            // The log folder does not exist yet: the log goes elsewhere (/Log=).
            string folder = Path.Combine(Path.GetTempPath(), old) + Path.DirectorySeparatorChar;
            // The private static default log path is swapped by reflection for a temp folder that
            // does not exist yet, and restored in the finally block so later tests see the
            // original.
            FieldInfo logPath = typeof(WizardConfiguration).GetField("m_defaultLogPath", BindingFlags.NonPublic | BindingFlags.Static);
            object before = logPath.GetValue(null);
            logPath.SetValue(null, folder);
            // Initialize runs after the swap so the configuration picks up the temp folder.
            m_config.Initialize();
            try
            {
                using (FrmSDSetupWizard form = new FrmSDSetupWizard())
                {
                    form.EnableVisibleMessages(false);
                    form.Show();
                    Pump(() => Page(form) != null);
                    Next(form);
                    Control<RadioButton>(Page(form), "m_rbExistingInstance").Checked = true;
                    Next(form);
                    Control<ComboBox>(Page(form), "m_cbxServer").Text = "localhost";
                    Next(form);
                    // Choosing the old database from the list leads to the upgrade page.
                    Control<ListBox>(Page(form), "m_lbxAvailableDB").SelectedItem = old;
                    Next(form);
                    UpgradePage upgrade = Assert.IsType<UpgradePage>(Page(form));
                    Assert.Equal(Resources.IDS_OLDER_COMPATIBLE, Control<Label>(upgrade, "m_lblUpgrade").Text);
                    // The upgrade text must have no unformatted {n} placeholder left.
                    Assert.DoesNotContain("{", Control<Label>(upgrade, "m_lblUpgrade").Text);
                    Control<RadioButton>(upgrade, "m_rbUpgrade").Checked = true;
                    // One pumped round with the idle handler lets the form react to the radio
                    // button before Next is clicked.
                    Pump(() => true, form);
                    Next(form);
                    Next(form);
                    // The two Next clicks above start the setup; the wait lasts until it is
                    // attempted and the Finish button is enabled.
                    Pump(() => m_config.SetupAttempted);
                    Pump(() => Control<Button>(form, "m_btnCancel").Enabled, form);
                    Assert.Contains(Resources.IDS_BACKUP_PASSED, Control<TextBox>(Page(form), "m_txtCreateDB").Text);
                    // Assert.Single requires exactly one backup file named after the database with
                    // an underscore suffix, and it must hold the old table's definition.
                    Assert.Contains("CREATE TABLE `MessageLog`", File.ReadAllText(Assert.Single(Directory.GetFiles(folder, old + "_*.sql"))));
                    Control<Button>(form, "m_btnCancel").PerformClick();
                }
            }
            finally
            {
                logPath.SetValue(null, before);
                // The folder exists only if the wizard created it, so it is deleted only then.
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
        }

        /// <summary>Whether each of the control's parents shows the whole control.</summary>
        private static bool Uncut(Control control)
        {
            // The control's client area in screen coordinates, compared against each parent's
            // client area in the same coordinates.
            System.Drawing.Rectangle shown = control.RectangleToScreen(control.ClientRectangle);
            for (Control parent = control.Parent; parent != null; parent = parent.Parent)
                if (!parent.RectangleToScreen(parent.ClientRectangle).Contains(shown))
                    return false;
            return true;
        }

        private static T Control<T>(object owner, string field)
        {
            Type type = owner.GetType();
            FieldInfo info = null;
            // GetField with NonPublic does not return private fields declared in base classes, so
            // the search walks up the type chain until one declares the field. A name found
            // nowhere leaves info null, and GetValue then throws.
            for (; info == null && type != null; type = type.BaseType)
                info = type.GetField(field, BindingFlags.NonPublic | BindingFlags.Instance);
            return (T)info.GetValue(owner);
        }

        private static IWizardPage Page(FrmSDSetupWizard form)
        {
            object paginator = typeof(FrmSDSetupWizard).GetField("m_paginator", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            // Null until the form has made its paginator; after that, the page of the current
            // step.
            return paginator == null ? null : ((WizardPaginator)paginator).Current.Page;
        }

        private static void Next(FrmSDSetupWizard form)
        {
            // The page before the click, compared by reference, tells when the form has moved on.
            IWizardPage before = Page(form);
            // One pumped round first lets the form finish handling earlier input before the click.
            Pump(() => true);
            Control<Button>(form, "m_btnNext").PerformClick();
            // If the page never changes, Pump returns after its thirty seconds and the caller's
            // type assertion fails.
            Pump(() => Page(form) != before);
        }

        /// <summary>Runs the message loop until done; with a form, its idle handler too (DoEvents raises no Idle).</summary>
        private static void Pump(Func<bool> done, FrmSDSetupWizard form = null)
        {
            // The deadline only ends the loop; Pump reports nothing, so callers assert the state
            // themselves.
            DateTime end = DateTime.Now.AddSeconds(30);
            do
            {
                Application.DoEvents();
                if (form != null)
                    typeof(FrmSDSetupWizard).GetMethod("OnApplicationIdle", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
                System.Threading.Thread.Sleep(20);
            } while (!done() && DateTime.Now < end);
        }
    }
}
