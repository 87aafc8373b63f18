namespace ALLATIA.Core.Query
{
    /// <summary>
    ///  Base class for coverage information.
    /// </summary>
    public class CoverageResult
    {
        // properties
        public double MinValue { get; set; }
        /// <summary>
        /// A query sets these to the range of the codes or values it used. Both stay 0 until a
        /// query sets them.
        /// </summary>
        public double MaxValue { get; set; }
        public CoverageResult()
        {
            this.MinValue = 0.0;
            this.MaxValue = 0.0;
        }
    }

    /// <summary>
    ///  Signal coverage, terrain, morphology, and clutter queries 
    ///  take the query area as their coverage area. This object
    ///  stores the area coverage results.
    /// </summary>
    public class AreaCoverageResult : CoverageResult
    {
        // properties
        public double TotalArea { get; set; }
        /// <summary>
        /// Clutter queries store these in grid units: km² for coarse grids, m² for fine ones.
        /// </summary>
        public double ValidArea { get; set; }
        /// <summary>
        /// Percentage on a 0-100 scale.
        /// </summary>
        public double PercentValidArea { get; set; }
        public AreaCoverageResult()
        {
            this.TotalArea = 0.0;
            this.ValidArea = 0.0;
            this.PercentValidArea = 0.0;

        }
    }

    /// <summary>
    ///  Relative position and ground cover height queries
    ///  work based on vectors of (lat,lng) points. For these
    ///  queries we store the results about the points being processed.
    /// </summary>
    public class PointCoverageResult : CoverageResult
    {
        // properties
        public double TotalPoints { get; set; }
        /// <summary>
        /// Point counts are held as doubles, so percentages divide without casts.
        /// </summary>
        public double ValidPoints { get; set; }
        public double PercentValidPoints { get; set; }
        public PointCoverageResult()
        {
            this.TotalPoints = 0.0;
            this.ValidPoints = 0.0;
            this.PercentValidPoints = 0.0;
        }
    }

    /// <summary>
    ///  A specialized estimation of theh coverage area  
    ///  for terrain. This extends the area coverage result.
    /// </summary>
    public class TerrainCoverageResult : AreaCoverageResult
    {
        // properties
        public double RoughnessIndex { get; set; }
        /// <summary>
        /// Terrain statistics that extend the area totals; all start at 0.
        /// </summary>
        public double AverageSlope { get; set; }
        public double StdDevSlope { get; set; }
        public TerrainCoverageResult()
        {
            this.RoughnessIndex = 0.0;
            this.AverageSlope = 0.0;
            this.StdDevSlope = 0.0;
        }
    }
    
    /// <summary>
    ///  Local clutter around each CPE for CPE to CPE link queries.
    /// </summary>
    public class CPEData
    {
        /// Public data
        public string ID { get; set; }
        /// <summary>
        /// ID and Text start empty rather than null, so callers can concatenate them without
        /// checks.
        /// </summary>
        public double AntennaHeight { get; set; }
        public string Text { get; set; }

        /// Constructor
        public CPEData()
        {
            ID = "";
            AntennaHeight = 0;
            Text = "";
        }
    }
}
