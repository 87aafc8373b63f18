/*
 * Holds the settings that steer capacity routing: hop and meter limits, repeater transmitter IDs,
 * repeater data files, calculation mode and assignment flags. XmlSerializer persists its public
 * members, and members marked XmlIgnore are left out. The repeater file paths are kept in
 * tokenized form: the internal get methods detokenize them through DataPath, and the public
 * new_*_file properties hand the raw tokenized string to the serializer. The derived
 * maxSingleChain only follows HoppingMax and meterLimit after SetMaxSingleChain is called, so that
 * call must come after either limit changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ALLATIA.Geo.LatLng;
using System.Xml.Serialization;
using ALLATIA.Util;
namespace AMeshModel {
    public class CapacityRouting {
        public int routerLimit = 2000;
        public int meterLimit = 10;
        public int HoppingMax = 7;
        public int intraMeterHopLimit = 10; //number of hops between immediate neighbors.
        /// <summary>
        /// Tokenized path, never an absolute one; setBridgeRepeaterFilename tokenizes its input and
        /// getBridgeRepeaterFilename detokenizes on each read.
        /// </summary>
        string bridge_repeater_filename = "";
        [XmlIgnore]
        public string used_bridge_repeater_file = "";   //set to the bridge file that was loaded.
        [XmlIgnore]
        public int bridge_repeater_first_index = -1;    //the index of the first bridge repeater.
        public int repeaterBridgeID = 4;//repeater trx ID

        internal string getBridgeRepeaterFilename() {
            return DataPath.Detoken(bridge_repeater_filename);
        }
        internal void setBridgeRepeaterFilename(string s) {
            bridge_repeater_filename = DataPath.Tokenize(s);
        }
        /// <summary>
        /// Public so XmlSerializer can save the private field. It copies the string without
        /// tokenizing, so anything set here must already be tokenized.
        /// </summary>
        public string new_bridge_repeater_file {
            get {
                return bridge_repeater_filename;
            }
            set {
                bridge_repeater_filename = value;
            }
        }

        /// <summary>
        /// Tokenized in the same way as the bridge file; use the get and set methods below for real
        /// paths.
        /// </summary>
        string base_repeater_filename = "";
        [XmlIgnore]
        public string used_base_repeater_file = "";     //set to the base file that was loaded.
        [XmlIgnore]
        public int base_repeater_first_index = -1;      //the index of the first base repeater.
        public int repeaterBaseID = 5;//repeater trx ID
        public int repeaterBaseLimit = 40;
        public int RepeaterBaseChainDepth = 5;  //in a cluster of repeaters formed around a base station
        public int SidewaysCount = 4;   //number of repeaters allowed in parallel before a hop is taken
        public int MaxPathsPerCluster = 500000;
        public int LinksPerMeter = 10;

        internal string getBaseRepeaterFilename() { return DataPath.Detoken(base_repeater_filename); }
        internal void setBaseRepeaterFilename(string s) { base_repeater_filename = DataPath.Tokenize(s); }
        /// <summary>
        /// Raw tokenized value for XML serialization, with no conversion in either direction.
        /// </summary>
        public string new_base_repeater_file {
            get {
                return base_repeater_filename;
            }
            set {
                base_repeater_filename = value;
            }
        }
        /// <summary>
        /// Private, so it is not serialized, and it keeps 8 until SetMaxSingleChain runs.
        /// </summary>
        int maxSingleChain = 8; //should be 1 greater than HoppingMax, but can reach a base station max of 10 hops.
        internal void SetMaxSingleChain() {
            // The chain is one longer than the hop limit but capped by meterLimit: HoppingMax 7
            // and meterLimit 10 give min(8,10)=8, and HoppingMax 12 gives min(13,10)=10.
            maxSingleChain = Math.Min(this.HoppingMax + 1, this.meterLimit);
        }

        internal int getMaxSingleMeterChain() {
            return maxSingleChain;
        }

        /// <summary>
        /// A transmitter ID counts as a repeater if it matches either the base or the bridge
        /// repeater ID.
        /// </summary>
        internal bool isaRepeater(int tid) { return tid == this.repeaterBaseID || tid == this.repeaterBridgeID; }
        internal bool isaBaseRepeater(int tid) { return tid == this.repeaterBaseID; }

        /// <summary>
        /// True only when intra-meter hops are set to zero and calculation_mode is 4; any other
        /// mode returns false even with a zero limit.
        /// </summary>
        internal bool NO_PURE_METER_HOPS_NEEDED() {
            return this.intraMeterHopLimit == 0 && this.calculation_mode == 4;
        }

        public int calculation_mode = 1;
        public bool AllowSidewaysHoping = false;

        /* all routers must have these parameters.                  */
        public List<string> TransmittersInUse;
        public bool assignTxUsingLimits = false;
        public bool useOptionalRepeaters = false;
        public bool assignTxUsingBalanceLinking = true;
        public bool assignNearestFirst = false;
        public bool use_feedback = false;
        public bool use_base_repeaters;
        public bool use_bridge_repeaters;
        public double repeater_tx_cull_distance = 0.3;

        /// <summary>
        /// Copies the limits, IDs, tokenized file names, repeater flags, cull distance, mode,
        /// feedback and sideways settings. It does not copy TransmittersInUse, the four
        /// assign/optional flags, the XmlIgnore fields or maxSingleChain, which start at their
        /// defaults in the copy.
        /// </summary>
        internal CapacityRouting cloneCapacityRouting() {
            return new CapacityRouting {
                intraMeterHopLimit = this.intraMeterHopLimit,
                HoppingMax = this.HoppingMax,
                meterLimit = this.meterLimit,
                repeaterBridgeID = this.repeaterBridgeID,
                repeaterBaseID = this.repeaterBaseID,
                repeaterBaseLimit = this.repeaterBaseLimit,
                routerLimit = this.routerLimit,
                bridge_repeater_filename = this.bridge_repeater_filename,
                base_repeater_filename = this.base_repeater_filename,
                use_base_repeaters = this.use_base_repeaters,
                use_bridge_repeaters = this.use_bridge_repeaters,
                repeater_tx_cull_distance = this.repeater_tx_cull_distance,
                calculation_mode = this.calculation_mode,
                use_feedback = this.use_feedback,
                AllowSidewaysHoping = this.AllowSidewaysHoping,
                SidewaysCount = this.SidewaysCount,
                MaxPathsPerCluster = this.MaxPathsPerCluster,
                LinksPerMeter = this.LinksPerMeter,
                RepeaterBaseChainDepth = this.RepeaterBaseChainDepth
            };
        }
    }
}
