/*
 * Holds the settings for one ray-tracing model run: generation counts, wall transmissions, GPU
 * use, rays per receiver, vertical beam half-width, a building usage mode and a nested
 * TerrainFaceting object. Setters mark the object Updated through the base class, and the copy
 * constructor copies every field and builds a new TerrainFaceting from the source's. WriteXML lets
 * the base class write the listed properties and then writes the faceting inside the element it
 * created. ReadXML reads the base properties and then the faceting from the first child node, and
 * GetPreCRCStringForModel flattens all ten values into one string.
 */
using System;
using System.Xml;

namespace ALLATIA.Core.PropModel
{
    public class RemcomModelInfo : ALLATIABaseObject
    {
        public UInt32 NoOfReflectionGenerations
        {
            get { return _NoOfReflectionGenerations; }
            set { _NoOfReflectionGenerations = value; ObjectState = ObjectStateType.Updated; }
        }
        private UInt32 _NoOfReflectionGenerations = 7;

        public UInt32 NoOfDiffractionGenerations
        {
            get { return _NoOfDiffractionGenerations; }
            set { _NoOfDiffractionGenerations = value; ObjectState = ObjectStateType.Updated; }
        }
        private UInt32 _NoOfDiffractionGenerations = 1;

        public UInt32 NumberWallTransmissions
        {
            get { return _NumberWallTransmissions; }
            set { _NumberWallTransmissions = value; ObjectState = ObjectStateType.Updated; }
        }
        private UInt32 _NumberWallTransmissions = 1;

        public bool UseGPU
        {
            get { return _bUseGPU; }
            set { _bUseGPU = value; ObjectState = ObjectStateType.Updated; }
        }
        private bool _bUseGPU = true;

        public UInt32 NoOfRaysPerRx
        {
            get { return _NoOfRaysPerRx; }
            set { _NoOfRaysPerRx = value; ObjectState = ObjectStateType.Updated; }
        }
        private UInt32 _NoOfRaysPerRx = 16;

        public UInt32 VerticalBeamHalfWidth
        {
            get { return _VerticalBeamHalfWidth; }
            set { _VerticalBeamHalfWidth = value; ObjectState = ObjectStateType.Updated; }
        }
        private UInt32 _VerticalBeamHalfWidth = 90;

        /// <summary>
        /// Two modes; the default chosen below is RELATIVE_TO_GROUND, and the member name's
        /// ToString text is what GetPreCRCStringForModel appends.
        /// </summary>
        public enum BuildingUsageType
        {
            AMSL,
            RELATIVE_TO_GROUND
        }
        private BuildingUsageType _BuildingUsageType = BuildingUsageType.RELATIVE_TO_GROUND;

        public BuildingUsageType BuildingUsage
        {
            get { return _BuildingUsageType; }
            set { _BuildingUsageType = value; ObjectState = ObjectStateType.Updated; }
        }

        public TerrainFaceting TerrainFaceting
        {
            get { return _TerrainFaceting; }
            set { _TerrainFaceting = value; ObjectState = ObjectStateType.Updated; }
        }
        /// <summary>
        /// Created with the object so ReadXML, WriteXML and GetPreCRCStringForModel can use it
        /// without a null check; the setter accepts any replacement.
        /// </summary>
        private TerrainFaceting _TerrainFaceting = new TerrainFaceting();

        #region Constructors/Destructors
        //--------------------------------------------------------------
        // name: Default Constructor
        // description: actual instance creation code
        // parameters: none
        // precondition: valid call
        // postcondition: new instance of this class will be created
        //---------------------------------------------------------------
        public RemcomModelInfo()
        {
        }

