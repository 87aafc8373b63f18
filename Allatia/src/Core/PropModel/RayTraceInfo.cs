/*
 * Stores ten ray-trace settings for a propagation model, each with a default value, and tracks
 * edits through the base class's ObjectState. Every property setter assigns its backing field and
 * then marks the object Updated, while the copy constructor copies the backing fields directly and
 * does not go through those setters. The class has no XML methods of its own; it only sets the
 * base class's m_XMLName.
 */
using System;
using ALLATIA.Core.PropModel;

namespace ALLATIA.Core.PropModel
{
    public class RayTraceInfo : ALLATIABaseObject
    {
        public UInt32 NoOfReflectionGenerations
        {
            get { return _NoOfReflectionGenerations; }
            // No comparison is made, so assigning the current value still marks the object
            // Updated; every setter in this class follows the same pattern.
            set { _NoOfReflectionGenerations = value; ObjectState = ObjectStateType.Updated; }
        }
        /// <summary>
        /// Instances built by the default constructor start with seven reflection generations and
        /// one diffraction generation.
        /// </summary>
        private UInt32 _NoOfReflectionGenerations = 7;

        public UInt32 NoOfDiffractionGenerations
        {
            get { return _NoOfDiffractionGenerations; }
            set { _NoOfDiffractionGenerations = value; ObjectState = ObjectStateType.Updated; }
        }
        private UInt32 _NoOfDiffractionGenerations = 1;

        public Double SpatialAveragingDistance
        {
            get { return _SpatialAveragingDistance; }
            set { _SpatialAveragingDistance = value; ObjectState = ObjectStateType.Updated; }
        }
        private Double _SpatialAveragingDistance = 10.0;

        public bool UseWallScattering
        {
            get { return _UseWallScattering; }
            set { _UseWallScattering = value; ObjectState = ObjectStateType.Updated; }
        }
        /// <summary>
        /// All five boolean options in this class default to false, so wall scattering, wall
        /// transmission, rooftop diffraction and both impulse files stay off until set.
        /// </summary>
        private bool _UseWallScattering = false;

        public bool UseWallTransmission
        {
            get { return _UseWallTransmission; }
            set { _UseWallTransmission = value; ObjectState = ObjectStateType.Updated; }
        }
        private bool _UseWallTransmission = false;

        public bool UseRooftopDiffraction
        {
            get { return _UseRooftopDiffraction; }
            set { _UseRooftopDiffraction = value; ObjectState = ObjectStateType.Updated; }
        }
        private bool _UseRooftopDiffraction = false;

        public bool CreateImpulseFileForRouteStudy
        {
            get { return _CreateImpulseFileForRouteStudy; }
            set { _CreateImpulseFileForRouteStudy = value; ObjectState = ObjectStateType.Updated; }
        }
        private bool _CreateImpulseFileForRouteStudy = false;

        public bool CreateImpulseFileForGridStudy
        {
            get { return _CreateImpulseFileForGridStudy; }
            set { _CreateImpulseFileForGridStudy = value; ObjectState = ObjectStateType.Updated; }
        }
        private bool _CreateImpulseFileForGridStudy = false;

        public Double StudyRadius
        {
            get { return _StudyRadius; }
            set { _StudyRadius = value; ObjectState = ObjectStateType.Updated; }
        }
        /// <summary>
        /// The setter applies no range check, so any double, including zero or a negative value, is
        /// stored as given.
        /// </summary>
        private Double _StudyRadius = 1000.0;

        public Double RayAmplitudeThreshold
        {
            get { return _RayAmplitudeThreshold; }
            set { _RayAmplitudeThreshold = value; ObjectState = ObjectStateType.Updated; }
        }
        /// <summary>
        /// Defaults to -120.0 and, like the radius, is stored without a range check.
        /// </summary>
        private Double _RayAmplitudeThreshold = -120.0;

        #region Constructors/Destructors
        //--------------------------------------------------------------
        // name: Default Constructor
        // description: actual instance creation code
        // parameters: none
        // precondition: valid call
        // postcondition: new instance of this class will be created
        //---------------------------------------------------------------
        public RayTraceInfo()
        {
            // Sets the element name the base class uses for this object in XML.
            m_XMLName = "RayTracPropModel";
        }

        //--------------------------------------------------------------
        // name: Copy Constructor
        // description: clone a RayTraceInfo object
        // parameters: none
        // precondition: valid call
        // postcondition: new instance of this class will be created
        //---------------------------------------------------------------
        public RayTraceInfo(RayTraceInfo info)
        {
            // The XML name is copied from the source rather than reset, so a copy keeps whatever
            // name the source carried.
            m_XMLName = info.m_XMLName;

            // Each of the ten settings is copied field by field, bypassing the setters; adding a
            // setting to the class means adding a line here too.
            _NoOfReflectionGenerations = info._NoOfReflectionGenerations;
            _NoOfDiffractionGenerations = info._NoOfDiffractionGenerations;
            _SpatialAveragingDistance = info._SpatialAveragingDistance;
            _UseWallScattering = info._UseWallScattering;
            _UseWallTransmission = info._UseWallTransmission;
            _UseRooftopDiffraction = info._UseRooftopDiffraction;
            _CreateImpulseFileForRouteStudy = info._CreateImpulseFileForRouteStudy;
            _CreateImpulseFileForGridStudy = info._CreateImpulseFileForGridStudy;
            _StudyRadius = info._StudyRadius;
            _RayAmplitudeThreshold = info._RayAmplitudeThreshold;
        }
        #endregion
    }
}
