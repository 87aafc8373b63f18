using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ALLATIA.Core.Studies;
using ALLATIA.Core.Studies.Area;
using ALLATIA.Util;

using allatia;

namespace ALLATIA.Core.Studies.Fortran.Databases
{
    /// <summary>
    /// This is a managed wrapper for the routines in the building data
    /// loading dll which is implemented in Fortran.  This code handles
    /// the interface between the ALLATIA C# GIS world and the underlying Fortran.
    /// </summary>
    public class Building
    {
        #region Building Database Wrapper
        [DllImport("F_dem84.dll", EntryPoint = "c_init_building_database", CallingConvention = CallingConvention.Cdecl)]
        private static extern void F_InitBuildingDB(string dbFilename, string matCharFilename, string attributeFilename, int preprocessBuildings, Single heightErrorMargin, out int errorCode);

        /// <summary>
        /// Tells the Fortran dll to load the ubf building database using the static path names in the constructor.
        /// </summary>
        /// <returns></returns>
        public static bool Init(DatabaseInfo.BuildingDatabaseInfo buildingDbInfo)
        {
            // The file list is built before the path checks, so it is created even when the path
            // is empty or missing.
            String strPath = DataPath.MakeCacheFileName("BLD_DIR.TMP");
            Global.CreateFileList(buildingDbInfo.BuildingFloorplanDatabasePath, "*.mcs", strPath, true, false);
            // An empty path means no building database is set up, and it counts as success. A
            // missing directory or an unnamed wall material file also returns true, after a
            // message is shown.
            if (buildingDbInfo.BuildingFloorplanDatabasePath.Length < 1)
                return true;
            else if (!Directory.Exists(buildingDbInfo.BuildingFloorplanDatabasePath))
            {
                MessageBox.Show("Bad path for building floorplan database: \"" + buildingDbInfo.BuildingFloorplanDatabasePath + "\" not found.",
                    "Error initializing Building Database");
                return true;
            }
            if (buildingDbInfo.WallMaterialTypeDataFilename == "")  // No wallmat.dat name defined
            {
                MessageBox.Show("Wall material file is needed:  \"" + buildingDbInfo.WallMaterialTypeDataFilename + "\" not found.",
                    "Error initializing Building Database"); 
                return true;
            }
            else
            {
                try
                {
                    // The file is opened only to prove it can be read, then released at once. Only
                    // an IOException is caught here.
                    FileStream stream = File.Open(buildingDbInfo.WallMaterialTypeDataFilename, FileMode.Open, FileAccess.Read);
                    stream.Dispose();
                }
                catch (IOException)
                {
                    MessageBox.Show("Wall material file is needed:  \"" + buildingDbInfo.WallMaterialTypeDataFilename + "\" not found.", "Error initializing Building Database"); 
                    return false;
                }
                
            }
            // The value 9888 lies in the 9800 to 9900 band, so if the native call never writes the
            // code, ReportFtnError reports that the native code failed to set an error.
            int errorCode = 9888;
            try
            {
                F_InitBuildingDB(buildingDbInfo.BuildingFloorplanDatabasePath, buildingDbInfo.WallMaterialTypeDataFilename, buildingDbInfo.BuildingAttributeFilename,
                    (buildingDbInfo.PreprocessBuildingDataForWallClosuresConnections ? 1 : 0), (Single)buildingDbInfo.BuildingHeightErrorMargin, out errorCode);

            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message + "\r\n\r\n" + exception.StackTrace);
                return false;
            }
            if (  ( buildingDbInfo.BuildingFloorplanDatabasePath.Length > 0 ) && ( errorCode != 0 ) )
            {
                Error.ReportFtnError("Error loading building database::\n", errorCode, true, true);
                return false;
            }

            //
            // we need to load the database
            //

            // ************************************************************
            //  read the Building database initialization parameters
            // ************************************************************
            //
            Int64 dbMaxMemoryUsageRequest = 1000000000;   // initialize the minimum value for the Building database maximum memory size request in bytes
            // The memory request defaults to 1,000,000,000 bytes, and that figure is also the
            // lower limit. An unparsable setting or a smaller one, such as 500000000, is raised
            // back to 1,000,000,000. A larger one, such as 4000000000, is kept.
            string allatia_ini_path = Path.Combine(DataPath.CommonDir, "config", "allatia.ini");
            Util.IniParser iniFile = new Util.IniParser(allatia_ini_path);
            string by_str = iniFile.GetSetting("cscalc", "BuildingDBMaxMemoryUsageRequest");
            if (by_str != null && by_str.Length > 0)
            {
                if (!Int64.TryParse(by_str, out dbMaxMemoryUsageRequest))
                     dbMaxMemoryUsageRequest = 1000000000;
                else if (dbMaxMemoryUsageRequest < 1000000000)
                    dbMaxMemoryUsageRequest = 1000000000;
            }

