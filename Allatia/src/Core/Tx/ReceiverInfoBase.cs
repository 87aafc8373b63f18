/*
 * Holds the base receiver settings: diversity type, noise bandwidth, noise figure, required CIN
 * ratio, filter code and diversity gain. It reads and writes them as a ReceiverBase XML element
 * and converts between the noise figure and a noise level. The XML methods raise m_bUseBaseType
 * only while their base call runs, and ReadXML replaces a noise figure below MIN_NOISE with 6.
 * GetNoiseLevel and SetNoiseLevel are inverse formulas over m_SystemNoiseFigure and
 * m_EffNoiseBandwidth, with a flag that picks a Tg term of 0 or 1.
 */
using System;
using System.Linq;
using System.Xml;

namespace ALLATIA.Core.Tx
{
    public class ReceiverInfoBase : ALLATIABaseObject
    {
       public string DiversityType
       {
           get
           {
               // Enum values start at 1, so Unprotected (1) reads index 0, "unprotected", and
               // SpaceDiversityCombining (3) reads index 2.
               return DiversityTypeStrings[(int)m_DiversityType - 1];
           }
           set
           {
               // Matching ignores case. Unknown text is not stored, so the current value is kept.
               int index = Array.FindIndex(DiversityTypeStrings, s => string.Equals(s, value, StringComparison.OrdinalIgnoreCase));
               if (index >= 0)
                   m_DiversityType = (RecvDiversityType)(index + 1);
               // The object is marked Updated even when the text matched nothing and the value
               // stayed the same.
               ObjectState = ObjectStateType.Updated;
           }
       }

		public double EffNoiseBandwidth
        {
            get { return m_EffNoiseBandwidth; }
            set
            {
                m_EffNoiseBandwidth = value; 
                ObjectState = ObjectStateType.Updated;
            }
        }

