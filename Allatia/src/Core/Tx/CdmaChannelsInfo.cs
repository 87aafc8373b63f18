using System.Xml;

namespace ALLATIA.Core.Tx
{
  #region CDMA Channels Information
  /// <summary>
  /// This class represents all CDMA channel Info for a transmitter.
  /// </summary>
  public class CdmaChannelsInfo : ALLATIABaseObject
  {
    #region Fields
    private uint              m_TrafficChannelsPerCarrier     = 0;
    private bool              m_UseSystemTypeDefaults         = true;
    private uint              m_NumTcesEnabled                = 1;
    /// <summary>
    /// The four default power shares add up to the whole: 20 + 75 + 2 + 3 = 100 percent.
    /// </summary>
    private double            m_PercentPowerForPilotChannel   = 20.0;
    private double            m_PercentPowerForTrafficChannel = 75.0;
    private double            m_PercentPowerForSyncChannel    = 2.0;
    private double            m_PercentPowerForPagingChannel  = 3.0;
    /// <summary>
    /// With the defaults, the drop threshold (-16) lies 4 below the initiate threshold (-12).
    /// </summary>
    private double            m_HandoffInitiateThreshold      = -12.0;
    private double            m_HandoffDropThreshold          = -16.0;
    private double            m_TrafficDataRate               = 1200.0;
    private uint              m_CDMA_PN_OffsetIndex           = 1;
    #endregion //Fields

    #region Properties
    /// <summary>
    /// Gets or sets traffic channels per carrier.
    /// </summary>
    public uint TrafficChannelsPerCarrier
    {
      get { return m_TrafficChannelsPerCarrier; }
      // Every setter marks the object Updated, even when the new value equals the old one.
      set { m_TrafficChannelsPerCarrier = value; ObjectState = ObjectStateType.Updated; }
    }

    /// <summary>
    /// Gets or sets wether to Use System Defaults.
    /// </summary>
    public bool UseSystemTypeDefaults
    {
      get { return m_UseSystemTypeDefaults; }
      set { m_UseSystemTypeDefaults = value; ObjectState = ObjectStateType.Updated; }
    }

    /// <summary>
    /// Gets or sets number of TCEs enabled.
    /// </summary>
    public uint NumTcesEnabled
    {
      get { return m_NumTcesEnabled; }
      set { m_NumTcesEnabled = value; ObjectState = ObjectStateType.Updated; }
    }

    /// <summary>
    /// Gets or sets Percent Power For Pilot Channel.
    /// </summary>
    public double PercentPowerForPilotChannel
    {
      get { return m_PercentPowerForPilotChannel; }
      set { m_PercentPowerForPilotChannel = value; ObjectState = ObjectStateType.Updated; }
    }

    /// <summary>
    /// Gets or sets Percent Power For Traffic Channel.
    /// </summary>
    public double PercentPowerForTrafficChannel
    {
      get { return m_PercentPowerForTrafficChannel; }
      set { m_PercentPowerForTrafficChannel = value; ObjectState = ObjectStateType.Updated; }
    }

    /// <summary>
    /// Gets or sets Percent Power For Sync Channel.
    /// </summary>
    public double PercentPowerForSyncChannel
    {
      get { return m_PercentPowerForSyncChannel; }
      set { m_PercentPowerForSyncChannel = value; ObjectState = ObjectStateType.Updated; }
    }

    /// <summary>
    /// Gets or sets Percent Power For Paging Channel.
    /// </summary>
    public double PercentPowerForPagingChannel
    {
      get { return m_PercentPowerForPagingChannel; }
      set { m_PercentPowerForPagingChannel = value; ObjectState = ObjectStateType.Updated; }
    }

    /// <summary>
    /// Gets or sets Handoff Initiate Threshold.
    /// </summary>
    public double HandoffInitiateThreshold
    {
      get { return m_HandoffInitiateThreshold; }
      set { m_HandoffInitiateThreshold = value; ObjectState = ObjectStateType.Updated; }
    }

