using System.Collections.Generic;
using System.Data;
using ALLATIA.Core.Meters;

namespace ALLATIA.WinUtil.CSV
{
    /// <summary>
    /// The CSV import dialog of the meters (ALLATIA.Core.Meters.ImportDlg) over a CSV.ColumnMapping.
    /// </summary>
    public class ImportDlg<T> : ALLATIA.Core.Meters.ImportDlg<T>
    {
        public new delegate bool ImportDelegate(DataTable dt, ColumnMapping mappingParameters, out List<T> results, out string message);

        public ImportDlg(ColumnMapping mappingParameters, ImportDelegate importDelegate, string formTitle, string browseCaption, string defaultPath)
            : base(mappingParameters,
                   (DataTable dt, FileColumnMappingParameters parameters, out List<T> results, out string message) =>
                       importDelegate(dt, (ColumnMapping)parameters, out results, out message),
                   formTitle, browseCaption, defaultPath)
        {
        }

        /// <summary>The mapping given, as edited in the dialog.</summary>
        public new ColumnMapping mappingParameters
        {
            get { return (ColumnMapping)base.mappingParameters; }
        }
    }
}
