/*
 * Tests how SecurityManager reads security settings XML from a temporary folder. Each test
 * instance points StorageManager's static _localFile at a file in its own folder through
 * reflection, and Dispose puts the old path back and deletes the folder. Write and Account build
 * the document as strings: one UserRight per account, with the same Allow and Deny masks for all
 * three applications, plus one named encryption key. Each scenario constructs a fresh
 * SecurityManager and checks HasPermission and FormatEncryptionKeys. Because the local file path
 * is process-wide static state, disabling parallelization means only one test's file is in place
 * at a time.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Seagull.Security;
using Xunit;

// One test at a time: with both classes running at once, Mono's test host crashed now and then.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Seagull.Framework.Tests
{
    /// <summary>How SecurityManager reads the stored security settings and decides a permission.</summary>
    [Collection("security settings file")]
    public class SecurityManagerTests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" form is 32 hex digits without dashes, so every instance gets its own
        /// folder name.
        /// </summary>
        readonly string _dir = Path.Combine(Path.GetTempPath(), "security-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the path from before
        /// the redirect, and Dispose can restore it.
        /// </summary>
        readonly string _oldLocalFile = StorageManager.LocalFile;

        public SecurityManagerTests()
        {
            Directory.CreateDirectory(_dir);
            // Only the path is set here and no file is created; a test that never calls Write sees
            // a missing file, which LocalDocument_MissingMeansSecurityOffAndUnreadableDeniesAll
            // relies on.
            SetLocalFile(Path.Combine(_dir, "SecuritySettings.xml"));
        }

        public void Dispose()
        {
            // The path is restored before the folder is deleted, so the static field never points
            // into a folder that is being removed.
            SetLocalFile(_oldLocalFile);
            Directory.Delete(_dir, true);
        }

        static void SetLocalFile(string fileName)
        {
            typeof(StorageManager).GetField("_localFile", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, fileName);
        }

        /// <summary>
        /// For example, Account("x", "User", "", 0x3, 0) writes Allow="3" Deny="0" on Designer,
        /// PrintStation and Setup; uint masks are written as decimal, and an empty sid gives
        /// SID="".
        /// </summary>
        static string Account(string name, string type, string sid, uint allow, uint deny)
        {
            return "<UserRight Name=\"" + name + "\" SID=\"" + sid + "\" AccountType=\"" + type + "\">" +
                   "<Application Name=\"Designer\" Allow=\"" + allow + "\" Deny=\"" + deny + "\" />" +
                   "<Application Name=\"PrintStation\" Allow=\"" + allow + "\" Deny=\"" + deny + "\" />" +
                   "<Application Name=\"Setup\" Allow=\"" + allow + "\" Deny=\"" + deny + "\" /></UserRight>";
        }

        /// <summary>
        /// storage goes in verbatim between Security and UserRights, and an empty string leaves it
        /// out; the accounts are concatenated in the order given.
        /// </summary>
        static void Write(string file, string storage, string key, params string[] accounts)
        {
            File.WriteAllText(file, "<SecuritySettings><Security SecurityEnabled=\"true\" />" + storage +
                "<UserRights>" + string.Concat(accounts) + "</UserRights>" +
                "<EncryptionKeys><EncryptionKey Name=\"" + key + "\" /></EncryptionKeys></SecuritySettings>");
        }

        /// <summary>
        /// "id -gn" prints the current user's primary group name; Trim removes the trailing
        /// newline. This needs the id command, so it only works on a Unix-like host.
        /// </summary>
        static string PrimaryGroup()
        {
            Process id = Process.Start(new ProcessStartInfo("id", "-gn") { UseShellExecute = false, RedirectStandardOutput = true });
            string group = id.StandardOutput.ReadToEnd().Trim();
            id.WaitForExit();
            return group;
        }

        [Fact]
        public void Accounts_UserGroupsAndEveryoneCountAndADenialWins()
        {
            // Masks apply to every application: bit 0 is CreateLabelFormatView, PrintStation_Run and
            // Administer; bit 1 ModifyEncryptionKey and PrintStation_Administer; bit 2 PrintStation_ExitFullScreen.
            Write(StorageManager.LocalFile, "", "Office",
                Account(Environment.UserName, "User", "", 0x3, 0),
                Account(PrimaryGroup(), "Group", "", 0, 0x2),
                Account("someone-else", "User", "", 0x4, 0),
                Account("Everyone", "Group", "S-1-1-0", 0, 0x1));

            // Trace: bit 0 is allowed for the user but denied by Everyone; bit 1 is allowed for
            // the user but denied by the group; bit 2 is allowed only for another user. Every
            // check is therefore false.
            using (SecurityManager manager = new SecurityManager())
            {
                Assert.False(manager.HasPermission(SecurityPermission.CreateLabelFormatView));    // Everyone denies
                Assert.False(manager.HasPermission(SecurityPermission.ModifyEncryptionKey));      // the group denies
                Assert.False(manager.HasPermission(SecurityPermission.PrintStation_ExitFullScreen)); // only another user has it
                Assert.Equal("Office", Assert.Single(manager.FormatEncryptionKeys).EncryptionKeyName);
            }

            // With only the user's own 0x3 left, bit 1 is now granted, while bit 2 still comes
            // from no account.
            Write(StorageManager.LocalFile, "", "Office", Account(Environment.UserName, "User", "", 0x3, 0));
            using (SecurityManager manager = new SecurityManager())
            {
                Assert.True(manager.HasPermission(SecurityPermission.ModifyEncryptionKey));
                Assert.False(manager.HasPermission(SecurityPermission.PrintStation_ExitFullScreen));
            }
        }

        [Fact]
        public void SharedFile_IsReadAndCachedAndWhenGoneTheErrorHandlingApplies()
        {
            string shared = Path.Combine(_dir, "shared.xml");
            // {0} is filled with the ErrorHandling value by string.Format. The local file supplies
            // the key "Local", so a key named "Shared" shows that the file it names was read.
            string storage = "<SecurityStorage Method=\"File\" FileName=\"" + shared + "\" ErrorHandling=\"{0}\" />";
            Write(StorageManager.LocalFile, string.Format(storage, "Use_Cache"), "Local");
            Write(shared, "", "Shared", Account(Environment.UserName, "User", "", 0x1, 0));
            using (SecurityManager manager = new SecurityManager())
            {
                Assert.Equal("Shared", Assert.Single(manager.FormatEncryptionKeys).EncryptionKeyName);
                Assert.True(manager.HasPermission(SecurityPermission.CreateLabelFormatView));
            }

            // Once the shared file is gone, Use_Cache still yields the shared file's key and
            // rights to a new manager.
            File.Delete(shared);
            using (SecurityManager manager = new SecurityManager())
            {
                Assert.Equal("Shared", Assert.Single(manager.FormatEncryptionKeys).EncryptionKeyName);
                Assert.True(manager.HasPermission(SecurityPermission.CreateLabelFormatView));
            }

            // The local file now grants bit 0 itself. With Deny_All and the shared file missing,
            // the permission is still denied and the key list is null.
            Write(StorageManager.LocalFile, string.Format(storage, "Deny_All"), "Local",
                Account(Environment.UserName, "User", "", 0x1, 0));
            using (SecurityManager manager = new SecurityManager())
            {
                Assert.Null(manager.FormatEncryptionKeys);
                Assert.False(manager.HasPermission(SecurityPermission.CreateLabelFormatView));
            }
        }

        [Fact]
        public void LocalDocument_MissingMeansSecurityOffAndUnreadableDeniesAll()
        {
            // No file has been written: security counts as off, so everything is allowed and the
            // key list is empty, not null.
            using (SecurityManager manager = new SecurityManager())
            {
                Assert.True(manager.HasPermission(SecurityPermission.Administer));
                Assert.Empty(manager.FormatEncryptionKeys);
            }

            // A SecurityEnabled value that is not a boolean makes the file unreadable. That denies
            // everything and gives null keys, unlike the missing-file case.
            File.WriteAllText(StorageManager.LocalFile, "<SecuritySettings><Security SecurityEnabled=\"yes, please\" /></SecuritySettings>");
            using (SecurityManager manager = new SecurityManager())
            {
                Assert.False(manager.HasPermission(SecurityPermission.Administer));
                Assert.Null(manager.FormatEncryptionKeys);
            }
        }
    }
}
