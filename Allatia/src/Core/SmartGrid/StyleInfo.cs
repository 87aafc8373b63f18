/*
 * Holds one set of plotting settings: a colour-by selector, hop, RSSI and router filter switches,
 * an RSSI range, a display size, a label switch, three colour maps and lists of the hop states and
 * routers to display. StyleInfoPair keeps one instance for nodes and one for links. The
 * constructor seeds the hop colour map with five entries valued 0 to 4.
 */
using System.Collections.Generic;
using ALLATIA.Core.ALLATIAColor;

namespace ALLATIA.Core.SmartGrid
{
    /// <summary>
    /// The new homebrew plotting variables, test for backwards compatibility if loaded
    /// and change.
    /// </summary>
    public class StyleInfo
    {

        public int colorby_HOP_RSSI_ROUTER = 1; // display
        
        public bool filter_by_hop;
        public bool filter_by_rssi;
        public bool filter_by_router;
        public int exclusion_scale = 8000;

        public double minRSSI = (double)(-160);//bad signal
        public double maxRSSI = (double)(-60);//strong signal
        public double display_size = (double)8;
        public bool show_label;

        [System.Xml.Serialization.XmlElement("hop_colormap")]
        public ALLATIAColorMap hop_colormap = new ALLATIAColorMap();
        [System.Xml.Serialization.XmlElement("rssi_colormap")]
        public ALLATIAColorMap rssi_colormap = new ALLATIAColorMap();
        [System.Xml.Serialization.XmlElement("router_colormap")]
        public ALLATIAColorMap router_colormap = new ALLATIAColorMap();

        public List<int> displayedHopStates = new List<int>();
        public List<string> displayedRouters = new List<string>();

        public StyleInfo()
        {
            hop_colormap = new ALLATIAColorMap();
            // Five entries are added first, so get(i) in the next loop finds one at each index 0
            // to 4. Each entry is written back by index after its Value is set, and ResetColors is
            // then called over that same 0 to 4 range.
            for (int i = 0; i < 5; i++)
                hop_colormap.add(new ALLATIAColorMapEntry());
            for (int i = 0; i < 5; i++)
            {
                ALLATIAColorMapEntry entry = hop_colormap.get(i);
                entry.Value = i;
                hop_colormap.ColorMapEntry[i] = entry;
            }
            hop_colormap.ResetColors(0, 4);
        }
    }
}
