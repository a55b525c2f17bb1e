/*
 * Puts a tray icon up at startup and disposes it on exit. Every RemoteCommands value gets a menu
 * entry. Each entry, like a double-click (OpenUI), is published through Mediator<RemoteCommands>
 * with RemoteCommandAttribute as the sender key.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using GalraBex.ViewModels;
using GalraBexCommon.Enums;
using GalraBexCommon.Utilities;
using Application = System.Windows.Application;

namespace GalraBex
{
    /// <summary>
    /// Creates the main view model and the tray icon, whose menu sends the remote commands.
    /// </summary>
    public partial class App : Application
    {
        private NotifyIcon _notifyIcon;

        private void OnStartup(object sender, StartupEventArgs e)
        {
            // The view model is created first because its IconPath locates the tray icon resource.
            var viewModel = new StreamDeckViewModel();

            _notifyIcon = new NotifyIcon
            {
                Icon = new Icon(GetResourceStream(new Uri(viewModel.IconPath, UriKind.Relative)).Stream),
                Text = "GalraBex",
                ContextMenuStrip = new ContextMenuStrip(),
                Visible = true
            };
            foreach (RemoteCommands command in Enum.GetValues(typeof(RemoteCommands)))
            {
                // Entries are labelled with enum names such as OpenSettings. Each lambda captures
                // the command of its own iteration.
                _notifyIcon.ContextMenuStrip.Items.Add(command.ToString(), null, (s, a) => SendRemoteCommand(command));
            }
            _notifyIcon.DoubleClick += (s, a) => SendRemoteCommand(RemoteCommands.OpenUI);
        }

        private void SendRemoteCommand(RemoteCommands command)
        {
            // Runs, on this thread, every handler registered for the sender
            // RemoteCommandAttribute.
            Mediator<RemoteCommands>.Instance.Notify<RemoteCommandAttribute>(command);
        }

        private void OnExit(object sender, ExitEventArgs e)
        {
            _notifyIcon?.Dispose();
        }
    }
}