            try
            {
                // The managed feature index is loaded only after the native load has reported
                // success. Any exception is swallowed and returns false without a message.
                allatia.features.Singleton.InitSingleton_WithoutList(buildingDbInfo.BuildingFloorplanDatabasePath,
                                                                 false,   /* all_flag = */
                                                                 dbMaxMemoryUsageRequest,
                    /* matfilename */                            buildingDbInfo.WallMaterialTypeDataFilename,
                    /* building occupancy error margin */        buildingDbInfo.BuildingHeightErrorMargin,
                    /* haveAttributeDataFile */                  true);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public static bool GetBuildingHeight(
            double latD,
            double lngD,
            out double buildingHt,
            out int buildingId)
        {
            buildingHt = 0.0;
            buildingId = 0;
            // Query building database for the Building ID from the point.       
            if (allatia.features.Singleton.Get_building_height(latD, lngD, out buildingHt, out buildingId) == false)
                return false;
            return true;
        }

        public static bool GetBuildingHeight(
            double latD,
            double lngD,
            double delta,
            out double buildingHt,
            out int buildingId)
        {
            buildingHt = 0.0;
            buildingId = 0;
             // Query building database for the Building ID from the point.       
            if (allatia.features.Singleton.Get_building_height(latD, lngD, out buildingHt, out buildingId) == false)
            {
                List<allatia.features.Feature> featuresFound = new List<allatia.features.Feature>();
                int count = allatia.features.Singleton.PointInsideFeatureBoundingBox(latD, lngD, (double)delta, allatia.math.InequalityType.eLessThanOrEqual, ref featuresFound);
                if (count > 0)
                {
                    buildingHt = featuresFound[0].Height;
                    buildingId = featuresFound[0].structure.buildingId;
                    return true;
                }
                else return false;
            }
            return true;
        }

        #endregion
    }
}

namespace ALLATIA.Core.Studies.Fortran.Databases
{
    /// <summary>
    ///  This is a wrapper for the routines in the groundcover data loading
    ///  dll which is implemented in Fortran.  
    /// </summary>
    public class Groundcover
    {
        #region Groundcover Database Wrapper
        [DllImport("F_dem84.dll", EntryPoint = "c_init_groundcover_db", CallingConvention = CallingConvention.Cdecl)]
        private static extern void F_InitGroundcoverDB(int type, string dbPath, string attenuationFile, out int errorCode);

