/*
 * Wraps one IButton for binding, exposing its id, name, a selection flag and the assigned plugin.
 * Its execute and clear commands are enabled only while a plugin is assigned. Assigning a plugin
 * stores a clone and hooks its ValueChanged event, so later changes are saved through
 * StreamDeckSettings.
 */
using GalraBex.Utilities;
using GalraBexCommon;
using GalraBexCommon.Enums;
using GalraBexCommon.Interfaces;
using GalraBexCommon.Structs;
using GalraBexCommon.Utilities;
using GalraBexCommon.ViewModels;
using GalraBexCommon.Windows;
using System.Windows.Input;

namespace GalraBex.ViewModels
{
    public class ButtonBaseViewModel : ViewModelBase
    {
        private bool _isBtnSelected;

        private IButton button;
        public IButton Button
        {
            get { return button; }
            set
            {
                button = value;
                OnPropertyChanged("Button");
            }
        }

        /// <summary>
        /// Id and Name read straight from the wrapped button, so Button must be set before they are
        /// used.
        /// </summary>
        public int Id
        {
            get { return button.Id; }
        }
        public string Name
        {
            get { return button.Name; }
        }

        public ICommand ExecuteCommand { get; set; }
        public ICommand ClearCommand { get; private set; }

        public bool IsButtonSelected
        {
            get { return _isBtnSelected; }
            set
            {
                // Notifications are raised only on an actual change, so repeating the same value
                // is silent.
                if (_isBtnSelected != value)
                {
                    _isBtnSelected = value;
                    OnPropertyChanged("IsButtonSelected");
                }
            }
        }

        public IASDPlugin SelectedPlugin
        {
            get
            {
                return Button?.SelectedPlugin;
            }
            set
            {
                // Clearing first, then storing a clone, gives each button its own plugin instance
                // rather than sharing the one passed in.
                Button.SelectedPlugin = null;
                Button.SelectedPlugin = value?.Clone();
                OnPropertyChanged("SelectedPlugin");
                // A null assignment, as when clearing, skips the hook, so only a real plugin saves
                // the button when its value changes.
                if (button.SelectedPlugin != null)
                    button.SelectedPlugin.ValueChanged += () => StreamDeckSettings.Instance.UpdateButton(button);
            }
        }

        public ButtonBaseViewModel(IButton button)
        {
            Button = button;

            ExecuteCommand = new RelayCommand(Execute, CanExecuteCommand);
            ClearCommand = new RelayCommand(ClearPlugin, CanExecuteCommand);

            IsButtonSelected = false;
        }

        /// <summary>
        /// Executes the plugin of the current pressed button.
        /// </summary>
        public void Execute(object o = null)
        {
            // Does nothing when no plugin is assigned or the plugin has no Execute delegate.
            SelectedPlugin?.Execute?.Invoke();
        }

        private void ClearPlugin(object o = null)
        {
            // The plugin is removed only when the dialog returns ResponseTwo, and removal goes
            // through the SelectedPlugin setter.
            if (KeyboardNotification.Show("Remove Plugin", $"Are you sure you want to remove the plugin '{SelectedPlugin.Name}' from button '{Id}'?", MessageType.Question, MessageButtons.YesNo) ==
                MessageResponse.ResponseTwo)
            {
                SelectedPlugin = null;
            }
        }

        private bool CanExecuteCommand(object o) => SelectedPlugin != null;
    }
}
