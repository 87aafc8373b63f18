namespace ALLATIA.Util.Comm.GepCommClient
{
    using System.ServiceModel;
    using ALLATIA.Util.Comm.SPCommService;

    /// <summary>
    /// Client of the Earth viewer's own service (IGep), at SPServer.ClientAddress.
    /// </summary>
    public class GepCommClient : ClientBase<IGep>, IGep
    {
        public GepCommClient() :
                base(new BasicHttpBinding(), new EndpointAddress(SPServer.ClientAddress))
        {
        }

        public bool FlyTo(bool bToStreetView, double latitude, double longitude, double elevation, double azimuth, double beamTilt)
        {
            return base.Channel.FlyTo(bToStreetView, latitude, longitude, elevation, azimuth, beamTilt);
        }

        public void ShowLink(bool bPromptUser, string linkID)
        {
            base.Channel.ShowLink(bPromptUser, linkID);
        }

        public void OnlyShowLink(string linkID)
        {
            base.Channel.OnlyShowLink(linkID);
        }

        public void UpdateData(bool bSites, bool bCPEs, bool bLinks)
        {
            base.Channel.UpdateData(bSites, bCPEs, bLinks);
        }

        public void UpdateItem(int itemType, int updateType, string name, double latitude, double longitude)
        {
            base.Channel.UpdateItem(itemType, updateType, name, latitude, longitude);
        }

        public string TestPing(string msg, double msgDbl)
        {
            return base.Channel.TestPing(msg, msgDbl);
        }
    }
}