        public static bool Init(DatabaseInfo.GroundCoverDatabaseInfo gcvrDbInfo)
        {
            string strPath = "";

            // Make a list of GeoCover Tiff files in database dir.

            switch (gcvrDbInfo.GoundcoverData.GetType())
            {
                case allatia.groundCover.GcvrDBType.ERDAS_GCOV_V2_DB:
                case allatia.groundCover.GcvrDBType.GEOCOVERV2_DB:
                case allatia.groundCover.GcvrDBType.GEOCOVERV2_TRUNC_PAIR_DB:  
                    strPath = DataPath.MakeCacheFileName("gcv_dir.tmp");
                    Global.CreateFileList(gcvrDbInfo.GoundcoverData.Path, "*.gcv", strPath, true, false);
                    // After building the tile list, control jumps to the shared native
                    // initialization. For the listed types, strPath is used only to write the
                    // list.
                    goto case allatia.groundCover.GcvrDBType.ARCHITELA_DB;
                case allatia.groundCover.GcvrDBType.ALLATIA_ASC_DB:
                    strPath = DataPath.MakeCacheFileName("dir_allatia_asc_luc.tmp");
                    Global.CreateFileList(gcvrDbInfo.GoundcoverData.Path, "*.allatia_asc_luc", strPath, true, false);
                    goto case allatia.groundCover.GcvrDBType.ARCHITELA_DB;
                case allatia.groundCover.GcvrDBType.ARCHITELA_DB:
                case allatia.groundCover.GcvrDBType.ARCHITELA_CALIBRATED_DB:
                    // The value 9845 lies in the band that ReportFtnError treats as the native
                    // code not having set an error.
                    int errorCode = 9845;
                    F_InitGroundcoverDB((int)gcvrDbInfo.GoundcoverData.GetType(), gcvrDbInfo.GoundcoverData.Path, gcvrDbInfo.AttenuationFile, out errorCode);
                    if ( errorCode != 0 )
                    {
                        Error.ReportFtnError("Error while trying to initialize land use database:\n", errorCode, true, true);
                        return false;
                    }

                    //
                    // Initialize this database for fastest access.
                    //
                    Int64 dbMaxMemoryUsageRequest = 1000000000;   // initialize the minimum value for the Groundcover database maximum memory size request in bytes
                    string allatia_ini_path = Path.Combine(DataPath.CommonDir, "config", "allatia.ini");
                    Util.IniParser iniFile = new Util.IniParser(allatia_ini_path);
                    string by_str = iniFile.GetSetting("cscalc", "GroundCoverDBMaxMemoryUsageRequest");
                    if (by_str != null && by_str.Length > 0)
                    {
                        if ( !Int64.TryParse(by_str, out dbMaxMemoryUsageRequest) )
                             dbMaxMemoryUsageRequest = 1000000000;
                        else if (dbMaxMemoryUsageRequest < 1000000000)
                            dbMaxMemoryUsageRequest = 1000000000;
                    }
                    // This call is outside any try block, so an exception here passes to the
                    // caller. Unlisted database types return false.
                    allatia.groundCover.Singleton.InitSingleton(gcvrDbInfo.GoundcoverData.GetType(),
                                                            gcvrDbInfo.GoundcoverData.Path,
                                                            dbMaxMemoryUsageRequest,
                                                            gcvrDbInfo.AttenuationFile);
                    return true;
                default:
                    return false;
            }
        }
        #endregion
    }
}

namespace ALLATIA.Core.Studies.Fortran.Databases
{
    /// <summary>
    /// This is a managed wrapper for the routines in the terrain data
    /// loading dll which is implemented in Fortran.  This code handles
    /// the interface between the ALLATIA C# GIS world and the underlying Fortran.
    /// </summary>
    public class Terrain
    {
        #region Terrain Database Wrapper

        /// <summary>
        /// Tells the Fortran dll to load the specified type of terrain database.
        /// </summary>
        /// <returns></returns>
        public static bool Init(List<allatia.terrain.TerrainDatabaseSetting> terrainDatabaseList, double terrainHeightMarginError) 
        {
            //
            // Load the database.
            //

            Int64 dbMaxMemoryUsageRequest = 1000000000;   // initialize the minimum value for the Terrain database maximum memory size request in bytes
            string allatia_ini_path = Path.Combine(DataPath.CommonDir, "config", "allatia.ini");
            Util.IniParser iniFile = new Util.IniParser(allatia_ini_path);
            string by_str = iniFile.GetSetting("cscalc", "TerrainDBMaxMemoryUsageRequest");
            if (by_str != null && by_str.Length > 0)
            {
                if (!Int64.TryParse(by_str, out dbMaxMemoryUsageRequest))
                    dbMaxMemoryUsageRequest = 1000000000;
                else if (dbMaxMemoryUsageRequest < 1000000000)
                    dbMaxMemoryUsageRequest = 1000000000;
            }
			
			 // Any exception from initialization is swallowed, and the caller sees only false.
			 bool b = true;

            try
            {
				allatia.terrain.Singleton.InitSingleton(terrainDatabaseList, terrainHeightMarginError, dbMaxMemoryUsageRequest);
            }
            catch (Exception)
            {
				b = false;
            }

			return b;
		}
        public static bool GetTerrainElevation(
            double latD,
            double lngD,
            out double elevM, 
            bool addBuildingHeight)
        {
            double terrainElevM = 0.0;
            elevM = 0.0;
            int buildingId = 0;
            allatia.terrain.TerrainDBType terrainDbType = allatia.terrain.TerrainDBType.ALLATIA_ELEV_DB;
            // The database type passed in is only a starting value; it is passed by ref, so the
            // call may change it.
            if (allatia.terrain.Singleton.GetElevation(latD, lngD, ref terrainElevM, ref terrainDbType) == false)
                return false;

            if (addBuildingHeight)
            {
                Double bldg = 0.0;

                // If the building lookup fails, no building height is added and elevM is the
                // terrain elevation.
                if (allatia.features.Singleton.Get_building_height(latD, lngD, out bldg, out buildingId) == false)
                    bldg = 0.0;

                elevM = terrainElevM + bldg;
            }
            else
            {
                elevM = terrainElevM;
            }

            return true;
        }
        #endregion
    }
}
