using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.IO;
using System.Xml.Linq;
using System.Xml;
using System.Security.Permissions;
using System.Collections;
using ALLATIA.Util;
using System.Windows;


namespace ALLATIA.NetworkUtil
{
    /// <summary>
    /// A class to generate an XML file that contains the filenames and checksum for a directory,
    /// used to verify what files need updated.
    /// </summary>
    public static class Manifest
    {
        /// <summary>
        /// Gets the name of the manifest file that will be generated and contains the MD5 hashes of the files in the directory.
        /// </summary>
        public static readonly string ManifestName = "manifest.xml";

        /// <summary>
        /// Checks for the existance of a manifest file in the given directory
        /// </summary>
        /// <param name="directory"></param>
        /// <returns></returns>
        public static bool DirectoryContainsManifest(string directory)
        {
            string path = Path.Combine(directory, ManifestName);
            return File.Exists(path);
        }

        /// <summary>
        /// Generates the manifest (a dictionary of files and checksums) for the specified directory.
        /// </summary>
        /// <param name="directory"></param>
        /// <returns></returns>
        /// 

        static internal XElement GenerateManifest(string directory)
        {
            Dictionary<string, string> manifest = new Dictionary<string, string>();

            // Doubled backslashes are collapsed here as in GetFiles, so the prefix strip matches.
            // For example, "C:\App" and "C:\App\bin\foo.dll" give the key "\bin\foo.dll".
            string dir = directory.Replace(@"\\", @"\");
            foreach (string filename in GetFiles(directory))
            {
                try
                {
                    string sig = GenerateMD5Sum(filename);
                    // e.g. /bin/foo.abc
                    string key = filename.Replace(dir, "");
                    // Add throws on a duplicate key. That error, like any read or hash failure, is
                    // rethrown below as an IOException.
                    manifest.Add(key, sig);
                }
                catch (Exception e)
                {
                    // Only the message survives. The original exception type and stack trace are
                    // lost.
                    throw new IOException(e.Message);
                }
            }

            return DictionaryToXElement(manifest);
        }

        /// <summary>
        /// Get list of folders to check files for from various subfolders
        /// </summary>
        /// <param name="directory"></param>
        /// <returns></returns>
        static private IEnumerable<string> GetFiles(string directory)
        {
            List<string> totalFiles = new List<string>();

            foreach (string folder in Directory.GetDirectories(directory))
            {
                // The remainder must be exactly bin, data or help, so the directory needs a
                // trailing separator. Only top-level files of those folders are listed; subfolders
                // and other folders are skipped.
                string folderType = folder.Replace(directory, "").ToLower();
                switch (folderType)
                {
                    case @"bin":
                    case @"data":
                    case @"help":
                        {
                            foreach (string file in Directory.GetFiles(folder))
                            {
                                totalFiles.Add(file.Replace(@"\\", @"\"));
                            }
                            break;
                        }
                }

            }
            return totalFiles;
        }

        /// <summary>
        /// Returns the base 16 (aka hex) repersentation of the given file.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        /// 
        static private string GenerateMD5Sum(string filename)
        {
            // The 'using' solution from: http://stackoverflow.com/q/3870683/131520
            using (FileStream stream = File.OpenRead(filename))
            {
                using (var md5 = MD5.Create())
                {
                    // MD5 gives 16 bytes. BitConverter writes them as "AB-CD-…", and removing the
                    // dashes leaves 32 uppercase hex characters.
                    return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "");
                }
            }
        }

        /// <summary>
        /// Makes the xml formatted manifest file in the expected place, given the source code directory
        /// </summary>
        /// <param name="sourceDir"></param>
        static internal void MakeManifestForDirectory(String sourceDir)
        {
            FileIOPermission fip = new FileIOPermission(FileIOPermissionAccess.AllAccess, sourceDir);
            // Throws before anything is written if the caller lacks full access to sourceDir.
            fip.Demand();
            // The manifest goes to the temp path, not into sourceDir. GetManifest and
            // ClearManifest use the same location.
            using (XmlWriter xwriter = XmlWriter.Create(Path.Combine(UpdateManager.TempALLATIAPath, ManifestName)))
                GenerateManifest(sourceDir).Save(xwriter);
        }

        /// <summary>
        /// Makes a XML formatted version of the dictionary for communication with the ALLATIA service
        /// </summary>
        /// <param name="dict"></param>
        /// <returns></returns>
        /// 

        static private XElement DictionaryToXElement(Dictionary<string, string> dict)
        {
            // Each entry becomes a File element with Path and Signature children, and an empty
            // dictionary yields an empty root.
            return new XElement("root",
                        from e in dict
                        select new XElement("File",
                                new XElement("Path", e.Key),
                                    new XElement("Signature", e.Value)));
        }

        public static XElement AddModuleInfo(XElement manifest)
        {
            string ModuleInfo = ProgTypeAndOptions.GetProgOptions().ToString();
            XElement xleMods = new XElement("mods", ModuleInfo);
            // Mutates the element passed in and returns that same instance.
            manifest.Add(xleMods);

            return manifest;
        }
        public static void AddFinalResultInfo(XElement manifest)
        {
            string strFinalResult = UpdateManager.LogFinalResult();
            // No UpdateResult element is added when the result is empty or whitespace.
            if (string.IsNullOrWhiteSpace(strFinalResult))
                return;

            XElement xleFinalResult = new XElement("UpdateResult", strFinalResult);
            manifest.Add(xleFinalResult);
        }

    }
}
