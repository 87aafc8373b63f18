using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace allatia.materials
{
    /// <summary>One building material at one frequency.</summary>
    public class MaterialAtFreq
    {
        public int materialId;
        public string materialName;
        public double FreqMhz;
        public double Permittivity;
        /// <summary>mS/m.</summary>
        public double Conductivity;
    }

    public class Material
    {
        public int materialId;
        public string materialName;
        /// <summary>Surface roughness, m.</summary>
        public double Deltah;
        /// <summary>Wall thickness, m.</summary>
        public double Thickness;
        public readonly List<MaterialAtFreq> ByFreq = new List<MaterialAtFreq>();
    }

    public class BuildingMaterialsAtFreq : Dictionary<int, MaterialAtFreq>
    {
        public MaterialAtFreq getByMaterialId(int id)
        {
            return this[id];
        }
    }

    /// <summary>
    /// The material characteristics file: rows "id, name, roughness m, thickness m, frequency
    /// MHz, relative permittivity, conductivity mS/m" ('#' comments), several rows per material
    /// at different frequencies.
    /// </summary>
    public class BuildingMaterials
    {
        private readonly SortedDictionary<int, Material> materials = new SortedDictionary<int, Material>();

        public BuildingMaterials(string fileName)
        {
            foreach (string raw in File.ReadAllLines(fileName))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                string[] f = line.Split(',');
                int id = int.Parse(f[0].Trim(), CultureInfo.InvariantCulture);
                Material m;
                if (!materials.TryGetValue(id, out m))
                    materials[id] = m = new Material { materialId = id, materialName = f[1].Trim(), Deltah = D(f[2]), Thickness = D(f[3]) };
                m.ByFreq.Add(new MaterialAtFreq { materialId = id, materialName = m.materialName, FreqMhz = D(f[4]), Permittivity = D(f[5]), Conductivity = D(f[6]) });
            }
        }

        public int Count { get { return materials.Count; } }

        public Material getByMaterialId(int id)
        {
            return materials[id];
        }

        /// <summary>Each material's row nearest the frequency.</summary>
        public BuildingMaterialsAtFreq getBuildingMaterialsAtFreq(double freqMhz)
        {
            var result = new BuildingMaterialsAtFreq();
            foreach (Material m in materials.Values)
                result[m.materialId] = m.ByFreq.OrderBy(r => Math.Abs(r.FreqMhz - freqMhz)).First();
            return result;
        }

        private static double D(string s)
        {
            return double.Parse(s, CultureInfo.InvariantCulture);
        }
    }
}
