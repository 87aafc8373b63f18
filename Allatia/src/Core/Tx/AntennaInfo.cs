/*
 * Holds an antenna's radio parameters as properties that each mark the object Updated, and saves
 * them as an Antenna XML element. Polarization and pattern are kept as enums but exchanged as
 * display strings through parallel string arrays, with LEAKY_COAX needing its own mapping because
 * its value skips 3. CalcMaxERP, UpdateMaxTransmitPower and CalcPower convert between antenna-port
 * power and radiated power by adding gain and subtracting the listed losses. The XML methods raise
 * m_bUseBaseType only around the base-class call.
 */
using System;
using ALLATIA.Util;
using ALLATIA.Core.Link;
using System.Xml;

namespace ALLATIA.Core.Tx
{
	public class AntennaInfo : ALLATIABaseObject
	{
		#region Member variables:
		// Enum support
		public enum PolarizationType
		{
			HORIZONTAL = 1,
			VERTICAL,
		};
		/// <summary>
		/// Index is the enum value minus 1; VERTICAL (2) maps to "vertical".
		/// </summary>
		public static string[] PolarizationTypeStrings = new string[]
			{"horizontal", "vertical"};

		/// <summary>
		/// LEAKY_COAX is 4, not 3, so its string at index 2 is reached only through the special
		/// cases in AntennaPattern.
		/// </summary>
		public enum DirectionalType
		{
			ISOTROPIC = 1, 
			USE_FILE,
			LEAKY_COAX = 4
		};

		public static string[] AntennaPatternTypeStrings = new string[]
			{"Isotropic", "Use file", "Leaky Coax"};

		// Attributes
		PolarizationType m_Polarization = PolarizationType.HORIZONTAL;
		DirectionalType m_AntennaPattern = DirectionalType.ISOTROPIC;
		protected bool m_bUseTxRxTypeDb;
		protected string m_AntennaPatternFilename = "";
		protected double m_AntennaHeight = 30.0;
		protected string m_TransLineType = GetCustomTransLineTypeName();
		protected double m_TransLineLength = 10.0;
		protected double m_TransLineLoss = 0.0;
		protected double m_MultiplexerLoss = 0.0;
		protected double m_MiscSystemLosses = 0.0;
		protected double m_AntennaGain = 35.0;
		protected double m_RadomeLoss = 0.0;
		protected double m_MaxTransmitPowerPerChannel = 35.0;
		protected double m_MinTransmitPowerPerChannel = 0.0;
		protected string m_TxRxType = "";
		protected uint m_PowerSpectralDensityFileCode = 0;
		protected double m_CrossPolarizationRejection = 0.0;
		protected string m_AntennaType = "";
		protected bool m_bUseAntennaType;
		protected double m_AzOrient;			// [deg] Antenna's Az Orientation
		protected double m_BeamTilt;			// [deg] Antenna's beam tilt above true horizon
		protected double m_BeamTiltAz;			// [deg] Antenna's azimuth of beam tilt vector
		protected bool m_bRotateAntenna;	// true if Az Orient and Beam Tilt AZ don't match

		// Set/Get methods
		public string Polarization
		{
			get { return PolarizationTypeStrings[(int)m_Polarization - 1]; }
			set
			{ 
				// The value must match an entry exactly; "vertical" gives index 1 and so VERTICAL
				// (2).
				m_Polarization = (PolarizationType)(Array.IndexOf(PolarizationTypeStrings,value) + 1);
				ObjectState = ObjectStateType.Updated;
			}
		}
        	
		public string AntennaPattern 
		{ 
			get 
			{ 
				// ISOTROPIC 1 gives "Isotropic", USE_FILE 2 gives "Use file", LEAKY_COAX 4 is
				// moved to 3 for "Leaky Coax"; any value of 0 or below falls back to "Isotropic".
				int idx = (int)m_AntennaPattern;
				if (m_AntennaPattern == DirectionalType.LEAKY_COAX)
				{
					idx = 3;
				}
				if (idx <= 0) idx = 1;
				return AntennaPatternTypeStrings[idx-1];
			}
			set 
			{ 			
				// Compared in lower case, so "Adaptive" and "ADAPTIVE" both land here.
				if (value.ToLower() == "adaptive") // "Adaptive" is a legacy value
				{
					m_AntennaPattern = DirectionalType.ISOTROPIC; // legacy "adaptive" antennas are treated as isotropic
				}
				else if (value == "Leaky Coax")
				{
					// Set directly because IndexOf + 1 would give 3, which is not a
					// DirectionalType member.
					m_AntennaPattern = DirectionalType.LEAKY_COAX;
				}
				else
				{
					// An unknown string gives IndexOf -1, so the field becomes 0, which the getter
					// reports as "Isotropic".
					m_AntennaPattern = (DirectionalType)(Array.IndexOf(AntennaPatternTypeStrings,value) + 1);
				}
				ObjectState = ObjectStateType.Updated;
			} 
		}

