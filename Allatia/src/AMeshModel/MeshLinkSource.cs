/*
 * Turns a comma-separated pair of coordinates into link XML for the two mesh-model points nearest
 * to them, plus a comma-separated summary string. AdvancedMeshSpy parses the input and loads the
 * model named in the configuration file. It snaps each coordinate to its closest raw point,
 * chooses a study-point spacing and looks up each point's meter type. getLinkInfoXML then joins
 * two sites built by GetLinkSite into one link. The constructor runs AdvancedMeshSpy and keeps
 * both of its outputs in LinkXML and Displays.
 */
using System;
using System.Collections.Generic;


using System.Windows.Forms;



using System.Data.SqlClient;


using ALLATIA.Util;
using ALLATIA.Geo.LatLng;
using ALLATIA.Core;
using ALLATIA.Core.Link;


namespace AMeshModel
{
    public class MeshLinkSource
    {
        public MeshLinkSource(string point_pair)
        {
            string display;
            _linkXML = MeshLinkSource.AdvancedMeshSpy(point_pair, out display);
            this.Displays = display;
        }
        /// <summary>
        /// Ranks points by squared equirectangular distance, with the longitude difference scaled
        /// by cos² of the query latitude; because only the ordering matters, no square root is
        /// taken. At latitude 60 the factor is 0.25, so 1° of longitude weighs like 0.5° of
        /// latitude. With an empty list the default PtResult is returned.
        /// </summary>
        static PtResult getClosest(List<PtResult> raw, LatLongPt lp)
        {
            PtResult pt = new PtResult();
            double factor_sq = Math.Cos((lp.latitude * Math.PI) / 180) * Math.Cos((lp.latitude * Math.PI) / 180);
            double min_distance = double.MaxValue;
            double dif_lat, dif_lng, curr_distance;
            foreach (PtResult p in raw)
            {
                dif_lat = p.latitude - lp.latitude;
                dif_lng = p.longitude - lp.longitude;
                curr_distance = dif_lat * dif_lat + factor_sq * dif_lng * dif_lng;
                if (curr_distance < min_distance)
                {
                    pt = p;
                    min_distance = curr_distance;
                }
            }
            return pt;

        }


        string _linkXML = "";
        public string LinkXML
        {
            get { return _linkXML; }
            set { _linkXML = value; }
        }
        string _displays = "";
        public string Displays
        {
            get { return _displays; }
            set { _displays = value; }
        }

