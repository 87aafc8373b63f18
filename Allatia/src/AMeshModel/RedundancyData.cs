/*
 * Builds tabular or readable text reports of meter chains, with each chain's summary fields
 * followed by one group of fields per hop link. LinkRedundancyData holds the format switches and
 * two flag sets: ShowChainResults picks the per-chain columns and ShowLinkData picks the per-link
 * columns. MakeTheHeader writes the CSV header line. RawChain collects HopLink entries, and CalcIt
 * fills its summary fields, so it has to run before ToCSV or ToFancy for those columns to hold
 * real values. Each HopLink formats its own group, reading the same LinkRedundancyData flags that
 * its chain used.
 */
using System;
using System.Collections.Generic;
using System.Text;                          // for parsing
using System.Windows.Forms;                 // for message boxes
using ALLATIA.Core;
using ALLATIA.Core.SmartGrid;
using System.Linq;

namespace AMeshModel
{
    public class LinkRedundancyData
    {

        /// <summary>
        /// Sets how many per-link column groups the header gets, which is HopDepth + 1 (0 through 7
        /// by default), no matter how many links a given chain holds.
        /// </summary>
        public int HopDepth = 7;
        public int MaxRoutersToDisplay = 11;

        public bool useIndexForTx = false;
        public bool useIndexForMeters = false;

        public bool useInterRouterEdges = true;
        public bool limitInterRouterEdgeCount = false;

        public bool PrintAsCSV = true;
        public bool MakeHeader = true;
        public int interRouterEdgeCountLimit = 8;

        /// <summary>
        /// Column order and flag checks here follow RawChain.ToCSV. With the defaults it starts as
        /// "Sector,MeterID,HopCount,NumberCuts,MinParentCount," and then adds eight link groups.
        /// </summary>
        public string MakeTheHeader()
        {
            var show = showchainResults;
            string comma = ",";
            string result = (useIndexForTx ? "TxIndex" : "Sector")
                 + comma + (useIndexForMeters ? "MeterIndex" : "MeterID");
            if (show.showMeterLabel) 
                result += comma + "MeterLabel";

            if (show.showHop)
                result += comma + "HopCount";

            if (show.showWorst)
                result += comma + "WorstSignal";

            if (show.showCUTcount)
                result += comma + "NumberCuts";

            if (show.showParentCount)
                result += comma + "MinParentCount";

            // Every link group from makeHeader also ends in a comma, so the header always carries
            // one trailing comma, which the Substring below removes.
            result += comma;    // to separate the link data from the above

            var list = Enumerable.Range(0, HopDepth + 1).ToList();
            
            // Numbers the groups 0..HopDepth in ascending order unless the flag asks for
            // descending order.
            if (!showLinkData.report_in_increasing_hop_order)
                list.Reverse();

            foreach (int i in list)
                result += showLinkData.makeHeader(i, useIndexForMeters);

            return result.Substring(0, result.Length-1);
        }

        public ShowChainResults showchainResults = new ShowChainResults();
        public ShowLinkData showLinkData = new ShowLinkData();
    }

    public class ShowChainResults
    {
        public bool showHop = true;
        public bool showParentCount = true;
        public bool showCUTcount = true;
        public bool showWorst = false;
        public bool showUnconnected = false;
        public bool showMeterLabel = false;
    }

    public class ShowLinkData
    {
        public bool showLastLink = true;
        public bool showParentCount = false;
        public bool showCUT = true;
        public bool showHopping = true;
        public bool report_in_increasing_hop_order = true;

        public bool showMeterType = false;

        /// <summary>
        /// Returns one link group whose names are suffixed by n, each followed by a comma, e.g.
        /// "MeterID3,LastRSSI3,IsCut3,HopLevel3," with the defaults. The field order matches
        /// HopLink.ToCSV.
        /// </summary>
        public string makeHeader(int n, bool useIndexForMeters)
        {
            string c = n.ToString() + ",";
            string result = useIndexForMeters ? "MeterIndex" : "MeterID";
            result += c;
            if (showLastLink)
                result += "LastRSSI" + c;

            if (showParentCount)
                result += "ParentCount" + c;

            if (showCUT)
                result += "IsCut" + c;

            if (showHopping)
                result += "HopLevel" + c;

            if (showMeterType)
                result += "MeterType" + c;

            return result;
        }
    }

