using System;
using System.Globalization;
using System.IO;
using System.Xml.Linq;
using ALLATIA.NetworkUtil.ALLATIAService;
using ALLATIA.Util;

namespace ALLATIA.NetworkUtil
{
    /// <summary>
    /// Entry of the frame's maintenance check: asks the update server whether this serial may
    /// update (the server decides the maintenance entitlement) and keeps the state of a download.
    /// The server address is [Updater] serverAddress of allatia.ini when set.
    /// </summary>
    public static class UpdateManager
    {
        private static string finalResult = "";

        /// <summary>Folder of the manifest, the downloaded zip and its extracted files.</summary>
        public static string TempALLATIAPath
        {
            get { return Path.Combine(Path.GetTempPath(), "ALLATIAUpdate"); }
        }

        public static string ZipArchivePath
        {
            get { return Path.Combine(TempALLATIAPath, "update.zip"); }
        }

        public static string ArchiveExtractionPath
        {
            get { return Path.Combine(TempALLATIAPath, "update"); }
        }

        public static bool DownloadInProgress { get; set; }

        public static bool InstallUpdatesOnApplicationClose { get; set; }

        /// <summary>Raised when a downloaded update has been unpacked.</summary>
        public static event EventHandler RaiseDownloadCompleted;

        /// <summary>
        /// Checks with the server, unless the user set a reminder date still to come and did not
        /// ask, or a download is already running.
        /// </summary>
        public static void CheckInMaintenance(short serial, bool userAsked)
        {
            IniParser ini = new IniParser(Path.Combine(DataPath.CommonDir, "config", "allatia.ini"));
            string serverAddress = ini.GetSetting("Updater", "serverAddress");
            if (!string.IsNullOrWhiteSpace(serverAddress))
                NetworkOperations.ServerAddress = serverAddress;

            DateTime remindOn;
            if (!userAsked && DateTime.TryParseExact(ini.GetSetting("Updater", "remindMe"), "MM/dd/yyyy", null, DateTimeStyles.None, out remindOn) && DateTime.Now < remindOn)
                return;
            if (DownloadInProgress)
                return;

            ALLATIAProduct product = ProgTypeAndOptions.IsSignalPro() ? ALLATIAProduct.SignalPro : ALLATIAProduct.Signal;
            Directory.CreateDirectory(TempALLATIAPath);
            XElement manifest = LocalOperations.GetManifest();
            Manifest.AddModuleInfo(manifest);
            Manifest.AddFinalResultInfo(manifest);
            NetworkOperations.CheckServerForUpdates(serial, product, manifest, userAsked);
        }

        /// <summary>
        /// Ends a failed download: nothing is installed and the reason goes to the server with the
        /// next check.
        /// </summary>
        public static void ResetProcessingOptions(string message)
        {
            DownloadInProgress = false;
            InstallUpdatesOnApplicationClose = false;
            LogFinalResult(message);
        }

        public static void LogFinalResult(string message)
        {
            finalResult = message;
        }

        public static string LogFinalResult()
        {
            return finalResult;
        }

        public static void OnRaiseDownloadCompleted(EventArgs e)
        {
            EventHandler handler = RaiseDownloadCompleted;
            if (handler != null)
                handler(null, e);
        }
    }
}
