/*
 * Holds the chain figures for one repeater edge. It renders them as a one-line label that
 * classifies the edge as base or bridge using index offsets from the capacity calculation, and it
 * orders repeaters by chain population, then chain ID, then downstream count. Only edgeID and
 * vetoUse are set by the constructor.
 */
using System;

namespace AMeshModel
{
    public class RepeaterData : System.IComparable<RepeaterData>
    {
        public int edgeID;
        public int chainID;
        public int allChainPop;
        public int rBasePop;
        public int rBridgePop;
        public int numberDownstream;
        public bool vetoUse;

        public RepeaterData(int edge, bool veto)
        {
            edgeID = edge;
            vetoUse = veto;
        }

        internal string GetString(CapacityLimitedRouting clrForm)
        {
            // mark base,bridge
            // number
            // chainsize
            // downstreamSize
            // chainID
            string ret = edgeID.ToString();
            string baseOrBridge = "unknown";
            int baseOrBridgeN = -1;

            // The base check must come first, because base indices sit at or above the first base
            // offset and would also pass the bridge test. For example, with a first base offset of
            // 20, edge 22 becomes "base 3".
            if (edgeID >= clrForm.capacityCalculation.getfirstBaseRepeaterIndexWithOffset())
            {
                baseOrBridge = "base ";
                baseOrBridgeN = edgeID - clrForm.capacityCalculation.getfirstBaseRepeaterIndexWithOffset()+1;
            }
            else if (edgeID >= clrForm.capacityCalculation.getfirstRepeaterWithOffset())
            {
                baseOrBridge = "bridge";
                baseOrBridgeN = edgeID - clrForm.capacityCalculation.getfirstRepeaterWithOffset()+1;
            }

            // An edge below both offsets keeps its defaults, so the label starts with "unknown-1".
            ret = baseOrBridge + baseOrBridgeN.ToString();
            ret = ret + ",  ChainSize=" + allChainPop.ToString();
            ret = ret + "  chainId=" + chainID.ToString();
            ret = ret + "  downstream =" + numberDownstream.ToString();
            ret = ret + "  #Base=" + rBasePop.ToString();
            ret = ret + " #Bridge=" + rBridgePop.ToString();

            return ret;
        }

        /// <summary>
        /// Sorts ascending on allChainPop, then chainID, then numberDownstream. It returns 0 only
        /// when all three match, and vetoUse and the base and bridge counts play no part.
        /// </summary>
        public int CompareTo(RepeaterData rd)
        {
            if (allChainPop < rd.allChainPop)
            {
                return -1;
            }
            else if (allChainPop > rd.allChainPop)
            {
                return 1;
            }
            else
            {
                if (chainID < rd.chainID)
                {
                    return -1;
                }
                else if (chainID > rd.chainID)
                {
                    return 1;
                }
                else
                {
                    if (numberDownstream < rd.numberDownstream)
                    {
                        return -1;
                    }
                    else if (numberDownstream > rd.numberDownstream)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
        }
    }
}
