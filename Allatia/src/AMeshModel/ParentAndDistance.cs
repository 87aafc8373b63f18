/*
 * Pairs a candidate parent point with its distance, so RunLazyStepping can sort candidates nearest
 * first.
 */
namespace AMeshModel
{
    public class ParentAndDistance
    {
        public PtResultI pti;
        public double distance;
        public ParentAndDistance(PtResultI p, double d)
        {
            pti = p;
            distance = d;
        }
    }
}
