/*
 * Holds one shared set of map display preferences (view and light angles, map scale, origin,
 * legend, border pen, and the unit choices for length, power and antenna gain) and converts values
 * between stored and displayed units. The angle factors are 1.0 except while XML is being read or
 * written, so angle properties pass stored radians through unchanged and convert to degrees only
 * for XML. The length and gain factors likewise become neutral during one XML direction. Power is
 * kept in dBW, and the static methods convert it to the chosen display unit and back. The XML
 * overrides hand the listed properties to the base class and keep the border pen in the node's
 * first child.
 */
using System;
using System.Xml;
using ALLATIA.Geo;

namespace ALLATIA.Core
{
    public class MapPrefInfo : ALLATIABaseObject
    {
        #region Constants

        /// <summary>
        /// Lower and upper bounds that ReadMapScaleFromString clamps a parsed scale to, after the
        /// unit conversion.
        /// </summary>
        private const double MIN_MAP_SCALE = 0.00001;
        private const double MAX_MAP_SCALE = 500.0;

        #endregion        

        #region Singleton stuff

        /// <summary>
        /// Created during static initialisation; with the constructor private, GetInstance always
        /// returns this same object.
        /// </summary>
        private static MapPrefInfo m_Instance = new MapPrefInfo();

        #endregion

        #region Fields

        /// <summary>
        /// Static, so every caller shares one measurement system, as with power units and antenna
        /// gain type below, while the other preferences are per-instance fields.
        /// </summary>
        protected static MeasurementSystem m_MeasurementSystem = MeasurementSystem.METRIC;
        /// <summary>
        /// Held as text; only GetMapScale and ReadMapScaleFromString turn scales into and out of
        /// "1:N" form.
        /// </summary>
        private String m_MapScale = "5.0"; // String is for XML compatibility
        public String MapScale { get { return m_MapScale; } set { m_MapScale = value; } }
        public static MeasurementSystem MeasurementSystem { get { return m_MeasurementSystem; } set { m_MeasurementSystem = value; } }
        /// <summary>
        /// Stored in radians (π/2); the property getter and setter apply RADIAN_TO_DEG and
        /// DEG_TO_RADIAN, which are 1.0 outside XML writing and reading respectively.
        /// </summary>
        private double m_ViewElevationAngle = Math.PI / 2.0;
        /// <summary>
        /// Outside XML input/output both factors are 1.0, so callers read and write radians
        /// directly; while reading XML the value given is degrees (90 becomes π/2), and while
        /// writing XML the getter yields degrees. Setting also marks the object as updated.
        /// </summary>
        public double ViewElevationAngle { get { return m_ViewElevationAngle * RADIAN_TO_DEG; } set { m_ViewElevationAngle = value * DEG_TO_RADIAN; ObjectState = ObjectStateType.Updated; } }
        private double m_ViewAzimuth = Math.PI;
        public double ViewAzimuth { get { return m_ViewAzimuth * RADIAN_TO_DEG; } set { m_ViewAzimuth = value * DEG_TO_RADIAN; ObjectState = ObjectStateType.Updated; } }
        public enum OriginType
        {
            LOWER_LEFT_CORNER = 0,
            CENTER_OF_PLOT_AREA = 1,
            DIGITIZE_FROM_PLOTTER = 2
        };

        /// <summary>
        /// Indexed by the OriginType value, so entries must stay in the enum's order.
        /// </summary>
        public static String[] OriginTypeStrings = { "lower left corner",
			"center of plot area",
			"digitize from plotter" };

        private OriginType m_Origin;
        public OriginType Origin { get { return m_Origin; } set { m_Origin = value; ObjectState = ObjectStateType.Updated; } }
        private bool m_bShowLegend;
        public bool ShowLegend { get { return m_bShowLegend; } set { m_bShowLegend = value; ObjectState = ObjectStateType.Updated; } }

        public enum PowerDisplayUnitsType
        {
            dBmW = 0,
            dBW = 1,
            dBkW = 2,
            mW = 3,
            W = 4,
            kW = 5
        };

        /// <summary>
        /// GetDisplayUnits indexes this by the enum's integer value, so its order must match
        /// PowerDisplayUnitsType.
        /// </summary>
        public static String[] PowerDisplayUnitsTypeStrings = { "dBmW", "dBW", "dBkW", "mW", "W", "kW" };

