/*
 * Extends the base grid description with three extra settings: an auto-grid flag, a flag for
 * showing the boundary on the map, and a pen for drawing that boundary. It builds change-detection
 * strings from the bounds and point spacing, and returns the bounds computed by the base class.
 * Its XML methods first let the base class handle the grid fields and then handle the pen one
 * level deeper. The pen step runs only if the grid step succeeded.
 */
using System.Xml;

using ALLATIA.Geo;

namespace ALLATIA.Core
{
    public class StudyGridInfo : GridInfo
    {
        private bool m_bAutoGrid = true;
        private bool m_bShowGridBoundaryOnMap;
        /// <summary>
        /// Starts as a solid black pen of width 0. The property setter below replaces the whole
        /// object.
        /// </summary>
        PenDesc m_GridBoundaryPen = new PenDesc(PenDesc.DashStyleType.SOLID, 0.0, Color.GetBlack());

        public bool AutoGrid
        {
            set {m_bAutoGrid = value;}
            get {return m_bAutoGrid;}
        }
        public bool ShowGridBoundaryOnMap
        {
            set {m_bShowGridBoundaryOnMap = value;}
            get {return m_bShowGridBoundaryOnMap;}
        }

        public PenDesc StudyGridBoundaryPen
        {
            get { return m_GridBoundaryPen; }
            set { m_GridBoundaryPen = value; }
        }

        public StudyGridInfo()
        {
        }

        /// <summary>
        /// Joins longitude, latitude, width and height with no separator between them, so the
        /// string changes whenever any bound changes. Point spacing is not included.
        /// </summary>
        public string toCRCStringForBounds()
        {
            return Longitude.ToString() +
                   Latitude.ToString() +
                   Width.ToString() +
                   Height.ToString();
        }

        /// <summary>
        /// Adds point spacing to the bounds string, so two grids with the same bounds but different
        /// spacing give different strings.
        /// </summary>
        public string toCRCString()
        {
            return toCRCStringForBounds() +
                   PointSpacing.ToString();
        }

        /// <summary>
        /// Only the bounds are returned. The column and row counts from GetBoundsAndDimension are
        /// discarded.
        /// </summary>
        public Geo.LatLng.LatLngBounds getBounds()
        {
            Geo.LatLng.LatLngBounds bounds;
            int columns, rows;
            this.GetBoundsAndDimension(out bounds, out columns, out rows, false);
            return bounds;
        }

        public override bool ReadXML(XmlNode node)
        {
            if (node == null || node.Name != "StudyGrid")
                return false;

            bool success = base.ReadXML(node);
            // The pen reads from the first child of the StudyGrid node, and only after a
            // successful base read. If the base read fails, false is returned and the pen is left
            // untouched.
            success = success ? this.m_GridBoundaryPen.ReadXML(node.FirstChild) : success;

            return success;
        }

        /// <summary>
        /// Expects the node above the grid element, matching the WriteXML layout: the grid is
        /// updated from node.FirstChild and the pen from that node's own first child.
        /// </summary>
        public override bool UpdateXML(XmlNode node)
        {
            bool success = base.UpdateXML(node.FirstChild);
            success = success ? this.m_GridBoundaryPen.UpdateXML(node.FirstChild.FirstChild) : success;

            return success;
        }

        public virtual bool WriteXML(XmlNode node, string nodeName)
        {
            this.m_XMLName = "StudyGrid";

            string[] orderArray = new string[] {  "Latitude",  "Longitude",  "Width",
			  "Height",  "PointSpacing",  "AutoGrid",  "ShowGridBoundaryOnMap", "StudyGridBoundaryPen"};
            this.m_XMLWriteOrder = orderArray;

            // Appends a new element named nodeName under node and writes the base grid fields
            // inside it. The pen is then written into the first child of that element under the
            // name StudyGridBoundaryPen.
            XmlDocument doc = node.OwnerDocument;
            XmlNode parentNode = doc.CreateNode(XmlNodeType.Element, nodeName, null);
            node.AppendChild(parentNode);

            bool success = base.WriteXML(parentNode);
            success = success ? this.m_GridBoundaryPen.WriteXML(parentNode.FirstChild, "StudyGridBoundaryPen") : success;

            return success;
        }
    }
}
