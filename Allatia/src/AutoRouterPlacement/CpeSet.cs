/*
 * Holds one CPE's unmet service demand and the Assignments for the transmitters that reach it.
 * SortAndSetAssignments copies each transmitter's remaining capacity into its Assignment and
 * orders the list, and MakeAssignments must come after it because it spends the CPE's weight
 * against those copied capacities. MakeAssignments lowers the shared RemainingCapactiy array and
 * appends a CpeWeight to each visited transmitter's list. CompareTo orders sets by fewer reachable
 * transmitters first, then by smaller remaining weight.
 */
using System;
using System.Collections.Generic;

namespace AutoRouterPlacement {
    public class CpeSet : IComparable<CpeSet> {
        public int cpeIndex;
        // total service needed by this cpe
        public int weight;
        // a list of all towers who claim threshold connections to this cpe, sorted by the 
        // total service available at each tower descending.
        public List<Assignment> assigns;

        public CpeSet(int _cpeIndex, int _weight) {
            this.cpeIndex = _cpeIndex;
            this.weight = _weight;
            this.assigns = new List<Assignment>();
        }

        public void SortAndSetAssignments(int[] RemainingCapactiy) {
            foreach (var assign in this.assigns) {
                assign.theTXserviceAvailable = RemainingCapactiy[assign.localTxIndex];
            }
            if (this.assigns.Count > 1) {
                this.assigns.Sort();
            }
        }

        public int MakeAssignments(ref int[] RemainingCapactiy, List<CpeWeight>[] cpeWeights) {
            var ss = 0;

            var helpCapSum = 0;
            foreach (var assign in this.assigns) {
                helpCapSum += assign.theTXserviceAvailable;
            }

            // If the capacities together cannot cover the weight, or there is at most one
            // transmitter, each one is filled greedily in sorted order; with weight 10 and
            // capacities 4 and 3, it gives 4 then 3 and returns 7, leaving weight 3.
            if (helpCapSum < this.weight || this.assigns.Count < 2) {
                foreach (var assign in this.assigns) {
                    var serviceToApply = Math.Min(assign.theTXserviceAvailable, this.weight);
                    ss += serviceToApply;
                    this.weight -= serviceToApply;
                    RemainingCapactiy[assign.localTxIndex] -= serviceToApply;

                    cpeWeights[assign.localTxIndex].Add(new CpeWeight(this.cpeIndex, serviceToApply));
                    if (this.weight <= 0) {
                        break;
                    }
                }
            } else {
                // recall that the RemainingCapacity is a member of assign, just an int, it was just updated.
                var factor = (double)this.weight / (double)helpCapSum;
                // Each transmitter gets 1 + floor(factor × capacity), capped by its capacity and
                // the weight left; the +1 keeps truncation from stranding demand. With weight 6
                // and capacities 6 and 4, factor is 0.6, so it gives 4, then min(3, 4, 2) = 2.
                foreach (var assign in this.assigns) {
                    var del = Math.Min(Math.Min(1 + (int)(factor * assign.theTXserviceAvailable), assign.theTXserviceAvailable), this.weight);
                    ss += del;
                    this.weight -= del;
                    RemainingCapactiy[assign.localTxIndex] -= del;
                    cpeWeights[assign.localTxIndex].Add(new CpeWeight(this.cpeIndex, del));
                    if (this.weight <= 0) {
                        break;
                    }
                }
            }
            return ss;
        }

        // any with fewer...
        public int CompareTo(CpeSet cs) {
            if (this.assigns.Count < cs.assigns.Count) {
                return -1;
            }
            if (this.assigns.Count > cs.assigns.Count) {
                return 1;
            }
            if (this.weight < cs.weight) {
                return -1;
            }
            if (this.weight > cs.weight) {
                return 1;
            }
            return 0;
        }

    }
}
