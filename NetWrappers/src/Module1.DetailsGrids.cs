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

    internal static unsafe int ShowTxDetailsGridCore(CWnd* parent, TxStudyInfoList* txList, TxGroups* txGroups, std.StringLayout* xmlTemplateNames, std.StringLayout* xmlTemplates, int preselectedTemplate, MapPrefInfo* mapPrefInfo, ProjectedCoordinateSystem* projCoordSys, NetWrapper4Frame.DetailsGridTypeEnum gridType)
    {
        ALLATIADetailsGridDlg dlg;
        // The group variants (the sector channel grid) get the project's Tx groups and the channel
        // plan file of each system: 0 is none, then the five 1G/2G and the two 3G systems.
        ALLATIA.Core.Standard standard = new ALLATIA.Core.Standard();
        standard.ReadXML();
        System.Xml.XmlNode groups = new System.Xml.XmlDocument().CreateElement("Groups");
        standard.TxGroups.WriteXML(groups);
        string[] cptFileNames = new[] { "" }.Concat(standard.G12Systems.List.Concat(standard.G3Systems.List).Select(s => s.ChannelPlanTemplate.ChannelPlanTemplateFilename)).ToArray();
        return FrameDetailsGrids.ShowTxDetailsGridCore(IntPtr.Zero, ProjectFile("project.tx.xml"), groups.InnerXml, Strings(xmlTemplateNames), Strings(xmlTemplates), preselectedTemplate, null, null, gridType != NetWrapper4Frame.DetailsGridTypeEnum.Tx, cptFileNames, out dlg);
    }

    internal static unsafe int ShowCpeDetailsGridCore(CWnd* parent, CustomerTerminalDataList* cpeList, CPEGroups* cpeGroups, int preselectedTemplate, MapPrefInfo* mapPrefInfo, ProjectedCoordinateSystem* projCoordSys)
    {
        ALLATIADetailsGridDlg dlg;
        return FrameDetailsGrids.ShowCpeDetailsGridCore(IntPtr.Zero, ProjectFile("project.cpe.xml"), "", new[] { "" }, new string[0], preselectedTemplate, null, null, out dlg);
    }

    internal static unsafe int ShowLinkDetailsGridCore(CWnd* parent, LinkInfoList* linkList, LinkGroups* linkGroups, std.StringLayout* xmlTemplateNames, std.StringLayout* xmlTemplates, int preselectedTemplate, MapPrefInfo* mapPrefInfo, ProjectedCoordinateSystem* projCoordSys)
    {
        ALLATIADetailsGridDlg dlg;
        return FrameDetailsGrids.ShowLinkDetailsGridCore(IntPtr.Zero, File.ReadAllText(ProjectFile("project.lnx.xml")), "", Strings(xmlTemplateNames), Strings(xmlTemplates), preselectedTemplate, null, null, out dlg);
    }
}
