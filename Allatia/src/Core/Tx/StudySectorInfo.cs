/*
 * Holds the angular and radial settings of a study sector, each with a default in its field. Every
 * setter marks the object as updated through ObjectState. Saving sets the element name and the
 * order of the seven properties before the ALLATIABaseObject base writes them.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using ALLATIA.Util;

namespace ALLATIA.Core.Tx
{
	#region StudySectorInfo
	public class StudySectorInfo : ALLATIABaseObject
    {
        #region Private and local variables

        /// <summary>
        /// Defaults are start 0, stop 360, increment 1, odd -1, radius 50, spacing 0.1 and range
        /// 50. No setter checks range, so negative or reversed values are stored as given.
        /// </summary>
        double m_StartAzimuth;
        double m_StopAzimuth = 360;
        double m_AzimuthIncrement = 1;
        double m_OddAzimuth = -1;
        double m_StudyRadius = 50;
        double m_StudyPointSpacing = 0.1;
        double m_ApproxRange = 50;

        #endregion

        #region Public Accessors

        public double StartAzimuth
        {
            get { return m_StartAzimuth; }
            set
            {
                m_StartAzimuth = value;
                // Any assignment flags the object, even when the new value equals the old one.
                ObjectState = ObjectStateType.Updated;
            }
        }

        public double StopAzimuth
        {
            get { return m_StopAzimuth; }
            set
            {
                m_StopAzimuth = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public double AzimuthIncrement
        {
            get { return m_AzimuthIncrement; }
            set
            {
                m_AzimuthIncrement = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public double OddAzimuth
        {
            get { return m_OddAzimuth; }
            set
            {
                m_OddAzimuth = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public double StudyRadius
        {
            get { return m_StudyRadius; }
            set
            {
                m_StudyRadius = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public double StudyPointSpacing
        {
            get { return m_StudyPointSpacing; }
            set
            {
                m_StudyPointSpacing = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public double ApproximateRange
        {
            get { return m_ApproxRange; }
            set
            {
                m_ApproxRange = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        #endregion

        #region Save/Restore and copy methods

        public override bool WriteXML(XmlNode node)
        {
            // The name and write order are set on each call, before base.WriteXML uses them to
            // emit the properties in this sequence.
            m_XMLName = "StudySector";
            m_XMLWriteOrder = new string[] {"StartAzimuth", "StopAzimuth", "AzimuthIncrement", "OddAzimuth",
                                            "StudyRadius", "StudyPointSpacing", "ApproximateRange"};
            return base.WriteXML(node);
        }

        #endregion
    }

	#endregion
}
