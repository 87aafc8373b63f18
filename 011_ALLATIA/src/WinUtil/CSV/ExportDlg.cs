using System.Data;

namespace ALLATIA.WinUtil.CSV
{
    /// <summary>
    /// The CSV export dialog of the meters (ALLATIA.Core.Meters.ExportDlg) over a CSV.ColumnMapping.
    /// </summary>
    public class ExportDlg : ALLATIA.Core.Meters.ExportDlg
    {
        public ExportDlg(ColumnMapping mappingParameters, DataTable dataTable, string formTitle)
            : base(mappingParameters, dataTable, formTitle)
        {
        }

        /// <summary>The mapping given, as edited in the dialog.</summary>
        public new ColumnMapping mappingParameters
        {
            get { return (ColumnMapping)base.mappingParameters; }
        }
    }
}
