using System;
using System.Xml;

namespace ALLATIA.Core.PropModel
{
    /// <summary>
    /// Settings for faceting the terrain used by the external ray tracer. Its values are also
    /// included in the owner's pre-CRC string.
    /// </summary>
    public class TerrainFaceting : ALLATIABaseObject
    {
        public int MaxNumTriangles
        {
            get { return _MaxNumTriangles; }
            set { _MaxNumTriangles = value; ObjectState = ObjectStateType.Updated; }
        }
        private int _MaxNumTriangles = 1000;

        public int MinGridSpacing
        {
            get { return _MinGridSpacing; }
            set { _MinGridSpacing = value; ObjectState = ObjectStateType.Updated; }
        }
        private int _MinGridSpacing = 60;

        public double BorderWidth
        {
            get { return _BorderWidth; }
            set { _BorderWidth = value; ObjectState = ObjectStateType.Updated; }
        }
        private double _BorderWidth = 0.25;

        //--------------------------------------------------------------
        // name: Default Constructor
        // description: actual instance creation code
        // parameters: none
        // precondition: valid call
        // postcondition: new instance of this class will be created
        //---------------------------------------------------------------
        public TerrainFaceting() 
        { }

        //--------------------------------------------------------------
        // name: Copy Constructor
        // description: clone a TerrainFaceting object
        // parameters: none
        // precondition: valid call
        // postcondition: new instance of this class will be created
        //---------------------------------------------------------------
        public TerrainFaceting(TerrainFaceting info)
        {
            _BorderWidth = info._BorderWidth;
            _MaxNumTriangles = info._MaxNumTriangles;
            _MinGridSpacing = info._MinGridSpacing;
        }

        /// <summary>
        /// Sets the element name and field order just before the base write, as RemcomModelInfo
        /// does.
        /// </summary>
        public override bool WriteXML(XmlNode theNode)
        {
            m_XMLName = "TerrainFaceting";
            m_XMLWriteOrder = new string[] { "MaxNumTriangles",
                                                      "MinGridSpacing",
                                                      "BorderWidth" };
            return base.WriteXML(theNode);
        }
    }
}
