namespace AutoRouterPlacement
{
    /// <summary>
    /// Possible candidate sources for router and bridge location candidates
    /// </summary>	
    public enum CandidateSource
    {
        /// <summary>
        /// Use Tx Locations as candidates
        /// </summary>
        TxGroup = 1,

        /// <summary>
        /// Use locations from a file as candidates
        /// </summary>
        File = 2,

        /// <summary>
        /// Use Pole Database as candidates
        /// </summary>
        PoleDatabase = 3
    };
}
