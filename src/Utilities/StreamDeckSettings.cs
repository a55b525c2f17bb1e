/*
 * Holds the application's persisted settings as a lazily loaded singleton, written to settings.xml
 * through one shared serializer. Each setter writes the file only when the value really changes.
 * Most getters also fill in a default on first read when the stored value is missing and save it
 * at once, so merely reading a setting can write the file. StartWithWindows also mirrors its value
 * into the current user's Run registry key. ClientId is generated on first read and announced
 * through a mediator.
 */
using GalraBexCommon.Interfaces;
using GalraBexCommon.Utilities;
using GalraBexCommon.Windows;
using System.Runtime.Serialization;
using System;
using Microsoft.Win32;
using System.Windows.Controls;
using System.Windows;

namespace GalraBex.Utilities
{
    [DataContract(Namespace = "")]
    public class StreamDeckSettings
    {
        /// <summary>
        /// Empty until the ClientId getter creates one.
        /// </summary>
        private Guid clientId;
        /// <summary>
        /// Zero counts as unset, so a read returns 60 and saves it. Setting 0 stores and saves 0,
        /// but the next read turns it back into 60 and saves again.
        /// </summary>
        [DataMember]
        public int UpdateIntervall
        {
            get
            {
                if (updateIntervall == 0)
                {
                    updateIntervall = 60;
                    SaveSettings();
                }
                return updateIntervall;
            }
            set
            {
                if (updateIntervall != value)
                {
                    updateIntervall = value;
                    SaveSettings();
                }
            }
        }

        /// <summary>
        /// A null name is replaced on first read by Environment.UserName, the current account's
        /// name, and saved.
        /// </summary>
        [DataMember]
        public string UserName
        {
            get
            {
                if (userName == null)
                {
                    userName = Environment.UserName;
                    SaveSettings();
                }
                return userName;
            }
            set
            {
                if (userName != value)
                {
                    userName = value;
                    SaveSettings();
                }
            }
        }

        private bool showPatchNotes;
        /// <summary>
        /// Shared by all instances and created once in the static constructor; every load and save
        /// of FILE_NAME goes through it.
        /// </summary>
        private static ISettingSerializer<StreamDeckSettings> serializer;

        static StreamDeckSettings()
        {
            serializer = new SettingSerializer<StreamDeckSettings>("GalraBex");
        }

        /// <summary>
        /// Cache behind Instance; it stays null until first access.
        /// </summary>
        private static StreamDeckSettings _settings;

        private int updateIntervall;
        private int notificationIntervall;

        /// <summary>
        /// Loads from disk on first access and falls back to a fresh instance when the loader
        /// returns null. A fresh instance is not saved until some getter fills in a default or a
        /// setter changes a value.
        /// </summary>
        public static StreamDeckSettings Instance
        {
            get
            {
                if (_settings == null)
                {
                    _settings = serializer.LoadSettings(FILE_NAME);
                    if (_settings == null)
                        _settings = new StreamDeckSettings();
                }
                return _settings;
            }
        }

        /// <summary>
        /// Same scheme as UpdateIntervall, but the default is 15.
        /// </summary>
        [DataMember]
        public int NotificationIntervall
        {
            get
            {
                if (notificationIntervall == 0)
                {
                    notificationIntervall = 15;
                    SaveSettings();
                }
                return notificationIntervall;
            }
            set
            {
                if (notificationIntervall != value)
                {
                    notificationIntervall = value;
                    SaveSettings();
                }
            }
        }

        /// <summary>
        /// Null means unset: the first read turns it on, writes the Run registry entry and saves.
        /// Null passed to the setter makes .Value throw after the field is already assigned and
        /// before any save.
        /// </summary>
        private bool? startWithWindows;
        [DataMember]
        public bool? StartWithWindows
        {
            get
            {
                if (!startWithWindows.HasValue)
                {
                    startWithWindows = true;
                    SetAutostartRegistry(startWithWindows.Value);
                    SaveSettings();
                }
                return startWithWindows;
            }
            set
            {
                if (startWithWindows != value)
                {
                    startWithWindows = value;
                    SetAutostartRegistry(startWithWindows.Value);
                    SaveSettings();
                }
            }
        }

