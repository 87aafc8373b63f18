using System.IO;

namespace ALLATIA.Util
{
    /// <summary>
    /// The selected smart-grid configuration of the project: its name (the first line of the
    /// selection file) and its meters file (the second line).
    /// </summary>
    public class SmartGridConfiguration
    {
        const string DEFAULT_CONFIGURATION = "standard";

        public string ConfigurationName;
        public string MetersFilePath;

        public SmartGridConfiguration(string configurationName, string metersFilePath)
        {
            ConfigurationName = configurationName;
            MetersFilePath = metersFilePath;
        }

        /// <summary>The configuration's folder in the project's smart-grid folder.</summary>
        public string GetSmartGridConfigurationDirectory()
        {
            return Path.Combine(DataPath.GetSmartGridDir(), ConfigurationName);
        }

        /// <summary>The selection of the current project; "standard" when none is saved.</summary>
        public static SmartGridConfiguration ReadFromFile()
        {
            SmartGridConfiguration config = new SmartGridConfiguration(DEFAULT_CONFIGURATION, "");
            string path = DataPath.GetSmartGridConfigurationSelectionPath();
            if (File.Exists(path))
            {
                string[] lines = File.ReadAllLines(path);
                if (lines.Length > 0 && lines[0].Trim() != "")
                    config.ConfigurationName = lines[0].Trim();
                if (lines.Length > 1)
                    config.MetersFilePath = DataPath.Detoken(lines[1].Trim());
            }
            return config;
        }

        public void WriteToFile()
        {
            string path = DataPath.GetSmartGridConfigurationSelectionPath();
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, new string[] { ConfigurationName, DataPath.Tokenize(MetersFilePath ?? "") });
        }
    }
}
