/*
 * Shows a list of radio sites in an editable details grid and writes the edits back, either into
 * the site XML or to a REST service. Site XML comes in through the first constructor or is fetched
 * from the service by the second. InitMe defines the columns, fills dataSourceSites through
 * InitXMLNode behind a wait dialog, and binds that list to the grid. m_SiteInfoList holds the
 * loaded sites and any new ones, and is the source of unique site names and sector IDs.
 * UpdateXMLData patches the XML in place for updated and deleted rows and builds XML for added
 * ones, while SendMyRESTfulData posts the complete non-deleted list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

using SyleRa;
using SyleRa.Grid_Stuff;
using ALLATIA.Core;
using ALLATIA.Core.Flattened;
using ALLATIA.Core.Tx;
using ALLATIA.Core.REST;
using ALLATIA.Geo;
using ALLATIA.Util;
using ALLATIA.WinUtil;

using ALLATIA.Util.Help;


namespace DravoRo
{
	public class TxSiteDetailsGridDlg : ALLATIADetailsGridDlg
	{
		/// <summary>
		/// Rows bound to the grid, built by InitXMLNode and read by InitMe once the wait dialog
		/// closes.
		/// </summary>
		private SortableBindList<SiteInfoFlattened> dataSourceSites;
		/// <summary>
		/// Every loaded non-DAS site, plus each site given new IDs, so generated names and sector
		/// IDs are checked against all of them.
		/// </summary>
		SiteInfoList m_SiteInfoList = new SiteInfoList();

		public TxSiteDetailsGridDlg(string xml, string[] xmlTemplateNames, string[] xmlTemplates, int preSelectedTemplate, IntPtr cppProjection)
			: base(xml, xmlTemplateNames, xmlTemplates, preSelectedTemplate, "ALLATIA.Core.Flattened.SiteInfoFlattened", cppProjection)
		{ // C++ Version
			SetDefaultData();
		}

		public TxSiteDetailsGridDlg() : base("ALLATIA.Core.Flattened.SiteInfoFlattened")
		{ // C# Version
			SetDefaultData();
			// Sites are requested for the "Master group" with an empty second argument, and
			// serialized so this path feeds InitData the same kind of XML string the other
			// constructor receives.
			SiteInfoList site = ALLATIA.Core.REST.UrlServices.ClientIX.GetSites("Master group", "");
			string strXML = site.WriteXML(false);
			RF_Templates rfTemp = ALLATIA.Core.REST.UrlServices.ClientIX.GetRFTemplates();
			List<string> strTemplateNames = rfTemp.GetTxTemplateNames();
			List<string> strXMLTemplates = new List<string>();
			XmlDocument xmlDoc = new XmlDocument();

			// Every site template is turned into XML.
			foreach (TxStudyInfo studyTemp in rfTemp.SiteTemplates) {
				// Each template is written under a throwaway "Outer" element so its OuterXml can
				// be stored as a string.
				XmlNode node = xmlDoc.CreateNode(System.Xml.XmlNodeType.Element, "Outer", null);

				studyTemp.WriteXML(node);
				strXMLTemplates.Add(node.OuterXml);
			}
			InitData(strXML, strTemplateNames.ToArray(), strXMLTemplates.ToArray(), 0);
		}

		private void SetDefaultData()
		{
			this.Text = "Site Details";
			DetailsGrid.GridType = "Site";
			DetailsGrid.KeyColumn = "Name";
			_bAllowMifExport = true;
			_bAllowKMLImport = true;
			// Maps the KMZ import fields to their types; elevation comes from the
			// "ExtraData:Elevation" entry.
			DetailsGrid.KmzColumnInfo = new Dictionary<string, Type> {{DetailsGrid.ConvertedKey, typeof(String)},
																	  {"Latitude", typeof(Double)},
																	  {"Longitude", typeof(Double)},
																	  {"ExtraData:Elevation", typeof(Double)} };
		}
		
		protected override void InitXMLNode(XmlNodeList xmlChildren)
		{
			SortableBindList<SiteInfoFlattened> newDataSourceSites = new SortableBindList<SiteInfoFlattened>();
			int siteIndex = 0;

			// A null node list still leaves dataSourceSites as a valid empty list.
			if(xmlChildren == null)
			{
				dataSourceSites = newDataSourceSites;
				return;
			}

			double totalNum = (double)xmlChildren.Count;
			foreach(XmlNode aSite in xmlChildren)
			{
				TxStudyInfo newSite = new TxStudyInfo();

				newSite.ReadXML(aSite);
				// DAS sites are left out of both the grid and m_SiteInfoList.
				if (!newSite.BaseStationInfo.IsDAS()) {
					newDataSourceSites.Add(new SiteInfoFlattened(newSite));
					m_SiteInfoList.Add(newSite);
				}
				// The progress bar is updated on every 100th node only; with 250 nodes it shows 0,
				// 40 and 80 percent.
				if(waitDlg != null && (siteIndex % 100) == 0)
				{
					int percent = (int)(((double)siteIndex/totalNum)*100.0);
					
					waitDlg.updateProgressBar(percent);
				}
				siteIndex++;
			}

			dataSourceSites = newDataSourceSites;
		}

		protected override void InitMe(XmlNodeList xmlChildren)
		{
			string stdUnitsStr = (MapPrefInfo.MeasurementSystem == MeasurementSystem.METRIC) ? " (m)" : " (ft)";

			m_Details.AddTextColumn("Name", 64, false);
			// The elevation limit is 100000 m, or about 328084 ft once divided by 0.3048 in
			// imperial units.
			double maxElev = (MapPrefInfo.MeasurementSystem == MeasurementSystem.METRIC) ? 100000.0 : (100000.0 / 0.3048);
			m_Details.AddNumericColumn("Elevation" + stdUnitsStr, -maxElev, maxElev, 1, 10.0, false);
			m_Details.AddTextColumn("Address Line1", 50, false);
			m_Details.AddTextColumn("Address Line2", 50, false);
			m_Details.AddTextColumn("Address Line3", 50, false);
			m_Details.AddTextColumn("Owner", 50, false);
			m_Details.AddTextColumn("Telephone", 24, false);
			m_Details.AddTextColumn("Tower Number", 50, false);

			AddCoordSysColumns(1);

			xmlChildrenNode = xmlChildren;
			// The dialog is modal, so dataSourceSites is read below only after loading has
			// finished.
			waitDlg = new WaitDlg(false, true, LoadXML, this);
			waitDlg.Text = "Site loading progress...";
			waitDlg.FirstString = "Reading Site data";
			waitDlg.SecondString = "";
			waitDlg.ShowDialog(this);
			// The current RF template travels with the list as SpecialData; TemplateChanged keeps
			// it current.
			dataSourceSites.SpecialData = GetCurrentRFTemplate();
			DetailsGrid.DataSource = dataSourceSites;
			// The grid calls CreateUniqueID when it needs a key for a row.
			DetailsGrid.GenerateUniqueKeyCallback = CreateUniqueID;
		}

		protected override void ResetObjectState()
		{
			SortableBindList<SiteInfoFlattened> sortableBindSites = DetailsGrid.DataSource as SortableBindList<SiteInfoFlattened>;

			if(sortableBindSites != null)
			{
				foreach(SiteInfoFlattened site in sortableBindSites)
				{
					// Only the flags on the bound rows change; no data is written.
					site.ObjectState = ALLATIABaseObject.ObjectStateType.Unchanged;
				}
			}
		}

		protected override void SendMyRESTfulData()
		{
			SortableBindList<SiteInfoFlattened> sortableBindSites = DetailsGrid.DataSource as SortableBindList<SiteInfoFlattened>;

			// We do not know which are inserted, edited or what.
			if(sortableBindSites == null)
			{
				return;
			}

			SiteInfoList siteInfoList = new SiteInfoList();
			
			foreach(SiteInfoFlattened site in sortableBindSites)
			{
				// Rows marked deleted are left out, so the service receives the full remaining
				// list instead of individual changes.
				if(!site.IsDeleted())
				{
					siteInfoList.Add(site.GetSiteInfo());
				}
			}

			string xml = siteInfoList.WriteXML(false);
			string uriPath = ALLATIA.Core.REST.UrlServices.SERVICE_BASE +"/";
			// The session GUID in the query string tells the service which session the list
			// belongs to.
			string restPath = string.Format("{0}/TxListUpdate?guid={1}", uriPath, ALLATIA.Core.REST.UrlServices.GUID);
			
			// Ask the RESTful web service to update it's structurs
			HttpWebRequest writeReq = WebRequest.Create(restPath) as HttpWebRequest;

			writeReq.Method = "POST";
			writeReq.UseDefaultCredentials = true;
			writeReq.PreAuthenticate = true;
			writeReq.Credentials = CredentialCache.DefaultCredentials;
			Stream newStream =  writeReq.GetRequestStream();

			using(newStream)
			{
				// The XML is sent as UTF-8 through a memory stream copied into the request body.
				byte[] info = Encoding.UTF8.GetBytes(xml);
				MemoryStream entStream = new MemoryStream(info);

				using(entStream)
				{
					entStream.CopyTo(newStream);
				}
			}

			// GetResponse sends the request; the response is disposed without being read.
			using(HttpWebResponse writeResp = writeReq.GetResponse() as HttpWebResponse)
			{

			}
		}

		public string CreateUniqueID(int rowIndex){
			SortableBindList<SiteInfoFlattened> sortableBindSites = DetailsGrid.DataSource as SortableBindList<SiteInfoFlattened>;

			if(sortableBindSites == null) {
				return "";
			}

			// Overwrites the row's site name with a fresh unique ID and gives each sector a new ID
			// from m_SiteInfoList, then adds the site so later IDs take it into account.
			SiteInfoFlattened siteInfoFlattened = sortableBindSites[rowIndex];

			if (siteInfoFlattened == null) {
				return "";
			}
			TxStudyInfo siteInfo = siteInfoFlattened.GetSiteInfo();

		
			siteInfo.BaseStationInfo.Name = m_SiteInfoList.GenerateUniqueSiteID();

			string strMsg = "";

			foreach (BaseTxInfo txInfo in siteInfo.TxInfoList) {
				strMsg = "";
				txInfo.TxId = m_SiteInfoList.GetNextSectorID(siteInfo, ref strMsg);
			}

			m_SiteInfoList.Add(siteInfo);
			return siteInfo.BaseStationInfo.Name; 
		}

		protected override void TemplateChanged()
		{
			object dataSource = DetailsGrid.DataSource;

			if(dataSource != null)
			{
				SortableBindList<SiteInfoFlattened> sortableBindTxInfo = (dataSource as SortableBindList<SiteInfoFlattened>);

				if(sortableBindTxInfo != null)
				{
					sortableBindTxInfo.SpecialData = GetCurrentRFTemplate();
				}
			}
		}

		protected override ALLATIA_Grid CloneGrid()
		{
			ALLATIA_Grid clonedGrid = new ALLATIA_Grid();

			clonedGrid.SetGrid(DetailsGrid, true, false);

			object dataSource = DetailsGrid.DataSource;
			SortableBindList<SiteInfoFlattened> sortableBindSites = (dataSource as SortableBindList<SiteInfoFlattened>);
			SortableBindList<SiteInfoFlattened> clonedBindSites = new SortableBindList<SiteInfoFlattened>();
		
			// The clone holds the same row objects, not copies.
			clonedBindSites.AllowSort = false; // To keep cloning time from getting too long.
			clonedBindSites.SpecialData = GetCurrentRFTemplate();
			foreach(SiteInfoFlattened siteInfo in sortableBindSites)
			{
				clonedBindSites.Add(siteInfo);
			}

			clonedGrid.DataSource = clonedBindSites;
			return clonedGrid;
		}

		protected override bool UpdateXMLData(XmlNode topXmlNode)
		{
			object dataSource = DetailsGrid.DataSource;
			SortableBindList<SiteInfoFlattened> sortableBindSites = (dataSource as SortableBindList<SiteInfoFlattened>);

			if(topXmlNode == null)
			{
				DetailsGrid.EndEdit();
				return false;
			}

			XmlNodeList xmlChildren = topXmlNode.ChildNodes;
			// Deleted rows are put back into the list so the loop below sees their Deleted state
			// and removes them from the XML.
			List<SiteInfoFlattened> list = sortableBindSites.DeletedItems;

			foreach(SiteInfoFlattened site in list)
			{
				sortableBindSites.Add(site);
			}

			if(sortableBindSites == null)
			{
				return false;
			}

			SortableBindList<SiteInfoFlattened> changings = new SortableBindList<SiteInfoFlattened>();


			changings.AllowSort = false;
			// Coordinate data is applied to every row, but only edited rows are collected for
			// matching.
			foreach(SiteInfoFlattened site in sortableBindSites)
			{
				string strName = site.Name;

				AddCoordData(site, strName);
				if(site.IsEdited()) {
					changings.Add(site);
				}
			}

			foreach(XmlNode aSiteNode in xmlChildren)
			{
				// Once every edited row has been matched, the remaining XML nodes are skipped.
				if(changings.Count <= 0){
					break;
				}

				// The first grandchild of each site node is taken as the TxStudy element; a node
				// already emptied by RemoveAll has no FirstChild, so it is skipped.
				if(aSiteNode.FirstChild == null)
				{
					continue;
				}
				XmlNode txStudyNode = aSiteNode.FirstChild.FirstChild;	// This should be TxStudy
				XmlAttribute guidAttribute = txStudyNode.Attributes.GetNamedItem("guid") as XmlAttribute;
				string siteGUID = guidAttribute.Value;

				// Rows are matched to XML nodes by the GUID on the TxStudy element.
				foreach(SiteInfoFlattened site in changings)
				{
					if(siteGUID == site.GetSiteGUID())
					{
						bool bSearch = false;
						bool bEdited = false;
						
						// An Updated row rewrites its node; a Deleted row records its GUID and
						// empties the node. Any other state, such as Added, leaves the row in
						// changings for the pass that follows.
						if(site.ObjectState == ALLATIABaseObject.ObjectStateType.Updated)
						{
							site.UpdateXML(aSiteNode);
							bSearch = true;
							bEdited = true;
						}
						else if(site.ObjectState == ALLATIABaseObject.ObjectStateType.Deleted)
						{
							m_DeletedXML.Add(siteGUID);
							// Emptying the node leaves it without a FirstChild, so later passes
							// skip it.
							aSiteNode.RemoveAll();	// We removed the node, instead of deleting it.
							bSearch = true;
						}

						if (!bSearch)
							break;

						changings.Remove(site);
						if (!bEdited)
							break;

						site.OverrideDeleteState(ALLATIABaseObject.ObjectStateType.Updated); // AddedNew isn't handled, Edited can handle that for this state.
						break;
					}
				}
			}

			string strMsg = "";
			// Only rows still in changings with Added state get new XML; every other leftover row
			// is ignored.
			foreach (SiteInfoFlattened siteInfoFlattened in changings) {
				if (siteInfoFlattened.ObjectState != ALLATIABaseObject.ObjectStateType.Added) {
					continue;
				}

				XmlDocument xmlDoc = topXmlNode.OwnerDocument;
				XmlNode aSiteNode = xmlDoc.CreateNode(System.Xml.XmlNodeType.Element, "TxStudyDoc", null);
				bool bAdded = false;
				TxStudyInfo siteInfo = siteInfoFlattened.GetSiteInfo();

				foreach (BaseTxInfo txInfo in siteInfo.TxInfoList) {
					// Sectors without an ID get one. The site is added to m_SiteInfoList once,
					// before its first ID is generated.
					if (txInfo.TxId == "") {
						if (!bAdded) {
							m_SiteInfoList.Add(siteInfo);
							bAdded = true;
						}
						txInfo.TxId = m_SiteInfoList.GetNextSectorID(siteInfo, ref strMsg);
					}
				}

				bool bRet = siteInfoFlattened.WriteXML(aSiteNode);

				// Throw a kluge on top of this.
				if (bRet) {
					// Expects the written XML to be TxStudyDoc, then its TxStudy child, with the
					// base station as the second child and one node per antenna.
					XmlNode txStudyInfoNode = aSiteNode.FirstChild.FirstChild;
					XmlNode baseStationInfoNode = txStudyInfoNode.ChildNodes[1];
					XmlAttribute attribute = baseStationInfoNode.Attributes["no_of_antennas"];

					if(attribute != null){
						int noOfAntennas = int.Parse(attribute.Value.ToString());

						for(int nant = 0; nant < noOfAntennas; nant++){
							XmlNode aBaseTxNode = baseStationInfoNode.ChildNodes[nant];
							XmlNode aTxAddendum = aBaseTxNode.FirstChild;
							XmlAttribute aBaseTxGUIDAttrib = aTxAddendum.Attributes["guid"];

							if(aBaseTxGUIDAttrib != null) {
								string strGuid = aBaseTxGUIDAttrib.Value;
								Guido aGuido = new Guido();
								aGuido.SetGUID(strGuid);
								// A nil GUID on an antenna's first child is replaced with a new
								// unique one so added sectors don't share GUIDs.
								if(aGuido.Nil()){
									aGuido.MakeUnique();
									strGuid = aGuido.GetGUID();
									aTxAddendum.Attributes["guid"].Value = strGuid;
								}
							}
						}

						// Added XML is collected only when the base station carries a
						// no_of_antennas attribute.
						string xml = aSiteNode.InnerXml;

						if (xml != "")
						{
							m_AddedXML.Add(xml);
						}
					}
				}
			}
			return true;
		}

		protected override void m_BtnHelp_Click(object sender, EventArgs e)
		{
            // The help topic key is fixed for this dialog.
            CSharpHelpEngine.openHelpContents("txsitedetailsgriddlg");
		}
	}
}
