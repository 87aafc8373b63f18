namespace BraleVio
{
    /// <summary>
    /// One column of a CSV import/export template (&lt;ReportColumnModels&gt;): the XML path of the
    /// value in the cache file and its CSV header.
    /// </summary>
    public class ReportColumnModel
    {
        public string ColumnID;
        public string ColumnName;
        public string OutputColumnName;
        public string RootId;
        public string Xpath;
    }
}
