// Part of the native frame's stand-in: the dialogs the frame opens itself (details grids,
// databases, equipment, worksheets, results) and the entries it drives with XML.
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ALLATIA.Util;

namespace FrameHost
{
  internal static unsafe class DialogCommands
  {
    /// <summary>run &lt;Namespace.Class&gt; &lt;xmlFile&gt;: a dialog's static Run(string xml), as the frame passes its XML</summary>
    internal static void Run(string[] a)
    {
      Type type = typeof(BraleVio.KmlExport).Assembly.GetType(a[1], true);
      MethodInfo run = type.GetMethod("Run", new[] { typeof(string) });
      Console.WriteLine(run.Invoke(null, new object[] { File.ReadAllText(a[2]) }));
    }

    /// <summary>
    /// kml &lt;layerFunction&gt; &lt;xmlFile&gt;: one KmlExport layer of the XML the frame writes. For mxx the frame's
    /// Mxx assistant first reads the study definitions and the hybrid ones beside the program, and the XML
    /// is the area study layer, e.g. &lt;AreaStudyLayer projectName="P" mxxFileName="out.mxx" outputName="out.kml"&gt;
    /// &lt;ColorMap size="2"&gt;&lt;ColorMapEntry val="-70" r="255" g="0" b="0"/&gt;&lt;ColorMapEntry val="-90" r="0" g="0" b="255"/&gt;
    /// &lt;/ColorMap&gt;&lt;/AreaStudyLayer&gt;: the levels from the highest, each with its colour.
    /// </summary>
    internal static void Kml(string[] a)
    {
      if (a[1] == "mxx")
      {
        BraleVio.KmlExport.MxxAssistantRequireAsdFilePath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "allatia.asd"));
        BraleVio.KmlExport.MxxAssistantSetHybridDir(AppDomain.CurrentDomain.BaseDirectory);
      }
      MethodInfo layer = typeof(BraleVio.KmlExport).GetMethod(a[1], new[] { typeof(string) });
      Console.WriteLine(layer.Invoke(null, new object[] { File.ReadAllText(a[2]) }));
    }

    /// <summary>details-grid tx|sector|cpe|link &lt;projectDir&gt;: the details grid on the project's files</summary>
    internal static void DetailsGrid(string[] a)
    {
      DataPath.SetProjectDir(a[2]);
      // The frame has checked its AMOD tables before it opens a dialog that reads them.
      ALLATIA.StudyUtil.StudyUtilModule.CheckAdaptiveModulationTable();
      // The frame passes its five Tx or link templates (the project's RF templates): names and XML.
      ALLATIA.Core.Standard standard = new ALLATIA.Core.Standard();
      standard.ReadXML();
      ALLATIA.Core.RF_Templates rf = standard.RF_Templates;
      std.StringLayout names = new std.StringLayout(), templates = new std.StringLayout();
      names.Count = templates.Count = 5;
      names.Items = (IntPtr*)System.Runtime.InteropServices.Marshal.AllocHGlobal(names.Count * IntPtr.Size);
      templates.Items = (IntPtr*)System.Runtime.InteropServices.Marshal.AllocHGlobal(templates.Count * IntPtr.Size);
      for (int i = 0; i < names.Count; i++)
      {
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        System.Xml.XmlNode template = doc.AppendChild(doc.CreateElement("Template"));
        if (a[1] == "link")
        {
          (i < rf.LinkTemplates.Count ? rf.LinkTemplates[i] : new ALLATIA.Core.Link.LinkInfo()).WriteXML(template);
        }
        else
        {
          (i < rf.SiteTemplates.Count ? rf.SiteTemplates[i] : new ALLATIA.Core.Tx.TxStudyInfo()).WriteXML(template.AppendChild(doc.CreateElement("TxSite")));
        }
        names.Items[i] = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi((a[1] == "link" ? rf.GetLinkTemplateNames() : rf.GetTxTemplateNames())[i]);
        templates.Items[i] = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(doc.OuterXml);
      }
      int result;
      if (a[1] == "tx")
      {
        result = Module1.ShowTxDetailsGrid(null, null, &names, &templates, -1, null, null);
      }
      else if (a[1] == "sector")
      {
        result = Module1.ShowTxDetailsGridWithGroups(null, null, null, &names, &templates, -1, null, null);
      }
      else if (a[1] == "cpe")
      {
        result = Module1.ShowCpeDetailsGrid(null, null, null, -1, null, null);
      }
      else
      {
        result = Module1.ShowLinkDetailsGrid(null, null, null, &names, &templates, -1, null, null);
      }
      Console.WriteLine((DialogResult)result);
    }

    /// <summary>
    /// building-db &lt;projectDir&gt;: the project's building database (with its Tx templates) and its wall
    /// materials; OK saves the settings in the project's project.prj.xml, in place of the ones it held
    /// </summary>
    internal static void BuildingDatabase(string[] a)
    {
      DataPath.SetProjectDir(a[1]);
      ALLATIA.Core.Common common = new ALLATIA.Core.Common();
      common.ReadXML();
      ALLATIA.Core.DatabaseInfo.BuildingDatabaseInfo info = common.BuildingDbInfo;
      ALLATIA.Core.Standard standard = new ALLATIA.Core.Standard();
      standard.ReadXML();
      DialogResult result = new SyleRa.BuildingDatabaseDlg(info, standard.RF_Templates.GetTxTemplateNames().ToArray()).ShowDialog();
      Console.WriteLine(result);
      string file = Path.Combine(a[1], "project.prj.xml");
      System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
      if (File.Exists(file))
        doc.Load(file);
      else
        doc.AppendChild(doc.CreateElement("CommonData"));
      System.Xml.XmlNode held = doc.DocumentElement.SelectSingleNode("BuildingDatabase");
      if (held != null)
        doc.DocumentElement.RemoveChild(held);
      info.WriteXML(doc.DocumentElement);
      if (result == DialogResult.OK)
        doc.Save(file);
      Console.WriteLine(doc.DocumentElement.LastChild.OuterXml);
    }

    /// <summary>lte-monte-carlo &lt;projectDir&gt;: the LTE static Monte-Carlo set-up of the project's standard file, on its Tx groups</summary>
    internal static void LteMonteCarlo(string[] a)
    {
      DataPath.SetProjectDir(a[1]);
      ALLATIA.Core.Standard standard = new ALLATIA.Core.Standard();
      standard.ReadXML();
      string[] groups = standard.TxGroups.ConvertAll(g => g.Name).ToArray();
      Console.WriteLine(new BraleVio.Network_Design_Analysis.LTE.StaticMonteCarloDlg(standard.MonteCarloLTE, groups).ShowDialog());
      System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
      standard.MonteCarloLTE.WriteXML(doc.AppendChild(doc.CreateElement("MonteCarloData")));
      Console.WriteLine(doc.OuterXml);
    }

    /// <summary>rf-equipment &lt;txList&gt; &lt;rxList&gt; &lt;remoteRxList&gt; &lt;lineList&gt; &lt;antennaLibrary&gt;</summary>
    internal static void RFEquipment(string[] a)
    {
      ALLATIA.Core.EquipmentList.RFEquipmentListInfo info = new ALLATIA.Core.EquipmentList.RFEquipmentListInfo();
      info.BaseHubLinkTxEquipmentListFile = a[1];
      info.BaseHubLinkRxEquipmentListFile = a[2];
      info.RemoteRxEquipmentListFile = a[3];
      info.TxLineWaveguideListFile = a[4];
      info.AntennaPatternLibraryFile = a[5];
      Console.WriteLine(new SyleRa.RFEquipmentListDlg(info).ShowDialog());
    }

    /// <summary>amod: the adaptive modulation tables of the configuration folder</summary>
    internal static void AdaptiveModulation(string[] a)
    {
      ALLATIA.StudyUtil.StudyUtilModule.CheckAdaptiveModulationTable();
      DravoRo.AdaptiveModulationDlg dlg = new DravoRo.AdaptiveModulationDlg();
      Console.WriteLine(dlg.ShowDialog() + ", tables changed: " + string.Join(", ", dlg.AmodTableNamesModified));
    }

    /// <summary>cpe-types &lt;cpeTypesXmlFile&gt;: the CPE types; on OK the file gets the edited types</summary>
    internal static void CpeTypes(string[] a)
    {
      DravoRo.CPE.CPETypeDlg dlg = new DravoRo.CPE.CPETypeDlg(true, ALLATIA.Core.Studies.UplinkIX.TemperatureType.STANDARD);
      dlg.CPETypeXML = File.ReadAllText(a[1]);
      dlg.LinkTemplateNames = new ALLATIA.Core.RF_Templates().GetLinkTemplateNames();
      DialogResult result = dlg.ShowDialog();
      if (result == DialogResult.OK)
      {
        File.WriteAllText(a[1], dlg.CPETypeXML);
      }
      Console.WriteLine(result);
    }

    /// <summary>distributed-antenna: the distributed antenna of a Tx antenna</summary>
    internal static void DistributedAntenna(string[] a)
    {
      ALLATIA.Core.Tx.TxAntennaInfo antenna = new ALLATIA.Core.Tx.TxAntennaInfo();
      Console.WriteLine(new DravoRo.Tx.DistributedAntennaDlg(antenna).ShowDialog());
      System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
      antenna.WriteXML(doc.AppendChild(doc.CreateElement("Antenna")));
      Console.WriteLine(doc.OuterXml);
    }

    /// <summary>ofdm, lte-ofdm: the worksheets</summary>
    internal static void Worksheet(string[] a)
    {
      if (a[0] == "ofdm")
      {
        Module1.RunOfdmWorksheet();
      }
      else
      {
        MimoInfoList nativeList = new MimoInfoList();
        Module1.RunLteOfdmWorksheet(&nativeList);
      }
    }

    /// <summary>area-results: the area study results window, then the frame closes it</summary>
    internal static void AreaResults(string[] a)
    {
      allatia.areaStudy.AreaStudyDefs.initialize(null);
      ALLATIADlg.View.AreaStudyResultsWnd.GetWnd().Show();
      Application.DoEvents();
      Console.WriteLine("available " + Module1.IsAreaStudyResultsAvailable());
      Module1.CloseAreaStudyResults();
      Console.WriteLine("available " + Module1.IsAreaStudyResultsAvailable());
    }

    /// <summary>
    /// The link study as the frame opens it on its project: the links and their group, a free-space model
    /// for propagation group 1, the project's preferences and an empty equipment list.
    /// </summary>
    private static void LinkStudyOnProject(string projectDir)
    {
      DataPath.SetProjectDir(projectDir);
      // The folders the frame makes with every project: the cache, the link rays and the terrain paths.
      Directory.CreateDirectory(Path.Combine(projectDir, "cache"));
      Directory.CreateDirectory(Path.Combine(projectDir, "rays", "links"));
      Directory.CreateDirectory(Path.Combine(projectDir, "trn"));
      ALLATIA.StudyUtil.StudyUtilModule.CheckAdaptiveModulationTable();
      ALLATIA.Core.Link.LinkInfoList links = new ALLATIA.Core.Link.LinkInfoList();
      Console.WriteLine("links read " + links.ReadXML() + ": " + links.Count);
      ALLATIA.Core.Link.Group.LinkGroups linkGroups = new ALLATIA.Core.Link.Group.LinkGroups();
      foreach (ALLATIA.Core.Link.LinkInfo link in links)
      {
        ((ALLATIA.Core.Link.Group.LinkGroup)linkGroups.GetGroup(ALLATIA.Core.RFGroups.GetMasterGroupName())).AddLinkID(link.GetLinkID());
      }
      ALLATIA.Core.RFGroupsContainer rfGroups = new ALLATIA.Core.RFGroupsContainer { { "LINKS", linkGroups }, { "TX", new ALLATIA.Core.Tx.Group.TxGroups() } };
      allatia.propModel.Singleton_PropGroup.Clear();
      allatia.propModel.Singleton_PropGroup.Add(new allatia.propModel.PropGroup(1, allatia.propBasics.PropModelType.PMT_FREE_SPACE_RMD));
      ALLATIA.Core.PropModel.PropModel freeSpace = new ALLATIA.Core.PropModel.PropModel();
      freeSpace.MethodName = "Free space";
      freeSpace.ModelType = ALLATIA.Core.PropModel.PropModel.PropModelType.PMT_FREE_SPACE_RMD;
      ALLATIA.Core.Link.LinkReliabilityInfos reliabilities = new ALLATIA.Core.Link.LinkReliabilityInfos();
      reliabilities.Add(new ALLATIA.Core.Link.LinkReliabilityInfo());
      ALLATIA.Core.Studies.Fortran.Global.CommonBlocksInfo blocks = new ALLATIA.Core.Studies.Fortran.Global.CommonBlocksInfo
      {
        PropModels = new ALLATIA.Core.PropModel.PropModels { freeSpace },
        LinkRelInfos = reliabilities,
        StudyGridInfo = new ALLATIA.Core.StudyGridInfo(),
        MimoInfoList = new ALLATIA.Core.MimoInfoList(),
        ReceiveUnitInfos = new ALLATIA.Core.MobileRemoteUnit.ReceiveUnitInfos(),
        DigSysInfo = new ALLATIA.Core.SystemInfo.DigitalSystemParametersInfo(),
        UplinkIX = new ALLATIA.Core.Studies.UplinkIX(ALLATIA.Core.Studies.UplinkIX.TemperatureType.STANDARD, ALLATIA.Core.RFGroups.GetMasterGroupName(), ALLATIA.Core.Studies.UplinkIX.UplinkIxTypes.ABSOLUTE, -160d, 0d),
        BuildingDbInfo = new ALLATIA.Core.DatabaseInfo.BuildingDatabaseInfo(),
        GcvrDbInfo = new ALLATIA.Core.DatabaseInfo.GroundCoverDatabaseInfo()
      };
      ALLATIA.Core.GeoMap.ProjectedCoordinateSystem pcs = new ALLATIA.Core.GeoMap.ProjectedCoordinateSystem();
      pcs.Datum = "WGS84";
      System.Collections.Generic.Dictionary<string, object> objects = new System.Collections.Generic.Dictionary<string, object>
      {
        { "viewName", "Map" }, { "trnFileName", Path.Combine(projectDir, "trn", links[0].GetLinkID() + ".trn") }, { "typeOfLinkToDisplay", "LinkStudy" }
      };
      System.Collections.Generic.Dictionary<BraleVio.Studies.PropagationModels.PropagationModelsDlg.ClassType, System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>>> propModelIndex =
        new System.Collections.Generic.Dictionary<BraleVio.Studies.PropagationModels.PropagationModelsDlg.ClassType, System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>>>
        { { BraleVio.Studies.PropagationModels.PropagationModelsDlg.ClassType.LINK, new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>> { { 0, new System.Collections.Generic.List<int> { 0, 0 } } } } };
      // The project's display preferences: the path, terrain, land use, obstacles, grid and first Fresnel zone shown.
      ALLATIA.Core.Link.LinkStudyPrefs prefs = new ALLATIA.Core.Link.LinkStudyPrefs();
      prefs.ShowSignalPath = prefs.ShowTerrainProfile = prefs.ShowLandUseClutterData = prefs.ShowObstacles = prefs.ShowGrid = prefs.ShowFresnelZoneRadiusNo1 = true;
      prefs.SignalPathPen = new ALLATIA.Core.PenDesc(ALLATIA.Core.PenDesc.DashStyleType.SOLID, 2, new ALLATIA.Core.Color(System.Drawing.Color.Red));
      prefs.TerrainPen = new ALLATIA.Core.PenDesc(ALLATIA.Core.PenDesc.DashStyleType.SOLID, 2, new ALLATIA.Core.Color(System.Drawing.Color.SaddleBrown));
      prefs.GridPen = new ALLATIA.Core.PenDesc(ALLATIA.Core.PenDesc.DashStyleType.DOT, 1, new ALLATIA.Core.Color(System.Drawing.Color.Gray));
      prefs.FresnelZoneRadiusPenNo1 = new ALLATIA.Core.PenDesc(ALLATIA.Core.PenDesc.DashStyleType.DASH, 1, new ALLATIA.Core.Color(System.Drawing.Color.Blue));
      BraleVio.Studies.Link.LinkStudyDialog dlg = BraleVio.Studies.Link.LinkStudyDialog.GetDlg();
      bool setUp = dlg.DialogSetupData(objects, links, new ALLATIA.Core.Tx.SiteInfoList(), prefs, new ALLATIA.Core.Link.LinkLabels(), "",
        rfGroups, true, new ALLATIA.Core.Studies.StudyPrefs(), new ALLATIA.Core.EquipmentList.RFEquipmentListInfo(), pcs,
        new ALLATIA.Core.SystemInfo._1G2G3G.SystemTypeInfos(false), new ALLATIA.Core.SystemInfo._1G2G3G.SystemTypeInfos(true), blocks, new ALLATIA.Core.DataGrid.LinkDetailsOptions(),
        new ALLATIA.Core.SystemInfo.OFDMInfoVectorLTE(), "", propModelIndex);
      Console.WriteLine("set up " + setUp);
      if (setUp)
      {
        Console.WriteLine(dlg.ShowDialog());
        Console.WriteLine(dlg.LinkInfoListXML);
        // The frame's Earth-viewer layer of the link: its Fresnel zones to a KMZ named by the frame.
        string kmz = Path.Combine(projectDir, links[0].GetLinkID() + ".kmz");
        dlg.ExportFresnelToKMZInvokable(false, kmz);
        Console.WriteLine("kmz " + File.Exists(kmz));
      }
    }

    /// <summary>link-study [projectDir]: the frame's link study dialog, then the frame closes it; with a project,
    /// the dialog set up on the project's links (project.lnx.xml), shown until the user closes it, then the link's KMZ</summary>
    internal static void LinkStudy(string[] a)
    {
      if (a.Length > 1)
      {
        LinkStudyOnProject(a[1]);
        return;
      }
      BraleVio.Studies.Link.LinkStudyDialog.GetDlg().Show();
      Application.DoEvents();
      Console.WriteLine("available " + Module1.IsLinkStudyDialogAvailable());
      Module1.CloseLinkStudyDialog();
      Console.WriteLine("available " + Module1.IsLinkStudyDialogAvailable());
    }

    /// <summary>query &lt;projectDir&gt; &lt;viewIndex&gt; &lt;colorMapFile&gt; [&lt;asdId&gt; &lt;studyFile&gt;]...: the map view's query
    /// definition over its area studies; on close the frame takes back the thresholds saved for each study</summary>
    internal static void Query(string[] a)
    {
      DataPath.SetProjectDir(a[1]);
      // The frame has the definitions and the hybrid ones of the annex beside it.
      allatia.areaStudy.AreaStudyDefs.initialize(null);
      allatia.areaStudy.AreaStudyDefs.InitializeHybridASDs(AppDomain.CurrentDomain.BaseDirectory);
      BraleVio.Query.QueryDefinitionDlg dlg = new BraleVio.Query.QueryDefinitionDlg(int.Parse(a[2]), "");
      dlg.StudyInfosArea = new ALLATIA.Core.StudyInfo.StudyInfos();
      for (int i = 4; i + 1 < a.Length; i += 2)
      {
        ALLATIA.Core.ALLATIAColor.ALLATIAColorMap colorMap = new ALLATIA.Core.ALLATIAColor.ALLATIAColorMap();
        colorMap.load(File.ReadAllText(a[3]));
        dlg.StudyInfosArea.Add(new ALLATIA.Core.StudyInfo.StudyInfo(int.Parse(a[i]), "", colorMap, a[i + 1]));
      }
      Console.WriteLine(dlg.ShowDialog());
      foreach (System.Collections.Generic.KeyValuePair<int, ALLATIA.Core.ALLATIAColor.ALLATIAColorMap> saved in dlg.UpdatedColorMapsArea)
      {
        Console.WriteLine("study " + saved.Key + ": " + saved.Value.getXmlOutput());
      }
    }

    /// <summary>locate &lt;xmlFile&gt; &lt;lat&gt; &lt;lng&gt; &lt;buildingDir&gt;: the frame's locate dialog on its sites, sectors, links and
    /// CPEs near the point; prints the SendCommand the frame acts on</summary>
    internal static void Locate(string[] a)
    {
      ALLATIA.Geo.LatLng.LatLongPt location = new ALLATIA.Geo.LatLng.LatLongPt(double.Parse(a[2], System.Globalization.CultureInfo.InvariantCulture), double.Parse(a[3], System.Globalization.CultureInfo.InvariantCulture));
      BraleVio.LocateDialog dlg = new BraleVio.LocateDialog(location, File.ReadAllText(a[1]), new System.Collections.Generic.Dictionary<uint, BraleVio.LatLong>(), a[4]);
      Console.WriteLine(dlg.ShowDialog());
      Console.WriteLine(dlg.ResultString);
    }

    /// <summary>export-vm &lt;projectDir&gt; &lt;xmlFile&gt;: export the area study layer the XML names to Vertical Mapper</summary>
    internal static void ExportVerticalMapper(string[] a)
    {
      DataPath.SetProjectDir(a[1]);
      BraleVio.ExportMxxToVerticalMapperDialog dlg = new BraleVio.ExportMxxToVerticalMapperDialog(File.ReadAllText(a[2]));
      // Without the Vertical Mapper option the dialog has closed itself, and the frame shows nothing.
      Console.WriteLine(dlg.VMDllsExist ? dlg.ShowDialog().ToString() : "Vertical Mapper not installed; source " + dlg.SourceFile + ", destination " + dlg.DestinationFile);
    }

    /// <summary>server-selection &lt;projectDir&gt;: the server selection criteria of the project's common file; on OK the frame takes the chosen ID</summary>
    internal static void ServerSelection(string[] a)
    {
      DataPath.SetProjectDir(a[1]);
      ALLATIA.Core.Common common = new ALLATIA.Core.Common();
      common.ReadXML();
      BraleVio.Studies.ServerSelectionCriteriaDlg dlg = new BraleVio.Studies.ServerSelectionCriteriaDlg(common.ServerSelectionCriteria.SelectedCriteriaID);
      DialogResult result = dlg.ShowDialog();
      if (result == DialogResult.OK)
      {
        common.ServerSelectionCriteria.SelectedCriteriaID = dlg.SelectedID;
      }
      Console.WriteLine(result + ", criteria " + common.ServerSelectionCriteria.SelectedCriteriaID);
    }

    /// <summary>study-route: how the route of a route study is taken from the map</summary>
    internal static void StudyRoute(string[] a)
    {
      BraleVio.Studies.StudyRouteDefineMapDlg dlg = new BraleVio.Studies.StudyRouteDefineMapDlg();
      Console.WriteLine(dlg.ShowDialog() + ", " + dlg.Type);
    }

    /// <summary>uplink-ix &lt;projectDir&gt;: the uplink interference of the project's standard file, on its Tx groups</summary>
    internal static void UplinkInterference(string[] a)
    {
      DataPath.SetProjectDir(a[1]);
      ALLATIA.Core.Standard standard = new ALLATIA.Core.Standard();
      standard.ReadXML();
      Console.WriteLine(new BraleVio.Studies.UplinkInterferenceDlg(standard.UplinkIX, standard.TxGroups.ConvertAll(g => g.Name)).ShowDialog());
      System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
      standard.UplinkIX.WriteXML(doc);
      Console.WriteLine(doc.OuterXml);
    }

    /// <summary>ue-categories &lt;projectDir&gt;: the LTE UE categories of the project's Monte-Carlo set-up</summary>
    internal static void UECategories(string[] a)
    {
      DataPath.SetProjectDir(a[1]);
      ALLATIA.Core.Standard standard = new ALLATIA.Core.Standard();
      standard.ReadXML();
      BraleVio.Network_Design_Analysis.LTE.UECategoriesDlg dlg = new BraleVio.Network_Design_Analysis.LTE.UECategoriesDlg();
      dlg.UE_Categories = standard.MonteCarloLTE.UE_Categories;
      Console.WriteLine(dlg.ShowDialog());
      System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
      dlg.UE_Categories.WriteXML(doc);
      Console.WriteLine(doc.OuterXml);
    }

    /// <summary>traffic-definitions edit|use &lt;definitionsXml&gt; [service]...: the LTE traffic definitions of the file (its
    /// PsTrafficDefinitionsInfo elements) in the frame's traffic grid, editable or chosen for the services in use; on OK the
    /// file gets the definitions and the services in use are printed</summary>
    internal static void TrafficDefinitions(string[] a)
    {
      System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
      doc.Load(a[2]);
      ALLATIA.Core.Traffic.PsTrafficDefinitionsInfo definitions = new ALLATIA.Core.Traffic.PsTrafficDefinitionsInfo();
      foreach (System.Xml.XmlNode node in doc.DocumentElement.ChildNodes)
      {
        ALLATIA.Core.Traffic.PsTrafficDefinitionInfoLTE definition = new ALLATIA.Core.Traffic.PsTrafficDefinitionInfoLTE();
        definition.ReadXML(node);
        definitions.Add(definition);
      }
      System.Collections.Generic.List<string> inUse = new System.Collections.Generic.List<string>(a);
      inUse.RemoveRange(0, 3);
      BraleVio.Network_Design_Analysis.Traffic.TrafficDefinitionsDataGrid grid = new BraleVio.Network_Design_Analysis.Traffic.TrafficDefinitionsDataGrid();
      grid.AllowEditing = a[1] == "edit";
      grid.SetServiceFlowTypes(ALLATIA.Core.Traffic.PsTrafficDefinitionInfoLTE.ServiceFlowTypesStrings);
      grid.SetData(inUse, definitions);
      Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(12, 232) };
      Form host = new Form { Text = "Traffic Definitions", ClientSize = new System.Drawing.Size(668, 264), AcceptButton = ok };
      host.Controls.Add(grid);
      host.Controls.Add(ok);
      DialogResult result = host.ShowDialog();
      if (result == DialogResult.OK)
      {
        doc.DocumentElement.RemoveAll();
        foreach (ALLATIA.Core.Traffic.PsTrafficDefinitionInfo definition in grid.Definitions)
        {
          definition.WriteXML(doc.DocumentElement);
        }
        doc.Save(a[2]);
      }
      Console.WriteLine(result + ", in use: " + string.Join(", ", grid.InUseServiceNames));
    }

    /// <summary>query-results &lt;projectDir&gt;: the area query's result details, with the transmitter data of the project's sectors</summary>
    internal static void QueryResults(string[] a)
    {
      DataPath.SetProjectDir(a[1]);
      ALLATIA.Core.Tx.SiteInfoList sites = new ALLATIA.Core.Tx.SiteInfoList();
      sites.ReadXML();
      System.Collections.Generic.Dictionary<string, ALLATIA.Core.Query.TxData> txData = new System.Collections.Generic.Dictionary<string, ALLATIA.Core.Query.TxData>();
      foreach (ALLATIA.Core.Tx.TxStudyInfo site in sites)
      {
        foreach (ALLATIA.Core.Tx.TxInfo tx in site.TxInfoList)
        {
          txData[tx.TxId] = new ALLATIA.Core.Query.TxData { Latitude = site.BaseStationInfo.Latitude, Longitude = site.BaseStationInfo.Longitude, Elevation = site.BaseStationInfo.Elevation,
            AntennaHeight = tx.TxAntennaInfo.AntennaHeight, AntennaAzimuth = tx.TxAntennaInfo.AzOrient, MaxEiRP = tx.TxAntennaInfo.CalcMaxERP(), Frequency = tx.Frequency };
        }
      }
      Console.WriteLine("servers " + string.Join(", ", txData.Keys));
      Console.WriteLine(new BraleVio.Query.ResultDetailsDlg(txData).ShowDialog());
    }

    /// <summary>user-selection &lt;title&gt; &lt;text&gt; &lt;choice&gt;...: the frame's question with a drop list; prints the chosen index</summary>
    internal static void UserSelection(string[] a)
    {
      string[] choices = new string[a.Length - 3];
      Array.Copy(a, 3, choices, 0, choices.Length);
      ALLATIA.WinUtil.UserSelectionDlg dlg = new ALLATIA.WinUtil.UserSelectionDlg(a[1], a[2], choices);
      Console.WriteLine(dlg.ShowDialog() + ", selected " + dlg.SelectedIndex);
    }

    /// <summary>mesh-spy &lt;projectDir&gt; &lt;lat1,lng1,lat2,lng2&gt;: the link XML of the mesh link between two points</summary>
    internal static void MeshSpy(string[] a)
    {
      string display;
      DataPath.SetProjectDir(a[1]);
      Console.WriteLine(AMeshModel.MeshLinkSource.AdvancedMeshSpy(a[2], out display));
      Console.WriteLine(display);
    }

    // The pole database, buildings-to-KML, map-mode and geographic layer dialogs of the frame's menus

    /// <summary>pole-db|pole-db-edit &lt;poleFile&gt; [&lt;boundary.bna&gt; [&lt;streetDir&gt;]]: the pole database set-up (or its
    /// create/modify dialog); the frame keeps the files it names</summary>
    internal static void PoleDatabase(string[] a)
    {
      string boundary = a.Length > 2 ? a[2] : "", street = a.Length > 3 ? a[3] : "";
      if (a[0] == "pole-db")
      {
        BraleVio.Databases.SetupPoleDataBase dlg = new BraleVio.Databases.SetupPoleDataBase(a[1], boundary, street);
        Console.WriteLine(dlg.ShowDialog());
        Console.WriteLine("pole database " + dlg.Path + ", boundary " + dlg.BoundingFile + ", streets " + dlg.StreetDir);
      }
      else
      {
        BraleVio.Databases.CreateModifyPoleDBFileDlg dlg = new BraleVio.Databases.CreateModifyPoleDBFileDlg(a[1], boundary, street);
        Console.WriteLine(dlg.ShowDialog());
        Console.WriteLine("pole database " + dlg.Path + ", boundary " + dlg.BoundingFile + ", streets " + dlg.StreetDir);
      }
    }

    /// <summary>mcs-kml &lt;buildingsDir&gt; &lt;out.kml&gt; [&lt;r,g,b,height&gt;...]: the buildings (.mcs) of a folder to KML, coloured
    /// by the height levels given; prints what the run reported</summary>
    internal static void McsToKml(string[] a)
    {
      System.Collections.Generic.List<System.Collections.Generic.List<double>> levels = new System.Collections.Generic.List<System.Collections.Generic.List<double>>();
      for (int i = 3; i < a.Length; i++)
      {
        levels.Add(new System.Collections.Generic.List<double>(Array.ConvertAll(a[i].Split(','), v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture))));
      }
      BraleVio.Buildings.MCSToKML.MCSToKMLDlg dlg = new BraleVio.Buildings.MCSToKML.MCSToKMLDlg(a[1], a[2], levels, true, false, levels.Count > 1, false, true);
      Console.WriteLine(dlg.ShowDialog());
      Console.WriteLine(dlg.RtnMessage);
      Console.WriteLine("kml " + File.Exists(a[2]));
    }

    /// <summary>map-mode: the map-mode tool window over the frame's window; prints the commands it sends the frame</summary>
    internal static void MapMode(string[] a)
    {
      using (Form frame = new Form())
      {
        int frameWindow = frame.Handle.ToInt32();
        FrameWindowProc proc = (hwnd, msg, wParam, lParam) =>
        {
          Console.WriteLine((hwnd == frameWindow ? "frame" : "window " + hwnd) + " message " + msg + " (" + wParam + ", " + lParam + ")");
          return 0;
        };
        SetFrameWindowProc(proc);
        Console.WriteLine(BraleVio.MapMode.MapModeSelector.GetMapModeSelector(frame).ShowDialog());
        SetFrameWindowProc(null);
        GC.KeepAlive(proc);
      }
    }

    private delegate int FrameWindowProc(int hwnd, uint msg, long wParam, long lParam);

    [System.Runtime.InteropServices.DllImport("user32.dll")]
    private static extern void SetFrameWindowProc(FrameWindowProc proc);

    /// <summary>geo-layer &lt;bnaFile&gt;...: the geographic layer dialog, offering a specific file or each area boundary file;
    /// prints the layer the frame adds</summary>
    internal static void GeographicLayer(string[] a)
    {
      System.Collections.Generic.List<string> types = new System.Collections.Generic.List<string> { "Use specific file" }, bnas = new System.Collections.Generic.List<string> { "" };
      for (int i = 1; i < a.Length; i++)
      {
        types.Add(Path.GetFileNameWithoutExtension(a[i]));
        bnas.Add(a[i]);
      }
      BraleVio.Layers.GeographicLayerDlg dlg = new BraleVio.Layers.GeographicLayerDlg(types, bnas);
      Console.WriteLine(dlg.ShowDialog());
      Console.WriteLine("layer " + dlg.layerName + ", file " + dlg.path);
    }
  }
}
