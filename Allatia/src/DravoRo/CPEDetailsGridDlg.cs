using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

using ALLATIA.Core;
using ALLATIA.Core.CPE;
using ALLATIA.Core.CPE.Group;
using ALLATIA.Core.Flattened;
using ALLATIA.Geo;
using ALLATIA.Util;
using ALLATIA.WinUtil;
using SyleRa.Grid_Stuff;

namespace DravoRo
{
    /// <summary>
    /// CPE details grid: one row per CPE of the CPE file (&lt;Talvania&gt;&lt;CPEs&gt;&lt;CPEData&gt;...),
    /// keyed by the CPE ID, with the CPE groups.
    /// </summary>
    public class CPEDetailsGridDlg : ALLATIADetailsGridDlg
    {
        private SortableBindList<CPEInfoFlattened> dataSourceCPEs;

        public CPEDetailsGridDlg(string xml, string[] xmlTemplateNames, string[] xmlTemplates, int preSelectedTemplate)
            : base(xml, xmlTemplateNames, xmlTemplates, preSelectedTemplate, "ALLATIA.Core.Flattened.CPEInfoFlattened")
        {
            this.Text = "CPE Details";
            DetailsGrid.GridType = "CPE";
            DetailsGrid.KeyColumn = "Id";
            _bAllowMifExport = true;
            _bAllowKMLImport = true;
            DetailsGrid.KmzColumnInfo = new Dictionary<string, Type> {{DetailsGrid.ConvertedKey, typeof(String)},
                                                                      {"Latitude", typeof(Double)},
                                                                      {"Longitude", typeof(Double)},
                                                                      {"ExtraData:SiteElevation", typeof(Double)} };
            m_RFGroups = new CPEGroups();
        }

        protected override void InitXMLNode(XmlNodeList xmlChildren)
        {
            dataSourceCPEs = new SortableBindList<CPEInfoFlattened>();
            if (xmlChildren == null)
            {
                return;
            }
            foreach (XmlNode cpeNode in xmlChildren)
            {
                CustomerTerminalData cpe = new CustomerTerminalData();
                if (cpe.ReadXML(cpeNode))
                {
                    dataSourceCPEs.Add(new CPEInfoFlattened(cpe));
                }
            }
        }

        protected override void InitMe(XmlNodeList xmlChildren)
        {
            string stdUnitsStr = (MapPrefInfo.MeasurementSystem == MeasurementSystem.METRIC) ? " (m)" : " (ft)";

            m_Details.AddTextColumn("Id", 64, false);
            m_Details.AddTextColumn("Text", 50, false);
            m_Details.AddComboBoxColumn("CPE Type", CPEInfoFlattened.CPETypeNames);
            m_Details.AddNumericColumn("Site Elevation" + stdUnitsStr, -100000, 100000, 1, 10.0, false);
            m_Details.AddNumericColumn("Antenna Height" + stdUnitsStr, 0, 100000, 1, 1.0, false);
            m_Details.AddTextColumn("Lock Status", 24, false);
            m_Details.AddNumericColumn("Receive Channel", 0, 999999, 0, 1, false);
            m_Details.AddNumericColumn("Transmit Channel", 0, 999999, 0, 1, false);
            m_Details.AddTextColumn("Assigned Server Cell ID", 24, true);
            AddCoordSysColumns(2);

            xmlChildrenNode = xmlChildren;
            waitDlg = new WaitDlg(false, true, LoadXML, this);
            waitDlg.Text = "CPE loading progress...";
            waitDlg.FirstString = "Reading CPE data";
            waitDlg.SecondString = "";
            waitDlg.ShowDialog(this);

            if (!string.IsNullOrEmpty(m_GroupsXML))
            {
                m_RFGroups.ReadXML(m_GroupsXML);
            }
            UpdateGroupListsUI();

            if (GetCurrentRFTemplateIndex() >= 0)
            {
                dataSourceCPEs.SpecialData = GetCurrentRFTemplate();
            }
            DetailsGrid.DataSource = dataSourceCPEs;
        }

        protected override void ResetObjectState()
        {
            foreach (CPEInfoFlattened cpe in dataSourceCPEs)
            {
                cpe.ObjectState = ALLATIABaseObject.ObjectStateType.Unchanged;
            }
        }

