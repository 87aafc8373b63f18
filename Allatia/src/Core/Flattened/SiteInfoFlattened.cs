/*
 * Presents one transmitter site as flat, editable fields over a TxStudyInfo, covering its base
 * station name, coordinates, elevation and contact details. Each setter marks the object Updated,
 * and latitude and longitude reach the same base station through the coordinate hooks the base
 * class calls. The wrapped TxStudyInfo can be filled from a template or copied from XML. It can
 * also be updated in, or written to, a TxSite element, and copy and update errors are shown in a
 * message box.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;

using ALLATIA.Core.GeoMap;
using ALLATIA.Core.Tx;

namespace ALLATIA.Core.Flattened
{
	public class SiteInfoFlattened : CoordSysFlattened
	{
		TxStudyInfo m_TxStudyInfo = new TxStudyInfo();

		public SiteInfoFlattened() : base() { }

		/// <summary>
		/// Fills the default TxStudyInfo from the template XML and the sector values.
		/// </summary>
		public SiteInfoFlattened(string specialData, Dictionary<string, object> sectorInfo)
		{
			SetDataFromTemplateXML(specialData, sectorInfo);
		}

		public SiteInfoFlattened(TxStudyInfo txStudyInfo)
		{
			m_TxStudyInfo = txStudyInfo;
		}

		public string Name
		{
			get { return m_TxStudyInfo.BaseStationInfo.Name; }
			set
			{
				m_TxStudyInfo.BaseStationInfo.Name = value;
				ObjectState = ObjectStateType.Updated;
			}
		}

		protected override void SetLatitude(double latitude)
		{
			m_TxStudyInfo.BaseStationInfo.Latitude = latitude;
		    ObjectState = ObjectStateType.Updated;
		}

		protected override double GetLatitude()
		{
			return m_TxStudyInfo.BaseStationInfo.Latitude;
		}

		protected override void SetLongitude(double longitude)
		{
			m_TxStudyInfo.BaseStationInfo.Longitude = longitude;
			ObjectState = ObjectStateType.Updated;
		}

		protected override double GetLongitude()
		{
			return m_TxStudyInfo.BaseStationInfo.Longitude;
		}

		public double Elevation
		{
			// The stored elevation is multiplied by CALC_M_FT on read and by CALC_FT_M on write,
			// so the property and the stored value are in different units.
			get { return m_TxStudyInfo.BaseStationInfo.Elevation * MapPrefInfo.CALC_M_FT; }
			set
			{
				m_TxStudyInfo.BaseStationInfo.Elevation = value * MapPrefInfo.CALC_FT_M;
				ObjectState = ObjectStateType.Updated;
			}
		}
 
		public string AddressLine1
		{
			get { return m_TxStudyInfo.BaseStationInfo.OtherInfo.AddressLine1; }
			set
			{
				m_TxStudyInfo.BaseStationInfo.OtherInfo.AddressLine1 = value;
				ObjectState = ObjectStateType.Updated;
			}
		}

		public string AddressLine2
		{
			get { return m_TxStudyInfo.BaseStationInfo.OtherInfo.AddressLine2; }
			set
			{
				m_TxStudyInfo.BaseStationInfo.OtherInfo.AddressLine2 = value;
				ObjectState = ObjectStateType.Updated;
			}
		}

		public string AddressLine3
		{
			get { return m_TxStudyInfo.BaseStationInfo.OtherInfo.AddressLine3; }
			set
			{
				m_TxStudyInfo.BaseStationInfo.OtherInfo.AddressLine3 = value;
				ObjectState = ObjectStateType.Updated;
			}
		}

		public string Owner
		{
			get { return m_TxStudyInfo.BaseStationInfo.OtherInfo.Owner; }
			set
			{
				m_TxStudyInfo.BaseStationInfo.OtherInfo.Owner = value;
				ObjectState = ObjectStateType.Updated;
			}
		}

		public string Telephone
		{
			get { return m_TxStudyInfo.BaseStationInfo.OtherInfo.Telephone; }
			set
			{
				m_TxStudyInfo.BaseStationInfo.OtherInfo.Telephone = value;
				ObjectState = ObjectStateType.Updated;
			}
		}

		public string TowerNumber
		{
			get { return m_TxStudyInfo.BaseStationInfo.OtherInfo.TowerNumber; }
			set
			{
				m_TxStudyInfo.BaseStationInfo.OtherInfo.TowerNumber = value;
				ObjectState = ObjectStateType.Updated;
			}
		}

		public string GetSiteGUID()
		{
			return m_TxStudyInfo.BaseStationInfo.GetGUID();
		}

		public TxStudyInfo GetSiteInfo() 
		{ 
			return m_TxStudyInfo; 
		}

		public void SetDataFromTemplateXML(string templateXML, Dictionary<string, object> sectorInfo)
		{
			m_TxStudyInfo.SetDataFromTemplate(templateXML, sectorInfo);
		}

		public bool CopyRow(XmlNode baseNode)
		{
			try
			{
				// Copy's own result is returned, and any exception is shown to the user and turned
				// into false.
				return m_TxStudyInfo.Copy(baseNode);
			}
			catch (Exception e)
			{
				MessageBox.Show(e.ToString(), "Data read XML error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return false;
		}

		public override bool UpdateXML(XmlNode baseNode)
		{
			// WriteXML appends the TxSite element under baseNode, so this expects that element to
			// be baseNode's first child.
			XmlNode txSiteNode = baseNode.FirstChild;
			
			try
			{
				m_TxStudyInfo.UpdateXML(txSiteNode);
			}
			catch (Exception e)
			{
				MessageBox.Show(e.ToString(), "Data write XML error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			return true;
		}


		#region Save file

		/// <summary>
		/// The TxSite element is filled before it is appended. This returns true whenever
		/// m_TxStudyInfo.WriteXML does not throw, and exceptions are not caught here.
		/// </summary>
		public override bool WriteXML(XmlNode baseNode)
		{
			XmlDocument doc = baseNode.OwnerDocument;
			XmlNode node = doc.CreateNode(XmlNodeType.Element, "TxSite", null);

			m_TxStudyInfo.WriteXML(node);
			
			baseNode.AppendChild(node);

			return true;
		}
		#endregion
	}
}
