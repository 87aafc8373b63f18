/*
 * Exports every report point of the study form as meters.mif and meters.mid in the model's open
 * data path. The style loaded from Styledlg.xml at construction sets each point's colour and
 * symbol; CreateFiles reads it but never reloads it. The MIF file gets the 12-column header, then
 * two lines per point: the point and its Symbol clause. The MID file gets one attribute line per
 * point in the same order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ALLATIA.Core.SmartGrid;
using ALLATIA.Core.FileIO.MifMid;
using System.Xml.Serialization;
using System.Windows.Forms;
using AMeshModel;

namespace AMeshModel
{
    internal class MifMidMeter
    {
        MeshStudyForm theForm;
        public StyleInfoPair theStylePair;   // this does the work 
        StyleInfo style;

        /// <summary>
        /// Runs once from the constructor, so later changes to Styledlg.xml reach CreateFiles only
        /// through a new instance.
        /// </summary>
        internal void ReadStyle() // assumes all 4 path codes exist in files system 
        {
            string theFile = theForm.model.getopen_data_path().Trim() + @"\Styledlg.xml";
            StyleInfoPair.LoadAction(theFile, out theStylePair);
            style = theStylePair.nodeStyle;
        }

        internal MifMidMeter(MeshStudyForm msf)
        {
            theForm = msf;
            ReadStyle();
        }

        internal void CreateFiles()
        {
            ModelParameters mp = theForm.model;
            String open_path = mp.getopen_data_path();


            string MifFileName = open_path + @"\meters.mif";
            string MidFileName = open_path + @"\meters.mid";


            List<String> points = new List<string>();

            List<String> meterFields = new List<string>();

            meterFields.Add("VERSION 300");
            meterFields.Add("Charset \"WindowsLatin1\"");
            meterFields.Add("Delimiter \",\"");
            meterFields.Add("COLUMNS 12");
            meterFields.Add("meter_index char (8)");
            meterFields.Add("rssi decimal (8,3)");
            meterFields.Add("hop_count integer");
            meterFields.Add("server_id char (8)");
            meterFields.Add("signal decimal (8,3)");
            meterFields.Add("traffic decimal (8,3)");
            meterFields.Add("number_of_servers integer");
            meterFields.Add("number_of_cuts integer");
            meterFields.Add("is_a_cut logical");
            meterFields.Add("parent_meter_index char (8)");
            meterFields.Add("longidtude decimal (11,6)");
            meterFields.Add("latitude decimal (11,6)");
            meterFields.Add("DATA");

            List<String> midLines = new List<string>();


            List<ReportPt> rpts = theForm.getAllReportPts();

            // Only a message box; both files are still written, the MIF one holding the header
            // alone.
            if (rpts.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("no nodes to report on"); }

            foreach (ReportPt rpt in rpts)
            {
                if (rpt != null)   // should always be the case 
                {
                    String s1 = "POINT " + rpt.ToMIDString();
                    points.Add(rpt.MakeMIFPoint());
                    midLines.Add(rpt.toCSVforMIFMID(mp));    // or can output attributes 
                }
            }

            // Header lines come first, then two entries for each point.
            String[] as1 = new string[meterFields.Count + 2 * points.Count];

            int k;   
            for (k = 0; k < meterFields.Count; k++) as1[k] = meterFields[k];
                {

                    // Advances only for non-null points, as points was filled, so points[p]
                    // belongs to the current rpt.
                    int p = 0; // symbol counter 
                    foreach (ReportPt rpt in rpts)   // rpts should match midlines 
                    {
                        if (rpt != null)   // redundant 
                        {
                            int k1 = meterFields.Count + 2 * p;
                            as1[k1] = points[p++];



                            // Default colour when colorby_HOP_RSSI_ROUTER is not 1, 2 or 3. Those
                            // values pick the hop colormap, the RSSI colormap, or the router
                            // colormap keyed by mp.getTxIDFromIndex(rpt.TxIndex).
                            int r1 = 0x640000;

                             // caution -- participant for MIF wants to see highest hop count 

                            if (style.colorby_HOP_RSSI_ROUTER == 1) 
                            {
                               r1 = style.hop_colormap.getMIFColorByIndex(rpt.hops);
                            }
                            else if (style.colorby_HOP_RSSI_ROUTER == 2) 
                            {
                                r1 = style.rssi_colormap.getMIFColorForValue(rpt.rssi);
                            }
                            else if (style.colorby_HOP_RSSI_ROUTER == 3) 
                            {
                                r1 = style.router_colormap.getMIFColorByDescription(mp.getTxIDFromIndex(rpt.TxIndex));
                            }
                            
                            // The list needs at least six entries. Entry 0 is the normal symbol, 1
                            // to 3 mark points with 0 to 2 servers, 4 marks points affected by a
                            // cut and 5 marks cut points.
                            List<MifSymbol> ms = theStylePair.mif_symbols;


                            int k2 = 0; // index to special symbols 
                            bool s = ms[0].show;   // true if normal symbols show=true 

                            // Checks run in priority order: cut, then affected by a cut, then
                            // fewer than three servers. A special symbol applies only when its
                            // show flag is set; otherwise the normal symbol stays and visibility
                            // follows ms[0].show. For num_of_servers 1, k3 is 2, so ms[2] is used
                            // when shown.
                            if (rpt.is_a_cut )
                            {
                                if (ms[5].show )
                                {
                                    k2 = 5; // cut special 
                                    s = true;
                                }
                            }
                            else if (rpt.num_of_cuts > 0 )
                            {
                                if (ms[4].show)  // affect by cut node 
                                {
                                    s = true;
                                    k2 = 4;
                                }
                            }
                            else if (rpt.num_of_servers < 3 )
                            {
                                int k3 = rpt.num_of_servers + 1; 
                                if (ms[k3].show)
                                {
                                    s = true;
                                    k2 = k3;
                                }
                            }
                            MifSymbol m1 = ms[k2];
                            
                            // A special symbol brings its own colour, replacing the colormap
                            // colour.
                            if (k2 != 0)
                            {
                                r1 = m1.getMIFColorAsInt();
                                // priorty to cut nodes 
                               
                            }
                            // When the chosen symbol is hidden, code 0x1F is written in place of
                            // its shape.
                            int he = (s ? m1.symbol : 0x1F);
                            // Written as Symbol(shape,colour,size), with size taken from the
                            // chosen symbol even when hidden.
                            string s1 = "Symbol(" + he.ToString() + "," + r1.ToString() + "," + m1.size.ToString() + ")";
                            as1[k1 + 1] = s1;

                        }
                        }
                    
                    File.WriteAllLines(MifFileName, as1);
                    File.WriteAllLines(MidFileName, midLines.ToArray());

                }
        }   
    }
}
