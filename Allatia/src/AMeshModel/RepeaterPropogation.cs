/*
 * Holds the repeater-pass propagation settings and passes them to a calculation pass. Most
 * RepeaterPropagation properties read and write straight through to its Propagation instance, so
 * those properties and that object share one state. getCRC_String joins the current values into
 * one string. propCalcMode pairs a pass flag and indexes with a RepeaterPropagation and only reads
 * through it, so it sees changes made to the settings after it was built.
 */
using ALLATIA.Util;

namespace AMeshModel
{
    public class RepeaterPropagation
    {
        private string theMxxFile;

        public bool useRepeaterPropagation = false;
        public bool includeRepeaterMeterLinks = false;

        public double maxRangeR_R = 1.0;
        public Propagation propagate = new Propagation();

        /// <summary>
        /// Uses the tokenized path, not the detokenized one. A null path or group adds nothing to
        /// the string, and any change to a listed setting changes the result.
        /// </summary>
        internal string getCRC_String()
        {
            string result = this.theMxxFile;
            result += this.useRepeaterPropagation.ToString ();
            // The #### pattern drops leading zeros and trailing fraction zeros, so 1.0 becomes "1"
            // and 12.3456 becomes "12.346".
            result += maxRangeR_R.ToString ("####.###");
            result += this.includeRepeaterMeterLinks.ToString ();
            result += this.useP2Plinks.ToString ();
            result += db_Spacing.ToString ("####.###");
            result += this.propGroup.ToString ();
            result += this.txGroup;
            result += this.maxRangeT_R.ToString ("####.###");
            result += this.useTerrain.ToString ();
            return result;
        }

        /// <summary>
        /// The value is stored through DataPath.Tokenize and returned through DataPath.Detoken, so
        /// the getter does not hand back the raw text that was set.
        /// </summary>
        public string mxxFile
        {
            get { return DataPath.Detoken (theMxxFile); }
            set { this.theMxxFile = ALLATIA.Util.DataPath.Tokenize(value); }
        }

        public bool useP2Plinks
        {
            get {            return this.propagate.getTMDirect; }
            set {            this.propagate.getTMDirect = value; }
        }

        public double db_Spacing
        {
            get { return this.propagate.Pass_thru_spacing; }
            set { this.propagate.Pass_thru_spacing = value; }
        }

        public int propGroup
        {
            get { return this.propagate.propGroup; }
            set { this.propagate.propGroup = value; }
        }

        public string txGroup
        {
            get { return this.propagate.selected_tx_group; }
            set { this.propagate.selected_tx_group = value; }
        }

        public double maxRangeT_R
        {
            get { return this.propagate.initial_sector_range; }
            set { this.propagate.initial_sector_range = value; }
        }

        /// <summary>
        /// Read-only here; terrain use can only be changed on the Propagation object.
        /// </summary>
        public bool useTerrain { get { return this.propagate.UseFortran; } }
    }

    /// <summary>
    /// We will use the same structure for limiting the propagation pattern for the initial passes
    /// </summary>
    public class propCalcMode
    {
        public int mode;
        public bool secondpass;
        public int baseR = -1;
        public int bridgeR = -1;
        /// <summary>
        /// Every accessor below dereferences this field, so it must be non-null before any of them
        /// is called.
        /// </summary>
        public RepeaterPropagation theRepeaterPropagation;

        public propCalcMode(bool SecondPass, int _mode, int _baseR, int _bridgeR, RepeaterPropagation rp)
        {
            this.secondpass = SecondPass;
            this.mode = _mode;
            this.baseR = _baseR;
            this.bridgeR = _bridgeR;
            this.theRepeaterPropagation = rp;
        }

        internal bool DoingRepeaterPass()
        {
            return secondpass;
        }

        internal string getRepeaterMxx()
        {
            return theRepeaterPropagation.mxxFile;
        }

        internal double getMaxRangeRR()
        {
            return theRepeaterPropagation.maxRangeR_R;
        }

        internal double getMaxRangeTR()
        {
            return theRepeaterPropagation.maxRangeT_R;
        }

        internal string getTxGroup()
        {
            return theRepeaterPropagation.txGroup;
        }

        internal bool doingP2PLinks()
        {
            return theRepeaterPropagation.useP2Plinks;
        }
    }



}
