/*
 * Describes one building material as a single-layer dielectric and renders it as a material block
 * for the ray-tracing input. getMaterialStrings loads a materials file, evaluates the materials at
 * one frequency and emits one block per material id in order from 1 to the material count.
 */
using System.Collections.Generic;
using allatia.materials;

namespace ALLATIA.Core.FileIO.Export.Remcom
{
    /// <summary>
    /// Class that defines a building's material properties
    /// </summary>
    public class RemMaterial
    {
        public int matType;
        public string label;
        public double conductivity = 0.01;
        public double permittivity = 6.0;
        public double roughness;
        public double thickness = 0.3;

        public RemMaterial(int _matType, string _label,
            double _conductivity, double _permittivity,
            double _roughness, double _thickness)
        {
            matType = _matType;
            label = _label;
            conductivity = _conductivity;
            permittivity = _permittivity;
            roughness = _roughness;
            thickness = _thickness;
        }

        /// <summary>
        /// Keeps the field defaults of conductivity 0.01, permittivity 6.0, thickness 0.3,
        /// roughness 0 and a null label until the caller sets them.
        /// </summary>
        public RemMaterial(int _matType)
        {
            matType = _matType;
        }

        /// <summary>
        /// Numbers use the invariant culture and a format without a required integer digit, so
        /// values below one lose their leading zero: 0.005 becomes .00500.
        /// </summary>
        public List<string> getRemStringList()
        {
            string format = "####.00000";
            List<string> sL = new List<string>();
            sL.Add("begin_<Material> " + label);
            sL.Add("description " + label);
            sL.Add("Material " + matType);
            sL.Add("LayeredDielectric");

            sL.Add("nLayers 1");
            sL.Add("begin_<DielectricLayer> ");
            sL.Add("conductivity " + conductivity.ToString(format, System.Globalization.CultureInfo.InvariantCulture));
            sL.Add("permittivity " + permittivity.ToString(format, System.Globalization.CultureInfo.InvariantCulture));
            sL.Add("roughness " + roughness.ToString(format, System.Globalization.CultureInfo.InvariantCulture));
            sL.Add("thickness " + thickness.ToString(format, System.Globalization.CultureInfo.InvariantCulture));
            sL.Add("end_<DielectricLayer>");
            sL.Add("end_<Material>");
            return sL;
        }

        public static List<string> getMaterialStrings(string matFile, double frequency)
        {
            List<string> sL = new List<string>();
            BuildingMaterials buildingMaterials = new BuildingMaterials(matFile);
            BuildingMaterialsAtFreq bmAtFreq =
                buildingMaterials.getBuildingMaterialsAtFreq(frequency);
            // Material ids must run contiguously from 1 to Count, since each id is looked up in
            // both the frequency table and the base materials.
            for (int i = 1; i <= buildingMaterials.Count; i++)
            {
                RemMaterial remMaterial = new RemMaterial(i);
                MaterialAtFreq m = bmAtFreq.getByMaterialId(i);
                Material m1 = buildingMaterials.getByMaterialId(i);
                remMaterial.permittivity = m.Permittivity;
                // Conductivity is scaled by 0.001 before output, so a value of 5 from the
                // frequency table is written as .00500.
                remMaterial.conductivity = m.Conductivity * 0.001;
                remMaterial.roughness = m1.Deltah;
                remMaterial.thickness = m1.Thickness;
                remMaterial.label = m.materialName;
                sL.AddRange(remMaterial.getRemStringList());
            }
            return sL;
        }
    }
}
