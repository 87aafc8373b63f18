/*
 * Holds the inputs for turning meter points into radios: the sample size, the percentage mix of
 * load points, repeaters and bases, their default heights and meter types, and how often each kind
 * stays a candidate.
 */
namespace AMeshModel.SOLNEVAN
{
    public class CreateUrosAndConvertSettings
    {
        public int TargetSize = 4000;
        public float defaultRepHeight = 4;
        public float defaultTowerHeight = 6;

        public int pcAsBase = 3;
        public int pcAsRepeater = 25;
        public int pcAsLoadPts = 65;

        public int defaultBaseMT = 4;
        public int defaultREPMT = 3;

        public int pcBaseAsCandidate = 80;
        public int pcRepeatersAsCandidate = 90;

       public  double getConversionTotal()
        {
            return pcAsLoadPts + pcAsRepeater + pcAsBase;
        }

        /// <summary>
        /// Turns a whole percent into a fraction, so 65 becomes 0.65. The defaults total 93, which
        /// leaves 7 percent of sampled points with no role.
        /// </summary>
        internal double getFractionLoad()
        {
            return pcAsLoadPts * 0.01;
        }

        internal double getFractionRep()
        {
            return pcAsRepeater * 0.01;
        }

        internal double getFractionBase()
        {
            return pcAsBase * 0.01;
        }


    }
}
