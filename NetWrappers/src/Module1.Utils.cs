/*
 * Exposes static entry points that take arguments by reference, or as a raw byte pointer with an
 * explicit length, and hand them to the path, demographics, antenna, terrain, ground-cover,
 * structures, traffic and Gaussian helpers. Most entry points follow one pattern. They clear
 * exceptionWasThrown, turn each buffer into a string of exactly the given length, call a static
 * Singleton or helper, and set nerr to 0 once that call returns. Their try blocks catch Exception,
 * set the flags, and pass a label, the exception and GetCompileInfoString to
 * NotifyAndLog.ReportException. A few entry points report through a message box instead.
 * Initialisation calls and later query or status calls go through the same static singletons, so
 * they share whatever state those singletons hold.
 */
using System;
using System.Reflection;

internal partial class Module1
{
    /// <summary>
    /// Shows the same text that WRAPCSUTILS_GET_COMPILE_INFO_STR copies out, in an information
    /// message box. There is no try block here, so a failure of the box itself propagates to the
    /// caller.
    /// </summary>
    internal static void WRAPCSUTILS_SHOW_COMPILE_INFO()
    {
         System.Windows.Forms.MessageBox.Show (GetCompileInfoString (), "WrapCsUtils: Version Information", 
                        System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Information);        
    }
    
    /// <summary>
    /// Fills the caller's buffer of strLength bytes with the GetCompileInfoString text through
    /// CopyToFortranString. How a longer or shorter string is cut or padded is decided inside that
    /// helper, not here.
    /// </summary>
    internal static unsafe void WRAPCSUTILS_GET_COMPILE_INFO_STR(sbyte* aString, int strLength)
    {
        // A failure here is shown in a message box rather than through NotifyAndLog. The caller
        // gets no flag, so a failed copy leaves the buffer in whatever state CopyToFortranString
        // left it.
        try
        {
            CopyToFortranString (GetCompileInfoString (), aString, strLength);
        }
        catch (Exception ex)
        {
            System.Windows.Forms.MessageBox.Show (ex.Message, "NetWrapped4AllatiaCsUtils::WRAPCSUTILS_GET_COMPILE_INFO_STR.",
                        System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);        
        }
    }
        