    /// <summary>
    /// Holds one meter's chain of hop links together with the summary values that CalcIt derives
    /// from them.
    /// </summary>
    public class RawChain
    {
        public int tx;                      // numeric designator for the tx of origin
        public string txName;               // human readable tx name like 126-6
        public int meterIndex;              // if you don't want to pass in some huge vector just reference
        public string meterID;
        public string meterLabel;
        public float WorstSignal;
        public int numberCuts;
        public int lowestParentCount;

        public List<HopLink> hopLinks = new List<HopLink>();

        /// <summary>
        /// A chain of three links reports two hops. An empty chain reports -1.
        /// </summary>
        public int getTotalHopLevel() { return hopLinks.Count - 1; }

        public RawChain(int _tx, string _txName, int mi, string mId, string mLab)
        {
            tx = _tx;
            txName = _txName;
            meterIndex = mi;
            meterLabel = mLab;
            meterID = mId;
        }

        /// <summary>
        /// Used when no tx is given: tx becomes 0, txName becomes "NONE", and the meter ID also
        /// serves as the label.
        /// </summary>
        public RawChain(int mi, string mID)
        {
            tx = 0;
            txName = "NONE";
            meterIndex = mi;
            meterLabel = mID;
            meterID = mID;
        }

        /// <summary>
        /// Resets the summaries and then scans the links. WorstSignal is the smallest signal, e.g.
        /// links at -70 and -85 give -85. numberCuts counts cut links. lowestParentCount takes the
        /// minimum over links with hopLevel above 0.
        /// </summary>
        public void CalcIt()
        {
            WorstSignal = float.MaxValue;
            numberCuts = 0;
            // If no link has hopLevel > 0, this value of 8888 is what gets reported.
            lowestParentCount = 8888;
            
            // An empty chain reports -333.34 in place of float.MaxValue.
            if (hopLinks.Count == 0) WorstSignal = -333.34f;
            for (int i = 0; i < hopLinks.Count; i++)
            { 
                var hl = hopLinks[i];
                WorstSignal = Math.Min(WorstSignal, hl.signal);
                if (hl.isACut) numberCuts++;
                if (hl.hopLevel > 0)
                    lowestParentCount = Math.Min(lowestParentCount, hl.parentCount);
            }
        }

        /// <summary>
        /// Tx and meter IDs are quoted when names are used and left bare when indexes are used. The
        /// summary columns appear only when their ShowChainResults flags are set, matching
        /// MakeTheHeader.
        /// </summary>
        public string ToCSV(LinkRedundancyData lard)
        {
            var show = lard.showchainResults;
            string  space = " ", comma = ",", quote="\"";
            string result = (lard.useIndexForTx ? tx.ToString() : quote + txName + quote)
                + comma + (lard.useIndexForMeters ? meterIndex.ToString() : quote + meterID + quote);

            if (show.showMeterLabel) result += comma + quote + meterLabel + quote;

            if (show.showHop)
                result += comma + getTotalHopLevel();

            if (show.showWorst)
                result += comma + WorstSignal.ToString("f3");

            if (show.showCUTcount)
                result += comma + numberCuts;

            if (show.showParentCount)
                result += comma + lowestParentCount;

            // Works on a copy so that hopLinks keeps its stored order. The copy is reversed when
            // increasing hop order is requested, so link groups come out in the opposite of stored
            // order in that case.
            List<HopLink> reverse = new List<HopLink>(hopLinks);
            if (lard.showLinkData.report_in_increasing_hop_order)
                reverse.Reverse();

            // Each link group is preceded by ", ", so every link field except the first starts
            // with a space.
            foreach (var hl in reverse)
                result += comma + space + hl.ToCSV(lard);

            return result;
        }

