/*
 * A modal notice that binds to its own properties, with button labels taken from buttons. A click
 * stores Response and closes the window, so KeyboardNotification can read Response after
 * ShowDialog returns. Closing the window any other way leaves None.
 */
using System;
using System.Windows;
using GalraBexCommon.Enums;

namespace GalraBexCommon.Windows
{
    public partial class KeyboardNotificationWindow : Window
    {
        internal KeyboardNotificationWindow(string title, string message, MessageType type, MessageButtons buttons, object[] items)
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

        internal MessageResponse Response { get; private set; } = MessageResponse.None;

        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            // The clicked button is found by its DataContext in Buttons. With No/Yes, clicking No
            // (index 0) gives ResponseOne and Yes gives ResponseTwo.
            var index = Array.IndexOf(Buttons, ((FrameworkElement)sender).DataContext);
            Response = index == 0 ? MessageResponse.ResponseOne : MessageResponse.ResponseTwo;
            Close();
        }
    }
}
