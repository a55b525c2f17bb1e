using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using AKUpdater.Data;
using GalraBexCommon.Utilities;

namespace AKUpdater
{
    /// <summary>
    /// Updates the program from the patch.xml at HEAD of the update repository (setting UpdateRaw).
    /// </summary>
    public class Updater
    {
        private static string HeadUrl => ConfigurationManager.AppSettings["UpdateRaw"] + "/HEAD/";

        public string GetCurrentVersion()
        {
            return System.Windows.Forms.Application.ProductVersion;
        }

        /// <summary>
        /// False when the repository can't be read.
        /// </summary>
        public bool IsUpdateAvailable()
        {
            try
            {
                return IsNewer(LoadPatch());
            }
            catch (Exception e)
            {
                DebugLogger.Log("Update check failed: " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Replaces the program's files with those of a newer patch, keeping each replaced file as
        /// "&lt;file&gt;.bak", and returns the patch's changelog; no entries when nothing is newer.
        /// </summary>
        public string[] RunUpdate()
        {
            var patch = LoadPatch();
            if (!IsNewer(patch))
                return new string[0];

            // The program releases what it holds (the serial port) before its files are replaced.
            Mediator<int>.Instance.Notify<Updater>(Process.GetCurrentProcess().Id);

            var info = new UpdateProcessInfo { PatchVersion = (string)patch.Attribute("version"), UpdateProcess = "Downloading" };
            var files = patch.Descendants("File").Select(f => f.Value).ToList();
            byte[][] contents;
            using (var client = new WebClient())
            {
                contents = files.Select(file => client.DownloadData(HeadUrl + file)).ToArray();
            }
            info.TotalFileSize = contents.Sum(content => (long)content.Length);

            info.UpdateProcess = "Installing";
            for (int i = 0; i < files.Count; i++)
            {
                var target = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, files[i]);
                if (File.Exists(target))
                {
                    // A running file can't be overwritten, but it can be moved aside.
                    File.Delete(target + ".bak");
                    File.Move(target, target + ".bak");
                }
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.WriteAllBytes(target, contents[i]);

                info.CurrentFile = files[i];
                info.DoneFiles += contents[i].Length;
                Mediator<UpdateProcessInfo>.Instance.Notify<Updater>(info);
            }

            Mediator<bool>.Instance.Notify<Updater>(true);
            return patch.Descendants("Changelog").Select(change => change.Value).ToArray();
        }

        private XElement LoadPatch()
        {
            using (var client = new WebClient())
            {
                return XDocument.Parse(client.DownloadString(HeadUrl + "patch.xml")).Descendants("Patch").First();
            }
        }

        private bool IsNewer(XElement patch)
        {
            return new Version((string)patch.Attribute("version")) > new Version(GetCurrentVersion());
        }
    }
}
