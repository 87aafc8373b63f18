/*
 * Holds one propagation setup (model, clutter mode, frequency, pass-through spacing, group) and
 * turns it into path loss, link margin and received signal, either between two meters or from a
 * transmitter to a meter. The getMargin methods first get a distance. They then ask getPathLoss
 * for free-space, Hata (through customHata) or external loss (through
 * CalculateSimplePathLossWrapper and PropModel). Clutter loss chosen by clutterType is added last,
 * except for the external model. Every instance shares static state: the ground cover database
 * installed by SetGCDB, which clutter lookups need, and the building-height and sector-override
 * flags.
 */
using System;
using System.Collections.Generic;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using ALLATIA.Geo.LatLng;
using ALLATIA.Util;
using allatia.propModel;
using allatia.enums;
using allatia.geoDBUtils;
using allatia.groundCover;
using ALLATIA.Core.Studies.Fortran;
using ALLATIA.Core.Studies.Fortran.Databases;
using ALLATIA.Core.SmartGrid;
using System.Xml.Serialization;
using System.Threading;
using ALLATIA.Core.Cache;
using System.Timers;

namespace AMeshModel
{    
    /// <summary>
    /// Public fields and read/write properties are what XmlSerializer carries in ClonePropagation;
    /// private state such as propName and local_bad is not copied.
    /// </summary>
    [Serializable()]
    public class Propagation
    {
        /// <summary>
        /// Native reliability routine with cdecl calling; marshalling is positional, so the
        /// argument order and the float/int types must match the native signature exactly, and the
        /// ref parameters are the outputs it fills.
        /// </summary>
        [DllImport("F_Calc84.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void c_calculate_reliability(
             int method,   /* 1     : 1 = my flat-fade, 2 = ITM2case, 3 = ITMAvg                                */
             float freq, /* (dbl)    freqmhz: radio frequency in megahertz                                      */
             float pathLength, /* (dbl)    pathlengthkm: radio path length in kilometers                               */
            // azimuth value should be in decimal degree(s) like -122.842 or 10.8388                             
             float azDeg,                       /* (dbl)    azdeg: path direction (degrees), 90 deg for r high b    */
             float midLat, float midLong, /* (dbl)    pmidlat:   path midpoint lattitude (decimal deg) + N or E      
                                                         pmidlon:   path midpoint longitude (decimal deg) - est     */
             float txElev, /* (dbl)    ptxelev:   transmit antenna elevation above prop ITWOM piont, meters      
                      e.g. 843.648 + 360.6 =1204.248, this is above the ground pointON which the antenna is mounted */
             float rxElev,  /* (dbl)    prxelev:   rx antenna elevation above prop ITWOM piont, meters              */
             int pol, /*      pol:       forced polarization: 0 for vertical, 1 for horizontal                      */
             float earthRad,/* (dbl)    earthrad: earth radius - 4/3 earth or climatically modified 4/3, etc.           */
             int clut_rx, /* if one then don't use ground coverage for the rx antenna                                */
             int ky_div, /* diversity space
                                                      * NOT USED: if zero then no diversity. if one then this is the
                                                      * minimum path length to assume diversity ON EVERY PATH..whether or
                                                      * not this is diversity assessment is in progress. This multiplies diversity reliability         */
             float rxAntGain,/* (dbl)    rxantgain: receive antennas gain in dbd                                     */
             float divAntGain, // gain of the diverstiy antenna in dbd
             float divSpace,  // spacing of the diversiy antenna in m.
             float signal_dbm, /* (dbl)    sigpower:    used convert outage time into ber time                  */
             float noise_dbm, /* (dbl)    nsepower:    noise power in db out(wrt to what. dbm)                */
             float inteference_dbm,/*   intpower:    interference power in db out (wrt to . dbd)            */
             float required_cin_db,/*   reqcindb:  required carrier to interference ratio for reliability cal*/
            // return values
             ref float flat_fade_margin, /*: flat fade margin db = .7, 6,12,24,or48db. fade margin coresp to path length in km instead of over all reliability.  */
             ref float fade_margin_net,/* : fade margin net in db. */
             ref float fade_outage_time,/*  : outage time() in seconds per year. */
             ref float rain_outage_time, /* : rain outage time in seconds per year. */
             ref float total_rel,  /*: total path reliability. <1 and >0 */
             ref float lognorm_rel,  /*: lognormal reliability <1 and >0                      */

             ref int error_code  /* : 0 if no errors, else -1  */);

        /// <summary>
        /// Native initialisation entry point in the frame library, returning an int status.
        /// </summary>
        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int InitializeFortranforSimplePropCalculations();

        /// <summary>
        /// Native point-to-point path loss: two endpoints with heights, frequency, polarisation
        /// flag and model index go in; distance, azimuth, loss, Fresnel clearance and an error code
        /// come out through the ref parameters.
        /// </summary>
        [DllImport("F_Calc84.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void c_calculate_pathloss(
            Double point_1_latitude,
            Double point_1_longitude,
            float point_1_height,
            Double point_2_latitude,
            Double point_2_longitude,
            float point_2_height,
            float freq_mhz,
            int pol_vert_is_one,
            int prop_model_index, //out of a list of prop models loaded...starts at 1 proper, 0 free space
            float point_spacing,
            int one_if_do_wall_crossing,
            ref float path_distance,
            ref float pt1_to_pt2_azimuth,
            ref float pathloss,
            ref float fresnel_zone_clearance,
            ref int error_code);

        /// <summary>
        /// Calculates the total path reliability of a link and builds a text report of the intermediate results
        /// </summary>
        internal static double GetReliability(double _length, double _freq, double _signal, double _noise_dbm, double _req_cin, double latitude, double longitude, double elevt, double elevr, out string report)
        {
            // The report starts with the caller's inputs, and each later step appends one result,
            // so the string reads in call order.
            report = "len=" + _length.ToString("f5") + " , sig=" + _signal.ToString("f5");
            float flat_fade_margin = 0;
            float fade_margin_net = 0;
            float fade_outage_time = 0;
            float rain_outage_time = 0;
            float total_rel = 0;
            float lognorm_rel = 0;
            int error_code = 0;
            // Only frequency, length, midpoint, heights, signal, noise and required C/I come from
            // the caller; method 1, azimuth 0, polarisation 1, factor 1.33, interference -150 and
            // zero antenna and diversity values are fixed here.
            c_calculate_reliability(
                1,                  // method
                (float)_freq,
                (float)_length,
                0f,                 // azimuth
                (float)latitude,
                (float)longitude,
                (float)elevt,
                (float)elevr,
                1,                  // polarization
                1.33f,              // earth radius factor
                0,                  // clut_rx
                1,                  // ky_div
                0f,                 // rx antenna gain
                0f,                 // diversity antenna gain
                0f,                 // diversity spacing
                (float)_signal,
                (float)_noise_dbm,
                -150f,              // interference
                (float)_req_cin,
                ref flat_fade_margin,
                ref fade_margin_net,
                ref fade_outage_time,
                ref rain_outage_time,
                ref total_rel,
                ref lognorm_rel,
                ref error_code);
            // Only total_rel is returned; the other outputs appear in the report alone. With
            // length 10 and signal -70 the report begins "len=10.00000 , sig=-70.00000 , flatfadM=
            // ".
            double reliability = total_rel;
            report = report + " , flatfadM= " + flat_fade_margin.ToString("f9");
            report = report + " , fade net= " + fade_margin_net.ToString("f9");
            report = report + " , fadetime= " + fade_outage_time.ToString("f9");
            report = report + " , raintime= " + rain_outage_time.ToString("f9");
            report = report + " , totalrel= " + reliability.ToString("f9");
            return reliability;
        }

        private static readonly object proplocker = new object();
        /// <summary>
        /// Shared by all instances. SetGCDB sets it and leaves it null on failure, which makes
        /// every clutter lookup return 0 and DoesItHaveGoodClutter return false.
        /// </summary>
        private static allatia.groundCover.GcvrDatabase gcdb = null;
        public enum propModel { FreeSpace, Hata, FromExternal};
        /// <summary>
        /// Values 0 to 3 line up with the integer clutterType tested by use_no_clutter,
        /// use_clutter_pass_thru, use_clutter and use_const_clutter.
        /// </summary>
        public enum clutterMethod { NoClutter, UseClutterPassThru, UseClutter, UseConstClutterPassThru };
        public static class clutterChoice { public const int NONE = (int)clutterMethod.NoClutter; }
        /// <summary>
        /// Pass-through sample spacing in metres; write it through Pass_thru_spacing so the
        /// kilometre copy below follows.
        /// </summary>
        private double pass_thru_spacing = 30;
        /// <summary>
        /// Kilometre spacing handed to the external model; the Pass_thru_spacing setter overwrites
        /// it with 0.001 times the metre value.
        /// </summary>
        public float pass_thru_spacingKM = 0.0321f;
        [XmlIgnore]
        public double logfreq = Math.Log10(900);

        public propModel prop_model;
        public int clutterType; // = 0 no clutter, =1, cluter pass thru, =2 clutter attenuation, = 3 constant pass thru clutter
        /// <summary>
        /// Used when clutterType is 3: the margin methods multiply it by path distance, so 3 on a 2
        /// km path adds 6.
        /// </summary>
        public double const_pass_thru;
        public double frequency;
        public bool getTMDirect = true;
        public int propGroup = 1;
        public string selected_tx_group = "";
        public double initial_sector_range = 1;
        /// <summary>
        /// Static and shared by every instance; when false, GetPropNameDisplay shows a fixed sector
        /// message instead of this object's model name.
        /// </summary>
        private static bool override_sector_settings = true;
        public gcAttenuationLookup gcPassThruLookup, gcClutterLookup;
        private string propName;
        /// <summary>
        /// Its frequency is kept equal to this object's by setFrequency.
        /// </summary>
        public CustomHata customHata = new CustomHata();
        /// <summary>
        /// Counts bad meter-type indexes met by this instance; the message box appears only for the
        /// first two.
        /// </summary>
        private int local_bad;
        private bool OnErrorTimeOut;

        /// <summary>
        /// Static switch shared by all instances. When true, building heights are passed to Hata,
        /// added to receiver heights for the external model, and used in terrain lookups.
        /// </summary>
        static private  bool use_building_db_for_height_lookup=false;
        public Propagation()
        {
            // Going through setFrequency instead of the field keeps logfreq and customHata
            // consistent with frequency from the start.
            setFrequency(911);            
            local_bad = 0;
        }
        public override string ToString()
        {
            // Display summary: spacing comes from the metre property, and the sector range is
            // formatted with up to two decimals.
            return prop_model + " space " + Pass_thru_spacing + " TMDirect" + getTMDirect + " group" + propGroup + " txgroup" + selected_tx_group + " secRange" + initial_sector_range.ToString("###.##");
        }
        internal bool DoesItHaveGoodClutter()
        {
            // Because gcdb is static, this is true once SetGCDB has succeeded for any instance.
            return gcdb != null;
        }

        public static bool Override_sector_settings
        {
            get
            {
                return override_sector_settings;
            }
            set
            {
                override_sector_settings = value;
            }
        }
        static internal bool Use_building_db_for_height_lookup
        {
            get
            {
                return use_building_db_for_height_lookup;
            }
            set
            {
                use_building_db_for_height_lookup = value;
            }
        }
        /// <summary>
        /// The four tests compare clutterType with codes 0 to 3. Any other value makes all four
        /// false, so the margin methods add no clutter loss.
        /// </summary>
        internal bool use_no_clutter()
        {
            return clutterType == 0;
        }
        internal bool use_clutter_pass_thru()
        {
            return clutterType == 1;
        }
        internal bool use_clutter()
        {
            return clutterType==2;
        }
        internal bool use_const_clutter()
        {
            return clutterType == 3;
        }
        public double Pass_thru_spacing
        {
            get
            {
                return pass_thru_spacing;
            }
            set
            {
                pass_thru_spacing = value;
                // Keeps the kilometre copy in step: 30 m gives 0.03 km.
                pass_thru_spacingKM = (float)(0.001 * value);
            }
        }
        public double GetPassThruSpacingKM()
        {
            // Computed from the metre field on each call, independently of pass_thru_spacingKM.
            return pass_thru_spacing*0.001;
        }

        public bool UseFortran
        {
            get
            {
                // True only for FromExternal, the model whose loss comes from
                // CalculateSimplePathLossWrapper.
                return prop_model== propModel.FromExternal;
            }
        }
        public  string GetPropNameDisplay()
        {
            // The static override flag decides whether this object's model name or a fixed sector
            // message is shown.
            if (!override_sector_settings)
            {
                return "Using sector specific settings";
            }
            return PropName;
        }
        public string PropName
        {
            get
            {
                // The name is worked out once and cached in propName, so later changes to
                // prop_model or propGroup do not refresh it. A clone starts uncached because
                // propName is private.
                if (propName == null)
                {
                    if (prop_model == propModel.FromExternal)
                    {
                        List<string> names = MeshUtilities.GetPropModelNames();
                        // propGroup is indexed from 1 (redunant with index in list), so subtract
                        if (propGroup <= names.Count && propGroup >= 1)
                        {
                            // propGroup 1 maps to names[0]; propGroup 3 with five names gives
                            // names[2], while 0 or 6 falls to the generic label.
                            propName = names[propGroup - 1];
                        }
                        else // must have been deleted because it was bad, just show propGroup  number for now
                        {
                            propName = "Propagation Group " + propGroup;
                        }
                    }
                    else
                    {
                        if (prop_model == propModel.Hata)
                        {
                            propName = "Hata";
                        }
                        else if (prop_model == propModel.FreeSpace)
                        {
                            propName = "Free Space";
                        }
                        else
                        {
                            propName = "(unknown)";
                        }
                    }
                }
                return propName;
            }
        }
        internal void setFrequency(double f)
        {
            // All three values are updated together so they stay in agreement; f must be positive
            // for Log10 to give a finite value.
            frequency = f;
            logfreq = Math.Log10(frequency);
            customHata.setFrequency(f);
        }
        internal string getPropModelStringAndGroup()
        {
            // Only the external model's text carries a group name, through PropName; the others
            // just name the model.
            if (prop_model == propModel.FromExternal)
            {
                return "Clear Router Cache for: "+PropName;
            }
            else
            {
                if (prop_model == propModel.Hata)
                {
                    return "Hata";
                }
                else if (prop_model == propModel.FreeSpace)
                {
                    return "Free Space";
                }
                else
                {
                    return "(unknown)";
                }
            }
        }
        internal static bool SetGCDB(string dbdir, int gctype, string gcAttenFile)
        {
            // Both the directory and the attenuation file must exist; otherwise false is returned
            // and gcdb is left as it was.
            if (!Directory.Exists(dbdir)) { return false; }
            if (!File.Exists(gcAttenFile)) { return false; }
            // Use defaults like in the tiler
            try
            {
                GcvrDBType gct = (GcvrDBType)gctype;
                long maxMemRequest = 1000000000; // 1 gig default
                IniParser p2 = new IniParser(Path.Combine(DataPath.CommonDir, "config","allatia.ini"));
                // Optional setting in the common allatia.ini; if it is missing or empty, the
                // default is kept.
                string mem_request_str = p2.GetSetting("cscalc", "GroundCoverDBMaxMemoryUsageRequest");
                if (mem_request_str != null && mem_request_str.Length > 0)
                {
                    // A parse failure falls back to the default, and parsed values under the
                    // minimum are raised: "500000000" becomes 1000000000, while "2000000000" is
                    // kept.
                    if (!Int64.TryParse(mem_request_str, out maxMemRequest))
                    {
                        maxMemRequest = 1000000000;
                    }
                    else
                    {
                        if (maxMemRequest < 1000000000) // minimum is 1 gig, total gcdb data will be div by two (use_disk_cache_half)
                        {
                            maxMemRequest = 1000000000;
                        }
                    }
                }
                // Initialises the ground cover singleton that getClutterCode, getClutterLoss and
                // getClutterPassThru read directly; gcdb only records that the database exists.
                allatia.groundCover.Singleton.InitSingleton(gct, dbdir, maxMemRequest, gcAttenFile);
                gcdb = allatia.groundCover.Singleton.GcvrDatabase;
            }
            catch (Exception e)
            {
                // A failure in the cast, the ini read or the initialisation clears gcdb, so
                // clutter loss falls back to 0.
                gcdb = null;
                return false;
            }
            return true;
        }
        internal bool IsEqual(Propagation p)
        {
            // Compares the settings listed here, with spacing through the metre property.
            // customHata, the lookup tables and pass_thru_spacingKM are not compared, so two
            // objects differing only there count as equal.
            if (prop_model != p.prop_model) { return false; }
            if (clutterType != p.clutterType) { return false; }
            if (const_pass_thru != p.const_pass_thru) { return false; }
            if (frequency != p.frequency) { return false; }
            if (getTMDirect != p.getTMDirect) { return false; }
            if (propGroup != p.propGroup) { return false; }
            if (selected_tx_group != p.selected_tx_group) { return false; }
            if (initial_sector_range != p.initial_sector_range) { return false; }
            if (Pass_thru_spacing != p.Pass_thru_spacing) { return false; }
            return true;
        }
        internal Propagation ClonePropagation()
        {
            try
            {
                // An XML round trip gives a deep copy of serialisable public state. Private fields
                // such as propName, local_bad and OnErrorTimeOut come back at their constructor or
                // default values.
                XmlSerializer xmlConv = new XmlSerializer(typeof(Propagation));
                Stream propStream = new MemoryStream();
                using (propStream)
                {
                    xmlConv.Serialize(propStream, this);
                    // The rewind is needed so Deserialize reads from the start of what was just
                    // written.
                    propStream.Seek(0, SeekOrigin.Begin);
                    Propagation newprop = (Propagation)xmlConv.Deserialize(propStream);
                    return newprop;
                }
            }
            catch (Exception)
            {
                // On any serialisation failure a default object is returned, so the caller always
                // gets a non-null result but loses these settings.
                return new Propagation();
            }
        }
        internal bool SetupPropagationOK()
        {
            // Returns false whenever the ground cover database is missing, even for modes that do
            // not need it. Only modes 1 and 2 are switched off; constant mode 3 needs no database
            // and is kept.
            if (!DoesItHaveGoodClutter())
            {
                if (use_clutter_pass_thru() || use_clutter())
                {
                    System.Windows.Forms.MessageBox.Show("Warning, The clutter files are not set up properly, The clutter selection has been turned to none.");
                    clutterType = 0; // turn it off
                }
                return false;
            }
            return true;
        }
        internal string ToStringForCRC()
        {
            // Fields are joined without separators in a fixed order, so the resulting text depends
            // on both the values and this order.
            string format = "##########.0###";
            string txt = clutterType.ToString();
            txt = txt + pass_thru_spacing.ToString(format);
            txt = txt + const_pass_thru.ToString(format);
            txt = txt + prop_model.ToString();
            txt = txt + frequency.ToString(format);
            txt = txt + selected_tx_group;
            txt = txt + propGroup.ToString();
            txt = txt + initial_sector_range.ToString(format);
            // Both flags use the same tokens, so only their position in the string tells them
            // apart.
            txt = txt + (UseFortran ? "usfo" : "nofo");
            txt = txt + (getTMDirect ? "usfo" : "nofo");
            txt = txt + customHata.ToStringForCRC();
            return txt;


        }

        internal static double getDistanceApproxKM(LatLongPt tx, LatLongPt rx)
        {
            // Flat-earth approximation: the latitude difference is taken in km, and the longitude
            // difference is shrunk by the cosine of the mean latitude. At 60 degrees the cosine is
            // 0.5, so one degree of longitude counts as half a degree of latitude.
            double avelat = 0.5 * (tx.latitude + rx.latitude);
            double clat = Math.Cos(avelat * Math.PI / 180);
            double dLat = (tx.latitude - rx.latitude) * MeshParams.KM_PER_DEGREE;
            double dLong = (tx.longitude - rx.longitude) * MeshParams.KM_PER_DEGREE * clat;
            return Math.Sqrt(dLat * dLat + dLong * dLong);
        }
        internal double getDistance(LatLongPt tx, LatLongPt rx)
        {
            // Same calculation as getDistanceApproxKM, as an instance method.
            double avelat = 0.5 * (tx.latitude + rx.latitude);
            double clat = Math.Cos(avelat * Math.PI / 180);
            double dLat = (tx.latitude - rx.latitude) * MeshParams.KM_PER_DEGREE;
            double dLong = (tx.longitude - rx.longitude) * MeshParams.KM_PER_DEGREE * clat;
            return Math.Sqrt(dLat * dLat + dLong * dLong);
        }


        /** returns the margin = (TX_POWER-RX_THRESHOLD) + (TX_GAIN + RX_GAIN - LOSSES) - (PL)
         * The second group of terms does not depend on propagation,
         * the TX_POWER-RX_THRESHOLD does, so that is taken into account separately
         * PL = pathloss
         * If margin positive - the RX will hear the TX
         * A smaller margin means the layer will be loaded less
         */
        internal double getMargin(MeterPt a, MeterPt b, ModelParameters mp)
        {
            double signal;
            double distance_km;
            // Signal and distance are discarded; the margin comes from the full calculation in
            // getMarginAndSignal.
            return getMarginAndSignal(a, b, mp, out signal, out distance_km);
        }
        /*
            This one also gives distance to calling function
         */
        internal double getMarginAndDistance(MeterPt a, MeterPt b, ModelParameters mp, out double distance_km)
        {
            double signal;
            return getMarginAndSignal(a, b, mp, out signal, out distance_km);
        }
      internal double getMarginSignalDistance(MeterPt a, MeterPt b, ModelParameters mp, out double signal, out double distance_km)
        {
            return getMarginAndSignal(a, b, mp, out signal, out distance_km);
        }
        /*
         * v7.4 implementation of transmitters on same layer that don't care about propagation
         */
        internal double getPathLossSameType(double d_km,PropagationTX tx,MeterBase txx, MeterBase rx, MeterType m_t)
        {
            // Path loss when both ends share one meter type m_t; tx supplies the transmitter
            // position, frequency and height.
            double pathloss = 0;
            if (prop_model == propModel.FreeSpace)
            {
                // Free-space loss in dB for km and MHz: 2 km at 900 MHz gives
                // 20*log10(1800)+32.45, about 65.1+32.45 = 97.6 dB. A zero distance gives negative
                // infinity.
                return 20*Math.Log10(d_km*tx.Frequency)+32.45;
            }
            else if (prop_model == propModel.Hata)
            {
                double txbuildingHeight = 0;
                double rxbuildingHeight = 0;
                // Building heights are looked up only when the static flag is set; otherwise both
                // stay 0.
                if (use_building_db_for_height_lookup)
                {
                    txbuildingHeight = GetBuildingHeightWrapper(tx.theLatLong.latitude, tx.theLatLong.longitude);
                    rxbuildingHeight = GetBuildingHeightWrapper(rx.latitude, rx.longitude);
                }
                // m_t is passed for both the transmitting and the receiving type.
                return customHata.getPathLoss(d_km, m_t, m_t, txbuildingHeight, rxbuildingHeight, (float)tx.Height, (float)rx.Antenna_height);
            }
            // Reached only for FromExternal, which getMarginAndSignalSameType handles before
            // calling here, so the result is 0.
            return pathloss;
        }
      
         internal static double GetBuildingHeightWrapper(double latitude,double longitude)
        {
            // return the building height at the given location
            int error_code = 0;
            double building_height = 0;
            // Only the height is returned; IsThereABuildingHere is the variant that also honours
            // the lookup's success result.
            Building.GetBuildingHeight(latitude, longitude, out building_height, out error_code);
            return building_height;
        }
        internal static bool IsThereABuildingHere(LatLongPt lp)
        {
            int error_code = 0;
            double building_height = 0;
            // A failed lookup and a height of 0 both mean no building.
            if (!Building.GetBuildingHeight(lp.latitude, lp.longitude, out building_height, out error_code)) { return false; }
            return (building_height > 0);
        }
        internal static bool IsThereABuildingHere(double latitude, double longitude)
        {
            return IsThereABuildingHere(new LatLongPt(latitude, longitude));
        }
        
        /// <summary>
        /// This is used only for TM's (RX handled below)
        /// </summary>
        internal double getMarginAndSignalSameType(CacheHolder theCacheHolder, PropagationTX tx, MeterBase a, MeterBase b, ModelParameters mp, out double signal, out double distance_km)
        {
            // Both ends are treated as the receiver's meter type, so rx_type's gain minus location
            // loss counts twice: gain 5 with location loss 1 gives link gain 8. The layer's
            // tx_power sets the margin.
            MeterType rx_type = mp.meterTypes.Types[b.meterTypeID];
            double link_antenna_gain = 2 * (rx_type.antenna_gain - rx_type.antenna_location_loss);
            double margin = tx.layer.theLayerType.tx_power - rx_type.rx_threshold;

            // note: this "distance" is the same one as if still using GEO (not ALLATIA)
            double distance = distance_km = getDistance(tx.theLatLong, b);
            if (prop_model == propModel.FromExternal)
            {
                // Ground elevations for both ends come from the terrain singleton, reusing one
                // reference variable for both calls.
                allatia.terrain.TerrainDBType terrainDatabaseReference = default(allatia.terrain.TerrainDBType);
                double terrain_height = 0;
                allatia.terrain.Singleton.GetElevation(b.latitude, b.longitude, ref terrain_height, ref terrainDatabaseReference);               
                RxLocate rx = new RxLocate(b.longitude, b.latitude, b.Antenna_height, terrain_height, b.getMeterIndex());
                double tx_terrain_height = 0;
                allatia.terrain.Singleton.GetElevation(a.latitude, a.longitude, ref tx_terrain_height, ref terrainDatabaseReference);               
                RxLocate txx = new RxLocate(a.longitude, a.latitude, a.Antenna_height, tx_terrain_height, a.getMeterIndex());

                // Each endpoint gets its id from the cache's index lookup before the propagation
                // query, which receives the transmitter and both located endpoints.
                rx.id=theCacheHolder.ACache.getRxLocateIndex(rx);
                txx.id=theCacheHolder.ACache.getRxLocateIndex(txx);
                RFAnswer r = theCacheHolder.getPropagationForMesh(tx, txx, rx);
                double external_path_loss = r.pathlossDB;
                // External loss is used as is, with no clutter added.
                signal = rx_type.tx_power + link_antenna_gain - external_path_loss;
                return margin + link_antenna_gain - external_path_loss;
            }

            // Free space or Hata, after which clutter is added according to clutterType.
            double path_loss = getPathLossSameType(distance, tx, a, b, rx_type);
            double clutter_loss = 0;
            if (use_clutter_pass_thru())
            {
                clutter_loss = getClutterPassThruLoss(a, b, a.Antenna_height, b.Antenna_height, distance);
            }
            else if (use_clutter())
            {
                clutter_loss = getClutterLossTxRx(a,b);
            }
            else if (use_const_clutter())
            {
                clutter_loss = distance * const_pass_thru;
            }
            double margin_L = margin + link_antenna_gain - path_loss - clutter_loss;
            signal = rx_type.tx_power + link_antenna_gain - path_loss - clutter_loss;
            return margin_L;
        }
       
        /** returns the margin = (TX_POWER-RX_THRESHOLD) + (TX_GAIN + RX_GAIN - LOSSES) - (PL)
         * The second group of terms does not depend on propagation,
         * the TX_POWER-RX_THRESHOLD does, so that is taken into account separately
         * PL = pathloss It also gets the signal
         * If margin positive - the RX will hear the TX
         * A smaller margin means the layer will be loaded less
         */
        internal double getMarginAndSignal(MeterBase a, MeterBase b, ModelParameters mp, out double signal, out double distance_km)
        {
            int maxIndex = mp.meterTypes.Types.Count;
            int a_Ind = a.meterTypeID;
            int b_Ind = b.meterTypeID;
            // Indexes beyond the meter type list return a no_result signal and a negative margin
            // instead of throwing; each failing check returns its own distinct negative value.
            if (a_Ind >= maxIndex || b_Ind >= maxIndex)
            {
                local_bad++;
                // only show error twice
                if (local_bad <= 2)
                {
                    System.Windows.Forms.MessageBox.Show("bad index for meter type");
                }
                signal = ReportPt.no_result;
                distance_km = 0;
                return -9999.1;
            }
            MeterType m_a = mp.meterTypes.Types[a_Ind];
            MeterType m_b = mp.meterTypes.Types[b_Ind];
            // A link needs both meter types on one frequency; otherwise a different negative value
            // is returned.
            if (m_a.Frequency != m_b.Frequency)
            {
                // bad bad bad
                signal = ReportPt.no_result;
                distance_km = 0;
                return -9119.2;
            }
            // Example for the steps below: gains 5 and 3 with location losses 1 and 1 give link
            // gain 6. Tx 30 with threshold -90 at a and tx 20 with threshold -100 at b give 130
            // from a to b and 110 from b to a, so the margin is 110.
            double link_antenna_gain = m_a.antenna_gain + m_b.antenna_gain - (m_a.antenna_location_loss + m_b.antenna_location_loss);
            double margin_a_to_b = m_a.tx_power - m_b.rx_threshold;
            double margin_b_to_a = m_b.tx_power - m_a.rx_threshold;
            // Taking the smaller direction means a positive result requires each end to hear the
            // other.
            double margin = Math.Min(margin_a_to_b, margin_b_to_a);
            double d_km = getDistance(a, b);
            distance_km = d_km;
            // With path loss 120 and no clutter, the example gives margin 110+6-120 = -4 and
            // signal 20+6-120 = -94, the level a receives from b.
            double pathloss = getPathLoss(d_km, a, b, m_a, m_b);
            // External loss is returned without clutter terms.
            if (prop_model == propModel.FromExternal)
            {
                signal = m_b.tx_power + link_antenna_gain - pathloss;
                return margin + link_antenna_gain - pathloss;
            }

            double clutter_loss = 0;
            if (use_clutter_pass_thru())
            {
                clutter_loss = getClutterPassThruLoss(a, b, a.Antenna_height, b.Antenna_height, d_km);
            }
            else if (use_clutter())
            {
                clutter_loss = getClutterLossTxRx(a, b);
            }
            else if (use_const_clutter())
            {
                clutter_loss = d_km * const_pass_thru;
            }
            double margin_L = margin + link_antenna_gain - pathloss - clutter_loss;
            signal = m_b.tx_power + link_antenna_gain - pathloss - clutter_loss;
            return margin_L;
        }
        /** returns the margin = (TX_POWER-RX_THRESHOLD) + (TX_GAIN + RX_GAIN - LOSSES) - (PL)
         * The second group of terms does not depend on propagation, or rx like tx power
         * the TX_POWER-RX_THRESHOLD does, so that is taken into account separately
         * PL = pathloss It also gets the signal
         * If margin positive - the RX will hear the TX
         * 
         */
        internal double getMarginAndSignal(TransmitterData td, MeterBase meterPt, ModelParameters model, out double signal)
        {
            int maxIndex = model.meterTypes.Types.Count;
            int pt_index = meterPt.meterTypeID;
            // Only the upper bound is checked; a bad index returns its own negative value.
            if (pt_index >= maxIndex)
            {
                local_bad++;
                // only show error twice
                if (local_bad <= 2)
                {
                    System.Windows.Forms.MessageBox.Show("bad index for meter type");
                }
                signal = ReportPt.no_result;
                return -9999.7;
            }
            MeterType m_pt = model.meterTypes.Types[pt_index];
            // This gain covers the meter's antenna; the transmitter's antenna enters through the
            // pattern correction below.
            double link_antenna_gain = m_pt.antenna_gain - m_pt.antenna_location_loss;
            double margin = td.power_dBm - m_pt.rx_threshold;
            double pathloss = getPathLoss(td, meterPt, m_pt);

            // With a pattern, the gain toward the meter is looked up by azimuth and elevation
            // angle and subtracted from path loss, for every model including the external one.
            if (td.TheAntennaWrapper.HasAntennaPattern())
            {
                double az = 0, distance_km=0;
                Bearing.GetDistanceAndBearing(td.latLong, meterPt, out distance_km, out az);
                // Meter height above sea level is terrain (with buildings when the flag is set)
                // plus antenna height. It is compared with td.Elevation_and_height over the ground
                // distance in metres.
                double terrain_height=MeshUtilities.GetTerrainElevation(meterPt.latitude,meterPt.longitude,use_building_db_for_height_lookup)+meterPt.Antenna_height;
                double atan = Math.Atan2(terrain_height - td.Elevation_and_height, 1000 * distance_km);
                // Atan2 gives radians, and the factor turns them into degrees: a meter 30 m below
                // the transmitter at 1 km gives about -1.72 degrees.
                double correction = td.TheAntennaWrapper.getCorrectionDB(az, atan * 57.29577951308232);
                // A positive correction reduces path loss, so antenna gain toward the meter raises
                // both signal and margin.
                pathloss -= correction;
                
            }
            if (prop_model == propModel.FromExternal)
            {
                signal = td.power_dBm + link_antenna_gain - pathloss;
                return margin + link_antenna_gain - pathloss;
            }
            double d_km = getDistance(td.latLong, meterPt);
            double clutter_loss = 0;
            if (use_clutter_pass_thru())
            {
                // Pass-through clutter is integrated along the path from td.latLong, while mode 2
                // instead adds clutter at the two ends.
                clutter_loss = getClutterPassThruLoss(td.latLong, meterPt, td.height, meterPt.Antenna_height, d_km);
            }
            else if (use_clutter())
            {
                clutter_loss = getClutterLossTxRx(td.latLong, td.height, meterPt, (double)meterPt.Antenna_height);
            }
            else if (use_const_clutter())
            {
                clutter_loss = d_km * const_pass_thru;
            }
            double margin_L = margin + link_antenna_gain - pathloss - clutter_loss;
            signal = td.power_dBm + link_antenna_gain - pathloss - clutter_loss;
            return margin_L;
        }
        internal double getPathLoss(double d_km, MeterBase tx, MeterBase rx, MeterType m_t,MeterType m_r)
        {
            double pathloss = 0;
            if (prop_model == propModel.FreeSpace)
            {
                // The log term comes from m_t.getLogFrequency: 1 km at 900 MHz gives 0 + 20*2.954
                // + 32.45, about 91.5 dB.
                return 20*Math.Log10(d_km)+20*m_t.getLogFrequency()+32.45;
            }
            else if (prop_model == propModel.Hata)
            {
                double txbuildingHeight = 0;
                double rxbuildingHeight = 0;
                if (use_building_db_for_height_lookup)
                {
                    txbuildingHeight = GetBuildingHeightWrapper(tx.latitude, tx.longitude);
                    rxbuildingHeight = GetBuildingHeightWrapper(rx.latitude, rx.longitude);
                }
                    // Hata gets both meter types and both building heights, which stay 0 unless
                    // the static flag is set.
                    return customHata.getPathLoss(d_km, m_t, m_r, txbuildingHeight, rxbuildingHeight, tx.Antenna_height, rx.Antenna_height);
            }
            else if (prop_model == propModel.FromExternal)
            {
                float rx_height = (float)rx.Antenna_height;
                if (use_building_db_for_height_lookup)
                {
                    // For the external model the building height is added to the receiver antenna
                    // height instead of being passed separately; the transmitter height is not
                    // raised.
                    rx_height += (float)GetBuildingHeightWrapper(rx.latitude, rx.longitude);
                }
                float fzc;
                // The search radius reaches 100 m beyond the receiver so the model covers the end
                // point: a 5 km link uses 5.1 km.
                float maxkm = (float)(d_km+0.1);
                pathloss = CalculateSimplePathLossWrapper(tx, (float)tx.Antenna_height, rx,  rx_height, (float)m_t.Frequency, propGroup, maxkm, pass_thru_spacingKM, out fzc);
                return pathloss;
            }
            return pathloss;
        }
        internal double getPathLoss(TransmitterData td,MeterBase rx,MeterType m_r)
        {
            double dummy = 0;
            // Fresnel clearance is dropped; use the overload with the out parameter to keep it.
            return getPathLoss(td, rx, m_r, out dummy);
        }
        internal double getPathLoss(TransmitterData td,MeterBase rx,MeterType m_r,out double fresnel_clearance)
        {
            double pathloss = 0;
            // This default is what the free-space and Hata branches return, since they compute no
            // clearance; only the external branch overwrites it.
            fresnel_clearance = 64.32;
            double d_km = getDistance(td.latLong, rx);
            if (prop_model == propModel.FreeSpace)
            {
                pathloss = 20*Math.Log10(d_km)+20*m_r.getLogFrequency()+32.45;                
                return pathloss;
            }
            else if (prop_model == propModel.Hata)
            {
                double rxbuildingHeight = 0;
                if (use_building_db_for_height_lookup)
                {
                    rxbuildingHeight = GetBuildingHeightWrapper(rx.latitude, rx.longitude);
                }
                // This Hata overload takes the transmitter height directly and only the receiver's
                // building height.
                pathloss = customHata.getPathLoss(d_km, td.height ,m_r, rxbuildingHeight, rx.Antenna_height);
                return pathloss;
            }
            else if (prop_model == propModel.FromExternal)
            {
                float rx_height = (float)rx.Antenna_height;
                if (use_building_db_for_height_lookup)
                {
                    rx_height += (float)GetBuildingHeightWrapper(rx.latitude, rx.longitude);
                }
                float fzc;
                float maxkm = (float)(d_km + 0.1);
                // Frequency comes from the transmitter record, not from the meter type.
                pathloss = CalculateSimplePathLossWrapper(td.latLong, (float)td.height, rx, rx_height, (float)td.frequency, propGroup, maxkm, pass_thru_spacingKM, out fzc);
                fresnel_clearance = fzc;
                return pathloss;
            }
            return pathloss;
            
        }
        private bool ValidForDemo(LatLongPt p1, LatLongPt p2)
        {
            if (!ValidForDemo(p1)) { return false; }
            return ValidForDemo(p2);
        }
        /// <summary>
        /// True only inside a closed box, edges included: longitude from -124 to -122 and latitude
        /// from 43 to 45.
        /// </summary>
        static internal bool ValidForDemo(LatLongPt p1)
        {
            if (p1.longitude > -122) { return false; }
            if (p1.longitude < -124) { return false; }
            if (p1.latitude > 45) { return false; }
            if (p1.latitude < 43) { return false; }
            return true;
        }
        private string getResult(string lab, double pathloss, double fzc)
        {
            // One-line summary with loss and Fresnel clearance at four decimals.
            return lab + "  pl=" + pathloss.ToString("f4") + "  f_z_c=" + fzc.ToString("f4");
        }
        private void LogInputs(LatLongPt p1, float height1, LatLongPt p2, float height2, float freq)
        {
        }
        internal static bool IsTooCloseToCalc(LatLongPt p1, LatLongPt p2)
        {
            double dlat = p2.latitude - p1.latitude;
            double dlon = p2.longitude - p1.longitude;
            double d2 = dlat * dlat + dlon * dlon;
            // A squared degree distance below 1e-8 counts as too close: points 0.00005 degrees
            // apart on each axis give 5e-9.
            return d2<1e-8;
        }
        internal static double CalculateSimplePathLossWrapper(LatLongPt p1, float height1, LatLongPt p2, float height2, float freq,int propIndex, float maxRadKM,float spaceKM, out float fresnel_zone_clearance)
        {
            // Starts low so that a loss the model never sets falls under the clamp below.
            double path_loss=-9999;
            fresnel_zone_clearance = 64.64f;
            int error_code = 0;
            double pathDistance = 0.0;
            double azimuth = 0.0;
            double fresnel_clearance = 0.0;
            if (IsTooCloseToCalc(p1, p2))
            {
                // Coincident points return 0 loss without calling the model, and the Fresnel
                // clearance keeps its default.
                return 0;
            }
            try
            {

                // Ground elevation at the transmitter; height1 is the antenna height above it.
                double p1_height = MeshUtilities.GetTerrainElevationWrapper(p1.latitude, p1.longitude, use_building_db_for_height_lookup);
                PolarizationAxisType p_axis = PolarizationAxisType.VERTICAL;
                TxSpec txs = new TxSpec(p1.latitude, p1.longitude, p1_height, height1, maxRadKM, freq, p_axis);
                bool wall_crossing = true;
                // A new model object is built on every call, with wall crossing on, for the given
                // propagation group index and sample spacing.
                allatia.propModel.PropModel propModel = new allatia.propModel.PropModel(propIndex, txs, spaceKM, wall_crossing,false);
               
                // Receiver height is measured from the ground.
                RemoteHeight.Type hgtType = RemoteHeight.Type.GROUND;
                // this call is slooooow SLOW!!!!!
                propModel.calc_pathloss(p2.latitude, p2.longitude,
                    hgtType, height2, ref pathDistance,
                    ref azimuth, ref path_loss, ref fresnel_clearance);
                fresnel_zone_clearance = (float)fresnel_clearance;
            }
            catch (System.Exception e)
            {
                // Any exception becomes this code, which is not 1 or 1001 and so is reported
                // through the Fortran error path below.
                error_code = 911;
            }
            if (error_code > 0)
            {
                // show lat lon out to ten places
                string format = "###0.0#######";
                string ll1 = "LatLngHght1: ( " + p1.latitude.ToString(format) + ", " + p1.longitude.ToString(format) + ", " + height1.ToString(format) + ")";
                string ll2 = "  LatLngHght2: ( " + p2.latitude.ToString(format) + ", " + p2.longitude.ToString(format) + ", " + height2.ToString(format) + ")";
                string newError = "Error "+error_code+" encountered while calculating pathloss for points: "+ll1+ll2;
                switch (error_code)
                {
                    case 1:
                    case 1001:
                       System.Windows.Forms.MessageBox.Show(newError);                        
                        break;
                    default:
                        ALLATIA.Core.Studies.Fortran.Error.ReportFtnError(newError+"\n\n",error_code,true,true);
                        break;                    
                }
                
                System.Timers.Timer MyTimer = new System.Timers.Timer(2000);
                MyTimer.Enabled = true;
                // After reporting, the failure reaches the caller as a PathLossException carrying
                // the code, not as a return value.
                throw new PathLossException { ErrorCode = error_code };
            }
            // Values below -1000, including an unset -9999, come back as -1000.
            if (path_loss < -1000)
            {
                path_loss = -1000;
            }
            return path_loss;
        }
        /// <summary>
        /// Clears OnErrorTimeOut and stops the timer that raised the event so that it does not fire
        /// again.
        /// </summary>
        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            OnErrorTimeOut = false;
            System.Timers.Timer MyTimer = source as System.Timers.Timer;
            if (MyTimer != null)
            {
                MyTimer.Enabled = false; // Set the Enabled property to false to stop the timer from raising any further events.
                MyTimer = null;
            }
        }
        internal double getClutterPassThruLoss(LatLongPt tx, LatLongPt rx, double tx_high, double rx_high, double d_km)
        {
            
            // Trapezoid rule along the straight line: the ends are weighted by half a step and
            // inner samples by a full step, so the total scales with km. A 30 m spacing on a 1 km
            // path gives (int)(0.5+33.33) = 33 steps of 1/33 km, with 32 inner samples.
            double step = pass_thru_spacing * 0.001;
            int numSteps = (int)(0.5+d_km / step);
            // At least two steps, so a 10 m path, whose step count rounds to 0, still samples the
            // midpoint.
            numSteps = Math.Max(numSteps, 2);
            step = d_km / numSteps;
            double nsm = numSteps;
            double sum = 0.5 * step * (getClutterPassThru(tx.latitude, tx.longitude, tx_high) + getClutterPassThru(rx.latitude, rx.longitude, rx_high));
            for (int k = 1; k < numSteps; k++)
            {
                double f = k / nsm;
                double omf = 1 - f;
                // Position and height are interpolated linearly in degrees and metres, matching
                // the flat approximation used for distance.
                double tempLat = omf * tx.latitude + f * rx.latitude;
                double tempLon = omf * tx.longitude + f * rx.longitude;
                double tempHeight = omf * tx_high + f * rx_high;
                sum += step * getClutterPassThru(tempLat, tempLon, tempHeight);
            }
            return sum;
        }
        internal double getClutterLossTxRx(MeterBase t, MeterBase r)
        {
            // Mode 2 loss is taken only at the two ends, each counted when the clutter there is at
            // least as tall as that antenna.
            return getClutterLoss(t.latitude,t.longitude,t.Antenna_height)+
                getClutterLoss(r.latitude,r.longitude,r.Antenna_height);
        }
        internal double getClutterLossTxRx(LatLongPt tx,double txh,LatLongPt rx, double rxh)
        {
            return getClutterLoss(tx.latitude, tx.longitude, txh) +
                getClutterLoss(rx.latitude, rx.longitude, rxh);
        }
        internal int getClutterCode(double lat, double lng)
        {
            int clutterCode = 0;
            int height_meters = 0;
            // Without the database the code stays 0.
            if (gcdb != null)
            {
                allatia.groundCover.Singleton.GetGroundcover(lat, lng, out clutterCode, out height_meters);
            }
            return clutterCode;
        }
        /// <summary>
        /// Get the loss due to clutter in db at a location with the given height above ground (not sea level)
        /// </summary>
        /// <returns>the clutter loss in db, or 0 when the clutter is lower than the given height</returns>
        internal double getClutterLoss(double lat, double lng, double height)
        {
            if (gcdb == null) { return 0; }
            int clutterCode = 0;
            int height_meters = 0;
            allatia.groundCover.Singleton.GetGroundcover(lat, lng, out clutterCode, out height_meters);
            // An antenna at or below the clutter top gets the table loss: clutter 10 m with a 6 m
            // antenna returns the table value, while a 12 m antenna returns 0.
            if (height_meters >= height)
            {
                return gcClutterLookup.Lookup(clutterCode);
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Get the loss due to clutter in db at a location that is passed through
        /// </summary>
         internal double getClutterPassThru(double lat, double lng, double at_height)
        {
            if (gcdb == null) {
                return 0;
            }
            int clutterCode = 0;
            int height_meters = 0;
            allatia.groundCover.Singleton.GetGroundcover(lat, lng, out clutterCode, out height_meters);
            // Same height rule as getClutterLoss but read from the pass-through table;
            // getClutterPassThruLoss calls it once per sample.
            if (height_meters >= at_height)
            {
                return gcPassThruLookup.Lookup(clutterCode);
            }
            return 0;
        }

    }

}
