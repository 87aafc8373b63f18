using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.ServiceModel;
using System.Xml.Linq;
using ALLATIA.NetworkUtil;
using ALLATIA.NetworkUtil.ALLATIAService;
using ALLATIA.Util;
using Xunit;

namespace Allatia.Tests.Wpf
{
    /// <summary>The frame's maintenance check against the update server stand-in.</summary>
    public class UpdateCheckTests : IDisposable
    {
        private readonly ServiceHost host;
        private readonly UpdateServer.UpdateServer server;
        private readonly string commonDir = DataPath.CommonDir;
        private readonly string address = "http://127.0.0.1:" + WpfServers.FreePort() + "/edxservice.svc";

        public UpdateCheckTests()
        {
            string news = Path.GetTempFileName();
            File.WriteAllText(news, "<News><LogInfo><Dialog><Size><Width>400</Width><Height>300</Height></Size></Dialog><Types><Welcome>Hello</Welcome></Types></LogInfo></News>");
            host = UpdateServer.UpdateServer.Start(address, news);
            server = (UpdateServer.UpdateServer)host.SingletonInstance;
        }

        public void Dispose()
        {
            host.Close();
            DataPath.CommonDir = commonDir;
            ProgTypeAndOptions.SetProgOptions(0);
        }

        /// <summary>
        /// The check as NetworkOperations makes it, through the client proxy (under Mono the WPF
        /// message boxes that show the answers cannot load).
        /// </summary>
        [Fact]
        public void UpdateCheckIsRefusedAndNewsComeWithTheirDialogSize()
        {
            ProgTypeAndOptions.SetProgOptions(5);
            XElement manifest = Manifest.AddModuleInfo(new XElement("root"));
            using (ALLATIAServiceClient client = new ALLATIAServiceClient(new BasicHttpBinding { MaxReceivedMessageSize = 67108864 }, new EndpointAddress(address)))
            {
                UpdateResponse update = client.UpdateAvailableForArchitecture(1234, ALLATIAProduct.Signal, Environment.Is64BitProcess, NetworkOperations.CurrentProductVersion, manifest);
                NewsResponse news = client.CheckForNews(1234, ALLATIAProduct.Signal, Environment.Is64BitProcess, NetworkOperations.CurrentProductVersion, manifest);

                Assert.False(update.IsUpdateAvailable);
                Assert.Equal("Serial 1234 is not covered by a maintenance agreement. No updates are available.", update.UpdateMessage);
                Assert.True(news.NewsAvailable);
                Assert.Equal("400", (string)news.XmlString.Descendants("LogInfo").Descendants("Dialog").Descendants("Size").First().Element("Width"));
            }
            Assert.Equal("update check: serial 1234, Signal, version " + ProgTypeAndOptions.GetVersion().Major + "." + ProgTypeAndOptions.GetVersion().Minor + "."
                + ProgTypeAndOptions.GetVersion().Patch + "." + ProgTypeAndOptions.GetVersion().Build + ", mods 5: refused", server.Calls[0]);
        }

        [Fact]
        public void AutomaticCheckWaitsForTheReminderDate()
        {
            DataPath.CommonDir = WpfServers.CommonDir("[Updater]\nserverAddress=" + address + "\nremindMe=" + DateTime.Now.Date.AddDays(2).ToString("MM/dd/yyyy") + "\n");

            UpdateManager.CheckInMaintenance(7, false);

            Assert.False(WpfServers.WaitFor(() => server.Calls.Count > 0, 2000));
        }

        [Theory]
        [InlineData("ED6E3ED81FE7CCE1652D3D793FD97C3E", true)]
        [InlineData("75E4D7ECB9AAF1D6ED5E9D0FD30EB8E6", false)]
        public void UnpackChecksTheFilesAgainstTheUpdatesManifest(string signature, bool unpacked)
        {
            string source = Path.Combine(Path.GetTempPath(), "allatia-update-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(source, "bin"));
            File.WriteAllText(Path.Combine(source, "bin", "a.txt"), "new module");
            File.WriteAllText(Path.Combine(source, "manifest.xml"), new XElement("root", new XElement("File",
                new XElement("Path", "bin" + Path.DirectorySeparatorChar + "a.txt"), new XElement("Signature", signature))).ToString());
            ZipFile.CreateFromDirectory(source, source + ".zip");

            Assert.Equal(unpacked, Unpack.UnpackUpdate(source + ".zip", source + "-out"));
            Assert.True(File.Exists(Path.Combine(source + "-out", "bin", "a.txt")));
        }
    }
}
