using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Seagull.Repository;
using Xunit;

namespace Seagull.Framework.Tests
{
    /// <summary>The file-system repository that the print station's library browsing stands on.</summary>
    public class RepositoryTests : IDisposable
    {
        /// <summary>
        /// A new GUID in "N" form (32 hex digits) gives each test instance a folder of its own, so
        /// runs never share files.
        /// </summary>
        readonly string _root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "repository-" + Guid.NewGuid().ToString("N"));

        public RepositoryTests()
        {
            // Box.btw holds 12 characters, written as 12 bytes in UTF-8, which the length check in
            // the first test relies on; Daily.btbat and notes.txt are there to be filtered out.
            Directory.CreateDirectory(System.IO.Path.Combine(_root, "Shipping"));
            File.WriteAllText(System.IO.Path.Combine(_root, "Box.btw"), "LABEL FORMAT");
            File.WriteAllText(System.IO.Path.Combine(_root, "Daily.btbat"), "batch");
            File.WriteAllText(System.IO.Path.Combine(_root, "notes.txt"), "text");
        }

        public void Dispose()
        {
            // Recursive, so it also removes what a test adds, such as the watcher test's Retail
            // folder.
            Directory.Delete(_root, true);
        }

        class ExtensionFilter : IRepositoryFilter
        {
            public bool IsMatch(RepositoryItem item)
            {
                RepositoryFile file = item as RepositoryFile;
                // Keeps every folder, and a file only when its TargetName ends in .btw in any
                // case: Box.btw passes, Daily.btbat and notes.txt do not.
                return item is RepositoryFolder || file.TargetName.EndsWith(".btw", StringComparison.OrdinalIgnoreCase);
            }
        }

        [Fact]
        public void A_folder_is_read_into_its_folders_and_the_files_that_the_filter_takes()
        {
            Repository.Repository repository = RepositoryFactory.CreateInstance(_root);

            List<RepositoryFolder> folders = repository.GetFolders(_root, new ExtensionFilter());
            List<RepositoryFile> files = repository.GetFiles(_root, new ExtensionFilter());

            Assert.Equal("Shipping", Assert.Single(folders).Name);
            Assert.Equal(_root, folders[0].DirectoryInfo.GetPropertyValue<string>("DirectoryName"));
            RepositoryFile file = Assert.Single(files);
            Assert.Equal("Box.btw", file.TargetName);
            Assert.Equal(12L, file.FileInfo.GetPropertyValue<long>("Length"));
            Assert.Equal(File.GetLastWriteTimeUtc(file.FullName), file.FileInfo.GetPropertyValue<DateTime>("LastWriteTimeUtc"));
            // With a null filter all three files come back, and the folder is still not among
            // them.
            Assert.Equal(3, repository.GetFiles(_root, null).Count);
        }

        [Fact]
        public void Only_an_existing_disk_location_exists_and_a_library_location_is_refused()
        {
            Assert.True(Repository.Repository.Exists(_root));
            Assert.True(Repository.Repository.Exists(System.IO.Path.Combine(_root, "Box.btw")));
            Assert.False(Repository.Repository.Exists(System.IO.Path.Combine(_root, "Missing")));
            Assert.False(Repository.Repository.Exists("lib://server/Labels"));
            Assert.Null(RepositoryFactory.CreateInstance(System.IO.Path.Combine(_root, "Missing")));
            Assert.Throws<NotSupportedException>(() => RepositoryFactory.CreateInstance("lib://server/Labels"));
        }

        [Fact]
        public void Paths_split_into_folder_name_and_root_on_disk_and_in_a_library()
        {
            string file = System.IO.Path.Combine(_root, "Box.btw");
            Assert.Equal(_root, Repository.Path.GetDirectory(file));
            Assert.Equal("Box.btw", Repository.Path.GetFileName(file));
            Assert.Equal("Shipping", Repository.Path.GetFileName(System.IO.Path.Combine(_root, "Shipping") + "/"));
            // Expects a root of "/", so the temporary folder must sit on a Unix-style file system.
            Assert.Equal("/", Repository.Path.GetPathRoot(_root));
            Assert.Equal("lib://server/Labels", Repository.Path.GetDirectory("lib://server/Labels/Box.btw"));
            Assert.Equal("Box.btw", Repository.Path.GetFileName("lib://server/Labels/Box.btw"));
            // In a library path the root is the scheme and server, and that root itself has no
            // directory: null.
            Assert.Equal("lib://server", Repository.Path.GetPathRoot("lib://server/Labels/Box.btw"));
            Assert.Null(Repository.Path.GetDirectory("lib://server"));
        }

        [Fact]
        public void The_watcher_reports_created_and_deleted_items_with_the_item_now_there()
        {
            List<RepositoryWatcherEventArgs> events = new List<RepositoryWatcherEventArgs>();
            using (RepositoryWatcher watcher = RepositoryFactory.CreateWatcherInstance(_root))
            {
                watcher.IncludeSubdirectories = true;
                // IncludeSubdirectories is needed for Pallet.btw, which is created inside
                // Shipping; the filter limits events to name changes.
                watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName;
                watcher.Created += (s, e) => { lock (events) events.Add(e); };
                watcher.Deleted += (s, e) => { lock (events) events.Add(e); };
                watcher.EnableRaisingEvents = true;

                string folder = System.IO.Path.Combine(_root, "Retail");
                string file = System.IO.Path.Combine(_root, "Shipping", "Pallet.btw");
                Directory.CreateDirectory(folder);
                File.WriteAllText(file, "LABEL FORMAT");
                // Waiting for both creations before the delete makes the deletion the third event,
                // at index 2.
                WaitFor(events, 2);
                File.Delete(file);
                WaitFor(events, 3);
            }

            lock (events)
            {
                Assert.IsType<RepositoryFolder>(events.Find(e => e.FullPath.EndsWith("Retail")).RepositoryItem);
                Assert.IsType<RepositoryFile>(events.Find(e => e.FullPath.EndsWith("Pallet.btw")).RepositoryItem);
                Assert.Equal(3, events.Count);
                // The deleted file is gone from disk, so its event carries a null item but still
                // its path; exactly three events means no creation was reported twice.
                Assert.Null(events[2].RepositoryItem);
                Assert.EndsWith("Pallet.btw", events[2].FullPath);
            }
        }

        /// <summary>
        /// Polls up to 100 times at 50 ms, about five seconds, and returns quietly on timeout,
        /// leaving the count assertions to fail.
        /// </summary>
        static void WaitFor(List<RepositoryWatcherEventArgs> events, int count)
        {
            for (int i = 0; i < 100; i++)
            {
                lock (events)
                {
                    if (events.Count >= count)
                    {
                        return;
                    }
                }
                Thread.Sleep(50);
            }
        }
    }
}
