using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using ALLATIA.Core.Tx;
using ALLATIA.Util;

namespace ALLATIA.Core.Flattened
{
    /// <summary>
    /// Summary description for SectorInfoFlattened.
    /// 
    /// This object represents a flattened version of the hierarchical set of
    /// base station and sector information that is the base for a flattened representation
    /// used to show site and sector specifics in a single grid
    /// </summary>
    public class SectorInfoFlattened : CoordSysFlattened
    {
        // Storage of site information
        private BaseStationInfo m_Site = new BaseStationInfo();
        // Storage of tx information
        private TxInfo m_TxInfo = new TxInfo();

		/// <summary>
		/// Constructor of object
		/// </summary>
        public SectorInfoFlattened()
        {
		}

        /// <summary>
        /// Constructor for special object
        /// </summary>
        /// <param name="specialData">data to customize this one template entry</param>
        public SectorInfoFlattened(string specialData)
        {
            // Starts from the default site and sector and lets the template overwrite them.
            SetDataFromTemplateXML(specialData);
        }

        /// <summary>
        /// Constructor that initializes object based on input info
        /// </summary>
        /// <param name="baseInfo">base station info</param>
        /// <param name="txInfo">sector info</param>
		public SectorInfoFlattened( BaseStationInfo baseInfo, TxInfo txInfo )
		{
            m_Site = baseInfo;
            m_TxInfo = txInfo;
		}

        /// <summary>
        /// Gets the original name for sector, so when we swap names, you can still get original (child sector name, or parent base name)
        /// </summary>
        /// <returns>string that has the original name of the parent or child object</returns>
        public string GetOriginalName()
        {
            return this.m_TxInfo.GetOriginalName();
        }

        /// <summary>
        /// Storage of possible system names in a static list
        /// </summary>
        public static List<string> SystemNames = new List<string>();
        /// <summary>
        /// Storage of possible propagation model names in a static list
        /// </summary>
        public static List<string> PropagationModelNames = new List<string>();
        /// <summary>
        /// Storage of possible receive antenna types in a static list
        /// </summary>
        public static List<string> ReceiveAntennaTypeNames= new List<string>();
        /// <summary>
        /// Storage of possible receive transmitter line types in a static list
        /// </summary>
        public static List<string> ReceiveTransmitterLineTypeNames = new List<string>();
        /// <summary>
        /// Storage of possible receive receiver names in a static list
        /// </summary>
        public static List<string> ReceiveReceiverTypeNames = new List<string>();
        /// <summary>
        /// Storage of possible transmit antenna types in a static list
        /// </summary>
        public static List<string> TransmitAntennaTypeNames = new List<string>();
        /// <summary>
        /// Storage of possible transmit transmitter line types in a static list
        /// </summary>
        public static List<string> TransmitTransmitterLineTypeNames = new List<string>();
        /// <summary>
        /// Storage of possible transmit transmitter types in a static list
        /// </summary>
        public static List<string> TransmitTransmitterTypeNames = new List<string>();

