/*
 * Pairs a CPE with the service amount granted to it and the above-threshold value of its link, as
 * one connection entry.
 */
using AMeshModel;

namespace AutoRouterPlacement {
    public class CpeConnection {
        public CPEForLeveling cpe;
        public int weight;
        public double aboveThreshold;
        public CpeConnection(CPEForLeveling cpe, int weight, double aboveThreshold) {
            this.cpe = cpe;
            this.weight = weight;
            this.aboveThreshold = aboveThreshold;
        }
    }
}
