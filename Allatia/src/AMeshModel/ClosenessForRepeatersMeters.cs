/*
 * Decides whether two mesh points are within hop range, where the limit depends on whether each
 * end is a repeater or a meter, and also provides per-instance random generators. The hop limits
 * are read once from LargeScaleMeshControls, squared, and given a ±1% band. IsCloseEnough first
 * tests the cheap squared planar distance from x and y against that band. It calls the haversine
 * great-circle distance only when the value falls inside the band.
 */
using System;
using System.Windows.Forms;




namespace AMeshModel {
    internal class ClosenessForRepeatersMeters { // used for Repeaters/Meters
        private double rD;                  // distance rp to rp
        private double mD;                  // distance mtr to mtr
        private double rmD;                 // distance rp to mtr
        private float distR2 = 1;
        private float distM2 = 1;
        private float MDMIN = 1, MDMAX = 1;
        private float RDMIN = 1, RDMAX = 1;
        private float distRM2 = 1;
        private float RMDMIN = 1, RMDMAX = 1;
        /// <summary>
        /// Example: a repeater-to-repeater limit of 2 gives distR2 = 4, RDMIN = 3.96 and RDMAX =
        /// 4.04, so squared distances at or below 3.96 pass and those above 4.04 fail without any
        /// trigonometry.
        /// </summary>
        internal ClosenessForRepeatersMeters(LargeScaleMeshControls control) {
            rD = control.Repeater2RepeaterHopMaxKM;
            mD = control.HopMaxKM;
            rmD = control.Repeater2MeterHopMaxKM;
            distR2 = (float)(rD * rD);
            distM2 = (float)(mD * mD);
            distRM2 = (float)(rmD * rmD);
            float d = 0.01f;                   // 1% delta
            MDMIN = (1 - d) * distM2; MDMAX = (1 + d) * distM2;
            RDMIN = (1 - d) * distR2; RDMAX = (1 + d) * distR2;
            RMDMIN = (1 - d) * distRM2; RMDMAX = (1 + d) * distRM2;
        }
        /// <summary>
        /// d2 is set on every path to the squared planar distance, even when the answer comes from
        /// the haversine check.
        /// </summary>
        internal bool IsCloseEnough(PtResultI p, PtResultI q, out double d2) {
            float dy = p.y - q.y;
            float dx = p.x - q.x;
            d2 = dy * dy + dx * dx; // in meters!
            if (p.IsaRepeater && q.IsaRepeater) {
                if (d2 <= RDMIN) return true;
                if (d2 > RDMAX) { // if d2 is > double min radius, then can't be close enough
                    return false; // but if it's > max, then definitely too far
                }
                // Only inside the band is the exact great-circle distance compared against the
                // unsquared limit.
                double d = Bearing.getDistanceGreatCircleHaversine(p, q); // in km
                return d <= rD;
            } else if (!p.IsaRepeater && !q.IsaRepeater) {
                if (d2 <= MDMIN) return true;
                if (d2 > MDMAX) {
                    return false;
                }
                double d = Bearing.getDistanceGreatCircleHaversine(p, q);
                return d <= mD;
            } else {
                if (d2 <= RMDMIN) return true;
                if (d2 > RMDMAX) {
                    return false;
                }
                double d = Bearing.getDistanceGreatCircleHaversine(p, q);
                return d <= rmD;
            }

        }
        internal bool IsCloseEnough(PtResultI p, PtResultI q) {
            return IsCloseEnough(p, q, out _);
        }
        /// <summary>
        /// Takes the repeater flags from the caller rather than from the points, and always uses
        /// the haversine distance with no planar shortcut.
        /// </summary>
        internal bool IsCloseEnough(PtResult p, PtResult q, bool pisr, bool qisr) {
            double d = Bearing.getDistanceGreatCircleHaversine(p, q); // in km
            if (pisr && qisr ) {
                return d <= rD;
            } else if (!pisr && !qisr) {
                return d <= mD;
            } else {
                return d <= rmD;
            }
        }
    }

    public class ThreadSafeRandom {
        private static readonly Random _global = new Random();
        private Random _local;
        private int theSeedWas = -911;
        private static int theInt = 0;
        /// <summary>
        /// Seeds are drawn from the shared static generator under a lock because Random is not safe
        /// for concurrent use; after that, each instance uses only its own _local.
        /// </summary>
        public ThreadSafeRandom() {
            int seed = 0;
            if (_local == null)
            {
                 lock (_global) seed = _global.Next();
                 theSeedWas = seed;
                _local = new Random(seed);
            }
        }
        public ThreadSafeRandom(int knownSeed) {
            // A seed of zero draws one from the shared generator, while any other value gives a
            // reproducible sequence; theInt is static, so it holds the seed from the latest call
            // to this constructor.
            if (knownSeed == 0){
                int seed = 0;
                lock (_global) seed = _global.Next();
                _local = new Random(seed);
                theInt = seed;
            } else {
                theInt = knownSeed; theSeedWas = knownSeed;
                _local = new Random(knownSeed);
            }
        }
        internal int Next(int n) {
            return _local.Next(n);
        }
        internal int Next() {
            return _local.Next( );
        }

    }
}
