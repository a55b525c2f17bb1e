using System;
using System.Windows;
using GalraBexCommon.Enums;

namespace GalraBexCommon.Windows
{
    public partial class KeyboardNotification : Window
    {
        private MessageResponse _response = MessageResponse.None;

        private KeyboardNotification(string title, string message, MessageType type, MessageButtons buttons, object[] items)
        {
            Caption = title;
            Message = message;
            Type = type;
            Items = items;
            Buttons = buttons == MessageButtons.YesNo ? new[] { "No", "Yes" } : new[] { "OK" };
            InitializeComponent();
            DataContext = this;
        }

        public string Caption { get; }

        public string Message { get; }

        public MessageType Type { get; }

        public object[] Items { get; }

        public string[] Buttons { get; }

        /// <summary>
        /// Shows the notice on the application's dispatcher and returns the answer: ResponseOne for
        /// the first button, ResponseTwo for the second, None when it was closed otherwise.
        /// </summary>
        public static MessageResponse Show(string title, string message, MessageType type = MessageType.Info, MessageButtons buttons = MessageButtons.Ok, params object[] items)
        {
            return Application.Current.Dispatcher.Invoke(() =>
            {
                var window = new KeyboardNotification(title, message, type, buttons, items);
                window.ShowDialog();
                return window._response;
            });
        }

        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            var index = Array.IndexOf(Buttons, ((FrameworkElement)sender).DataContext);
            _response = index == 0 ? MessageResponse.ResponseOne : MessageResponse.ResponseTwo;
            Close();
        }
    }
}
