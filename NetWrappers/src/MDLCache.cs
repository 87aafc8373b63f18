using System.Collections.Generic;

namespace ALLATIA.ZalraRix
{
    /// <summary>
    /// The in-building models (MDL) loaded for the map, by building id.
    /// </summary>
    internal static class MDLCache
    {
        internal static Dictionary<int, MDLCacheEntry> mdlDict = new Dictionary<int, MDLCacheEntry>();
    }

    internal class MDLCacheEntry
    {
        internal MDL mdl = new MDL();
    }

    internal class MDL
    {
        internal StudyData studyData = new StudyData();
    }

    internal class StudyData
    {
        internal StudyRun studyRun = new StudyRun();
    }

    /// <summary>
    /// The study settings of a building model; DisplayQuickStudy is 0 for none, 1 for WiFi, 2 for Fire.
    /// </summary>
    internal class StudyRun
    {
        internal int DisplayQuickStudy;
    }
}
