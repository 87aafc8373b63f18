/*
 * Study preferences written as the StudyPrefs element with AlwaysRecalc and then MaxSignals.
 * MaxSignals defaults to 6 and sets the signal limit passed to F_InitTransmitterArraySizes.
 */
using System.Xml;

using ALLATIA.Util;
namespace ALLATIA.Core.Studies
{
    public class StudyPrefs : ALLATIABaseObject
    {
        private int _AlwaysRecalc;
        public int AlwaysRecalc
        {
            get
            {
                return _AlwaysRecalc;
            }
            set
            {
                _AlwaysRecalc = value;
            }
        }

        private int _MaxSignals = 6;
        public int MaxSignals
        {
            get
            {
                return _MaxSignals;
            }
            set
            {
                _MaxSignals = value;
            }
        }

        public override bool ReadXML(XmlNode node)
        {
            // Both fields are reset to 0 and 6 before base.ReadXML runs, so any field the base
            // reader leaves untouched keeps its default rather than an earlier value.
            _AlwaysRecalc = 0;

            //default for MaxSignals should be 6
            _MaxSignals = 6;

            return base.ReadXML(node);
        }

        public override bool WriteXML(XmlNode node)
        {
            m_XMLName = "StudyPrefs";
            // Fixes the element order on write: AlwaysRecalc, then MaxSignals.
            string[] strings = { "AlwaysRecalc", "MaxSignals" };
            m_XMLWriteOrder = strings;

            return base.WriteXML(node);
        }

    }
}
