namespace ALLATIA.Util.Comm.SPCommService
{
    /// <summary>
    /// A message queued for the Earth viewer; it fetches them with EDXSP_RequestQueuedMessage.
    /// </summary>
    public class Message
    {
    }

    /// <summary>
    /// Moves the viewer's camera to a point.
    /// </summary>
    public class FlyTo : Message
    {
        public bool bToStreetView;
        public double latitude;
        public double longitude;
        public double elevation;
        public double azimuth;
        public double beamTilt;
    }

    /// <summary>
    /// Shows a link (by its link file name) in the viewer.
    /// </summary>
    public class Link : Message
    {
        public bool bPromptUser;
        public bool bUpdateData;
        public string linkID;
    }
}
