using AMeshModel;

namespace AutoRouterPlacement
{
    /// <summary>
    /// A cluster sample for planning: the cluster's primary repeater and how many devices it
    /// serves; written as a sample line.
    /// </summary>
    class CPEForPlanning : CPEForLeveling
    {
        public PtResultI primaryRep;

        public CPEForPlanning(CPEForLeveling c) : base(c) { }

        /// <summary>
        /// A repeater of no cluster: its place, no population.
        /// </summary>
        public CPEForPlanning(PtResultI rep)
        {
            primaryRep = rep;
            latitude = rep.latitude;
            longitude = rep.longitude;
            index = rep.meterIndex;
            id = rep.meterIndex.ToString();
            height = rep.Antenna_height;
            sample_population = 0;
        }

        public override string ToString()
        {
            return ToSampleLine(id);
        }
    }
}
