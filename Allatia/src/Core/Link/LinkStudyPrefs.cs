/*
 * Holds the display options of the link profile study: on/off switches for the signal path,
 * terrain, obstacles, clutter, buildings, grid and the Fresnel zone and k-factor lines, numeric
 * scales and radii, and the pens, fill, fonts and color used to draw them. Every property setter
 * stores its value and marks ObjectState as Updated. WriteXML lists the scalar settings by name
 * for the base write, then writes thirteen drawing objects in a fixed order, each under the first
 * child with its own element name. ReadXML reads the same thirteen objects back from child
 * positions 0 to 12 in that order, stopping at the first failure.
 */
using System.Xml;

using ALLATIA.Util;

namespace ALLATIA.Core.Link
{
    /// <summary>
    /// Display preferences of the link profile study.
    /// </summary>
    public class LinkStudyPrefs : ALLATIABaseObject
    {
        #region Members

        /// <summary>
        /// These flags have no initializer and start false, so a new instance shows none of these
        /// items until they are set.
        /// </summary>
        private bool _FlatEarth;
        private bool _ShowSignalPath;
        private bool _ShowTerrainProfile;
        private bool _ShowObstacles;
        private bool _ShowLandUseClutterData;
        private bool _ShowBuildingProfiles;
        private bool _ShowGrid;
        /// <summary>
        /// Turns use of _VerticalScale on or off; the two values are stored and written
        /// independently.
        /// </summary>
        private bool _UseVerticalScale;
        /// <summary>
        /// Starts at 0.0 and is not tied to _UseVerticalScale by any code here.
        /// </summary>
        private double _VerticalScale;
        /// <summary>
        /// Starts at the enum's default value until set or read.
        /// </summary>
        private FillDesc.StyleType _LandUseClutterFillStyle;
        private bool _ShowFresnelZoneRadiusNo1;
        private bool _ShowFresnelZoneRadiusNo2;
        private bool _ShowFresnelZoneRadiusNo3;
        /// <summary>
        /// The two k-factor lines start visible, while the three Fresnel zone lines above start
        /// hidden.
        /// </summary>
        private bool _ShowKFactorNo2 = true;
        private bool _ShowKFactorNo3 = true;
        /// <summary>
        /// Drawing objects are created up front, since ReadXML and WriteXML call into them
        /// directly.
        /// </summary>
        private PenDesc _SignalPathPen = new PenDesc();
        private PenDesc _TerrainPen = new PenDesc();
        private PenDesc _ObstaclePen = new PenDesc();
        private PenDesc _GridPen = new PenDesc();
        private FillDesc _BuildingFill = new FillDesc();
        /// <summary>
        /// Two separate fonts: one for graph labels and one for printed columns.
        /// </summary>
        private ALLATIAFont _GraphLabelFont = new ALLATIAFont();
        private ALLATIAFont _PrintColumnFont = new ALLATIAFont();
        /// <summary>
        /// Black until changed or read from XML.
        /// </summary>
        private Color _DefaultGroundCoverColor = Color.GetBlack();
        /// <summary>
        /// Defaults: each Fresnel zone radius is 0.6 and each k-factor is 1.0.
        /// </summary>
        private double _FresnelZoneRadiusNo1 = 0.6;
        private double _FresnelZoneRadiusNo2 = 0.6;
        private double _FresnelZoneRadiusNo3 = 0.6;
        private double _KFactorNo2 = 1.0;
        private double _KFactorNo3 = 1.0;
        /// <summary>
        /// Each extra k-factor line and each Fresnel zone line has its own pen.
        /// </summary>
        private PenDesc _KFactorPenNo2 = new PenDesc();
        private PenDesc _KFactorPenNo3 = new PenDesc();
        private PenDesc _FresnelZoneRadiusPenNo1 = new PenDesc();
        private PenDesc _FresnelZoneRadiusPenNo2 = new PenDesc();
        private PenDesc _FresnelZoneRadiusPenNo3 = new PenDesc();

        #endregion


        #region Set/Get Methods

        /// <summary>
        /// Each setter below stores the value and sets ObjectState to Updated, even when the new
        /// value equals the old one.
        /// </summary>
        public bool FlatEarth
        { 
            get { return _FlatEarth; } 
            set { _FlatEarth = value; ObjectState = ObjectStateType.Updated; } 
        }

        public bool ShowSignalPath
        { 
            get { return _ShowSignalPath; } 
            set { _ShowSignalPath = value; ObjectState = ObjectStateType.Updated; } 
        }