        /// <summary>
        /// The unit used for display; internally power values are dBW, which is also the default
        /// here.
        /// </summary>
        private static PowerDisplayUnitsType m_PowerDisplayUnits = PowerDisplayUnitsType.dBW;
        public static PowerDisplayUnitsType PowerDisplayUnits { get { return m_PowerDisplayUnits; } set { m_PowerDisplayUnits = value; } }

        public enum AntennaGainTypes
        {
            dBi = 0,
            dBd = 1
        }

        /// <summary>
        /// Indexed by the AntennaGainTypes value, in the same order.
        /// </summary>
        public static String[] AntennaGainTypesStrings = { "dBi", "dBd" };
        private static AntennaGainTypes m_AntennaGainType = AntennaGainTypes.dBi;
        public static AntennaGainTypes AntennaGainType { get { return m_AntennaGainType; } set { m_AntennaGainType = value; } }

        /// <summary>
        /// Not part of the base-class write order; the XML methods read and write it separately
        /// through the node's first child.
        /// </summary>
        private PenDesc m_BorderPenDesc = new PenDesc(PenDesc.DashStyleType.SOLID, 0.7, Color.GetBlack());
        public PenDesc BorderPenDesc { get { return m_BorderPenDesc; } set { m_BorderPenDesc = value; ObjectState = ObjectStateType.Updated; } }
        private bool m_bAlignMapCenterWithStudyGrid;
        public bool AlignMapCenterWithStudyGrid { get { return m_bAlignMapCenterWithStudyGrid; } set { m_bAlignMapCenterWithStudyGrid = value; ObjectState = ObjectStateType.Updated; } }

        private bool m_bForce2d;
        public bool DisplayAs2D { get { return m_bForce2d; } set { m_bForce2d = value; ObjectState = ObjectStateType.Updated; } }

        private bool Do3D
        {
            get
            {
                return false; /*Force setting for now*/
            }
            set
            {
            }
        }

        private double m_VertScaleMult = 1.0;
        public double VertScaleMult { get { return m_VertScaleMult; } set { m_VertScaleMult = value; ObjectState = ObjectStateType.Updated; } }

        private double m_BaseHeight;
        public double BaseHeight { get { return m_BaseHeight; } set { m_BaseHeight = value; ObjectState = ObjectStateType.Updated; } }

        private double m_CursorHeight;
        public double CursorHeight { get { return m_CursorHeight; } set { m_CursorHeight = value; ObjectState = ObjectStateType.Updated; } }

        private bool m_bUseDirectionalLight;
        public bool UseDirectionalLight { get { return m_bUseDirectionalLight; } set { m_bUseDirectionalLight = value; ObjectState = ObjectStateType.Updated; } }

        /// <summary>
        /// 15° in radians, converted through the same factors as the view angles.
        /// </summary>
        private double m_LightElevationAngle = 15.0 * Math.PI / 180.0;
        public double LightElevationAngle { get { return m_LightElevationAngle * RADIAN_TO_DEG; } set { m_LightElevationAngle = value * DEG_TO_RADIAN; ObjectState = ObjectStateType.Updated; } }

        /// <summary>
        /// 315° in radians.
        /// </summary>
        private double m_LightAzimuth = 315.0 * Math.PI / 180.0;
        public double LightAzimuth { get { return m_LightAzimuth * RADIAN_TO_DEG; } set { m_LightAzimuth = value * DEG_TO_RADIAN; ObjectState = ObjectStateType.Updated; } }
        #endregion

        #region Constructors/Destructors

        /// <summary>
        /// Default constructor - starts a basic MapPref.
        /// </summary>
        private MapPrefInfo()
        {
        }

