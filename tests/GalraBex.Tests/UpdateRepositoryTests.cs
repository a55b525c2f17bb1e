/*
 * Runs the patch-note reader and the updater against a throwaway git repository served by
 * StubServer. Each test gets a fresh repository and a keymap.txt holding "old" in the base
 * directory, commits a patch.xml through Commit, then starts the server before calling
 * FeedbackManager or Updater.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using AKUpdater;
using AKUpdater.Data;
using GalraBex.Utilities;
using GalraBexCommon.Utilities;
using ServerStub;
using Xunit;

namespace GalraBex.Tests
{
    /// <summary>
    /// Patch notes and updates, read from a git repository that the stub server serves.
    /// </summary>
    public class UpdateRepositoryTests : IDisposable
    {
        /// <summary>
        /// The configured MessageServer address with a trailing slash appended; the stub server
        /// listens there.
        /// </summary>
        private static readonly string Server = ConfigurationManager.AppSettings["MessageServer"] + "/";
        /// <summary>
        /// A random folder name gives every test its own repository, since xUnit builds a new
        /// instance per test.
        /// </summary>
        private readonly string _repository = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly string _target = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "keymap.txt");

        public UpdateRepositoryTests()
        {
            Directory.CreateDirectory(_repository);
            Git("init", "-q");
            // Resetting the target and removing its backup keeps one test's update from showing up
            // in the next.
            File.WriteAllText(_target, "old");
            File.Delete(_target + ".bak");
        }

        public void Dispose()
        {
            Directory.Delete(_repository, true);
        }

        [Fact]
        public void PatchNotesHoldEveryVersionOfPatchXmlNewestFirst()
        {
            Commit("1.0.1", new[] { "Fixed key 3" });
            Commit("1.1.0", new[] { "Faster keys", "New tray menu" });

            using (new StubServer(Server, _repository))
            {
                var notes = FeedbackManager.GetAllPatchNotes().ToList();

                // 1.1.0 was committed last, so it comes first.
                Assert.Equal(new[] { "1.1.0", "1.0.1" }, notes.Select(n => n.Version));
                Assert.Equal(new[] { "Faster keys", "New tray menu" }, notes[0].Changes);
            }
        }

        [Fact]
        public void NewerPatchReplacesItsFilesAndKeepsBackups()
        {
            File.WriteAllText(Path.Combine(_repository, "keymap.txt"), "new keymap");
            Commit("999.0.0", new[] { "Faster keys" }, "keymap.txt");
            var progress = new List<(long Done, long Total)>();
            var restart = false;
            // Both handlers are registered under Updater; the progress list keeps every report and
            // the flag keeps the last restart message.
            Mediator<UpdateProcessInfo>.Instance.Register<Updater>(info => progress.Add((info.DoneFiles, info.TotalFileSize)));
            Mediator<bool>.Instance.Register<Updater>(required => restart = required);

            using (new StubServer(Server, _repository))
            {
                Assert.True(new Updater().IsUpdateAvailable());
                Assert.Equal(new[] { "Faster keys" }, new Updater().RunUpdate());
            }

            Assert.Equal("new keymap", File.ReadAllText(_target));
            Assert.Equal("old", File.ReadAllText(_target + ".bak"));
            // The final report has done equal to total: 10 is the length of "new keymap".
            Assert.Equal((10L, 10L), progress.Last());
            Assert.True(restart);
        }

        [Fact]
        public void PatchThatIsNotNewerChangesNothing()
        {
            File.WriteAllText(Path.Combine(_repository, "keymap.txt"), "new keymap");
            Commit("0.0.1", new[] { "First release" }, "keymap.txt");

            using (new StubServer(Server, _repository))
            {
                Assert.False(new Updater().IsUpdateAvailable());
                Assert.Empty(new Updater().RunUpdate());
            }

            Assert.Equal("old", File.ReadAllText(_target));
            Assert.False(File.Exists(_target + ".bak"));
        }

        [Fact]
        public void NoUpdateIsAvailableWithoutARepository()
        {
            // No stub server runs here, so nothing answers at the server address.
            Assert.False(new Updater().IsUpdateAvailable());
        }

        /// <summary>
        /// Writes patch.xml with the version attribute, a Changelog element per change and a File
        /// element per path, then stages everything, earlier written files included, and commits.
        /// </summary>
        private void Commit(string version, string[] changes, params string[] files)
        {
            var patch = new XElement("Patch", new XAttribute("version", version),
                changes.Select(change => new XElement("Changelog", change)),
                files.Select(file => new XElement("File", file)));
            File.WriteAllText(Path.Combine(_repository, "patch.xml"), patch.ToString());
            Git("add", "-A");
            // The -c options give the commit an author without relying on any global git
            // configuration.
            Git("-c", "user.name=tester", "-c", "user.email=tester@localhost", "commit", "-q", "-m", version);
        }

        private void Git(params string[] args)
        {
            using (var git = Process.Start(new ProcessStartInfo("git", $"-C \"{_repository}\" " + string.Join(" ", args)) { UseShellExecute = false }))
            {
                git.WaitForExit();
                // A failed git step fails the test at once.
                Assert.Equal(0, git.ExitCode);
            }
        }
    }
}
