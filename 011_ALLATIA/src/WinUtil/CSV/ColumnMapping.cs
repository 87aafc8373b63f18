using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using ALLATIA.Core.Meters;
using ColumnAssignment = ALLATIA.Core.Meters.ColumnMapping;

namespace ALLATIA.WinUtil.CSV
{
    /// <summary>
    /// The column assignments of a CSV file with its header flag: the mesh-meter
    /// FileColumnMappingParameters, enumerable as its assignments. Saved in the same XML form.
    /// </summary>
    public class ColumnMapping : FileColumnMappingParameters, IEnumerable<ColumnAssignment>
    {
        public void ReplaceList(List<ColumnAssignment> assignments)
        {
            ColumnMappingParams = new BindingList<ColumnAssignment>(assignments);
        }

        public bool Remove(ColumnAssignment assignment)
        {
            return ColumnMappingParams.Remove(assignment);
        }

        public IEnumerator<ColumnAssignment> GetEnumerator()
        {
            return ColumnMappingParams.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>Null when the file is missing or unreadable.</summary>
        public static new ColumnMapping ReadXML(string path)
        {
            FileColumnMappingParameters parameters = FileColumnMappingParameters.ReadXML(path);
            if (parameters == null)
                return null;
            ColumnMapping mapping = new ColumnMapping();
            mapping.AdoptValues(parameters);
            return mapping;
        }

        public new bool WriteXML(string path)
        {
            FileColumnMappingParameters parameters = new FileColumnMappingParameters();
            parameters.AdoptValues(this);
            return parameters.WriteXML(path);
        }
    }
}
