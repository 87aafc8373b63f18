/*
 * Exposes one end of a radio link record, and separately an OFDM settings record, as flat get/set
 * properties. LinkInfoFlattened keeps the whole link pair in m_LinkInfo and points m_Link at the
 * end chosen by direction, either in the three-argument constructor or in SetDataFromTemplateXML.
 * Nearly every property then reads or writes a field of that end, converting units for height,
 * line length, gain and power, and property setters mark ObjectState as Updated after writing.
 * Several string getters fill an empty value from a shared static name list, so those lists must
 * be loaded before the getters are read. XML copy, update and write calls go to the selected end
 * only.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ALLATIA.Core;

namespace ALLATIA.Core.Flattened
{
    /// <summary>
    /// Presents one end (FIRST or SECOND) of a Link.LinkInfo as properties. m_LinkInfo holds both
    /// ends, so parent-name and link-ID operations can reach the pair, while m_Link is the end that
    /// all other properties act on.
    /// </summary>
    public class LinkInfoFlattened : CoordSysFlattened
    {
        public Link.LinkSiteInfo GetLinkSiteInfo()
        {
            return this.m_Link;
        }

        public string GetOriginalName()
        {
            return this.m_Link.GetOriginalName();
        }

        /// <summary>
        /// FIRST selects LinkInfo.First and SECOND selects LinkInfo.Second, both in the
        /// three-argument constructor and in SetDataFromTemplateXML.
        /// </summary>
        public enum LinkDirType
        {
            FIRST = 0,
            SECOND = 1
        }

        /// <summary>
        /// Starts as its own fresh object, separate from the ends inside m_LinkInfo. It becomes one
        /// of those ends only after the three-argument constructor or SetDataFromTemplateXML runs,
        /// so edits made before then are not made through m_LinkInfo.
        /// </summary>
        private Link.LinkSiteInfo m_Link = new Link.LinkSiteInfo();
        private Link.LinkInfo m_LinkInfo = new Link.LinkInfo();
        /// <summary>
        /// Assigned only by the three-argument constructor; in every other case it keeps its
        /// default, FIRST (value 0).
        /// </summary>
        private LinkDirType m_LinkDirType;
        /// <summary>
        /// Records the first parent name that NameOfParentSite accepts. m_bSetOriginalNameOfParent
        /// then blocks any later change, so this keeps the first value even after later renames.
        /// </summary>
        private string m_OriginalNameOfParent = "";
        private bool m_bSetOriginalNameOfParent = false;

        public LinkDirType GetLinkDir()
        {
            return this.m_LinkDirType;
        }

        /// <summary>
        /// Loads both ends from the template into the existing m_LinkInfo, and only then picks
        /// m_Link from it. Because the pick follows the load, m_Link refers to whichever end object
        /// the load left in First or Second. The stored direction in m_LinkDirType is not changed
        /// here.
        /// </summary>
        public void SetDataFromTemplateXML(string templateXML, LinkDirType linkType)
        {
            this.m_LinkInfo.SetDataFromTemplate(templateXML);
            if (linkType == LinkDirType.FIRST)
            {
                this.m_Link = this.m_LinkInfo.First;
            }
            else
            {
                this.m_Link = this.m_LinkInfo.Second;
            }
        }

        /// <summary>
        /// Static, so one list is shared by every instance. PropagationModelName treats position i
        /// as propagation group i + 1, which means the list order must match the group numbering.
        /// </summary>
        public static List<string> PropagationModelNames = new List<string>();

        /// <summary>
        /// Shared lists whose first entries the matching type getters below use as a default when
        /// the stored type is empty. An empty list leaves the empty string in place.
        /// </summary>
        public static List<string> ReceiveAntennaTypeNames = new List<string>();
        public static List<string> ReceiveTransmitterLineTypeNames = new List<string>();
        public static List<string> ReceiveTransmitterTypeNames = new List<string>();

        public static List<string> TransmitAntennaTypeNames = new List<string>();
        public static List<string> TransmitTransmitterLineTypeNames = new List<string>();
        public static List<string> TransmitTransmitterTypeNames = new List<string>();

        /// <summary>
        /// First entry is the default that ReliabilityMethod fills in when no reliability name is
        /// stored.
        /// </summary>
        public static List<string> ReliabilityMethodNames = new List<string>();

        /// <summary>
        /// Leaves m_Link and m_LinkInfo as the separate objects created by the field initializers.
        /// </summary>
        public LinkInfoFlattened()
        {
            
        }

        public LinkInfoFlattened(string specialData)
        {

        }
        /// <summary>
        /// Records the direction and the pair, and selects m_Link from the pair at once. This is
        /// the only constructor that sets m_LinkDirType.
        /// </summary>
        public LinkInfoFlattened(Link.LinkInfo linkInfo, LinkInfoFlattened.LinkDirType linkType)
        {
            m_LinkDirType = linkType;
            m_LinkInfo = linkInfo;
            m_Link = linkType == LinkDirType.FIRST ? linkInfo.First : linkInfo.Second;
        }

        public Link.LinkInfo GetLinkInfo()
        {
            return this.m_LinkInfo;
        }

        public string GetOriginalNameOfParent()
        {
            return this.m_OriginalNameOfParent;
        }

        /// <summary>
        /// The getter returns the pair's ID as computed by m_LinkInfo.GetLinkID. The setter needs
        /// exactly one hyphen with text on both sides. For example, "North-South" sets First.ID to
        /// "North" and Second.ID to "South". "North-" (empty second piece) and "A-B-C" (three
        /// pieces) are refused with a warning, and neither the IDs nor ObjectState change.
        /// </summary>
        public string NameOfParentSite
        {
            get { return this.m_LinkInfo.GetLinkID(); }
            set {
                char[] delimiters = { '-' };
                string[] namePieces = value.Split(delimiters);
                if ((namePieces.Length != 2) || (namePieces[0].Length == 0) || (namePieces[1].Length == 0))
                {
                    MessageBox.Show("The Parent name is not valid.  The name requires a hyphen '-' between two names.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                this.m_LinkInfo.First.ID = namePieces[0];
                this.m_LinkInfo.Second.ID = namePieces[1];
                // Only the first accepted name is kept as the original. Later accepted names still
                // update both IDs and mark the object Updated, but they leave
                // m_OriginalNameOfParent alone.
                if (!this.m_bSetOriginalNameOfParent)
                {
                    this.m_OriginalNameOfParent = value;
                    this.m_bSetOriginalNameOfParent = true;
                }
                this.ObjectState = ObjectStateType.Updated;
            }
        }

        public string Name
        {
            get { return this.m_Link.Name; }
            set
            {
                // A null or empty name is refused with a warning, which leaves both the name and
                // ObjectState unchanged. A name made only of spaces is accepted.
                if ((value == null) || ("" == value))
                {
                    MessageBox.Show("The Link Name is not valid.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                this.m_Link.Name = value;
                this.ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Writes the same field as the Name setter, but skips the empty check and does not mark
        /// the object Updated.
        /// </summary>
        public void SetSiteName(string siteName)
        {
            this.m_Link.Name = siteName;
        }

        public string GetSiteName()
        {
            return this.m_Link.Name;
        }

        public string GetLinkID()
        {
            return this.m_LinkInfo.GetLinkID();
        }

        /// <summary>
        /// From here on, property setters write straight into m_Link and then set ObjectState to
        /// Updated, so the object reports itself as changed.
        /// </summary>
        public double Frequency
        {
            get { return this.m_Link.Frequency; }
            set { this.m_Link.Frequency = value; this.ObjectState = ObjectStateType.Updated; }
        }

        /// <summary>
        /// These overrides give CoordSysFlattened its coordinate storage. Latitude and longitude
        /// pass through unconverted, unlike elevation below.
        /// </summary>
        protected override void SetLatitude(double latitude) 
        {
            this.m_Link.Latitude = latitude; this.ObjectState = ObjectStateType.Updated; 
        }
        protected override double GetLatitude() { return this.m_Link.Latitude; }
        protected override void SetLongitude(double longitude) 
        {
            this.m_Link.Longitude = longitude; this.ObjectState = ObjectStateType.Updated; 
        }
        protected override double GetLongitude() { return this.m_Link.Longitude; }
        /// <summary>
        /// Converts on every access: the getter multiplies the stored value by CALC_M_FT and the
        /// setter multiplies the input by CALC_FT_M, so m_Link keeps the other unit. A value
        /// round-trips only as exactly as the two constants are reciprocals of each other.
        /// </summary>
        public double Elevation
        {
            get { return this.m_Link.Elevation * MapPrefInfo.CALC_M_FT; }
            set { this.m_Link.Elevation = value * MapPrefInfo.CALC_FT_M; this.ObjectState = ObjectStateType.Updated;}
        }

        public double StudyPointSpacing
        {
            get { return m_Link.StudyPointSpacing; }
            set { m_Link.StudyPointSpacing = value; this.ObjectState = ObjectStateType.Updated; }
        }

        public string PropagationModelName
        {
            // PropagationGroup is stored 1-based, so group 1 reads PropagationModelNames[0] and
            // group 3 reads PropagationModelNames[2].
            get { string propModelName = PropagationModelNames[(int)m_Link.PropagationGroup - 1];  return propModelName; }
            set
            {
                // Linear search for the first list entry equal to value; a match at index 2 stores
                // group 3. When nothing matches, the group keeps its old number, but the object is
                // still marked Updated below.
                for (uint i = 0; i < PropagationModelNames.Count; ++i)
                {
                    if (PropagationModelNames[(int)i] == value)
                    {
                        m_Link.PropagationGroup = i + 1;
                        break;
                    }
                }
                this.ObjectState = ObjectStateType.Updated;
            }
        }

        public bool IsFocus
        {
            get { return this.m_Link.Focus; }
            set { this.m_Link.Focus = value; this.ObjectState = ObjectStateType.Updated; }
        }

        public string AddressLine1
        {
            get { return this.m_Link.OtherInfo.AddressLine1; }
            set { this.m_Link.OtherInfo.AddressLine1 = value; this.ObjectState = ObjectStateType.Updated; }
        }
        public string AddressLine2
        {
            get { return this.m_Link.OtherInfo.AddressLine2; }
            set { this.m_Link.OtherInfo.AddressLine2 = value; this.ObjectState = ObjectStateType.Updated; }
        }

        public string AddressLine3
        {
            get { return this.m_Link.OtherInfo.AddressLine3; }
            set { this.m_Link.OtherInfo.AddressLine3 = value; this.ObjectState = ObjectStateType.Updated; }
        }

        public string Owner
        {
            get { return this.m_Link.OtherInfo.Owner; }
            set { this.m_Link.OtherInfo.Owner = value; this.ObjectState = ObjectStateType.Updated; }
        }

        public string Telephone
        {
            get { return this.m_Link.OtherInfo.Telephone; }
            set { this.m_Link.OtherInfo.Telephone = value; this.ObjectState = ObjectStateType.Updated; }
        }

        public string TowerNumber
        {
            get { return this.m_Link.OtherInfo.TowerNumber; }
            set { this.m_Link.OtherInfo.TowerNumber = value; this.ObjectState = ObjectStateType.Updated; }
        }

        public string DCC
        {
            get { return this.m_Link.ChannelInfo.Dcc; }
            set { this.m_Link.ChannelInfo.Dcc = value; this.ObjectState = ObjectStateType.Updated; }
        }

        public string LockStatus
        {
            get { return this.m_Link.ChannelInfo.LockStatus; }
            set { this.m_Link.ChannelInfo.LockStatus = value; this.ObjectState = ObjectStateType.Updated; }
        }

        public UInt32 NumberOfAssignableDownlinkChannels
        {
            get { return this.m_Link.ChannelInfo.NumberOfAssignableDownlinkChannels; }
            set { this.m_Link.ChannelInfo.NumberOfAssignableDownlinkChannels = value; this.ObjectState = ObjectStateType.Updated; }
        }

        public UInt32 NumberOfAssignableUplinkChannels
        {
            get { return this.m_Link.ChannelInfo.NumberOfAssignableUplinkChannels; }
            set { this.m_Link.ChannelInfo.NumberOfAssignableUplinkChannels = value; this.ObjectState = ObjectStateType.Updated; }
        }

        /// <summary>
        /// Read-only. The count comes from ChannelInfo.GetNumberOfAssignedChannels on each read, so
        /// there is no setter and no state change.
        /// </summary>
        public UInt32 NumberOfAssignedChannels
        {
            get { return this.m_Link.ChannelInfo.GetNumberOfAssignedChannels(); }
        }

        /// <summary>
        /// Goes through ChannelInfo's GetSATType and SetSATType rather than a field, so any mapping
        /// between text and the stored SAT value happens there.
        /// </summary>
        public string SAT
        {
            get { return this.m_Link.ChannelInfo.GetSATType(); }
            set { this.m_Link.ChannelInfo.SetSATType(value); this.ObjectState = ObjectStateType.Updated; }
        }
        public bool UseAMODTable
        {
            get { return this.m_Link.UseAmodTable; }
            set { this.m_Link.UseAmodTable = value; this.ObjectState = ObjectStateType.Updated; }
        }

        public string AMODTable
        {
            get { return this.m_Link.AmodTableName; }
            set { this.m_Link.AmodTableName = value; this.ObjectState = ObjectStateType.Updated; }
        }

        public string MIMOTable
        {
            get { return this.m_Link.MimoTypeAndSize; }
            set { this.m_Link.MimoTypeAndSize = value; this.ObjectState = ObjectStateType.Updated; }
        }

        /// <summary>
        /// Displayed gain is the stored gain minus DBI_TO_DBD, and the setter stores the input plus
        /// DBD_TO_DBI. If both constants equal c, setting 10 stores 10 + c and reading subtracts c
        /// to give back 10.
        /// </summary>
        public double ReceiveAntennaGain
        {
            get { return this.m_Link.RXLinkAntennaInfo.AntennaGain - MapPrefInfo.DBI_TO_DBD; }
            set { this.m_Link.RXLinkAntennaInfo.AntennaGain = value + MapPrefInfo.DBD_TO_DBI; this.ObjectState = ObjectStateType.Updated; }
        }
        /// <summary>
        /// Uses the same pair of length constants as Elevation, applied to the receive antenna
        /// height.
        /// </summary>
        public double ReceiveAntennaHeight
        {
            get { return this.m_Link.RXLinkAntennaInfo.AntennaHeight * MapPrefInfo.CALC_M_FT; }
            set { this.m_Link.RXLinkAntennaInfo.AntennaHeight = value = value * MapPrefInfo.CALC_FT_M; this.ObjectState = ObjectStateType.Updated; }
        }
        public string ReceiveAntennaPatternFilename
        {
            get { return this.m_Link.RXLinkAntennaInfo.AntennaPatternFilename; }
            set { this.m_Link.RXLinkAntennaInfo.AntennaPatternFilename = value; this.ObjectState = ObjectStateType.Updated; }
        }

        /// <summary>
        /// When no antenna type is stored, the getter writes the first ReceiveAntennaTypeNames
        /// entry into m_Link and returns it. Because that write happens inside the getter, reading
        /// can change m_Link without marking the object Updated. With an empty list, the empty
        /// string is returned.
        /// </summary>
        public string ReceiveAntennaType
        {
            get {
                if (this.m_Link.RXLinkAntennaInfo.AntennaType == "")
                {
                    if (ReceiveAntennaTypeNames.Count > 0)
                    {
                        this.m_Link.RXLinkAntennaInfo.AntennaType = ReceiveAntennaTypeNames[0];
                    }
                }
                return this.m_Link.RXLinkAntennaInfo.AntennaType; }
            set { this.m_Link.RXLinkAntennaInfo.AntennaType = value; this.ObjectState = ObjectStateType.Updated; }
        }
        public double ReceiveAzimuthOrientation
        {
            get { return this.m_Link.RXLinkAntennaInfo.AzOrient; }
            set { this.m_Link.RXLinkAntennaInfo.AzOrient = value; this.ObjectState = ObjectStateType.Updated; }
        }
        public double ReceiveBeamTilt
        {
            get { return this.m_Link.RXLinkAntennaInfo.BeamTilt; }
            set { this.m_Link.RXLinkAntennaInfo.BeamTilt = value; this.ObjectState = ObjectStateType.Updated; }
        }

        public double ReceiveBeamTiltAzimuth
        {
            get { return this.m_Link.RXLinkAntennaInfo.BeamTiltAz; }
            set { this.m_Link.RXLinkAntennaInfo.BeamTiltAz = value; this.ObjectState = ObjectStateType.Updated; }
        }
        public double ReceiveCrossPolRejection
        {
            get { return this.m_Link.RXLinkAntennaInfo.CrossPolarizationRejection; }
            set { this.m_Link.RXLinkAntennaInfo.CrossPolarizationRejection = value; this.ObjectState = ObjectStateType.Updated; }
        }
        public string ReceiveAntennaPattern
        {
            get { return this.m_Link.RXLinkAntennaInfo.AntennaPattern; }
            set { this.m_Link.RXLinkAntennaInfo.AntennaPattern = value; this.ObjectState = ObjectStateType.Updated; }
        }
        public double ReceiveMiscSystemLoss
        {
            get { return this.m_Link.RXLinkAntennaInfo.MiscSystemLosses; }
            set { this.m_Link.RXLinkAntennaInfo.MiscSystemLosses = value; this.ObjectState = ObjectStateType.Updated; }
        }
        public double ReceiveMultiplexerLoss
        {
            get { return this.m_Link.RXLinkAntennaInfo.MultiplexerLoss; }
            set { this.m_Link.RXLinkAntennaInfo.MultiplexerLoss = value; this.ObjectState = ObjectStateType.Updated; }
        }
        public double ReceiveRadomeLoss
        {
            get { return this.m_Link.RXLinkAntennaInfo.RadomeLoss; }
            set { this.m_Link.RXLinkAntennaInfo.RadomeLoss = value; this.ObjectState = ObjectStateType.Updated; }
        }
        /// <summary>
        /// Stored length is converted with the same constants as Elevation: CALC_M_FT on read and
        /// CALC_FT_M on write.
        /// </summary>
        public double ReceiveTransmissionLineLength
        {
            get { return this.m_Link.RXLinkAntennaInfo.TransLineLength * MapPrefInfo.CALC_M_FT; }
            set { this.m_Link.RXLinkAntennaInfo.TransLineLength = value * MapPrefInfo.CALC_FT_M; this.ObjectState = ObjectStateType.Updated; }
        }
        public double ReceiveTransmissionLineLoss
        {
            get { return this.m_Link.RXLinkAntennaInfo.TransLineLoss; }
            set { this.m_Link.RXLinkAntennaInfo.TransLineLoss = value; this.ObjectState = ObjectStateType.Updated; }
        }
        /// <summary>
        /// Same fill-on-read default as ReceiveAntennaType, taken from
        /// ReceiveTransmitterLineTypeNames.
        /// </summary>
        public string ReceiveTransmissionLineType
        {
            get {
                if (this.m_Link.RXLinkAntennaInfo.TransLineType == "")
                {
                    if (ReceiveTransmitterLineTypeNames.Count > 0)
                    {
                        this.m_Link.RXLinkAntennaInfo.TransLineType = ReceiveTransmitterLineTypeNames[0];
                    }
                }
                return this.m_Link.RXLinkAntennaInfo.TransLineType; }
            set { this.m_Link.RXLinkAntennaInfo.TransLineType = value; this.ObjectState = ObjectStateType.Updated; }
        }
        /// <summary>
        /// Same fill-on-read default, taken from ReceiveTransmitterTypeNames. It writes TxRxType on
        /// the receive antenna info, which is separate from the transmit side's TxRxType.
        /// </summary>
        public string ReceiveReceiverType
        {
            get
            {
                if (this.m_Link.RXLinkAntennaInfo.TxRxType == "")
                {
                    if (ReceiveTransmitterTypeNames.Count > 0)
                    {
                        this.m_Link.RXLinkAntennaInfo.TxRxType = ReceiveTransmitterTypeNames[0];
                    }
                }
                return this.m_Link.RXLinkAntennaInfo.TxRxType;
            }
            set { this.m_Link.RXLinkAntennaInfo.TxRxType = value; this.ObjectState = ObjectStateType.Updated; }
        }
        public bool ReceiveTransmitterUseAntennaType
        {
            get { return this.m_Link.RXLinkAntennaInfo.UseAntennaType; }
            set { this.m_Link.RXLinkAntennaInfo.UseAntennaType = value; this.ObjectState = ObjectStateType.Updated; }
        }

        public bool UseReceiveReceiverTypeDb
        {
            get { return this.m_Link.RXLinkAntennaInfo.UseTxRxTypeDb; }
            set { this.m_Link.RXLinkAntennaInfo.UseTxRxTypeDb = value; this.ObjectState = ObjectStateType.Updated; }
        }

        /// <summary>
        /// Same dBi/dBd offset pair as ReceiveAntennaGain, applied to the transmit antenna.
        /// </summary>
        public double TransmitAntennaGain
        {
            get { return this.m_Link.TXLinkAntennaInfo.AntennaGain - MapPrefInfo.DBI_TO_DBD; }
            set { this.m_Link.TXLinkAntennaInfo.AntennaGain = value + MapPrefInfo.DBD_TO_DBI; this.ObjectState = ObjectStateType.Updated; }
        }
        /// <summary>
        /// Same length conversion as ReceiveAntennaHeight, applied to the transmit antenna height.
        /// </summary>
        public double TransmitAntennaHeight
        {
            get { return this.m_Link.TXLinkAntennaInfo.AntennaHeight * MapPrefInfo.CALC_M_FT; }
            set { this.m_Link.TXLinkAntennaInfo.AntennaHeight = value * MapPrefInfo.CALC_FT_M; this.ObjectState = ObjectStateType.Updated; }
        }
        public string TransmitAntennaPatternFilename
        {
            get { return this.m_Link.TXLinkAntennaInfo.AntennaPatternFilename; }
            set { this.m_Link.TXLinkAntennaInfo.AntennaPatternFilename = value; this.ObjectState = ObjectStateType.Updated; }
        }
        /// <summary>
        /// Same fill-on-read default as ReceiveAntennaType, taken from TransmitAntennaTypeNames.
        /// Reading it can therefore change the stored type without marking the object Updated.
        /// </summary>
        public string TransmitAntennaType
        {
            get {
                if (this.m_Link.TXLinkAntennaInfo.AntennaType == "")
                {
                    if (TransmitAntennaTypeNames.Count > 0)
                    {
                        this.m_Link.TXLinkAntennaInfo.AntennaType = TransmitAntennaTypeNames[0];
                    }
                }
                return this.m_Link.TXLinkAntennaInfo.AntennaType; }
            set { this.m_Link.TXLinkAntennaInfo.AntennaType = value; this.ObjectState = ObjectStateType.Updated; }
        }
        public double TransmitAzimuthOrientation
        {
            get { return this.m_Link.TXLinkAntennaInfo.AzOrient; }
            set { this.m_Link.TXLinkAntennaInfo.AzOrient = value; this.ObjectState = ObjectStateType.Updated; }
        }
        public double TransmitBeamTilt
        {
            get { return this.m_Link.TXLinkAntennaInfo.BeamTilt; }
            set { this.m_Link.TXLinkAntennaInfo.BeamTilt = value; this.ObjectState = ObjectStateType.Updated; }
        }

        public double TransmitBeamTiltAzimuth
        {
            get { return this.m_Link.TXLinkAntennaInfo.BeamTiltAz; }
            set { this.m_Link.TXLinkAntennaInfo.BeamTiltAz = value; this.ObjectState = ObjectStateType.Updated; }
        }

        public double TransmitCrossPolAttenuation
        {
            get { return this.m_Link.TXLinkAntennaInfo.CrossPolarizationRejection; }
            set { this.m_Link.TXLinkAntennaInfo.CrossPolarizationRejection = value; this.ObjectState = ObjectStateType.Updated; }
        }

        public string TransmitAntennaPattern
        {
            get { return this.m_Link.TXLinkAntennaInfo.AntennaPattern; }
            set { this.m_Link.TXLinkAntennaInfo.AntennaPattern = value; this.ObjectState = ObjectStateType.Updated; }
        }

        /// <summary>
        /// Power is converted through MapPrefInfo using the current PowerDisplayUnits on every read
        /// and write. Changing the display units therefore changes what the getter returns without
        /// touching the value in m_Link.
        /// </summary>
        public double TransmitMinTransmitterPowerPerChannel
        {
            get { return MapPrefInfo.GetDisplayPower(MapPrefInfo.PowerDisplayUnits, this.m_Link.TXLinkAntennaInfo.MinTransmitPowerPerChannel); }
            set { this.m_Link.TXLinkAntennaInfo.MinTransmitPowerPerChannel = MapPrefInfo.ConvertFromPowerDisplayUnits(MapPrefInfo.PowerDisplayUnits, value); this.ObjectState = ObjectStateType.Updated; }
        }
        /// <summary>
        /// Converted the same way as the minimum power, using whatever display units are current at
        /// the moment of each access.
        /// </summary>
        public double TransmitMaxTransmitterPowerPerChannel
        {
            get { return MapPrefInfo.GetDisplayPower(MapPrefInfo.PowerDisplayUnits, this.m_Link.TXLinkAntennaInfo.MaxTransmitPowerPerChannel); }
            set { this.m_Link.TXLinkAntennaInfo.MaxTransmitPowerPerChannel = MapPrefInfo.ConvertFromPowerDisplayUnits(MapPrefInfo.PowerDisplayUnits, value); this.ObjectState = ObjectStateType.Updated; }
        }

        public double TransmitMiscSystemLoss
        {
            get { return this.m_Link.TXLinkAntennaInfo.MiscSystemLosses; }
            set { this.m_Link.TXLinkAntennaInfo.MiscSystemLosses = value; this.ObjectState = ObjectStateType.Updated; }
        }
        public double TransmitMultiplexerLoss
        {
            get { return this.m_Link.TXLinkAntennaInfo.MultiplexerLoss; }
            set { this.m_Link.TXLinkAntennaInfo.MultiplexerLoss = value; this.ObjectState = ObjectStateType.Updated;}
        }
        public string TransmitPolarization
        {
            get { return this.m_Link.TXLinkAntennaInfo.Polarization; }
            set { this.m_Link.TXLinkAntennaInfo.Polarization = value; this.ObjectState = ObjectStateType.Updated; }
        }
        public UInt32 TransmitPowerSpectralDensityFileCode
        {
            get { return this.m_Link.TXLinkAntennaInfo.PowerSpectralDensityFileCode; }
            set { this.m_Link.TXLinkAntennaInfo.PowerSpectralDensityFileCode = value; this.ObjectState = ObjectStateType.Updated; }
        }
        public double TransmitRadomeLoss
        {
            get { return this.m_Link.TXLinkAntennaInfo.RadomeLoss; }
            set { this.m_Link.TXLinkAntennaInfo.RadomeLoss = value; this.ObjectState = ObjectStateType.Updated; }
        }
        /// <summary>
        /// Converted with CALC_M_FT on read and CALC_FT_M on write, like the receive line length.
        /// </summary>
        public double TransmitTransmissionLineLength
        {
            get { return this.m_Link.TXLinkAntennaInfo.TransLineLength * MapPrefInfo.CALC_M_FT; }
            set { this.m_Link.TXLinkAntennaInfo.TransLineLength = value * MapPrefInfo.CALC_FT_M; this.ObjectState = ObjectStateType.Updated; }
        }
        public double TransmitTransmissionLineLoss
        {
            get { return this.m_Link.TXLinkAntennaInfo.TransLineLoss; }
            set { this.m_Link.TXLinkAntennaInfo.TransLineLoss = value; this.ObjectState = ObjectStateType.Updated; }
        }
        /// <summary>
        /// Same fill-on-read default, taken from TransmitTransmitterLineTypeNames when the stored
        /// line type is empty.
        /// </summary>
        public string TransmitTransmissionLineType
        {
            get {
                if (m_Link.TXLinkAntennaInfo.TransLineType == "")
                {
                    if (TransmitTransmitterLineTypeNames.Count > 0)
                    {
                        m_Link.TXLinkAntennaInfo.TransLineType = TransmitTransmitterLineTypeNames[0];
                    }
                }
                return m_Link.TXLinkAntennaInfo.TransLineType; }
            set { m_Link.TXLinkAntennaInfo.TransLineType = value; this.ObjectState = ObjectStateType.Updated; }
        }
        /// <summary>
        /// Same fill-on-read default, taken from TransmitTransmitterTypeNames. It writes only the
        /// transmit antenna info's TxRxType.
        /// </summary>
        public string TransmitTransmitterType
        {
            get
            {
                if (this.m_Link.TXLinkAntennaInfo.TxRxType == "")
                {
                    if (TransmitTransmitterTypeNames.Count > 0)
                    {
                        this.m_Link.TXLinkAntennaInfo.TxRxType = TransmitTransmitterTypeNames[0];
                    }
                }
                return this.m_Link.TXLinkAntennaInfo.TxRxType;
            }
            set { this.m_Link.TXLinkAntennaInfo.TxRxType = value; this.ObjectState = ObjectStateType.Updated; }
        }
        public bool TransmitTransmitterUseAntennaType
        {
            get { return this.m_Link.TXLinkAntennaInfo.UseAntennaType; }
            set { this.m_Link.TXLinkAntennaInfo.UseAntennaType = value; this.ObjectState = ObjectStateType.Updated; }
        }

        public bool UseTransmitTransmitterTypeDb
        {
            get { return this.m_Link.TXLinkAntennaInfo.UseTxRxTypeDb; }
            set { this.m_Link.TXLinkAntennaInfo.UseTxRxTypeDb = value; this.ObjectState = ObjectStateType.Updated; }
        }

        /// <summary>
        /// The receiver settings from here to SystemNoiseFigure and DiversitySpacing pass through
        /// LinkReceiverInfo with no unit conversion.
        /// </summary>
        public string DiversityType
        {
            get { return this.m_Link.LinkReceiverInfo.DiversityType; }
            set { this.m_Link.LinkReceiverInfo.DiversityType = value; this.ObjectState = ObjectStateType.Updated; }
        }
        public double EffNoiseBandwidth
        {
            get { return this.m_Link.LinkReceiverInfo.EffNoiseBandwidth; }
            set { this.m_Link.LinkReceiverInfo.EffNoiseBandwidth = value; this.ObjectState = ObjectStateType.Updated; }
        }
        public double RequiredServiceCinRatio
        {
            get { return m_Link.LinkReceiverInfo.RequiredServiceCIN_Ratio; }
            set { m_Link.LinkReceiverInfo.RequiredServiceCIN_Ratio = value; this.ObjectState = ObjectStateType.Updated; }
        }
        public int FilterFileCode
        {
            get { return m_Link.LinkReceiverInfo.FilterFileCode; }
            set { m_Link.LinkReceiverInfo.FilterFileCode = value; this.ObjectState = ObjectStateType.Updated; }
        }
        public double EffectiveDiversityGain
        {
            get { return m_Link.LinkReceiverInfo.EffectiveDiversityGain; }
            set { m_Link.LinkReceiverInfo.EffectiveDiversityGain = value; this.ObjectState = ObjectStateType.Updated; }
        }
        /// <summary>
        /// Same fill-on-read default, taken from ReliabilityMethodNames. Reading can store the
        /// first method name in LinkReceiverInfo without marking the object Updated.
        /// </summary>
        public string ReliabilityMethod
        {
            get
            {
                if (m_Link.LinkReceiverInfo.LinkReliabilityName == "")
                {
                    if (ReliabilityMethodNames.Count > 0)
                    {
                        m_Link.LinkReceiverInfo.LinkReliabilityName = ReliabilityMethodNames[0];
                    }
                }
                return m_Link.LinkReceiverInfo.LinkReliabilityName;
            }
            set { m_Link.LinkReceiverInfo.LinkReliabilityName = value; this.ObjectState = ObjectStateType.Updated; }
        }
        public double SystemNoiseFigure
        {
            get { return m_Link.LinkReceiverInfo.SystemNoiseFigure; }
            set { m_Link.LinkReceiverInfo.SystemNoiseFigure = value; this.ObjectState = ObjectStateType.Updated; }
        }
        public double AdjacentChannelRejection
        {
            get { return m_Link.LinkReceiverInfo.AdjacentChannelRejection; }
            set { m_Link.LinkReceiverInfo.AdjacentChannelRejection = value; this.ObjectState = ObjectStateType.Updated; }
        }
        public double DiversitySpacing
        {
            get { return m_Link.LinkReceiverInfo.DiversitySpacing; }
            set { m_Link.LinkReceiverInfo.DiversitySpacing = value; this.ObjectState = ObjectStateType.Updated; }
        }
        public string MeasurementAnalysisDataFilename
        {
            get { return m_Link.MeasAnalysisInfo.DataFileName; }
            set { m_Link.MeasAnalysisInfo.DataFileName = value; this.ObjectState = ObjectStateType.Updated; }
        }

        /// <summary>
        /// Uses MeasAnalysisInfo's GetDataFileType and SetDataFileType methods rather than a field,
        /// unlike DataFileName above.
        /// </summary>
        public string MeasurementAnalysisDatafileType
        {
            get { return m_Link.MeasAnalysisInfo.GetDataFileType(); }
            set { m_Link.MeasAnalysisInfo.SetDataFileType(value); this.ObjectState = ObjectStateType.Updated; }
        }

        public string GetLinkGUID()
        {
            return this.m_Link.GetGUID();
        }

        /// <summary>
        /// Fills the selected end from baseNode and returns Copy's own result. Any exception is
        /// shown in an error box and turned into false, so callers get one failure signal either
        /// way.
        /// </summary>
        public bool CopyRow(System.Xml.XmlNode baseNode)
        {
            try
            {
                return m_Link.Copy(baseNode);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Data read XML error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return (false);
        }

        /// <summary>
        /// Writes the selected end's values into an existing node. It returns false only when
        /// m_Link.UpdateXML throws, after showing the exception text; otherwise it returns true.
        /// </summary>
        public override bool UpdateXML(System.Xml.XmlNode linkSiteNode)
        {
            try
            {
                m_Link.UpdateXML(linkSiteNode);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Data write XML error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return (false);
            }
            return (true);
        }

        /// <summary>
        /// Unlike CopyRow and UpdateXML, there is no try block, so exceptions from m_Link.WriteXML
        /// reach the caller. Only the selected end is written, not the other end held in
        /// m_LinkInfo.
        /// </summary>
        public override bool WriteXML(System.Xml.XmlNode linkDataNode)
        {
            return m_Link.WriteXML(linkDataNode);
        }
    }

    /// <summary>
    /// Exposes one SystemInfo.OFDMInfo record as properties. Every setter writes the field and then
    /// marks the object Updated, with no conversion or validation.
    /// </summary>
    public class OFDMInfoFlattened : ALLATIABaseObject
    {
        /// <summary>
        /// Created with the wrapper, and every property below reads and writes this one record.
        /// </summary>
        private ALLATIA.Core.SystemInfo.OFDMInfo _OFDMData = new SystemInfo.OFDMInfo();

        /// <summary>
        /// Uses OFDMInfo's own ModType and CodingRateType enums, so values are passed through
        /// without mapping to text.
        /// </summary>
        public ALLATIA.Core.SystemInfo.OFDMInfo.ModType ModulationType
        {
            get { return _OFDMData.ModulationType; }
            set { _OFDMData.ModulationType = value; this.ObjectState = ObjectStateType.Updated; }
        }

        public ALLATIA.Core.SystemInfo.OFDMInfo.CodingRateType CodingRate
        {
            get { return _OFDMData.CodingRate; }
            set { _OFDMData.CodingRate = value; this.ObjectState = ObjectStateType.Updated; }
        }

        public bool Active
        {
            get { return _OFDMData.Active; }
            set { _OFDMData.Active = value; this.ObjectState = ObjectStateType.Updated; }
        }

        public double RequiredCIN
        {
            get { return _OFDMData.RequiredCIN; }
            set { _OFDMData.RequiredCIN = value; this.ObjectState = ObjectStateType.Updated; }
        }

        public double NetUserMbps
        {
            get { return _OFDMData.NetUserMbps; }
            set { _OFDMData.NetUserMbps = value; this.ObjectState = ObjectStateType.Updated; }
        }

        public int WimaxRepeatRate
        {
            get { return _OFDMData.WimaxRepeatRate; }
            set { _OFDMData.WimaxRepeatRate = value; this.ObjectState = ObjectStateType.Updated; }
        }

        /// <summary>
        /// Direction flag stored on the record; like the other setters, it only writes the field
        /// and marks the object Updated.
        /// </summary>
        public bool IsUplink
        {
            get { return _OFDMData.IsUplink; }
            set { _OFDMData.IsUplink = value; this.ObjectState = ObjectStateType.Updated; }
        }
    }
}
