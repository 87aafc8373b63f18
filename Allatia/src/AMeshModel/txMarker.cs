using ALLATIA.Core;
using ALLATIA.Core.Cache;
using ALLATIA.Core.Layers;
using static ALLATIA.Core.MapViews;
using ALLATIA.Util;


namespace AMeshModel
{
    /// <summary>
    /// This class defines a server as a value class (no setters / getters), 
    /// giving its latitude, longitude, and name
    /// </summary>
    public class txMarker
    {
        /// <summary>
        /// Plain public fields with no validation; serverID and server name the site, latitude and
        /// longitude place it.
        /// </summary>
        public double latitude;
        public double longitude;
        public int serverID;
        public string server;
    }
}
