using System.Windows;
using GalraBexCommon.Enums;

namespace GalraBexCommon.Windows
{
    /// <summary>
    /// Shows a KeyboardNotificationWindow. Kept apart from the window, so that a caller loads no
    /// WPF type until a notice is actually shown.
    /// </summary>
    public static class KeyboardNotification
    {
        /// <summary>
        /// Shows the notice on the application's dispatcher and returns the answer: ResponseOne for
        /// the first button, ResponseTwo for the second, None when it was closed otherwise.
        /// </summary>
        public static MessageResponse Show(string title, string message, MessageType type = MessageType.Info, MessageButtons buttons = MessageButtons.Ok, params object[] items)
        {
            return Application.Current.Dispatcher.Invoke(() =>
            {
                var window = new KeyboardNotificationWindow(title, message, type, buttons, items);
                window.ShowDialog();
                return window.Response;
            });
        }
    }
}
