using System.Collections.Generic;
using ALLATIA.Geo.LatLng;

namespace AutoRouterPlacement
{
    /// <summary>
    /// temporary structure used for storing result of SiteAndCpeNodeClusteringByTx - need to find a better name for the class before merging
    /// </summary>
    class ClusterFrag
    {

        internal ClusterFrag() { }

        /// <summary>
        /// This replaces the empty default polygon with the given fragment.
        /// </summary>
        internal ClusterFrag(BoundaryPolygon fr) { this.frag = fr; }
        /// <summary>
        /// This field is set from outside and is separate from getLoad, which sums
        /// sample_population over cpes on every call.
        /// </summary>
        internal double totalCPELoad;  // used for doing some balancing 
        internal BoundaryPolygon frag = new BoundaryPolygon();// where is the fragment - would like to find an eay was to serialize and de-serialized a boundary polygon
       
        
        
        // a premature optimization list of "transmitters within tthe cluster and adjacent to it - should shrink duing search space for solve
        // as we add more and more stuff to it.
        internal List<CPEForLeveling> cpes = new List<CPEForLeveling>();  
        //  bool with operator to decide using bool collection on where cpe is ineffect for this cluster fragment - should perhaps be 
        internal List<int> txIndex = new List<int>();



        /// <summary>
        /// The indices come back in the same order as cpes, and duplicates are kept.
        /// </summary>
        internal List<int> getCPEIndexList()
        {
            List<int> lint = new List<int>(); foreach( CPEForLeveling cpel in cpes ) lint.Add(cpel.index); return lint;      
        }

        /// <summary>
        /// total load within a cluster - used for consisten marker between clusters.		
        /// </summary>
        /// <returns></returns>
        internal double getLoad()
        {
            // The load is recomputed on each call, so it follows any changes to cpes.
            double r = 0.0; foreach (CPEForLeveling c in this.cpes) r += c.sample_population; return r;
        }

    }

} // ns
