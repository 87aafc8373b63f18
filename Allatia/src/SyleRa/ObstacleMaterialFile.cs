using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace SyleRa
{
    /// <summary>
    /// The wall-material type file of the building database: one "MATERIAL,type,name,roughness
    /// (m),thickness (m)" line per material, followed by its "DATA,frequency (MHz),conductivity
    /// (mS/m),permittivity,attenuation (dB)" lines. Numbers use the invariant culture.
    /// </summary>
    public class ObstacleMaterialFile
    {
        public static double MIN_FREQUENCY = 30;
        public static double MAX_FREQUENCY = 100000;
        public static double MIN_THICKNESS = 0.001;
        public static double MAX_THICKNESS = 10;
        public static double MIN_DELTA_H = 0;
        public static double MAX_DELTA_H = 10;
        public static double MIN_ATTENUATION = 0;
        public static double MAX_ATTENUATION = 200;
        public static double MIN_CONDUCTIVITY = 0;
        public static double MAX_CONDUCTIVITY = 100000;
        public static double MIN_PERMITTIVITY = 1;
        public static double MAX_PERMITTIVITY = 100;

        private const string WALL = "Wall";
        private string m_Filename = "";
        private Dictionary<string, List<Material>> m_Types = new Dictionary<string, List<Material>>();

        public string Filename
        {
            get { return m_Filename; }
        }

        public ObstacleMaterialFile(string filename)
        {
            m_Filename = filename;
            m_Types[WALL] = new List<Material>();
            Material material = null;
            foreach (string line in File.ReadAllLines(filename))
            {
                string[] fields = line.Split(',');
                if (fields[0].Trim() == "MATERIAL" && fields.Length >= 5)
                {
                    material = new Material();
                    material.Name = fields[2].Trim();
                    material.Roughness = ToDouble(fields[3]);
                    material.Thickness = ToDouble(fields[4]);
                    string type = fields[1].Trim();
                    if (!m_Types.ContainsKey(type))
                    {
                        m_Types[type] = new List<Material>();
                    }
                    m_Types[type].Add(material);
                }
                else if (fields[0].Trim() == "DATA" && fields.Length >= 5 && material != null)
                {
                    material.AddRow(ToDouble(fields[1]), ToDouble(fields[2]), ToDouble(fields[3]), ToDouble(fields[4]));
                }
            }
        }

        private static double ToDouble(string field)
        {
            return double.Parse(field.Trim(), CultureInfo.InvariantCulture);
        }

        private static string ToText(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The lists are the file's own: edits made to them are what the file writes. Always holds
        /// "Wall".
        /// </summary>
        public Dictionary<string, List<Material>> GetObstacleMaterialTypes()
        {
            return m_Types;
        }

        /// <summary>
        /// The wall types that have no data row, by their row in the wall list.
        /// </summary>
        public Dictionary<int, Material> Validate()
        {
            Dictionary<int, Material> invalidTypes = new Dictionary<int, Material>();
            List<Material> walls = m_Types[WALL];
            for (int i = 0; i < walls.Count; i++)
            {
                if (walls[i].DataRows.Count == 0)
                {
                    invalidTypes.Add(i, walls[i]);
                }
            }
            return invalidTypes;
        }

        /// <summary>
        /// Asks for a file name, then writes to it when bWrite is true; the new name is kept.
        /// </summary>
        public bool SaveAs(bool bWrite)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.FileName = m_Filename;
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return false;
            }
            m_Filename = dlg.FileName;
            return !bWrite || WriteMaterialFile();
        }

        public bool WriteMaterialFile()
        {
            if (m_Filename == "")
            {
                return SaveAs(true);
            }
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, List<Material>> type in m_Types)
            {
                foreach (Material material in type.Value)
                {
                    lines.Add("MATERIAL," + type.Key + "," + material.Name + "," + ToText(material.Roughness) + "," + ToText(material.Thickness));
                    foreach (Material.Data data in material.DataRows)
                    {
                        lines.Add("DATA," + ToText(data.Frequency) + "," + ToText(data.Conductivity) + "," + ToText(data.Permittivity) + "," + ToText(data.Attenuation));
                    }
                }
            }
            File.WriteAllLines(m_Filename, lines);
            return true;
        }
    }
}
