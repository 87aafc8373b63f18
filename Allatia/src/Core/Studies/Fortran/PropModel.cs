using System.Runtime.InteropServices;

using ALLATIA.Core.DatabaseInfo;
using ALLATIA.Core.Tx;

namespace ALLATIA.Core.Studies.Fortran
{
    /// <summary>
    /// Hands the project's propagation models to the engine and runs its measurement test.
    /// </summary>
    public class PropModel
    {
        [DllImport(Global.FCALC_NAME, EntryPoint = "c_init_prop_model", CallingConvention = CallingConvention.Cdecl)]
        protected static extern void F_InitPropModel(int model_index, int num_models, int model_type,
            double percentage_of_time, double percentage_of_location, string gcattn_file, out int error_code);

        [DllImport(Global.FCALC_NAME, EntryPoint = "c_test_prop_model", CallingConvention = CallingConvention.Cdecl)]
        protected static extern void F_TestPropModel(string meas_file, int unit_index, int model_index,
            out float slope, out float intercept, out float prd2D, int remote_unit_index, int site_model_index,
            int meas_file_type, out int error_code);

        /// <summary>
        /// Sends every model, numbered from 1, with the ground cover attenuation file. Returns the
        /// first engine error code, 0 when all went in.
        /// </summary>
        public static int F_InitPropModels(ALLATIA.Core.PropModel.PropModels propModels, BuildingDatabaseInfo buildingDbInfo, GroundCoverDatabaseInfo gcvDbInfo)
        {
            for (int i = 0; i < propModels.Count; i++)
            {
                ALLATIA.Core.PropModel.PropModel model = propModels[i];
                int errorCode;
                F_InitPropModel(i + 1, propModels.Count, (int)model.ModelType, model.PercentageOfTime,
                    model.PercentageOfLocation, gcvDbInfo.AttenuationFile, out errorCode);
                if (errorCode != 0)
                    return errorCode;
            }
            return 0;
        }

        public static int InitPropModels(ALLATIA.Core.PropModel.PropModels propModels, GroundCoverDatabaseInfo gcvDbInfo)
        {
            return F_InitPropModels(propModels, null, gcvDbInfo);
        }

        /// <summary>
        /// Fits the measurements of measFile against the site's model: slope, intercept and the
        /// 2-D prediction error; errNum is the engine's error code.
        /// </summary>
        public static void F_TestPropModel(string measFile, int unitIndex, int modelIndex, out float slope, out float intercept,
            out float prd2D, int remoteUnitIndex, int siteModelIndex, MeasAnalysisInfo measInfo, out int errNum)
        {
            F_TestPropModel(measFile, unitIndex, modelIndex, out slope, out intercept, out prd2D, remoteUnitIndex,
                siteModelIndex, (int)measInfo.MeasDataFileType, out errNum);
        }
    }
}
