namespace ALLATIA.Util.Comm.SPCommService
{
    using System;

    /// <summary>
    /// A site or CPE as sent to the Earth viewer. Serializable makes WCF serialize the public
    /// fields by name, as for MeshNodeData.
    /// </summary>
    [Serializable]
    public struct SitePlacemark
    {
        public string name;
        public double latitude;
        public double longitude;
        public double elevation;
        public string description;
        public string id;
    }

    /// <summary>
    /// A link as sent to the Earth viewer: its name and both ends.
    /// </summary>
    [Serializable]
    public struct LinkData
    {
        public string linkName;
        public SitePlacemark tx;
        public SitePlacemark rx;
    }
}
