/*
 * Computes a dB link margin from a link budget, and keeps multipoint placement settings that save
 * to and load from an XML file. LinkBudget subtracts losses, decode threshold and receiver noise
 * from transmit power plus antenna gain, with power capped at a maximum the caller passes in.
 * multipointModel keeps its settings in public fields so XmlSerializer writes them. Its path
 * properties read and write tokenized stores through DataPath. LoadModel and SaveModel use the
 * same file name from getModelName.
 */
using System;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;
using ALLATIA;
using ALLATIA.Util;
using AMeshModel;

namespace AutoRouterPlacement
{
    public class LinkBudget {
        public double power; // tx power dBm
        public double gain; // tx antenna gain
        public double noise; // rx noise dbm
        public double losses; // including noise figure
        public double requiredCin; // decode threshold                                            
        public LinkBudget(double p, double g, double n, double l, double rc) {
            power = p;
            gain = g;
            noise = n;
            losses = l;
            requiredCin = rc;
        }
        /// <summary>
        /// Margin is min(maxPow_dbm, power) + gain - (losses + requiredCin + noise); with power 30,
        /// maxPow 27, gain 10, losses 5, requiredCin 10 and noise -100 it gives 27 + 10 - (5 + 10 -
        /// 100) = 122.
        /// </summary>
        public double getLB(double maxPow_dbm) {
            double pow = Math.Min(maxPow_dbm,power);
            return pow + this.gain - (this.losses+requiredCin+noise);
        }
        /// <summary>
        /// Like the single-argument form, but noise is raised to at least minNoise, so a higher
        /// noise floor lowers the margin: with noise -100 and minNoise -95, -95 is used.
        /// </summary>
        public double getLB(double minNoise,double maxpow) {
            return Math.Min(maxpow, power) + this.gain - (this.losses + requiredCin + Math.Max(minNoise,this.noise));
        }
        public string ToString() {
            return "Power dBm: " + power.ToString("f2") + "   gain: " + gain.ToString("f2") + "   losses; " + losses.ToString("f2") + "   noise dBm: " + noise.ToString("f2") + "  requiredCIN: " + requiredCin.ToString("f2")  + "  ";
        }
    }




	public class multipointModel
	{
		#region fields
		public Propagation	propagate = new Propagation();
		public double maxRange = 1.2;
		public double threshold = -99;
		public double defaultCPEWeight = 6000.0;
        public int automode = 1;
        public string newtxgroup = "";
        public string towerPath = "none";
        public string ServiceAreaStore;
        public string	exclusionAreaStore = "";					
		public double popsPerKM2 = 200000.0;
        public double trafficKBSperM2;
        public int sampleReduction = 1;
        public string sampleFilePath = "";
        public bool UseSampleFile = false;
        public int remoteIndex = 1;
        #endregion fields

        #region properties

        /// <summary>
        /// Only the tokenized store field goes into the XML; the getter and setter convert it to
        /// and from the usable path on each access.
        /// </summary>
        [XmlIgnore]
        internal string ServiceAreaBoundary {
			get {return DataPath.Detoken(ServiceAreaStore);}
			set {ServiceAreaStore = DataPath.Tokenize(value);}
		}
		[XmlIgnore]
		internal string ExclusionAreaBoundary {
			get {return DataPath.Detoken(exclusionAreaStore);}
			set {exclusionAreaStore = DataPath.Tokenize(value);}
		}
        [XmlIgnore]
        internal string SampleFilePath {
            get { return DataPath.Detoken(sampleFilePath); }
            set { sampleFilePath = DataPath.Tokenize(value); }
        }
		#endregion properties

		#region methods

		/// <summary>
		/// Load model saved from dialog.
		/// </summary>
		public static multipointModel LoadModel() {
			multipointModel model = new multipointModel();
			string fullName = getModelName();
			// When no saved file exists, the instance built above is returned with its field
			// initializer defaults.
			if (File.Exists(fullName)) {
				TextReader reader = new StreamReader(fullName);
				XmlSerializer deser = new XmlSerializer(typeof(multipointModel));
				// The deserialized instance replaces the default one; fields missing from the XML
				// keep their initializer values.
				model = (multipointModel)deser.Deserialize(reader);
				reader.Close();
			}
			return model;
		}

		/// <summary>
		/// Save model to the project directory, or the user directory when no project is open.
		/// </summary>
		public void SaveModel() {
            string fullName = getModelName();
            TextWriter writer = new StreamWriter(fullName);
            XmlSerializer ser = new XmlSerializer(typeof(multipointModel));
            ser.Serialize(writer, this);
            writer.Close();
		}

		public static string getModelName() {
            string path = DataPath.GetProjectDir();
            // An empty project directory falls back to the user directory; the file name is
            // appended directly, so both directory strings need a trailing separator.
            if (path == "") { path = DataPath.UserDir; }
            return path + "multipointmodel.xml";
		}
		#endregion methods

	}
}
