using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ALLATIA.Util
{
    /// <summary>
    /// Reads an ini file ([section] lines and key=value lines; ';' starts a comment line).
    /// Section and key names are compared without regard to case.
    /// </summary>
    public class IniParser
    {
        private readonly Dictionary<string, Dictionary<string, string>> m_Sections =
            new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, List<string>> m_KeyOrder =
            new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>A missing file reads as empty.</summary>
        public IniParser(string iniPath)
        {
            if (!File.Exists(iniPath))
                return;
            string section = "";
            foreach (string raw in File.ReadAllLines(iniPath))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith(";"))
                    continue;
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    section = line.Substring(1, line.Length - 2).Trim();
                    continue;
                }
                int eq = line.IndexOf('=');
                if (eq < 0)
                    continue;
                Set(section, line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim());
            }
        }

        private void Set(string section, string key, string value)
        {
            if (!m_Sections.ContainsKey(section))
            {
                m_Sections[section] = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                m_KeyOrder[section] = new List<string>();
            }
            if (!m_Sections[section].ContainsKey(key))
                m_KeyOrder[section].Add(key);
            m_Sections[section][key] = value;
        }

        /// <summary>The value, or "" when the section or key is missing.</summary>
        public string GetSetting(string section, string key)
        {
            Dictionary<string, string> keys;
            string value;
            if (m_Sections.TryGetValue(section, out keys) && keys.TryGetValue(key, out value))
                return value;
            return "";
        }

        /// <summary>The keys of a section, in file order.</summary>
        public string[] EnumSection(string section)
        {
            List<string> keys;
            if (m_KeyOrder.TryGetValue(section, out keys))
                return keys.ToArray();
            return new string[0];
        }

        /// <summary>
        /// Writes key=value into the section of the file, as the Windows profile API does: a null
        /// key deletes the section, a null value deletes the key. The file and section are made
        /// when missing.
        /// </summary>
        public static bool WritePrivateProfileString(StringBuilder section, StringBuilder key, StringBuilder value, StringBuilder file)
        {
            string path = file.ToString();
            List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
            string sectionName = section.ToString();
            int start = -1;
            int end = lines.Count;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (!line.StartsWith("[") || !line.EndsWith("]"))
                    continue;
                if (start >= 0)
                {
                    end = i;
                    break;
                }
                if (string.Equals(line.Substring(1, line.Length - 2).Trim(), sectionName, StringComparison.OrdinalIgnoreCase))
                    start = i;
            }

            if (key == null)
            {
                if (start >= 0)
                    lines.RemoveRange(start, end - start);
            }
            else
            {
                if (start < 0)
                {
                    if (value == null)
                        return true;
                    lines.Add("[" + sectionName + "]");
                    start = lines.Count - 1;
                    end = lines.Count;
                }
                int found = -1;
                for (int i = start + 1; i < end; i++)
                {
                    int eq = lines[i].IndexOf('=');
                    if (eq > 0 && string.Equals(lines[i].Substring(0, eq).Trim(), key.ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        found = i;
                        break;
                    }
                }
                if (value == null)
                {
                    if (found >= 0)
                        lines.RemoveAt(found);
                }
                else if (found >= 0)
                    lines[found] = key + "=" + value;
                else
                    lines.Insert(end, key + "=" + value);
            }

            string dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);
            File.WriteAllLines(path, lines.ToArray());
            return true;
        }
    }
}
