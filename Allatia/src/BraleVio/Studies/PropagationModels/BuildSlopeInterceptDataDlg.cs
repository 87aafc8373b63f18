using System.Collections.Generic;
using System.Windows.Forms;
using ALLATIA.Core;
using ALLATIA.WinUtil;

namespace BraleVio.Studies.PropagationModels
{
    /// <summary>
    /// Choices made before slope-intercept data is built from a measurement file.
    /// </summary>
    public class BuildSlopeInterceptDataDlg
    {
        /// <summary>
        /// Lets the user pick the server of a ZK CellTest file whose rows are used ("(all)" keeps
        /// every row). Cancel, or a file without servers, keeps the current filter.
        /// </summary>
        public static string SelectFilterForZKFile(string filename, string currentFilter)
        {
            List<string> servers = MeasurementData.GetServersForZKFile(filename);
            if (servers.Count == 0)
                return currentFilter;
            UserListSelection selection = new UserListSelection(servers, "Choose the server whose measurements are used",
                System.Math.Max(0, servers.IndexOf(currentFilter)));
            selection.Text = "ZK CellTest server filter";
            if (selection.ShowDialog() != DialogResult.OK)
                return currentFilter;
            return selection.GetSelectedString();
        }
    }
}