        /// <summary>
        /// Parent site name (base name)
        /// </summary>
        public string NameOfParentSite
        {
            get
            {
                return m_Site.Name;
            }
            set
            {
                // An empty or null name is refused with a warning, and the name and row state stay
                // unchanged.
                if (value == null || "" == value)
                {
                    MessageBox.Show("The Parent site name is not valid.",
                                    "Warning",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                    return;
                }

                m_Site.Name = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// The id of the sector
        /// </summary>
        public string Id
        {
            get
            {
                return m_TxInfo.TxId;
            }
            set
            {
                // An empty or null ID is refused with a warning, and the ID and row state stay
                // unchanged.
                if ( value == null || "" == value )
                {
                    MessageBox.Show( "The Sector ID is not valid.",
                                        "Warning",
                                        MessageBoxButtons.OK,
										MessageBoxIcon.Warning );
                    return;
                }

                this.m_TxInfo.TxId = value;
                this.ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Latitude of site
        /// </summary>
        protected override void SetLatitude( double latitude )
        {
            m_Site.Latitude = latitude;
            ObjectState = ObjectStateType.Updated;
        }

        /// <summary>
        /// Gets the latitude of site
        /// </summary>
        /// <returns>site's latitude</returns>
        protected override double GetLatitude()
        {
            return m_Site.Latitude;
        }

        /// <summary>
        /// Sets the longitude of site
        /// </summary>
        /// <param name="longitude">site's longitude</param>
        protected override void SetLongitude( double longitude )
        {
            m_Site.Longitude = longitude;
            ObjectState = ObjectStateType.Updated;
		}

        /// <summary>
        /// Gets the longitude of site
        /// </summary>
        /// <returns>site's longitude</returns>
        protected override double GetLongitude()
        {
            return m_Site.Longitude;
        }

        /// <summary>
        /// gets the elevation of the site
        /// </summary>
        /// <returns>The ground elevation at the site, in meters relative to mean sea level</returns>
        public double GetElevation()
        {
            return m_Site.Elevation;
        }

        /// <summary>
        /// Sets the elevation of the site
        /// </summary>
        /// <param name="elevation">The ground elevation at the site, in meters relative to mean sea level</param>
        public void SetElevation(double elevation)
        {
            m_Site.Elevation = elevation;
            ObjectState = ObjectStateType.Updated;
        }

        /// <summary>
        /// The Frequency of the site
        /// </summary>
        public double Frequency
        {
            get
            {
                return m_TxInfo.Frequency;
            }
            set
            {
                m_TxInfo.Frequency = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Whether site is a repeater
        /// </summary>
        public bool Repeater
        {
            get
            {
                return m_TxInfo.HasRepeater;
            }
            set
            {
                m_TxInfo.HasRepeater = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Repeater type (0 = Booster, 1 = Multi carrier, 2 = Receiver Site, and 3 = Single carrier)
        /// </summary>
        public uint RepeaterType
        {
            get
            {
                return m_TxInfo.RptType;
            }
            set
            {
                m_TxInfo.RptType = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Repeater interference type (0 = Direct, 1 = Isolated, and 2 = Donor)
        /// </summary>
        public uint RepeaterInterferenceType
        {
            get
            {
                return m_TxInfo.RptInterfere;
            }
            set
            {
                m_TxInfo.RptInterfere = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Donor site
        /// </summary>
        public string Donor
        {
            get
            {
                return m_TxInfo.RepeaterOwner;
            }
            set
            {
                m_TxInfo.RepeaterOwner = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// repeater gain
        /// </summary>
        public double RepeaterGain
        {
            get
            {
                return m_TxInfo.RptGain;
            }
            set
            {
                m_TxInfo.RptGain = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// System type for site
        /// </summary>
        public string SystemType
        {
            get
            {
                // Convert index
                uint systemTypeIndex = m_TxInfo.System;

                // The stored system code skips two values in the list order. Stored 6 and 7 both
                // show as SystemNames[0], and codes above 7 drop by two, so stored 8 shows as
                // SystemNames[6] and stored 9 as SystemNames[7]. Codes 0 to 5 map straight across.
                if ((systemTypeIndex == 6) || (systemTypeIndex == 7))
                    systemTypeIndex = 0;
                else if (systemTypeIndex > 6)
                    systemTypeIndex = systemTypeIndex - 2;

                return SystemNames[ (int)systemTypeIndex ];
            }
            set
            {
                // A name that is not in SystemNames leaves the stored code unchanged, but the row
                // is still marked as updated below.
                for ( uint i = 0; i < SystemNames.Count; i++ )
                {
                    if ( SystemNames[ (int) i ] == value )
                    {
                        // This is the reverse of the getter's mapping. List index 6 is stored as 8
                        // and index 7 as 9. Nothing is ever written back as 6 or 7, so those two
                        // codes cannot survive a round trip through this property.
                        if (i >= 6)
                            i = i + 2;
                        m_TxInfo.System = i;
                        break;
                    }
                }
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Use AMOD table
        /// </summary>
        public bool UseAMODTable
        {
            get
            {
                return m_TxInfo.UseAmodTable;
            }
            set
            {
                m_TxInfo.UseAmodTable = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// AMOD Table being used
        /// </summary>
        public string AMODTable
        {
            get
            {
                return m_TxInfo.AmodTableName;
            }
            set
            {
                m_TxInfo.AmodTableName = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// MIMO Type and Size
        /// </summary>
        public string MIMOTypeandSize
        {
            get
            {
                return m_TxInfo.MimoTypeAndSize;
            }
            set
            {
                m_TxInfo.MimoTypeAndSize = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Flag to use alternate most likely server color (if set)
        /// </summary>
        public bool OverrideMostLikelyServerColor
        {
            get
            {
                return m_TxInfo.OverrideMostLikelyServerColor;
            }
            set
            {
                m_TxInfo.OverrideMostLikelyServerColor = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Backhaul type for site
        /// </summary>
        public string BackhaulType
        {
            get
            {
                return m_Site.BackhaulInfo.BackhaulType;
            }
            set
            {
                m_Site.BackhaulInfo.BackhaulType = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// simulcast delay offset data
        /// </summary>
        public double SimulcastDelayOffset
        {
            get
            {
                return m_TxInfo.SimulcastDelayOffset;
            }
            set
            {
                m_TxInfo.SimulcastDelayOffset = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Dcc for site
        /// </summary>
        public string DCC
        {
            get
            {
                return m_TxInfo.ChannelInfo.Dcc;
            }
            set
            {
                m_TxInfo.ChannelInfo.Dcc = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// The lock status of the site
        /// </summary>
        public string LockStatus
        {
            get
            {
                return m_TxInfo.ChannelInfo.LockStatus;
            }
            set
            {
                m_TxInfo.ChannelInfo.LockStatus = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Number of assignable downlink channels
        /// </summary>
        public uint NumberOfAssignableDownlinkChannels
        {
            get
            {
                return m_TxInfo.ChannelInfo.NumberOfAssignableDownlinkChannels;
            }
            set
            {
                m_TxInfo.ChannelInfo.NumberOfAssignableDownlinkChannels = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Number of assignable uplink channels
        /// </summary>
        public uint NumberOfAssignableUplinkChannels
        {
            get
            {
                return m_TxInfo.ChannelInfo.NumberOfAssignableUplinkChannels;
            }
            set
            {
                m_TxInfo.ChannelInfo.NumberOfAssignableUplinkChannels = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Number of assigned channels
        /// </summary>
        public uint NumberOfAssignedChannels
        {
            get
            {
                // This is read-only because the count is derived from the channel data and has no
                // setter.
                return m_TxInfo.ChannelInfo.GetNumberOfAssignedChannels();
            }
        }

        /// <summary>
        /// Service Available Type
        /// </summary>
        public string SAT
        {
            get
            {
                return (m_TxInfo.ChannelInfo.GetSATType());
            }
            set
            {
                m_TxInfo.ChannelInfo.SetSATType(value);
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Study sector azimuth increment
        /// </summary>
        public double StudySectorAzimuthIncrement
        {
            get
            {
                return m_TxInfo.StudySectorInfo.AzimuthIncrement;
            }
            set
            {
                m_TxInfo.StudySectorInfo.AzimuthIncrement = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Study sector odd azimuth
        /// </summary>
        public double StudySectorOddAzimuth
        {
            get
            {
                return m_TxInfo.StudySectorInfo.OddAzimuth;
            }
            set
            {
                m_TxInfo.StudySectorInfo.OddAzimuth = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Study sector start azimuth
        /// </summary>
        public double StudySectorStartAzimuth
        {
            get
            {
                return m_TxInfo.StudySectorInfo.StartAzimuth;
            }
            set
            {
                m_TxInfo.StudySectorInfo.StartAzimuth = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Study sector stop azimuth
        /// </summary>
        public double StudySectorStopAzimuth
        {
            get
            {
                return m_TxInfo.StudySectorInfo.StopAzimuth;
            }
            set
            {
                m_TxInfo.StudySectorInfo.StopAzimuth = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Study sector Point Spacing
        /// </summary>
        public double StudySectorPointSpacing
        {
            // Stored in kilometres and shown in miles; the setter converts back to kilometres.
            get
            {
                return (m_TxInfo.StudySectorInfo.StudyPointSpacing * MapPrefInfo.KM_TO_MI);
            }
            set
            {
                m_TxInfo.StudySectorInfo.StudyPointSpacing = (value * MapPrefInfo.MI_TO_KM);
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Study sector study radius
        /// </summary>
        public double StudySectorStudyRadius
        {
            // The study radius is stored in kilometres and shown in miles.
            get
            {
                return (m_TxInfo.StudySectorInfo.StudyRadius * MapPrefInfo.KM_TO_MI);
            }
            set
            {
                m_TxInfo.StudySectorInfo.StudyRadius = (value * MapPrefInfo.MI_TO_KM);
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Study sector approximate range
        /// </summary>
        public double StudySectorApproxRange
        {
            // The approximate range is stored in kilometres and shown in miles.
            get
            {
                return (m_TxInfo.StudySectorInfo.ApproximateRange * MapPrefInfo.KM_TO_MI);
            }
            set
            {
                m_TxInfo.StudySectorInfo.ApproximateRange = (value * MapPrefInfo.MI_TO_KM);
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Optimization cost by sector
        /// </summary>
        public double OptimizationCost
        {
            get
            {
                return m_TxInfo.Optimization.Cost;
            }
            set
            {
                m_TxInfo.Optimization.Cost = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Propagation Model name for loss model
        /// </summary>
        public string PropagationModelName
        {
            get
            {
                // PropagationGroup is 1-based while the list is 0-based, so stored group 1 shows
                // as PropagationModelNames[0].
                return PropagationModelNames[(int)(m_TxInfo.PropagationGroup-1)];
            }
            set
            {
                // A name that is not in the list leaves the group unchanged, and the row is still
                // marked as updated.
                for ( uint i = 0; i < PropagationModelNames.Count; i++ )
                {
                    if ( PropagationModelNames[ (int) i ] == value )
                    {
                        // Stored one higher than the list index to match the 1-based group the
                        // getter expects. List index 2 is stored as group 3.
                        m_TxInfo.PropagationGroup = i + 1;
                        break;
                    }
                }
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets receive antenna gain
        /// </summary>
        public double ReceiveAntennaGain
        {
            get
            {
                // Stored in dBi and shown in dBd; the setter adds the offset back.
                return m_TxInfo.RxAntennaInfo.AntennaGain - MapPrefInfo.DBI_TO_DBD;
            }
            set
            {
                m_TxInfo.RxAntennaInfo.AntennaGain = value + MapPrefInfo.DBD_TO_DBI;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets receive antenna height
        /// </summary>
        public double ReceiveAntennaHeight
        {
            get
            {
                // Stored in metres and shown in feet; the setter converts back to metres.
                return (m_TxInfo.RxAntennaInfo.AntennaHeight * MapPrefInfo.CALC_M_FT);
            }
            set
            {
                m_TxInfo.RxAntennaInfo.AntennaHeight = value = value * MapPrefInfo.CALC_FT_M;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets receive antenna pattern filename
        /// </summary>
        public string ReceiveAntennaPatternFilename
        {
            get
            {
                return m_TxInfo.RxAntennaInfo.AntennaPatternFilename;
            }
            set
            {
                m_TxInfo.RxAntennaInfo.AntennaPatternFilename = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets receive antenna type name
        /// </summary>
        public string ReceiveAntennaType
        {
            get
            {
                // When no type is stored, the getter writes the first known type name into the
                // sector data. This does not mark the row as updated, so the default is only saved
                // if something else changes the row.
                if (m_TxInfo.RxAntennaInfo.AntennaType == "" && ReceiveAntennaTypeNames.Count > 0)
                {
                    m_TxInfo.RxAntennaInfo.AntennaType = ReceiveAntennaTypeNames[0];
                }
                return m_TxInfo.RxAntennaInfo.AntennaType;
            }
            set
            {
                m_TxInfo.RxAntennaInfo.AntennaType = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets receive antennas azimuth orientation
        /// </summary>
        public double ReceiveAzimuthOrientation
        {
            get
            {
                return m_TxInfo.RxAntennaInfo.AzOrient;
            }
            set
            {
                m_TxInfo.RxAntennaInfo.AzOrient = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets receive antennas beam tilt
        /// </summary>
        public double ReceiveBeamTilt
        {
            get
            {
                return m_TxInfo.RxAntennaInfo.BeamTilt;
            }
            set
            {
                m_TxInfo.RxAntennaInfo.BeamTilt = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets receive antennas beam tilt azimuth
        /// </summary>
        public double ReceiveBeamTiltAzimuth
        {
            get
            {
                return m_TxInfo.RxAntennaInfo.BeamTiltAz;
            }
            set
            {
                m_TxInfo.RxAntennaInfo.BeamTiltAz = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets receive antennas cross pol rejection
        /// </summary>
        public double ReceiveCrossPolRejection
        {
            get
            {
                return m_TxInfo.RxAntennaInfo.CrossPolarizationRejection;
            }
            set
            {
                m_TxInfo.RxAntennaInfo.CrossPolarizationRejection = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets the receiver's "use diversity receive antenna" flag
        /// </summary>
        /// <returns>flag for whether site uses receive diversity antenna</returns>
        public bool UseDiversityReceiveAntenna
        {
            get
            {
                return m_TxInfo.ReceiverInfo.UseDiversityReceiveAntenna;
            }
            set
            {
                m_TxInfo.ReceiverInfo.UseDiversityReceiveAntenna = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets the receiver's diversity gain
        /// </summary>
        /// <returns>The effective diversity gain, in dBi, achieved by two antennas in the field separated
        /// by longitudinal distance in which signal is not correlated</returns>
        public double EffectiveDiversityGain
        {
            get
            {
                // The diversity gain is stored in dBi and shown in dBd.
                return m_TxInfo.ReceiverInfo.EffectiveDiversityGain - MapPrefInfo.DBI_TO_DBD;
            }
            set
            {
                m_TxInfo.ReceiverInfo.EffectiveDiversityGain = value + MapPrefInfo.DBD_TO_DBI;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets receive antennas pattern
        /// </summary>
        public string ReceiveAntennaPattern
        {
            get
            {
                return m_TxInfo.RxAntennaInfo.AntennaPattern;
            }
            set
            {
                m_TxInfo.RxAntennaInfo.AntennaPattern = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets receive antennas misc system loss
        /// </summary>
        public double ReceiveMiscSystemLoss
        {
            get
            {
                return m_TxInfo.RxAntennaInfo.MiscSystemLosses;
            }
            set
            {
                m_TxInfo.RxAntennaInfo.MiscSystemLosses = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets receive antennas multiplexer loss
        /// </summary>
        public double ReceiveMultiplexerLoss
        {
            get
            {
                return m_TxInfo.RxAntennaInfo.MultiplexerLoss;
            }
            set
            {
                m_TxInfo.RxAntennaInfo.MultiplexerLoss = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets receive antennas polarization
        /// </summary>
        public string ReceivePolarization
        {
            get
            {
                return m_TxInfo.RxAntennaInfo.Polarization;
            }
            set
            {
                m_TxInfo.RxAntennaInfo.Polarization = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets receive antennas radome loss
        /// </summary>
        public double ReceiveRadomeLoss
        {
            get
            {
                return m_TxInfo.RxAntennaInfo.RadomeLoss;
            }
            set
            {
                m_TxInfo.RxAntennaInfo.RadomeLoss = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets receive antennas TransmissionLineLength
        /// </summary>
        public double ReceiveTransmissionLineLength
        {
            get
            {
                // The line length is stored in metres and shown in feet.
                return (m_TxInfo.RxAntennaInfo.TransLineLength * MapPrefInfo.CALC_M_FT);
            }
            set
            {
                m_TxInfo.RxAntennaInfo.TransLineLength = value * MapPrefInfo.CALC_FT_M;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets receive antennas TransmissionLineLoss
        /// </summary>
        public double ReceiveTransmissionLineLoss
        {
            get
            {
                return m_TxInfo.RxAntennaInfo.TransLineLoss;
            }
            set
            {
                m_TxInfo.RxAntennaInfo.TransLineLoss = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets receive antennas TransmissionLineType
        /// </summary>
        public string ReceiveTransmissionLineType
        {
            get
            {
                // This has the same read-time default as the antenna type: an empty line type
                // takes the first known name without marking the row as updated.
                if (m_TxInfo.RxAntennaInfo.TransLineType == "" && ReceiveTransmitterLineTypeNames.Count > 0)
                {
                    m_TxInfo.RxAntennaInfo.TransLineType = ReceiveTransmitterLineTypeNames[0];
                }
                return m_TxInfo.RxAntennaInfo.TransLineType;
            }
            set
            {
                m_TxInfo.RxAntennaInfo.TransLineType = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets receive antennas ReceiverType
        /// </summary>
        public string ReceiveReceiverType
        {
            get
            {
                // An empty receiver type is filled in from the first known name when read, and the
                // row state is left untouched.
                if (m_TxInfo.RxAntennaInfo.TxRxType == "" && ReceiveReceiverTypeNames.Count > 0)
                {
                    m_TxInfo.RxAntennaInfo.TxRxType = ReceiveReceiverTypeNames[0];
                }
                return m_TxInfo.RxAntennaInfo.TxRxType;
            }
            set
            {
                m_TxInfo.RxAntennaInfo.TxRxType = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets/sets transmitter use antenna type
        /// </summary>
        public bool ReceiveTransmitterUseAntennaType
        {
            get
            {
                return m_TxInfo.RxAntennaInfo.UseAntennaType;
            }
            set
            {
                m_TxInfo.RxAntennaInfo.UseAntennaType = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets TxRxType for receiver
        /// </summary>
        public bool UseReceiveReceiverTypeDb
        {
            get
            {
                return m_TxInfo.RxAntennaInfo.UseTxRxTypeDb;
            }
            set
            {
                m_TxInfo.RxAntennaInfo.UseTxRxTypeDb = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets ReceiverInfo flag to determine if we should use measured uplink Interference
        /// </summary>
        public bool UseReceiveMeasuredUplinkInterference
        {
            get
            {
                return m_TxInfo.ReceiverInfo.OverrideUlIx;
            }
            set
            {
                m_TxInfo.ReceiverInfo.OverrideUlIx = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets measured UL interferene for receiver
        /// </summary>
        public double ReceiveMeasuredUplinkInterference
        {
            get
            {
                return m_TxInfo.ReceiverInfo.MeasuredUlIx;
            }
            set
            {
                m_TxInfo.ReceiverInfo.MeasuredUlIx = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets predicted UL interferene for receiver
        /// </summary>
        public double ReceivePredictedUplinkInterference
        {
            get
            {
                return m_TxInfo.ReceiverInfo.PredictedUlIx;
            }
            set
            {
                m_TxInfo.ReceiverInfo.PredictedUlIx = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets system noise figure for receiver
        /// </summary>
        public double ReceiveSystemNoiseFigure
        {
            get
            {
                return m_TxInfo.ReceiverInfo.SystemNoiseFigure;
            }
            set
            {
                m_TxInfo.ReceiverInfo.SystemNoiseFigure = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets equivalent noise bandwidth for receiver
        /// </summary>
        public double ReceiveEquivalentNoiseBandwidth
        {
            get
            {
                return m_TxInfo.ReceiverInfo.EffNoiseBandwidth;
            }
            set
            {
                m_TxInfo.ReceiverInfo.EffNoiseBandwidth = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets filter file code for receiver
        /// </summary>
        public int ReceiveFilterFileCode
        {
            get
            {
                return m_TxInfo.ReceiverInfo.FilterFileCode;
            }
            set
            {
                m_TxInfo.ReceiverInfo.FilterFileCode = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets flag as to whether receiver uses TTA (tower-top amplifier) and MC (recevier multi-coupler)
        /// </summary>
        public bool ReceiveUseTowerTopAmplifierOrMulticoupler
        {
            get
            {
                return m_TxInfo.ReceiverInfo.UseTTA_Multi;
            }
            set
            {
                m_TxInfo.ReceiverInfo.UseTTA_Multi = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets flag as to whether receiver uses TTA (tower top amplifier)
        /// </summary>
        public bool ReceiveUseTowerTopAmplifier
        {
            get
            {
                return m_TxInfo.ReceiverInfo.AmplifierData.UseTTA;
            }
            set
            {
                m_TxInfo.ReceiverInfo.AmplifierData.UseTTA = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets TTA gain for receiver
        /// </summary>
        public double ReceiveTowerTopAmpliferGain
        {
            get
            {
                return m_TxInfo.ReceiverInfo.AmplifierData.TTA_Gain;
            }
            set
            {
                m_TxInfo.ReceiverInfo.AmplifierData.TTA_Gain = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets TTA noise value for receiver
        /// </summary>
        public double ReceiveTowerTopAmplifierNoise
        {
            get
            {
                return m_TxInfo.ReceiverInfo.AmplifierData.TTA_Noise;
            }
            set
            {
                m_TxInfo.ReceiverInfo.AmplifierData.TTA_Noise = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets boolean value as to whether receiver uses multicoupler
        /// </summary>
        public bool ReceiveUseMulticoupler
        {
            get
            {
                return m_TxInfo.ReceiverInfo.AmplifierData.UseMulticoupler;
            }
            set
            {
                m_TxInfo.ReceiverInfo.AmplifierData.UseMulticoupler = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets multicoupler gain value forreceiver
        /// </summary>
        public double ReceiveMulticouplerGain
        {
            get
            {
                return m_TxInfo.ReceiverInfo.AmplifierData.MC_Gain;
            }
            set
            {
                m_TxInfo.ReceiverInfo.AmplifierData.MC_Gain = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets multicopuler noise value for receiver
        /// </summary>
        public double ReceiveMulticouplerNoise
        {
            get
            {
                return m_TxInfo.ReceiverInfo.AmplifierData.MC_Noise;
            }
            set
            {
                m_TxInfo.ReceiverInfo.AmplifierData.MC_Noise = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets noise term for receiver
        /// </summary>
        public double ReceiveBTS_Noise
        {
            get
            {
                return m_TxInfo.ReceiverInfo.AmplifierData.BTS_Noise;
            }
            set
            {
                m_TxInfo.ReceiverInfo.AmplifierData.BTS_Noise = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets transmit antenna gain
        /// </summary>
        public double TransmitAntennaGain
        {
            get
            {
                // The transmit gain is stored in dBi and shown in dBd.
                return m_TxInfo.TxAntennaInfo.AntennaGain - MapPrefInfo.DBI_TO_DBD;
            }
            set
            {
                m_TxInfo.TxAntennaInfo.AntennaGain = value + MapPrefInfo.DBD_TO_DBI;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets transmit antenna height
        /// </summary>
        public double TransmitAntennaHeight
        {
            get
            {
                // The transmit height is stored in metres and shown in feet.
                return (m_TxInfo.TxAntennaInfo.AntennaHeight * MapPrefInfo.CALC_M_FT);
            }
            set
            {
                m_TxInfo.TxAntennaInfo.AntennaHeight = value * MapPrefInfo.CALC_FT_M;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets transmit antenna pattern filename
        /// </summary>
        public string TransmitAntennaPatternFilename
        {
            get
            {
                return m_TxInfo.TxAntennaInfo.AntennaPatternFilename;
            }
            set
            {
                m_TxInfo.TxAntennaInfo.AntennaPatternFilename = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets transmit antenna type
        /// </summary>
        public string TransmitAntennaType
        {
            get
            {
                // An empty transmit antenna type is filled in from the first known name when read,
                // and the row state is left untouched.
                if (m_TxInfo.TxAntennaInfo.AntennaType == "" && TransmitAntennaTypeNames.Count > 0)
                {
                    m_TxInfo.TxAntennaInfo.AntennaType = TransmitAntennaTypeNames[0];
                }
                return m_TxInfo.TxAntennaInfo.AntennaType;
            }
            set
            {
                m_TxInfo.TxAntennaInfo.AntennaType = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets transmit antenna azimuth orientation
        /// </summary>
        public double TransmitAzimuthOrientation
        {
            get
            {
                return m_TxInfo.TxAntennaInfo.AzOrient;
            }
            set
            {
                m_TxInfo.TxAntennaInfo.AzOrient = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets transmit antenna beam tilt
        /// </summary>
        public double TransmitBeamTilt
        {
            get
            {
                return m_TxInfo.TxAntennaInfo.BeamTilt;
            }
            set
            {
                m_TxInfo.TxAntennaInfo.BeamTilt = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets transmit antenna beam tilt azimuth
        /// </summary>
        public double TransmitBeamTiltAzimuth
        {
            get
            {
                return m_TxInfo.TxAntennaInfo.BeamTiltAz;
            }
            set
            {
                m_TxInfo.TxAntennaInfo.BeamTiltAz = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets transmit antenna cross pol rejection
        /// </summary>
        public double TransmitCrossPolAttenuation
        {
            get
            {
                return m_TxInfo.TxAntennaInfo.CrossPolarizationRejection;
            }
            set
            {
                m_TxInfo.TxAntennaInfo.CrossPolarizationRejection = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets transmit antennas pattern
        /// </summary>
        public string TransmitAntennaPattern
        {
            get
            {
                return m_TxInfo.TxAntennaInfo.AntennaPattern;
            }
            set
            {
                m_TxInfo.TxAntennaInfo.AntennaPattern = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets transmit antennas min transmitter power per channel
        /// </summary>
        public double TransmitMinTransmitterPowerPerChannel
        {
            get
            {
                // Power is stored in one unit and shown in the current display power unit; the
                // setter converts from that unit.
                return MapPrefInfo.GetDisplayPower(MapPrefInfo.PowerDisplayUnits, m_TxInfo.TxAntennaInfo.MinTransmitPowerPerChannel);
            }
            set
            {
                m_TxInfo.TxAntennaInfo.MinTransmitPowerPerChannel = MapPrefInfo.ConvertFromPowerDisplayUnits(MapPrefInfo.PowerDisplayUnits, value);
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets transmit antennas max transmitter power per channel
        /// </summary>
        public double TransmitMaxTransmitterPowerPerChannel
        {
            get
            {
                return MapPrefInfo.GetDisplayPower(MapPrefInfo.PowerDisplayUnits, m_TxInfo.TxAntennaInfo.MaxTransmitPowerPerChannel);
            }
            set
            {
                m_TxInfo.TxAntennaInfo.MaxTransmitPowerPerChannel =  MapPrefInfo.ConvertFromPowerDisplayUnits(MapPrefInfo.PowerDisplayUnits, value);
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets transmit antenna misc system loss
        /// </summary>
        public double TransmitMiscSystemLoss
        {
            get
            {
                return m_TxInfo.TxAntennaInfo.MiscSystemLosses;
            }
            set
            {
                m_TxInfo.TxAntennaInfo.MiscSystemLosses = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets transmit antenna multiplexer loss
        /// </summary>
        public double TransmitMultiplexerLoss
        {
            get
            {
                return m_TxInfo.TxAntennaInfo.MultiplexerLoss;
            }
            set
            {
                m_TxInfo.TxAntennaInfo.MultiplexerLoss = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets transmit antenna polariztion
        /// </summary>
        public string TransmitPolarization
        {
            get
            {
                return m_TxInfo.TxAntennaInfo.Polarization;
            }
            set
            {
                m_TxInfo.TxAntennaInfo.Polarization = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets transmit antenna power spectral density file code
        /// </summary>
        public uint TransmitPowerSpectralDensityFileCode
        {
            get
            {
                return m_TxInfo.TxAntennaInfo.PowerSpectralDensityFileCode;
            }
            set
            {
                m_TxInfo.TxAntennaInfo.PowerSpectralDensityFileCode = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets transmit antenna radome loss
        /// </summary>
        public double TransmitRadomeLoss
        {
            get
            {
                return m_TxInfo.TxAntennaInfo.RadomeLoss;
            }
            set
            {
                m_TxInfo.TxAntennaInfo.RadomeLoss = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets transmit antenna TransmissionLineLength
        /// </summary>
        public double TransmitTransmissionLineLength
        {
            get
            {
                // The transmit line length is stored in metres and shown in feet.
                return (m_TxInfo.TxAntennaInfo.TransLineLength * MapPrefInfo.CALC_M_FT);
            }
            set
            {
                m_TxInfo.TxAntennaInfo.TransLineLength = value * MapPrefInfo.CALC_FT_M;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets transmit antenna TransmissionLineLoss
        /// </summary>
        public double TransmitTransmissionLineLoss
        {
            get
            {
                return m_TxInfo.TxAntennaInfo.TransLineLoss;
            }
            set
            {
                m_TxInfo.TxAntennaInfo.TransLineLoss = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets transmit antenna TransmissionLineType
        /// </summary>
        public string TransmitTransmissionLineType
        {
            get
            {
                // An empty transmit line type is filled in from the first known name when read,
                // and the row state is left untouched.
                if (m_TxInfo.TxAntennaInfo.TransLineType == "" && TransmitTransmitterLineTypeNames.Count > 0)
                {
                    m_TxInfo.TxAntennaInfo.TransLineType = TransmitTransmitterLineTypeNames[0];
                }
                return m_TxInfo.TxAntennaInfo.TransLineType;
            }
            set
            {
                m_TxInfo.TxAntennaInfo.TransLineType = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets transmit antenna TransmitterType
        /// </summary>
        public string TransmitTransmitterType
        {
            get
            {
                // An empty transmitter type is filled in from the first known name when read, and
                // the row state is left untouched.
                if (m_TxInfo.TxAntennaInfo.TxRxType == "" && TransmitTransmitterTypeNames.Count > 0)
                {
                    m_TxInfo.TxAntennaInfo.TxRxType = TransmitTransmitterTypeNames[0];
                }
                return m_TxInfo.TxAntennaInfo.TxRxType;
            }
            set
            {
                m_TxInfo.TxAntennaInfo.TxRxType = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets/sets transmitter use antenna type
        /// </summary>
        public bool TransmitTransmitterUseAntennaType
        {
            get
            {
                return m_TxInfo.TxAntennaInfo.UseAntennaType;
            }
            set
            {
                m_TxInfo.TxAntennaInfo.UseAntennaType = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets TxRxType for transmitter
        /// </summary>
        public bool UseTransmitTransmitterTypeDb
        {
            get
            {
                return m_TxInfo.TxAntennaInfo.UseTxRxTypeDb;
            }
            set
            {
                m_TxInfo.TxAntennaInfo.UseTxRxTypeDb = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets CDMA PN Offset index
        /// </summary>
        public uint CDMAPnOffsetIndex
        {
            get
            {
                return m_TxInfo.CdmaChannelsInfo.CDMA_PN_OffsetIndex;
            }
            set
            {
                m_TxInfo.CdmaChannelsInfo.CDMA_PN_OffsetIndex = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets handoff drop threshold
        /// </summary>
        public double HandoffDropThreshold
        {
            get
            {
                return m_TxInfo.CdmaChannelsInfo.HandoffDropThreshold;
            }
            set
            {
                m_TxInfo.CdmaChannelsInfo.HandoffDropThreshold = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets handoff initiate threshold
        /// </summary>
        public double HandoffInitiateThreshold
        {
            get
            {
                return m_TxInfo.CdmaChannelsInfo.HandoffInitiateThreshold;
            }
            set
            {
                m_TxInfo.CdmaChannelsInfo.HandoffInitiateThreshold = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets percent power for paging channel
        /// </summary>
        public double PercentPowerForPagingChannel
        {
            get
            {
                return m_TxInfo.CdmaChannelsInfo.PercentPowerForPagingChannel;
            }
            set
            {
                m_TxInfo.CdmaChannelsInfo.PercentPowerForPagingChannel = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets percent power for pilot channel
        /// </summary>
        public double PercentPowerForPilotChannel
        {
            get
            {
                return m_TxInfo.CdmaChannelsInfo.PercentPowerForPilotChannel;
            }
            set
            {
                m_TxInfo.CdmaChannelsInfo.PercentPowerForPilotChannel = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets percent power for sync channel
        /// </summary>
        public double PercentPowerForSyncChannel
        {
            get
            {
                return m_TxInfo.CdmaChannelsInfo.PercentPowerForSyncChannel;
            }
            set
            {
                m_TxInfo.CdmaChannelsInfo.PercentPowerForSyncChannel = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets percent power for traffic channel
        /// </summary>
        public double PercentPowerForTrafficChannel
        {
            get
            {
                return m_TxInfo.CdmaChannelsInfo.PercentPowerForTrafficChannel;
            }
            set
            {
                m_TxInfo.CdmaChannelsInfo.PercentPowerForTrafficChannel = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets the traffic channels per current carrier
        /// </summary>
        public uint TrafficChannelsPerCarrier
        {
            get
            {
                return m_TxInfo.CdmaChannelsInfo.TrafficChannelsPerCarrier;
            }
            set
            {
                m_TxInfo.CdmaChannelsInfo.TrafficChannelsPerCarrier = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets the traffic data rate (in kbps)
        /// </summary>
        public double TrafficDataRate
        {
            get
            {
                return m_TxInfo.CdmaChannelsInfo.TrafficDataRate;
            }
            set
            {
                m_TxInfo.CdmaChannelsInfo.TrafficDataRate = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets boolean as to whether we have to use system type defaults for computing traffic data rate
        /// </summary>
        public bool UseSystemTypeDefaults
        {
            get
            {
                return m_TxInfo.CdmaChannelsInfo.UseSystemTypeDefaults;
            }
            set
            {
                m_TxInfo.CdmaChannelsInfo.UseSystemTypeDefaults = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets/sets measurement analysis data filename
        /// </summary>
        public string MeasurementAnalysisDataFilename
        {
            get
            {
                return m_TxInfo.MeasAnalysisInfo.DataFileName;
            }
            set
            {
                m_TxInfo.MeasAnalysisInfo.DataFileName = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets/sets measurement analysis data filetype
        /// </summary>
        public string MeasurementAnalysisDatafileType
        {
            get
            {
                return m_TxInfo.MeasAnalysisInfo.GetDataFileType();
            }
            set
            {
                m_TxInfo.MeasAnalysisInfo.SetDataFileType(value);
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets/sets segment
        /// </summary>
        public uint WiMAXChannelSegment
        {
            get
            {
                return m_TxInfo.WiMAX_ChannelsInfo.Segment;
            }
            set
            {
                m_TxInfo.WiMAX_ChannelsInfo.Segment = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets/sets cell ID 
        /// </summary>
        public uint WiMAXChannelIDCell
        {
            get
            {
                return m_TxInfo.WiMAX_ChannelsInfo.IdCell;
            }
            set
            {
                m_TxInfo.WiMAX_ChannelsInfo.IdCell = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets/sets preamble PN code
        /// </summary>
        public uint WiMAXChannelPNCode
        {
            get
            {
                return m_TxInfo.WiMAX_ChannelsInfo.PreamblePn;
            }
            set
            {
                m_TxInfo.WiMAX_ChannelsInfo.PreamblePn = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets/sets Cell ID
        /// </summary>
        public uint LTEChannelCellID
        {
            get
            {
                return m_TxInfo.LTE_ChannelsInfo.CellId;
            }
            set
            {
                m_TxInfo.LTE_ChannelsInfo.CellId = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets/sets Cell ID Group
        /// </summary>
        public uint LTEChannelCellIDGroup
        {
            get
            {
                return m_TxInfo.LTE_ChannelsInfo.CellIdGroup;
            }
            set
            {
                m_TxInfo.LTE_ChannelsInfo.CellIdGroup = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Gets the GUID for sector
        /// </summary>
        /// <returns>guid as string</returns>
        public string GetSectorGUID()
        {
            return m_TxInfo.GetGUID();
        }

        /// <summary>
        /// Gets site info
        /// </summary>
        /// <returns>Site info - (TX Site Info) base info plus Tx info</returns>
        public TxStudyInfo GetSiteInfo()
        {
            return new TxStudyInfo(m_Site, m_TxInfo);
        }

        /// <summary>
        /// sets data up from a template XML snippet
        /// </summary>
        /// <param name="templateXML">template to base results on</param>
        public void SetDataFromTemplateXML(string templateXML)
        {
            // The info object is built around the current site and sector so the template only has
            // to supply what it sets; only the sector is taken back from it afterwards.
            TxStudyInfo info = new TxStudyInfo(m_Site, m_TxInfo);

            // try to get template object from studies setup, and convert its data to a vrtual node
            //  to create a sector info object
            info.SetDataFromTemplate(templateXML, null);

            // if there is a tx info object, get the first one, and that will be what the page sees
            if (info.TxInfoList.Count > 0)
            {
                m_TxInfo = (TxInfo)info.TxInfoList[0];
            }
        }

        /// <summary>
        /// Copies sector info into object from XML
        /// </summary>
        /// <param name="txSiteNode">XML with base and sector data</param>
        /// <returns>true if successful, false otherwise</returns>
        public bool CopyRow(XmlNode txSiteNode)
        {
            // The XML is read into a fresh object, so nothing from the current row leaks into what
            // is read.
            TxStudyInfo txStudyInfo = new TxStudyInfo();

            bool result = txStudyInfo.ReadXML(txSiteNode);

            // The current site GUID is saved before m_Site is replaced, so the row keeps its own
            // identity and does not take the GUID of the row being copied.
            string tempGuid = m_Site.GetGUID();

            // Set base info
            m_Site = txStudyInfo.BaseStationInfo;

            Guido tempGuido = new Guido();
            tempGuido.SetGUID(tempGuid);
            // A nil saved GUID means this row had no identity yet, so the copied site GUID is
            // kept.
            if (!tempGuido.Nil()) m_Site.SetGUID(tempGuid);

            // Set Tx info (if count is greater than one, only one will be considered)
            if (txStudyInfo.TxInfoList.Count == 1)
            {
                // The sector GUID is saved for the same reason as the site GUID.
                tempGuid = m_TxInfo.GetGUID();

                m_TxInfo = (TxInfo)txStudyInfo.TxInfoList[0];

                tempGuido = new Guido();
                tempGuido.SetGUID(tempGuid);
                if (!tempGuido.Nil())
                {
                    m_TxInfo.SetGUID(tempGuid);
                }
                else
                {
                    // If this row had no sector GUID, a new unique one is made, so the copy never
                    // shares the source sector's GUID.
                    tempGuido.MakeUnique();
                    m_TxInfo.SetGUID(tempGuido.GetGUID());
                }

                // Copying rows, this will always be false for copy row
                m_TxInfo.Focus = false;
            }

            // This is the result of reading the XML. The fields above have been replaced whether
            // the read succeeded or not.
            return result;
        }

        /// <summary>
        /// Writes this row back into an existing project tree. The expected layout is baseNode,
        /// then the sites node as its first child, then the site list as that node's first child,
        /// then the base site as the first child of the site list. The sector list is the second
        /// child of the sites node and carries a no_of_antennas attribute. Any missing node or
        /// attribute, or a bad number or GUID, throws an exception. The exception is shown in a
        /// message box and the method returns false.
        /// </summary>
        public override bool UpdateXML(XmlNode baseNode)
        {
            try
            {
                XmlNode sitesNode = baseNode.FirstChild;
                XmlNode siteListNode = sitesNode.FirstChild;
                XmlNode baseSiteNode = siteListNode.FirstChild;

                m_Site.UpdateXML(baseSiteNode);

                XmlNode txSiteListNode = sitesNode.ChildNodes[1];
                // The loop count comes from the attribute, not from ChildNodes.Count, so a count
                // that is larger than the actual number of children throws an exception.
                int numSites = int.Parse(txSiteListNode.Attributes["no_of_antennas"].Value);

                int siteIndex = -1;
                for (int i = 0; i < numSites; i++)
                {
                    string guidString = txSiteListNode.ChildNodes[i].FirstChild.Attributes["guid"].Value;

                    if (guidString == GetSectorGUID())
                    {
                        siteIndex = i;
                        break;
                    }
                    else if ( (ObjectState == ObjectStateType.Added) && (new Guid(guidString) == Guid.Empty) )
                    {
                        siteIndex = i;
                        break;
                    }
                }
                // If no entry matches, only the site is updated, and the method still returns
                // true.
                if (siteIndex >= 0)
                {
                    m_TxInfo.UpdateXML(txSiteListNode.ChildNodes[siteIndex]);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.ToString(), "Data write XML error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        public override bool WriteXML(XmlNode txSiteNode)
        {
            // Writes the site and sector together as one combined node.
            TxStudyInfo txStudyInfo = new TxStudyInfo(m_Site, m_TxInfo);

            return txStudyInfo.WriteXML( txSiteNode );
        }
    }
}
