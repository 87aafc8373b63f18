// Stand-in for the suite's native MFC frame (ALLATIA's host program, not in this repository):
// each command builds what the frame would pass (native placeholders, paths, XML) and calls one
// entry point of the wrapper modules the way the frame does, then prints what came back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;

namespace FrameHost
{
  internal static unsafe class FrameHost
  {
    private delegate void Command(string[] a);

    private static readonly SortedDictionary<string, Command> Commands = new SortedDictionary<string, Command>
    {
      // start-up: preload, program options, KML culture, ground-cover continuation; the frame
      // applies the modules its licence grants, and the licence engine's stand-in grants none
      { "startup", a => { Module1.PreloadDotNetRuntime(); Module1.ApplyProgramOptions(0); Module1.ActivateKmlInvariantCulture(); Module1.SetGroundCoverSuppressFileContinuation(a.Length > 1 && bool.Parse(a[1])); Console.WriteLine("options " + ALLATIA.Util.ProgTypeAndOptions.GetProgOptions() + ", culture " + CultureInfo.CurrentCulture.Name + ", suppress " + allatia.groundCover.Config.SUPPRESS_FILE_CONTINUATION); } },
      // MFC values: color <COLORREF>, font <weight> <italic> <underline> <strikeout>
      { "color", a => Console.WriteLine(Module1.ConvertMfcColorToColor((a[1].StartsWith("0x") ? uint.Parse(a[1].Substring(2), NumberStyles.HexNumber) : uint.Parse(a[1])))) },
      { "font", a => { Font font = new Font { lfWeight = int.Parse(a[1]), lfItalic = byte.Parse(a[2]), lfUnderline = byte.Parse(a[3]), lfStrikeOut = byte.Parse(a[4]) }; Console.WriteLine((System.Drawing.FontStyle)Module1.GetFontStyleFlags(&font)); } },
      // project: project-load <projectDir> <major> <minor> <patch> <build> (saves a loaded or a new project), project-save <projectDir>
      { "project-load", a => { ALLATIA.Util.DataPath.SetProjectDir(a[1]); bool loaded = ALLATIA.StudyUtil.StudyUtilModule.LoadProject(MapFileFor(a[1]), int.Parse(a[2]), int.Parse(a[3]), int.Parse(a[4]), int.Parse(a[5])); Console.WriteLine("loaded " + loaded + ", version " + ALLATIA.Core.Project.Instance.version + ", saved " + ((loaded || !System.IO.File.Exists(System.IO.Path.Combine(a[1], "Project.json"))) && ALLATIA.StudyUtil.StudyUtilModule.SaveProject())); } },
      { "project-save", a => { ALLATIA.Util.DataPath.SetProjectDir(a[1]); ALLATIA.Core.Project.Instance = ALLATIA.Core.Project.Instance ?? new ALLATIA.Core.Project(); Console.WriteLine("saved " + ALLATIA.StudyUtil.StudyUtilModule.SaveProject()); } },
      { "amod-check", a => { ALLATIA.Util.DataPath.SetProjectDir(a[1]); ALLATIA.StudyUtil.StudyUtilModule.CheckAdaptiveModulationTable(); Console.WriteLine("checked"); } },
      { "cancel-task", a => { ALLATIA.StudyUtil.StudyUtilModule.CancelTask(); Console.WriteLine("cancel pressed " + allatia.taskUtils.Singleton.CancelPressed); } },
      // licence, lease and expiry checks
      { "leases", a => Console.WriteLine("no leased terrain " + Module1.HasNoLeasedTerrainFiles() + ", no leased ground cover " + Module1.HasNoLeasedGroundCoverFiles() + ", anything expiring " + Module1.IsAnythingExpiring2()) },
      { "expiration", a => Module1.ShowExpirationDialog() },
      // quick study of a building the MDL module has cached: quick-study <buildingId> <displayQuickStudy>
      { "quick-study", a => { ALLATIA.ZalraRix.MDLCache.mdlDict[int.Parse(a[1])] = new ALLATIA.ZalraRix.MDLCacheEntry(); ALLATIA.ZalraRix.MDLCache.mdlDict[int.Parse(a[1])].mdl.studyData.studyRun.DisplayQuickStudy = int.Parse(a[2]); NetWrapper4MDL wrapper = new NetWrapper4MDL(); Console.WriteLine(ALLATIA.ZalraRix.Module1.GetQuickStudyType(&wrapper, int.Parse(a[1]))); } },
      // map tiles: zoom <metersPerPixel> <lat>, tile <zoom> <latId> <lngId>, close-tiles
      { "zoom", a => Console.WriteLine(Module1.GetZoomLevelForResolution(double.Parse(a[1], CultureInfo.InvariantCulture), double.Parse(a[2], CultureInfo.InvariantCulture))) },
      { "tile", a => { double latMin, lngMin, latMax, lngMax; Module1.GetTileLatLngBounds(int.Parse(a[1]), int.Parse(a[2]), int.Parse(a[3]), &latMin, &lngMin, &latMax, &lngMax); Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3}", latMin, lngMin, latMax, lngMax)); } },
      { "close-tiles", a => { Module1.CloseTileCache(); Console.WriteLine("closed"); } },
      // signal wrappers, utility wrappers
      { "terrain", KernelCommands.PathProfile },
      { "field-strength", KernelCommands.FieldStrength },
      { "paths", KernelCommands.Paths },
      { "us", KernelCommands.UsTerritory },
      { "antenna", KernelCommands.Antenna },
      { "gcvr-attn", KernelCommands.GroundCoverAttenuation },
      { "gaussian", KernelCommands.Gaussian },
      { "demographics", KernelCommands.Database },
      { "traffic", KernelCommands.Database },
      { "structures", KernelCommands.Structures },
      // maintenance and news check, the Earth-viewer link, the 3-D building view
      { "maintenance", WpfCommands.Maintenance },
      { "earth-viewer", WpfCommands.EarthViewer },
      { "view3d", WpfCommands.View3D },
      // the dialogs the frame opens: details grids, link study, worksheets, results, building database, RF equipment lists, adaptive modulation tables, CPE types, distributed antennas, mesh link spy
      { "details-grid", DialogCommands.DetailsGrid },
      { "link-study", DialogCommands.LinkStudy },
      { "ofdm", DialogCommands.Worksheet },
      { "lte-ofdm", DialogCommands.Worksheet },
      { "area-results", DialogCommands.AreaResults },
      { "building-db", DialogCommands.BuildingDatabase },
      { "lte-monte-carlo", DialogCommands.LteMonteCarlo },
      { "rf-equipment", DialogCommands.RFEquipment },
      { "amod", DialogCommands.AdaptiveModulation },
      { "cpe-types", DialogCommands.CpeTypes },
      { "distributed-antenna", DialogCommands.DistributedAntenna },
      { "mesh-spy", DialogCommands.MeshSpy },
      // study, LTE and traffic dialogs, query result details and the frame's question with a drop list
      { "server-selection", DialogCommands.ServerSelection },
      { "study-route", DialogCommands.StudyRoute },
      { "uplink-ix", DialogCommands.UplinkInterference },
      { "ue-categories", DialogCommands.UECategories },
      { "traffic-definitions", DialogCommands.TrafficDefinitions },
      { "query-results", DialogCommands.QueryResults },
      { "user-selection", DialogCommands.UserSelection },
      // query definition, locate, and the area study layer's Vertical Mapper export, from the frame's menus
      { "query", DialogCommands.Query },
      { "locate", DialogCommands.Locate },
      { "export-vm", DialogCommands.ExportVerticalMapper },
      // pole database, buildings to KML, map mode and geographic layer
      { "pole-db", DialogCommands.PoleDatabase },
      { "pole-db-edit", DialogCommands.PoleDatabase },
      { "mcs-kml", DialogCommands.McsToKml },
      { "map-mode", DialogCommands.MapMode },
      { "geo-layer", DialogCommands.GeographicLayer },
      // the entries the frame drives with XML, and the KML layers
      { "run", DialogCommands.Run },
      { "kml", DialogCommands.Kml },
    };

    /// <summary>
    /// The map document the frame has open: the project folder's map file.
    /// </summary>
    internal static MapFile MapFileFor(string projectDir)
    {
      return new MapFile { Path = Marshal.StringToHGlobalAnsi(System.IO.Path.Combine(projectDir, "Project.map")) };
    }

    [STAThread]
    private static int Main(string[] args)
    {
      // The engines report their errors on the console and in the log, so no command waits on a message box.
      allatia.projectUtils.NotifyAndLog.UseGUI = false;
      Command command;
      if (args.Length == 0 || !Commands.TryGetValue(args[0], out command))
      {
        Console.Error.WriteLine("Usage: FrameHost <command> [args]; commands: " + string.Join(", ", Commands.Keys));
        return 2;
      }
      command(args);
      return 0;
    }
  }
}
