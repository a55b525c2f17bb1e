/*
 * Binds the settings window to a SettingsViewModel over the main view model, whose close command
 * closes this window.
 */
using System.Windows;
using GalraBex.ViewModels;
using GalraBexCommon.Utilities;

namespace GalraBex.View
{
    public partial class SettingsWindow : Window
    {
        public SettingsWindow(StreamDeckViewModel vm)
        {
            InitializeComponent();
            DataContext = new SettingsViewModel(vm) { CloseSettingsCommand = new RelayCommand(o => Close()) };
        }
    }
}
