using System.Xml;

namespace ALLATIA.Core.PropModel
{
    /// <summary>
    /// Model info is stored at simplified indoor instance level
    /// </summary>
    public class COST231SimplifiedIndoorModelInfo : ALLATIABaseObject
    {
        /// <summary>
        /// Display strings are matched to enum values by position; the enum starts at 1, so look up
        /// with (int)value - 1.
        /// </summary>
        public static string[] SystemUrbanEnvironmentTypeStrings = { "medium sized cities", "metropolitan centers" };
        /// <summary>
        /// Numbering starts at 1, so a default(SystemUrbanEnvironmentType) of 0 names no member;
        /// the field default is set explicitly below.
        /// </summary>
        public enum SystemUrbanEnvironmentType
        {
            Medium_Sized_Cities = 1,
            Metropolitan_Centers = 2
        };

        private double _AverageBuildingHeight = 15.0;
        /// <summary>
        /// Every setter marks the object Updated even when the value is unchanged, so assigning the
        /// same value still counts as a change.
        /// </summary>
        public double AverageBuildingHeight
        {
            get { return _AverageBuildingHeight; }
            set
            {
                // No range checking is done here or in the other setters; any double, including
                // negative or zero, is stored as given.
                _AverageBuildingHeight = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// The average width of the road between the buildings.
        /// </summary>
        private double _AverageRoadWidth = 15;
        public double AverageRoadWidth
        {
            get { return _AverageRoadWidth; }
            set
            {
                _AverageRoadWidth = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// The average distance between buildings
        /// </summary>
        private double _AverageBuildingSeparation = 30;
        public double AverageBuildingSeparation
        {
            get { return _AverageBuildingSeparation; }
            set
            {
                _AverageBuildingSeparation = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// The orientation of the road relative to the radio path 0 degrees is parallel to the radio path.
        /// </summary>
        private double _AverageRoadOrientation = 90.0;
        public double AverageRoadOrientationRelativeToRadioPath
        {
            get { return _AverageRoadOrientation; }
            set
            {
                _AverageRoadOrientation = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Within simplified indoor model, we treat the building as a whole system
        /// The urban environment of the system will affect the pathloss exponent used in the model.
        /// </summary>
        private SystemUrbanEnvironmentType _SystemUrbanEnvironment = SystemUrbanEnvironmentType.Medium_Sized_Cities;
        public SystemUrbanEnvironmentType SystemUrbanEnvironment
        {
            get { return _SystemUrbanEnvironment; }
            set
            {
                _SystemUrbanEnvironment = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Attenuation exponent for path distance less than breakpoint distance
        /// </summary>
        private double _AttenuationExponent1 = 2.0;
        public double SimplifiedIndoorAttenuationExponent1
        {
            get { return _AttenuationExponent1; }
            set
            {
                _AttenuationExponent1 = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Attenuation exponent for path distance greater than breakpoint distance
        /// </summary>
        private double _AttenuationExponent2 = 3.5;
        public double SimplifiedIndoorAttenuationExponent2
        {
            get { return _AttenuationExponent2; }
            set
            {
                _AttenuationExponent2 = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        ///  In meters.  Used if radially extended path.
        /// </summary>
        private double _FloorToCeilingHeight = 4.0;
        public double FloorToCeilingHeightForSimplifiedIndoorModel
        {
            get { return _FloorToCeilingHeight; }
            set
            {
                _FloorToCeilingHeight = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Flag to use a free space propagation path when the building separation distance is less than the breakpoint.
        /// </summary>
        private bool _UseDiffractionPath = true;
        public bool UseDiffractionPathForSimplifiedIndoorModel
        {
            get { return _UseDiffractionPath; }
            set
            {
                _UseDiffractionPath = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public COST231SimplifiedIndoorModelInfo() { }

        /// <summary>
        /// Copies the backing fields directly, so the new object's ObjectState is not set by these
        /// assignments, unlike going through the setters.
        /// </summary>
        public COST231SimplifiedIndoorModelInfo(COST231SimplifiedIndoorModelInfo info)
        {
            // A field added to this class must also be copied here, or copies will silently keep
            // its default value.
            this._AverageBuildingHeight = info._AverageBuildingHeight;
            this._AverageBuildingSeparation = info._AverageBuildingSeparation;
            this._AverageRoadOrientation = info._AverageRoadOrientation;
            this._AverageRoadWidth = info._AverageRoadWidth;
            this._FloorToCeilingHeight = info._FloorToCeilingHeight;
            this._AttenuationExponent1 = info._AttenuationExponent1;
            this._AttenuationExponent2 = info._AttenuationExponent2;
            this._SystemUrbanEnvironment = info._SystemUrbanEnvironment;
            this._UseDiffractionPath = info._UseDiffractionPath;
        }

        /// <summary>
        /// The base WriteXML is assumed to write the properties named in m_XMLWriteOrder under
        /// m_XMLName, so these must be set before the base call.
        /// </summary>
        public override bool WriteXML(XmlNode theNode)
        {
            m_XMLName = "COST231SimplifiedIndoorModel";
            // Entries must match the public property names exactly, not the private field names.
            // Anything left out of this list is not written.
            m_XMLWriteOrder = new[] {
                "AverageBuildingHeight",
                "AverageBuildingSeparation", 
                "AverageRoadOrientationRelativeToRadioPath", 
                "AverageRoadWidth", 
                "FloorToCeilingHeightForSimplifiedIndoorModel", 
                "SimplifiedIndoorAttenuationExponent1", 
                "SimplifiedIndoorAttenuationExponent2", 
                "SystemUrbanEnvironment", 
                "UseDiffractionPathForSimplifiedIndoorModel"};
            return base.WriteXML(theNode);
        }


    }
}
