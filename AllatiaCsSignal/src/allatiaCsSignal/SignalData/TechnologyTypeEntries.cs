using System;
using System.Collections.Generic;
using System.Globalization;

namespace allatiaCsSignal.SignalData
{
    /// <summary>A radio technology (system type): its code and name.</summary>
    public class TechnologyTypeEntry
    {
        public int Type;
        public string Name = "";
    }

    /// <summary>The technology types file: one "code,name" line per technology ('#' comments).</summary>
    public class TechnologyTypeEntries : List<TechnologyTypeEntry>
    {
        public void Read(string[] lines)
        {
            Clear();
            foreach (string raw in lines)
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                int comma = line.IndexOf(',');
                if (comma < 0)
                    throw new FormatException("technology type line without a name: " + line);
                Add(new TechnologyTypeEntry { Type = int.Parse(line.Substring(0, comma).Trim(), CultureInfo.InvariantCulture), Name = line.Substring(comma + 1).Trim() });
            }
        }
    }
}
