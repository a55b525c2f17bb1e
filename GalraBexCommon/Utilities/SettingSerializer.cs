using System;
using System.IO;
using System.Runtime.Serialization;
using GalraBexCommon.Interfaces;

namespace GalraBexCommon.Utilities
{
    /// <summary>
    /// Keeps DataContract XML files in a folder named after the application under the user's
    /// application-data folder.
    /// </summary>
    public class SettingSerializer<T> : ISettingSerializer<T>
    {
        private readonly string _appName;

        public SettingSerializer(string appName)
        {
            _appName = appName;
        }

        public string GetBasePath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), _appName);
        }

        /// <summary>
        /// Gives default(T) for a missing or unreadable file. The whole file is read before it is
        /// parsed, because setters of T may save while they are being read.
        /// </summary>
        public T LoadSettings(string file)
        {
            try
            {
                using (var stream = new MemoryStream(File.ReadAllBytes(Path.Combine(GetBasePath(), file))))
                {
                    return (T)new DataContractSerializer(typeof(T)).ReadObject(stream);
                }
            }
            catch (Exception e)
            {
                DebugLogger.Log($"Could not load {file}: {e.Message}");
                return default(T);
            }
        }

        /// <summary>
        /// Serializes into memory first, because getters of T may save while they are being written.
        /// </summary>
        public void SaveSettings(T value, string file)
        {
            using (var stream = new MemoryStream())
            {
                new DataContractSerializer(typeof(T)).WriteObject(stream, value);
                Directory.CreateDirectory(GetBasePath());
                File.WriteAllBytes(Path.Combine(GetBasePath(), file), stream.ToArray());
            }
        }
    }
}