        public bool ShowTerrainProfile
        { 
            get { return _ShowTerrainProfile; } 
            set { _ShowTerrainProfile = value; ObjectState = ObjectStateType.Updated; } 
        }

        public bool ShowObstacles
        { 
            get { return _ShowObstacles; } 
            set { _ShowObstacles = value; ObjectState = ObjectStateType.Updated; } 
        }

        public bool ShowLandUseClutterData
        { 
            get { return _ShowLandUseClutterData; } 
            set { _ShowLandUseClutterData = value; ObjectState = ObjectStateType.Updated; } 
        }

        public bool ShowBuildingProfiles
        { 
            get { return _ShowBuildingProfiles; } 
            set { _ShowBuildingProfiles = value; ObjectState = ObjectStateType.Updated; } 
        }

        public bool ShowGrid
        { 
            get { return _ShowGrid; } 
            set { _ShowGrid = value; ObjectState = ObjectStateType.Updated; } 
        }

	    /// <summary>
	    /// Paired with VerticalScale; the flag and the scale are written as two separate values.
	    /// </summary>
	    public bool UseVerticalScale
        { 
            get { return _UseVerticalScale; } 
            set { _UseVerticalScale = value; ObjectState = ObjectStateType.Updated; } 
        }


        /// <summary>
        /// Stored as given; nothing here checks its range.
        /// </summary>
        public double VerticalScale
        { 
            get { return _VerticalScale; } 
            set { _VerticalScale = value; ObjectState = ObjectStateType.Updated; } 
        }

        /// <summary>
        /// k-factor lines No2 and No3 each have a show flag, a value and a pen; this class has no
        /// No1 k-factor.
        /// </summary>
        public bool ShowKFactorNo2
        { 
            get { return _ShowKFactorNo2; } 
            set { _ShowKFactorNo2 = value; ObjectState = ObjectStateType.Updated; } 
        }

        public bool ShowKFactorNo3
        { 
            get { return _ShowKFactorNo3; } 
            set { _ShowKFactorNo3 = value; ObjectState = ObjectStateType.Updated; } 
        }

        /// <summary>
        /// Stored as a StyleType value, separate from the settings held in BuildingFill.
        /// </summary>
        public FillDesc.StyleType LandUseClutterFillStyle
        { 
            get { return _LandUseClutterFillStyle; } 
            set { _LandUseClutterFillStyle = value; ObjectState = ObjectStateType.Updated; } 
        }

        /// <summary>
        /// Setters for pens, fill, fonts and color replace the whole object, and later ReadXML and
        /// WriteXML calls then work on the new one.
        /// </summary>
        public PenDesc SignalPathPen
        { 
            get { return _SignalPathPen; } 
            set { _SignalPathPen = value; ObjectState = ObjectStateType.Updated; } 
        }

        public PenDesc TerrainPen
        { 
            get { return _TerrainPen; } 
            set { _TerrainPen = value; ObjectState = ObjectStateType.Updated; } 
        }

        public PenDesc ObstaclePen
        { 
            get { return _ObstaclePen; } 
            set { _ObstaclePen = value; ObjectState = ObjectStateType.Updated; } 
        }

        public PenDesc GridPen
        { 
            get { return _GridPen; } 
            set { _GridPen = value; ObjectState = ObjectStateType.Updated; } 
        }

        public FillDesc BuildingFill
        { 
            get { return _BuildingFill; } 
            set { _BuildingFill = value; ObjectState = ObjectStateType.Updated; } 
        }

        public ALLATIAFont GraphLabelFont
        { 
            get { return _GraphLabelFont; } 
            set { _GraphLabelFont = value; ObjectState = ObjectStateType.Updated; } 
        }

        public ALLATIAFont PrintColumnFont
        { 
            get { return _PrintColumnFont; } 
            set { _PrintColumnFont = value; ObjectState = ObjectStateType.Updated; } 
        }

        /// <summary>
        /// Written under the element name default_groundcover and read back from child 7.
        /// </summary>
        public Color DefaultGroundCoverColor
        { 
            get { return _DefaultGroundCoverColor; } 
            set { _DefaultGroundCoverColor = value; ObjectState = ObjectStateType.Updated; } 
        }

        /// <summary>
        /// Three Fresnel zone radii, numbered 1 to 3, each with its own show flag and pen.
        /// </summary>
        public double FresnelZoneRadiusNo1
        { 
            get { return _FresnelZoneRadiusNo1; } 
            set { _FresnelZoneRadiusNo1 = value; ObjectState = ObjectStateType.Updated; } 
        }

