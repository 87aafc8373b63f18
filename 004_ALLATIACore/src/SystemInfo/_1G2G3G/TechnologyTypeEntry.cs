using System.Collections.Generic;

namespace ALLATIA.Core.SystemInfo._1G2G3G
{
    /// <summary>
    /// One technology of technology_types.dat: its name and the system type number.
    /// </summary>
    public class TechnologyTypeEntry
    {
        public string Name { get; set; }
        public int Type { get; set; }
    }

    /// <summary>
    /// The rows of technology_types.dat, one "name,type" line each; lines that do not parse are
    /// skipped.
    /// </summary>
    public class TechnologyTypeEntries : List<TechnologyTypeEntry>
    {
        public void Read(string[] lines)
        {
            Clear();
            foreach (string line in lines)
            {
                string[] values = line.Split(',');
                int type;
                if (values.Length < 2 || !int.TryParse(values[1].Trim(), out type))
                    continue;
                Add(new TechnologyTypeEntry() { Name = values[0].Trim().Trim('"'), Type = type });
            }
        }
    }
}