        /// <summary>
        /// Returns the single instance created at static initialisation; no other instance can be
        /// constructed.
        /// </summary>
        public static MapPrefInfo GetInstance()
        {
            return m_Instance;
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~MapPrefInfo() { }

        #endregion

        #region Methods

        /// <summary>
        /// Turns a dBW value into the given unit: dB units shift by 30 per factor of 1000, and
        /// linear units use 10^(dB/10). For example, 0 dBW gives 30 dBmW or 1000 mW, and 20 dBW
        /// gives 100 W. An unknown unit shows a message box and returns 0.
        /// </summary>
        public static double ConvertToPowerDisplayUnits(PowerDisplayUnitsType units, double power_in_dBW)
        {
            switch (units)
            {
                case PowerDisplayUnitsType.dBmW:
                    return power_in_dBW + 30.0;
                case PowerDisplayUnitsType.dBW:
                    return power_in_dBW;
                case PowerDisplayUnitsType.dBkW:
                    return power_in_dBW - 30.0;
                case PowerDisplayUnitsType.mW:
                    return Math.Pow(10.0, (power_in_dBW + 30.0) / 10.0);
                case PowerDisplayUnitsType.W:
                    return Math.Pow(10.0, (power_in_dBW) / 10.0);
                case PowerDisplayUnitsType.kW:
                    return Math.Pow(10.0, (power_in_dBW - 30.0) / 10.0);
                default:
                    System.Windows.Forms.MessageBox.Show("Unhandled case in MapPrefInfo::ConvertToPowerDisplayUnits!");
                    return 0;
            }
        }

        /// <summary>
        /// Inverse of ConvertToPowerDisplayUnits, returning dBW: 1000 mW gives 10·3 − 30 = 0 dBW.
        /// While XML is being read, the value is returned unchanged, because the file already holds
        /// dBW. For linear units, Math.Log10 of 0 is negative infinity and of a negative value is
        /// NaN.
        /// </summary>
        public static double ConvertFromPowerDisplayUnits(PowerDisplayUnitsType units, double power_in_displayed_units)
        {
            if (ReadingXML)
            {
                return power_in_displayed_units;
            }

            switch (units)
            {
                case PowerDisplayUnitsType.dBmW:
                    return power_in_displayed_units - 30.0;
                case PowerDisplayUnitsType.dBW:
                    return power_in_displayed_units;
                case PowerDisplayUnitsType.dBkW:
                    return power_in_displayed_units + 30.0;
                case PowerDisplayUnitsType.mW:
                    return 10.0 * Math.Log10(power_in_displayed_units) - 30.0;
                case PowerDisplayUnitsType.W:
                    return 10.0 * Math.Log10(power_in_displayed_units);
                case PowerDisplayUnitsType.kW:
                    return 10.0 * Math.Log10(power_in_displayed_units) + 30.0;
                default:
                    System.Windows.Forms.MessageBox.Show("Unhandled case in MapPrefInfo::ConvertFromPowerDisplayUnits!");
                    return 0;
            }
        }

        /// <summary>
        /// Chooses a rounding precision. Linear units with 0 &lt; power ≤ 0.1 get extra decimals
        /// from the truncated log10, returned as a negative count; everything else gets 2. For
        /// example, 0.003 W has log10 of −2.52, truncated to −2, so it returns −3 and
        /// GetDisplayPower rounds to 3 places; 0.1 gives log10 of −1, so it returns −2.
        /// </summary>
        public static int GetPowerDisplayUnitsFormat(PowerDisplayUnitsType units, double power)
        {
            switch (units)
            {
                case PowerDisplayUnitsType.mW:
                case PowerDisplayUnitsType.W:
                case PowerDisplayUnitsType.kW:
                    if (power <= 0.1 && power > 0)
                    {
                        // The cast truncates toward zero, so in this range the exponent is −1 or
                        // lower.
                        int exponent = (int)Math.Log10(power);
                        if (exponent <= 0)
                        {
                            String tempStr = "%-.";
                            tempStr += (1 - exponent);
                            tempStr += "lf";

                            return -(1 - exponent);
                        }
                    }
                    break;
            }

            return 2;
        }

        /// <summary>
        /// Combines the rounded display value with its unit label, for example 20 dBW in W gives
        /// "100 W".
        /// </summary>
        public static String GetDisplayPowerAndUnits(PowerDisplayUnitsType units, double power)
        {
            String str = "";

            double this_power = MapPrefInfo.GetDisplayPower(units, power);

            str = this_power + " ";
            str += MapPrefInfo.GetDisplayUnits(units);

            return str;
        }

        /// <summary>
        /// While XML is being written, the raw dBW value is returned so that files store dBW rather
        /// than a display unit.
        /// </summary>
        public static double GetDisplayPower(PowerDisplayUnitsType units, double power)
        {
            if (WritingXML)
            {
                return power;
            }

            double value = ConvertToPowerDisplayUnits(units, power);

            int format = GetPowerDisplayUnitsFormat(units, value);
            // The format may be negative, so its absolute value is used as the number of decimal
            // places.
            value = Math.Round(value, Math.Abs(format));

            return value;
        }

        public static String GetDisplayUnits(PowerDisplayUnitsType units)
        {
            return PowerDisplayUnitsTypeStrings[(int)units];
        }

        /// <summary>
        /// Parses a "1:N"-style string: commas are removed, the text is split on ':', and it fails
        /// unless there are exactly two parts. double.Parse throws a FormatException on non-numeric
        /// parts, and a zero denominator returns false. A negative ratio resets the scale to 1 and
        /// returns false. Otherwise the ratio is divided by the cm-per-km or inch-per-mile factor
        /// and clamped to the scale bounds.
        /// </summary>
        private bool ReadMapScaleFromString(String scale_string, MeasurementSystem measurement_system, double map_scale)
        {
            map_scale = 1.0; // Init so 1:Large Scale (1:1) won't get mixed up with 1:Very Small Number

            // Strip out commas from the scale string
            char cc = ',';
            String sc = scale_string;
            // Split and rejoin drops every comma, so "1:24,000" becomes "1:24000".
            String[] split = sc.Split(new char[] { cc });
            sc = "";
            foreach (String ss in split) sc += ss;

            char c = ':';
            split = sc.Split(new char[] { c });
            double numerator = 0.0;
            double denominator = 0.0;
            if (split.Length != 2)
            {
                return false;
            }
            numerator = double.Parse(split[0]);
            denominator = double.Parse(split[1]);

            if (denominator == 0)
            {
                return false;
            }

            map_scale = numerator / denominator;

            if (map_scale < 0)
            {
                map_scale = 1;
                return false;
            }

            // 100000 cm per km for metric, 63360 inches per mile otherwise; GetMapScale multiplies
            // by the same factors.
            if (measurement_system == MeasurementSystem.METRIC)
            {
                // Convert the map scale from centimeters on the map to kilometers on ground
                map_scale = map_scale / 100000.0;
            }
            else
            {
                // Convert the map scale from inches on the map to miles on ground
                map_scale = map_scale / 63360.0;
            }

            // Min/Max map scale
            if (map_scale < MIN_MAP_SCALE)
            {
                map_scale = MIN_MAP_SCALE;
            }
            if (map_scale > MAX_MAP_SCALE)
            {
                map_scale = MAX_MAP_SCALE;
            }

            return true;
        }

        /// <summary>
        /// Turns a ground-per-map-unit scale into a "1:N" label by multiplying by 100000 (metric)
        /// or 63360 (imperial) and rounding to a whole number. For example, metric 0.24 gives 24000
        /// and the label "1:24,000". Values matching the switch get comma-formatted labels; others
        /// use the default branch.
        /// </summary>
        private String GetMapScale(MeasurementSystem measurement_system, double scale)
        {
            long long_scale;
            if (measurement_system == MeasurementSystem.METRIC)
            {
                // Convert the map scale from kilometers on the ground to centimeters on the map
                long_scale = (long)Math.Round(100000.0 * scale);
            }
            else
            {
                // Convert the map scale from miles on the ground to inches on the map
                long_scale = (long)Math.Round(63360.0 * scale);
            }

            String tempStr;
            // Only these listed ratios get thousands separators; imperial 1.0 rounds to 63360 and
            // falls to the default branch, giving "1:63360".
            switch (long_scale)
            {
                case 100L:
                    tempStr = "1:100";
                    break;
                case 250L:
                    tempStr = "1:250";
                    break;
                case 500L:
                    tempStr = "1:500";
                    break;
                case 1000L:
                    tempStr = "1:1,000";
                    break;
                case 2500L:
                    tempStr = "1:2,500";
                    break;
                case 5000L:
                    tempStr = "1:5,000";
                    break;
                case 10000L:
                    tempStr = "1:10,000";
                    break;
                case 24000L:
                    tempStr = "1:24,000";
                    break;
                case 25000L:
                    tempStr = "1:25,000";
                    break;
                case 50000L:
                    tempStr = "1:50,000";
                    break;
                case 62500L:
                    tempStr = "1:62,500";
                    break;
                case 100000L:
                    tempStr = "1:100,000";
                    break;
                case 250000L:
                    tempStr = "1:250,000";
                    break;
                case 500000L:
                    tempStr = "1:500,000";
                    break;
                case 1000000L:
                    tempStr = "1:1,000,000";
                    break;
                case 25000000L:
                    tempStr = "1:25,000,000";
                    break;
                default:
                    {
                        double num = 0;
                        // Below 1000, the unrounded product is used to keep up to 6 decimals, so
                        // metric 0.0012345 gives "1:123.45" rather than "1:123".
                        if (long_scale < 1000)
                        {
                            num = measurement_system == MeasurementSystem.METRIC ? 100000.0 * scale : 63360.0 * scale;
                            tempStr = "1:" + System.Math.Round(num, 6);
                        }
                        else
                        {
                            tempStr = "1:" + long_scale;
                        }
                        break;
                    }
            }

            return tempStr;
        }
        #endregion

        public override bool ReadXML(System.Xml.XmlNode node)
        {
            bool ok = base.ReadXML(node);

            // The border pen is read from the first child only when the base read succeeded;
            // otherwise the failure is passed through.
            ok = ok ? m_BorderPenDesc.ReadXML(node.FirstChild) : ok;

            return ok;
        }

        public override bool UpdateXML(System.Xml.XmlNode node)
        {
            bool ok = base.UpdateXML(node);

            // Update also goes through the pen's ReadXML, using the same first-child node as
            // ReadXML.
            ok = ok ? m_BorderPenDesc.ReadXML(node.FirstChild) : ok;

            return ok;
        }

        public override bool WriteXML(XmlNode node)
        {
            // The element name and property write order are set before calling base.WriteXML so
            // they are in place when it runs; the names must match this class's property names.
            m_XMLName = "MapPref";
            m_XMLWriteOrder = new String[] { "MeasurementSystem","Origin","MapScale","ViewElevationAngle","ViewAzimuth","VertScaleMult","BaseHeight",
                                        "LightElevationAngle","LightAzimuth","UseDirectionalLight","CursorHeight",
                                        "ShowLegend","PowerDisplayUnits","AntennaGainType","AlignMapCenterWithStudyGrid","DisplayAs2D"};


            bool ok = base.WriteXML(node);

            // The pen is written into the first child under "BorderPenDesc", where ReadXML and
            // UpdateXML look for it.
            ok = ok ? m_BorderPenDesc.WriteXML(node.FirstChild, "BorderPenDesc") : ok;

            return ok;
        }

        /// <summary>
        /// Instance feet-to-metres factor based only on the measurement system: 1.0 for metric and
        /// 0.3048 otherwise, regardless of XML state.
        /// </summary>
        public double MS_F2M() { if (MeasurementSystem == ALLATIA.Geo.MeasurementSystem.METRIC) return 1.0; return 0.3048; }
        public double MS_M2F() { if (MeasurementSystem == ALLATIA.Geo.MeasurementSystem.METRIC) return 1.0; return 1 / 0.3048; }
        /// <summary>
        /// Becomes 1.0 while XML is being read, so values loaded from file are not scaled;
        /// CALC_M_FT is likewise neutral while writing.
        /// </summary>
        public static double CALC_FT_M { get { if ((MeasurementSystem == MeasurementSystem.METRIC) || ReadingXML) return 1.0; return 0.3048; } }
        public static double CALC_M_FT { get { if ((MeasurementSystem == MeasurementSystem.METRIC) || WritingXML) return 1.0; return 1 / 0.3048; } }
        /// <summary>
        /// 1.0 unless XML is being read, when it converts stored degrees to radians; RADIAN_TO_DEG
        /// is the writing counterpart.
        /// </summary>
        public static double DEG_TO_RADIAN { get { if (!ReadingXML) return 1.0; return Math.PI / 180.0; } }
        public static double RADIAN_TO_DEG { get { if (!WritingXML) return 1.0; return 180.0 / Math.PI; } }
        /// <summary>
        /// 1.609344 km per mile for imperial outside XML reading; KM_TO_MI mirrors it for writing.
        /// </summary>
        public static double MI_TO_KM { get { if ((MeasurementSystem == MeasurementSystem.METRIC) || ReadingXML) return 1.0; return 1.609344; } }
        public static double KM_TO_MI { get { if ((MeasurementSystem == MeasurementSystem.METRIC) || WritingXML) return 1.0; return 1 / 1.609344; } }
        /// <summary>
        /// An additive offset rather than a factor: 0.0 when gains are in dBi or during XML
        /// reading, otherwise 2.15 dB.
        /// </summary>
        public static double DBI_TO_DBD { get { if ((AntennaGainType == AntennaGainTypes.dBi) || ReadingXML) return 0.0; return 2.15; } }
        public static double DBD_TO_DBI { get { if (AntennaGainType == AntennaGainTypes.dBi || WritingXML) return 0.0; return 2.15; } }
    }
}
