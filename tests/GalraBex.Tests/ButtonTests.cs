/*
 * Checks that keys persist through ButtonManager. A plugin assigned to key 16 and run twice comes
 * back from a new CreateButton with Name Counter and Count 2. An unreadable 15.xml gives the
 * default button, named Button_15, with no plugin.
 */
using System.IO;
using System.Linq;
using GalraBex.Utilities;
using GalraBex.ViewModels;
using GalraBexCommon.Interfaces;
using Xunit;

namespace GalraBex.Tests
{
    public class ButtonTests
    {
        [Fact]
        public void AssignedPluginRunsOnItsKeyAndIsSavedWithTheKey()
        {
            var plugin = new PluginManager().LoadPlugins<IASDPlugin>().Single(p => p.Name == "Counter");
            var button = new ButtonBaseViewModel(ButtonManager.Instance.CreateButton(16)) { SelectedPlugin = plugin };

            button.ExecuteCommand.Execute(null);
            button.ExecuteCommand.Execute(null);

            // Count 2 shows that the button was saved after both executions, not only when the
            // plugin was assigned.
            var loaded = ButtonManager.Instance.CreateButton(16).SelectedPlugin;
            Assert.Equal("Counter", loaded.Name);
            Assert.Equal(2, loaded.GetType().GetProperty("Count").GetValue(loaded));
        }

        [Fact]
        public void UnreadableButtonFileGivesTheDefaultButton()
        {
            Directory.CreateDirectory(StreamDeckSettings.Instance.ConfigPath);
            File.WriteAllText(Path.Combine(StreamDeckSettings.Instance.ConfigPath, "15.xml"), "not a button");

            var button = ButtonManager.Instance.CreateButton(15);

            Assert.Equal("Button_15", button.Name);
            Assert.Null(button.SelectedPlugin);
        }
    }
}
