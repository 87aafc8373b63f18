using System;
using System.Xml;


namespace ALLATIA.Core.Tx
{
    /// <summary>
    /// Calculation for the System Noise Figure
    /// </summary>
    public class AmplifierData : ALLATIABaseObject
    {
        private bool m_bUseTTA;
        private bool m_bUseMulticoupler;
        private double m_TTA_Gain;
        private double m_TTA_Noise;
        private double m_MC_Gain;
        private double m_MC_Noise;
        private double m_BTS_Noise;

        /// <summary>
        /// Checking the use of the TTA
        /// </summary>
        public bool UseTTA
        {
            get { return m_bUseTTA; }
            set 
            {
                m_bUseTTA = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Checking the use of the Multicoupler
        /// </summary>
        public bool UseMulticoupler
        {
            get { return m_bUseMulticoupler; }
            set 
            {
                m_bUseMulticoupler = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Hold the gain value of a TTA
        /// </summary>
        public double TTA_Gain
        {
            get { return m_TTA_Gain; }
            set
            {
                m_TTA_Gain = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Hold the noise figure of a TTA
        /// </summary>
        public double TTA_Noise
        {
            get { return m_TTA_Noise; }
            set 
            {
                m_TTA_Noise = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Hold the gain value of the multicoupler
        /// </summary>
        public double MC_Gain
        {
            get { return m_MC_Gain; }
            set 
            {
                m_MC_Gain = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Hold the noise figure of the multicoupler
        /// </summary>
        public double MC_Noise
        {
            get { return m_MC_Noise; }
            set 
            {
                m_MC_Noise = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Hold the noise figure of the connected antenna
        /// </summary>
        public double BTS_Noise
        {
            get { return m_BTS_Noise; }
            set 
            {
                m_BTS_Noise = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Calculates the System Noise
        /// </summary>
        /// <param name="transLineLoss">Transmission Line Loss</param>
        /// <param name="multiplexerLoss">Multiplexer Loss</param>
        /// <param name="miscLoss">Misc Loss</param>
        /// <returns>Calculated Noise</returns>
        public double CalculateNoise(double transLineLoss, double multiplexerLoss, double miscLoss)
        {
            double G_TTA = m_bUseTTA ? Math.Pow(10, m_TTA_Gain / 10d) : 1.0;
            double N_TTA = m_bUseTTA ? Math.Pow(10, m_TTA_Noise / 10d) : 1.0;
            double G_MC = m_bUseMulticoupler ? Math.Pow(10, m_MC_Gain / 10d) : 1.0;
            double N_MC = m_bUseMulticoupler ? Math.Pow(10, m_MC_Noise / 10d) : 1.0;
            double N_BTS = Math.Pow(10, m_BTS_Noise / 10d);
            // The loss terms are summed in dB before conversion, so all three count as a single
            // passive stage.
            double losses = Math.Pow(10, (transLineLoss + multiplexerLoss + miscLoss) / 10);
            double losses_recip = 1.0 / losses;

            // The lossy line placed after the TTA acts as noise factor L. Its excess (L·N_MC - 1)
            // is divided by the TTA gain, and the BTS term is divided by the total gain
            // G_TTA·G_MC/L.
            double intermediate = N_TTA
                                    + (losses * N_MC - 1) / G_TTA
                                    + (N_BTS - 1) / (G_TTA * G_MC * losses_recip);

            return 10 * Math.Log10(intermediate);
        }

        /// <summary>
        /// See XML guidelines in ALLATIASystem.
        /// </summary>
        /// <returns>Success of operation</returns>
        public override bool ReadXML(System.Xml.XmlNode node)
        {
            return base.ReadXML(node);
        }

        /// <summary>
        /// See XML guidelines in ALLATIASystem.
        /// </summary>
        /// <returns>Success of operation</returns>
        public override bool WriteXML(System.Xml.XmlNode node)
        {
            m_XMLName = "AmplifierData";
            // XML element order used by the base serializer.
            m_XMLWriteOrder = new string[] { "UseTTA", "UseMulticoupler", "TTA_Gain", "TTA_Noise", "MC_Gain", "MC_Noise", "BTS_Noise" };
            return base.WriteXML(node);
        }
    }
}
