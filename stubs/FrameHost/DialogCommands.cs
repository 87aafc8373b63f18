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

    /// <summary>kml &lt;layerFunction&gt; &lt;xmlFile&gt;: one KmlExport layer of the XML the frame writes</summary>
    internal static void Kml(string[] a)
    {
      MethodInfo layer = typeof(BraleVio.KmlExport).GetMethod(a[1], new[] { typeof(string) });
      Console.WriteLine(layer.Invoke(null, new object[] { File.ReadAllText(a[2]) }));
    }

    /// <summary>details-grid tx|sector|cpe|link &lt;projectDir&gt;: the details grid on the project's files</summary>
    internal static void DetailsGrid(string[] a)
    {
      DataPath.SetProjectDir(a[2]);
      // The frame passes its five Tx or link templates (the project's RF templates): names and XML.
      ALLATIA.Core.Standard standard = new ALLATIA.Core.Standard();
      standard.ReadXML();
      ALLATIA.Core.RF_Templates rf = standard.RF_Templates;
      std.StringLayout names = new std.StringLayout(), templates = new std.StringLayout();
      names.Count = templates.Count = 5;
      names.Items = (IntPtr*)System.Runtime.InteropServices.Marshal.AllocHGlobal(5 * IntPtr.Size);
      templates.Items = (IntPtr*)System.Runtime.InteropServices.Marshal.AllocHGlobal(5 * IntPtr.Size);
      for (int i = 0; i < 5; i++)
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

    /// <summary>building-db &lt;projectDir&gt;: the building database (with the project's Tx templates) and its wall materials</summary>
    internal static void BuildingDatabase(string[] a)
    {
      DataPath.SetProjectDir(a[1]);
      ALLATIA.Core.DatabaseInfo.BuildingDatabaseInfo info = new ALLATIA.Core.DatabaseInfo.BuildingDatabaseInfo();
      ALLATIA.Core.Standard standard = new ALLATIA.Core.Standard();
      standard.ReadXML();
      Console.WriteLine(new SyleRa.BuildingDatabaseDlg(info, standard.RF_Templates.GetTxTemplateNames().ToArray()).ShowDialog());
      System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
      info.WriteXML(doc.AppendChild(doc.CreateElement("BuildingDatabase")));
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

    /// <summary>link-study: the frame's link study dialog, then the frame closes it</summary>
    internal static void LinkStudy(string[] a)
    {
      BraleVio.Studies.Link.LinkStudyDialog.GetDlg().Show();
      Application.DoEvents();
      Console.WriteLine("available " + Module1.IsLinkStudyDialogAvailable());
      Module1.CloseLinkStudyDialog();
      Console.WriteLine("available " + Module1.IsLinkStudyDialogAvailable());
    }

    /// <summary>mesh-spy &lt;projectDir&gt; &lt;lat1,lng1,lat2,lng2&gt;: the link XML of the mesh link between two points</summary>
    internal static void MeshSpy(string[] a)
    {
      string display;
      DataPath.SetProjectDir(a[1]);
      Console.WriteLine(AMeshModel.MeshLinkSource.AdvancedMeshSpy(a[2], out display));
      Console.WriteLine(display);
    }
  }
}
