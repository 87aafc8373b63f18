/*
 * Holds the display settings for a ground cover layer and moves them to and from XML through
 * ALLATIABaseObject. The settings are a plot type, one visibility flag per category and a color
 * map. Each property setter also marks the object Updated. Reading is left entirely to the base
 * class. Writing first sets the element name and the ordered list of properties to emit.
 */
using System.Xml;
using ALLATIA.Core.ALLATIAColor;

namespace ALLATIA.Core
{
    public class GroundCoverInfo_IMPLEMENTATION_IS_NOT_FINISHED : ALLATIABaseObject
    {
        public const int MAX_NO_OF_GROUNDCOVER_CATEGORIES_NU = 99;
        public const int MAX_NO_OF_GROUNDCOVER_CATEGORIES_OLD = 15;

        private PlotType.PlotTypeEnum _PlotType;
        public PlotType.PlotTypeEnum PlotType
        {
            get
            {
                return _PlotType;
            }
            set
            {
                _PlotType = value;
                this.ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// The array is sized for the larger category limit of 99, so indices 0 to 98 are usable.
        /// Assigning a new array replaces it whole, and its length is not checked.
        /// </summary>
        private bool[] _ShowCategory = new bool[MAX_NO_OF_GROUNDCOVER_CATEGORIES_NU];
        public bool[] ShowCategory
        {
            get
            {
                return _ShowCategory;
            }
            set
            {
                _ShowCategory = value;
                this.ObjectState = ObjectStateType.Updated;
            }
        }

        private ALLATIAColorMap _ColorMap = new ALLATIAColorMap();
        public ALLATIAColorMap ColorMap
        {
            get
            {
                return _ColorMap; 
            }
            set
            {
                _ColorMap = value;
                this.ObjectState = ObjectStateType.Updated;
            }
        }

        public override bool ReadXML(XmlNode node)
        {
            return base.ReadXML(node);
        }

        public override bool WriteXML(XmlNode groundCoverInfoNode)
        {
            m_XMLName = "GroundCoverInfo";
            // The element name and the write order are both set before the base call that writes
            // the node, so they take effect on that write. The list names PlotType and then
            // ColorMap.
            m_XMLWriteOrder = new string[] { 
                "PlotType", 
                "ColorMap"
            };

            return base.WriteXML(groundCoverInfoNode);
        }

    }
}