    /// <summary>
    /// Gets or sets Handoff Drop Threshold.
    /// </summary>
    public double HandoffDropThreshold
    {
      get { return m_HandoffDropThreshold; }
      set { m_HandoffDropThreshold = value; ObjectState = ObjectStateType.Updated; }
    }

    /// <summary>
    /// Gets or sets Traffic Data Rate.
    /// </summary>
    public double TrafficDataRate
    {
      get { return m_TrafficDataRate; }
      set { m_TrafficDataRate = value; ObjectState = ObjectStateType.Updated; }
    }

    /// <summary>
    /// Gets or sets CDMA_PN_OffsetIndex.
    /// </summary>
    public uint CDMA_PN_OffsetIndex
    {
      get { return m_CDMA_PN_OffsetIndex; }
      set { m_CDMA_PN_OffsetIndex = value; ObjectState = ObjectStateType.Updated; }
    }

    #endregion //Properties

    #region Operators
    /// <summary>
    /// Compares only the eleven channel fields, so ObjectState and anything held by the base class
    /// play no part in equality. The doubles are compared exactly, so values that differ only by
    /// rounding count as different.
    /// </summary>
    public static bool operator ==(CdmaChannelsInfo lhs, CdmaChannelsInfo rhs)
    {
      if (object.ReferenceEquals(lhs, rhs)) return true;
      if (object.ReferenceEquals(lhs, null) || object.ReferenceEquals(rhs, null)) return false;
      return (lhs.m_TrafficChannelsPerCarrier == rhs.m_TrafficChannelsPerCarrier &&
              lhs.m_UseSystemTypeDefaults == rhs.m_UseSystemTypeDefaults &&
              lhs.m_NumTcesEnabled == rhs.m_NumTcesEnabled &&
              lhs.m_PercentPowerForPilotChannel == rhs.m_PercentPowerForPilotChannel &&
              lhs.m_PercentPowerForTrafficChannel == rhs.m_PercentPowerForTrafficChannel &&
              lhs.m_PercentPowerForSyncChannel == rhs.m_PercentPowerForSyncChannel &&
              lhs.m_PercentPowerForPagingChannel == rhs.m_PercentPowerForPagingChannel &&
              lhs.m_HandoffInitiateThreshold == rhs.m_HandoffInitiateThreshold &&
              lhs.m_HandoffDropThreshold == rhs.m_HandoffDropThreshold &&
              lhs.m_TrafficDataRate == rhs.m_TrafficDataRate &&
              lhs.m_CDMA_PN_OffsetIndex == rhs.m_CDMA_PN_OffsetIndex );
    }

    /// <summary>
    /// Defined as the negation of ==, so the two operators always agree.
    /// </summary>
    public static bool operator !=(CdmaChannelsInfo lhs, CdmaChannelsInfo rhs)
    {
      return (!(lhs == rhs));
    }
    #endregion //OPerators

    #region General Public Methods
    /// <summary>
    /// Writes the XML out to the specified file.
    /// </summary>
    /// <param name="txNode">The XML node representing this class.</param>
    public override bool WriteXML(XmlNode txNode)
    {
      // Both base fields are assigned just before base.WriteXML runs, so they hold these values
      // whenever the base writer is called. The list names the eleven properties in the order they
      // are declared.
      m_XMLName = "CdmaChannels";
      m_XMLWriteOrder = new string[] { "TrafficChannelsPerCarrier",
                                       "UseSystemTypeDefaults",
                                       "NumTcesEnabled",
                                       "PercentPowerForPilotChannel",
                                       "PercentPowerForTrafficChannel",
                                       "PercentPowerForSyncChannel",
                                       "PercentPowerForPagingChannel",
                                       "HandoffInitiateThreshold",
                                       "HandoffDropThreshold",
                                       "TrafficDataRate",
                                       "CDMA_PN_OffsetIndex" };
      return base.WriteXML(txNode);
    }

    public uint GetNumberOfChannels()
    {
      // Returns the per-carrier traffic channel count as stored. It is not scaled by
      // NumTcesEnabled or by any carrier count.
      return( m_TrafficChannelsPerCarrier);
    }
    #endregion
  }
  #endregion
}
