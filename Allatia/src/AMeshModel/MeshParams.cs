/*
 * Serializable settings for mesh modelling: meter link budget, start location, frequency,
 * meter-creation options, file paths and propagation configurations. Paths are stored tokenized
 * through DataPath and detokenized when read. Three stored Propagation configurations (mesh,
 * setup, run) share one working copy in propagate: SetPropSelectionState clones the chosen one
 * into propagate, and EndPropSelectionState with the same choice clones the edits back.
 */
using System;
using System.IO;
using System.IO.Compression;
using ALLATIA.Core;
using ALLATIA.Util;
using System.Collections.Generic;
using System.Windows.Forms;
using AutoRouterPlacement;

namespace AMeshModel
{
        [Serializable]
    public class MeshParams
    {
        public const double KM_PER_DEGREE = 111.1706;
        /// <summary>
        /// Reciprocal of KM_PER_DEGREE; their product is about 1.
        /// </summary>
        public const double DEGREE_PER_KM = 0.008995183978497913;
        /// <summary>
        /// π / 180.
        /// </summary>
        public const double DEG_TO_RADIAN = 0.0174532925199432957692222222222;

        //meter and router parameters
        public double pathloss_threshold = -85;
        public double meter_power = 20;
        public double meter_loss = 10;
        public double meter_antenna_gain = 8; 
        public double meter_antenna_height = 1; 
        public double MAX_METER_METER_DISTANCE = 1.2; //as fraction >1 of max distance between graph neighbors
        public double OMAX_METER_METER_DISTANCE = 1.2;
        public double MIN_RAND_SIGNAL = -120;
        public double RANGE_OF_RAND_SIGNALS = 100;



        public double init_lat=44;
        public double init_long=-124;
        public double MAX_DELTA_LAT;


        public double frequency = 900; //MHz
        /// <summary>
        /// Holds log10 of the default 900 MHz; as a plain field it keeps that value unless assigned
        /// together with frequency.
        /// </summary>
        public double logfreq = Math.Log10(900);  //this optimizes computation a smidgen

        public int NumberOfNeighborsLimit = 50;
        public int NUMBER_MODEL_PTS=22000;

        public bool create_meters_from_sab = true;
        public int create_meters_selection = 2;
        public int Create_meters_near_buildings_setback_m = 2;
        public int Create_meters_setback_m = 30;
        public double Create_meters_dev = 1.0;

        public string bna_streets_directory="";
        public string service_area_polygon="";
        public string rawPtsFile = "";
        internal string RelativeSmartGridDir = "SmartGrid";

        public string mxx_path = "";

        public Propagation propagate = new Propagation();
        public Propagation propagateM = new Propagation();
        public Propagation propagateS = new Propagation();
        public Propagation propagateR = new Propagation();
        public AutoRouterPlacement.AutoPlacement auto_placement = new AutoRouterPlacement.AutoPlacement();
        public bool CullNeighbors;

        public int focus_id = 0;

        internal string getservice_area_polygon()
        {
            string file = ALLATIA.Util.DataPath.Detoken(service_area_polygon);
            return file;
        }

        public bool create_meters_outside_buildings_only;
        private bool putMetersOnTopOfBuildings;

        public bool PutMetersOnTopOfBuildings
        {
            get { return putMetersOnTopOfBuildings; }
            set { putMetersOnTopOfBuildings = value; }
        }

        /// <summary>
        /// Writes a static Propagation flag, so the setting reaches all Propagation objects, and
        /// only once this method is called after the property is set.
        /// </summary>
        public void PutModelBuildingHeightIntoPropagation()
        {
            Propagation.Use_building_db_for_height_lookup = putMetersOnTopOfBuildings;
        }


        internal string getRawPointsFilePath()
        {
            // With no stored path, picks the first free name among Meters.csv, Meters2.csv,
            // Meters3.csv and so on in the project directory, then stores it so later calls return
            // the same path.
            if (rawPtsFile == "")
            {
                string path = DataPath.GetProjectDir() + @"Meters.csv";
                int z = 2;
                while (File.Exists(path))
                {
                    path = DataPath.GetProjectDir() + @"Meters" + z + @".csv";
                    z++;
                }
                setRawPointsFilePath(path);
            }
             return ALLATIA.Util.DataPath.Detoken(rawPtsFile); ;
        }

        internal void setRawPointsFilePath(string value)
        {
            rawPtsFile = ALLATIA.Util.DataPath.Tokenize(value);
        }

        public enum propagationChoice { MESH, SETUP, RUN }
        public propagationChoice propSelState;
        private propagationChoice previousPropSelState;

        public int[] meters_per_router = null;
        public bool use_antenna_patterns = false;
        public List<AntennaPatternSetting> antennaPatterns = null;

        internal string get_active_directory()
        {
            string active = ALLATIA.Util.DataPath.Detoken(active_directory);
            return active;
        }

        internal void set_active_directory(string path)
        {
            active_directory = ALLATIA.Util.DataPath.Tokenize(path);
        }

        internal string getopen_data_path()
        {
            string active = ALLATIA.Util.DataPath.Detoken(open_data_path);
            return active;
        }

        /// <summary>
        /// Stores x as given, without Tokenize, though the getter still passes it through Detoken.
        /// </summary>
        internal void setopen_data_path(string x)
        {
            open_data_path = x;
        }


        private string active_directory = "";

        public List<string> txFilterList = new List<string>();

        internal void SetPropSelectionState(propagationChoice sel)
        {
            // Cloning means edits to propagate leave the stored configuration untouched until
            // EndPropSelectionState copies them back.
            previousPropSelState = propSelState;
            
            if (sel == propagationChoice.MESH)
                propagate = propagateM.ClonePropagation();

            if (sel == propagationChoice.SETUP)
                propagate = propagateS.ClonePropagation();

            if (sel == propagationChoice.RUN)
                propagate = propagateR.ClonePropagation();

            propSelState = sel;
        }

        /// <summary>
        /// The choice must match the one given to SetPropSelectionState, or the working copy is
        /// saved into a different configuration.
        /// </summary>
        internal void EndPropSelectionState(propagationChoice sel)
        {
            if (sel == propagationChoice.MESH)
                propagateM = propagate.ClonePropagation();

            if (sel == propagationChoice.SETUP)
                propagateS = propagate.ClonePropagation();

            if (sel == propagationChoice.RUN)
                propagateR = propagate.ClonePropagation();
        }


        private string open_data_path = "";

        public RepeaterPropagation repeaterProp = new RepeaterPropagation();

    }



}
