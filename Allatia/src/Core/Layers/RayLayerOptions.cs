/*
 * Stores how rays are drawn and moves those settings to and from XML as a RayLayerOptions element.
 * The settings are a pen description (solid dark red by default), a pen width and a color map
 * index. The setters here do not change ObjectState. Reading and writing find the pen and the
 * color map by position under the element.
 */
using ALLATIA.Core.ALLATIAColor;
using System.Drawing;
using System.Xml;

namespace ALLATIA.Core.Layers
{
    public class RayLayerOptions : ALLATIABaseObject
    {
        private PenDesc _RayPenDesc = new PenDesc(PenDesc.DashStyleType.SOLID, 0.0, new Color(System.Drawing.Color.DarkRed));
        public PenDesc RayPenDescription
        {
            get
            {
                return _RayPenDesc;
            }
            set
            {
                _RayPenDesc = value;
            }
        }

        private double _PenWidth;
        public double PenWidth
        {
            get
            {
                return _PenWidth;
            }
            set
            {
                _PenWidth = value;
            }
        }

        private ColorMapIndex _RaysColorMap = new ColorMapIndex(0);
        public ColorMapIndex RaysColorMap
        {
            get
            {
                return _RaysColorMap;
            }
            set
            {
                _RaysColorMap = value;
            }
        }

        public override bool ReadXML(XmlNode node)
        {
            if (node.Name != "RayLayerOptions")
                return false;
            bool ret = base.ReadXML(node);
            if(!ret)
                return false;

            // Children are taken by position: the first is the pen and the second is the color
            // map. Their own read results are ignored, so the method returns true once the name
            // check and the base read pass.
            _RayPenDesc.ReadXML(node.ChildNodes[0]);
            _RaysColorMap.ReadXMLNamed(node.ChildNodes[1], "rays_color_map");
            return true;
        }

        public override bool WriteXML(XmlNode node)
        {
            m_XMLName = "RayLayerOptions";
            bool ret = base.WriteXML(node);
            if (!ret)
                return false;
            // Both items are written under node.FirstChild, and the color map is written only if
            // the pen write succeeded.
            ret = _RayPenDesc.WriteXML(node.FirstChild, "ray_pen_description");
            ret = ret ? _RaysColorMap.WriteXMLNamed(node.FirstChild, "rays_color_map") : ret;
            return ret;
        }

    }
}
