/*
 * Describes map windows and reads and writes them as XML. A View carries its name, position, size
 * and visibility, along with map preferences, map layers and area, route and multipoint study
 * collections. Views holds the list of View objects and a last-active index. Both ReadXML methods
 * check the element name, let the base class read the object's own fields, and then hand child
 * nodes to the nested readers. Success flags are chained, so after the first false every later
 * read or write step is skipped, though the loops still run to the end. The tooltip classes share
 * one Enabled flag and differ only by XML element name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml;

using ALLATIA.Core.Layers;
using ALLATIA.Core.Studies.Area;
using ALLATIA.Core.Studies.Multipoint;
using ALLATIA.Core.Studies.Route;

namespace ALLATIA.Core.Views
{
    #region MAP Related

    /// <summary>
    /// Enabled defaults to false, and changing it marks the object Updated.
    /// </summary>
    public class ToolTipOptionsInfo : ALLATIABaseObject
    {
        private Boolean _Enabled = false;
        public Boolean Enabled
        {
            get { return _Enabled; }
            set { _Enabled = value; ObjectState = ObjectStateType.Updated; }
        }

    }
    /// <summary>
    /// The constructor fills all three options, so none of these properties starts as null.
    /// </summary>
    public class ToolTipOptions
    {
        public SiteToolTipOptionsInfo Site { get; set; }
        public CpeToolTipOptionsInfo CPE { get; set; }
        public LinkToolTipOptionsInfo Link { get; set; }

        public ToolTipOptions()
        {
            this.Site = new SiteToolTipOptionsInfo();
            this.CPE = new CpeToolTipOptionsInfo();
            this.Link = new LinkToolTipOptionsInfo();
        }

    }

    public class SiteToolTipOptionsInfo : ToolTipOptionsInfo
    {
        public SiteToolTipOptionsInfo()
        {
            m_XMLName = "SiteToolTipOptionsInfo";
        }
    }

    public class CpeToolTipOptionsInfo : ToolTipOptionsInfo
    {
        public CpeToolTipOptionsInfo()
        {
            m_XMLName = "CPEToolTipOptionsInfo";
        }
    }

    public class LinkToolTipOptionsInfo : ToolTipOptionsInfo
    {
        public LinkToolTipOptionsInfo()
        {
            m_XMLName = "LinkToolTipOptionsInfo";
        }
    }


    /// <summary>
    /// By default the window is shown, not maximized, 400 by 300, and placed at 0,0.
    /// </summary>
    public class View : ALLATIABaseObject
    {
        #region Private Member Variables
        private String _Name = "";
        private Int32 _Top = 0;
        private Int32 _Left = 0;
        private Int32 _Width = 400;
        private Int32 _Height = 300;
        private Boolean _Show = true;
        private Boolean _Maximized = false;
        /// <summary>
        /// Taken from MapPrefInfo.GetInstance() rather than constructed. No property exposes it, so
        /// only ReadXML and WriteXML reach it.
        /// </summary>
        private MapPrefInfo _MapPrefInfo = MapPrefInfo.GetInstance();

        private MapLayers _MapLayers = new MapLayers();

        private AreaStudyInfos _AreaStudies = new AreaStudyInfos();

        private RouteStudyInfos _RouteStudies = new RouteStudyInfos();

        private MptStudyInfos _MptStudies = new MptStudyInfos();
        #endregion

        public View() 
        {
            m_XMLName = "View";
        }

        public String Name
        {
            get { return _Name; }
            set { _Name = value; ObjectState = ObjectStateType.Updated; }
        }
        public Int32 Top
        {
            get { return _Top; }
            set { _Top = value; ObjectState = ObjectStateType.Updated; }
        }
        public Int32 Left
        {
            get { return _Left; }
            set { _Left = value; ObjectState = ObjectStateType.Updated; }
        }
        public Int32 Width
        {
            get { return _Width; }
            set { _Width = value; ObjectState = ObjectStateType.Updated; }
        }
        public Int32 Height
        {
            get { return _Height; }
            set { _Height = value; ObjectState = ObjectStateType.Updated; }
        }

        public Boolean Show
        {
            get { return _Show; }
            set { _Show = value; ObjectState = ObjectStateType.Updated; }
        }
        public Boolean Maximized
        {
            get { return _Maximized; }
            set { _Maximized = value; ObjectState = ObjectStateType.Updated; }
        }

        public MapLayers MapLayers
        {
            get
            {
                return _MapLayers;
            }
            set
            {
                _MapLayers = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public AreaStudyInfos AreaStudies
        {
            get { return _AreaStudies; }
            set { _AreaStudies = value; ObjectState = ObjectStateType.Updated; }
        }

        public RouteStudyInfos RouteStudies
        {
            get { return _RouteStudies; }
            set { _RouteStudies = value; ObjectState = ObjectStateType.Updated; }
        }

        public MptStudyInfos MptStudies
        {
            get { return _MptStudies; }
            set { _MptStudies = value; ObjectState = ObjectStateType.Updated; }
        }

        /// <summary>
        /// Returns false for null or for a node not named View. Children are matched by exact,
        /// case-sensitive name and read in document order. Unknown names are ignored, and a
        /// repeated name is read again into the same object. Once a step returns false, later
        /// children are skipped and false is returned.
        /// </summary>
        public override bool ReadXML(XmlNode node)
        {
            if (node == null || node.Name != "View") return false;
            
            Boolean success = base.ReadXML(node);

            foreach (XmlNode child in node)
            {
                if (child.Name == "MapPref")
                    success = success ? _MapPrefInfo.ReadXML(child) : success;

                if (child.Name == "AreaStudies")
                    success = success ? _AreaStudies.ReadXML(child) : success;

                if (child.Name == "RouteStudies")
                    success = success ? _RouteStudies.ReadXML(child) : success;

                if (child.Name == "MultipointStudies")
                    success = success ? _MptStudies.ReadXML(child) : success;

                if (child.Name == "MapLayers")
                    success = success ? _MapLayers.ReadXML(child) : success;
            }

            return success;
        }

        /// <summary>
        /// Only the base-class fields are updated, from the node's first child, and the
        /// preferences, layers and studies are left untouched.
        /// </summary>
        public override bool UpdateXML(XmlNode node)
        {
            return base.UpdateXML(node.FirstChild);
        }

        /// <summary>
        /// Resets the element name and the seven-field write order. The same parent node then goes
        /// to each nested part in a fixed order: preferences, area, route and multipoint studies,
        /// then layers. No part is written after the first failure.
        /// </summary>
        public override bool WriteXML(XmlNode node)
        {
            m_XMLName = "View";
            m_XMLWriteOrder = new String[] { "Name", "Top", "Left", "Width", "Height", "Show", "Maximized" };
            Boolean success = base.WriteXML(node);

            success = success ? _MapPrefInfo.WriteXML(node) : success;
            success = success ? _AreaStudies.WriteXML(node) : success;
            success = success ? _RouteStudies.WriteXML(node) : success;
            success = success ? _MptStudies.WriteXML(node) : success;
            success = success ? _MapLayers.WriteXML(node) : success;

            return success;
        }
    }

    public class Views :ALLATIABaseObject
    {
        #region Private Member Variables
        private List<View> _Views = new List<View>();
        private Int32 _LastActive = 0;
        private Int32 _Size = 0;
        #endregion

        public Views()
        {
            m_XMLName = "Views";
        }

        public Int32 LastActive
        {
            get { return _LastActive; }
            set { _LastActive = value; ObjectState = ObjectStateType.Updated; }
        }
        /// <summary>
        /// Reads as the current number of views in MapViews.
        /// </summary>
        public Int32 Size
        {
            get { return _Views.Count(); }
            set { _Size = value; ObjectState = ObjectStateType.Updated; }
        }

        public List<View> MapViews
        {
            get { return _Views; }
            set { _Views = value; ObjectState = ObjectStateType.Updated; }
        }

        /// <summary>
        /// Appends to the existing list without clearing it, so reading twice keeps the first set.
        /// Every child must be a View element, because any other name makes View.ReadXML return
        /// false and ends reading. If base.ReadXML fails, no view is added.
        /// </summary>
        public override bool ReadXML(XmlNode node)
        {
            if (node == null || node.Name != "Views") return false;

            Boolean success = base.ReadXML(node);

            Int32 childCount = node.ChildNodes.Count;

            // Every view that is read successfully is added to _Views. Reading stops
            // after the first failure.
            for (Int32 p = 0; p < childCount; p++)
            {
                View view = new View();
                success = success ? view.ReadXML(node.ChildNodes[p]) : success;
                if (success) _Views.Add(view);
            }

            return success;
        }

        /// <summary>
        /// Always returns true and leaves the node unchanged.
        /// </summary>
        public override bool UpdateXML(XmlNode node)
        {
            return true;
        }

        /// <summary>
        /// Writes its own fields and then passes the same node to each view in list order. The
        /// remaining views are skipped after the first failure.
        /// </summary>
        public override bool WriteXML(XmlNode node)
        {
            m_XMLName = "Views";
            Boolean success = base.WriteXML(node);

            foreach (View mapView in _Views)
            {
                success = success ? mapView.WriteXML(node) : success;
            }

            return success;
        }
    }
    #endregion

}
