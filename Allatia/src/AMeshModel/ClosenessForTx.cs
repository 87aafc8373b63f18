/*
 * Applies the same banded range test to hops from a transmitter to a repeater or meter, and
 * provides a repeater-chain variant with a single fixed limit. The squared planar distance from x
 * and y settles the cases that lie clearly inside or outside a ±1% band around the squared limit.
 * Only values within the band fall back to the haversine distance.
 */
using System.Windows.Forms;




namespace AMeshModel {
    internal class ClosenessForTx { // used for Tx to rp/mtr
        private double rD;                  // distance Tx to rp
        private double mD;                  // distance Tx to mtr
        private float distR2 = 1;
        private float distM2 = 1;
        private float MDMIN = 1, MDMAX = 1;
        private float RDMIN = 1, RDMAX = 1;
        internal ClosenessForTx(LargeScaleMeshControls control) {
            rD = control.Repeater2RouterHopMaxKM;
            mD = control.RouterHopMaxKM;
            distR2 = (float)(rD * rD);
            distM2 = (float)(mD * mD);
            float d = 0.01f;                   // 1% delta
            MDMIN = (1-d) * distM2; MDMAX = (1 + d) * distM2;
            RDMIN = (1 -d) * distR2; RDMAX = (1 + d) * distR2;
        }
        internal bool IsCloseEnough(PtResultI theTx, PtResultI q) {
            float dy = theTx.y - q.y;
            float dx = theTx.x - q.x;
            double d2 = dy * dy + dx * dx;
            // Only the kind of q selects the limit; theTx is not checked for being a repeater.
            bool p = q.IsaRepeater;
            if (p) {
                if (d2 <= RDMIN) return true;
                if (d2 > RDMAX) return false;
                double d = Bearing.getDistanceGreatCircleHaversine(theTx, q);
                return d <= rD;
            } else {
                if (d2 <= MDMIN) return true;
                if (d2 > MDMAX) return false;
                double d = Bearing.getDistanceGreatCircleHaversine(theTx, q);
                return d <= mD;
            }
        }
    }

    public class ChainRepsTest {
        public double d2;
        private double rD;                  // distance rp to rp
        private double distR2 = 1;
        double RDMIN = 1, RDMAX = 1;
        /// <summary>
        /// dkm is the one hop limit for every pair, whatever the point kinds, and the band here is
        /// computed in double rather than float.
        /// </summary>
        public ChainRepsTest(double dkm) {
            rD = dkm;
            distR2 = dkm * dkm;
            double d = 0.01;                   // 1% delta
            RDMIN = (1 - d) * distR2; RDMAX = (1 + d) * distR2;
        }
        internal bool IsCloseEnough(PtResultI p, PtResultI q) {
            double dy = p.y - q.y;
            double dx = p.x - q.x;
            // The public d2 keeps this squared planar value when a fast path returns, but the band
            // check overwrites it with the squared haversine distance, so its meaning depends on
            // which path ran.
            d2 = dy * dy + dx * dx;
            if (d2 <= RDMIN) return true; // in meters!
            if (d2 > RDMAX) { // if d2 is > double min radius, then can't be close enough
                return false; // but if it's > max, then definitely too far
            }
            double d = Bearing.getDistanceGreatCircleHaversine(p, q); // always in km
            d2 = d * d;
            return d <= rD;
        }
    }
}
