/*
 * Models a transmitter site: its name, latitude and longitude in degrees, elevation in meters,
 * site kind and elevation mode, plus owned OtherInfo, BackhaulInfo and InfoDAS children. Each
 * property setter marks the object Updated, and IsEdited reports a change in the site or in any
 * child. Reading, updating and writing XML go through the base object for the scalar properties,
 * then hand child nodes to each child by position; the InfoDAS child is written only for DAS
 * kinds. SetDataFromTemplate fills the site from template XML while keeping the site's own GUID.
 */
using System;
using System.IO;
using ALLATIA.Util;
using System.Xml;

namespace ALLATIA.Core.Tx
{
    public class BaseStationInfo : ALLATIABaseObject
    {
        /// <summary>
        /// Labels follow the declared order of ElevType, whose members start at 1 rather than 0.
        /// </summary>
        public static string[] ElevationTypeStrings = new string[] { "Terrain Only", "Terrain and Building", "Manual (AMSL)" };
        public enum ElevType
        {
            TRN_ONLY = 1,
            TRN_AND_BLDG,
            MANUAL_AMSL
        }

        public enum Type
        {
            STANDARD = 1,
            DASANTENNA,
            DASACCESSPOINT,
            DASLEAKYCABLE,
        }

        private string m_OriginalName = "";
        private string m_Name = "";
        private double m_Latitude = 44.11666666666667;     // degree
        private double m_Longitude = -123;    // degree
        private double m_Elevation;           // meters (elevation or ground elevation) AMSL
        private BaseStationInfo.Type _Type = BaseStationInfo.Type.STANDARD;
        private BaseStationInfo.ElevType _ElevType = BaseStationInfo.ElevType.TRN_AND_BLDG;
        private OtherInfo m_OtherInfo = new OtherInfo();
        private BackhaulInfo m_BackhaulInfo = new BackhaulInfo();
        private InfoDAS _TxInfoDAS = new InfoDAS();

        /// <summary>
        /// Guards m_OriginalName so that only the first assignment through the Name setter is
        /// recorded.
        /// </summary>
        private bool m_bSetOriginalName = false;

        public string GetOriginalName() { return m_OriginalName; }

        public string Name
        {
            get { return m_Name; }
            set 
            {
                m_Name = value;
                ObjectState = ObjectStateType.Updated;
                if (!m_bSetOriginalName)
                {
                    // Example: setting Name to "A" and then "B" leaves GetOriginalName returning
                    // "A". The constructors write m_Name directly and do not record an original
                    // name.
                    m_OriginalName = value;
                    m_bSetOriginalName = true;
                }
            }
        }


