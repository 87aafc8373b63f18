/*
 * Models a single link obstacle by type, height and distance, plus a list type that loads and
 * saves a set of obstacles as XML. Each property setter marks the object Updated. The constructors
 * and Clone assign the fields directly instead. LinkObstacleList.ReadXML builds one LinkObstacle
 * per child node and passes the child to that obstacle's ReadXML. WriteXML adds a count attribute
 * to the list node, then has each obstacle write itself into that same node.
 */
using System;

using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace ALLATIA.Core.Link
{
    public class LinkObstacle : ALLATIABaseObject
	{

        #region Obstacle Type classes
        public enum LinkObstaclesType
        {
            BUILDING_EDIT = -2,
            TREE_EDIT = -3
        }

        public static string[] LinkObstaclesTypeStrings = new string[]{  "building_edit",
                                                              "tree_edit" 
                                                           };


		/// <summary>
		/// Defaults to TREE_EDIT, and the parameterless constructor leaves it that way.
		/// </summary>
		private LinkObstacle.LinkObstaclesType _obstacleType = LinkObstacle.LinkObstaclesType.TREE_EDIT;
        public LinkObstacle.LinkObstaclesType ObstacleType
        {
            get { return _obstacleType; }
            set
            {
                _obstacleType = value;
                ObjectState=ObjectStateType.Updated;
            }
        } 

        #endregion

        /// <summary>
        /// Height starts at 20.0; distance starts at 0.
        /// </summary>
        private double _obstacleHeight = 20.0;
        public double ObstacleHeight
        {
            get { return _obstacleHeight; }
            set
            {
                _obstacleHeight = value;
                ObjectState=ObjectStateType.Updated;
            }
        }

        private double _obstacleDistance;
        public double ObstacleDistance
        {
            get { return _obstacleDistance; }
            set
            {
                _obstacleDistance = value;
                ObjectState=ObjectStateType.Updated;
            }
        }

        public LinkObstacle()
        {
        }

        /// <summary>
        /// Assigns the fields rather than the properties, so constructing an obstacle does not mark
        /// it Updated.
        /// </summary>
        public LinkObstacle(LinkObstacle.LinkObstaclesType obstacleType, double height, double distance)
        {
            _obstacleType = obstacleType;
            _obstacleHeight = height;
            _obstacleDistance = distance;
        }

        /// <summary>
        /// Copies only the three obstacle fields into a fresh instance. Any state held in the base
        /// object comes from the parameterless constructor, not from this instance.
        /// </summary>
        public LinkObstacle Clone()
        {
            LinkObstacle carbonCopy = new LinkObstacle();
            carbonCopy._obstacleType = _obstacleType;
            carbonCopy._obstacleHeight = _obstacleHeight;
            carbonCopy._obstacleDistance = _obstacleDistance;

            return carbonCopy;
        }

        public override bool ReadXML(XmlNode node)
        {
			return base.ReadXML(node);
        }

        public override bool WriteXML(XmlNode obstacleNode)
        {
            // The name and order go into the base fields before the base write, so the elements
            // are written as type, height, then distance.
            m_XMLName = "LinkObstacle";
            String[] OrderedElements = new String[] {
                                                         "ObstacleType",
                                                         "ObstacleHeight",
                                                         "ObstacleDistance"
                                                     };
            m_XMLWriteOrder = OrderedElements;

			return base.WriteXML(obstacleNode);
        }
    }

    public class LinkObstacleList : List<LinkObstacle>
    {
        public LinkObstacleList()
            : base()
        { }

        #region XML Reader and Writer functions
        public bool ReadXML(XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                return false;
            }

            // A node with another name is rejected before Clear runs, so the list keeps its
            // current items.
            if (xmlNode.Name != "LinkObstacleList")
            {
                return false;
            }

            Clear();

            XmlNodeList list = (xmlNode == null) ? null : xmlNode.ChildNodes;

            // Every child node becomes an entry, including comment or whitespace nodes if the
            // document kept them. The bool from each obstacle's ReadXML is not checked, and a node
            // with no children leaves the list empty and still returns true.
            foreach (XmlNode childNode in list)
            {
                LinkObstacle linkObstacle = new LinkObstacle();
                linkObstacle.ReadXML(childNode);

                Add(linkObstacle);
            }

            return true;
        }

        public bool UpdateXML(XmlNode xmlNode)
        {
            // Do not provide for possible file version changes:
            return true;
        }

        public bool WriteXML(XmlNode linkObstacleListNode)
        {
            if (linkObstacleListNode == null)
            {
                return false;
            }

            // Now write the element's members.  Add 'count' attribute
            XmlAttribute attrib = linkObstacleListNode.OwnerDocument.CreateAttribute("count");
            attrib.Value = this.Count.ToString();
            linkObstacleListNode.Attributes.Append(attrib);

            // All obstacles write into the same list node, in list order.
            foreach (LinkObstacle linkObstacle in this)
            {
                // Call each object's Write function.
                linkObstacle.WriteXML(linkObstacleListNode);
            }

            return true;
        }

        #endregion
    }

}
