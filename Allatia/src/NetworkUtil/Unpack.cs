using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;

namespace ALLATIA.NetworkUtil
{
    /// <summary>
    /// Unpacks a downloaded update.
    /// </summary>
    public static class Unpack
    {
        /// <summary>
        /// Extracts the zip into extractDir and checks the files against the manifest it carries;
        /// false when a file is missing or its checksum differs.
        /// </summary>
        public static bool UnpackUpdate(string zipPath, string extractDir)
        {
            if (Directory.Exists(extractDir))
                Directory.Delete(extractDir, true);
            ZipFile.ExtractToDirectory(zipPath, extractDir);

            string manifestPath = Path.Combine(extractDir, Manifest.ManifestName);
            if (!File.Exists(manifestPath))
                return true;
            var sums = Manifest.GenerateManifest(extractDir + Path.DirectorySeparatorChar).Elements("File")
                .ToDictionary(f => (string)f.Element("Path"), f => (string)f.Element("Signature"));
            string sum;
            return XElement.Load(manifestPath).Elements("File")
                .All(f => sums.TryGetValue((string)f.Element("Path"), out sum) && sum == (string)f.Element("Signature"));
        }
    }
}
