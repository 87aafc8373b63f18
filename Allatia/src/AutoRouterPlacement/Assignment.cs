using AMeshModel;
using System;

namespace AutoRouterPlacement {
    // allows cpe's to sort themselves by a strategy so they get their devices greedily assigned, one by one, in the order they sorted...
    public class Assignment : IComparable<Assignment> {
        // called Assignment because it's everything to matching a CPE to a TX except the CPE itself.
        // Includes Tx sorting information - see CompareTo - for an cpe to assign itself how it likes.

        // the index of the assignment in the solution (NOT the global candidateSite.)
        public int localTxIndex;

        // this is the aboveThreshold value - the key in forGlobalOrdering
        public double aboveThreshold;

        /// <summary>
        /// Set by CpeSet.SortAndSetAssignments before each sort; it is stale otherwise.
        /// </summary>
        public int theTXserviceAvailable;

        public Assignment(int localTxIndex) {
            this.localTxIndex = localTxIndex;
            this.aboveThreshold = 0.0;
        }

        public Assignment(int localTxIndex, double aboveThreshold) {
            this.localTxIndex = localTxIndex;
            this.aboveThreshold = aboveThreshold;
        }

        /// <summary>
        /// Strongest signal first; on equal signal, the router with more remaining capacity comes
        /// first.
        /// </summary>
        public System.Int32 CompareTo(Assignment assign) {

            if (this.aboveThreshold > assign.aboveThreshold) {
                return -1;
            }
            if (this.aboveThreshold < assign.aboveThreshold) {
                return 1;
            }
            if (this.theTXserviceAvailable < assign.theTXserviceAvailable) {
                return 1;
            }
            if (this.theTXserviceAvailable > assign.theTXserviceAvailable) {
                return -1;
            }
            return 0;
        }

        public override string ToString() {
            return "local TxIx: " + this.localTxIndex + ", aboveThreshold: " + this.aboveThreshold + ", service available: " + this.theTXserviceAvailable;
        }
    }
}
