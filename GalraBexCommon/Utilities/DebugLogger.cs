/*
 * Appends a line "yyyy-MM-dd HH:mm:ss message" to Logs/debug.log beside the executable, creating
 * the folder when needed. A single lock stops calls from different threads of this process from
 * writing at the same time.
 */
using System;
using System.IO;

namespace GalraBexCommon.Utilities
{
    public static class DebugLogger
    {
        private static readonly object _lock = new object();

        /// <summary>
        /// A Logs folder beside the executable.
        /// </summary>
        public static string LogDirectory => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");

        public static void Log(string message)
        {
            lock (_lock)
            {
                Directory.CreateDirectory(LogDirectory);
                File.AppendAllText(Path.Combine(LogDirectory, "debug.log"), $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {message}{Environment.NewLine}");
            }
        }
    }
}
