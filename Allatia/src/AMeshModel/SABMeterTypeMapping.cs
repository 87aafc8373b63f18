/*
 * Assigns a meter type to each top-level service-area polygon and then stamps that type onto the
 * meter points inside each polygon. The constructor loads the meter types once. GetMapping builds
 * a default mapping from a service boundary file, then passes any mapping saved as XML to
 * ReadExisting. ApplyMapping takes a finished mapping, sets each meter's meterTypeID from the
 * first polygon found to contain it, saves the points and redraws the map. BCWrapper wraps a
 * polygon so the mapping can describe it and compare it.
 */
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;

using Mapping;
using ALLATIA.Core.SmartGrid;
using ALLATIA.Core;
using ALLATIA.Geo.LatLng;
using ALLATIA.Util;
using System.Data.SqlClient;
using Debug = System.Diagnostics.Debug;

namespace AMeshModel
{
    public class SABMeterTypeMapping
    {
        /// <summary>
        /// The order of this list matters, because the default mapping assigns every polygon to the
        /// first entry.
        /// </summary>
        List<MeterType> meterTypes;
        private ModelParameters model;

        public SABMeterTypeMapping(ModelParameters model)
        {
            this.model = model;
            List<MeterType> meterTypeList = MeterTypeList.GetMeterTypesFromFile(model).Types;
            meterTypes = meterTypeList;
        }

        internal string GetSabFilePath()
        {
            string sabPath = model.getservice_area_polygon();
            // A missing file yields an empty string rather than the configured path.
            if (!File.Exists(sabPath))
            {
                sabPath = "";
            }

            return sabPath;
        }

        internal string GetSABMeterTypeMappingPath()
        {
            string dir = DataPath.GetSmartGridDir();
            string path = dir + "\\SABMeterTypeMapping.xml";
            return path;
        }


        internal bool GetMapping(string path, out Mapping<BCWrapper, MTWrapper> mapping, out string message)
        {
            ServiceBoundaryFile sab = new ServiceBoundaryFile(path);
            // The returned success flag and message come only from building the default mapping;
            // the saved mapping cannot change them.
            bool result = GetDefaultMapping(sab, out mapping, out message);

            string mappingPath = this.GetSABMeterTypeMappingPath();

            Mapping<BCWrapper, MTWrapper> existing;
            // If the saved mapping file is missing or cannot be read, the default mapping is
            // returned as built.
            if (Mapping<BCWrapper, MTWrapper>.ReadXML(mappingPath, out existing))
            {
                mapping.ReadExisting(existing);
            }

            return result;

        }

        private bool GetDefaultMapping(ServiceBoundaryFile sab, out Mapping<BCWrapper, MTWrapper> mapping, out string message)
        {
            message = "";
            mapping = new Mapping<BCWrapper, MTWrapper>();

            List<MTWrapper> meterTypeTargets = new List<MTWrapper>();
            foreach (var meterType in meterTypes)
            {
                MTWrapper wrapper = new MTWrapper(meterType);
                meterTypeTargets.Add(wrapper);
            }
            mapping.Targets = meterTypeTargets;

            // This check has to come before the polygon loop, which indexes the first target and
            // would throw on an empty list.
            if (meterTypeTargets.Count == 0)
            {
                message = "Meter types not found.";
                return false;
            }

            bool result = true;
            foreach (var item in sab)
            {
                BoundaryChain p = (BoundaryChain)item;
                // A polygon with no ID does not stop the loop; it is still assigned, and the call
                // reports failure with this message.
                if (string.IsNullOrEmpty(p.Id))
                {
                    message = "Top-level polygon in service area is missing ID.";
                    result = false;
                }

                BCWrapper wrapper = new BCWrapper(p);
                MTWrapper target = meterTypeTargets[0];
                Assignment<BCWrapper, MTWrapper> assignment = new Assignment<BCWrapper,MTWrapper>(wrapper, target);
                mapping.Assignments.Add(assignment);                
            }

            return result;
        }

        /// <summary>
        /// Requires every assignment's Source and Target to be set, since their bc and mt fields
        /// are read without null checks.
        /// </summary>
        internal bool ApplyMapping(Mapping<BCWrapper, MTWrapper> mapping, out string message)
        {
            message = "";
            List<MeterPt> meters;
            if (!model.getRawPtsFromFile(out meters))
            {
                message = "Failed to get meters from file: " + model.getRawPointsFilePath();
                return false;
            }


            // An empty file only sets a message and processing continues, so the save step below
            // overwrites that message.
            if (meters.Count == 0)
            {
                message = "Empty meters file: " + model.getRawPointsFilePath();
            }

            bool result = true;

            Dictionary<BoundaryChain, int> dict = new Dictionary<BoundaryChain, int>();
            foreach(var assignment in mapping.Assignments)
            {
                // Add throws if the same BoundaryChain appears in two assignments.
                dict.Add(assignment.Source.bc, assignment.Target.mt.meterTypeID);
            }

            foreach (MeterPt meter in meters)
            {

                
                foreach (var pair in dict)
                {
                    BoundaryChain serviceArea = pair.Key;
                    if (serviceArea.PointIsIn(meter))
                    {
                        int meterType = pair.Value;
                        meter.meterTypeID = meterType;
                        // The first containing polygon found sets the type; a meter outside every
                        // polygon keeps its existing meterTypeID.
                        break;
                    }
                }

            }


            if (model.saveRawPtsToFile(meters))
            {
                message = "Mapping of service areas to meter type successful.";
            }
            else
            {
                message = "Error saving raw points file.";
                result = false;
            }

            // The map is redrawn whether or not the save succeeded.
            ModelParameters.RedrawMapWindow();

            return result;
        }
    }

    public class BCWrapper : MappingElement
    {
        public BoundaryChain bc;

        public BCWrapper()
        {
        }
        public BCWrapper(BoundaryChain polygon)
        {
            this.bc = polygon;
        }

        public override string Description
        {
            get
            {
                return bc.Id;
            }
        }

        public override bool Equals(MappingElement other)
        {
            BCWrapper wrapper = other as BCWrapper;
            if (wrapper == null)
                return false;
            else
                return bc.ToString() == wrapper.bc.ToString();
        }
    }
}
