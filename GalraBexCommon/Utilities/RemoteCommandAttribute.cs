using System;
using GalraBexCommon.Enums;

namespace GalraBexCommon.Utilities
{
    /// <summary>
    /// Marks a command property as the one that runs for a remote command.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class RemoteCommandAttribute : Attribute
    {
        public RemoteCommandAttribute(RemoteCommands command)
        {
            Command = command;
        }

        public RemoteCommands Command { get; }
    }
}
