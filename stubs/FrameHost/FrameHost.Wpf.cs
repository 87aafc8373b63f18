// Commands of the frame stand-in for the maintenance and news check, the Earth-viewer link and the
// 3-D building view, called from FrameHost's Commands table.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ALLATIA.Util;
using ALLATIA.Util.Comm.SPCommService;

namespace FrameHost
{
  internal static class WpfCommands
  {
    /// <summary>
    /// maintenance &lt;commonDir&gt; &lt;serial&gt; &lt;userAsked&gt;. The update server's address is
    /// [Updater] serverAddress of commonDir\config\allatia.ini. The frame's message loop runs on;
    /// here the host waits for the answer.
    /// </summary>
    internal static void Maintenance(string[] a)
    {
      DataPath.CommonDir = a[1];
      Module1.CheckNetworkInMaintenance(ushort.Parse(a[2]), bool.Parse(a[3]));
      Thread.Sleep(5000);
      Console.WriteLine("checked");
    }

    /// <summary>
    /// earth-viewer &lt;projectDir&gt; &lt;tx&gt; &lt;txLat&gt; &lt;txLng&gt; &lt;rx&gt; &lt;rxLat&gt; &lt;rxLng&gt;: the project gets
    /// a link between two new sites; the link study starts the viewer on that link as its
    /// "show in Earth viewer" button does, and the host prints what the viewer recorded.
    /// </summary>
    internal static void EarthViewer(string[] a)
    {
      Func<int, double> number = i => double.Parse(a[i], CultureInfo.InvariantCulture);
      DataPath.SetProjectDir(a[1]);
      SignalProService.AddNewLink(new StringBuilder(a[2]), new StringBuilder(a[5]), 0, number(3), number(4), 0, number(6), number(7), 0);
      SPServer.GetServer().Start(DataPath.GetProjectDirNoSlash(), new Link { bPromptUser = false, bUpdateData = true, linkID = a[2] + "-" + a[5] });
      while (SPServer.IsAvailable())
      {
        Application.DoEvents();
        Thread.Sleep(100);
      }
      Console.Write(File.ReadAllText(Path.Combine(a[1], "EarthViewer.txt")));
    }

    /// <summary>
    /// view3d &lt;floorPlan.png&gt;: opens the 3-D view of a two-floor building with walls, one
    /// riser and no stairs or voids, and prints the clicks it reports.
    /// </summary>
    internal static void View3D(string[] a)
    {
      Bitmap plan = new Bitmap(a[1]);
      List<Dictionary<string, object>> floors = new List<Dictionary<string, object>>();
      for (int i = 0; i < 2; i++)
        floors.Add(new Dictionary<string, object> { { "BaseHt", 3.0 * i }, { "TopHt", 3.0 * i + 0.2 }, { "FloorId", i + 1 }, { "Name", "Floor " + (i + 1) }, { "Bitmap", plan },
          { "WallStrList", new List<string> { "{\"ESIMWallData\": ESIMWallData, \"pt1\": \"(10, 10)\", \"pt2\": \"(90, 10)\", \"baseHt\": " + 3 * i + ", \"topHt\": " + (3 * i + 3) + ", \"ordNum\": 1}" } } });
      List<Dictionary<string, object>> risers = new List<Dictionary<string, object>>
      {
        new Dictionary<string, object> { { "RiserId", 1 }, { "EnterFloorName", "Floor 1" }, { "ExitFloorName", "Floor 2" }, { "RiserPtList", new List<PointF> { new PointF(50, 50), new PointF(50, 50) } },
          { "FloorHtList", new List<KeyValuePair<int, Dictionary<string, object>>> { new KeyValuePair<int, Dictionary<string, object>>(1, floors[0]), new KeyValuePair<int, Dictionary<string, object>>(2, floors[1]) } } }
      };
      allatia.WPFViews.View3DForm form = new allatia.WPFViews.View3DForm(new RectangleF(0, 0, plan.Width, plan.Height), floors, risers, new List<Dictionary<string, object>>(), new List<Dictionary<string, object>>());
      form.SetCallback((cmd, backToDesignView, riserId, stairsId, floorId) => Console.WriteLine(cmd + " " + backToDesignView + " riser " + riserId + " stairs " + stairsId + " floor " + floorId));
      form.ShowDialog();
    }
  }
}