        public static string AdvancedMeshSpy(string point_pair, out string display)
        {
            display = "";
            LatLongPt latLngA = new LatLongPt();
            LatLongPt latLngB = new LatLongPt();
            string[] words = point_pair.Split(new Char[] { ',' });
            bool suc;
            // Input needs at least four fields: latA, lngA, latB, lngB. With fewer, both points
            // keep their constructed values; a field that fails to parse leaves its coordinate at
            // 0.
            if (words.Length > 3)
            {
                suc = double.TryParse(words[0], out latLngA.latitude);
                suc = suc & double.TryParse(words[1], out latLngA.longitude);
                suc = suc & double.TryParse(words[2], out latLngB.latitude);
                suc = suc & double.TryParse(words[3], out latLngB.longitude);
            }
            AdvancedMesh am = new AdvancedMesh(AdvancedMesh.AdvancedMeshType.MEGA);
            SmartGridConfiguration config = SmartGridConfiguration.ReadFromFile();
            // The configuration name is set before LoadModel so that the loaded model matches the
            // configuration file.
            am.CurrentConfigurationName = config.ConfigurationName;
            am.LoadModel();
            List<PtResult> raw = new List<PtResult>();
            am.Model_params.getRawPtsFromFileAsPtResults(out raw);
            PtResult pa = getClosest(raw, latLngA);

            PtResult  pb = getClosest(raw, latLngB);


            double studyPointDistanceKm = Bearing.getDistance(pa, pb);

            double studyPointSpacingKM = am.Model_params.propagateR.GetPassThruSpacingKM();
            int propNo = am.Model_params.propagateR.propGroup;

            // When fewer than ten spacing steps fit between the points, the spacing becomes a
            // twentieth of the distance, never below 0.001 km. For example, 0.5 km at 0.1 km gives
            // 5 steps, so the spacing becomes 0.025 km (25 m).
            if ((studyPointDistanceKm / studyPointSpacingKM) < 10)
            {
                studyPointSpacingKM = Math.Max(0.001, studyPointDistanceKm / 20);
            }
            // Metres are used only in the display text; the XML receives the kilometre value.
            double studyPointSpacing = studyPointSpacingKM * 1000;




            int stidA = pa.meterTypeID;
            int stidB = pb.meterTypeID;
            // The types list is indexed directly by each point's meterTypeID.
            am.Model_params.meterTypes = MeterTypeList.GetMeterTypesFromFile(am.Model_params);
            MeterType meterA = am.Model_params.meterTypes.Types[stidA];
            MeterType meterB = am.Model_params.meterTypes.Types[stidB];
            // An id entry is added only when the ID is non-empty, so the number of fields in
            // display varies.
            if (pa.meterID != "")
            {
                display += "id," + pa.meterID + ",";
            }
            if (pb.meterID != "")
            {
                display += "id," + pb.meterID + ",";
            }
            display += "index," + pa.meterIndex + ",";
            display += "index," + pb.meterIndex + ",";
            display += "meshtype," + stidA.ToString("#,##0") + ",";
            display += "meshtype," + stidB.ToString("#,##0") + ",";
            // Only meter B's receive threshold is reported.
            display += "threshold," + meterB.rx_threshold.ToString("f4") + ",";



            display += "spacing " + "," + studyPointSpacing.ToString("f2") + "(m),";

            string mylink = getLinkInfoXML(pa, pb, meterA, meterB, propNo, studyPointSpacingKM);
            return mylink;
        }


        /// <summary>
        /// Builds one end of the link. The TX and RX sides share the point's antenna height, the
        /// meter's gain and its location loss, and the transmit power is stored 30 below the
        /// meter's tx_power. Elevation comes from a terrain lookup, which may use building heights
        /// depending on Propagation.
        /// </summary>
        static LinkSiteInfo GetLinkSite(PtResult p, MeterType m, int propNo, double spaceKM)
        {
            LinkSiteInfo ls = new LinkSiteInfo();

            ls.ID = p.meterIndex.ToString();
            ls.Name = p.meterID;
            ls.Latitude = p.latitude;
            ls.Longitude = p.longitude;
            ls.Elevation = MeshUtilities.GetTerrainElevationWrapper(p.latitude, p.longitude, Propagation.Use_building_db_for_height_lookup);
            ls.TXLinkAntennaInfo.AntennaHeight = (double)p.Antenna_height;
            ls.RXLinkAntennaInfo.AntennaHeight = (double)p.Antenna_height;
            ls.TXLinkAntennaInfo.AntennaGain = m.antenna_gain;
            ls.RXLinkAntennaInfo.AntennaGain = m.antenna_gain;
            ls.TXLinkAntennaInfo.MaxTransmitPowerPerChannel = m.tx_power - 30;
            ls.TXLinkAntennaInfo.MiscSystemLosses = m.antenna_location_loss;
            ls.RXLinkAntennaInfo.MiscSystemLosses = m.antenna_location_loss;
            ls.StudyPointSpacing = spaceKM;
            ls.PropagationGroup = (uint)propNo;
            ls.Frequency = m.Frequency;
            ls.TXLinkAntennaInfo.Polarization = "vertical";
            return ls;
        }

        /// <summary>
        /// Wraps a single link, with A first and B second and the forward direction focused, in a
        /// list and serializes that list to XML.
        /// </summary>
        public static string getLinkInfoXML(PtResult pa, PtResult pb, MeterType ma, MeterType mb, int propNo, double spaceKM)
        {
            LinkInfoList link_list = new LinkInfoList();

            LinkInfo la = new LinkInfo();
            la.First = GetLinkSite(pa, ma, propNo, spaceKM);
            la.Second = GetLinkSite(pb, mb, propNo, spaceKM);
            la.SetForwardFocused(true);
            link_list.Add(la);

            return link_list.WriteXML();

        }

    }

}
