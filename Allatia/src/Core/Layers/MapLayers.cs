/*
 * Holds a map's list of layers and its study grid settings, and moves them to and from XML under a
 * MapLayers element. Reading checks the element name, reads the base properties and then passes
 * each StudyGrid child to the StudyGridInfo. Update and write chain the base call and the grid
 * call, and the grid step is skipped once the base step has failed. The layer list itself is not
 * written or read here.
 */
using System.Collections.Generic;
using System.Xml;
using ALLATIA.Core.ALLATIAColor;

namespace ALLATIA.Core.Layers
{
    public class MapLayerBase
    {

    }

    public class MapLayers : ALLATIABaseObject
    {
        private List<MapLayerBase> _MapLayers = new List<MapLayerBase>();
        public List<MapLayerBase> Layers
        {
            get { return _MapLayers; }
        }

        private StudyGridInfo _StudyGridInfo = new StudyGridInfo();
        public StudyGridInfo StudyGridInfo
        {
            get
            {
                return _StudyGridInfo;
            }
            set
            {
                _StudyGridInfo = value;
                this.ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// The setter discards its value; the count always comes from the Layers list.
        /// </summary>
        public int NoOfLayers
        {
            get { return _MapLayers.Count; }
            set { }
        }

        public override bool ReadXML(XmlNode node)
        {
            // Returns false for a null node or one not named MapLayers. If the base read fails,
            // later StudyGrid children are not read and the result stays false.
            if ((node == null) || (node.Name != "MapLayers"))
                return false;
            bool ret = base.ReadXML(node);

            foreach (XmlNode n in node)
            {
                if(n.Name == "StudyGrid")
                {
                    ret = ret ? _StudyGridInfo.ReadXML(n) : ret;
                }
            }

            return ret;
        }

        public override bool UpdateXML(XmlNode node)
        {
            // Both the base update and the grid update are handed node.FirstChild, not node.
            bool ret = base.UpdateXML(node.FirstChild);
            ret = ret ? _StudyGridInfo.UpdateXML(node.FirstChild) : ret;
            return ret;
        }

        public override bool WriteXML(XmlNode node)
        {
            m_XMLName = "MapLayers";
            bool ret = base.WriteXML(node);
            // The study grid is written with the pen name "study_grid_boundary_pen", and only
            // after the base write has succeeded.
            ret = ret ? _StudyGridInfo.WriteXML(node, "study_grid_boundary_pen") : ret;
            return ret;
        }

    }

}
