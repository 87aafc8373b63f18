// Stand-in for the external Earth viewer that SPServer starts: it hosts the viewer's IGep service on
// the client address, reports to the SignalPro service, fetches the sites and links and the queued
// messages, records everything it is sent in EarthViewer.txt in the project folder, and closes.
// usage: EarthViewer <serviceAddress> <clientAddress> <projectDir>
using System;
using System.Globalization;
using System.IO;
using System.ServiceModel;
using System.Threading;
using ALLATIA.Util.Comm.SPCommService;

namespace EarthViewer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class EarthViewer : IGep
    {
        private static string recordFile;
        private static readonly ManualResetEvent linkShown = new ManualResetEvent(false);

        private static void Record(string line)
        {
            lock (linkShown)
                File.AppendAllText(recordFile, line + Environment.NewLine);
        }

        public bool FlyTo(bool bToStreetView, double latitude, double longitude, double elevation, double azimuth, double beamTilt)
        {
            Record("FlyTo " + latitude + " " + longitude + " " + elevation + " " + azimuth + " " + beamTilt + (bToStreetView ? " street view" : ""));
            return true;
        }

        public void ShowLink(bool bPromptUser, string linkID)
        {
            Record("ShowLink " + linkID + (bPromptUser ? " prompt" : ""));
            linkShown.Set();
        }

        public void OnlyShowLink(string linkID)
        {
            Record("OnlyShowLink " + linkID);
        }

        public void UpdateData(bool bSites, bool bCPEs, bool bLinks)
        {
            Record("UpdateData " + bSites + " " + bCPEs + " " + bLinks);
        }

        public void UpdateItem(int itemType, int updateType, string name, double latitude, double longitude)
        {
            Record("UpdateItem " + itemType + " " + updateType + " " + name + " " + latitude + " " + longitude);
        }

        public string TestPing(string msg, double msgDbl)
        {
            return msg;
        }

        private static string Describe(SitePlacemark site)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} ({1}) {2} {3} {4}", site.name, site.id, site.latitude, site.longitude, site.elevation);
        }

        private static int Main(string[] args)
        {
            recordFile = Path.Combine(args[2], "EarthViewer.txt");
            File.WriteAllText(recordFile, "");
            ServiceHost host = new ServiceHost(new EarthViewer(), new Uri(args[1]));
            host.AddServiceEndpoint(typeof(IGep), new BasicHttpBinding(), "");
            host.Open();

            ChannelFactory<ISignalPro> factory = new ChannelFactory<ISignalPro>(new BasicHttpBinding(), new EndpointAddress(args[0]));
            ISignalPro signalPro = factory.CreateChannel();
            signalPro.ClientStarted();
            foreach (SitePlacemark site in signalPro.EDXSP_GetSiteList())
                Record("Site " + Describe(site));
            foreach (LinkData link in signalPro.EDXSP_GetLinkList(""))
                Record("Link " + link.linkName + ": " + Describe(link.tx) + " -> " + Describe(link.rx));
            signalPro.EDXSP_RequestQueuedMessage();
            bool shown = linkShown.WaitOne(10000);
            signalPro.EDXSP_ClosingClient();
            factory.Close();
            host.Close();
            return shown ? 0 : 1;
        }
    }
}
