namespace ALLATIA.TileMaker
{
    /// <summary>
    /// Stand-in for the tile fetcher: the tile server and its on-disk cache belong to the native
    /// frame, which is not part of this build, so nothing is held open on this side.
    /// </summary>
    internal static class FetchData
    {
        internal static void CacheClose()
        {
        }
    }
}