        //--------------------------------------------------------------
        // name: Copy Constructor
        // description: clone a RemcomModelInfo object
        // parameters: none
        // precondition: valid call
        // postcondition: new instance of this class will be created
        //---------------------------------------------------------------
        public RemcomModelInfo(RemcomModelInfo info)
        {
            _NoOfReflectionGenerations = info._NoOfReflectionGenerations;
            _NoOfDiffractionGenerations = info._NoOfDiffractionGenerations;
            _NumberWallTransmissions = info._NumberWallTransmissions;
            _bUseGPU = info._bUseGPU;
            _BuildingUsageType = info._BuildingUsageType;
            _NoOfRaysPerRx = info._NoOfRaysPerRx;
            _VerticalBeamHalfWidth = info._VerticalBeamHalfWidth;
            // A new TerrainFaceting is built from the source's, so the copy does not share the
            // faceting object; the remaining fields are value types copied directly.
            _TerrainFaceting = new TerrainFaceting(info._TerrainFaceting);

        }
        #endregion

        //--------------------------------------------------------------
        // name: ReadXML
        // description: Read XML and verify RemcomModelInfo object type
        // parameters: XML node
        // precondition: n/a
        // postcondition: n/a
        //---------------------------------------------------------------
        public override bool ReadXML(XmlNode theNode)
        {
            bool success = base.ReadXML(theNode);
            // The faceting is read only if the base read succeeded, and always from the first
            // child of theNode, so that child must be the TerrainFaceting element.
            if (success) success = _TerrainFaceting.ReadXML(theNode.ChildNodes[0]);
            return success;
        }

        //--------------------------------------------------------------
        // name: WriteXML
        // description: Write the instance to XML as an XmlNode
        // parameters: none
        // precondition: n/a
        // postcondition: n/a
        //---------------------------------------------------------------
        public override bool WriteXML(XmlNode theNode)
        {
            // The element name and property order are set on each write rather than in the
            // constructor; the array lists seven properties and leaves out TerrainFaceting, which
            // is written separately below.
            m_XMLName = "RemcomModelInfo";
            m_XMLWriteOrder = new string[] {   "NoOfReflectionGenerations"
                                                        , "NoOfDiffractionGenerations"
                                                        , "NoOfRaysPerRx"
                                                        , "NumberWallTransmissions"
                                                        , "UseGPU"
                                                        , "BuildingUsage"
                                                        , "VerticalBeamHalfWidth"
                                                      };
            bool success = base.WriteXML(theNode);
            // Finds the first child of theNode named RemcomModelInfo, which holds the faceting; if
            // base.WriteXML failed, the faceting is skipped but the loop still stops at that
            // match.
            foreach (System.Xml.XmlNode node in theNode.ChildNodes)
            {
                if (node.Name != m_XMLName) continue;
                if (success) success = _TerrainFaceting.WriteXML(node);
                break;
            }
            return success;
        }

        /// <summary>
        /// Concatenates ten values in a fixed order with no separators; with defaults this gives
        /// "711TrueRELATIVE_TO_GROUND16900.25100060" (7, 1, 1, True, RELATIVE_TO_GROUND, 16, 90,
        /// 0.25, 1000, 60), and reordering or adding a field changes the string for unchanged
        /// settings.
        /// </summary>
        public string GetPreCRCStringForModel()
        {
            //serialize all data members in a string.
            string combinedData = _NoOfReflectionGenerations.ToString();
            combinedData += _NoOfDiffractionGenerations.ToString();
            combinedData += _NumberWallTransmissions.ToString();
            combinedData += _bUseGPU.ToString();
            combinedData += _BuildingUsageType.ToString();
            combinedData += _NoOfRaysPerRx.ToString();
            combinedData += _VerticalBeamHalfWidth.ToString();
            // BorderWidth is a double formatted with the current culture, so 0.25 can appear with
            // a comma as the decimal separator on some systems and change the string.
            combinedData += _TerrainFaceting.BorderWidth.ToString();
            combinedData += _TerrainFaceting.MaxNumTriangles.ToString();
            combinedData += _TerrainFaceting.MinGridSpacing.ToString();

            return combinedData;
        }
    }
}
