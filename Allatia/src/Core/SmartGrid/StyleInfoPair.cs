/*
 * Groups the node and link StyleInfo with the status, MIF and meter-type symbol lists, and saves
 * or loads the whole set as one XML document. use_nodes decides which of the two styles
 * getActiveStyle and SetActiveStyle act on. Loading reads the file if it exists and upgrades data
 * older than version 8.2 through VersionBumpIfNeeded. It then fills in default MIF symbols and the
 * ten status symbols when they are missing. The longer LoadAction overload also aligns
 * MeterTypeSymbols with the caller's meter types and passes a size to ExtendIfNeeded on each
 * colour map.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using System.Linq;
using ALLATIA.Core.ALLATIAColor;

namespace ALLATIA.Core.SmartGrid
{
    public class StyleInfoPair
    {
        /// <summary>
        /// Anything below 8.2 is migrated on load. That includes 0, which a file without this
        /// element leaves in place.
        /// </summary>
        public double version; // version of this information
        public bool use_nodes = true;

        public StyleInfo nodeStyle = new StyleInfo();
        public StyleInfo linkStyle = new StyleInfo();

        /// <summary>
        /// DisplayStates and CapacityLimitedDisplayStates are older per-state lists.
        /// VersionBumpIfNeeded merges them into StatusSymbols and then empties them.
        /// </summary>
        public List<StatusDisplay> DisplayStates = new List<StatusDisplay>();
        public List<StatusDisplay> CapacityLimitedDisplayStates = new List<StatusDisplay>();
        public List<StatusDisplay> StatusSymbols = new List<StatusDisplay>();
        public List<MifSymbol> mif_symbols = new List<MifSymbol>();
        public List<MeterTypeSymbol> MeterTypeSymbols = new List<MeterTypeSymbol>();

        /// <summary>
        /// Node markers default to size 8 and link markers to 1. XmlSerializer runs this
        /// constructor before reading, so saved values replace these defaults.
        /// </summary>
        public StyleInfoPair()
        {
            nodeStyle.display_size = 8;
            linkStyle.display_size = 1;
        }

        public StyleInfo getActiveStyle()
        {
            if (use_nodes) return nodeStyle;
            return linkStyle;
        }

        /// <summary>
        /// Replaces whichever style use_nodes selects at the time of the call, so SetStyleNodes or
        /// SetStyleLinks must be called first to pick the target.
        /// </summary>
        public void SetActiveStyle(StyleInfo si)
        {
            if (use_nodes) nodeStyle = si;
            else linkStyle = si;
        }

        public void SetStyleNodes()
        {
            use_nodes = true;
        }

        public void SetStyleLinks()
        {
            use_nodes = false;
        }

        [XmlIgnore]
        public System.Drawing.Color RepeaterCreateOuter { get; set; }
        [XmlIgnore]
        public System.Drawing.Color RepeaterCreateInner { get; set; }
        /// <summary>
        /// The repeater colours are saved as integers. A pair whose colours were never set saves 0
        /// and loads back as opaque black, because the setter forces alpha to 255.
        /// </summary>
        [XmlElement("RepeaterOuterColor")]
        public int Argb1
        {
            get { return (RepeaterCreateOuter.ToArgb()); }
            set
            {
                System.Drawing.Color c = System.Drawing.Color.FromArgb(value);
                RepeaterCreateOuter = System.Drawing.Color.FromArgb(255, c);
            }

        }//externalize color
        [XmlElement("RepeaterInnerColor")]
        public int Argb2
        {
            get { return (RepeaterCreateInner.ToArgb()); }
            set
            {
                System.Drawing.Color c = System.Drawing.Color.FromArgb(value);
                RepeaterCreateInner = System.Drawing.Color.FromArgb(255, c);
            }

        }//externalize color

        /// <summary>
        /// A bare file name with no folder; used directly as a path, it resolves against the
        /// current working directory.
        /// </summary>
        public static string getStyleFilename()
        {
            return "styledlg.xml";
        }

        /// <summary>
        /// Creates or overwrites fn with the whole object: both styles, all symbol lists and the
        /// repeater colours.
        /// </summary>
        public static void SaveAction(string fn, StyleInfoPair sip)
        {
            TextWriter tWriter = new StreamWriter(fn);
            XmlSerializer xmlF = new XmlSerializer(typeof(StyleInfoPair));
            xmlF.Serialize(tWriter, sip);
            tWriter.Close();
        }

        /// <summary>
        /// Loads the same way as the two-argument overload, then rebuilds MeterTypeSymbols in the
        /// order of meterTypes and prepares the colour maps.
        /// </summary>
        public static void LoadAction(string XmlPath, out StyleInfoPair theStylePair, IEnumerable<int> meterTypes, int numberOfTxPlusOne)
        {
            LoadAction(XmlPath, out theStylePair);

            // meterTypes is enumerated twice, once to size the list and once in the loop.
            var symbols = new List<MeterTypeSymbol>(meterTypes.Count());
            foreach (var type in meterTypes)
            {
                // Find returns the first saved entry with this type id. A type with no entry gets
                // a size-8 square with use set to true. Saved entries whose type is not in
                // meterTypes are dropped, and a type listed twice gets the same object twice.
                var symbol = theStylePair.MeterTypeSymbols.Find(item => item.meterTypeID == type);
                if (symbol == null)
                    symbol = new MeterTypeSymbol(type, (int) FastDrawChar.SQUARE, 8, true);
                symbols.Add(symbol);
            }
            theStylePair.MeterTypeSymbols = symbols;

            // num stays 1 unless numberOfTxPlusOne is positive: 5 passes 5 to the router maps,
            // while 0 or -2 pass 1.
            int num = 1;
            if(numberOfTxPlusOne > 0)
                num = numberOfTxPlusOne;
            theStylePair.nodeStyle.router_colormap.ExtendIfNeeded(num);
            // In both styles the RSSI maps are given 2 and the hop maps 8, whatever the
            // transmitter count.
            theStylePair.nodeStyle.rssi_colormap.ExtendIfNeeded(2);
            theStylePair.nodeStyle.hop_colormap.ExtendIfNeeded(8);
            theStylePair.linkStyle.router_colormap.ExtendIfNeeded(num);
            theStylePair.linkStyle.rssi_colormap.ExtendIfNeeded(2);
            theStylePair.linkStyle.hop_colormap.ExtendIfNeeded(8);
        }

        /// <summary>
        /// Starts from a fresh default pair, which stays in place when the file is missing or
        /// deserialization throws. In that case the exception message is only written to the
        /// console.
        /// </summary>
        public static void LoadAction(string XmlPath, out StyleInfoPair theStylePair)
        {
            theStylePair = new StyleInfoPair();
            try
            {
                if (File.Exists(XmlPath))
                {
                    TextReader tReader = new StreamReader(XmlPath);
                    XmlSerializer xmlF = new XmlSerializer(typeof(StyleInfoPair));
                    theStylePair = (StyleInfoPair)xmlF.Deserialize(tReader);
                    tReader.Close();
                }
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
            // Runs before the default checks, so a migrated StatusSymbols list of ten is kept. A
            // fresh default pair has version 0, so it also passes through here and ends at version
            // 8.2 with empty lists.
            VersionBumpIfNeeded(theStylePair);
            // The six default MIF symbols, sizes 10 to 20 with symbol codes 35 to 40, are added
            // only when none were loaded.
            if (theStylePair.mif_symbols.Count == 0)
            {
                theStylePair.mif_symbols.Add(new MifSymbol(10, 35, System.Drawing.Color.Gray, "Default selection"));
                theStylePair.mif_symbols.Add(new MifSymbol(16, 36, System.Drawing.Color.Red, "Unconnected meters"));
                theStylePair.mif_symbols.Add(new MifSymbol(14, 37, System.Drawing.Color.Yellow, "Meters with only a single server"));
                theStylePair.mif_symbols.Add(new MifSymbol(12, 38, System.Drawing.Color.YellowGreen, "Meters with only two servers"));
                theStylePair.mif_symbols.Add(new MifSymbol(18, 39, System.Drawing.Color.Goldenrod, "Meters behind articulation points"));
                theStylePair.mif_symbols.Add(new MifSymbol(20, 40, System.Drawing.Color.Purple, "Meters that are articulation points"));
            }
            // Any count other than ten rebuilds the whole list with the ten defaults, in the same
            // order VersionBumpIfNeeded produces. That includes the empty list left when migration
            // is skipped.
            if (theStylePair.StatusSymbols.Count != 10)
            {
                theStylePair.StatusSymbols.Clear();
                theStylePair.StatusSymbols.Add(new StatusDisplay("Unconnected meters", System.Drawing.Color.Red));
                theStylePair.StatusSymbols.Add(new StatusDisplay("Meters with single server", System.Drawing.Color.Yellow));

                theStylePair.StatusSymbols.Add(new StatusDisplay("Meters with two servers", System.Drawing.Color.YellowGreen));
                theStylePair.StatusSymbols.Add(new StatusDisplay("Meters lacking redundancy (behind cut vertex)", System.Drawing.Color.Goldenrod));

                theStylePair.StatusSymbols.Add(new StatusDisplay("Mesh vulnerabilities (cut vertex)", System.Drawing.Color.Purple));
                theStylePair.StatusSymbols.Add(new StatusDisplay("Repeaters", System.Drawing.Color.DeepSkyBlue));
                theStylePair.StatusSymbols.Add(new StatusDisplay("Meters isolated due to hopping limits", System.Drawing.Color.Red));
                theStylePair.StatusSymbols.Add(new StatusDisplay("Meters unconnected due to meter/repeater capacity limits", System.Drawing.Color.Yellow));

                theStylePair.StatusSymbols.Add(new StatusDisplay("Meters unassigned due to router capacity limits", System.Drawing.Color.DarkBlue));
                theStylePair.StatusSymbols.Add(new StatusDisplay("Meters isolated due to rf limits", System.Drawing.Color.DarkRed));
            }
        }

        /// <summary>
        /// Data at 8.2 or above is left untouched. Older data has StatusSymbols rebuilt from the
        /// two old lists, its second MIF symbol renamed, the old lists emptied and the version set
        /// to 8.2.
        /// </summary>
        private static void VersionBumpIfNeeded(StyleInfoPair stylePair)
        {
            if (stylePair.version >= 8.2)
                return;

            stylePair.StatusSymbols.Clear();
            // Migration happens only when both old lists hold exactly five entries; otherwise
            // StatusSymbols stays empty here and LoadAction refills it with defaults.
            if (stylePair.DisplayStates.Count == 5 && stylePair.CapacityLimitedDisplayStates.Count == 5)
            {
                var display = new List<StatusDisplay>(10);
                display.AddRange(stylePair.DisplayStates);
                display.AddRange(stylePair.CapacityLimitedDisplayStates);
                // Relabels the ten merged entries in place by position, keeping each one's colour,
                // size, symbol and show flag. The first five come from DisplayStates and the last
                // five from CapacityLimitedDisplayStates.
                for (int i = 0; i < 10; i++)
                {
                    var status = display[i];
                    switch (i)
                    {
                        case 0:
                            status.label = "Unconnected meters";
                            break;
                        case 1:
                            status.label = "Meters with single server";
                            break;
                        case 2:
                            status.label = "Meters with two servers";
                            break;
                        case 3:
                            status.label = "Meters lacking redundancy (behind cut vertex)";
                            break;
                        case 4:
                            status.label = "Mesh vulnerabilities (cut vertex)";
                            break;
                        case 5:
                            status.label = "Meters isolated due to hopping limits";
                            break;
                        case 6:
                            status.label = "Meters unconnected due to meter/repeater capacity limits";
                            break;
                        case 7:
                            status.label = "Meters unassigned due to router capacity limits";
                            break;
                        case 8:
                            status.label = "Repeaters";
                            break;
                        case 9:
                            status.label = "Meters isolated due to rf limits";
                            break;
                    }
                }

                // Copies the entries into StatusSymbols in the order 0,1,2,3,4,8,5,6,7,9. The
                // entry relabelled Repeaters (merged index 8) becomes sixth, and the hopping,
                // meter/repeater capacity and router capacity entries each move down one, matching
                // LoadAction's default order.
                for (int j = 0; j < 10; j++)
                {
                    int i = 0;
                    switch (j)
                    {
                        case 0:
                            i = 0;
                            break;
                        case 1:
                            i = 1;
                            break;
                        case 2:
                            i = 2;
                            break;
                        case 3:
                            i = 3;
                            break;
                        case 4:
                            i = 4;
                            break;
                        case 5:
                            i = 8;
                            break;
                        case 6:
                            i = 5;
                            break;
                        case 7:
                            i = 6;
                            break;
                        case 8:
                            i = 7;
                            break;
                        case 9:
                            i = 9;
                            break;
                    }

                    var status = display[i];
                    stylePair.StatusSymbols.Add(status);
                }
            }

            // Relabels the second MIF symbol, if there is one; with fewer than two entries nothing
            // changes.
            var connectedStatus = stylePair.mif_symbols.ElementAtOrDefault(1);
            if (connectedStatus != null)
                connectedStatus.label = "Unconnected meters";
            // Emptied after the merge, so a later save writes both old lists with no entries.
            stylePair.DisplayStates.Clear();
            stylePair.CapacityLimitedDisplayStates.Clear();
            stylePair.version = 8.2;
        }

    }
}
