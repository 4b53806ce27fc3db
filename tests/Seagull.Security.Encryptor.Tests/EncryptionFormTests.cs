/*
 * Drives the label-format encryptor through its window, with a fresh program for each test from
 * EncryptorProgram and with settings and label files written into a temporary folder. The
 * constructor points the current user's saved Add folder at that folder, and Dispose restores the
 * earlier value or removes it. Tests cover adding files, removing rows while reads wait on a named
 * pipe, encrypting, permission messages, help, engine errors and closing. Parallel runs are off
 * for the assembly because the tests share that registry value and a process-wide environment
 * variable.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Threading;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Seagull.Security.Encryptor.Tests
{
    /// <summary>The encryptor's jobs, each through its window as Main opens it.</summary>
    public class EncryptionFormTests : IDisposable
    {
        readonly string _dir = Path.Combine(Path.GetTempPath(), "encryptor-" + Guid.NewGuid().ToString("N"));

        const string FolderKey = @"SOFTWARE\Seagull Scientific\Security Center";
        const string FolderValue = "Add Label Formats Directory";
        /// <summary>
        /// Holds the registry value found before the test, or null when there was none, so that
        /// Dispose can put things back.
        /// </summary>
        readonly object _userFolder;

        public EncryptionFormTests()
        {
            Directory.CreateDirectory(_dir);
            // The file dialog starts in the folder kept from the last Add: this test's folder.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(FolderKey))
            {
                _userFolder = key.GetValue(FolderValue);
                key.SetValue(FolderValue, _dir);
            }
        }

        public void Dispose()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(FolderKey))
            {
                // With no earlier value the test's value is deleted; false means a value that is
                // already gone raises no error.
                if (_userFolder == null)
                    key.DeleteValue(FolderValue, false);
                else
                    key.SetValue(FolderValue, _userFolder);
            }
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Writes the settings the program reads: security on or off, one user right for the
        /// current user whose Designer Allow is the given bitmask with Deny 0, and one key element
        /// per name in order. Calling it again rewrites the same file, as the permissions test does
        /// while the program runs.
        /// </summary>
        string Settings(bool enabled, uint designerAllow, params string[] keys)
        {
            string file = Path.Combine(_dir, "SecuritySettings.xml");
            string keyXml = "";
            foreach (string key in keys)
                keyXml += "<EncryptionKey Name=\"" + key + "\" />";
            File.WriteAllText(file,
                "<SecuritySettings><Security SecurityEnabled=\"" + (enabled ? "true" : "false") + "\" />" +
                "<UserRights><UserRight Name=\"" + Environment.UserName + "\" AccountType=\"User\">" +
                "<Application Name=\"Designer\" Allow=\"" + designerAllow + "\" Deny=\"0\" /></UserRight></UserRights>" +
                "<EncryptionKeys>" + keyXml + "</EncryptionKeys></SecuritySettings>");
            return file;
        }

        string Label(string name, string content)
        {
            string file = Path.Combine(_dir, name);
            File.WriteAllText(file, content);
            return file;
        }

        [Fact]
        public void KeyList_ShowsNoneThenTheDocumentsKeys()
        {
            using (EncryptorProgram program = new EncryptorProgram(Settings(false, 0, "Office", "Plant")))
            {
                // <None> comes first, then the keys in document order, and the combo starts on
                // index 1, the first key.
                Assert.Equal(new[] { "<None>", "Office", "Plant", "selected 1" }, program.Driver.KeyList());
            }
        }

        [Fact]
        public void Add_ShowsEachFilesKeyNoneOrUnknown()
        {
            using (EncryptorProgram program = new EncryptorProgram(Settings(false, 0, "Office", "Plant")))
            {
                Directory.CreateDirectory(Path.Combine(_dir, "formats"));
                // Encryption=2 maps to Plant, the second entry after <None>, and a file without
                // that line shows <None>. Text that does not start with LABEL FORMAT shows
                // <Unknown>, and so does Encryption=3, which lies beyond the two keys.
                program.Driver.FilesToOpen = new[]
                {
                    Label("formats/a.btw", "LABEL FORMAT\nEncryption=2\n"),
                    Label("formats/b.btw", "LABEL FORMAT\n"),
                    Label("formats/c.btw", "just text\n"),
                    Label("formats/d.btw", "LABEL FORMAT\nEncryption=3\n")
                };
                program.Driver.Click("buttonAdd");
                Assert.Equal(new[] { "a.btw: Plant", "b.btw: <None>", "c.btw: <Unknown>", "d.btw: <Unknown>" }, program.Driver.RowsWhenDone());
                // The folder is kept for the next Add.
                Assert.Equal(Path.Combine(_dir, "formats"), program.Driver.UserRegistryValue(FolderKey, FolderValue));
            }
        }

        [Fact]
        public void RemoveAndSelectAll_RemoveAbortsPendingReads()
        {
            // A pipe blocks the one engine's read until something is written into it, so the second
            // file's read is still queued. (The file dialog reads the start of each chosen file too.)
            string pipe = Path.Combine(_dir, "pipe.btw");
            Process.Start("mkfifo", "\"" + pipe + "\"").WaitForExit();
            using (EncryptorProgram program = new EncryptorProgram(Settings(false, 0, "Office")))
            {
                program.Driver.FilesToOpen = new[] { pipe, Label("a.btw", "LABEL FORMAT\n") };
                // One write is started before Add, since choosing the pipe in the dialog reads
                // from it too; the engine's read then waits for the second write near the end.
                Feed(pipe);
                program.Driver.Click("buttonAdd");
                // With one engine, the pipe's read runs and blocks, so the next file stays queued.
                Until(() => program.Driver.PendingTask(0) == "Running");
                Assert.Equal("Queued", program.Driver.PendingTask(1));

                program.Driver.Click("buttonSelectAll");
                Assert.Equal(new[] { "pipe.btw: <Retrieving...> (selected)", "a.btw: <Retrieving...> (selected)" }, program.Driver.Rows());
                program.Driver.Click("buttonRemove");
                Assert.Empty(program.Driver.Rows());
                // The queued task is aborted at once, while the running one keeps its Running
                // status until its read returns.
                Assert.Equal(new[] { "Running", "Aborted" }, program.Driver.RemovedTasks());

                // The second write lets the blocked read finish, and that task is then expected to
                // end Aborted as well.
                Feed(pipe).WaitForExit();
                Until(() => program.Driver.RemovedTasks()[0] == "Aborted");
            }
        }

        [Fact]
        public void Encrypt_RewritesTheFilesWithTheChosenKey()
        {
            using (EncryptorProgram program = new EncryptorProgram(Settings(false, 0, "Office", "Plant")))
            {
                // a.btw has no Encryption line and b.btw starts on key 1, Office; after
                // SelectKey(2), which is Plant, both should show Plant, with the line inserted
                // right after the header.
                string[] files = { Label("a.btw", "LABEL FORMAT\nSize=4x6\n"), Label("b.btw", "LABEL FORMAT\nEncryption=1\n") };
                program.Driver.FilesToOpen = files;
                program.Driver.Click("buttonAdd");
                program.Driver.RowsWhenDone();
                program.Driver.Click("buttonSelectAll");
                program.Driver.SelectKey(2);
                program.Driver.Click("buttonEncrypt");
                Assert.Equal(new[] { "a.btw: Plant (selected)", "b.btw: Plant (selected)" }, program.Driver.RowsWhenDone());
                // The button is enabled again once encrypting is over, so the file is read only
                // after that.
                Until(() => program.Driver.Enabled("buttonEncrypt"));
                Assert.Equal("LABEL FORMAT\nEncryption=2\nSize=4x6\n", File.ReadAllText(files[0]));

                // Removing the files and adding them again reads them afresh from disk, which
                // shows the new key was written; the rows are no longer selected.
                program.Driver.Click("buttonRemove");
                program.Driver.Click("buttonAdd");
                Assert.Equal(new[] { "a.btw: Plant", "b.btw: Plant" }, program.Driver.RowsWhenDone());
            }
        }

        [Fact]
        public void Permissions_DeniedUserGetsTheMessageAndNothingChanges()
        {
            // Security is on and Allow is 0, so Add stops before any file dialog opens and shows
            // one denial message.
            string settings = Settings(true, 0, "Office");
            using (EncryptorProgram program = new EncryptorProgram(settings))
            {
                string file = Label("a.btw", "LABEL FORMAT\n");
                program.Driver.FilesToOpen = new[] { file };
                program.Driver.Click("buttonAdd");
                Assert.Equal(0, program.Driver.FileDialogsShown);
                Assert.Empty(program.Driver.Rows());
                Assert.Contains(Environment.UserName + " does not have the \"Create and View Label Formats\" permission of Designer",
                    Assert.Single(program.Driver.Messages));

                // Allowed to add (bit 0), not to modify the key (bit 1).
                Settings(true, 1, "Office");
                // The rewritten settings are expected to apply to the running program, so this Add
                // goes through.
                program.Driver.Click("buttonAdd");
                program.Driver.RowsWhenDone();
                program.Driver.Click("buttonSelectAll");
                program.Driver.Click("buttonEncrypt");
                Assert.Contains("\"Modify Encryption Key\"", program.Driver.Messages[1]);
                // The Modify Encryption Key denial is the second message; the row keeps <None> and
                // the file on disk is unchanged.
                Assert.Equal(new[] { "a.btw: <None> (selected)" }, program.Driver.Rows());
                Assert.Equal("LABEL FORMAT\n", File.ReadAllText(file));
            }
        }

        [Fact]
        public void Help_AsksTheViewerForTheSecurityCenterTopic()
        {
            // The script writes its arguments into a file named after itself plus .args, which
            // records what the program asked the viewer to open.
            string viewer = Label("viewer.sh", "#!/bin/sh\necho \"$@\" > \"$0.args\"\n");
            Process.Start("chmod", "+x \"" + viewer + "\"").WaitForExit();
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
            try
            {
                using (EncryptorProgram program = new EncryptorProgram(Settings(false, 0)))
                {
                    program.Driver.Click("buttonHelp");
                    Until(() => File.Exists(viewer + ".args"));
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", null);
            }
            // The trailing slash is trimmed so that joining with /Help leaves one slash; the
            // expected text ends in the newline that echo adds.
            string exeDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
            Assert.Equal(exeDir + "/Help/SecurityCenter.chm::/SecCenterViewModifyFormatEncryptionKeyForm.html\n",
                File.ReadAllText(viewer + ".args"));
        }

        [Fact]
        public void EngineError_ShowsTheConfigurationThreadError()
        {
            using (EncryptorProgram program = new EncryptorProgram(Settings(false, 0)))
            {
                // The task throws an IOException inside the program's engine pool, and the message
                // should show the fixed lead-in followed by the exception text.
                program.Driver.QueueFailingTask("disk gone");
                program.Driver.WaitForMessage();
                Assert.Equal("An error occurred while working on the label formats:\n\ndisk gone", Assert.Single(program.Driver.Messages));
            }
        }

        [Fact]
        public void Close_StopsTheEnginesAndMainEnds()
        {
            using (EncryptorProgram program = new EncryptorProgram(Settings(false, 0)))
            {
                program.Driver.FilesToOpen = new[] { Label("a.btw", "LABEL FORMAT\n") };
                program.Driver.Click("buttonAdd");
                program.Driver.RowsWhenDone();
                // After Add the manager is running with exactly one live engine; Close must stop
                // both and let Main return within 60 s.
                Assert.True(program.Driver.IsRunning);
                Assert.Equal(1, program.Driver.AliveEngines);

                program.Driver.Click("buttonClose");
                Assert.True(program.Ended(60000));
                Assert.False(program.Driver.IsRunning);
                Assert.Equal(0, program.Driver.AliveEngines);
            }
        }

        /// <summary>Writes a label format into the pipe from another process (this one would refuse: the engine has it open).</summary>
        static Process Feed(string pipe)
        {
            // Runs through sh so that printf writes one newline-ended line into the pipe; the
            // caller gets the Process so it can wait for the write to finish.
            return Process.Start("sh", "-c \"printf 'LABEL FORMAT\\n' > '" + pipe + "'\"");
        }

        /// <summary>
        /// Polls every 50 ms and fails with "timed out" on the 401st check, after about 20 s.
        /// </summary>
        static void Until(Func<bool> done)
        {
            for (int i = 0; !done(); i++)
            {
                Assert.True(i < 400, "timed out");
                Thread.Sleep(50);
            }
        }
    }
}
