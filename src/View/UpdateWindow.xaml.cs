/*
 * Checks for and applies a software update while showing progress, then closes itself. The
 * constructor creates the Updater, subscribes through the Mediator to a restart flag and to
 * progress messages, shows the current version and starts UpdateCheck at once. UpdateCheck runs
 * the update on a BackgroundWorker. When the update finishes, it reports failure, patch notes or
 * "no update", then runs CloseWindowCommand. That command asks the deck to restart if a restart
 * was signalled, and it stays disabled while the update runs.
 */
using AKUpdater;
using AKUpdater.Data;
using GalraBex.ViewModels;
using GalraBexCommon.Enums;
using GalraBexCommon.Structs;
using GalraBexCommon.Utilities;
using GalraBexCommon.Windows;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace GalraBex.View
{
    /// <summary>
    /// Interaction logic for UpdateWindow.xaml
    /// </summary>
    public partial class UpdateWindow : Window
    {
        /// <summary>
        /// Set during the update and used as the close command's can-execute condition, so the
        /// window cannot be closed mid-update through the command.
        /// </summary>
        private bool _isRunning;
        /// <summary>
        /// Set from a bool message sent by the Updater and read only when the window closes.
        /// </summary>
        private bool _isRestartRequired;

        private Updater _updater;
        private StreamDeckViewModel _deck;
        private string[] ChangeLogMessages;
        public UpdateWindow(StreamDeckViewModel vm)
        {
            _isRunning = false;
            _isRestartRequired = false;
            _deck = vm;
            _updater = new Updater();
            InitializeComponent();

            DataContext = this;

            // Registration is keyed by the Updater type, so the window only receives bool messages
            // the Updater publishes.
            Mediator<bool>.Instance.Register<Updater>((b) =>
            {
                _isRestartRequired = b;
            });

            Mediator<UpdateProcessInfo>.Instance.Register<Updater>(UpdateProcessInfo);

            CloseWindowCommand = new RelayCommand(o =>
            {
                // The restart must be triggered before Close, while the stored deck reference
                // still drives the restart command.
                NotifyRestart(_isRestartRequired);

                Close();
            }, o => !_isRunning);


            UpdateState.Text = "Current Version: " + _updater.GetCurrentVersion();
            UpdateCheck();
        }

        private void UpdateCheck()
        {
            _isRunning = true;
            UpdateState.ClearValue(TextBlock.TextProperty);
            UpdateProcessBar.ClearValue(RangeBase.ValueProperty);
            BackgroundWorker asyncWorker = new BackgroundWorker() { WorkerReportsProgress = true };
            // Runs off the UI thread, so ChangeLogMessages is written there and read only in the
            // completion handler.
            asyncWorker.DoWork += delegate (object o, DoWorkEventArgs args)
            {
                ChangeLogMessages = _updater.RunUpdate();
            };
            asyncWorker.RunWorkerAsync(10000);
            asyncWorker.RunWorkerCompleted += delegate (object o, RunWorkerCompletedEventArgs args)
            {
                // A failed run is shown as such. Otherwise a null or empty result means no update,
                // so the success notice is shown instead of patch notes.
                if (args.Error != null)
                {
                    KeyboardNotification.Show("Software Update", "The update failed: " + args.Error.Message, MessageType.Error);
                }
                else if (ChangeLogMessages?.Length > 0)
                {
                    PatchNoteWindow.Show(new PatchNote(_updater.GetCurrentVersion(), ChangeLogMessages));
                }
                else
                {
                    KeyboardNotification.Show("Software Update", "No update available. You are using the latest version.", MessageType.Success);
                }
                // Clearing the flag first makes the close command's condition true again before it
                // is executed.
                _isRunning = false;
                CloseWindowCommand.Execute(null);
            };
        }

        private void NotifyRestart(bool restarting)
        {
            if (restarting)
            {
                KeyboardNotification.Show("Software Update", "Restart required due to an update", MessageType.Information);
                // Restarting goes through the deck view model's command instead of being handled
                // here.
                _deck.RestartApplicationCommand.Execute(null);
            }
        }

        public ICommand CloseWindowCommand { get; set; }

        private void DragWindow(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void UpdateProcessInfo(UpdateProcessInfo info)
        {
            // Progress messages can arrive from the worker's thread, and Invoke runs the control
            // updates on the UI dispatcher, blocking the sender until they finish.
            Application.Current.Dispatcher.Invoke(() =>
            {
                // The bar's range is the total file size and its value is the done-files count.
                UpdateProcessBar.Maximum = info.TotalFileSize;
                UpdateProcessBar.Minimum = 0;
                UpdateProcessBar.Value = info.DoneFiles;
                // For example, version 1.2, process Downloading and file a.dll display as
                // "[1.2]:Downloading ... a.dll".
                UpdateState.Text = $"[{info.PatchVersion}]:{info.UpdateProcess} ... {info.CurrentFile}";
            });
        }
    }
}
