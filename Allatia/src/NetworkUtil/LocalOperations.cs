using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Runtime.InteropServices;

namespace ALLATIA.NetworkUtil
{
    internal class LocalOperations
    {
        #region System Calls and Operations

        /// <summary>
        /// Writes to .ini file.
        /// </summary>
        /// <param name="appName">StringBuilder</param>
        /// <param name="keyName">StringBuilder</param>
        /// <param name="value">StringBuilder</param>
        /// <param name="fileName">StringBuilder</param>
        [DllImport("Kernel32.dll")]
        public static extern void WritePrivateProfileString(StringBuilder appName, StringBuilder keyName, StringBuilder value, StringBuilder fileName);

        #endregion

        /// <summary>
        /// Given a valid stream from the server, we read it until there are no bytes left
        /// and write out each byte to disk in 64k increments
        /// </summary>
        /// <param name="saveFile">A stream filled from the server</param>
        /// <param name="localFilePath">The local path where we want to save the file</param>
        static internal void SaveStreamToDisk(Stream saveFile, string localFilePath)
        {
            if (saveFile == null)
                return;

            // FileMode.Create truncates any existing file at this path. A null stream returns
            // above, so no file is created or emptied in that case.
            using (var destinationStream = new FileStream(localFilePath, FileMode.Create))
            {

                var b = new byte[65536];
                // Read may return fewer than 64k bytes. Only bytesRead bytes are written each
                // pass, and the loop ends when Read returns 0 at end of stream.
                var bytesRead = saveFile.Read(b, 0, 65536);
                while (bytesRead > 0)
                {
                    destinationStream.Write(b, 0, bytesRead);
                    bytesRead = saveFile.Read(b, 0, 65536);
                }
            }
        }

        static internal bool RemoveLocalFolders()
        {
            // Only a file at this path is removed, and the method returns true whether or not one
            // existed.
            if (File.Exists(UpdateManager.ArchiveExtractionPath))
                File.Delete(UpdateManager.ArchiveExtractionPath);

            return true;
        }

        /// <summary>
        /// Sets the reminder date of the *.ini file.
        /// </summary>
        /// <param name="remindMeOn"></param>
        /// <returns></returns>
        public static bool SetRemindMeDate(DateTime remindMeOn)
        {
            //make sure the ini file resides with the other ALLATIA ini files
            var file = new StringBuilder(Path.Combine(Util.DataPath.CommonDir, "config", "allatia.ini"));
            var section = new StringBuilder("Updater");
            var key = new StringBuilder("remindMe");
            var value = new StringBuilder();
            try
            {
                // Date drops the time of day, so only month, day and four-digit year reach the ini
                // value.
                value.Append(remindMeOn.Date.ToString("MM/dd/yyyy"));
                WritePrivateProfileString(section, key, value, file);
                return true;
            }
            catch (Exception)
            {
                // The import returns void, so a failed write is not detected. True only means no
                // exception was thrown.
                return false;
            }
        }

        #region Manifest File Functions

        static internal XElement GetManifest()
        {
            string manifestPath = Path.Combine(UpdateManager.TempALLATIAPath, Manifest.ManifestName);
            // A missing manifest is generated from the install directory into the temp path, so
            // the read below finds it there.
            if (!File.Exists(manifestPath))
                ALLATIA.NetworkUtil.Manifest.MakeManifestForDirectory(Util.DataPath.GetInstallDir(false));

            using (XmlReader xreader = XmlReader.Create(manifestPath))
                return XElement.Load(xreader);
        }

        internal static bool ClearManifest()
        {
            var path = Path.Combine(UpdateManager.TempALLATIAPath, Manifest.ManifestName);

            // False means there was no manifest to delete, not that a delete failed.
            if (File.Exists(path))
            {
                File.Delete(path);
                return true;
            }

            return false;
        }

        #endregion
    }
}
