// The details-grid half of the frame's Module1: the native lists mirror the project's files, which
// the grid dialogs edit in place and the frame reads back.
using System;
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
        return NetWrapper4Frame.ShowTxDetailsGridCore(IntPtr.Zero, ProjectFile("project.txcsharp.xml"), "", Strings(xmlTemplateNames), Strings(xmlTemplates), preselectedTemplate, null, null, gridType, new string[0], out dlg);
    }

    internal static unsafe int ShowCpeDetailsGridCore(CWnd* parent, CustomerTerminalDataList* cpeList, CPEGroups* cpeGroups, int preselectedTemplate, MapPrefInfo* mapPrefInfo, ProjectedCoordinateSystem* projCoordSys)
    {
        ALLATIADetailsGridDlg dlg;
        return NetWrapper4Frame.ShowCpeDetailsGridCore(IntPtr.Zero, ProjectFile("project.cpecsharp.xml"), "", new[] { "" }, new string[0], preselectedTemplate, null, null, out dlg);
    }

    internal static unsafe int ShowLinkDetailsGridCore(CWnd* parent, LinkInfoList* linkList, LinkGroups* linkGroups, std.StringLayout* xmlTemplateNames, std.StringLayout* xmlTemplates, int preselectedTemplate, MapPrefInfo* mapPrefInfo, ProjectedCoordinateSystem* projCoordSys)
    {
        ALLATIADetailsGridDlg dlg;
        return NetWrapper4Frame.ShowLinkDetailsGridCore(IntPtr.Zero, ProjectFile("project.linkcsharp.xml"), "", Strings(xmlTemplateNames), Strings(xmlTemplates), preselectedTemplate, null, null, out dlg);
    }
}