        public double FresnelZoneRadiusNo2
        { 
            get { return _FresnelZoneRadiusNo2; } 
            set { _FresnelZoneRadiusNo2 = value; ObjectState = ObjectStateType.Updated; } 
        }

        public double FresnelZoneRadiusNo3
        { 
            get { return _FresnelZoneRadiusNo3; } 
            set { _FresnelZoneRadiusNo3 = value; ObjectState = ObjectStateType.Updated; } 
        }

        public double KFactorNo2
        { 
            get { return _KFactorNo2; } 
            set { _KFactorNo2 = value; ObjectState = ObjectStateType.Updated; } 
        }

        public double KFactorNo3
        { 
            get { return _KFactorNo3; } 
            set { _KFactorNo3 = value; ObjectState = ObjectStateType.Updated; } 
        }

        /// <summary>
        /// Show flags for the three Fresnel zone lines start false.
        /// </summary>
        public bool ShowFresnelZoneRadiusNo1
        { 
            get { return _ShowFresnelZoneRadiusNo1; } 
            set { _ShowFresnelZoneRadiusNo1 = value; ObjectState = ObjectStateType.Updated; } 
        }

        public bool ShowFresnelZoneRadiusNo2
        { 
            get { return _ShowFresnelZoneRadiusNo2; } 
            set { _ShowFresnelZoneRadiusNo2 = value; ObjectState = ObjectStateType.Updated; } 
        }

        public bool ShowFresnelZoneRadiusNo3
        { 
            get { return _ShowFresnelZoneRadiusNo3; } 
            set { _ShowFresnelZoneRadiusNo3 = value; ObjectState = ObjectStateType.Updated; } 
        }

        /// <summary>
        /// Pens for k-factor lines No2 and No3, read back from children 8 and 9.
        /// </summary>
        public PenDesc KFactorPenNo2
        { 
            get { return _KFactorPenNo2; } 
            set { _KFactorPenNo2 = value; ObjectState = ObjectStateType.Updated; } 
        }

        public PenDesc KFactorPenNo3
        { 
            get { return _KFactorPenNo3; } 
            set { _KFactorPenNo3 = value; ObjectState = ObjectStateType.Updated; } 
        }

        /// <summary>
        /// Fresnel zone pens No1 to No3, read back from children 10 to 12.
        /// </summary>
        public PenDesc FresnelZoneRadiusPenNo1
        { 
            get { return _FresnelZoneRadiusPenNo1; } 
            set { _FresnelZoneRadiusPenNo1 = value; ObjectState = ObjectStateType.Updated; } 
        }

        public PenDesc FresnelZoneRadiusPenNo2
        { 
            get { return _FresnelZoneRadiusPenNo2; } 
            set { _FresnelZoneRadiusPenNo2 = value; ObjectState = ObjectStateType.Updated; } 
        }

