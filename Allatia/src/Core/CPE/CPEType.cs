/*
 * Holds one CPE type's antenna, power, traffic and noise settings, and derives a receiver noise
 * level and a service threshold from them. NoiseLevel turns ReceiverNoiseFigure and
 * _EffNoiseBandwidth into a level. SetNoiseLevel inverts that calculation by rewriting the noise
 * figure. RequiredServiceThreshold and CIN_FromRequiredServiceThreshold add that level to, or
 * remove it from, a C/(I+N) ratio. The antenna file name is passed through PathTokenizer, except
 * while the static ReadingXML or WritingXML flags are set; then the stored string passes through
 * unchanged.
 */
using System;
using System.Linq;

namespace ALLATIA.Core.CPE
{
	/// <summary>
	/// Describes a type of customer premises equipment (CPE) and its radio parameters.
	/// </summary>
	public class CPEType : ALLATIABaseObject
	{
        public string Name { get; set; } 

		private double _AntennaHeight = 0.0;
		public double AntennaHeight
		{
			get { return _AntennaHeight; }
			set 
			{ 
				_AntennaHeight = value;
				ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
			}
		}

        public enum ElevationReferenceType
        {
            /// <summary>
            /// Ht above avg terrain elevation
            /// </summary>
            TRN_ONLY,
            /// <summary>
            /// Ht above avg terrain and bldg elevation
            /// </summary>
            TRN_BLDG,
            /// <summary>
            /// Ht is based on elevation above AMSL
            /// </summary>
            MANUAL_AMSL
        };
        /// <summary>
        /// Entry n names enum value n in declaration order, and both ElevationReference accessors
        /// rely on that, so reordering either the array or the enum changes what stored values
        /// mean.
        /// </summary>
        public static string[] ElevationReferenceTypeStrings =
            new string[] { "Terrain Only", "Terrain and Building", "AMSL" };
        private ElevationReferenceType _ElevationReference = ElevationReferenceType.TRN_BLDG;
        /// <summary>
        /// Exposed as text, so reads return the display string, and that string is what WriteXML
        /// saves under "ElevationReference".
        /// </summary>
        public string ElevationReference
        {
            get { return ElevationReferenceTypeStrings[(int)_ElevationReference]; }
            set 
            {
                // The setter accepts either a digit string, cast straight to the enum index, or
                // one of the display strings, mapped through its position in
                // ElevationReferenceTypeStrings. For example, "2" gives MANUAL_AMSL and "Terrain
                // Only" gives TRN_ONLY.
                bool bIsInt = true;
                foreach (char c in value)
                {
                    if (!Char.IsNumber(c))
                    {
                        bIsInt = false;
                        break;
                    }
                }
                if (bIsInt)
                {
                    uint lInt = uint.Parse(value);
                    _ElevationReference = (ElevationReferenceType)(int)lInt; //Necessary check as previous releases saved this as strings.
                }
                else _ElevationReference = (ElevationReferenceType)Array.IndexOf(ElevationReferenceTypeStrings, value);
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }


        private double _AntennaGain = 0.0;
        public double AntennaGain
        {
            get { return _AntennaGain; }
            set
            {
                _AntennaGain = value;
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
		/// <summary>
		/// AntennaPatternFilename, if no antenna file is used then return an empty string
		/// If ALLATIABaseObject.ReadingXML then return private variable.
		/// 
		/// </summary>
		private string _AntennaPatternFilename ="";
		public string AntennaPatternFilename
		{
			get 
			{
				// During XML reading or writing the stored string is returned as is. Otherwise the
				// getter yields "" when UseAntennaFile is false, and the UntokenizePath result
				// from GetAntennaFilename when it is true.
				if (ALLATIABaseObject.ReadingXML || ALLATIABaseObject.WritingXML) return _AntennaPatternFilename;
                if (!UseAntennaFile) return "";
				return GetAntennaFilename();
			}
			set 
			{
				if (ALLATIABaseObject.ReadingXML || ALLATIABaseObject.WritingXML)
				{
					_AntennaPatternFilename = value;
					return;
				}
				// Outside XML handling the value is stored after
				// PathTokenizer.TokenizedPathInstall, and GetAntennaFilename applies
				// UntokenizePath to read it back. This setter does not change ObjectState.
				_AntennaPatternFilename = ALLATIA.Util.PathTokenizer.TokenizedPathInstall(value);
			}
		}

        public double CrossPolRejection { get; set; }

        public double ReceiverNoiseFigure { get; set; }

        private double _MaxTxPowerOutput = 0.0;
        public double MaxTxPowerOutput
        {
            get { return _MaxTxPowerOutput; }
            set
            {
                _MaxTxPowerOutput = value;
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        private double _MinTxPowerOutput = 0.0;
        public double MinTxPowerOutput
        {
            get { return _MinTxPowerOutput; }
            set
            {
                _MinTxPowerOutput = value;
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public double TransmissionSystemLosses { get; set; }

        public double TrafficAvgDownlinkRate { get; set; }

        public double TrafficAvgUplinkRate { get; set; }

        public double TrafficActivityPercent { get; set; }

        public int LinkTemplateId { get; set; }
		
		private double _RequiredServiceCIN_Ratio = 16.0;
		public double RequiredServiceCIN_Ratio
		{
            get
            {
                return _RequiredServiceCIN_Ratio;
            }
            set
            {
                _RequiredServiceCIN_Ratio = value;
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        #region "Determined by Equipment"
		/// <summary>
		/// NoiseLevel takes 10*log10 of this field, so it must stay above zero. The default gives
		/// 10*log10(0.05) ≈ -13.01.
		/// </summary>
		private double _EffNoiseBandwidth = 0.05;
		public double EffNoiseBandwidth
		{
            get
            {
                return _EffNoiseBandwidth;
            }
            set
            {
                _EffNoiseBandwidth = value;
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

		/// <summary>
		/// 10^(0.1/10) ≈ 1.023, which is above 1. So a noise figure kept at or above this floor
		/// leaves a positive logarithm argument when NoiseLevel subtracts 1 in linear form.
		/// </summary>
		private const double MIN_NOISE = 0.1;
		public const double MINIMUM_EFF_NOISE_BANDWIDTH = 0.0001;

        private UInt32 _ReceiveFilterFileCode = 0;
        public UInt32 ReceiveFilterFileCode
		{
            get
            {
                return _ReceiveFilterFileCode;
            }
            set
            {
                _ReceiveFilterFileCode = value;
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        private double _AdjacentChannelRejection;
		public double AdjacentChannelRejection
		{
            get
            {
                return _AdjacentChannelRejection;
            }
            set
            {
                _AdjacentChannelRejection = value;
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        #endregion "Determined by Equipment"

        private double _SimulcastCaptureRatioRange = 10;
        public double SimulcastCaptureRatioRange
        {
            get { return _SimulcastCaptureRatioRange; }
            set
            {
                _SimulcastCaptureRatioRange = value;
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

 
		public CPEType()
		{
            Name = "";
			CrossPolRejection = 0.0;
			ReceiverNoiseFigure = 6.0;
			TransmissionSystemLosses = 0.0;
			TrafficAvgDownlinkRate = 4000.0;
			TrafficAvgUplinkRate = 4000.0;
			TrafficActivityPercent = 50.0;
			LinkTemplateId = 0;
            UseAntennaFile = false;
        }

 
		/// <summary>
		/// With bUseStandardTemp true the noise figure enters unchanged. With false it is made
		/// linear, reduced by 1 and converted back. With the defaults (figure 6, bandwidth 0.05),
		/// true gives -13.01 - 113.975 + 6 ≈ -120.99. False replaces 6 with 10*log10(3.981 - 1) ≈
		/// 4.74, giving ≈ -122.24.
		/// </summary>
		public double NoiseLevel(bool bUseStandardTemp)
		{
            double valueToSubtract = (bUseStandardTemp) ? 0.0 : 1.0;
			double rf_noise = 10.0 * Math.Log10( Math.Pow( 10.0, MakeSafeNoise(ReceiverNoiseFigure)/10.0 ) - valueToSubtract);

			return 10.0 * Math.Log10(_EffNoiseBandwidth) -113.975 + rf_noise;
		}

		/// <summary>
		/// Inverse of NoiseLevel for the same flag. It removes the bandwidth term and the constant,
		/// adds the 1 back in linear form when bUseStandardTemp is false, and stores the result as
		/// ReceiverNoiseFigure, floored at MIN_NOISE. A figure of at least 0.1 therefore survives
		/// NoiseLevel followed by SetNoiseLevel unchanged, and _EffNoiseBandwidth is never altered.
		/// </summary>
		public void SetNoiseLevel(double new_level, bool bUseStandardTemp)
		{
            double valueToSubtract = (bUseStandardTemp) ? 0.0 : 1.0;

			double rf_noise = new_level + 113.975 - 
				10.0 * Math.Log10(_EffNoiseBandwidth);

			ReceiverNoiseFigure = Math.Max(MIN_NOISE, 
				10.0 * Math.Log10(Math.Pow(10.0, rf_noise/10.0) + valueToSubtract));
		}

		/// <summary>
		/// Figures below MIN_NOISE are replaced by 6.0, not by MIN_NOISE: 0.05 becomes 6.0, while
		/// 0.1 stays 0.1.
		/// </summary>
		public double MakeSafeNoise( double noise)
		{
			if (noise >= MIN_NOISE) return noise;
			return 6.0;
		}

		/// <summary>
		/// With the default ratio of 16 and a noise level of -120.99, the threshold is -104.99.
		/// CIN_FromRequiredServiceThreshold undoes this when given the same flag.
		/// </summary>
		public double RequiredServiceThreshold(bool bUseStandardTemp)
		{

			double nl = NoiseLevel(bUseStandardTemp);
			return RequiredServiceCIN_Ratio + nl;
		}

		/// <summary>
		/// Returns the C/(I+N) ratio that corresponds to the given required service threshold
		/// for the current noise level.
		/// </summary>
		/// <param name="threshold"></param>
		/// <param name="bUseStandardTemp"></param>
		/// <returns></returns>
		public double CIN_FromRequiredServiceThreshold(double threshold, bool bUseStandardTemp)
		{
			double nl = NoiseLevel(bUseStandardTemp);
			return threshold - nl;
		}

		public string GetAntennaFilename()
		{
            return ALLATIA.Util.PathTokenizer.UntokenizePath(_AntennaPatternFilename, false);
		}

        public bool UseAntennaFile { get; set; }


        /// <summary>
        /// Sets the inherited m_XMLName and m_XMLWriteOrder fields on each call, before
        /// base.WriteXML is called with the parent node. "ElevationReference" is therefore written
        /// through its display-string getter.
        /// </summary>
        public bool WriteXML(System.Xml.XmlNode cpeTypesNode)
        {
            m_XMLName = "CPEType";
            m_XMLWriteOrder = new string[]{"Name","GUID", "AntennaHeight", "ElevationReference", "AntennaGain", "AntennaPatternFilename", "CrossPolRejection", 
                "ReceiverNoiseFigure", "MaxTxPowerOutput", "MinTxPowerOutput" , "TransmissionSystemLosses" , 
                "TrafficAvgDownlinkRate", "TrafficAvgUplinkRate", "TrafficActivityPercent", 
                "LinkTemplateId", "UseAntennaFile", "RequiredServiceCIN_Ratio", "EffNoiseBandwidth", "ReceiveFilterFileCode", "AdjacentChannelRejection","SimulcastCaptureRatioRange"};

            return base.WriteXML(cpeTypesNode);
        }
	}
}
