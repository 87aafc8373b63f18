// Stand-in for the update server (edxservice.svc) that the update client (ALLATIA.NetworkUtil)
// calls: it self-hosts the client's service contract on 127.0.0.1, refuses maintenance and updates
// to every serial (it stands in for the server's entitlement check) and answers news from its own
// data file.
// usage: UpdateServer <address, e.g. http://127.0.0.1:45008/edxservice.svc> [newsFile]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Xml.Linq;
using ALLATIA.NetworkUtil.ALLATIAService;

namespace UpdateServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class UpdateServer : IEDXService
    {
        private readonly string newsFile;

        /// <summary>What the server was asked and answered, one line a call.</summary>
        public readonly List<string> Calls = new List<string>();

        public UpdateServer(string newsFile)
        {
            this.newsFile = newsFile;
        }

        public UpdateResponse UpdateAvailableForArchitecture(short serial, ALLATIAProduct product, bool is64Bit, ALLATIA.NetworkUtil.ALLATIAService.Version version, XElement manifest)
        {
            Record("update check: serial " + serial + ", " + product + ", version " + version.Major + "." + version.Minor + "." + version.Patch + "." + version.Build + ", mods " + (string)manifest.Element("mods") + ": refused");
            return new UpdateResponse { IsUpdateAvailable = false, UpdateMessage = "Serial " + serial + " is not covered by a maintenance agreement. No updates are available." };
        }

        public Stream DownloadUpdateForArchitecture(short serial, ALLATIAProduct product, bool is64Bit, ALLATIA.NetworkUtil.ALLATIAService.Version version, XElement manifest)
        {
            Record("download: serial " + serial + ": refused");
            return null;
        }

        public NewsResponse CheckForNews(short serial, ALLATIAProduct product, bool is64Bit, ALLATIA.NetworkUtil.ALLATIAService.Version version, XElement xmlString)
        {
            XElement news = XElement.Load(newsFile);
            Record("news check: serial " + serial + ": " + news.Descendants("Types").Elements().Count() + " items");
            return new NewsResponse { NewsAvailable = news.Descendants("Types").Elements().Any(), XmlString = news };
        }

        private void Record(string line)
        {
            lock (Calls)
                Calls.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>Hosts the service at the address (127.0.0.1 only) until the host is closed.</summary>
        public static ServiceHost Start(string address, string newsFile)
        {
            if (new Uri(address).Host != "127.0.0.1")
                throw new ArgumentException("The stand-in listens on 127.0.0.1 only.");
            ServiceHost host = new ServiceHost(new UpdateServer(newsFile), new Uri(address));
            host.AddServiceEndpoint(typeof(IEDXService), new BasicHttpBinding { MaxReceivedMessageSize = 67108864 }, "");
            host.Open();
            return host;
        }

        private static void Main(string[] args)
        {
            string newsFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "news.xml");
            Start(args[0], newsFile);
            Console.WriteLine("update server stand-in at " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
