// The details-grid half of the frame's Module1: the native lists mirror the project's files, which
// the grid dialogs edit in place and the frame reads back.
using System;
using System.IO;
using System.Linq;
using ALLATIA.Util;
using DravoRo;

partial class Module1
{
    private static string ProjectFile(string name)
    {
        return DataPath.GetProjectDir() + name;
    }

    private static unsafe string[] Strings(std.StringLayout* strings)
    {
        return strings == null ? new string[0] : strings->ToArray();
    }

    /// <summary>
    /// The frame's groups and systems, as the project's standard file holds them.
    /// </summary>
    private static ALLATIA.Core.Standard Standard()
    {
        ALLATIA.Core.Standard standard = new ALLATIA.Core.Standard();
        standard.ReadXML();
        return standard;
    }

    private static string GroupsXml(ALLATIA.Core.RFGroups groups)
    {
        System.Xml.XmlNode node = new System.Xml.XmlDocument().CreateElement("Groups");
        groups.WriteXML(node);
        return node.InnerXml;
    }

    internal static unsafe int ShowTxDetailsGridCore(CWnd* parent, TxStudyInfoList* txList, TxGroups* txGroups, std.StringLayout* xmlTemplateNames, std.StringLayout* xmlTemplates, int preselectedTemplate, MapPrefInfo* mapPrefInfo, ProjectedCoordinateSystem* projCoordSys, NetWrapper4Frame.DetailsGridTypeEnum gridType)
    {
        ALLATIADetailsGridDlg dlg;
        // The group variants (the sector channel grid) get the Tx groups and the channel plan file
        // of each system: 0 is none, then the five 1G/2G and the two 3G systems.
        ALLATIA.Core.Standard standard = Standard();
        string[] cptFileNames = new[] { "" }.Concat(standard.G12Systems.List.Concat(standard.G3Systems.List).Select(s => s.ChannelPlanTemplate.ChannelPlanTemplateFilename)).ToArray();
        return FrameDetailsGrids.ShowTxDetailsGridCore(IntPtr.Zero, ProjectFile("project.tx.xml"), GroupsXml(standard.TxGroups), Strings(xmlTemplateNames), Strings(xmlTemplates), preselectedTemplate, null, null, gridType != NetWrapper4Frame.DetailsGridTypeEnum.Tx, cptFileNames, out dlg);
    }

    internal static unsafe int ShowCpeDetailsGridCore(CWnd* parent, CustomerTerminalDataList* cpeList, CPEGroups* cpeGroups, int preselectedTemplate, MapPrefInfo* mapPrefInfo, ProjectedCoordinateSystem* projCoordSys)
    {
        ALLATIADetailsGridDlg dlg;
        // The frame's CPE list is the project's CPE file (CPEList: the CPEs and the CPE types).
        // The grid gets the CPEs in a file of its own and the type names in CPEInfoFlattened; the
        // CPEs it saves go back into the list and the project's file.
        ALLATIA.Core.CPE.CustomerTerminalList cpes = new ALLATIA.Core.CPE.CustomerTerminalList();
        cpes.ReadXML();
        ALLATIA.Core.Flattened.CPEInfoFlattened.CPETypeNames.Clear();
        ALLATIA.Core.Flattened.CPEInfoFlattened.CPETypeNames.AddRange(cpes.GetCPETypeNames());
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        cpes.WriteXML(doc.AppendChild(doc.CreateElement("Talvania")));
        string gridFile = Path.GetTempFileName();
        doc.Save(gridFile);
        int result = FrameDetailsGrids.ShowCpeDetailsGridCore(IntPtr.Zero, gridFile, GroupsXml(Standard().CPEGroups), new[] { "" }, new string[0], preselectedTemplate, null, null, out dlg);
        if (result == (int)System.Windows.Forms.DialogResult.OK)
        {
            cpes.ReadXML(ALLATIA.Core.FileIO.XML.XMLHelper.PrepareXMLFromFile(gridFile, "CPEs").OuterXml);
            doc = new System.Xml.XmlDocument();
            cpes.WriteXML(doc.AppendChild(doc.CreateElement("CPEList")));
            doc.Save(ProjectFile("project.cpe.xml"));
        }
        return result;
    }

    internal static unsafe int ShowLinkDetailsGridCore(CWnd* parent, LinkInfoList* linkList, LinkGroups* linkGroups, std.StringLayout* xmlTemplateNames, std.StringLayout* xmlTemplates, int preselectedTemplate, MapPrefInfo* mapPrefInfo, ProjectedCoordinateSystem* projCoordSys)
    {
        ALLATIADetailsGridDlg dlg;
        ALLATIA.Core.Link.LinkInfoList links = new ALLATIA.Core.Link.LinkInfoList();
        links.ReadXML();
        // The frame's propagation models name the links' propagation groups (group 1 is the first).
        ALLATIA.Core.Standard standard = Standard();
        ALLATIA.Core.Flattened.LinkInfoFlattened.PropagationModelNames.Clear();
        ALLATIA.Core.Flattened.LinkInfoFlattened.PropagationModelNames.AddRange(standard.PropModels.Select(m => m.MethodName));
        int result = FrameDetailsGrids.ShowLinkDetailsGridCore(IntPtr.Zero, links.WriteXML(false), GroupsXml(standard.LinkGroups), Strings(xmlTemplateNames), Strings(xmlTemplates), preselectedTemplate, null, null, out dlg);
        // The link grid returns the edited links as XML (it writes no file): they go back into
        // the link list, the project's link file.
        if (result == (int)System.Windows.Forms.DialogResult.OK)
        {
            File.WriteAllText(ProjectFile("project.lnx.xml"), dlg.UpdatedXML());
        }
        return result;
    }
}
