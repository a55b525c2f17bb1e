/*
 * Handles a drop on a styled element. It reads a plugin from the first data format the drag offers
 * and assigns it to the button view model behind the element. If a plugin is already set, it asks
 * the user before replacing it. Drops that lack any of these pieces are ignored.
 */
using GalraBexCommon.Interfaces;
using GalraBexCommon.Utilities;
using System.Windows;

namespace GalraBex.Resources{
    public partial class Styles : ResourceDictionary
    {
        internal void OnDropHandler(object sender, DragEventArgs e)
        {
            if (!(sender is FrameworkElement element))
                return;

            // Only the first listed format is tried, and any other formats the drag carries are
            // ignored.
            string format = e.Data?.GetFormats()?[0];
            if (string.IsNullOrWhiteSpace(format)) 
                return;

            if (!(e.Data.GetData(format, true) is IASDPlugin plugin)) 
                return;

            if (!(element.DataContext is ViewModels.ButtonBaseViewModel vm))
                return;

            if (vm.SelectedPlugin != null)
            {
                // Any answer other than YES keeps the current plugin.
                if (GalraBexCommon.Windows.KeyboardNotification.Show("Replace Plugin", $"Replace plugin {vm.SelectedPlugin.Name} with {plugin.Name}?", GalraBexCommon.Enums.MessageType.Info, GalraBexCommon.Enums.MessageButtons.YesNo) != GalraBexCommon.Enums.MessageResponse.YES)
                    return;
            }
            vm.SelectedPlugin = plugin;
        }
    }
}