		public bool UseTxRxTypeDb
		{
			get { return m_bUseTxRxTypeDb; }
			set
			{ 
				m_bUseTxRxTypeDb = value; 
				ObjectState = ObjectStateType.Updated;
			}
		}

		public string AntennaPatternFilename
		{
			get { return m_AntennaPatternFilename; }
			set
			{ 
				m_AntennaPatternFilename = value;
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
				
		public string TransLineType
		{
			get { return m_TransLineType; }
			set
			{ 
				m_TransLineType = value;
				ObjectState = ObjectStateType.Updated;
			}
		}
				
		public double TransLineLength
		{
			get { return m_TransLineLength; }
			set
			{ 
				m_TransLineLength = value;
				ObjectState = ObjectStateType.Updated;
			}
		}
			
		public double TransLineLoss
		{
			get { return m_TransLineLoss; }
			set
			{ 
				m_TransLineLoss = value;
				ObjectState = ObjectStateType.Updated;
			}
		}
			
		public double MultiplexerLoss
		{
			get { return m_MultiplexerLoss; }
			set
			{ 
				m_MultiplexerLoss = value;
				ObjectState = ObjectStateType.Updated;
			}
		}
				
		public double MiscSystemLosses
		{
			get { return m_MiscSystemLosses; }
			set
			{ 
				m_MiscSystemLosses = value;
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
				
		public double RadomeLoss
		{
			get { return m_RadomeLoss; }
			set
			{ 
				m_RadomeLoss = value;
				ObjectState = ObjectStateType.Updated;
			}
		}
				
		public double MaxTransmitPowerPerChannel
		{
			get { return m_MaxTransmitPowerPerChannel; }
			set
			{ 
				m_MaxTransmitPowerPerChannel = value;
				ObjectState = ObjectStateType.Updated;
			}
		}
			
		public double MinTransmitPowerPerChannel
		{
			get { return m_MinTransmitPowerPerChannel; }
			set
			{ 
				m_MinTransmitPowerPerChannel = value;
				ObjectState = ObjectStateType.Updated;
			}
		}

		public string TxRxType
		{
			get { return m_TxRxType; }
			set
			{ 
				// Null is stored as an empty string, so the getter never returns null.
				m_TxRxType = value==null? "" : value;
				ObjectState = ObjectStateType.Updated;
			}
		}

		public uint PowerSpectralDensityFileCode
		{
			get { return m_PowerSpectralDensityFileCode; }
			set
			{ 
				m_PowerSpectralDensityFileCode = value;
				ObjectState = ObjectStateType.Updated;
			}
		}

		public double CrossPolarizationRejection
		{
			get { return m_CrossPolarizationRejection; }
			set
			{ 
				m_CrossPolarizationRejection = value;
				ObjectState = ObjectStateType.Updated;
			}
		}

		public string AntennaType
		{
			get { return m_AntennaType; }
			set
			{ 
				m_AntennaType = value;
				ObjectState = ObjectStateType.Updated;
			}
		}
      	
		public bool UseAntennaType { 
			get { return m_bUseAntennaType; }
			set
			{ 
				m_bUseAntennaType = value;
				ObjectState = ObjectStateType.Updated;
			}
		}

		public double AzOrient 
		{ 
			get { return m_AzOrient; } 
			set
			{ 
				m_AzOrient = value;
				ObjectState = ObjectStateType.Updated;
			}
		}

		public double BeamTilt 
		{ 
			get { return m_BeamTilt; } 
			set
			{ 
				m_BeamTilt = value;
				ObjectState = ObjectStateType.Updated;
			}
		}
		
		public double BeamTiltAz 
		{ 
			get { return m_BeamTiltAz; } 
			set
			{ 
				m_BeamTiltAz = value;
				ObjectState = ObjectStateType.Updated;
			}
		}

		public bool RotateAntenna
		{ 
			get { return m_bRotateAntenna; } 
			set
			{ 
				m_bRotateAntenna = value;
				ObjectState = ObjectStateType.Updated;
			}
		}
		#endregion

	    private static string GetCustomTransLineTypeName()
	    {
	        return "custom";
	    }

	    #region Public Member Functions

		public double CalcMaxERP()	//	Compute transmitter's power, given antenna gain and power transmitted at the antenna port of the TX
		{
			// Example: max power 35, gain 35, line loss 2, radome loss 1, other losses 0 give 35 +
			// 35 - 2 - 1 = 67.
			return (m_MaxTransmitPowerPerChannel + m_AntennaGain - m_TransLineLoss - m_RadomeLoss - m_MultiplexerLoss - m_MiscSystemLosses);
		}

		/// <summary>
		/// Inverse of CalcMaxERP: sets the port power that makes CalcMaxERP return totalEirp. With
		/// gain 35 and losses totalling 3, totalEirp 60 sets 60 - 35 + 3 = 28, and CalcMaxERP then
		/// gives 28 + 35 - 3 = 60. The new value is also returned.
		/// </summary>
		public double UpdateMaxTransmitPower ( double totalEirp )
		{
		    m_MaxTransmitPowerPerChannel = totalEirp - m_AntennaGain
		                                   + m_TransLineLoss + m_MultiplexerLoss + m_MiscSystemLosses + m_RadomeLoss;
		    return m_MaxTransmitPowerPerChannel;
		}

		public double CalcPower()	//	Return an available power, given an ERP and antenna gain
		{
			// Undoes CalcMaxERP term by term, so the result equals m_MaxTransmitPowerPerChannel
			// apart from floating-point rounding; e.g. 67 - 35 + 2 + 1 = 35.
			return (CalcMaxERP() - m_AntennaGain + m_TransLineLoss + m_MultiplexerLoss + m_MiscSystemLosses + m_RadomeLoss);
		}

		public DirectionalType GetAntennaType()
		{
			return m_AntennaPattern;
		}

		public PolarizationType GetPolarizationType()
		{
			return m_Polarization;
		}


		// GetEffectiveBeamTiltAzimuth -- returns the azimuth of the beam tilt
		public double GetEffectiveBeamTiltAzimuth()
		{
			return (m_bRotateAntenna ? m_BeamTiltAz : m_AzOrient);	// use antenna tilt azimuth if its a rotated antenna; otherwise, use the antenna Az orientation
		}

		public string GetAntennaPatternFilename()
		{
			string untokenizedFilename;

            // The field keeps the path in tokenized form; this method returns it untokenized,
            // while the AntennaPatternFilename property returns the stored form.
            untokenizedFilename = PathTokenizer.UntokenizePath(m_AntennaPatternFilename, false);
			return untokenizedFilename;
		}

		#endregion

		// Private Member Functions
		bool IsIsotropic()
		{
			return( m_AntennaPattern == DirectionalType.ISOTROPIC );
		}

		bool IsUseFile()
		{
			return( m_AntennaPattern == DirectionalType.USE_FILE );
		}

		bool IsLeakyCoax()
		{
			return( m_AntennaPattern == DirectionalType.LEAKY_COAX );
		}

		/// <summary>
		/// True selects USE_FILE, false ISOTROPIC; LEAKY_COAX is set only through SetLeakyCoax or
		/// the AntennaPattern setter.
		/// </summary>
		void SetDirectional(bool bDir)
		{
			m_AntennaPattern = ( bDir ? DirectionalType.USE_FILE : DirectionalType.ISOTROPIC );
		}

		void SetLeakyCoax()
		{
			m_AntennaPattern = DirectionalType.LEAKY_COAX;
		}
		

		// File access methods
		public bool ReadXML(XmlNode node)
		{
			// m_bUseBaseType is true only while the base reader runs and is reset right after;
			// UpdateXML and WriteXML follow the same pattern.
			m_bUseBaseType = true;
			bool bSuccess = base.ReadXML(node);
			m_bUseBaseType = false;
			return bSuccess;
		}

		public bool UpdateXML(XmlNode node)
		{
			m_bUseBaseType = true;
			bool bSuccess = base.UpdateXML(node);
			m_bUseBaseType = false;
			return bSuccess;
		}

		public bool WriteXML(XmlNode node)
		{
			m_XMLName = "Antenna";
			// The element is named "Antenna" and properties are written in this order, which
			// follows the member declarations.
			string[] order = new string[]
			{
				"Polarization",
				"AntennaPattern",
				"UseTxRxTypeDb",
				"AntennaPatternFilename",
				"AntennaHeight",
				"TransLineType",
				"TransLineLength",
				"TransLineLoss",
				"MultiplexerLoss",
				"MiscSystemLosses",
				"AntennaGain",
				"RadomeLoss",
				"MaxTransmitPowerPerChannel",
				"MinTransmitPowerPerChannel",
				"TxRxType",
				"PowerSpectralDensityFileCode",
				"CrossPolarizationRejection",
				"AntennaType",
				"UseAntennaType",
				"AzOrient",
				"BeamTilt",
				"BeamTiltAz",
				"RotateAntenna"
			};
			m_XMLWriteOrder = order;
			m_bUseBaseType = true;
			bool bSuccess = base.WriteXML(node);
			m_bUseBaseType = false;
			return bSuccess;
		}
	};
}
