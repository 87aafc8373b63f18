/*
 * Holds tunable settings for range, link power, noise, coverage targets, router limits and costs,
 * with field defaults, and persists them as XML. LoadModel and SaveModel both use the path from
 * getModelName, so a saved model is read back by the next load.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using ALLATIA.Util;

namespace AutoRouterPlacement
{
    public class RPMAModel
    {

        public double max_range=20.0;
        public double max_uplink_power_dbm = 36.0;
        public double max_dnlink_power_dbm = 36.0;
        public double cpe_template_power_dbm = 25.0;
        public double uplink_noise_dbm = -110.0;
        public double additional_loss_db=0.0;
        public double required_fraction = 0.97 ;
        public double maginal_cpe_improvement = 1000.0;
        public int maxRouters = 10;
        public int maxCost = 1000000;
        public int stopMethod = 3;
        public int onebasedIndexintoCDF = 2;
        public int defaultRouterCost = 10000;
        public double incrementalCostPerPopStop = 1.0;
        public bool useCosts = false;



        public static RPMAModel theRPMAModel;

        /// <summary>
        /// CPE transmit power is the template power capped by the uplink ceiling; with the
        /// defaults, min(36, 25) gives 25 dBm.
        /// </summary>
        public double GetCPEPower()
        {

            return  Math.Min(max_uplink_power_dbm, cpe_template_power_dbm);

        }

        /// <summary>
        /// Caps a requested downlink power; with the defaults, a request of 40 dBm returns 36.
        /// </summary>
        public double GetDnLinkPower(double power_dbm)
        {

            return Math.Min(max_dnlink_power_dbm, power_dbm);

        }

        public static RPMAModel LoadModel()
        {

            RPMAModel model = new RPMAModel();

            string modelFile = getModelName();
            // Without the file, the model keeps every field default; XmlSerializer likewise leaves
            // defaults for elements absent from the file.
            if (File.Exists(modelFile))
            {

                TextReader reader = new StreamReader(modelFile);
                XmlSerializer serializer = new XmlSerializer(typeof(RPMAModel));

                model = (RPMAModel)serializer.Deserialize(reader);

                reader.Close();

            }

            return model;
        }

        public void SaveModel()
        {

            string modelFile = getModelName();

            TextWriter writer = new StreamWriter(modelFile);
            XmlSerializer serializer = new XmlSerializer(typeof(RPMAModel));

            serializer.Serialize(writer, this);
            writer.Close();

        }

        public static string getModelName()
        {

            string baseDir = DataPath.GetProjectDir();

            if (baseDir == "")
            {
                baseDir = DataPath.UserDir;
            }

            // The file name is appended directly, so the path relies on baseDir ending with its
            // own separator.
            return baseDir + "CustomSolvermodel.xml";
        }

    }
}