        public PenDesc FresnelZoneRadiusPenNo3
        { 
            get { return _FresnelZoneRadiusPenNo3; } 
            set { _FresnelZoneRadiusPenNo3 = value; ObjectState = ObjectStateType.Updated; } 
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Reads the base data, then the thirteen drawing objects from child positions 0 to 12;
        /// each step runs only while all earlier ones returned true, so a failure leaves later
        /// objects at their previous values.
        /// </summary>
        public override bool ReadXML(XmlNode node)
        {
            //Read Base object data
            bool resVal = base.ReadXML(node);

            // Child order matches the write order below: signal path, terrain, obstacle and grid
            // pens, building fill, label and print fonts, ground color, then the k-factor and
            // Fresnel zone pens.
            if (resVal == true)
                resVal = _SignalPathPen.ReadXML(node.ChildNodes[0]);
            if (resVal == true)
                resVal = _TerrainPen.ReadXML(node.ChildNodes[1]);
            if (resVal == true)
                resVal = _ObstaclePen.ReadXML(node.ChildNodes[2]);
            if (resVal == true)
                resVal = _GridPen.ReadXML(node.ChildNodes[3]);
            if (resVal == true)
                resVal = _BuildingFill.ReadXML(node.ChildNodes[4]);
            if (resVal == true)
                resVal = _GraphLabelFont.ReadXML(node.ChildNodes[5]);
            if (resVal == true)
                resVal = _PrintColumnFont.ReadXML(node.ChildNodes[6]);
            if (resVal == true)
                resVal = _DefaultGroundCoverColor.ReadXML(node.ChildNodes[7]);
            
            // Children 8 to 12 hold the k-factor pens No2 and No3 and the Fresnel zone pens No1 to
            // No3.
            if (resVal == true)
                resVal = _KFactorPenNo2.ReadXML(node.ChildNodes[8]);
            if (resVal == true)
                resVal = _KFactorPenNo3.ReadXML(node.ChildNodes[9]);
            if (resVal == true)
                resVal = _FresnelZoneRadiusPenNo1.ReadXML(node.ChildNodes[10]);
            if (resVal == true)
                resVal = _FresnelZoneRadiusPenNo2.ReadXML(node.ChildNodes[11]);
            if (resVal == true)
                resVal = _FresnelZoneRadiusPenNo3.ReadXML(node.ChildNodes[12]);

            return resVal;
        }

        /// <summary>
        /// Sets the element name and the scalar write order before the base write; the drawing
        /// objects are written after it.
        /// </summary>
        public override bool WriteXML(XmlNode LinkStudyPrefsNode)
        {
            //Set XML Key data
            m_XMLName = "LinkStudy";
            // Names match this class's public scalar properties; pens, fill, fonts and color are
            // not listed because each writes itself below.
            string[] XMLorder = {
                "FlatEarth",
                "ShowSignalPath",
                "ShowTerrainProfile",
                "ShowObstacles",
                "ShowLandUseClutterData",
                "ShowBuildingProfiles",
                "ShowGrid",
                "UseVerticalScale",
                "VerticalScale",
                "ShowKFactorNo2",
                "ShowKFactorNo3",
                "LandUseClutterFillStyle",
                "FresnelZoneRadiusNo1",
                "FresnelZoneRadiusNo2",
                "FresnelZoneRadiusNo3",
                "KFactorNo2",
                "KFactorNo3",
                "ShowFresnelZoneRadiusNo1",
                "ShowFresnelZoneRadiusNo2",
                "ShowFresnelZoneRadiusNo3" };
            m_XMLWriteOrder = XMLorder;

            //Do the standard write out of objects id such as name, guid
            bool bOK = base.WriteXML(LinkStudyPrefsNode);

            // Each object is written under the first child with the given element name; the order
            // here matches the positions ReadXML reads from.
            if (bOK == true)
                bOK = _SignalPathPen.WriteXML(LinkStudyPrefsNode.ChildNodes[0], "SignalPathPen");
            if (bOK == true)
                bOK = _TerrainPen.WriteXML(LinkStudyPrefsNode.ChildNodes[0], "TerrainPen");
            if (bOK == true)
                bOK = _ObstaclePen.WriteXML(LinkStudyPrefsNode.ChildNodes[0], "ObstaclePen");
            if (bOK == true)
                bOK = _GridPen.WriteXML(LinkStudyPrefsNode.ChildNodes[0], "GridPen");
            if (bOK == true)
                bOK = _BuildingFill.WriteXML(LinkStudyPrefsNode.ChildNodes[0], "BuildingFill");
            if (bOK == true)
                bOK = _GraphLabelFont.WriteXML(LinkStudyPrefsNode.ChildNodes[0], "GraphLabelFont");
            if (bOK == true)
                bOK = _PrintColumnFont.WriteXML(LinkStudyPrefsNode.ChildNodes[0], "PrintColumnFont");
            if (bOK == true)
                bOK = _DefaultGroundCoverColor.WriteXML(LinkStudyPrefsNode.ChildNodes[0], "default_groundcover");
            
            // From here the element names use lower case with underscores, like
            // default_groundcover above.
            if (bOK == true)
                bOK = _KFactorPenNo2.WriteXML(LinkStudyPrefsNode.ChildNodes[0], "k_factor_pen_no2");
            if (bOK == true)
                bOK = _KFactorPenNo3.WriteXML(LinkStudyPrefsNode.ChildNodes[0], "k_factor_pen_no3");
            if (bOK == true)
                bOK = _FresnelZoneRadiusPenNo1.WriteXML(LinkStudyPrefsNode.ChildNodes[0], "fresnel_zone_radius_pen_no1");
            if (bOK == true)
                bOK = _FresnelZoneRadiusPenNo2.WriteXML(LinkStudyPrefsNode.ChildNodes[0], "fresnel_zone_radius_pen_no2");
            if (bOK == true)
                bOK = _FresnelZoneRadiusPenNo3.WriteXML(LinkStudyPrefsNode.ChildNodes[0], "fresnel_zone_radius_pen_no3");

            // Returns false as soon as one write fails; the objects after it are then not written.
            return bOK;
        }
        #endregion
    }
}
