using System;
using System.Windows.Forms;
using ALLATIA.Core.GeoMap;
using ALLATIA.WinUtil;

namespace DravoRo
{
    /// <summary>
    /// The managed half of the frame module NetWrapper4Frame's details-grid entries (NetWrappers'
    /// Module1.Show*DetailsGridCore): each opens its grid dialog on the project's files and
    /// returns the DialogResult as an int (1 = OK). The dialog comes back through dlg so the
    /// caller can read what it returns (UpdatedXML, AddedXML, DeletedXML, GroupsXML,
    /// GetCoordData, and for links DeletedLinks/RenamedLinks).
    /// </summary>
    public static class FrameDetailsGrids
    {
        private static int Show(ALLATIADetailsGridDlg dlg, IntPtr parent, string mapPrefXml, ProjectedCoordinateSystem projCoordSys)
        {
            HWNDForCSharpDlg.Handle = parent;
            dlg.MapPrefXML = mapPrefXml;
            if (projCoordSys != null)
            {
                dlg.DataEntryDisplay = projCoordSys.DataEntryDisplayType;
            }
            return (int)dlg.ShowDialog();
        }

        /// <summary>
        /// The Tx entry (no groups) opens the site grid on the sites file
        /// (&lt;Talvania&gt;&lt;Transmitters&gt;...); the two group entries open the sector channel grid
        /// on the sectors file with the Tx groups and the channel plan (CPT) file of each system.
        /// </summary>
        public static int ShowTxDetailsGridCore(IntPtr parent, string txXmlFile, string txGroupsXml, string[] xmlTemplateNames, string[] xmlTemplates,
                                                int preselectedTemplate, string mapPrefXml, ProjectedCoordinateSystem projCoordSys, bool bWithGroups,
                                                string[] cptFileNames, out ALLATIADetailsGridDlg dlg)
        {
            if (!bWithGroups)
            {
                dlg = new TxSiteDetailsGridDlg(txXmlFile, xmlTemplateNames, xmlTemplates, preselectedTemplate, IntPtr.Zero);
            }
            else
            {
                dlg = new SectorChannelDetailsGridDlg(txXmlFile, xmlTemplateNames, xmlTemplates, cptFileNames);
                dlg.GroupsXML = txGroupsXml;
            }
            return Show(dlg, parent, mapPrefXml, projCoordSys);
        }

        /// <summary>
        /// The CPE grid on the CPE file (&lt;Talvania&gt;&lt;CPEs&gt;...) and the CPE groups.
        /// </summary>
        public static int ShowCpeDetailsGridCore(IntPtr parent, string cpeXmlFile, string cpeGroupsXml, string[] xmlTemplateNames, string[] xmlTemplates,
                                                 int preselectedTemplate, string mapPrefXml, ProjectedCoordinateSystem projCoordSys, out ALLATIADetailsGridDlg dlg)
        {
            dlg = new CPEDetailsGridDlg(cpeXmlFile, xmlTemplateNames, xmlTemplates, preselectedTemplate);
            dlg.GroupsXML = cpeGroupsXml;
            return Show(dlg, parent, mapPrefXml, projCoordSys);
        }

        /// <summary>
        /// The link grid on the links XML and the link groups.
        /// </summary>
        public static int ShowLinkDetailsGridCore(IntPtr parent, string linksXml, string linkGroupsXml, string[] xmlTemplateNames, string[] xmlTemplates,
                                                  int preselectedTemplate, string mapPrefXml, ProjectedCoordinateSystem projCoordSys, out ALLATIADetailsGridDlg dlg)
        {
            dlg = new LinkDetailsGridDlg(linksXml, xmlTemplateNames, xmlTemplates, preselectedTemplate);
            dlg.GroupsXML = linkGroupsXml;
            return Show(dlg, parent, mapPrefXml, projCoordSys);
        }
    }
}
