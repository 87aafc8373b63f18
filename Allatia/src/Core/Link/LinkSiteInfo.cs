/*
 * Holds the editable settings of one end of a link: identity, position and elevation, frequency,
 * MIMO and AMOD options, and owned sub-objects for the channel, TX and RX antennas, receiver and
 * measurement analysis. Most setters store the value and mark ObjectState as Updated. Name,
 * position, elevation and OtherInfo live in a single BaseStationInfo that several properties
 * forward to. The two SetSiteInfo overloads fill the site from a transmitter study or from
 * customer terminal data, looking up ground elevation unless it is entered manually. ReadXML,
 * UpdateXML and WriteXML handle the base object's own data first, then the six sub-objects in a
 * fixed order, stopping at the first failure.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

using allatia.terrain;

using ALLATIA.Util;
using ALLATIA.Core.CPE;
using ALLATIA.Core.Tx;

namespace ALLATIA.Core.Link
{
    /// <summary>
    /// LinkSiteInfo class contains the data of a link site.
    /// </summary>
    public class LinkSiteInfo : ALLATIABaseObject
    {
        #region Get Methods
        /// <summary>
        /// Returns the original name of the link site that the focus transmitter was 
        /// generated from.
        /// </summary>
        public string GetOriginalName()       { return m_OriginalName; }
        #endregion

        #region Set/Get Methods

        /// <summary>
        /// Forwards to the OtherInfo held inside m_BaseStationInfo; unlike the other setters this
        /// one leaves ObjectState unchanged.
        /// </summary>
        public OtherInfo OtherInfo
        {
            get { return m_BaseStationInfo.OtherInfo; }
            set { m_BaseStationInfo.OtherInfo = value; }
        }

        public ChannelInfo ChannelInfo
        {
            get { return m_ChannelInfo; }
            set { m_ChannelInfo = value; ObjectState = ObjectStateType.Updated; }
        }

        public LinkAntennaInfo TXLinkAntennaInfo
        {
            get { return m_TXLinkAntennaInfo; }
            set { m_TXLinkAntennaInfo = value; ObjectState = ObjectStateType.Updated; }
        }

        public LinkAntennaInfo RXLinkAntennaInfo
        {
            get { return m_RXLinkAntennaInfo; }
            set { m_RXLinkAntennaInfo = value; ObjectState = ObjectStateType.Updated; }
        }

        public LinkReceiverInfo LinkReceiverInfo
        {
            get { return m_LinkReceiverInfo; }
            set { m_LinkReceiverInfo = value; ObjectState = ObjectStateType.Updated; }
        }

        public MeasAnalysisInfo MeasAnalysisInfo
        {
            get { return m_MeasAnalysisInfo; }
            set { m_MeasAnalysisInfo = value; ObjectState = ObjectStateType.Updated; }
        }


        /// <summary>
        /// The first value ever assigned is also kept as the original name: setting "A" and then
        /// "B" leaves ID as "B" while GetOriginalName still returns "A".
        /// </summary>
        public string ID
        {
            get { return m_LinkSiteId; }
            set 
            { 
                m_LinkSiteId = value; ObjectState = ObjectStateType.Updated;
                // m_bSetOriginalName is only ever set to true, so only the first assignment,
                // including one made by SetSiteInfo, reaches m_OriginalName.
                if (m_bSetOriginalName == false)
                {
                    m_OriginalName = value;
                    m_bSetOriginalName = true;
                }
            }
        }

        /// <summary>
        /// Name, Latitude, Longitude, Elevation and ElevationType are stored in m_BaseStationInfo,
        /// not in fields of this class.
        /// </summary>
        public string Name
        {
            get { return m_BaseStationInfo.Name; }
            set { m_BaseStationInfo.Name = value; ObjectState = ObjectStateType.Updated; }
        }

        public double Latitude
        {
            get { return m_BaseStationInfo.Latitude; }
            set { m_BaseStationInfo.Latitude = value; ObjectState = ObjectStateType.Updated; }
        }

        public double Longitude
        {
            get { return m_BaseStationInfo.Longitude; }
            set { m_BaseStationInfo.Longitude = value; ObjectState = ObjectStateType.Updated; }
        }

        /// <summary>
        /// Holds the name of the site this one is locked to; LockToSite sets it together with the
        /// position.
        /// </summary>
        public string LockedSite
        {
            get { return _LockedSiteName; }
            set { _LockedSiteName = value; ObjectState = ObjectStateType.Updated; }
        }

        public double Elevation
        {
            get { return m_BaseStationInfo.Elevation; }
            set { m_BaseStationInfo.Elevation = value; ObjectState = ObjectStateType.Updated; }
        }

        /// <summary>
        /// Copy sets this to false, so a site read from another site's XML does not keep that
        /// site's focus.
        /// </summary>
        public bool Focus
        {
            get { return m_bHasTheFocus; }
            set { m_bHasTheFocus = value; ObjectState = ObjectStateType.Updated; }
        }

        public double Frequency
        {
            get { return m_Frequency; }
            set { m_Frequency = value; ObjectState = ObjectStateType.Updated; }
        }

        public uint PropagationGroup
        {
            get { return m_PropagationGroup; }
            set { m_PropagationGroup = value; ObjectState = ObjectStateType.Updated; }
        }

        public double StudyPointSpacing
        {
            get { return m_StudyPointSpacing; }
            set { m_StudyPointSpacing = value; ObjectState = ObjectStateType.Updated; }
        }

        public BaseStationInfo.ElevType ElevationType
        {
            get { return m_BaseStationInfo.ElevationType; }
            set { m_BaseStationInfo.ElevationType = value; ObjectState = ObjectStateType.Updated; }
        }

        /// <summary>
        /// Exposes the MIMO setting as a display string; the enum value is one more than the
        /// string's index in MimoInfo.TypeAndSizeTypeStrings.
        /// </summary>
        public string MimoTypeAndSize
        {
            // A stored value of 3 reads TypeAndSizeTypeStrings[2]; the stored value must be at
            // least 1 for a matching index to exist.
            get { return MimoInfo.TypeAndSizeTypeStrings[(int)_MIMO_TypeAndSize - 1]; }
            // A string found at index 2 stores value 3; a string not in the table gives IndexOf -1
            // and so stores value 0.
            set { _MIMO_TypeAndSize = (MimoInfo.TypeAndSizeType)(Array.IndexOf<string>(MimoInfo.TypeAndSizeTypeStrings, value) + 1); ObjectState = ObjectStateType.Updated;  }
        }

        public bool UseAmodTable
        {
            get { return _bUseAMODTable; }
            set { _bUseAMODTable = value; ObjectState = ObjectStateType.Updated; }
        }

        public string AmodTableName
        {
            get { return _AMOD_TableName; }
            set { _AMOD_TableName = value; ObjectState = ObjectStateType.Updated; }
        }

        public bool HasMimo()
        {
            if (_MIMO_TypeAndSize == MimoInfo.TypeAndSizeType.MIMO_NONE)
                return false;
            else
                return true;
        }

        /// <summary>
        /// These work on the enum directly, without the string table, and the setter does not
        /// change ObjectState.
        /// </summary>
        public MimoInfo.TypeAndSizeType GetMimoTypeAndSize() { return _MIMO_TypeAndSize; }
        public void SetMimoTypeAndSize(MimoInfo.TypeAndSizeType mimoTypeAndSize) { _MIMO_TypeAndSize = mimoTypeAndSize; }

        /// <summary>
        /// Gives access to the object that holds this site's name, position, elevation, elevation
        /// type and OtherInfo.
        /// </summary>
        public BaseStationInfo GetBaseStationInfo() { return m_BaseStationInfo; }
	    #endregion

        #region Methods
        /// <summary>
        /// Sets the Site Info such as Site ID, Name, Location, etc.
        /// </summary>
        public void SetSiteInfo(TxInfo txInfo, TxStudyInfo txStudyInfo)
        {
            // Assigning ID first also records the transmitter ID as the original name if no ID was
            // set before; the same ID then becomes the display name.
            ID = txInfo.TxId;               
            Latitude = txStudyInfo.BaseStationInfo.Latitude;
            Longitude = txStudyInfo.BaseStationInfo.Longitude;
            Name = txInfo.TxId;
            
            // The three known elevation types are copied one to one; any other value leaves
            // ElevationType as it was.
            if (txStudyInfo.BaseStationInfo.ElevationType == BaseStationInfo.ElevType.TRN_ONLY)
                ElevationType = BaseStationInfo.ElevType.TRN_ONLY;
            else if (txStudyInfo.BaseStationInfo.ElevationType == BaseStationInfo.ElevType.TRN_AND_BLDG)
                ElevationType = BaseStationInfo.ElevType.TRN_AND_BLDG;
            else if (txStudyInfo.BaseStationInfo.ElevationType == BaseStationInfo.ElevType.MANUAL_AMSL)
                ElevationType = BaseStationInfo.ElevType.MANUAL_AMSL;

            // Latitude and Longitude must already be set, because the terrain lookup reads them;
            // for manual AMSL the study's entered elevation is used instead.
            if (ElevationType != BaseStationInfo.ElevType.MANUAL_AMSL)
            {
                double fElevation = 0.0;
                TerrainDBType terrainType = default(TerrainDBType);
                // fElevation starts at 0.0, so if the lookup leaves it unchanged the site gets an
                // elevation of 0.0.
                Singleton.GetElevation(Latitude, Longitude, ref fElevation, ref terrainType);
                Elevation = fElevation;
            }
            else
            {
                Elevation = txStudyInfo.BaseStationInfo.Elevation;
            }

            // Only the antenna heights are taken from the transmitter's TX and RX antennas; the
            // rest of each antenna object is left as it was.
            TXLinkAntennaInfo.AntennaHeight = txInfo.TxAntennaInfo.AntennaHeight;
            RXLinkAntennaInfo.AntennaHeight = txInfo.RxAntennaInfo.AntennaHeight;
        }

        /// <summary>
        /// Fills the site from customer terminal data, using the serial number for both the ID and
        /// the name.
        /// </summary>
        public void SetSiteInfo(CustomerTerminalData cpe)
        {
            //Max length 8 allowed

            int nLength = cpe.TerminalSerialNo_.Length;
            // IDs are limited to 8 characters: a serial of " AB12345XY" is cut to " AB12345" and
            // then trimmed to "AB12345", while Name keeps the full serial.
            string tempStr = cpe.TerminalSerialNo_.Substring(0, Math.Min(nLength, 8));
            ID = tempStr.Trim();
            
            Name = cpe.TerminalSerialNo_;
            
            Latitude = cpe.Latitude_;            
            Longitude = cpe.Longitude_;
            
            // Maps the terminal's elevation reference onto BaseStationInfo.ElevType; a value
            // outside these three leaves ElevationType unchanged.
            if (cpe.GetElevationRefType() == CPEType.ElevationReferenceType.TRN_ONLY)
                ElevationType = BaseStationInfo.ElevType.TRN_ONLY;
            else if (cpe.GetElevationRefType() == CPEType.ElevationReferenceType.TRN_BLDG)
                ElevationType = BaseStationInfo.ElevType.TRN_AND_BLDG;
            else if (cpe.GetElevationRefType() == CPEType.ElevationReferenceType.MANUAL_AMSL)
                ElevationType = BaseStationInfo.ElevType.MANUAL_AMSL;

            // Same rule as the transmitter overload: terrain lookup at the position set above, or
            // the terminal's own site elevation for manual AMSL.
            if (ElevationType != BaseStationInfo.ElevType.MANUAL_AMSL)
            {
                double fElevation = 0.0;
                TerrainDBType terrainType = default(TerrainDBType);
                Singleton.GetElevation(Latitude, Longitude, ref fElevation, ref terrainType);
                Elevation = fElevation;
            }
            else
            {
                Elevation = cpe.SiteElevation_;
            }

            // The terminal has a single antenna height, which is applied to both the TX and the RX
            // antenna.
            TXLinkAntennaInfo.AntennaHeight = cpe.AntennaHeight_;
            RXLinkAntennaInfo.AntennaHeight = cpe.AntennaHeight_;
        }

        /// <summary>
        /// Writes the fields directly rather than through the properties, so ObjectState stays as
        /// it was.
        /// </summary>
        public void LockToSite(string siteName, double latitude, double longitude)
        {
            _LockedSiteName = siteName;
            m_BaseStationInfo.Latitude = latitude;
            m_BaseStationInfo.Longitude = longitude;
        }

        /// <summary>
        /// Copies the link site data from the first child of the given node,
        /// keeping the current GUID unless it is nil.
        /// </summary>
        public bool Copy(XmlNode baseNode)
        {
            // Saves the current GUID so it can be put back after ReadXML has loaded the other
            // site's data.
            string strParticipantId = GetGUID();
            
            // Get all other LinkSiteInfo data
            bool bReturnVal = ReadXML(baseNode.FirstChild);

            ALLATIA.Util.Guido identifier = new ALLATIA.Util.Guido();
            identifier.SetGUID(strParticipantId);
            // A nil saved GUID is not restored, so the object then keeps whatever GUID was read
            // from the node.
            if (!identifier.Nil()) 
            {
                SetGUID(strParticipantId); // Keep what you have
            }
            Focus = false;
              
            return bReturnVal;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Each sub-object is read from a fixed child position (0 channel, 1 other info, 2 TX
        /// antenna, 3 RX antenna, 4 receiver, 5 measurement analysis) and only while every earlier
        /// step returned true; the first false is returned and later sub-objects keep their
        /// previous values.
        /// </summary>
        public override bool ReadXML(XmlNode node)
        {
            bool bReturnVal = base.ReadXML(node);
            bReturnVal = (bReturnVal == true) ? m_ChannelInfo.ReadXML(node.ChildNodes[0]) : bReturnVal;
            bReturnVal = (bReturnVal == true) ? m_BaseStationInfo.OtherInfo.ReadXML(node.ChildNodes[1]) : bReturnVal;
            bReturnVal = (bReturnVal == true) ? m_TXLinkAntennaInfo.ReadXML(node.ChildNodes[2]) : bReturnVal;
            bReturnVal = (bReturnVal == true) ? m_RXLinkAntennaInfo.ReadXML(node.ChildNodes[3]) : bReturnVal;
            bReturnVal = (bReturnVal == true) ? m_LinkReceiverInfo.ReadXML(node.ChildNodes[4]) : bReturnVal;
            bReturnVal = (bReturnVal == true) ? m_MeasAnalysisInfo.ReadXML(node.ChildNodes[5]) : bReturnVal;    
            return bReturnVal;
        }
        #endregion

        #region Serialization
        /// <summary>
        /// Uses the same child positions and the same stop-on-first-failure rule as ReadXML.
        /// </summary>
        public override bool UpdateXML(XmlNode linkSiteNode)
        {            
            bool bReturnVal = base.UpdateXML(linkSiteNode);
            bReturnVal = (bReturnVal == true) ? m_ChannelInfo.UpdateXML(linkSiteNode.ChildNodes[0]) : bReturnVal;
            bReturnVal = (bReturnVal == true) ? m_BaseStationInfo.OtherInfo.UpdateXML(linkSiteNode.ChildNodes[1]) : bReturnVal;
            bReturnVal = (bReturnVal == true) ? m_TXLinkAntennaInfo.UpdateXML(linkSiteNode.ChildNodes[2]) : bReturnVal;
            bReturnVal = (bReturnVal == true) ? m_RXLinkAntennaInfo.UpdateXML(linkSiteNode.ChildNodes[3]) : bReturnVal;
            bReturnVal = (bReturnVal == true) ? m_LinkReceiverInfo.UpdateXML(linkSiteNode.ChildNodes[4]) : bReturnVal;
            bReturnVal = (bReturnVal == true) ? m_MeasAnalysisInfo.UpdateXML(linkSiteNode.ChildNodes[5]) : bReturnVal;
            return bReturnVal;         
        }

        /// <summary>
        /// Sets the element name and the order of property values before the base write, then has
        /// each sub-object write under the first child node.
        /// </summary>
        public override bool WriteXML(XmlNode firstSecondNode)
        {
            //Set XML Key data
            m_XMLName = "LinkSite";
            // Each name matches a public property of this class; the sub-objects are not listed
            // because each writes itself below.
            string[] XMLorder = {
                "Focus",
                "PropagationGroup",
                "ID",
                "Name",
                "GUID",
                "Latitude",
                "Longitude",
                "LockedSite",
                "Elevation",
                "Frequency",
                "StudyPointSpacing",
                "ElevationType",
                "MimoTypeAndSize",
                "UseAmodTable",
                "AmodTableName" };
            m_XMLWriteOrder = XMLorder;

            bool bReturnVal = base.WriteXML(firstSecondNode);
            bReturnVal = (bReturnVal == true) ? m_ChannelInfo.WriteXML(firstSecondNode.ChildNodes[0]) : bReturnVal;
            bReturnVal = (bReturnVal == true) ? m_BaseStationInfo.OtherInfo.WriteXML(firstSecondNode.ChildNodes[0]) : bReturnVal;
            bReturnVal = (bReturnVal == true) ? m_TXLinkAntennaInfo.WriteXML(firstSecondNode.ChildNodes[0]) : bReturnVal;
            bReturnVal = (bReturnVal == true) ? m_RXLinkAntennaInfo.WriteXML(firstSecondNode.ChildNodes[0]) : bReturnVal;
            bReturnVal = (bReturnVal == true) ? m_LinkReceiverInfo.WriteXML(firstSecondNode.ChildNodes[0]) : bReturnVal;
            bReturnVal = (bReturnVal == true) ? m_MeasAnalysisInfo.WriteXML(firstSecondNode.ChildNodes[0]) : bReturnVal;
            return bReturnVal;
        }
        #endregion

        #region Members

        /// <summary>
        /// Set by the first ID assignment so that m_OriginalName is captured only once.
        /// </summary>
        private bool m_bSetOriginalName = false;
        /// <summary>The original name of this EntityType</summary>
        private string m_OriginalName = "";

        private bool m_bHasTheFocus = false;
        /// <summary>
        /// Single store for name, position, elevation, elevation type and OtherInfo; no member of
        /// this class replaces it after construction.
        /// </summary>
        private BaseStationInfo m_BaseStationInfo = new BaseStationInfo();
        private ChannelInfo m_ChannelInfo = new ChannelInfo();
        /// <summary>
        /// TX and RX antennas are separate objects, so setting one height does not change the
        /// other.
        /// </summary>
        private LinkAntennaInfo m_TXLinkAntennaInfo = new LinkAntennaInfo();
        private LinkAntennaInfo m_RXLinkAntennaInfo = new LinkAntennaInfo();
        private LinkReceiverInfo m_LinkReceiverInfo = new LinkReceiverInfo();
        private MeasAnalysisInfo m_MeasAnalysisInfo = new MeasAnalysisInfo();

        private string m_LinkSiteId = "";
        private string _LockedSiteName = "";
        /// <summary>
        /// Defaults used until a value is set or read: frequency 870.0, propagation group 1, study
        /// point spacing 0.1.
        /// </summary>
        private double m_Frequency = 870.0;
        private UInt32 m_PropagationGroup = 1;
        private double m_StudyPointSpacing = 0.100000;
        /// <summary>
        /// A new site starts with no MIMO, so HasMimo returns false until the setting is changed.
        /// </summary>
        private MimoInfo.TypeAndSizeType _MIMO_TypeAndSize = MimoInfo.TypeAndSizeType.MIMO_NONE;
        private bool _bUseAMODTable = false;
        private string _AMOD_TableName = "Global Table";

        #endregion
    }
}