        public double Latitude
        {
            get { return m_Latitude; }
            set 
            { 
                m_Latitude = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
  
        public double Longitude
        {
            get { return m_Longitude; }
            set 
            { 
                m_Longitude = value;
                ObjectState = ObjectStateType.Updated;
            }
        }


        public double Elevation
        {
            get { return m_Elevation; }

            set 
            {
                m_Elevation = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public Type InfoType
        {
            get { return _Type; }
            set
            {
                _Type = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public ElevType ElevationType
        {
            get { return _ElevType; }
            set
            {
                _ElevType = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public OtherInfo OtherInfo
        {
            get { return m_OtherInfo; }
            set
            {
                m_OtherInfo = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public BackhaulInfo BackhaulInfo
        {
            get { return m_BackhaulInfo; }
            set
            {
                m_BackhaulInfo = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public InfoDAS TxInfoDAS
        {
            get { return _TxInfoDAS; }
            set
            {
                _TxInfoDAS = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        #region Creation and Setting Functions

        public BaseStationInfo()
        {
        }

        /// <summary>
        /// Assigns fields directly, so neither ObjectState nor the original name is touched.
        /// </summary>
        public BaseStationInfo(string name, double latitude, double longitude, double elevation)
        {
            m_Name = name;
            m_Latitude = latitude;
            m_Longitude = longitude;
            m_Elevation = elevation;
        }

        public BaseStationInfo(BaseStationInfo newInfo, bool bKeepGUID)
        {
            if (bKeepGUID)
            {
                SetGUID(newInfo.GetGUID());
            }
            m_Name = newInfo.m_Name;
            m_Latitude = newInfo.m_Latitude;
            m_Longitude = newInfo.m_Longitude;
            m_Elevation = newInfo.m_Elevation;
            _Type = newInfo._Type;
            _ElevType = newInfo._ElevType;
            // Children are deep-copied and always keep their GUIDs, whatever bKeepGUID says for
            // the site itself; the original name is not copied.
            m_OtherInfo = new OtherInfo(newInfo.OtherInfo, true);
            m_BackhaulInfo = new BackhaulInfo(newInfo.m_BackhaulInfo, true);
            _TxInfoDAS = new InfoDAS(newInfo._TxInfoDAS, true);
        }

        /// <summary>
        /// Returns false for an empty template or when its first node has no child; otherwise the
        /// site data is read from three levels below that first node.
        /// </summary>
        public bool SetDataFromTemplate(string templateXML)
        {
            if(templateXML == "")
            {
                return false;
            }

            StringReader xmlSR = new StringReader(templateXML);
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreComments = true;
            settings.IgnoreWhitespace = true;
            XmlReader xmlRD = XmlReader.Create(xmlSR, settings);
            // Positions the reader on the first node so that ReadNode can load it into a node not
            // yet attached to the new XmlDocument.
            xmlRD.Read();
            XmlDocument doc = new XmlDocument();
            XmlNode aNode = doc.ReadNode(xmlRD);
            XmlNode bsNode = aNode.FirstChild;
            if(bsNode == null)
            {
                return false;
            }
            
            // ReadXML loads the template's GUID, so this object's own GUID is saved here and
            // restored after the read. The elevation is also reset to zero through its setter,
            // which marks the object Updated.
            string newGUID = GetGUID();

            ReadXML(aNode.FirstChild.FirstChild.FirstChild);

            //Retain the relevant settings
            Elevation = 0.0;
            SetGUID(newGUID);

            xmlRD.Close();
            return true;
        }
        #endregion

        #region Read Functions

        /// <summary>
        /// The base object reads the scalar properties first. The name is then normalized as a site
        /// name, and the children are read by position: Other at child 0, Backhaul at 1 and InfoDAS
        /// at 2. Once a step fails, later children are skipped and false is returned.
        /// </summary>
        public override bool ReadXML(XmlNode node)
        {
            bool bResult = base.ReadXML(node);
            
            // Fix the missing or mutated base stations names first.
            m_Name = StringUtil.MakeValidRFSystemName(m_Name, StringUtil.RFType.SITE);

            bResult = bResult ? m_OtherInfo.ReadXML(node.ChildNodes[0]) : bResult;
            bResult = bResult ? m_BackhaulInfo.ReadXML(node.ChildNodes[1]) : bResult;

            // The DAS child is read only when a third child exists and is named "InfoDAS", so XML
            // written for non-DAS sites, which has no such element, still reads.
            if (node.ChildNodes.Count > 2)
            {
                XmlNode txInfoDASNode = node.ChildNodes[2];
                if ((txInfoDASNode != null) && (txInfoDASNode.Name == "InfoDAS"))
                {
                    bResult = bResult ? this._TxInfoDAS.ReadXML(txInfoDASNode) : bResult;
                }
            }

            return bResult;
        }

        #endregion

        #region Write/Update Functions

        /// <summary>
        /// Uses the same child positions as ReadXML, with FirstChild standing for child 0.
        /// </summary>
        public override bool UpdateXML(XmlNode node)
        {
            // Please consider calling IsEdited before calling this function.

            bool bResult = base.UpdateXML(node);
            bResult = bResult ? m_OtherInfo.UpdateXML(node.FirstChild) : bResult;
            bResult = bResult ? m_BackhaulInfo.UpdateXML(node.ChildNodes[1]) : bResult;

            if (node.ChildNodes.Count > 2)
            {
                XmlNode txInfoDASNode = node.ChildNodes[2];
                if ((txInfoDASNode != null) && (txInfoDASNode.Name == "InfoDAS"))
                {
                    bResult = bResult ? this._TxInfoDAS.UpdateXML(txInfoDASNode) : bResult;
                }
            }

            return bResult;
        }

        public override bool WriteXML(XmlNode txStudyNode)
        {
            m_XMLName = "BaseStation";
            m_XMLWriteOrder = new string[] { 
                "Name", "GUID", "Latitude", "Longitude", "Elevation", "InfoType", "ElevationType"
            };
            bool bResult = base.WriteXML(txStudyNode);

            // Children go under txStudyNode.FirstChild in the order Other, Backhaul, then InfoDAS
            // for DAS sites only; ReadXML and UpdateXML rely on these positions.
            bResult = bResult ? m_OtherInfo.WriteXML(txStudyNode.FirstChild) : bResult;
            bResult = bResult ? m_BackhaulInfo.WriteXML(txStudyNode.FirstChild) : bResult;
            if (this.IsDAS())
            {
                bResult = bResult ? this._TxInfoDAS.WriteXML(txStudyNode.FirstChild) : bResult;
            }
            return bResult;
        }

        public override bool IsEdited()
        {
            // The base state, OtherInfo, BackhaulInfo and InfoDAS are all checked here.
            return (base.IsEdited() || m_OtherInfo.IsEdited() || m_BackhaulInfo.IsEdited() || _TxInfoDAS.IsEdited());
        }

        /// <summary>
        /// STANDARD is the only kind that is not DAS.
        /// </summary>
        public bool IsDAS()
        {
            return (this._Type == Type.DASACCESSPOINT) || (this._Type == Type.DASANTENNA) || (this._Type == Type.DASLEAKYCABLE);
        }

        #endregion
    }
}