		public double RequiredServiceCIN_Ratio
        {
            get { return m_RequiredServiceCIN_Ratio; }
            set
            {
                m_RequiredServiceCIN_Ratio = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public int FilterFileCode
        {
            get { return m_FilterFileCode; }
            set
            {
                m_FilterFileCode = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public double EffectiveDiversityGain
        {
            get { return m_EffectiveDiversityGain; }
            set
            {
                m_EffectiveDiversityGain = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public double SystemNoiseFigure
        {
            get { return m_SystemNoiseFigure; }
            set
            {
                m_SystemNoiseFigure = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public ReceiverInfoBase()
            : base()
        {
        }


	 #region Diversity Type classes
        public enum RecvDiversityType
        {
            Unprotected = 1,
            SpaceDiversitySwitching = 2,
            SpaceDiversityCombining = 3
        }

        /// <summary>
        /// Order must follow the enum, since the getter and setter convert by index minus or plus
        /// one.
        /// </summary>
        public static string[] DiversityTypeStrings = new string[]{  "unprotected",
                                                              "space diversity switching",
                                                              "space diversity combining"
                                                           };

        public RecvDiversityType GetDiversityType()
        {
            return m_DiversityType;
        }
        #endregion

        private int m_FilterFileCode;
        private RecvDiversityType m_DiversityType = RecvDiversityType.Unprotected;
        private double m_EffNoiseBandwidth = .05;
        private double m_RequiredServiceCIN_Ratio = 16;
        private double m_EffectiveDiversityGain = 5;
        /// <summary>
        /// Bounds the noise figure from below. MakeSafeNoise resets anything under it to 6, while
        /// SetNoiseLevel clamps to it.
        /// </summary>
        private const double MIN_NOISE = .1;
        private const double N1_OFFSET = -113.975;
        private double m_SystemNoiseFigure = 6;

        #region Read Write functions
        public bool ReadXML(System.Xml.XmlNode receiverBaseNode)
        {
            // DiversityType="unprotected"
            // EffNoiseBandwidth="0.05"
            // EffectiveDiversityGain="5"
            // FilterFileCode="101"
            // RequiredServiceCIN_Ratio="16"  
            // SystemNoiseFigure="6"
            m_bUseBaseType = true;
            bool bRetVal = base.ReadXML(receiverBaseNode);
            m_bUseBaseType = false;
            // Applied after the read, so a stored noise figure such as 0.05, 0 or a negative value
            // comes back as 6.
            m_SystemNoiseFigure = MakeSafeNoise(m_SystemNoiseFigure);
            return bRetVal;
        }

        /// <summary>
        /// Update a receiverBase XML Node
        /// </summary>
        /// <param name="receiverBaseNode">XmlNode of receiver base</param>
        public bool UpdateXML(System.Xml.XmlNode receiverBaseNode)
        {
            // Uses the same flag bracketing as ReadXML but does not apply MakeSafeNoise
            // afterwards.
            m_bUseBaseType = true;
            bool bRetVal = base.UpdateXML(receiverBaseNode);
            m_bUseBaseType = false;
            return bRetVal;
        }
 	
        /// <summary>
        /// Write a receiver XML Node
        /// </summary>
        /// <param name="receiverNode">XmlNode of receiver</param>
        public bool WriteXML(XmlNode receiverNode)
        {
            // <ReceiverBase
            //      RequiredServiceCIN_Ratio="16"
            //      SystemNoiseFigure="6"  
            //      EffNoiseBandwidth="0.05" 
            //      FilterFileCode="101" 
            //      DiversityType="unprotected"
            //      EffectiveDiversityGain="5"

            m_XMLName = "ReceiverBase";
            string[] OrderedElements = new String[] { 
                                                       "RequiredServiceCIN_Ratio", 
                                                       "SystemNoiseFigure",
                                                       "EffNoiseBandwidth", 
                                                       "FilterFileCode",
                                                       "DiversityType",
                                                       "EffectiveDiversityGain" };
            m_XMLWriteOrder = OrderedElements;
            // The flag is raised just for the base write, after the name and order are set.
            m_bUseBaseType = true;
            bool bRetVal = base.WriteXML(receiverNode);
            m_bUseBaseType = false;
            return bRetVal;
        }
 	
        #endregion

        public double MakeSafeNoise(double noise)
        {
            // Values under 0.1 become 6, the field's initial value, rather than 0.1. NaN fails the
            // comparison and is returned unchanged.
            if (noise < MIN_NOISE)
                return 6;
            return noise;
        }

        // true, use Tgdefault(290K)
        // false, use Tg(T0=1K) 
        public double GetNoiseLevel(bool bUseStandardTemp)
        {
            // Tg is subtracted from the linear noise factor. MakeSafeNoise keeps the figure at 0.1
            // or more, so with Tg of 1 the term is at least 10^0.01 - 1, about 0.023, and the
            // logarithm stays finite.
            double Tg = (bUseStandardTemp) ? 0 : 1;
            double NFg = 10*Math.Log10(Math.Pow(10, (MakeSafeNoise(m_SystemNoiseFigure)/10))-Tg);
            // With the defaults (noise figure 6, bandwidth 0.05) and the flag true, NFg is 6 and
            // the result is -13.010 - 113.975 + 6 = -120.985. With the flag false, NFg is
            // 10*log10(3.981 - 1) = 4.744 and the result is -122.241.
            return 10*Math.Log10(m_EffNoiseBandwidth)+N1_OFFSET+NFg;
        }

        // true, use Tgdefault(290K)
        // false, use Tg(T0=1K) 
        public void SetNoiseLevel(double newLevel, bool bUseStandardTemp)
        {
            double Tg = (bUseStandardTemp) ? 0 : 1;
            // Undoes GetNoiseLevel step by step: removes the offset and the bandwidth term, then
            // adds Tg back before converting to dB. For -120.985 with bandwidth 0.05 and the flag
            // true, NFg is 6 and the stored noise figure is 6.
            double NFg = newLevel - N1_OFFSET - 10 * Math.Log10(m_EffNoiseBandwidth);
            // Clamped to at least MIN_NOISE, so a very low level yields 0.1.
            m_SystemNoiseFigure = Math.Max(MIN_NOISE, 10 * Math.Log10(Math.Pow(10, (NFg / 10)) + Tg));
        }

    }
}