        /// <summary>
        /// Space-separated output with labeled values such as "hops=2" and "min pc=5". It uses the
        /// same flags and link ordering as ToCSV but has no header counterpart.
        /// </summary>
        public string ToFancy(LinkRedundancyData lard)
        {
            var show = lard.showchainResults;
            string space = " ", quote = "\"";
          
            string result = (lard.useIndexForTx ? tx.ToString() : quote + txName + quote)
                + space + (lard.useIndexForMeters ? meterIndex.ToString() : quote + meterID + quote);

            if (show.showMeterLabel) result += space + quote + meterLabel + quote;

            if (show.showHop) result += space + "hops=" + getTotalHopLevel();

            if (show.showWorst) result += space + "worst rssi=" + WorstSignal.ToString("f3");

            if (show.showCUTcount) result += space + "cuts=" + numberCuts;

            if (show.showParentCount) result += space + "min pc=" + lowestParentCount;

            List<HopLink> reverse = new List<HopLink>(hopLinks);
            if (lard.showLinkData.report_in_increasing_hop_order)
                reverse.Reverse();

            foreach (var hl in reverse)
                result += space + hl.ToFancy(lard);

            return result;
        }

    }

    /// <summary>
    /// Holds one link of a chain: the meter reached, its signal, its parent count, its cut flag,
    /// its type and its hop level.
    /// </summary>
    public class HopLink
    {
        public int mIndex;
        public string mID;
        public float signal;
        public int parentCount;
        public bool isACut;
        public int MeterType;
        public int hopLevel;

        /// <summary>
        /// Emits fields in the order given by ShowLinkData.makeHeader. A cut is written as True or
        /// False via bool.ToString.
        /// </summary>
        public string ToCSV(LinkRedundancyData lard)
        {
            string c = ",", quote="\"";
            var showLink = lard.showLinkData;

            string result = lard.useIndexForMeters ? mIndex.ToString() : quote + mID + quote;

            if (showLink.showLastLink)
                result += c + signal.ToString("f2");

            if (showLink.showParentCount)
                result += c + parentCount;

            if (showLink.showCUT)
                result += c + isACut;

            if (showLink.showHopping)
                result += c + hopLevel;

            if (showLink.showMeterType)
                result += c + MeterType;

            return result;
        }

        /// <summary>
        /// Wraps the link in braces, e.g. {H:2 "M1" signal=-80.00 CUT}. When showHopping is off,
        /// the group starts with "{ ".
        /// </summary>
        public string ToFancy(LinkRedundancyData lard)
        {
            string space = " ", quote = "\"";
            var showLink = lard.showLinkData;

            string result = "{";

            if (showLink.showHopping)
                result += "H:" + hopLevel;

            result += space + (lard.useIndexForMeters ? mIndex.ToString() : quote + mID + quote);

            if (showLink.showLastLink)
                result += space + "signal=" + signal.ToString("f2");

            if (showLink.showParentCount)
                result += space + "pc=" + parentCount;

            // A link that is not cut adds only the space, which leaves a double space in the
            // output.
            if (showLink.showCUT)
                result += space + (isACut ? "CUT" : "");

            if (showLink.showMeterType)
                result += space + "type=" + MeterType;

            result += "}";

            return result;
        }

        /// <summary>
        /// Takes the hop level, signal and parent count as explicit arguments. The meter index, ID
        /// and type come from pt.
        /// </summary>
        public HopLink(PtResultI pt, int h, float v, int parCount, bool isCut)
        {
            mIndex = pt.meterIndex;
            mID = pt.meterID;
            signal = v;
            parentCount = parCount;
            isACut = isCut;
            MeterType = pt.meterTypeID;
            hopLevel = h;
        }

        /// <summary>
        /// Takes the signal, parent count and hop level from the ChainLink fields val, parentCount
        /// and hop.
        /// </summary>
        public HopLink(PtResultI pt, ChainLink cl, bool isCut)
        {
            mIndex = pt.meterIndex;
            mID = pt.meterID;
            signal = cl.val;
            parentCount = cl.parentCount;
            isACut = isCut;
            MeterType = pt.meterTypeID;
            hopLevel = cl.hop;
        }
    }

}
