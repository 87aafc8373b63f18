namespace ALLATIA.Core.SystemInfo
{
    /// <summary>
    /// One row of an adaptive modulation (AMOD) table: a modulation and coding rate, the C/(I+N)
    /// it needs and the user data rate it gives.
    /// </summary>
    public class OFDMInfo : ALLATIABaseObject
    {
        public enum ModType
        {
            BPSK,
            QPSK,
            QAM16,
            QAM64,
            QAM256
        }

        /// <summary>
        /// The value n stands for the code rate n/(n+1).
        /// </summary>
        public enum CodingRateType
        {
            RATE_1_2 = 1,
            RATE_2_3 = 2,
            RATE_3_4 = 3,
            RATE_5_6 = 5,
            RATE_7_8 = 7
        }

        public static string[] ModTypeStrings = { "BPSK", "QPSK", "16QAM", "64QAM", "256QAM" };
        public static string[] CodingRateTypeStrings = { "1/2", "2/3", "3/4", "5/6", "7/8" };

        private bool _Active = true;
        private bool _IsUplink = false;
        private ModType _ModulationType = ModType.BPSK;
        private CodingRateType _CodingRate = CodingRateType.RATE_1_2;
        private int _WimaxRepeatRate = 1;
        private double _RequiredCIN = 0;
        private double _NetUserMbps = 0;
        private double _PowerOffset = 0;

        public OFDMInfo()
        {
            m_XMLName = "OFDMInfo";
            m_XMLWriteOrder = new string[] { "Active", "IsUplink", "ModulationType", "CodingRate", "WimaxRepeatRate", "RequiredCIN", "NetUserMbps", "PowerOffset" };
        }

        public bool Active
        {
            get { return _Active; }
            set { _Active = value; ObjectState = ObjectStateType.Updated; }
        }

        public bool IsUplink
        {
            get { return _IsUplink; }
            set { _IsUplink = value; ObjectState = ObjectStateType.Updated; }
        }

        public ModType ModulationType
        {
            get { return _ModulationType; }
            set { _ModulationType = value; ObjectState = ObjectStateType.Updated; }
        }

        public CodingRateType CodingRate
        {
            get { return _CodingRate; }
            set { _CodingRate = value; ObjectState = ObjectStateType.Updated; }
        }

        public int WimaxRepeatRate
        {
            get { return _WimaxRepeatRate; }
            set { _WimaxRepeatRate = value; ObjectState = ObjectStateType.Updated; }
        }

        public double RequiredCIN
        {
            get { return _RequiredCIN; }
            set { _RequiredCIN = value; ObjectState = ObjectStateType.Updated; }
        }

        public double NetUserMbps
        {
            get { return _NetUserMbps; }
            set { _NetUserMbps = value; ObjectState = ObjectStateType.Updated; }
        }

        public double PowerOffset
        {
            get { return _PowerOffset; }
            set { _PowerOffset = value; ObjectState = ObjectStateType.Updated; }
        }
    }
}
