using System.IO;
using System.Text;
using ALLATIA.Util;
using ALLATIA.Util.Comm.SPCommService;
using Xunit;

namespace Allatia.Tests.Wpf
{
    /// <summary>The link study's Earth-viewer link, with the viewer stand-in beside the tests.</summary>
    public class EarthViewerLinkTests
    {
        [Fact]
        public void ViewerGetsTheSitesTheLinkAndTheLinkToShow()
        {
            string commonDir = DataPath.CommonDir;
            DataPath.CommonDir = WpfServers.CommonDir("[SignalPro]\nserviceAddress=http://127.0.0.1:" + WpfServers.FreePort() + "/SignalPro\nclientAddress=http://127.0.0.1:" + WpfServers.FreePort() + "/GepComm\nviewer="
                + Path.Combine(Path.GetDirectoryName(typeof(EarthViewerLinkTests).Assembly.Location), "EarthViewer.exe") + "\n");
            string projectDir = WpfServers.CommonDir("");
            SignalProService.AddNewLink(new StringBuilder("North"), new StringBuilder("South"), 0, 40.5, -105.25, 1600, 40.25, -105.5, 1550);

            SPServer.GetServer().Start(projectDir, new ALLATIA.Util.Comm.SPCommService.Link { bPromptUser = false, bUpdateData = true, linkID = "North-South" });

            bool closed = WpfServers.WaitFor(() => !SPServer.IsAvailable(), 60000);
            DataPath.CommonDir = commonDir;

            Assert.True(closed);
            Assert.Equal(new[] {
                "Site North (1) 40.5 -105.25 1600",
                "Site South (2) 40.25 -105.5 1550",
                "Link North-South: North (1) 40.5 -105.25 0 -> South (2) 40.25 -105.5 0",
                "ShowLink North-South" }, File.ReadAllLines(Path.Combine(projectDir, "EarthViewer.txt")));
        }
    }
}
