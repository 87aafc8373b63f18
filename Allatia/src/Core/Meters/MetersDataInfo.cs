/*
 * Two data holders derived from ALLATIABaseObject. MetersDataInfo carries one meter's position,
 * identifiers, parent and transmitter links and per-meter output counts; MetersTypeInfo carries
 * the parameters of a meter type. Each property wraps a private field with an initialized default.
 * Each setter stores the value and sets ObjectState to ObjectStateType.Updated, so any assignment
 * marks the object changed, even one that writes back the same value. Setters accept any value
 * without range or null checks, and both IsEdited overrides return the base result unchanged.
 */
using System;

namespace ALLATIA.Core.Meters
{
    #region Meter
    /// <summary>
    /// Each instance starts from the field defaults below; the two-argument constructor replaces
    /// only latitude and longitude.
    /// </summary>
    public class MetersDataInfo : ALLATIABaseObject
    {
        /// <summary>
        /// Index starts at 1 rather than 0, so a default-constructed meter already has a non-zero
        /// index.
        /// </summary>
        private int m_Index = 1;
        public int Index
        {
            get { return m_Index; }
            set
            {
                m_Index = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Longitude defaults to -123 and Latitude to 44.116666666666667. The parameterless
        /// constructor keeps both, so a meter built without coordinates sits at that point rather
        /// than at 0,0.
        /// </summary>
        private double m_Longitude = -123;
        public double Longitude
        {
            get { return m_Longitude; }
            set
            {
                m_Longitude = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private double m_Latitude = 44.116666666666667;
        public double Latitude
        {
            get { return m_Latitude; }
            set
            {
                m_Latitude = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// All the string fields start as empty strings, not null, so reading MeterID, ParentID,
        /// Address, ExternalKey, Label or TxID before any assignment yields "". A setter given null
        /// stores null.
        /// </summary>
        private string m_MeterID = "";
        public string MeterID
        {
            get { return m_MeterID; }
            set
            {
                m_MeterID = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private string m_ParentID = "";
        public string ParentID
        {
            get { return m_ParentID; }
            set
            {
                m_ParentID = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private int m_MeterType = 0;
        public int MeterType
        {
            get { return m_MeterType; }
            set
            {
                m_MeterType = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// MeasuredRSSI defaults to -60, while the separate Rssi field further down defaults to 0.
        /// The two are stored independently, and nothing here keeps them in step.
        /// </summary>
        private double m_MeasuredRSSI = -60;
        public double MeasuredRSSI
        {
            get { return m_MeasuredRSSI; }
            set
            {
                m_MeasuredRSSI = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// AntennaHeight defaults to 3.141, while the field of the same name in MetersTypeInfo
        /// defaults to 0.0; neither class reads the other's value.
        /// </summary>
        private double m_antenna_height = 3.141;
        public double AntennaHeight
        {
            get { return m_antenna_height; }
            set
            {
                m_antenna_height = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private string m_Address = "";
        public string Address
        {
            get { return m_Address; }
            set
            {
                m_Address = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private string m_ExternalKey = "";
        public string ExternalKey
        {
            get { return m_ExternalKey; }
            set
            {
                m_ExternalKey = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private string m_Label = "";
        public string Label
        {
            get { return m_Label; }
            set
            {
                m_Label = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// IsPreexisting and IsACut both start false, and setting either one, even to false again,
        /// marks the object Updated.
        /// </summary>
        private bool m_IsPreexisting = false;
        public bool IsPreexisting
        {
            get { return m_IsPreexisting; }
            set
            {
                m_IsPreexisting = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private int m_TxIndex = 0;
        public int TxIndex
        {
            get { return m_TxIndex; }
            set
            {
                m_TxIndex = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private string m_TxID = "";
        public string TxID
        {
            get { return m_TxID; }
            set
            {
                m_TxID = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private double m_Signal = 0;
        public double Signal
        {
            get { return m_Signal; }
            set
            {
                m_Signal = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private int m_OutputTxIndex = 0;
        public int OutputTxIndex
        {
            get { return m_OutputTxIndex; }
            set
            {
                m_OutputTxIndex = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// OutputHops starts at -1, while Hops and every other integer field except Index start at
        /// 0.
        /// </summary>
        private int m_OutputHops = -1;
        public int OutputHops
        {
            get { return m_OutputHops; }
            set
            {
                m_OutputHops = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private int m_Hops = 0;
        public int Hops
        {
            get { return m_Hops; }
            set
            {
                m_Hops = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private double m_Traffic = 0;
        public double Traffic
        {
            get { return m_Traffic; }
            set
            {
                m_Traffic = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private int m_NumberOfServers = 0;
        public int NumberOfServers
        {
            get { return m_NumberOfServers; }
            set
            {
                m_NumberOfServers = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private int m_NumberOfCuts = 0;
        public int NumberOfCuts
        {
            get { return m_NumberOfCuts; }
            set
            {
                m_NumberOfCuts = value;
                ObjectState = ObjectStateType.Updated;
            }
        }


        private bool m_IsACut = false;
        public bool IsACut
        {
            get { return m_IsACut; }
            set
            {
                m_IsACut = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private int m_OutputParentIndex = 0;
        public int OutputParentIndex
        {
            get { return m_OutputParentIndex; }
            set
            {
                m_OutputParentIndex = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private int m_ParentIndex = 0;
        public int ParentIndex
        {
            get { return m_ParentIndex; }
            set
            {
                m_ParentIndex = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private double m_Rssi = 0;
        public double Rssi
        {
            get { return m_Rssi; }
            set
            {
                m_Rssi = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private int m_DownstreamMeters = 0;
        public int DownstreamMeters
        {
            get { return m_DownstreamMeters; }
            set
            {
                m_DownstreamMeters = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private int m_FailureMode = 0;
        public int FailureMode
        {
            get { return m_FailureMode; }
            set
            {
                m_FailureMode = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        // Constructor
        public MetersDataInfo()
        {
        }

        // Constructor
        public MetersDataInfo(double latitude, double longitude)
        {
            // Writes the backing fields directly instead of going through the Latitude and
            // Longitude setters, so constructing with coordinates does not itself set ObjectState
            // to Updated.
            m_Latitude = latitude;
            m_Longitude = longitude;
        }


        public override bool IsEdited()
        {
            return base.IsEdited();
        }
    }
    #endregion

    #region Meter Type
    //----------------------
    public class MetersTypeInfo : ALLATIABaseObject
    {
        /// <summary>
        /// Defaults come from these initializers, not from the empty constructor below, so every
        /// new MetersTypeInfo starts with exactly these values.
        /// </summary>
        private string m_Description = "";
        private int m_ID = 0;
        private double m_Frequency = 900.0;
        private double m_TXPower = 20.0;
        private double m_RXPower = -90.0;
        private double m_AntennaHeight = 0.0;
        private double m_AntennaGain = 3.0;
        private double m_AntennaLosses = 24.0;
        /// <summary>
        /// DataRateNominal starts at 1.0 and DataRateMaximum at 1000.0, but no setter compares the
        /// two, so a nominal rate above the maximum is stored as given.
        /// </summary>
        private double m_DataRateNominal = 1.0;
        private double m_DataRateMaximum = 1000.0;
        /// <summary>
        /// CreationPercentage starts at 100.0; its setter also stores values outside 0 to 100,
        /// since nothing clamps it.
        /// </summary>
        private double m_CreationPercentage = 100.0;

        public MetersTypeInfo()
        {
        }

        /// <summary>
        /// ID defaults to 0, the same value an unset int has, so a default-constructed type cannot
        /// be told apart from one explicitly given ID 0.
        /// </summary>
        public int ID
        {
            get { return m_ID; }
            set
            {
                m_ID = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public string Description
        {
            get { return m_Description; }
            set
            {
                m_Description = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public double Frequency
        {
            get { return m_Frequency; }
            set
            {
                m_Frequency = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public double TXPower
        {
            get { return m_TXPower; }
            set
            {
                m_TXPower = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public double RXPower
        {
            get { return m_RXPower; }
            set
            {
                m_RXPower = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public double AntennaHeight
        {
            get { return m_AntennaHeight; }
            set
            {
                m_AntennaHeight = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public double AntennaGain
        {
            get { return m_AntennaGain; }
            set
            {
                m_AntennaGain = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public double AntennaLosses
        {
            get { return m_AntennaLosses; }
            set
            {
                m_AntennaLosses = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public double DataRateNominal
        {
            get { return m_DataRateNominal; }
            set
            {
                m_DataRateNominal = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public double DataRateMaximum
        {
            get { return m_DataRateMaximum; }
            set
            {
                m_DataRateMaximum = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public double CreationPercentage
        {
            get { return m_CreationPercentage; }
            set
            {
                m_CreationPercentage = value;
                ObjectState = ObjectStateType.Updated;
            }
        }


        /// <summary>
        /// Same pass-through as in MetersDataInfo; the setters here reach edit tracking only by
        /// setting ObjectState.
        /// </summary>
        public override bool IsEdited()
        {
            return base.IsEdited();
        }


    }
    #endregion

}
