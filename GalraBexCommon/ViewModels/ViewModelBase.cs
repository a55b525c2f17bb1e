using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using GalraBexCommon.Enums;
using GalraBexCommon.Utilities;

namespace GalraBexCommon.ViewModels
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// A delay of 0 runs the tasks once, in order, on a worker thread; a positive delay runs
        /// them every delay seconds, first after one delay, for the life of the program. A task
        /// that throws is logged and the others go on.
        /// </summary>
        protected void ScheduleTasks(int delay, bool vLongTask, params Action[] tasks)
        {
            Task.Factory.StartNew(async () =>
            {
                do
                {
                    await Task.Delay(TimeSpan.FromSeconds(delay));
                    foreach (var task in tasks)
                    {
                        try
                        {
                            task();
                        }
                        catch (Exception e)
                        {
                            DebugLogger.Log("Scheduled task failed: " + e);
                        }
                    }
                } while (delay > 0);
            }, vLongTask ? TaskCreationOptions.LongRunning : TaskCreationOptions.None);
        }

        /// <summary>
        /// Executes, on the dispatcher, each command of target marked with the remote command.
        /// </summary>
        protected void ExecuteRemoteCommand(RemoteCommands command, object target)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                foreach (var property in target.GetType().GetProperties())
                {
                    if (property.GetCustomAttribute<RemoteCommandAttribute>()?.Command == command
                        && property.GetValue(target) is ICommand remoteCommand
                        && remoteCommand.CanExecute(null))
                    {
                        remoteCommand.Execute(null);
                    }
                }
            });
        }
    }
}
