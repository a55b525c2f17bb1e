/*
 * Checks that StreamDeckSettings keeps values set on its shared instance through LoadSettings, and
 * that its StartWithWindows property adds and removes a GalraBex value under the current user's
 * Run registry key.
 */
using GalraBex.Utilities;
using Microsoft.Win32;
using Xunit;

// The tests share the settings folder and the stub server's port.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalraBex.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void SetValuesAreSavedAndAZeroIntervalReadsBackAsItsDefault()
        {
            var settings = StreamDeckSettings.Instance;
            settings.UserName = "tester";
            settings.UpdateIntervall = 5;
            settings.NotificationIntervall = 0;

            var loaded = settings.LoadSettings();

            Assert.Equal("tester", loaded.UserName);
            Assert.Equal(5, loaded.UpdateIntervall);
            // NotificationIntervall was set to 0 above, yet 15 is expected back.
            Assert.Equal(15, loaded.NotificationIntervall);
        }

        [Fact]
        public void StartWithWindowsWritesAndRemovesTheRunValue()
        {
            // CreateSubKey opens the Run key or creates it, so OpenSubKey below does not return
            // null.
            Registry.CurrentUser.CreateSubKey(RunKey).Dispose();

            // Starting from false makes the true assignment the one that writes the value.
            StreamDeckSettings.Instance.StartWithWindows = false;
            StreamDeckSettings.Instance.StartWithWindows = true;
            Assert.NotNull(Registry.CurrentUser.OpenSubKey(RunKey).GetValue("GalraBex"));

            StreamDeckSettings.Instance.StartWithWindows = false;
            Assert.Null(Registry.CurrentUser.OpenSubKey(RunKey).GetValue("GalraBex"));
        }

        private const string RunKey = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run";
    }
}