        /// <summary>
        /// This flag and the two that follow share one scheme: null reads as unset, becomes true on
        /// first read and is saved.
        /// </summary>
        private bool? checkForUpdates;
        [DataMember]
        public bool? CheckForUpdates
        {
            get
            {
                if (!checkForUpdates.HasValue)
                {
                    checkForUpdates = true;
                    SaveSettings();
                }
                return checkForUpdates;
            }
            set
            {
                if (checkForUpdates != value)
                {
                    checkForUpdates = value;
                    SaveSettings();
                }
            }
        }

        private bool? playNotificationSound;
        [DataMember]
        public bool? PlayNotificationSound
        {
            get
            {
                if (!playNotificationSound.HasValue)
                {
                    playNotificationSound = true;
                    SaveSettings();
                }
                return playNotificationSound;
            }
            set
            {
                if (playNotificationSound != value)
                {
                    playNotificationSound = value;
                    SaveSettings();
                }
            }
        }

        private bool? sendDebugInformation;
        [DataMember]
        public bool? SendDebugInformation
        {
            get
            {
                if (!sendDebugInformation.HasValue)
                {
                    sendDebugInformation = true;
                    SaveSettings();
                }
                return sendDebugInformation;
            }
            set
            {
                if (sendDebugInformation != value)
                {
                    sendDebugInformation = value;
                    SaveSettings();
                }
            }
        }

        private string userName;
        /// <summary>
        /// Has no default: it stays null until set, and reading it never saves.
        /// </summary>
        private string comPortIdentifier;

        [DataMember]
        public string ComPortIdentifier
        {
            get
            {
                return comPortIdentifier;
            }
            set
            {
                if (comPortIdentifier != value)
                {
                    comPortIdentifier = value;
                    SaveSettings();
                }

            }
        }

        /// <summary>
        /// On first read a new Guid is stored before Notify runs, so the nested ClientId read
        /// passed to Notify finds it set and returns it without looping. The view model is notified
        /// before the save.
        /// </summary>
        [DataMember]
        public Guid ClientId
        {
            get
            {
                if (clientId == default(Guid))
                {
                    clientId = Guid.NewGuid();
                    Mediator<Guid>.Instance.Notify<ViewModels.StreamDeckViewModel>(ClientId);
                    SaveSettings();
                }
                return clientId;
            }
            set
            {
                if (clientId != value)
                {
                    clientId = value;
                    SaveSettings();
                }
            }
        }

        /// <summary>
        /// Plain flag that defaults to false; only a change triggers a save.
        /// </summary>
        [DataMember]
        public bool ShowPatchNotes
        {
            get
            {
                return showPatchNotes;
            }
            set
            {
                if (showPatchNotes != value)
                {
                    showPatchNotes = value;
                    SaveSettings();
                }
            }
        }
        /// <summary>
        /// Excluded from serialization; it reports the serializer's base path.
        /// </summary>
        [IgnoreDataMember]
        public string ConfigPath => serializer.GetBasePath();


        /// <summary>
        /// Forwards to ButtonManager; this class keeps no button state itself.
        /// </summary>
        public void UpdateButton(IButton btn)
        {
            ButtonManager.Instance.SaveButton(btn);
        }

        /// <summary>
        /// Adds or removes a value named GalraBex under the current user's Run key, holding the
        /// running executable's path. A missing key is skipped through ?., DeleteValue with false
        /// does not throw when the value is absent, and any other exception is swallowed so the
        /// settings save still follows.
        /// </summary>
        private void SetAutostartRegistry(bool isActive)
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true))
                {
                    if (isActive)
                        key?.SetValue("GalraBex", System.Windows.Forms.Application.ExecutablePath);
                    else
                        key?.DeleteValue("GalraBex",false);
                }
            }
            catch { }
        }
        private const string FILE_NAME = "settings.xml";

        /// <summary>
        /// Private, so code outside the class reaches the shared object through Instance.
        /// </summary>
        private StreamDeckSettings() { }

        /// <summary>
        /// Reads the file again into a new object, leaving Instance and this object's values
        /// unchanged.
        /// </summary>
        public StreamDeckSettings LoadSettings()
        {
            return serializer.LoadSettings(FILE_NAME);
        }

        /// <summary>
        /// Called by every setter on a change and by getters when they fill defaults, so each
        /// change is written at once. It writes this object even when it is not the Instance
        /// singleton.
        /// </summary>
        public void SaveSettings()
        {
            serializer.SaveSettings(this, FILE_NAME);
        }
    }
}
