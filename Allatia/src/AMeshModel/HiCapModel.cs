using System;
using System.IO;
using ALLATIA.Util;
using AutoRouterPlacement;

namespace AMeshModel
{
    /// <summary>
    /// Settings of the high-capacity router placement (OptimizedCapacityPlanner and
    /// HighCapacitySolver), kept as JSON in the smart-grid folder.
    /// </summary>
    public class HiCapModel
    {
        public static HiCapModel theHiCapModel = new HiCapModel();

        /// <summary>Repeater hops a router may reach through.</summary>
        public int hopToUse = 2;
        public double nominalRouterLoading = 20;
        public double minRouterLoading = 10;
        /// <summary>Meter type used for the repeater hops.</summary>
        public int repType;
        public string boundaryfile = string.Empty;
        public bool calc_using_bna_regions;
        public double gridsPerCell = 100;
        public double cellSizeKM = 1;
        public double gridSpaceKM = 0.1;
        public double TXseperationKM = 0.5;
        public double nominalLoadedRadius = 1;
        public double boundaryAreaKMSQ;
        public int numberOfTrials = 20;
        public int numberOfStepsToDecay = 10;
        /// <summary>0 means no limit.</summary>
        public int maxRouterCount;
        public bool treatShortHopsAsConnected;
        public double overrideMeshDistance = 0.1;
        public int leveling_penalty;
        public double EdgeEnhancement;
        public OptimizationSettings opts = new OptimizationSettings();
        /// <summary>
        /// Factor by which the minimal router size falls per weak grid, so that it reaches
        /// minRouterLoading from 85% of nominalRouterLoading in numberOfStepsToDecay steps.
        /// </summary>
        public double decay = 0.9;

        public int MaxRouterCount
        {
            get { return maxRouterCount > 0 ? maxRouterCount : int.MaxValue; }
        }

        public bool UseLeveling()
        {
            return leveling_penalty > 0;
        }

        public void SetupDecay()
        {
            double start = 0.85 * nominalRouterLoading;
            if (start <= 0 || minRouterLoading <= 0 || minRouterLoading >= start || numberOfStepsToDecay < 1)
            {
                decay = 1.0;
                return;
            }
            decay = Math.Pow(minRouterLoading / start, 1.0 / numberOfStepsToDecay);
        }

        static string getModelPath()
        {
            return DataPath.GetSmartGridDir() + "\\HiCapModel.json";
        }

        /// <summary>
        /// Reads the saved settings (defaults when there are none) and makes them the current
        /// ones.
        /// </summary>
        public static HiCapModel LoadModel()
        {
            HiCapModel m = null;
            string path = getModelPath();
            if (File.Exists(path))
            {
                JSON.Read(File.ReadAllText(path), out m);
            }
            theHiCapModel = m ?? new HiCapModel();
            return theHiCapModel;
        }

        public void SaveModel()
        {
            theHiCapModel = this;
            string json;
            JSON.Write(this, out json);
            File.WriteAllText(getModelPath(), JSON.PrettyPrint(json));

        }

        public static string GetJSONAsString(HiCapModel m)
        {
            string json;
            JSON.Write(m, out json);
            return JSON.PrettyPrint(json);
        }
    }
}
