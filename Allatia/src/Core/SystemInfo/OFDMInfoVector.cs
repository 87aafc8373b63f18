using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace ALLATIA.Core.SystemInfo
{
    /// <summary>
    /// The rows of one adaptive modulation table, downlink rows first, with the .amod file that
    /// holds them.
    /// </summary>
    public class OFDMInfoVector : List<OFDMInfo>
    {
        public string Filename { get; set; }
        public string Tablename { get; set; }

        public OFDMInfoVector()
        {
            Filename = "";
            Tablename = "";
        }

        public OFDMInfoVector(string filename, string tablename)
        {
            Filename = filename;
            Tablename = tablename;
        }

        /// <summary>
        /// A copy with the downlink rows first, then the uplink rows, each in increasing required
        /// C/(I+N), so entry 0 is the most robust downlink mode.
        /// </summary>
        public OFDMInfoVector GetDataSorted()
        {
            OFDMInfoVector sorted = new OFDMInfoVector(Filename, Tablename);
            sorted.AddRange(this.OrderBy(info => info.IsUplink).ThenBy(info => info.RequiredCIN));
            return sorted;
        }

        /// <summary>
        /// Index of the active row of the given direction that needs the highest C/(I+N) not above
        /// cin; 0 when no such row exists.
        /// </summary>
        public int GetBestAMODPositionUsingCIN(double cin, bool isUplink)
        {
            int best = 0;
            double bestCin = double.MinValue;
            for (int i = 0; i < Count; i++)
            {
                OFDMInfo info = this[i];
                if (info.Active && info.IsUplink == isUplink && info.RequiredCIN <= cin && info.RequiredCIN > bestCin)
                {
                    best = i;
                    bestCin = info.RequiredCIN;
                }
            }
            return best;
        }

        /// <summary>
        /// Writes the table as an .amod file: a "name",downlinkRows,uplinkRows line, then one CSV
        /// row per entry, downlink rows first. Makes the folder if needed.
        /// </summary>
        public void SaveTable()
        {
            string directory = Path.GetDirectoryName(Filename);
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                Directory.CreateDirectory(directory);

            List<OFDMInfo> down = this.Where(info => !info.IsUplink).ToList();
            List<OFDMInfo> up = this.Where(info => info.IsUplink).ToList();
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("\"" + Tablename + "\"," + down.Count + "," + up.Count);
            foreach (OFDMInfo info in down.Concat(up))
            {
                sb.AppendLine((info.Active ? "Y" : "N") + ",\""
                    + ALLATIABaseObject.EnumToString(info, info.ModulationType, "ModulationType") + "\",\""
                    + ALLATIABaseObject.EnumToString(info, info.CodingRate, "CodingRate") + "\","
                    + info.WimaxRepeatRate + "," + info.RequiredCIN + "," + info.NetUserMbps + "," + info.PowerOffset);
            }
            File.WriteAllText(Filename, sb.ToString());
        }
    }
}
