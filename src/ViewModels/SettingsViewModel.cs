/*
 * Exposes the values of StreamDeckSettings.Instance as bindable properties for the settings view.
 * Each getter reads the shared settings object directly. Each setter writes through and raises
 * PropertyChanged only when the new value differs, so binding the same value again raises no
 * notification. The view model also carries the StreamDeckViewModel it was created with, for
 * bindings that need the main deck state.
 */
using System;
using System.Windows;
using GalraBex.Models;
using GalraBex.Utilities;
using GalraBexCommon.ViewModels;

namespace GalraBex.ViewModels
{
    public class SettingsViewModel : ViewModelBase
    {
        /// <summary>
        /// Not assigned in this class; whoever builds the view model must set it.
        /// </summary>
        public System.Windows.Input.ICommand CloseSettingsCommand { get; set; }


        public bool StartsWithWindows
        {
            get => StreamDeckSettings.Instance.StartWithWindows.Value;
            set
            {
                // The comparison goes through Equals on the stored value rather than !=, but it
                // follows the same rule: only a differing value is written.
                if (!StreamDeckSettings.Instance.StartWithWindows.Equals(value))
                {
                    StreamDeckSettings.Instance.StartWithWindows = value;
                    OnPropertyChanged();
                }
            }
        }


        public int UpdateCheckIntervall
        {
            get => StreamDeckSettings.Instance.UpdateIntervall;
            set
            {
                if (StreamDeckSettings.Instance.UpdateIntervall != value)
                {
                    StreamDeckSettings.Instance.UpdateIntervall = value;
                    OnPropertyChanged();
                }
            }
        }

        public int NotificationCheckIntervall
        {
            get => StreamDeckSettings.Instance.NotificationIntervall;
            set
            {
                if (StreamDeckSettings.Instance.NotificationIntervall != value)
                {
                    StreamDeckSettings.Instance.NotificationIntervall = value;
                    OnPropertyChanged();
                }
            }
        }

        public bool? CheckForUpdates
        {
            get => StreamDeckSettings.Instance.CheckForUpdates;
            set
            {
                // With bool? a stored null and an incoming false count as different, so this
                // change is written and notified.
                if (StreamDeckSettings.Instance.CheckForUpdates != value)
                {
                    StreamDeckSettings.Instance.CheckForUpdates = value;
                    OnPropertyChanged();
                }
            }
        }


        public bool? PlayNotificationSound
        {
            get => StreamDeckSettings.Instance.PlayNotificationSound;
            set
            {
                if (StreamDeckSettings.Instance.PlayNotificationSound != value)
                {
                    StreamDeckSettings.Instance.PlayNotificationSound = value;
                    OnPropertyChanged();
                }
            }
        }

        public bool? SendDebugInformation
        {
            get => StreamDeckSettings.Instance.SendDebugInformation;
            set
            {
                if (StreamDeckSettings.Instance.SendDebugInformation != value)
                {
                    StreamDeckSettings.Instance.SendDebugInformation = value;
                    OnPropertyChanged();
                }
            }
        }

        public string UserName
        {
            get => StreamDeckSettings.Instance.UserName;
            set
            {
                if (StreamDeckSettings.Instance.UserName != value)
                {
                    StreamDeckSettings.Instance.UserName = value;
                    OnPropertyChanged();
                }
            }
        }

        public StreamDeckViewModel StreamDeck { get; }


        /// <summary>
        /// The passed view model is kept as is and exposed through the read-only StreamDeck
        /// property.
        /// </summary>
        public SettingsViewModel(StreamDeckViewModel vm)
        {
            StreamDeck = vm;
        }
    }
}
