using System.Collections.Generic;
using BraleVio.Query;

namespace BraleVio.Studies.Link
{
    /// <summary>
    /// Print/PDF report set-up of the link study: the query report set-up with the link study's
    /// four tables, in the order of the print string list (the two link ends, then the link
    /// statistics and performance).
    /// </summary>
    public class LinkPrintReportSetupDlg : QueryPrintReportSetupDlg
    {
        public LinkPrintReportSetupDlg(string titleStr, bool landscape, bool displayDate, bool displayLogo, bool logoIsAvailable,
            string filePath, List<bool> tableEnabledList, List<List<KeyValuePair<string, bool>>> reportList)
            : base(titleStr, landscape, false, displayDate, displayLogo, logoIsAvailable, filePath,
                  new List<string> { "Transmitter", "Receiver", "Link Statistics", "Link Performance" }, tableEnabledList, reportList)
        {
            Text = "Link Study Report Setup";
        }
    }
}
