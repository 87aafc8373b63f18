/*
 * Writes links as a pair of MapInfo interchange files: name.mif holds the header, the line
 * geometry and the pen styles, and name.mid holds one attribute row per link. Each constructor
 * does the whole job. It loads the link style through ReadStyle, builds the fixed header, and then
 * turns each link into a LINE line, a Pen line and one MID row. The first two constructors take
 * PtLinks and choose the pen colour by the style's colour-by mode, and the second also puts
 * transmitter names into the MID rows. The third takes miniLinks and colours each link by its
 * power. MIF objects and MID rows are written in the same link order, so the nth line matches the
 * nth row.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using ALLATIA.Geo.LatLng;
using System.IO;
using ALLATIA.Core.SmartGrid;
using ALLATIA.Core.FileIO.MifMid;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace AMeshModel
{
    /// <summary>
    /// Writes the links as MapInfo line files. Each line in the MIF takes two lines, the LINE line
    /// and its Pen line.
    /// </summary>
    internal class MifMidLink
    {

        /// <summary>
        /// Folder that holds Styledlg.xml. Each constructor sets it before calling ReadStyle,
        /// because ReadStyle builds its path from this field.
        /// </summary>
        public string theDataPath;
        public StyleInfoPair theStylePair;   // this does the work 
        StyleInfo style;
        internal string GetMessage() { return message; }

        /// <summary>
        /// Loads the style pair from Styledlg.xml in theDataPath and keeps only its link style. The
        /// pen width and all three colour maps used below come from that style, so this must run
        /// before any link is formatted.
        /// </summary>
        internal void ReadStyle() 
        {
            string theFile = theDataPath.Trim() + @"\Styledlg.xml";
            StyleInfoPair.LoadAction(theFile, out theStylePair);
            style = theStylePair.linkStyle;
        }
        /// <summary>
        /// The second and third constructors replace this with a summary naming both files and
        /// giving the number of MID rows.
        /// </summary>
        public string message = "none";


        /// <summary>
        /// The file names are name plus an extension, so a relative name resolves against the
        /// process's current directory. Each link's MID row comes from PtLink.ToCSVForMIF(mp).
        /// </summary>
        public MifMidLink(string dataPath, string name, List<PtLink> theLinks,  ModelParameters mp)
        {
            theDataPath = dataPath;
            ReadStyle();
            string MifFileName = name + ".mif";
            string MidFileName = name + ".mid";

            // theMIF gets one LINE string per link and theMID one attribute row per link, both in
            // link order, so index p in each refers to the same link.
            List<string> theMIF = new List<string>();

            List<string> theMID = new List<string>();



            List<string> linkFields = new List<string>();

            linkFields.Add("VERSION 300");
            linkFields.Add("Charset \"WindowsLatin1\"");
            linkFields.Add("Delimiter \",\"");
            // The header says 10, but ten column lines follow, from meter_index to
            // second_latitude.
            linkFields.Add("COLUMNS 10");
            linkFields.Add("meter_index char (8)");
            linkFields.Add("lowest_rssi decimal (8,3)");
            linkFields.Add("hop_count integer");
            linkFields.Add("server_id char (8)");
            linkFields.Add("longidtude decimal (11,6)");
            linkFields.Add("latitude decimal (11,6)");
            linkFields.Add("second_meter_index char (8)");
            linkFields.Add("link_rssi decimal (8,3)");
            linkFields.Add("second_longidtude decimal (11,6)");
            linkFields.Add("second_latitude decimal (11,6)");
            linkFields.Add("DATA");

            foreach (PtLink plt in theLinks)
            {
                LatLongPt pt1 = plt.pt1;
                LatLongPt pt2 = plt.pt2;
                // The coordinates are formatted with the invariant culture. MapInfo expects '.' as
                // the decimal separator.
                String s = String.Format(CultureInfo.InvariantCulture, "LINE  {0} {1} {2} {3}", pt1.longitude, pt1.latitude, pt2.longitude, pt2.latitude);
                theMIF.Add(s);
                theMID.Add(plt.ToCSVForMIF(mp));
            }

            // The array holds the header entries plus two lines per link. The header has 15
            // entries, VERSION through DATA, so 3 links give 21 lines.
            String[] mifLines = new string[linkFields.Count + 2 * theLinks.Count];

            // One pen width, taken from the style's display size, is used for every line.
            int k = MifMid.GetMifPenfromMM(style.display_size);
            
                
            {
             
                int k0 = 0;
                for (k0 = 0; k0 < linkFields.Count; k0++) mifLines[k0] = linkFields[k0];
               
                {
                    for (int p = 0; p < theLinks.Count; p++)
                    {

                        // This colour is kept when colorby_HOP_RSSI_ROUTER is not 1, 2 or 3.
                        int r1 = 0x640000;

                        // caution -- participant for MIF wants to see highest hop count 

                        if (style.colorby_HOP_RSSI_ROUTER == 1) 
                        {
                            // The hop and router colours come from the first point, while the RSSI
                            // colour comes from the second point.
                            r1 = style.hop_colormap.getMIFColorByIndex(theLinks[p].pt1.hops);
                        }
                        else if (style.colorby_HOP_RSSI_ROUTER == 2) 
                        {
                            r1 = style.rssi_colormap.getMIFColorForValue(theLinks[p].pt2.RSSI);
                        }
                        else if (style.colorby_HOP_RSSI_ROUTER == 3) 
                        {
                            // The first point's transmitter index is turned into a transmitter ID
                            // by mp, and that ID is looked up as a description in the router
                            // colour map.
                            r1 = style.router_colormap.getMIFColorByDescription(mp.getTxIDFromIndex(theLinks[p].pt1.getTxIndex()));
                        }

                        
                        // Link p's LINE goes at the header count plus 2p, and its Pen goes in the
                        // slot after it. With 15 header entries, p = 2 puts the LINE at 19 and the
                        // Pen at 20.
                        int k1 = linkFields.Count + 2 * p;
                        mifLines[k1] = theMIF[p];
                        
                        // In the pen, 02 is the pattern code and r1 is the colour. This line goes
                        // straight after its LINE entry.
                        mifLines[++k1] = "Pen(" + k.ToString() + ",02," + r1.ToString() + ")";
                    }

                    // The MIF is written only after every slot has been filled. File.WriteAllLines
                    // replaces any existing file of that name.
                    File.WriteAllLines(MifFileName, mifLines);
                    {
                        // The MID rows are copied in list order, which keeps row p paired with the
                        // LINE at slot 15 + 2p.
                        string[] as1 = new string[theMID.Count];

                        int k2;

                        for (k2 = 0; k2 < theMID.Count; k2++)
                            as1[k2] = theMID[k2];
                        File.WriteAllLines(MidFileName, as1);
                    }
                }
                
                         
            }
        }

        /// <summary>
        /// Works like the first constructor, but the first column is named tx_or_meter_index, and
        /// links that start at a transmitter carry a name from txNames in their MID row.
        /// </summary>
        public MifMidLink(string dataPath, string name, List<PtLink> theLinks, ModelParameters mp, List<string> txNames)
        {
            theDataPath = dataPath;
            ReadStyle();
            string MifFileName = name + ".mif";
            string MidFileName = name + ".mid";

            List<string> theMIF = new List<string>();

            List<string> theMID = new List<string>();

            List<string> linkFields = new List<string>();

            linkFields.Add("VERSION 300");
            linkFields.Add("Charset \"WindowsLatin1\"");
            linkFields.Add("Delimiter \",\"");
            linkFields.Add("COLUMNS 10");
            linkFields.Add("tx_or_meter_index char (8)");
            linkFields.Add("lowest_rssi decimal (8,3)");
            linkFields.Add("hop_count integer");
            linkFields.Add("server_id char (8)");
            linkFields.Add("longidtude decimal (11,6)");
            linkFields.Add("latitude decimal (11,6)");
            linkFields.Add("second_meter_index char (8)");
            linkFields.Add("link_rssi decimal (8,3)");
            linkFields.Add("second_longidtude decimal (11,6)");
            linkFields.Add("second_latitude decimal (11,6)");
            linkFields.Add("DATA");

            foreach (PtLink plt in theLinks)
            {
                LatLongPt pt1 = plt.pt1;
                LatLongPt pt2 = plt.pt2;
                String s = String.Format(CultureInfo.InvariantCulture, "LINE  {0} {1} {2} {3}", pt1.longitude, pt1.latitude, pt2.longitude, pt2.latitude);
                theMIF.Add(s);
                // A negative type ID marks a transmitter end. Its name is looked up by the
                // absolute value of meterIndex, so txNames must cover that index.
                if ( plt.pt1.meterTypeID < 0)
                {
                    int k2 = Math.Abs(plt.pt1.meterIndex);
                    theMID.Add(plt.ToCSVForMIF(mp, txNames[k2]));
                }
                else
                    theMID.Add(plt.ToCSVForMIF(mp));
            }

            // The layout is the same as in the first constructor: the header first, then a LINE
            // and Pen pair per link at the header count plus 2p.
            String[] mifLines = new string[linkFields.Count + 2 * theLinks.Count];

            int k = MifMid.GetMifPenfromMM(style.display_size);
            {

                int k0 = 0;
                for (k0 = 0; k0 < linkFields.Count; k0++) mifLines[k0] = linkFields[k0];
                
                {
                    for (int p = 0; p < theLinks.Count; p++)
                    {

                        int r1 = 0x640000;

                        // caution -- participant for MIF wants to see highest hop count 

                        if (style.colorby_HOP_RSSI_ROUTER == 1) 
                        {
                            r1 = style.hop_colormap.getMIFColorByIndex(theLinks[p].pt1.hops);
                        }
                        else if (style.colorby_HOP_RSSI_ROUTER == 2) 
                        {
                            r1 = style.rssi_colormap.getMIFColorForValue(theLinks[p].pt2.RSSI);
                        }
                        else if (style.colorby_HOP_RSSI_ROUTER == 3)
                        {
                            // As in the first constructor, the router colour is keyed by the
                            // transmitter ID of the first point.
                            r1 = style.router_colormap.getMIFColorByDescription(mp.getTxIDFromIndex(theLinks[p].pt1.getTxIndex()));
                        }


                        int k1 = linkFields.Count + 2 * p;
                        mifLines[k1] = theMIF[p];
                        mifLines[++k1] = "Pen(" + k.ToString() + ",02," + r1.ToString() + ")";
                    }
                    // Both files are written before message is set, so the message is only updated
                    // once both writes have returned.
                    File.WriteAllLines(MifFileName, mifLines);
                    File.WriteAllLines(MidFileName, theMID.ToArray());
                    message = ("Lines written to file: " + MifFileName + ", " + MidFileName + " " + theMID.Count.ToString() + " lines");
                }
                
                
            }

        }

        /// <summary>
        /// Needs no ModelParameters. The header, the geometry and the pens are collected in a
        /// single list that grows as links are added, so no array is sized in advance here.
        /// </summary>
        public MifMidLink(string dataPath, string name, List<miniLink> theLinks)
        {
            theDataPath = dataPath;
            ReadStyle();

            string MifFileName = name + ".mif";
            string MidFileName = name + ".mid";

            List<string> linkFields = new List<string>();

            List<string> theMID = new List<string>();

            linkFields.Add("VERSION 300");
            linkFields.Add("Charset \"WindowsLatin1\"");
            linkFields.Add("Delimiter \",\"");
            // The column count must match the seven fields written by miniLink.ToCSVForMIF.
            linkFields.Add("COLUMNS 7");
            linkFields.Add("tx_or_meter_index char (8)");
            linkFields.Add("longidtude decimal (11,6)");
            linkFields.Add("latitude decimal (11,6)");
            linkFields.Add("second_meter_index char (8)");
            linkFields.Add("second_longidtude decimal (11,6)");
            linkFields.Add("second_latitude decimal (11,6)");
            linkFields.Add("link_rssi decimal (8,3)");
            linkFields.Add("DATA");

            // Here the geometry and pen lines are appended straight after the header. Each link is
            // coloured only by its power, using the RSSI colour map.
            int k = MifMid.GetMifPenfromMM(style.display_size);
            foreach (miniLink plt in theLinks)
            {
                LatLongPt pt1 = plt.p1;
                LatLongPt pt2 = plt.p2;
                String s = String.Format(CultureInfo.InvariantCulture, "LINE  {0} {1} {2} {3}", pt1.longitude, pt1.latitude, pt2.longitude, pt2.latitude);
                linkFields.Add(s);

                // The colour comes from the RSSI colour map and the link's power whatever
                // colorby_HOP_RSSI_ROUTER holds. For this constructor the style's colour-by
                // setting has no effect.
                int r1 = style.rssi_colormap.getMIFColorForValue(plt.power);

                linkFields.Add("Pen(" + k.ToString() + ",02," + r1.ToString() + ")");

                // The MID row is added in the same loop pass as its LINE and Pen, which keeps both
                // files in link order.
                theMID.Add(plt.ToCSVForMIF());
               
            }

            // linkFields now holds the header followed by two lines per link. For 4 links that is
            // 12 header entries plus 8 lines, 20 in all.
            File.WriteAllLines(MifFileName, linkFields.ToArray());
            File.WriteAllLines(MidFileName, theMID.ToArray());

               // The reported count is the number of MID rows, which equals the number of links
               // passed in.
               message = ("Lines written to file: " + MifFileName + ", " + MidFileName + " " + theMID.Count.ToString() + " lines");

        }
    }
}