        public override string CreateGroupFilter(string groupName)
        {
            string filter = "";
            CPEGroup group = m_RFGroups.GetGroup(groupName) as CPEGroup;
            if (group != null)
            {
                foreach (string id in group.IDs())
                {
                    if (filter != "")
                        filter += " or ";
                    filter += DetailsGrid.KeyColumn + " = " + id;
                }
            }
            if (filter == "")
                filter = DetailsGrid.KeyColumn + " = CompletelyBogusName@@@@$#$#!$#!$@$";
            return filter;
        }

        protected override void CreateNewGroup(string groupName)
        {
            m_RFGroups.Add(new CPEGroup(groupName, ""));
        }

        protected override void RemoveRowsFromGroup(string groupName)
        {
            CPEGroup group = m_RFGroups.GetGroup(groupName) as CPEGroup;
            if (group == null)
                return;
            foreach (string id in DetailsGrid.GetSelectedColValues(DetailsGrid.ConvertedKey))
            {
                group.RemoveCPEID(id);
            }
            SetGroupFilter(groupName);
        }

        protected override ALLATIA_Grid CloneGrid()
        {
            ALLATIA_Grid clonedGrid = new ALLATIA_Grid();
            clonedGrid.SetGrid(DetailsGrid, true, false);
            SortableBindList<CPEInfoFlattened> clonedCPEs = new SortableBindList<CPEInfoFlattened>();
            clonedCPEs.AllowSort = false;
            foreach (CPEInfoFlattened cpe in dataSourceCPEs)
            {
                clonedCPEs.Add(cpe);
            }
            clonedGrid.DataSource = clonedCPEs;
            return clonedGrid;
        }

        /// <summary>
        /// Edited CPEs update their CPEData node (matched by GUID), deleted ones are removed, new
        /// ones are appended to the CPEs node and listed in AddedXML; the groups go back to
        /// GroupsXML.
        /// </summary>
        protected override bool UpdateXMLData(XmlNode topXmlNode)
        {
            DetailsGrid.EndEdit();
            if (topXmlNode == null)
            {
                return false;
            }
            foreach (CPEInfoFlattened cpe in dataSourceCPEs.DeletedItems)
            {
                cpe.OverrideDeleteState(ALLATIABaseObject.ObjectStateType.Deleted);
                dataSourceCPEs.OriginalList.Add(cpe);
            }
            List<XmlNode> cpeNodes = new List<XmlNode>();
            foreach (XmlNode node in topXmlNode.ChildNodes)
            {
                cpeNodes.Add(node);
            }
            foreach (CPEInfoFlattened cpe in dataSourceCPEs.OriginalList)
            {
                AddCoordData(cpe, cpe.Id);
                if (!cpe.IsEdited())
                {
                    continue;
                }
                XmlNode cpeNode = cpeNodes.Find(n => n.Attributes != null && n.Attributes["guid"] != null && n.Attributes["guid"].Value == cpe.GetCPEGUID());
                if (cpe.ObjectState == ALLATIABaseObject.ObjectStateType.Deleted)
                {
                    if (cpeNode != null)
                    {
                        m_DeletedXML.Add(cpe.GetCPEGUID());
                        topXmlNode.RemoveChild(cpeNode);
                    }
                }
                else if (cpeNode != null)
                {
                    cpe.UpdateXML(cpeNode);
                }
                else
                {
                    cpe.GetCustomerTerminalData().MakeUnique();
                    cpe.WriteXML(topXmlNode);
                    m_AddedXML.Add(topXmlNode.LastChild.OuterXml);
                }
            }

            XmlDocument groupsDoc = new XmlDocument();
            XmlNode groupsTop = groupsDoc.CreateElement("Groups");
            m_RFGroups.WriteXML(groupsTop);
            m_GroupsXML = groupsTop.InnerXml;
            return true;
        }

        protected override void m_BtnHelp_Click(object sender, EventArgs e)
        {
            ALLATIA.Util.Help.CSharpHelpEngine.openHelpContents("cpedetailsgriddlg");
        }
    }
}