    /// <summary>
    /// Checks whether the support assembly can be loaded by its simple name. nerr becomes 0 only
    /// when Assembly.Load returns an object. A null return or any exception gives nerr = 1.
    /// exceptionWasThrown separates the two failure routes: it is 1 only when Load threw.
    /// </summary>
    internal static unsafe void EDXCSUTILS_LOAD(ref int nerr, ref int exceptionWasThrown)
    {
        // Cleared first so that a value left over from an earlier call is not mistaken for a new
        // failure.
        exceptionWasThrown = 0;
        try
        {
            Assembly tasm = Assembly.Load("AllatiaCsUtils");
            if (tasm != null)
            {
                nerr = 0;
            }
            else
            {
                nerr = 1;
            }
        }
        catch(Exception)
        {
            nerr = 1;
            exceptionWasThrown = 1;
        }
        
        // One check after the try covers both failure routes, so a null return and a thrown
        // exception show the same message box, and the exception's own message is never displayed.
        if (nerr != 0)
        {
            System.Windows.Forms.MessageBox.Show ("Can not find the required support file AllatiaCsUtils.exe", "NetWrapped4AllatiaCsUtils::EDXCSUTILS_LOAD.", 
                        System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Calls the HelloWorld display. A failure shows a message box, and no flag is returned, so the
    /// caller cannot tell success from failure.
    /// </summary>
    internal static void EDXCSUTILS_HELLO_WORLD_SHOW()
    {
        try
        {
            allatia.projectUtils.HelloWorld.Show ();
        }
        catch (Exception ex)
        {
            System.Windows.Forms.MessageBox.Show (ex.Message, "NetWrapped4AllatiaCsUtils::EDXCSUTILS_HELLO_WORLD_SHOW.", 
                        System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
        }
    }
    
    /// <summary>
    /// Exercises the error-reporting path from start to finish. It throws on purpose, so the catch
    /// block always runs and exceptionWasThrown always comes back as 1.
    /// </summary>
    internal static unsafe void ALLATIA_TEST_THROW_EXCEPTION(ref int exceptionWasThrown)
    {
        exceptionWasThrown = 0;
        
        try
        {
            // Both settings are made before the throw, so they are already in effect when
            // ReportException runs in the catch block. This method never restores them afterwards.
            allatia.projectUtils.NotifyAndLog.UseGUI = false;
            allatia.projectUtils.NotifyAndLog.LogFileLocation = "testLogFile.txt"; 
                        
            throw new ApplicationException ("Throwing an exception from ALLATIA_TEST_THROW_EXCEPTION");
        }
        catch (Exception ex)
        {
            exceptionWasThrown = 1;
            // This is the same ReportException call shape every other entry point uses: a label,
            // the exception, and the fixed compile-info text.
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapped4AllatiaCsUtils::ALLATIA_TEST_THROW_EXCEPTION.", ex, GetCompileInfoString ());
        }
    }
    
    /// <summary>
    /// Stores the install path in PathsForSigPro. The string is built from exactly strLength bytes,
    /// and padding inside that length is kept. For example, a 12-byte buffer holding C:\SigPro plus
    /// three spaces, passed with strLength 12, stores a path ending in three spaces.
    /// </summary>
    internal static unsafe void ITF_NEW_INIT_SIGPRO_INSTALL_PATH(sbyte* sigpro_install_path, int strLength, ref int nerr, ref int exceptionWasThrown)
    {
        exceptionWasThrown = 0;
        try
        {
            // nerr is set to 0 before the conversion, so only a throw from the string constructor
            // or the setter turns it into 1.
            nerr = 0;
            allatia.projectUtils.PathsForSigPro.SigProInstallPath = new string(sigpro_install_path, 0, strLength);
        }
        catch (Exception ex)
        {
            exceptionWasThrown = 1;
            nerr = 1;
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapped4AllatiaCsUtils::ITF_NEW_INIT_SIGPRO_INSTALL_PATH.", ex, GetCompileInfoString ());
        }
    }

    /// <summary>
    /// Follows the same pattern as ITF_NEW_INIT_SIGPRO_INSTALL_PATH but writes SigProProjectPath.
    /// Padding inside strLength is kept here too.
    /// </summary>
    internal static unsafe void ITF_NEW_INIT_SIGPRO_PROJECT_PATH(sbyte* sigpro_project_path, int strLength, ref int nerr, ref int exceptionWasThrown)
    {
        exceptionWasThrown = 0;
        try
        {
            nerr = 0;
            allatia.projectUtils.PathsForSigPro.SigProProjectPath = new string(sigpro_project_path, 0, strLength);
        }
        catch (Exception ex)
        {
            exceptionWasThrown = 1;
            nerr = 1;
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapped4AllatiaCsUtils::ITF_NEW_F_INIT_SIGPRO_PROJECT_PATH.", ex, GetCompileInfoString ());
        }
    }

    /// <summary>
    /// Displays whatever PathsForSigPro holds. Errors go to ReportException, and no flag is
    /// returned to the caller.
    /// </summary>
    internal static void SHOW_WORKING_PATHS()
    {
        try
        {
            allatia.projectUtils.PathsForSigPro.ShowWorkingPaths ();
        }
        catch (Exception ex)
        {
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapped4AllatiaCsUtils::SHOW_WORKING_PATHS.", ex, GetCompileInfoString ());
        }
    }
        
    /// <summary>
    /// Copies a fixed 14-character text into the caller's buffer, so the caller can check the
    /// string hand-back path against a known value. Failures only show a message box.
    /// </summary>
    internal static unsafe void PASS_STRING_BACK(sbyte* aString, int strLength)
    {
        try
        {
            string testString = "This is a test";
            CopyToFortranString (testString, aString, strLength);
        }     
        catch (Exception ex)
        {
            System.Windows.Forms.MessageBox.Show (ex.Message, "NetWrapped4AllatiaCsUtils::PASS_STRING_BACK.",
                        System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);        
        }
    }
    
    /// <summary>
    /// As in PASS_STRING_BACK, a failure comes back only as a message box, never as a flag.
    /// </summary>
    internal static unsafe void PASS_NULL_STRING_BACK(sbyte* aString, int strLength)
    {
        try
        {
            // A null is passed on purpose to exercise how CopyToFortranString handles a missing value.
            CopyToFortranString (null, aString, strLength);
        }     
        catch (Exception ex)
        {
            System.Windows.Forms.MessageBox.Show (ex.Message, "NetWrapped4AllatiaCsUtils::PASS_NULL_STRING_BACK.",
                        System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);        
        }
    }
    
    /// <summary>
    /// Loads the demographics singleton from a directory and a numeric database selector, then
    /// reports success through nerr = 0.
    /// </summary>
    internal static unsafe void INIT_DEMOGRAPHIC_DB(sbyte* directory, int strLength, ref int databaseType, ref int nerr, ref int exceptionWasThrown)
    {
        exceptionWasThrown = 0;
        try
        {
            string dirStr = new string(directory, 0, strLength);
            allatia.demographics.DatabaseType typeToUse = allatia.demographics.DatabaseType.USCensusDatabase_1_3;
            // Codes 1 to 5 pick the five database kinds in the order listed. Any other code, such
            // as 0 or 9, falls through to default and keeps the initial value, so it behaves
            // exactly like code 1.
            switch (databaseType)
            {
                case 1:
                    typeToUse = allatia.demographics.DatabaseType.USCensusDatabase_1_3;
                    break;
                case 2:
                    typeToUse = allatia.demographics.DatabaseType.UnitedNationsDatabase_15;
                    break;
                case 3:
                    typeToUse = allatia.demographics.DatabaseType.WorldPopDatabase_1x1;
                    break;
                case 4:
                    typeToUse = allatia.demographics.DatabaseType.JRCLandScanGlobalDatabase;
                    break;
                case 5:
                    typeToUse = allatia.demographics.DatabaseType.None_NoFilesPresent;
                    break;
                default:
                    break;
            }
            int tmpVal = 1;
            // If InitSingleton throws, the assignment to 0 below is skipped, and the catch block
            // sets nerr to 1.
            allatia.demographics.Singleton.InitSingleton (dirStr, typeToUse);
            tmpVal = 2;
            nerr = 0;    
        }
        
        catch(Exception ex)
        {
            exceptionWasThrown = 1;
            nerr = 1;
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapper4AllatiaCsUtils::INIT_DEMOGRAPHIC_DB: ", ex,GetCompileInfoString ());
        }
        return;
    }
    
    /// <summary>
    /// Counts or maps population for one contour through the demographics singleton. Three caller
    /// buffers become the population source file, the filter file and the map output file. Integer
    /// codes select the map-or-count mode and the region filter. Only popHi, nerr and
    /// exceptionWasThrown are written back.
    /// </summary>
    internal static unsafe void DEMOGRAPHIC_COUNT(ref int ich2x, ref int filterType, 
        sbyte* popSourceFileName, int strLength1, ref int popAttributeNum, ref double mxxLowerBound, ref double mxxUpperBound,
        ref int useFilter_ZeroIsFalse, sbyte* filterFileName, int strLength2, sbyte* demoMapFileName, int strLength3,
        ref int numContourId, ref int popHi, ref int nerr, ref int exceptionWasThrown)
    {
        exceptionWasThrown = 0;
        int tmpVal = 0;
        try
        {
            // Each buffer is converted with its own length, so a length of 0 yields an empty
            // string for that file name.
            string popSourceFileStr = new string(popSourceFileName, 0, strLength1);
            string filterFileStr = new string(filterFileName, 0, strLength2);
            string demoMapFileNameStr = new string(demoMapFileName, 0, strLength3);
            tmpVal = 1;
            // The mode defaults to counting across midpoints. Only ich2x values 66 and 67 select
            // the two map modes, so ich2x = 5, for example, still counts.
            allatia.demographics.Singleton.MapOrCount mapOrCount = allatia.demographics.Singleton.MapOrCount.COUNT_ACROSS_MIDPOINTS_ONLY;
            switch (ich2x)
            {
                case 66:
                    mapOrCount = allatia.demographics.Singleton.MapOrCount.MAP_ICH2X_EQUALS_66;
                    break;
                case 67:
                    mapOrCount = allatia.demographics.Singleton.MapOrCount.MAP_ICH2X_EQUALS_67;
                    break;
            }
            // Filter codes 1 to 4 choose the four region-filter kinds. 0 and any unlisted code,
            // such as 7, keep the no-filter value.
            allatia.demographics.FilterType filterTypeEnum = allatia.demographics.FilterType.RegionFilter_None_n0;
            switch (filterType)    
            {
                case 1:
                    filterTypeEnum=allatia.demographics.FilterType.RegionFilter_FirstPolygonInBNAFile_Only_Use_NameAndID_1;
                    break;
                case 2:
                    filterTypeEnum=allatia.demographics.FilterType.RegionFilter_BNAFileWithNameAndID_2;
                    break;
                case 3:
                    filterTypeEnum=allatia.demographics.FilterType.RegionFilter_ASCIIgrid3;
                    break;
                case 4:
                    filterTypeEnum=allatia.demographics.FilterType.RegionFilter_Dted04;
                    break;                
            }
            // Any nonzero value means true, so both 1 and -1 enable the filter.
            bool useFilter = (useFilter_ZeroIsFalse != 0);
            // Filter type, source file, attribute number, bounds, filter flag and filter file are
            // bundled into one parameter object, which demographic_count receives as a unit.
            allatia.demographics.Pop_data_params pop_data_params = new allatia.demographics.Pop_data_params (filterTypeEnum, popSourceFileStr, popAttributeNum, mxxLowerBound, mxxUpperBound,useFilter,filterFileStr);
            tmpVal = 2;
            float popHi_float = 0.0F;
            // numContourId is copied to a local and passed by value, so demographic_count cannot
            // change the caller's variable through this call.
            int numContourId_int = numContourId;
            // Both arrays start null and are passed by reference for demographic_count to fill.
            // Their contents are not copied back to the caller.
            int[] popHiMXX = null;
            string[] MXXreportMessageList = null;
            // The final argument is the constant true for every call made from this entry point.
            allatia.demographics.Singleton.demographic_count (pop_data_params, mapOrCount, ref popHi_float, demoMapFileNameStr, numContourId_int, ref popHiMXX, ref MXXreportMessageList,true);
            
            // The float result is cast to int, which drops the fraction toward zero: 1234.9
            // becomes 1234, and -0.5 becomes 0.
            popHi = (int)popHi_float;
            tmpVal = 3;
            nerr = 0;    
        }        
        catch(Exception ex)
        {
            exceptionWasThrown = 1;
            nerr = 1;
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapper4AllatiaCsUtils::DEMOGRAPHIC_COUNT: ", ex,GetCompileInfoString ());
        }
        return;
    }

    /// <summary>
    /// Builds a detailed population file through the demographics singleton. It uses a temporary
    /// census file location, a region-selection source file, the mxx bounds, asId, the contour id
    /// and two report file names. Filter codes map to FilterType exactly as in DEMOGRAPHIC_COUNT.
    /// The save flag treats any nonzero value as true.
    /// </summary>
    internal static unsafe void MAKE_DETAILED_POP_FILE(sbyte* censusTmpFileLocation, int strLength1,ref int filterType, sbyte* regionSelectionSourceFileName, int strLength2, 
        ref int popAttributeNum, ref double mxxLowerBound, ref double mxxUpperBound, ref int asId, ref int numContourId, 
        sbyte* reportFilename, int strLength3, sbyte* ruralReportFilename, int strLength4,   
        ref int saveCensusTmpFile_ZeroIsFalse,  ref int nerr, ref int exceptionWasThrown) 
    {
        exceptionWasThrown = 0;
        int localErrorTracker = 0;
        try
        {
            // Each of the four buffers is turned into a string using its own length parameter,
            // strLength1 to strLength4 in argument order.
            string censusTmpFileLocationStr = new string(censusTmpFileLocation, 0, strLength1);
            allatia.demographics.FilterType filterTypeEnum = allatia.demographics.FilterType.RegionFilter_None_n0;
            switch (filterType)    
            {
                case 1:
                    filterTypeEnum=allatia.demographics.FilterType.RegionFilter_FirstPolygonInBNAFile_Only_Use_NameAndID_1;
                    break;
                case 2:
                    filterTypeEnum=allatia.demographics.FilterType.RegionFilter_BNAFileWithNameAndID_2;
                    break;
                case 3:
                    filterTypeEnum=allatia.demographics.FilterType.RegionFilter_ASCIIgrid3;
                    break;
                case 4:
                    filterTypeEnum=allatia.demographics.FilterType.RegionFilter_Dted04;
                    break;                
            }
            string regionSelectionSourceFile = new string(regionSelectionSourceFileName, 0, strLength2);
            string reportFilenameStr = new string(reportFilename, 0, strLength3);
            string ruralReportFilenameStr = new string(ruralReportFilename, 0, strLength4);
            
            localErrorTracker = 1;
            bool saveCensusTmpFileBool = (saveCensusTmpFile_ZeroIsFalse != 0);
            localErrorTracker = 2;
            // asId and numContourId are passed as the caller gave them. nerr turns to 0 only if
            // this call returns normally.
            allatia.demographics.Singleton.Make_detailed_pop_file (censusTmpFileLocationStr, 
                filterTypeEnum, regionSelectionSourceFile, mxxLowerBound, 
                mxxUpperBound, asId, numContourId, reportFilenameStr, ruralReportFilenameStr, 
                saveCensusTmpFileBool);     
            localErrorTracker = 3;
            nerr = 0;    
        }        
        catch(Exception ex)
        {
            exceptionWasThrown = 1;
            nerr = 1;
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapper4AllatiaCsUtils::MAKE_DETAILED_POP_FILE: ", ex,GetCompileInfoString ());
        }
        return;
    }    
        
    /// <summary>
    /// Counts population within the mxx bounds of a file, optionally limited to the first polygon
    /// of a filter file. The filter file name is converted even when filtering is off, but the file
    /// is read only when the flag is nonzero.
    /// </summary>
    internal static unsafe void MXX_POPULATION_COUNT(sbyte* mxxFileName, int strLength1, 
        ref double mxxLowerBound, ref double mxxUpperBound, ref int useFilter_ZeroIsFalse, 
        sbyte* filterFileName, int strLength2, sbyte* censusTempFileName, int strLength3, ref int nerr, ref int exceptionWasThrown)
    {
        exceptionWasThrown = 0;
        int tmpVal = 0;
        try
        {
            string mxxFileNameStr = new string(mxxFileName, 0, strLength1);
            string filterFileStr = new string(filterFileName, 0, strLength2);
            string tempFileName = new string(censusTempFileName, 0, strLength3);
            tmpVal = 1;
            // Stays null when the filter flag is zero, and MxxPopulationCount then receives null
            // for the polygon.
            allatia.geoPolygons.GeoPolygon filterPolygon = null;
            if (useFilter_ZeroIsFalse != 0)
            {
                // id and comment are locals only because FirstPolygonReader takes them by
                // reference. Whatever it writes into them goes no further than this block.
                string name = "";
                string id = name;
                string comment = name;
                allatia.bna.Utils.FirstPolygonReader (filterFileStr, ref id, ref comment, ref filterPolygon);                    
            }             
            
            int[] popList = null;
            string[] popReportMessageList = null;
            // As in DEMOGRAPHIC_COUNT, the list and report messages filled here are not returned.
            // The caller sees only nerr and exceptionWasThrown.
            allatia.demographics.Singleton.MxxPopulationCount (mxxFileNameStr, mxxLowerBound, mxxUpperBound, filterPolygon, tempFileName, ref popList, ref popReportMessageList);
            tmpVal = 2;
            nerr = 0;    
        }        
        catch(Exception ex)
        {
            exceptionWasThrown = 1;
            nerr = 1;
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapper4AllatiaCsUtils::MXX_POPULATION_COUNT: ", ex,GetCompileInfoString ());
        }
        return;
    }
         
    /// <summary>
    /// Like the other status-display entry points, this takes no arguments and returns no flag. A
    /// failure is only reported through ReportException.
    /// </summary>
    internal static void ALLATIA_DEMOGRAPHIC_STATUS_DISPLAY()
    {
        try
        {
            allatia.demographics.Singleton.StatusDisplay ();
        }
        catch (Exception ex)
        {
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapped4AllatiaCsSignal::ALLATIA_DEMOGRAPHIC_STATUS_DISPLAY.", ex, GetCompileInfoString ());
        }
    }
    
    /// <summary>
    /// Loads an antenna pattern file and writes back the index that LoadAntennaPattern returns for
    /// it.
    /// </summary>
    internal static unsafe void ALLATIA_ANTENNA_LOAD_ANTENNA_PATTERN(sbyte* fileLocation, int strLength, ref int patternIndex, ref int exceptionWasThrown)
    {
        exceptionWasThrown = 0;
        // tmpVal marks progress and is appended to the report label. A suffix of .0 means the
        // file-name conversion failed, and .1 means LoadAntennaPattern threw.
        int tmpVal = 0;
        try
        {
            string fileLocationStr = new string(fileLocation, 0, strLength);
            tmpVal = 1;
            // On failure patternIndex is never assigned, so it keeps whatever value the caller
            // passed in.
            patternIndex = allatia.antenna.Singleton.LoadAntennaPattern (fileLocationStr);
        }
        catch (Exception ex)
        {
            exceptionWasThrown = 1;
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapped4AllatiaCsCalc::ALLATIA_ANTENNA_LOAD_ANTENNA_PATTERN." + tmpVal.ToString (), ex, GetCompileInfoString ());
        }
    }
    
    /// <summary>
    /// Asks the antenna singleton for pattern npat from a file and writes back the data type it
    /// reports, as an integer.
    /// </summary>
    internal static unsafe void ALLATIA_ANTENNA_GET_ANT_PATTERN2(ref int npat, sbyte* fileLocation, int strLength, ref int kyant_site, ref int exceptionWasThrown)
    {
        exceptionWasThrown = 0;
        int tmpVal = 0;
        // Initialised to the enum default so there is a variable to pass by reference before
        // get_ant_pattern2 fills it.
        allatia.antenna.AntennaFileDataType_F kyant_siteAsEnum = default(allatia.antenna.AntennaFileDataType_F) ;
        try
        {
            string fileLocationStr = new string(fileLocation, 0, strLength);
            tmpVal = 1;
            bool isValid = allatia.antenna.Singleton.get_ant_pattern2 (npat,fileLocationStr,ref kyant_siteAsEnum);
            // A false return is turned into an exception, so the invalid case follows the same
            // catch path as a real error: exceptionWasThrown = 1 and kyant_site = 1.
            if (!isValid)
            {
                throw new ApplicationException ("get_ant_pattern2 reported an invalid antenna pattern.");
            }
            // The enum is cast to its underlying integer, so the caller receives the numeric value
            // of the AntennaFileDataType_F member.
            kyant_site = (int)kyant_siteAsEnum;
        }
        catch (Exception ex)
        {
            exceptionWasThrown = 1;
            // On any failure, including a false return from get_ant_pattern2, kyant_site is forced
            // to 1 rather than left unchanged.
            kyant_site = 1;
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapped4AllatiaCsCalc::ALLATIA_ANTENNA_LOAD_ANTENNA_PATTERN." + tmpVal.ToString (), ex, GetCompileInfoString ());
        }
    }
    
    internal static void ALLATIA_ANTENNA_STATUS_DISPLAY()
    {
        try
        {
            allatia.antenna.Singleton.StatusDisplay ();
        }
        catch (Exception ex)
        {
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapped4AllatiaCsCalc::ALLATIA_ANTENNA_STATUS_DISPLAY.", ex, GetCompileInfoString ());
        }
    }

    /// <summary>
    /// Tests a latitude and longitude in degrees with Core.InUSterritory and writes 1 for inside, 0
    /// for outside. If the test throws, ky_ok is left as the caller passed it, so
    /// exceptionWasThrown has to be checked before ky_ok is relied on.
    /// </summary>
    internal static unsafe void CORE_CHECK_US_ONLY(ref double latInDegsWGS84, ref double lngInDegsWGS84, ref int ky_ok, ref int exceptionWasThrown) 
    {
        exceptionWasThrown = 0;
        try
        {
            ky_ok = (allatia.geoMap.Core.InUSterritory(latInDegsWGS84, lngInDegsWGS84))?1:0;            
        }
        catch (Exception ex)
        {
            exceptionWasThrown=1;
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapped4AllatiaCsCalc::CORE_CHECK_US_ONLY.", ex, GetCompileInfoString ());
        }
    }
    
    /// <summary>
    /// Returns one value from gaussian_rv for the given variance. If that call throws, the return
    /// value is 0, so the caller needs exceptionWasThrown to tell a failure from a genuine result
    /// of 0.
    /// </summary>
    internal static unsafe float CORE_GAUSSIAN_RV(ref float variance, ref int exceptionWasThrown) 
    {
        exceptionWasThrown = 0;
        float returnVal=0;
        try
        {
            returnVal = fortranForm.Core.gaussian_rv (variance);            
        }
        catch (Exception ex)
        {
            exceptionWasThrown=1;
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapped4AllatiaCsCalc::CORE_CHECK_US_ONLY.", ex, GetCompileInfoString ());
        }
        return returnVal;
    }
    
    /// <summary>
    /// Returns the value of Core.getGaussianCounter. On failure the result is 0, which cannot be
    /// told apart from a counter value of 0 without the flag.
    /// </summary>
    internal static unsafe int CORE_GET_GAUSSIAN_COUNTER(ref int exceptionWasThrown) 
    {
        exceptionWasThrown = 0;
        int returnVal=0;
        try
        {
            returnVal = fortranForm.Core.getGaussianCounter();            
        }
        catch (Exception ex)
        {
            exceptionWasThrown=1;
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapped4AllatiaCsCalc::CORE_GET_GAUSSIAN_COUNTER.", ex, GetCompileInfoString ());
        }
        return returnVal;
    }
    
    /// <summary>
    /// Initialises the terrain singleton from five database paths, each with its own integer type
    /// code, plus a height error margin. The type codes are forwarded unchanged, so their meaning
    /// is set inside the terrain singleton.
    /// </summary>
    internal static unsafe void ITF_NEW_INIT_TERRAIN_DB(sbyte* path1, int strLength_path1, sbyte* path2, int strLength_path2, sbyte* path3, int strLength_path3, sbyte* path4, int strLength_path4, sbyte* path5, int strLength_path5, ref int type1, ref int type2, ref int type3, ref int type4, ref int type5, ref double terrain_height_error_margin, ref int nerr, ref int exceptionWasThrown) 
    {
        exceptionWasThrown = 0;
        // The step counter is appended to the report label and shows how far the method got. For
        // example, 3 means paths 1 to 3 were converted and path 4 failed, while 5 means all five
        // converted and InitSingleton threw.
        int tmpVal = 0;
        try
        {
            string path1Str = new string(path1, 0, strLength_path1);
            tmpVal = 1;
            string path2Str = new string(path2, 0, strLength_path2);
            tmpVal = 2;
            string path3Str = new string(path3, 0, strLength_path3);
            tmpVal = 3;
            string path4Str = new string(path4, 0, strLength_path4);
            tmpVal = 4;
            string path5Str = new string(path5, 0, strLength_path5);
            tmpVal = 5;            
            // Paths and type codes go in as pairs: path1Str with type1, path2Str with type2, and
            // so on up to the fifth.
            allatia.terrain.Singleton.InitSingleton (path1Str, type1, path2Str, type2, path3Str, type3, path4Str, type4, path5Str, type5, terrain_height_error_margin);
            tmpVal = 6;
            nerr = 0;        
        }
        catch (Exception ex) 
        {
            exceptionWasThrown = 1;
            nerr = 1;
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapped4AllatiaCsCalc::ITF_NEW_INIT_TERRAIN_DB: " + tmpVal.ToString(), ex, GetCompileInfoString ());
        }
        return;
    }
    
    /// <summary>
    /// Writes 1 or 0 for the terrain singleton's IsInitialized. If reading it throws, isInitialized
    /// is left unchanged.
    /// </summary>
    internal static unsafe void ALLATIA_TERRAIN_IS_INITIALIZED(ref int isInitialized, ref int exceptionWasThrown) 
    {
        exceptionWasThrown = 0;
        try
        {
            isInitialized = (allatia.terrain.Singleton.IsInitialized)?1:0;            
        }
        catch (Exception ex) 
        {
            exceptionWasThrown = 1;
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapped4AllatiaCsCalc::ALLATIA_TERRAIN_IS_INITIALIZED.", ex, GetCompileInfoString ());
        }
    }

    internal static void ALLATIA_TERRAIN_STATUS_DISPLAY()
    {
        try
        {
            allatia.terrain.Singleton.StatusDisplay ();
        }
        catch (Exception ex)
        {
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapped4AllatiaCsCalc::ALLATIA_TERRAIN_STATUS_DISPLAY.", ex, GetCompileInfoString ());
        }
    }
    
    /// <summary>
    /// The margin is passed into Clear, so clearing the terrain also sets the error margin that
    /// ALLATIA_TERRAIN_HEIGHT_ERROR_MARGIN later reads back.
    /// </summary>
    internal static unsafe void ALLATIA_TERRAIN_CLEAR(ref double terrain_height_error_margin, ref int exceptionWasThrown)    
    {
        exceptionWasThrown = 0;
        try
        {
            allatia.terrain.Singleton.Clear (terrain_height_error_margin);
        }
        catch (Exception ex)
        {
            exceptionWasThrown = 1;
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapped4AllatiaCsCalc::ALLATIA_TERRAIN_CLEAR.", ex, GetCompileInfoString ());
        }
    }
    
    /// <summary>
    /// Reads the margin back from TerrainDatabases. The ref argument is assigned only on success,
    /// so after a failure it still holds the caller's value.
    /// </summary>
    internal static unsafe void ALLATIA_TERRAIN_HEIGHT_ERROR_MARGIN(ref double terrain_height_error_margin, ref int exceptionWasThrown)    
    {
        exceptionWasThrown = 0;
        try
        {
            terrain_height_error_margin = allatia.terrain.Singleton.TerrainDatabases.terrain_height_error_margin; 
        }
        catch (Exception ex)
        {
            exceptionWasThrown = 1;
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapped4AllatiaCsCalc::ALLATIA_TERRAIN_HEIGHT_ERROR_MARGIN.", ex, GetCompileInfoString ());
        }
    }
    
    /// <summary>
    /// Re-initialises the ground-cover attenuation singleton from one file. Unlike the other entry
    /// points, a failure sets nerr to 23 rather than 1. A caller testing only for nonzero still
    /// sees the failure, but one comparing with 1 does not.
    /// </summary>
    internal static unsafe void GCVR1_RESET_GROUNDCOVER_ATTN(sbyte* gc_attn_file, int strLength, ref int nerr, ref int exceptionWasThrown)
    {
        exceptionWasThrown = 0;
        int tmpVal = 0;
        try
        {
            string tmpFileNameStr = new string(gc_attn_file, 0, strLength);
            // The suffix in the report is 0 if the file-name conversion failed and 1 if
            // InitSingleton threw.
            tmpVal = 1;
            allatia.gcvrAttn.Singleton.InitSingleton (tmpFileNameStr);
            tmpVal = 2;
            nerr = 0;
        }
        catch (Exception ex)
        {
            exceptionWasThrown = 1;
            nerr = 23;
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapped4AllatiaCsCalc::GCVR1_RESET_GROUNDCOVER_ATTN."+tmpVal.ToString(), ex, GetCompileInfoString ());
        }
    }
    
    internal static void ALLATIA_GCVRATTN_STATUS_DISPLAY()
    {
        try
        {
            allatia.gcvrAttn.Singleton.StatusDisplay ();
        }
        catch (Exception ex)
        {
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapped4AllatiaCsCalc::ALLATIA_GCVRATTN_STATUS_DISPLAY.", ex, GetCompileInfoString ());
        }
    }

    /// <summary>
    /// Loads the attenuation values for a frequency in MHz into the same gcvrAttn singleton that
    /// the clutter-code lookups below query. nerr is 0 on success and 1 on failure.
    /// </summary>
    internal static unsafe void GCVR1_LOAD_GC_ATTN_FOR_FREQ(ref double freqMhz, ref int nerr, ref int exceptionWasThrown)    
    {
        exceptionWasThrown = 0;
        try
        {
            allatia.gcvrAttn.Singleton.Load_gc_attn_for_freq (freqMhz);
            nerr = 0;
        }
        catch (Exception ex)
        {
            exceptionWasThrown = 1; 
            nerr = 1;
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapped4AllatiaCsCalc::GCVR1_LOAD_GC_ATTN_FOR_FREQ.", ex, GetCompileInfoString ());
        }
    }
    
    /// <summary>
    /// Despite its name, zeroIsFalse is an output: 1 if ValidGcvrCode accepts clutter_id, 0 if not.
    /// The second argument is always true here. On an exception the output keeps its input value.
    /// </summary>
    internal static unsafe void GCVR1_IS_VALID_GCVR_CODE(ref int clutter_id, ref int zeroIsFalse, ref int exceptionWasThrown)
    {
        exceptionWasThrown = 0;
        try
        {
            zeroIsFalse = (allatia.gcvrAttn.Singleton.ValidGcvrCode (clutter_id, true))?1:0;
        }
        catch (Exception ex)
        {
            exceptionWasThrown=1;
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapped4AllatiaCsCalc::GCVR1_IS_VALID_GCVR_CODE.", ex, GetCompileInfoString ());
        }
    }

    /// <summary>
    /// Writes the attenuation that GetAttnForClutterID returns for clutter_id into fattn. On
    /// failure fattn is not written.
    /// </summary>
    internal static unsafe void GCVR1_ATTN_FOR_CLUTTER_CODE(ref int clutter_id, ref double fattn, ref int exceptionWasThrown)    
    {
        exceptionWasThrown = 0;
        try
        {
            fattn = allatia.gcvrAttn.Singleton.GetAttnForClutterID (clutter_id); 
        }
        catch (Exception ex)
        {
            exceptionWasThrown=1;
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapped4AllatiaCsCalc::GCVR1_ATTN_FOR_CLUTTER_CODE.", ex, GetCompileInfoString ());
        }
         
    }

    /// <summary>
    /// Works like GCVR1_ATTN_FOR_CLUTTER_CODE, but writes the value from GetDbkmForClutterID into
    /// fkdbm. fkdbm is left untouched on failure.
    /// </summary>
    internal static unsafe void GCVR1_DBKM_FOR_CLUTTER_CODE(ref int clutter_id, ref double fkdbm, ref int exceptionWasThrown)    
    {
        exceptionWasThrown = 0;
        try
        {
            fkdbm = allatia.gcvrAttn.Singleton.GetDbkmForClutterID (clutter_id); 
        }
        catch (Exception ex)
        {
            exceptionWasThrown=1;
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapped4AllatiaCsCalc::GCVR1_DBKM_FOR_CLUTTER_CODE.", ex, GetCompileInfoString ());
        }
    }
    
    /// <summary>
    /// Initialises two singletons in order: first the attenuation table from gc_attn_file, then the
    /// ground-cover database from path1. If the first throws, the second is never attempted, and
    /// the report suffix is 3.
    /// </summary>
    internal static unsafe void ITF_NEW_INIT_GROUNDCOVER_DB(ref int groundcover_type, sbyte* path1, int strLength_path1, sbyte* gc_attn_file, int strLength_gc_attn_file, ref int nerr, ref int exceptionWasThrown)
    {
        exceptionWasThrown = 0;
        int tmpVal = 0;
        try
        {
            int type1 = groundcover_type;
            tmpVal=1;
            string path1Str = new string(path1, 0, strLength_path1);
            tmpVal = 2;
            string gc_attn_fileStr = new string(gc_attn_file, 0, strLength_gc_attn_file);
            tmpVal = 3;
            allatia.gcvrAttn.Singleton.InitSingleton (gc_attn_fileStr);                    
            tmpVal = 4;
            // The integer code is cast straight to GcvrDBType. C# does no range check on such
            // casts, so a code with no matching member reaches InitSingleton as an undefined enum
            // value.
            allatia.groundCover.Singleton.InitSingleton ((allatia.groundCover.GcvrDBType)type1,path1Str);            
            tmpVal = 5;
            nerr=0;
        }
        catch (Exception ex)
        {
            exceptionWasThrown = 1;
            nerr=1;
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapped4AllatiaCsCalc::ITF_NEW_INIT_GROUNDCOVER_DB."+tmpVal.ToString(), ex, GetCompileInfoString ());
        }
    }
    
    
    /// <summary>
    /// Calls Init_To_GcvrDBType_NONE_n1, which needs no path or type code from the caller. Errors
    /// only set exceptionWasThrown.
    /// </summary>
    internal static unsafe void ALLATIA_GROUNDCOVER_INIT_TO_NONE(ref int exceptionWasThrown)
    {
        exceptionWasThrown = 0;
        try
        {
            allatia.groundCover.Singleton.Init_To_GcvrDBType_NONE_n1 ();
        }
        catch (Exception ex)
        {
            exceptionWasThrown=1;
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapped4AllatiaCsCalc::ALLATIA_GROUNDCOVER_INIT_TO_NONE.", ex, GetCompileInfoString ());
        }              
    }
    
    
    /// <summary>
    /// Writes 1 or 0 for the ground-cover singleton's IsInitialized. The output keeps the caller's
    /// value if the read throws.
    /// </summary>
    internal static unsafe void ALLATIA_GROUNDCOVER_IS_INITIALIZED(ref int isInitialized, ref int exceptionWasThrown)
    {
        exceptionWasThrown = 0;
        try
        {
            isInitialized=(allatia.groundCover.Singleton.IsInitialized)?1:0;
        }
        catch (Exception ex)
        {
            exceptionWasThrown=1;
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapped4AllatiaCsCalc::ALLATIA_GROUNDCOVER_IS_INITIALIZED.", ex, GetCompileInfoString ());
        }              
    }
    
    internal static void ALLATIA_GROUNDCOVER_STATUS_DISPLAY()
    {
        try
        {
            allatia.groundCover.Singleton.StatusDisplay ();
        }
        catch (Exception ex)
        {
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapped4AllatiaCsCalc::ALLATIA_GROUNDCOVER_STATUS_DISPLAY.", ex, GetCompileInfoString ());
        }
    }
    
    /// <summary>
    /// Initialises the structures singleton without a file list. list_type is fixed to false and
    /// the block size to the default shown. Only the directory, material file, height margin and
    /// rebuild flag come from the caller.
    /// </summary>
    internal static unsafe void INIT_STRUCTURES_DB(sbyte* ddrv_bld, int strLength_ddrv_bld, sbyte* material_char_filename, int strLength_material_char_filename, ref double building_height_error_margin, ref int forceRebuild_ZeroIsFalse, ref int nerr, ref int exceptionWasThrown)
    {
        exceptionWasThrown = 0;
        int tmpVal = 0;
        try
        {
            string path1Str = new string(ddrv_bld, 0, strLength_ddrv_bld);
            tmpVal = 1;
            bool list_type = false; //We will not use lists until we need them             
            tmpVal = 2;
            Int64 dds_size=100000000; //Default block size
            tmpVal = 3;
            string materialFilePath = new string(material_char_filename, 0, strLength_material_char_filename);
            tmpVal = 4;
            // Any nonzero value forces a rebuild, and 0 does not. Both -1 and 1 therefore mean
            // true.
            bool forceRebuild_bool = (forceRebuild_ZeroIsFalse == 0) ? false : true;
            tmpVal = 5;
            // Step suffixes in the report run from 0 to 5. A suffix of 5 means every conversion
            // succeeded and this call threw.
            allatia.features.Singleton.InitSingleton_WithoutList(path1Str, list_type, dds_size, materialFilePath, building_height_error_margin, forceRebuild_bool);
            tmpVal = 6;
            nerr = 0;
        }
        catch (Exception ex)
        {
            exceptionWasThrown=1;
            nerr=1;
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapped4AllatiaCsCalc::INIT_STRUCTURES_DB." + tmpVal.ToString (), ex, GetCompileInfoString ());
        }
    }

    /// <summary>
    /// A variant that passes a file-list path to InitSingleton_WithList in place of the fixed
    /// list_type flag. The block size and rebuild-flag conversion are the same as in
    /// INIT_STRUCTURES_DB, but the step numbers shift: 1 follows the directory, 2 the file list, 3
    /// the material file.
    /// </summary>
    internal static unsafe void INIT_STRUCTURES_DB_WITHLIST(sbyte* ddrv_bld, int strLength_ddrv_bld, sbyte* file_list,int strLength_file_list, 
                                                            sbyte* material_char_filename, int strLength_material_char_filename, 
                                                            ref double building_height_error_margin, ref int forceRebuild_ZeroIsFalse, ref int nerr, ref int exceptionWasThrown)
    {
        exceptionWasThrown = 0;
        int tmpVal = 0;
        try
        {
            string path1Str = new string(ddrv_bld, 0, strLength_ddrv_bld);
            tmpVal = 1;
            string filepath1Str = new string(file_list, 0, strLength_file_list);
            tmpVal = 2;
            string materialFilePath = new string(material_char_filename, 0, strLength_material_char_filename);
            tmpVal = 3;
      
            Int64 dds_size=100000000; //Default block size
            tmpVal = 4;
            bool forceRebuild_bool = (forceRebuild_ZeroIsFalse == 0) ? false : true;
            tmpVal = 5;
            // nerr becomes 0 only if this call returns. A throw here reports step 5.
            allatia.features.Singleton.InitSingleton_WithList(path1Str, filepath1Str, dds_size, materialFilePath, building_height_error_margin,forceRebuild_bool);
            tmpVal = 6;
            nerr = 0;
        }
        catch (Exception ex)
        {
            exceptionWasThrown=1;
            nerr=1;
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapped4AllatiaCsCalc::INIT_STRUCTURES_DB." + tmpVal.ToString (), ex, GetCompileInfoString ());
        }
    }

    /// <summary>
    /// Writes 1 or 0 for the structures singleton's IsInitialized. The output is left unchanged if
    /// the read throws.
    /// </summary>
    internal static unsafe void ALLATIA_STRUCTURES_IS_INITIALIZED(ref int isInitialized, ref int exceptionWasThrown)
    {
        exceptionWasThrown = 0;
        try
        {
            isInitialized=(allatia.features.Singleton.IsInitialized)?1:0;
        }
        catch (Exception ex)
        {
            exceptionWasThrown=1;
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapped4AllatiaCsCalc::ALLATIA_STRUCTURES_IS_INITIALIZED.", ex, GetCompileInfoString ());
        }
    }
    
    internal static void ALLATIA_STRUCTURES_STATUS_DISPLAY()
    {
        try
        {
            allatia.features.Singleton.StatusDisplay ();
        }
        catch (Exception ex)
        {
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapped4AllatiaCsCalc::ALLATIA_STRUCTURES_STATUS_DISPLAY.", ex, GetCompileInfoString ());
        }
    }
    
    /// <summary>
    /// Passes xlt1d_def and xln1d_def to SetProjectionDefault unchanged. Only exceptionWasThrown
    /// reports the outcome.
    /// </summary>
    internal static unsafe void ALLATIA_STRUCTURES_SET_PROJECTION_DEFAULT(ref double xlt1d_def, ref double xln1d_def, ref int exceptionWasThrown)
    {
        exceptionWasThrown = 0;
        try
        {
            allatia.features.Singleton.SetProjectionDefault (xlt1d_def,xln1d_def);
            int tmpVal = 0;
        }
        catch (Exception ex)
        {
            exceptionWasThrown=1;
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapped4AllatiaCsCalc::ALLATIA_STRUCTURES_SET_PROJECTION_DEFAULT.", ex, GetCompileInfoString ());
        }
    }
    
    /// <summary>
    /// Initialises the traffic singleton from a directory and a database selector. nerr is 0 on
    /// success and 1 on failure.
    /// </summary>
    internal static unsafe void INIT_TRAFFIC_DB(sbyte* directory, int strLength, ref int databaseType, ref int nerr , ref int exceptionWasThrown)
    {
        exceptionWasThrown = 0;
        try
        {
            string dirStr = new string(directory, 0, strLength);
            allatia.traffic.DatabaseType typeToUse=allatia.traffic.DatabaseType.NTAD2010_1x1;
            // Code 1 and code 2 map to the two database kinds. Any other code keeps the initial
            // value and so behaves like code 1.
            switch (databaseType)
            {
                case 1:
                    typeToUse = allatia.traffic.DatabaseType.NTAD2010_1x1;
                    break;
                case 2:
                    typeToUse = allatia.traffic.DatabaseType.None_NoFilesPresent;
                    break;
                default:
                    break;
            }            
            int tmpVal = 1;
            allatia.traffic.Singleton.InitSingleton (dirStr, typeToUse); 
            tmpVal = 2;
            nerr = 0;    
        }        
        catch(Exception ex)
        {
            exceptionWasThrown = 1;
            nerr = 1;
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapper4AllatiaCsUtils::INIT_TRAFFIC_DB: ", ex,GetCompileInfoString ());
        }
        return;
    }
    
    /// <summary>
    /// Creates a traffic data file from five numeric settings and three file names. The numbers
    /// reach make_Traffic_Datafile exactly as the caller passed them, and the three buffers are
    /// converted with strLength1 to strLength3.
    /// </summary>
    internal static unsafe void MAKE_TRAFFIC_DATAFILE(ref int dataSource, ref int attributeId, ref double densityPerKm, ref double trafficDensityPer1000People, ref double gridCellSizeInArcSecs, 
        sbyte* bnaFileName, int strLength1, sbyte* trafficRegionBNAFileName, int strLength2, sbyte* createdTrafficDatafileName, int strLength3, ref int nerr , ref int exceptionWasThrown)
    {
        exceptionWasThrown = 0;
        try
        {
            string bnaFileNameStr = new string(bnaFileName, 0, strLength1);
            string trafficRegionBNAFileNameStr = new string(trafficRegionBNAFileName, 0, strLength2);
            string createdTrafficDatafileNameStr = new string(createdTrafficDatafileName, 0, strLength3);
            int tmpVal = 1;
            allatia.traffic.Singleton.make_Traffic_Datafile (dataSource, attributeId,densityPerKm,trafficDensityPer1000People,gridCellSizeInArcSecs,bnaFileNameStr,trafficRegionBNAFileNameStr,createdTrafficDatafileNameStr);
            tmpVal = 2;
            nerr = 0;    
        }        
        catch(Exception ex)
        {
            exceptionWasThrown = 1;
            nerr = 1;
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapper4AllatiaCsUtils::MAKE_TRAFFIC_DATAFILE: ", ex,GetCompileInfoString ());
        }
        return;
    }
    
    internal static void ALLATIA_TRAFFIC_STATUS_DISPLAY()
    {
        try
        {
            allatia.traffic.Singleton.StatusDisplay ();
        }
        catch (Exception ex)
        {
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapped4AllatiaCsSignal::ALLATIA_TRAFFIC_STATUS_DISPLAY.", ex, GetCompileInfoString ());
        }
    }
    
    /// <summary>
    /// Seeds the Gaussian helper through InitSingleton with the caller's seed. Failures set only
    /// exceptionWasThrown.
    /// </summary>
    internal static unsafe void ALLATIA_MATH_GAUSSIAN_INIT_SINGLETON(ref int seed, ref int exceptionWasThrown)
    {
        exceptionWasThrown = 0;
        int tmpVal = 0;
        try
        {
            allatia.math.Gaussian.InitSingleton (seed);            
        }
        catch (Exception ex)
        {
            exceptionWasThrown = 1;
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapped4AllatiaCsCalc::ALLATIA_MATH_GAUSSIAN_INIT_SINGLETON: " + tmpVal.ToString (), ex, GetCompileInfoString ());
        }
    }
    
    /// <summary>
    /// Draws the next value from Gaussian.Next with no parameters, whereas
    /// ALLATIA_MATH_GAUSSIAN_NEXT passes mu and sigma. On failure gaussianRandomVar keeps its input
    /// value.
    /// </summary>
    internal static unsafe void ALLATIA_MATH_GAUSSIAN_NEXT_SND(ref double gaussianRandomVar, ref int exceptionWasThrown)
    {
        exceptionWasThrown = 0;
        int tmpVal = 0;
        try
        {
            gaussianRandomVar = allatia.math.Gaussian.Next ();            
        }
        catch (Exception ex)
        {
            exceptionWasThrown = 1;
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapped4AllatiaCsCalc::ALLATIA_MATH_GAUSSIAN_NEXT_SND: " + tmpVal.ToString (), ex, GetCompileInfoString ());
        }
    }
    
    /// <summary>
    /// Draws a value from Gaussian.Next with the caller's mu and sigma. The output is not assigned
    /// if the draw throws.
    /// </summary>
    internal static unsafe void ALLATIA_MATH_GAUSSIAN_NEXT(ref double mu, ref double sigma, ref double gaussianRandomVar, ref int exceptionWasThrown)
    {
        exceptionWasThrown = 0;
        int tmpVal = 0;
        try
        {
            gaussianRandomVar = allatia.math.Gaussian.Next (mu, sigma);            
        }
        catch (Exception ex)
        {
            exceptionWasThrown = 1;
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapped4AllatiaCsCalc::ALLATIA_MATH_GAUSSIAN_NEXT: " + tmpVal.ToString (), ex, GetCompileInfoString ());
        }
    }
    
    /// <summary>
    /// Writes InvOfNormalCDF(p) into x. p is not checked here, and x is not assigned if the call
    /// throws.
    /// </summary>
    internal static unsafe void ALLATIA_MATH_GAUSSIAN_INV_OF_NORMAL_CDF(ref double p, ref double x, ref int exceptionWasThrown)
    {
        exceptionWasThrown = 0;
        int tmpVal = 0;
        try
        {
            x = allatia.math.Gaussian.InvOfNormalCDF (p);            
        }
        catch (Exception ex)
        {
            exceptionWasThrown = 1;
            allatia.projectUtils.NotifyAndLog.ReportException ("NetWrapped4AllatiaCsCalc::ALLATIA_MATH_GAUSSIAN_INV_OF_NORMAL_CDF: " + tmpVal.ToString (), ex, GetCompileInfoString ());
        }
    }
    
    /// <summary>
    /// Builds the fixed identification text passed to every ReportException call and shown or
    /// copied by the compile-info entry points. Every part is a literal, so each call returns the
    /// same text, and the integer part is turned into text by string concatenation.
    /// </summary>
    internal static string GetCompileInfoString()
    {
        // the OS the module is compiled for
        string osNameStr = "Win64";
        
        // whether the module is compiled in debug/release
        string configNameStr = "Release";
        
        // Since this file is reused on variety of projects
        // just want to make sure we are getting the correct string
        // from the correct project
        return "WrapCsUtils: Created " + "Dec  6 2016" + " @ " + "12:35:11" + ", " + "CLR_VER: " + 40601055 + ",  " + "Config: " + configNameStr + ", " + "BitMode: " + osNameStr;
    }
}
