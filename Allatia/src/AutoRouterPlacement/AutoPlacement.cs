/*
 * Holds the settings for automatic router and collector placement. AutoPlacement creates its
 * street-snapping, default meter and fixed-number settings objects in its field initializers.
 * TargetGroupName and the small query methods turn candidateType and targetType into a group name
 * or a source label. Both enum fields are excluded from XML and are stored as ints through two
 * wrapper properties instead. Each of the four classes has a copy constructor, and AutoPlacement's
 * builds fresh nested objects; only the snapping meter target list stays shared between the
 * copies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using ALLATIA.Geo.LatLng;
using ALLATIA.Util;
using ALLATIA.Core.SmartGrid;
using System.Runtime.Serialization;


namespace AutoRouterPlacement
{
    /// <summary>
    /// Settings for automatic router and collector placement. The public fields are what get
    /// serialized.
    /// </summary>
    [Serializable]
    public class AutoPlacement
    {
        public bool useLPWA;
        public bool useTraffic;
        /// <summary>
        /// The copy constructor copies this, but the other two AutoPlacement constructors leave it
        /// null.
        /// </summary>
        public string targetCPEGroup;

        /// <summary>
        /// Textual description of the candidates source.
        /// </summary>
        public string GetTransmitterSourceLabel() {
            // An empty selected_tx_group still produces the prefix with nothing after it.
            string str = "Using transmitter group: " + selected_tx_group;

            // The checks later in this method win: a pole database source overrides a file source,
            // which overrides the group text.
            if (CandidatesFromFile()) str = "Using candidates from tx candidates file.";
            if (CandidatesFromPoleDatabase()) str = "Using candidates from the tower pole database.";

            return str;
        }

        /// <summary>
        /// XmlIgnore makes XmlSerializer skip this field, so its value is saved and loaded through
        /// CandidateTypeForSerialization.
        /// </summary>
        [XmlIgnore]
        public CandidateType candidateType;

        [XmlIgnore]
        public TargetType targetType;

        /// <summary>
        /// Enums are stored as int. Unknown values from a file are ignored and the current value is
        /// kept.
        /// </summary>
        public int CandidateTypeForSerialization {
            get { return (int)candidateType; }
            set { if (Enum.IsDefined(typeof(CandidateType), value)) candidateType = (CandidateType)value; }
        }

        /// <summary>
        /// Works like CandidateTypeForSerialization, using TargetType: targetType is skipped by
        /// XmlIgnore and is carried through this int, and an undefined int is ignored.
        /// </summary>
        public int TargetTypeForSerialization
        {
            get { return (int)targetType; }
            set { if (Enum.IsDefined(typeof(TargetType), value)) targetType = (TargetType)value; }
        }

        /// <summary>
        /// The fallback group is also used when targetType holds its default value of zero, unless
        /// that value is Candidate or New.
        /// </summary>
        public string TargetGroupName {
            get {
                string ret = "";
                // TargetType values other than Candidate and New fall back to the installed group.
                if (targetType == TargetType.Candidate) {
                    ret = selected_tx_group;
                } else if (targetType == TargetType.New) {
                    // newTxGroupName has no initializer, so after the parameterless constructor
                    // this branch returns null rather than an empty string.
                    ret = newTxGroupName;
                } else {
                    ret = installedTxGroup;
                }
                return ret;
            }
        }

        /// <summary>
        /// Stays 0 after the parameterless constructor; only the ten-argument constructor and the
        /// copy constructor set it.
        /// </summary>
        public int max_collector_candidates;

        public int selected_template;
        public double max_router_range_km = 1;
        public double threshold = -100;
        public bool useInstalled;
        public bool useOnlyActiveForInstalled;
        public int max_orphan_size = 10;
        public int max_meters_per_router = 1000;
        public FixedNumbeCalculation fixedNumberCalc = new FixedNumbeCalculation();
        /// <summary>
        /// Starts as an empty string, unlike newTxGroupName, so the installed and candidate
        /// branches of TargetGroupName never return null for a new object.
        /// </summary>
        public string installedTxGroup = "";
        public string selected_tx_group = "";
        public string newTxGroupName;
        public double required_coverage_percent = 98.6;

        /// <summary>
        /// XmlSerializer can only create objects that have a public parameterless constructor, so
        /// this overload has to stay even though it does nothing.
        /// </summary>
        public AutoPlacement() { }

        public bool usingPartialCoverage()
        {
            // The default 98.6 percent counts as partial coverage; only 100 or more does not.
            return required_coverage_percent < 100.0;
        }

        public bool includeInstalledInCreatedGroup;
        public bool includeUnselected;
        public SnapStuff snap = new SnapStuff();
        public DefaultCPE defaultCPE = new DefaultCPE();

        /// <summary>
        /// _use_tx_groups is not stored, and targetType and the other fields keep their defaults.
        /// </summary>
        public AutoPlacement(string _newTxGroupName, string _selected_tx_group, double _max_router_range_km, double _threshold,
            double _required_coverage_percent, int _max_collector_candidates, int _max_orphan_size, int _selected_template,
            int _max_meters_per_router, bool _use_tx_groups)
        {
            // This overload does not create nested objects itself; snap, defaultCPE and
            // fixedNumberCalc come from the field initializers.
            newTxGroupName = _newTxGroupName;
            selected_tx_group = _selected_tx_group;
            max_router_range_km = _max_router_range_km;
            threshold = _threshold;
            required_coverage_percent = _required_coverage_percent;
            max_collector_candidates = _max_collector_candidates;
            max_orphan_size = _max_orphan_size;
            selected_template = _selected_template;
            max_meters_per_router = _max_meters_per_router;
        }

        /// <summary>
        /// Copy constructor. It also copies targetType, useOnlyActiveForInstalled and
        /// installedTxGroup, so the copy reports the same target group.
        /// </summary>
        public AutoPlacement(AutoPlacement rhs)
        {
            // Every field of AutoPlacement is assigned here. Strings are shared as references,
            // which is harmless because strings are immutable.
            selected_tx_group = rhs.selected_tx_group;
            targetCPEGroup = rhs.targetCPEGroup;
            max_router_range_km = rhs.max_router_range_km;
            threshold = rhs.threshold;
            required_coverage_percent = rhs.required_coverage_percent;
            max_collector_candidates = rhs.max_collector_candidates;
            max_orphan_size = rhs.max_orphan_size;
            selected_template = rhs.selected_template;
            max_meters_per_router = rhs.max_meters_per_router;
            candidateType = rhs.candidateType;
            newTxGroupName = rhs.newTxGroupName;
            useLPWA = rhs.useLPWA;
            useTraffic = rhs.useTraffic;
            includeInstalledInCreatedGroup = rhs.includeInstalledInCreatedGroup;
            includeUnselected = rhs.includeUnselected;
            useInstalled = rhs.useInstalled;
            targetType = rhs.targetType;
            installedTxGroup = rhs.installedTxGroup;
            useOnlyActiveForInstalled = rhs.useOnlyActiveForInstalled;
            // Nested settings get fresh objects so edits to the copy do not change rhs.
            snap  = new SnapStuff(rhs.snap);
            defaultCPE = new DefaultCPE(rhs.defaultCPE);
            fixedNumberCalc = new FixedNumbeCalculation(rhs.fixedNumberCalc);
        }

        /// <summary>
        /// For any single candidateType value, at most one of these three checks is true. Any other
        /// enum value makes all three false, and GetTransmitterSourceLabel then uses the group
        /// text.
        /// </summary>
        public bool CandidatesFromFile()
        {
            return this.candidateType == CandidateType.File;
        }

        public bool CandidatesFromPoleDatabase()
        {
            return this.candidateType == CandidateType.PoleDatabase;
        }

        public bool CandidatesFromTxGroup()
        {
            return this.candidateType == CandidateType.Group;
        }

        public static string GetAutoPlacementForMultipointPath()
        {
            // This is static, so it depends only on the project directory that DataPath reports,
            // not on any instance. The file name is joined with a backslash separator.
            return DataPath.GetProjectDirNoSlash() + "\\AutoPlacementForMultipoint.xml";
        }
    }

    /// <summary>
    /// Default meter settings. The representative meter file is kept in tokenized form and is only
    /// detokenized when a path is requested.
    /// </summary>
    public class DefaultCPE
    {
        public int meterType;
        public string getRepresentativeMeterPath()
        {
            // This is the reverse of setRepresentativeMeterPath, which stores the path through
            // DataPath.Tokenize.
            return DataPath.Detoken(representative_meter_file);
        }
        public string getRepresentativeMeterBoundsBNA()
        {
            string meterPath = DataPath.Detoken(representative_meter_file);
            // Replaces the last 4 characters, for example "a.csv" becomes "abounds.bna". This
            // assumes a 4-character extension and throws on paths shorter than 4 characters.
            return meterPath.Remove(meterPath.Length - 4) + "bounds.bna";
        }
        public void setRepresentativeMeterPath(string value)
        {
            // Null is ignored and leaves the current path in place.
            if (value != null) representative_meter_file = DataPath.Tokenize(value);
        }

        public int max_hops = 5;
        public int max_meters_per_sample = 100;
        public string prefix = "x";
        public string representative_meter_file = "";
        public double max_radius_for_sampling = 1.0;
        public double cluster_boundary_widthKM = 3; // kilometers
        public int max_sam_mets_per_cluster = 10000;

        public DefaultCPE() { }
        /// <summary>
        /// Copies every field, so the copy has the same tokenized meter path.
        /// </summary>
        public DefaultCPE(DefaultCPE cpe)
        {
            meterType = cpe.meterType;
            max_hops = cpe.max_hops;
            max_meters_per_sample = cpe.max_meters_per_sample;
            prefix = cpe.prefix;
            representative_meter_file = cpe.representative_meter_file;
            max_radius_for_sampling = cpe.max_radius_for_sampling;
            cluster_boundary_widthKM = cpe.cluster_boundary_widthKM;
            max_sam_mets_per_cluster = cpe.max_sam_mets_per_cluster;
        }
    }

    /// <summary>
    /// Settings for choosing a fixed number of transmitters. AutoPlacement owns one instance and
    /// replaces it with a copy in its copy constructor.
    /// </summary>
    public class FixedNumbeCalculation {
        public int number_of_tx = 10;
        public int number_of_attempted_solutions = 32;
        public int seed = 314;
        public int min_tx_service = 10;
        public int max_tx_service = 1000;
        public bool use_traffic;
        public bool use_distance_seperation = true;
        public double initialTemp = 1;
        public double tempMultiplier = .95;
        public int tempSteps = 100;
        public int PercentCoverageLike = 10;
        public bool useRSSISolver;
        public int numberOfTrials = 1000;
        /// <summary>
        /// NonSerialized is read by the runtime formatters such as BinaryFormatter; XmlSerializer
        /// does not look at this attribute.
        /// </summary>
        [NonSerialized]
        public string DiagonsticReturn = "";

        public FixedNumbeCalculation() {}

        /// <summary>
        /// Does not copy use_traffic, and DiagonsticReturn is not copied either.
        /// </summary>
        public FixedNumbeCalculation(FixedNumbeCalculation fnc) {
            // The copy starts from the default constructor's values, so use_traffic keeps its
            // default of false whatever fnc holds.
            number_of_tx = fnc.number_of_tx;
            number_of_attempted_solutions = fnc.number_of_attempted_solutions;
            seed = fnc.seed;
            min_tx_service = fnc.min_tx_service;
            max_tx_service = fnc.max_tx_service;
            use_distance_seperation = fnc.use_distance_seperation;
            initialTemp = fnc.initialTemp;
            tempMultiplier = fnc.tempMultiplier;
            tempSteps = fnc.tempSteps;
            PercentCoverageLike = fnc.PercentCoverageLike;
            useRSSISolver = fnc.useRSSISolver;
            numberOfTrials = fnc.numberOfTrials;
        }
    }
    
    /// <summary>
    /// Settings for snapping candidate sites to streets.
    /// </summary>
    public class SnapStuff
    {
        public string boundaryFile = "";
        public string candidatesFile = "";
        public string streetDir = "";
        /// <summary>
        /// The nine-argument constructor fills this from its max_collector_candidates parameter.
        /// </summary>
        public int number_candidates = 1000;
        public double max_snap_radius = 1;
        public bool use_snapping = true;
        public bool use_unsnapped = false;
        public bool use_street_snap = true;
        public bool use_intersection_snap = true;
        public bool cull_by_meter_distance = true;
        public double CullDistanceKM = 1;
        public double AntennaHeight = 3.141;
        /// <summary>
        /// IgnoreDataMember is read by DataContractSerializer. It has no effect on XmlSerializer,
        /// which writes every public field.
        /// </summary>
        [IgnoreDataMember]
        public bool useBuildingHeight;
        //non serializable!
        [IgnoreDataMember]
        public List<LatLngHeightLabelPt> meterTargets = new List<LatLngHeightLabelPt>();

        public SnapStuff() { }
        /// <summary>
        /// Apart from meterTargets, every value copied here is a string, number or bool, so
        /// changing them on the copy leaves a unchanged.
        /// </summary>
        public SnapStuff(SnapStuff a) {
            boundaryFile = a.boundaryFile;
            candidatesFile = a.candidatesFile;
            streetDir = a.streetDir;
            number_candidates = a.number_candidates;
            max_snap_radius = a.max_snap_radius;
            use_snapping = a.use_snapping;
            use_unsnapped = a.use_unsnapped;
            use_street_snap = a.use_street_snap;
            use_intersection_snap = a.use_intersection_snap;
            CullDistanceKM = a.CullDistanceKM;
            cull_by_meter_distance = a.cull_by_meter_distance;
            AntennaHeight = a.AntennaHeight;
            useBuildingHeight = a.useBuildingHeight;
            // The list is shared, not copied, so both objects see the same meter targets.
            meterTargets = a.meterTargets;

        }

        /// <summary>
        /// Only the nine listed settings are set here. cull_by_meter_distance, CullDistanceKM,
        /// AntennaHeight, useBuildingHeight and meterTargets keep their field defaults.
        /// </summary>
        public SnapStuff(string boundingPoly, string candidatesFile, string streetDir, int max_collector_candidates, double snap_to_radius,
            bool use_snap_to, bool use_un_snapped, bool use_street_snap, bool use_intersection_snap)
        {
            // The boundingPoly argument is stored as boundaryFile. No check is made that the file
            // exists.
            this.boundaryFile = boundingPoly;
            this.candidatesFile = candidatesFile;
            this.streetDir = streetDir;
            this.number_candidates = max_collector_candidates;
            this.max_snap_radius = snap_to_radius;
            this.use_snapping = use_snap_to;
            this.use_unsnapped = use_un_snapped;
            this.use_street_snap = use_street_snap;
            this.use_intersection_snap = use_intersection_snap;
        }
    }
}
