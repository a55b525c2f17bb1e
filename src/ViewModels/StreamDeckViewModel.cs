/*
 * Acts as the main view model of a desktop app that reads a 16-key device over a COM port and
 * binds each key to a plugin. The constructor builds one view model per key, loads the plugins and
 * ports, reopens the saved port and then shows the main window. Key presses from the listener run
 * the matching key's command, and plugin changes are written back to the shared settings instance.
 * Message-bus registrations connect it to the updater, the listener, a placeholder view and remote
 * commands. Scheduled tasks check for updates, register for feedback and poll for unread messages.
 */
using AKUpdater;
using GalraBex.Utilities;
using GalraBex.View;
using GalraBexCommon.Enums;
using GalraBexCommon.Interfaces;
using GalraBexCommon.Structs;
using GalraBexCommon.Utilities;
using GalraBexCommon.ViewModels;
using GalraBexCommon.Windows;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace GalraBex.ViewModels
{
    public class StreamDeckViewModel : ViewModelBase
    {
        #region Private Fields

        /// <summary>
        /// Only the listener callback and the public setter write this field; the window binds to
        /// FirmwareVersion.
        /// </summary>
        private string _firmware;
        private string _softwareVersion;
        private string _iconPath;
        private bool _isUpdateAvailable;
        private bool _hasUnreadMessages;
        private int _unreadMessageCount;
        private ButtonBaseViewModel _selectedButton;
        private IEnumerable<IComPortInfo> _comPorts;
        private IComPortInfo selectedComPort;
        private IASDPlugin _selectedPlugin;
        private IEnumerable<IASDPlugin> _plugins;
        private IEnumerable<IButton> _buttons;
        private ICollection<ButtonBaseViewModel> _buttonModels;
        /// <summary>
        /// The three readonly collaborators are built once in the constructor and live as long as
        /// this view model.
        /// </summary>
        private readonly IComPortManager portManager;
        private readonly IPluginManager pluginManager;
        /// <summary>
        /// The Port setter reopens this listener, and every exit or restart path closes it.
        /// </summary>
        private readonly StreamDeckKeyListener keyListener;
        /// <summary>
        /// Holds the runtime types of the windows that are open. CanOpenWindow checks it so that
        /// only one window of each type is shown at a time.
        /// </summary>
        private ISet<Type> _openWindowTypes;
        /// <summary>
        /// Created during initialization, before any scheduled CheckUpdate call can run.
        /// </summary>
        private Updater _updater;

        #endregion Private Fields
        #region Public Constructors

        public StreamDeckViewModel()
        {
            // The collections must exist before InitializeStreamDeck runs, because
            // LoadAvailableButtons adds to ButtonViewModels and the Port lookup enumerates
            // ComPorts.
            _openWindowTypes = new HashSet<Type>();
            Plugins = new List<IASDPlugin>();
            ComPorts = new List<IComPortInfo>();
            ButtonViewModels = new List<ButtonBaseViewModel>();

            portManager = new ComPortManager();
            pluginManager = new PluginManager();
            keyListener = new StreamDeckKeyListener(11250);

            IconPath = "/Resources/icons/AK_logo.ico";

            // The commands are created inside this call, so OpenUICommand is still null until it
            // returns.
            InitializeStreamDeck();

            // Calling Execute directly skips the CanExecute check. This is harmless here because
            // no window type has been recorded yet.
            OpenUICommand.Execute(null);
        }
        #endregion Public Constructors

        #region Commands

        public ICommand CheckForUpdateCommand { get; private set; }

        [RemoteCommand(RemoteCommands.OpenUI)]
        public ICommand OpenUICommand { get; private set; }

        [RemoteCommand(RemoteCommands.Exit)]
        public ICommand ExitCommand { get; private set; }

        [RemoteCommand(RemoteCommands.OpenSettings)]
        public ICommand OpenSettingsCommand { get; private set; }

        [RemoteCommand(RemoteCommands.OpenFeedback)]
        public ICommand OpenFeedbackCommand { get; private set; }

        [RemoteCommand(RemoteCommands.OpenAbout)]
        public ICommand OpenAboutCommand { get; private set; }

        [RemoteCommand(RemoteCommands.OpenPatchNotes)]
        public ICommand OpenPatchNotesCommand { get; private set; }

        [RemoteCommand(RemoteCommands.RestartApplication)]
        public ICommand RestartApplicationCommand { get; private set; }

        [RemoteCommand(RemoteCommands.OpenNotificationHistory)]
        public ICommand OpenNotificationHistoryCommand { get; private set; }

        public ICommand ReloadComPorts { get; private set; }

        public ICommand ReloadPlugins { get; private set; }
        
        public ICommand SelectButtonCommand { get; private set; }

        public ICommand SelectPluginCommand { get; private set; }

        public ICommand ClearPluginCommand { get; private set; }

        public ICommand DisconnectComPortCommand { get; private set; }

        public ICommand OpenConfigDirectory { get; private set; }

        public ICommand OpenDebugLogDirectory { get; private set; }

        public ICommand CleanBackupFilesCommand { get; private set; }

        public ICommand SendFeedbackCommand { get; private set; }

        public ICommand CheckNotificationsCommand { get; private set; }

        #endregion Commands

        #region Public Property
        public ButtonBaseViewModel SelectedButtonViewModel
        {
            get { return _selectedButton; }
            set
            {
                if (_selectedButton != value)
                {
                    _selectedButton = value;
                    OnPropertyChanged(nameof(SelectedButtonViewModel));
                }
            }
        }

        public ICollection<ButtonBaseViewModel> ButtonViewModels
        {
            get { return _buttonModels; }
            set
            {
                if (_buttonModels != value)
                {
                    _buttonModels = value;
                    OnPropertyChanged(nameof(ButtonViewModels));
                }
            }
        }

        public string IconPath
        {
            get { return _iconPath; }
            set
            {
                if (_iconPath != value)
                {
                    _iconPath = value;
                    OnPropertyChanged(nameof(IconPath));
                }
            }
        }

        public string FirmwareVersion
        {
            get { return _firmware; }
            set
            {
                if (_firmware != value)
                {
                    _firmware = value;
                    OnPropertyChanged(nameof(FirmwareVersion));
                }
            }
        }

        public string SoftwareVersion
        {
            get { return _softwareVersion; }
            set
            {
                if (_softwareVersion != value)
                {
                    _softwareVersion = value;
                    OnPropertyChanged(nameof(SoftwareVersion));
                }
            }
        }

        /// <summary>
        /// Passes straight through to the settings instance and raises no change notification.
        /// IsValidInput reads it each time SendFeedback is evaluated.
        /// </summary>
        public string FeedbackName
        {
            get { return StreamDeckSettings.Instance.UserName; }
            set { StreamDeckSettings.Instance.UserName = value; }
        }

        /// <summary>
        /// Passes through to the settings instance. Feedback registration, notification queries and
        /// NotifyClientId all use this ID.
        /// </summary>
        public Guid ClientId
        {
            get { return StreamDeckSettings.Instance.ClientId; }
            set { StreamDeckSettings.Instance.ClientId = value; }
        }

        public bool IsUpdateAvailable
        {
            get { return _isUpdateAvailable; }
            set
            {
                if (_isUpdateAvailable != value)
                {
                    _isUpdateAvailable = value;
                    OnPropertyChanged(nameof(IsUpdateAvailable));
                }
            }
        }

        /// <summary>
        /// The inequality guard means the sound plays only when the value changes from false to
        /// true. A true-to-true assignment stays silent.
        /// </summary>
        public bool HasUnreadMessages
        {
            get { return _hasUnreadMessages; }
            set
            {
                if (_hasUnreadMessages != value)
                {
                    _hasUnreadMessages = value;

                    // This reads the field already updated above, so it tests the new value.
                    if (HasUnreadMessages)
                    {
                        if (StreamDeckSettings.Instance.PlayNotificationSound.Value)
                        {
                            WavPlayer.Play<StreamDeckViewModel>("Resources.sfx.notification"); // embedded resource
                        }
                    }

                    OnPropertyChanged(nameof(HasUnreadMessages));
                }
            }
        }

        /// <summary>
        /// Deriving the flag here keeps it in step with the count. For example, 0 to 3 sets
        /// HasUnreadMessages and plays the sound, 3 to 5 leaves it true with no sound, and 5 to 0
        /// clears it.
        /// </summary>
        public int UnreadMessageCount
        {
            get { return _unreadMessageCount; }
            set
            {
                if (_unreadMessageCount != value)
                {
                    _unreadMessageCount = value;
                    OnPropertyChanged(nameof(UnreadMessageCount));
                    HasUnreadMessages = UnreadMessageCount > 0;
                }
            }
        }

        public IEnumerable<IComPortInfo> ComPorts
        {
            get { return _comPorts; }
            set
            {
                if (_comPorts != value)
                {
                    _comPorts = value;
                    OnPropertyChanged(nameof(ComPorts));
                }
            }
        }

        public IEnumerable<IButton> Buttons
        {
            get { return _buttons; }
            set
            {
                if (_buttons != value)
                {
                    _buttons = value;
                    OnPropertyChanged(nameof(Buttons));
                }
            }
        }

        public IEnumerable<IASDPlugin> Plugins
        {
            get { return _plugins; }
            set
            {
                if (_plugins != value)
                {
                    _plugins = value;
                    OnPropertyChanged(nameof(Plugins));
                }
            }
        }

        public IASDPlugin SelectedPlugin
        {
            get { return _selectedPlugin; }
            set
            {
                if (_selectedPlugin != value)
                {
                    _selectedPlugin = value;
                    OnPropertyChanged(nameof(SelectedPlugin));
                }
            }
        }

        /// <summary>
        /// Setting a non-null port saves its UniqueName and reopens the listener on it. Setting
        /// null only clears the selection and leaves the listener as it is, which is why
        /// DisconnectComPortCommand closes the listener before assigning null.
        /// </summary>
        public IComPortInfo Port
        {
            get { return selectedComPort; }
            set
            {
                if (selectedComPort != value)
                {
                    selectedComPort = value;
                    OnPropertyChanged(nameof(Port));

                    if (selectedComPort != null)
                    {
                        // Saving the unique name lets the next start reselect this port by
                        // matching it in the freshly loaded port list.
                        StreamDeckSettings.Instance.ComPortIdentifier = Port.UniqueName;

                        // The current port is closed first so the listener can open the new one.
                        keyListener.ClosePort();
                        keyListener.OpenPort(selectedComPort);
                    }
                }
            }
        }
        #endregion Public Property

        #region Init & Overrides

        /// <summary>
        /// The order matters here. The ports must be loaded before Port is restored, the commands
        /// must exist before SelectButtonCommand runs, and the buttons must be loaded before the
        /// first one is selected.
        /// </summary>
        private void InitializeStreamDeck()
        {
            Mediator<Guid>.Instance.Register<StreamDeckViewModel>(NotifyClientId);
            // When an int is published on the updater's channel, the listener releases its port.
            // The value itself is ignored.
            Mediator<int>.Instance.Register<Updater>((int pid) => 
            {
                keyListener.ClosePort();
            });

            keyListener.KeyPressed += OnKeyPressed;
            // Device information published by the listener updates the displayed firmware version.
            Mediator<KeyBoardInfo>.Instance.Register<StreamDeckKeyListener>((KeyBoardInfo i) => 
            {
                FirmwareVersion = i.Firmware;
            });

            // A plugin published from the placeholder view is assigned to the currently selected
            // button.
            Mediator<IASDPlugin>.Instance.Register<View.Placeholder>(SetPlugin);

            // Passing a non-null argument such as false suppresses the reload notification.
            // Commands that run these loaders with a null parameter do show it.
            LoadAvailableComPorts(false);
            LoadAvailablePlugins(false);
            LoadAvailableButtons();

            _updater = new Updater();

            // Yields null if no port matches the saved identifier, for example when the device is
            // unplugged. In that case the setter opens nothing.
            Port = ComPorts.FirstOrDefault(p => p.UniqueName == StreamDeckSettings.Instance.ComPortIdentifier);

            InitializeCommands();

            // Selects the first button so the editor starts with a selection. This needs the 16
            // button view models that LoadAvailableButtons added.
            SelectButtonCommand.Execute(ButtonViewModels.FirstOrDefault());

            // Remote commands published on the bus are sent to ExecuteRemoteCommand with this view
            // model as the target.
            Mediator<RemoteCommands>.Instance.Register<RemoteCommandAttribute>((RemoteCommands cmd) => 
            {
                ExecuteRemoteCommand(cmd, this);
            });

            // This one call runs the update check, the feedback registration and an initial
            // unread-message check, each with zero delay.
            ScheduleTasks(delay: 0, vLongTask: true, CheckUpdate, async () => { await FeedbackManager.Register(ClientId, FeedbackName); }, CheckMessages);
            // Repeats the unread-message poll using the notification interval from the settings.
            ScheduleTasks(StreamDeckSettings.Instance.NotificationIntervall, false, CheckMessages);

            if (StreamDeckSettings.Instance.SendDebugInformation.Value)
            {
                ScheduleTasks(delay: 0, vLongTask: true, () => { NotifyClientId(ClientId); });
            }

            if (StreamDeckSettings.Instance.CheckForUpdates.Value)
            {
                // The update interval setting is multiplied by 60 before it is passed as the
                // delay. A setting of 5 therefore becomes 300.
                ScheduleTasks(StreamDeckSettings.Instance.UpdateIntervall * 60, false, CheckUpdate);
            }
        }

        private void InitializeCommands()
        {
            // Each window command creates a fresh window when it runs. Its CanExecute returns
            // false while a window of that type is still recorded as open.
            OpenUICommand = new GenericCommand<StreamDeckWindow>((o) => { OpenCurrentWindow(new StreamDeckWindow(this)); }, o => CanOpenWindow<StreamDeckWindow>());
            OpenSettingsCommand = new RelayCommand((o) => { OpenCurrentWindow(new SettingsWindow(this)); }, o => CanOpenWindow<SettingsWindow>());
            OpenFeedbackCommand = new RelayCommand((o) => { OpenCurrentWindow(new FeedbackWindow(this)); }, o => CanOpenWindow<FeedbackWindow>());
            OpenAboutCommand = new RelayCommand((o) => { OpenCurrentWindow(new AboutWindow()); }, o => CanOpenWindow<AboutWindow>());
            // The folder can only be opened while it exists on disk.
            OpenConfigDirectory = new RelayCommand((o) => { System.Diagnostics.Process.Start(StreamDeckSettings.Instance.ConfigPath); }, o => Directory.Exists(StreamDeckSettings.Instance.ConfigPath));
            OpenDebugLogDirectory = new RelayCommand((o) => { System.Diagnostics.Process.Start(DebugLogger.LogDirectory); }, o => Directory.Exists(DebugLogger.LogDirectory));
            OpenPatchNotesCommand = new RelayCommand(ShowPatchNotes);
            ExitCommand = new RelayCommand(ExitApplication);
            RestartApplicationCommand = new RelayCommand(RestartApplication);
            SelectButtonCommand = new RelayCommand(SelectUIButton);
            ReloadComPorts = new RelayCommand(LoadAvailableComPorts);
            ReloadPlugins = new RelayCommand(LoadAvailablePlugins);
            // SetPlugin matches GenericCommand's typed action. IsNotNull keeps the command
            // disabled for a null parameter.
            SelectPluginCommand = new GenericCommand<IASDPlugin>(SetPlugin, IsNotNull);
            // Clearing calls SetPlugin(null), so it is allowed only when a button is selected.
            ClearPluginCommand = new RelayCommand(o => SetPlugin(null), p => SelectedButtonViewModel != null);
            CheckForUpdateCommand = new RelayCommand(o => { OpenCurrentWindow(new UpdateWindow(this)); }, o => CanOpenWindow<UpdateWindow>());
            DisconnectComPortCommand = new RelayCommand((o) => { keyListener.ClosePort(); Port = null; }, o => keyListener != null);
            CleanBackupFilesCommand = new RelayCommand((o) => { CleanBackupFiles(); });
            OpenNotificationHistoryCommand = new RelayCommand(GetNotificationHistory);
            // The command parameter is the feedback text. Sending is enabled only when both the
            // text and FeedbackName contain a non-whitespace character.
            SendFeedbackCommand = new RelayCommand(SendFeedback, o => IsValidInput(o as string));
            CheckNotificationsCommand = new RelayCommand(o => CheckNotifications());
        }

        #endregion Init & Overrides

        #region Private Methods

        private bool IsValidInput(string msg)
        {
            return !(string.IsNullOrWhiteSpace(msg) || string.IsNullOrWhiteSpace(FeedbackName));
        }

        /// <summary>
        /// FeedbackManager.Notify reports success as a bool, and the user sees either a success or
        /// an error notification.
        /// </summary>
        private void SendFeedback(object message)
        {
            if (FeedbackManager.Notify((string)message, FeedbackName, ClientId))
            {
                KeyboardNotification.Show("Feedback", "Thank you, your feedback was sent.", MessageType.Success);
            }
            else
            {
                KeyboardNotification.Show("Feedback", "Your feedback could not be sent.", MessageType.Error);
            }
        }

        private void RestartApplication(object o = null)
        {
            // The port is released first, so the new process, started before this one shuts
            // down, can open it.
            keyListener.ClosePort();
            System.Diagnostics.Process.Start(Application.ResourceAssembly.Location);
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Clears every flag and then sets it on the chosen button, so exactly one button appears
        /// selected.
        /// </summary>
        private void SelectUIButton(object button)
        {
            SelectedButtonViewModel = (ButtonBaseViewModel)button;

            foreach (var btn in ButtonViewModels)
            {
                btn.IsButtonSelected = false;
            }

            SelectedButtonViewModel.IsButtonSelected = true;
        }

        /// <summary>
        /// Keys are numbered from 1 to 16. Each one is asked from the button manager, which may
        /// return a button with a saved plugin.
        /// </summary>
        private void LoadAvailableButtons()
        {
            for (int i = 1; i <= 16; i++)
            {
                var button = ButtonManager.Instance.CreateButton(i);

                if (button.SelectedPlugin != null)
                {
                    // A restored plugin is initialized, and its value changes are persisted
                    // through OnPluginValueChanged.
                    button.SelectedPlugin.Initialize();
                    button.SelectedPlugin.ValueChanged += () => OnPluginValueChanged(button);
                }

                // When the plugin is later replaced, OnPluginChanged initializes and subscribes to
                // the new plugin.
                button.PluginChanged += () => OnPluginChanged(button);

                ButtonViewModels.Add(new ButtonBaseViewModel(button));
            }
        }

        private void LoadAvailablePlugins(object obj = null)
        {
            var plugins = new List<IASDPlugin>( pluginManager.LoadPlugins<IASDPlugin>() );
            // Deactivated plugins are logged and dropped, so they never appear in the plugin list.
            // For example, loading 5 plugins with 1 deactivated leaves 4, and the notification
            // reports 4.
            plugins.RemoveAll(p =>
            {
                if (p.IsDeactivated())
                {
                    DebugLogger.Log("Ignore deactived Plugin: " + p.Name);
                    return true;
                }
                return false;
            });
            Plugins = plugins;

            if (obj == null)
            {
                KeyboardNotification.Show("Plugins", $"Your plugins successfully reloaded. Found {Plugins?.Count() ?? 0} plugins.");
            }
        }

        private void CheckNotifications()
        {
            // Task.Run together with GetResult blocks the caller until the notifications are
            // fetched. The dialog appears only when there is at least one notification.
            var notifications = Task.Run(async () => { return await FeedbackManager.GetNotifications(StreamDeckSettings.Instance.ClientId); }).GetAwaiter().GetResult();

            if (notifications.Any())
            {
                KeyboardNotification.Show("Notification", "You have received the following direct messages:", MessageType.Info, MessageButtons.Ok, notifications.ToArray());
            }
        }

        private bool IsNotNull<T>(T data)
        {
            // Serves as the CanExecute for SelectPluginCommand.
            return data != null && !data.Equals(null);
        }

        private void GetNotificationHistory(object o = null)
        {
            // Fetches the history synchronously, the same way as CheckNotifications. An empty
            // result still shows a dialog saying no messages were received.
            var notifications = Task.Run(async () => { return await FeedbackManager.GetNotificationHistory(StreamDeckSettings.Instance.ClientId); }).GetAwaiter().GetResult();

            if (notifications.Any())
            {
                KeyboardNotification.Show("Notification History", "All received direct messages:", MessageType.None, MessageButtons.Ok, notifications.ToArray());
            }
            else
            {
                KeyboardNotification.Show("Notification History", "You have not received any messages.", MessageType.None, MessageButtons.Ok);
            }
        }

        /// <summary>
        /// Assigns the plugin through the selected button's view model. The PluginChanged
        /// subscription made in LoadAvailableButtons then persists the change.
        /// </summary>
        private void SetPlugin(IASDPlugin plugin)
        {
            SelectedButtonViewModel.SelectedPlugin = plugin;
        }

        private void LoadAvailableComPorts(object obj = null)
        {
            ComPorts = portManager.GetAvailableComPorts();

            if (obj == null)
            {
                KeyboardNotification.Show("COM Ports", $"Your COM ports successfully reloaded. Found {ComPorts?.Count() ?? 0} ports. Please select your device!");
            }
        }

        /// <summary>
        /// The type is recorded before Show, and the Closed handler removes it again, which makes
        /// the command for that window executable once more.
        /// </summary>
        private void OpenCurrentWindow<T>(T window) where T : Window
        {
            _openWindowTypes.Add(window.GetType());
            window.Show();
            window.Closed += (s, e) =>
            {
                _openWindowTypes.Remove(window.GetType());
            };
        }

        private bool CanOpenWindow<T>() where T : Window
        {
            return !_openWindowTypes.Contains(typeof(T));
        }

        private void ExitApplication(object obj = null)
        {
            keyListener.ClosePort();
            Application.Current.Shutdown(0);
        }

        /// <summary>
        /// Finds the key's view model by its Id. An Id with no matching button is ignored.
        /// </summary>
        private void OnKeyPressed(int buttonId)
        {
            var button = ButtonViewModels.FirstOrDefault(vm => vm.Id == buttonId);
            button?.ExecuteCommand.Execute(null);
        }

        private void OnPluginValueChanged(IButton btn)
        {
            StreamDeckSettings.Instance.UpdateButton(btn);
        }

        /// <summary>
        /// Initializes and subscribes to the new plugin when there is one. The button is saved to
        /// settings even when its plugin was cleared to null.
        /// </summary>
        private void OnPluginChanged(IButton btn)
        {
            if (btn != null && btn.SelectedPlugin != null)
            {
                btn.SelectedPlugin.Initialize();
                btn.SelectedPlugin.ValueChanged += () => OnPluginValueChanged(btn);
            }

            StreamDeckSettings.Instance.UpdateButton(btn);
        }

        /// <summary>
        /// Fills SoftwareVersion and IsUpdateAvailable from the updater. It runs once at startup
        /// and again on the interval when update checks are enabled.
        /// </summary>
        private void CheckUpdate()
        {
            DebugLogger.Log("Start Version Scan Task ...");
            
            SoftwareVersion = _updater.GetCurrentVersion();
            IsUpdateAvailable = _updater.IsUpdateAvailable();

            DebugLogger.Log("Finished Version Scan.");
        }

        private void CheckMessages()
        {
            // Runs without awaiting. UnreadMessageCount is assigned once the request finishes.
            Task.Run(async () => { UnreadMessageCount = await FeedbackManager.GetUnreadMessageCount(ClientId); });
        }

        private void ShowPatchNotes(object o = null)
        {
            PatchNoteWindow.Show(FeedbackManager.GetAllPatchNotes().ToArray());
        }

        /// <summary>
        /// Searches the application base folder and all its subfolders for .bak files.
        /// </summary>
        private void CleanBackupFiles()
        {
            try
            {
                var files = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.bak", SearchOption.AllDirectories).ToList();
                // The sizes are summed before deleting, because the files no longer exist
                // afterwards. For example, three files totalling 1572864 bytes give 1572864 / 1024
                // / 1024 = 1.5 MB.
                double bytesToMb = files.Sum(f => new FileInfo(f).Length) / 1024.0 / 1024.0;

                files.ForEach(File.Delete);

                if (files.Count > 0)
                {
                    KeyboardNotification.Show("Cleanup", $"Deleted old {files.Count} backup files ({Math.Round(bytesToMb, 2)} MB).");
                }
                else
                {
                    KeyboardNotification.Show("Cleanup", "Nothing to clean.");
                }
            }
            catch (Exception e)
            {
                // Any IO or permission error is logged with its stack trace and shown to the user
                // as an error notification.
                DebugLogger.Log("Exception occured while delete backup files: " + e.StackTrace);
                KeyboardNotification.Show("CleanUp", "Could not clean backup files!" + Environment.NewLine + "Exception: " + Environment.NewLine + e.Message, MessageType.Error);
            }
        }

        /// <summary>
        /// Receives IDs published on the Guid channel, and is also scheduled at startup when
        /// sending debug information is enabled.
        /// </summary>
        private void NotifyClientId(Guid guid)
        {
            FeedbackManager.Notify($"Client '{StreamDeckSettings.Instance.UserName}' with ID: '{guid}' logged in.", StreamDeckSettings.Instance.UserName, guid);
        }

        #endregion Private Methods
    }
}
