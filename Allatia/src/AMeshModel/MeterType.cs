/*
 * Holds the radio profile of one meter type and converts it to and from one CSV line, an XML copy
 * and a CRC checksum. The Frequency setter keeps two cached base-10 logarithms in step with the
 * frequency. Every path that sets Frequency refreshes them: the CSV reader, the GridMeterType
 * constructor and deserialization in CloneMeterType. WriteToCSV and ReadCSVLine share one column
 * order, and SplitCSV keeps a quoted description in one column.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Globalization;
using ALLATIA.Core.SmartGrid;
using ALLATIA.Util;
using System.Windows.Forms;

using AMeshModel.Meters;

namespace AMeshModel
{
    public class MeterType
    {
        public int meterTypeID;
        public string description;

        private double frequency;
        /// <summary>
        /// Values of zero or below are ignored, leaving the old frequency and both logarithms
        /// unchanged; on a new instance they stay 0. For 900 the cached values are log10(900) ≈
        /// 2.954 and log10(900 / 28) = log10(32.14) ≈ 1.507.
        /// </summary>
        public double Frequency
        {
            get { return frequency; }
            set
            {
                if (value > 0)
                {
                    logFrequency = System.Math.Log10(value);
                    logFrequency_over_28 = System.Math.Log10(value / 28.0);
                    frequency = value;
                }
            }
        }
        public double tx_power;
        public double rx_threshold;
        public double antenna_height;
        public double antenna_gain;
        public double antenna_location_loss;
        public double nominal_data_rate;
        public double maximum_data_rate;

        private double logFrequency;
        private double logFrequency_over_28;

        public double getLogFrequency() { return logFrequency; }
        public double getLogFrequency28() { return logFrequency_over_28; }
        /// <summary>
        /// Share used by MeterTypeList.getIDValues, which draws in the range 0 to 100; five types
        /// at the default 20 fill it exactly.
        /// </summary>
        public double creationPercentage = 20.0;
        public int fan_out = -1;

        public MeterType() { }

        public MeterType(GridMeterType gmt)
        {
            meterTypeID = gmt.TypeID;
            description = gmt.Description;
            Frequency = gmt.Frequency;
            tx_power = gmt.TxPower;
            rx_threshold = gmt.RxThreshold;
            antenna_height = gmt.AntennaHeight;
            antenna_gain = gmt.AntennaGain;
            antenna_location_loss = gmt.AntennaLocationLoss;
            nominal_data_rate = gmt.NominalDataRate;
            maximum_data_rate = gmt.MaximumDataRate;
            creationPercentage = gmt.CreationPercentage;
            fan_out = gmt.FanOut;
        }

        /// <summary>
        /// Only ID, frequency, transmit power, receive threshold, antenna height, gain and location
        /// loss feed the checksum, so edits to description, data rates, creationPercentage or
        /// fan_out never request a flush.
        /// </summary>
        internal bool ShouldFlushCache(MeterType modifiedType)
        {
            if (GetCRCValue() != modifiedType.GetCRCValue())
                return true;
            return false;
        }

        public override string ToString() { return WriteToCSV(); }

        public string FullDescription() {
            return "Type: " + meterTypeID.ToString() + ", " + description;
        }

        /// <summary>
        /// Fixed two decimals with a period in any culture, so 3.14159 becomes "3.14"; further
        /// digits are lost on a CSV round trip.
        /// </summary>
        static internal string Print2(double d)
        {
            return String.Format(CultureInfo.InvariantCulture, "{0:0.00}", d);
        }

        /// <summary>
        /// The column order here must match ReadCSVLine. The description is quoted, so a comma
        /// inside it stays in one column when the line is read back.
        /// </summary>
        internal string WriteToCSV()
        {
            String delim = ",";
            String dquote = "\"";
            string s = meterTypeID.ToString() + delim;
            s = s + dquote + description + dquote + delim;
            s = s + Print2(Frequency) + delim;
            s = s + Print2(tx_power) + delim;
            s = s + Print2(rx_threshold) + delim;
            s = s + Print2(antenna_height) + delim;
            s = s + Print2(antenna_gain) + delim;
            s = s + Print2(antenna_location_loss) + delim;
            s = s + Print2(nominal_data_rate) + delim;
            s = s + Print2(maximum_data_rate) + delim;
            s = s + Print2(creationPercentage) + delim;
            s = s + fan_out.ToString();
            return s;
        }

        /// <summary>
        /// Returns false and changes nothing when the line splits into fewer than 10 columns. A
        /// failed parse writes 0 into its field, except frequency, whose 0 the setter rejects so
        /// the old value stays. Columns 11 and 12 are optional, so a 10-column line keeps
        /// creationPercentage 20 and fan_out -1 on a fresh instance.
        /// </summary>
        internal bool ReadCSVLine(string line)
        {
            string[] ss = SplitCSV(line);

            if (ss.Length >= 10)
            {
                int.TryParse(ss[0], out this.meterTypeID);
                string s1 = ss[1].Trim();
                this.description =  MeterPt.getStringfromCSV(s1);
                double fq; 
                double.TryParse(ss[2], NumberStyles.Float, CultureInfo.InvariantCulture, out fq);  Frequency = fq;
                double.TryParse(ss[3], NumberStyles.Float, CultureInfo.InvariantCulture, out tx_power); 
                double.TryParse(ss[4], NumberStyles.Float, CultureInfo.InvariantCulture, out rx_threshold); 
                double.TryParse(ss[5], NumberStyles.Float, CultureInfo.InvariantCulture, out antenna_height); 

                double.TryParse(ss[6], NumberStyles.Float, CultureInfo.InvariantCulture, out antenna_gain); 
                double.TryParse(ss[7], NumberStyles.Float, CultureInfo.InvariantCulture, out antenna_location_loss); 
                double.TryParse(ss[8], NumberStyles.Float, CultureInfo.InvariantCulture, out nominal_data_rate); 
                double.TryParse(ss[9], NumberStyles.Float, CultureInfo.InvariantCulture, out maximum_data_rate); 

                if (ss.Length >= 11)
                    double.TryParse(ss[10], NumberStyles.Float, CultureInfo.InvariantCulture, out creationPercentage); 
                if (ss.Length >= 12)
                    int.TryParse(ss[11], out fan_out);
                return true;
            }
            return false;

        }

        /// <summary>
        /// A double quote toggles quoting when it opens a field, or, while quoted, when a comma or
        /// the line end follows it. Quote characters stay in the returned parts, so 3,"a, b",9
        /// gives 3, "a, b" with its quotes, and 9. An empty line yields one empty part.
        /// </summary>
        private static string[] SplitCSV(string line)
        {
            System.Collections.Generic.List<string> parts = new System.Collections.Generic.List<string>();
            bool inQuotes = false;
            int start = 0;
            for (int i = 0; i < line.Length; i++)
            {
                if (line[i] == '"' && (i == start || (inQuotes && (i + 1 == line.Length || line[i + 1] == ','))))
                    inQuotes = !inQuotes;
                else if (line[i] == ',' && !inQuotes)
                {
                    parts.Add(line.Substring(start, i - start));
                    start = i + 1;
                }
            }
            parts.Add(line.Substring(start));
            return parts.ToArray();
        }

        /// <summary>
        /// Deep copy through an in-memory XML round trip of the public fields and properties; the
        /// private logarithms come back because deserialization sets Frequency through its setter.
        /// </summary>
        internal MeterType CloneMeterType()
        {
            MeterType lt;
            XmlSerializer serializer = new XmlSerializer(typeof(MeterType));
            Stream ms = new MemoryStream();
            using (ms)
            {
                serializer.Serialize(ms, this);
                ms.Seek(0, SeekOrigin.Begin);
                lt = (MeterType)serializer.Deserialize(ms);
            }
            return lt;
        }

        internal string getStringforCRC()
        {
            // Up to three decimals without padding, in the current culture; the values are joined
            // with no separator, so the string only feeds the checksum.
            string s = "########.###";
            return meterTypeID.ToString() + Frequency.ToString(s) + tx_power.ToString(s) +  rx_threshold.ToString(s) +
                antenna_height.ToString(s) + antenna_gain.ToString(s) + antenna_location_loss.ToString(s);
        }

        internal uint GetCRCValue()
        {
            return CRC_32.getCRCforString(getStringforCRC());
        }

        internal static string getMeterTypesFileName()
        {
            return AdvancedMesh.makeFileInProjectDir(AdvancedMesh.SmartGridDir + @"\MeterTypes.csv");
        }

    }
}
