using System;
using System.IO;
using System.IO.Compression;
using System.ServiceModel;
using System.Xml.Linq;
using ALLATIA.NetworkUtil;
using ALLATIA.Util;
using Xunit;

namespace Allatia.Tests.Wpf
{
    /// <summary>F6: the frame's maintenance check against the update server stand-in.</summary>
    public class UpdateCheckTests : IDisposable
    {
        private readonly ServiceHost host;
        private readonly UpdateServer.UpdateServer server;
        private readonly string address = "http://127.0.0.1:" + WpfServers.FreePort() + "/edxservice.svc";

        public UpdateCheckTests()
        {
            string news = Path.GetTempFileName();
            File.WriteAllText(news, "<News><LogInfo><Dialog><Size><Width>400</Width><Height>300</Height></Size></Dialog><Types /></LogInfo></News>");
            host = UpdateServer.UpdateServer.Start(address, news);
            server = (UpdateServer.UpdateServer)host.SingletonInstance;
        }

        public void Dispose()
        {
            host.Close();
        }

        private bool Asked()
        {
            lock (server.Calls)
                return server.Calls.Count > 0;
        }

        [Fact]
        public void MaintenanceCheckSendsSerialAndModulesToTheConfiguredServer()
        {
            DataPath.CommonDir = WpfServers.CommonDir("[Updater]\nserverAddress=" + address + "\n");
            ProgTypeAndOptions.SetProgOptions(5);

            UpdateManager.CheckInMaintenance(1234, true);

            Assert.True(WpfServers.WaitFor(Asked, 15000));
            Assert.StartsWith("update check: serial 1234, Signal", server.Calls[0]);
            Assert.EndsWith("mods 5: refused", server.Calls[0]);
        }

        [Fact]
        public void ReminderDateToComeSkipsOnlyTheAutomaticCheck()
        {
            DataPath.CommonDir = WpfServers.CommonDir("[Updater]\nserverAddress=" + address + "\nremindMe=" + DateTime.Now.Date.AddDays(2).ToString("MM/dd/yyyy") + "\n");

            UpdateManager.CheckInMaintenance(7, false);
            Assert.False(WpfServers.WaitFor(Asked, 2000));

            UpdateManager.CheckInMaintenance(7, true);
            Assert.True(WpfServers.WaitFor(Asked, 15000));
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
