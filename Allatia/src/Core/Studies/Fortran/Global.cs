/*
 * Connects the managed study code to the native calculation library named by FCALC_NAME. It
 * declares the P/Invoke entry points and the fixed-length ANSI string layouts, and wraps some
 * calls with small conversions. A study sets up the native state through
 * InitFortranCommonBlocksNew, which reads all its inputs from one CommonBlocksInfo and passes
 * noise, grid, MIMO, database, receiver, reliability and propagation settings in a fixed order.
 * While a calculation runs, GetStatus polls progress and warnings, and SetAbortFlag asks it to
 * stop. CreateFileList writes matching file names to a text file, one per line, using short
 * Windows names for long entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;


using ALLATIA.Core.PropModel;
using ALLATIA.Core.DatabaseInfo;
using ALLATIA.Core.Studies.Fortran.Databases;
using ALLATIA.Core.Studies.Fortran.Links;
using ALLATIA.Core.MobileRemoteUnit;
using ALLATIA.Core.SystemInfo;
using ALLATIA.Core.Link;

namespace ALLATIA.Core.Studies.Fortran
{
   public class Global
   {
      /// <summary>
      /// Every DllImport below except the kernel32 and frame-library ones binds to this file name,
      /// so all calculation entry points share one loaded native module.
      /// </summary>
      public const string FCALC_NAME = "F_dem84.dll";

      /// <summary>
      /// Groups every input that InitFortranCommonBlocksNew sends to the native side, so a caller
      /// fills one object instead of passing nine arguments.
      /// </summary>
      public class CommonBlocksInfo
      {
         public PropModels PropModels;
         public ReceiveUnitInfos ReceiveUnitInfos;
         public StudyGridInfo StudyGridInfo;
         public UplinkIX UplinkIX;
         public MimoInfoList MimoInfoList;
         public LinkReliabilityInfos LinkRelInfos;
         public GroundCoverDatabaseInfo GcvrDbInfo;
         public BuildingDatabaseInfo BuildingDbInfo;
         public DigitalSystemParametersInfo DigSysInfo;
      }


      [StructLayoutAttribute(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
      public struct SiteNameData
      {
         /// <summary>
         /// ByValTStr marshals a fixed inline char buffer whose SizeConst includes the terminating
         /// null, so at most 8 characters fit here.
         /// </summary>
         [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 9)]
         public string name;
      };

      [StructLayoutAttribute(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
      public struct StatusData
      {
         /// <summary>
         /// Inline buffer of 51 ANSI chars, which holds at most 50 characters plus the null.
         /// </summary>
         [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 51)]
         public string name;
      };

      [StructLayoutAttribute(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
      public struct WarningData
      {
         /// <summary>
         /// Inline buffer of 257 ANSI chars, which holds at most 256 characters plus the null.
         /// </summary>
         [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 257)]
         public string name;
      };


      /// <summary>
      /// The native code writes into the StringBuilder, so its capacity sets the buffer size the
      /// library receives; errorCode reports the result through an out int.
      /// </summary>
      [DllImport(FCALC_NAME, EntryPoint = "c_init_sigpro_project_path", CallingConvention = CallingConvention.Cdecl)]
      public static extern void F_InitSigproProjectPath(StringBuilder path, out int errorCode);

      [DllImport(FCALC_NAME, EntryPoint = "c_init_sigpro_install_path", CallingConvention = CallingConvention.Cdecl)]
      public static extern void F_InitSigproInstallPath(StringBuilder path, out int errorCode);

      /// <summary>
      /// Each module flag is passed as a separate int in this exact parameter order, which must
      /// match the native signature.
      /// </summary>
      [DllImport(FCALC_NAME, EntryPoint = "c_program_keys", CallingConvention = CallingConvention.Cdecl)]
      public static extern void F_ProgramKeys(int key_position, int serial_number, 
         int ray_tracing_module_installed, int cell_cdma_module_installed, int fixed_broadband_module_installed,
         int umts_3g_module_installed, int mesh_module_installed);

      [DllImport(FCALC_NAME, EntryPoint = "c_init_noise_calc", CallingConvention = CallingConvention.Cdecl)]
      public static extern void F_InitNoiseCalc(int c_use_standard);

      /// <summary>
      /// The grid size and spacing go across as float, while the center coordinates keep double
      /// precision.
      /// </summary>
      [DllImport(FCALC_NAME, EntryPoint = "c_init_save1", CallingConvention = CallingConvention.Cdecl)]
      public static extern void F_InitSave1( float grid_spacing, double center_latitude,
                                             double center_longitude, float grid_width, float grid_height,
                                             int nx2, int ny2, int auto_grid );

      /// <summary>
      /// The site status, descriptions and warning text are filled in place, so callers must pass
      /// StringBuilders with enough capacity for the native writes.
      /// </summary>
      [DllImport(FCALC_NAME, EntryPoint = "c_get_status", CallingConvention = CallingConvention.Cdecl)]
      public static extern void F_GetStatus(out float azimuth, out double latitude, out double longitude,
                                            out float percent_complete, StringBuilder site_status,
                                            StringBuilder operation_description1, StringBuilder operation_description2,
                                            StringBuilder operation_description3,  out int warning_flag,
                                            StringBuilder warning_message);

      /// <summary>
      /// Protected, so outside code reaches it only through the public SetAbortFlag wrapper.
      /// </summary>
      [DllImport(FCALC_NAME, EntryPoint = "c_set_abort_flag", CallingConvention = CallingConvention.Cdecl)]	
      protected static extern void F_SetAbortFlag();

      [DllImport(FCALC_NAME, EntryPoint = "c_set_warning_flag", CallingConvention = CallingConvention.Cdecl)]	
      protected static extern void F_SetWarningFlag(int warningFlag);

      /// <summary>
      /// Comes from a different native library than the calculation entry points, so it loads
      /// separately.
      /// </summary>
      [DllImport("ALLATIAFrame.dll", EntryPoint = "GetDasFloorBaseElevation", CallingConvention = CallingConvention.Cdecl)]
      public static extern double GetDasFloorBaseElevation();

      /// <summary>
      /// CharSet.Auto selects the wide-character Win32 version on current Windows, and SetLastError
      /// keeps the failure code for Marshal.GetLastWin32Error.
      /// </summary>
      [DllImport("kernel32.dll", EntryPoint = "GetShortPathName", CharSet = CharSet.Auto, SetLastError = true)]
      private static extern int GetShortPathName(
         [MarshalAs(UnmanagedType.LPTStr)] string path, 
         [MarshalAs(UnmanagedType.LPTStr)]StringBuilder shortPath, 
         int shortPathLength
      );

     
      /// <summary>
      /// The buffer is sized to the long name plus one for the terminator, and the API reports
      /// success as a nonzero length.
      /// </summary>
      public static string GetShortPathName(string longPathName)
      {
            //initialize a string builder with the current string length + 1
            StringBuilder shortNameBuffer = new StringBuilder(longPathName.Length + 1);
            //call API to convert path
            // get the length back in case we need it
            var length = GetShortPathName(
               longPathName, 
               shortNameBuffer, 
               shortNameBuffer.Capacity
            );
            // if the conversion failed, then just return the long name
            if (length == 0)
            {
                return longPathName;
            }
            //return short name
            return shortNameBuffer.ToString();
      }

      
      public static void ProgramKeys(int key_position, int serial_number, 
         int installedModules, int cell_cdma_module_installed, int fixed_broadband_module_installed,
         int umts_3g_module_installed, int mesh_module_installed)
      {
         // installedModules is passed as the native ray_tracing_module_installed argument, and the
         // rest go through unchanged.
         F_ProgramKeys(key_position, serial_number, installedModules, cell_cdma_module_installed, 
             fixed_broadband_module_installed, umts_3g_module_installed, mesh_module_installed);
      }

      /// <summary>
      /// Gets the path and files for a file search.
      /// If 64 characters or less, the file name is simply added to list for return. 
      /// If longer than 64 characters, the long file name is changed into a short file name,
      /// and the short file name is added to the list for return.
      /// </summary>
      /// <param name="searchDir"></param>
      /// <param name="pattern"></param>
      /// <param name="tempFileName"></param>
      /// <param name="bCreate"></param>
      /// <param name="bAppendParentOnly"></param>
      /// <returns></returns>
      public static bool CreateFileList (string searchDir, string pattern, string tempFileName, bool bCreate, bool bAppendParentOnly = false)
      {
         
         // A missing directory returns false before any file is touched, so the temp file is left
         // as it was.
         if( ! Directory.Exists(searchDir) )
         {
            return false;
         }

         IEnumerable<string> enumFileNames = Directory.EnumerateFiles( searchDir, pattern );
         // Copies to an array because each entry is replaced in place by the loop below.
         string[] fileNames = enumFileNames.ToArray<string>();                         

         for (int i = 0; i < fileNames.Count(); ++i)
         {
            DirectoryInfo info = Directory.GetParent(fileNames[i]);
            // With bAppendParentOnly, the length checked against 64 also counts the parent folder
            // name and its two backslashes; for example a parent "Data" adds 6, so a 60-character
            // file name gives 66 and takes the short-name branch.
            string dirName = "\\" + info.Name + "\\";
            int parentLen = dirName.Length;
            int baseFileNameLen = Path.GetFileName(fileNames[i]).Length;
            int fileNameLength = 0;

            if (bAppendParentOnly)
            {
               fileNameLength = baseFileNameLen + parentLen;
            }
            else
            {
               fileNameLength = baseFileNameLen; 
            }

            if (fileNameLength > 64)
            {
               string longPath = fileNames[i];
               // If the short name cannot be obtained, the long path comes back, so the entry
               // falls back to the long file name.
               string shortPath = GetShortPathName(longPath);
               string shortName = Path.GetFileName(shortPath);
               if (bAppendParentOnly)
               {
                  shortName = "\\" + shortName;
               }
               fileNames[i] = shortName;
            }
            else
            {
               string prefix = "";
               if (bAppendParentOnly)
               {
                  prefix = dirName + "\n";
               }
               fileNames[i] = prefix + fileNames[i];
            }

            // fields using parentDir as a parameter expect to have just the file name with no path...
            fileNames[i] = Path.GetFileName(fileNames[i]);
         }

         try
         {
            // With bCreate, any old file is deleted and rewritten, and otherwise the names are
            // appended, which lets several directories add to one list through repeated calls.
            if (bCreate)
            {
               if (File.Exists(tempFileName))
               {
                  File.Delete(tempFileName);
               }
               // File needs to be created and will hold the first name (Create == true).
               File.WriteAllLines(tempFileName, fileNames);
            }
            else
            {
               // File already exists, so just want to append the rest of the list (Create == false).
               File.AppendAllLines(tempFileName, fileNames);
            }
         }
         catch (Exception e)
         {
            // A write failure is shown to the user and reported as false rather than thrown.
            MessageBox.Show(e.Message, "Error creating the file list needed for this study.");
            return false;
         }

         return (true);
      }

      /// <summary>
      /// passes temperature setting to fortran config.
      /// </summary>
      /// <param name="uplinkIX"></param>
      public static void InitNoiseCalc (UplinkIX uplinkIX)
      {
         int c_use_standard;

         // Any nonzero Temperature value selects the non-standard noise calculation (0), and only
         // the zero value sends 1.
         if (uplinkIX.Temperature != 0)
         {
             c_use_standard = 0;
         }
         else
         {
             c_use_standard = 1;
         }

         Global.F_InitNoiseCalc( c_use_standard );
      }

      public static void InitFortranCommonBlocksNew( CommonBlocksInfo commonBlocksInfo )
      {
         PropModels propModels = commonBlocksInfo.PropModels;
         ReceiveUnitInfos rcvrInfos = commonBlocksInfo.ReceiveUnitInfos;
         StudyGridInfo sgInfo = commonBlocksInfo.StudyGridInfo;
         UplinkIX uplinkIx = commonBlocksInfo.UplinkIX;
         MimoInfoList mimoInfoList = commonBlocksInfo.MimoInfoList;
         LinkReliabilityInfos linkRels = commonBlocksInfo.LinkRelInfos;
         

         // Noise settings are sent first, then the study grid, before any database or receiver
         // setup.
         Global.InitNoiseCalc( uplinkIx );


         // nx2 and ny2 are always sent as 0, and the AutoGrid bool becomes 1 or 0 for the native
         // int.
         Global.F_InitSave1( (float) sgInfo.PointSpacing, sgInfo.Latitude, sgInfo.Longitude, 
                             (float) sgInfo.Width, (float) sgInfo.Height, 0, 0, sgInfo.AutoGrid ? 1 : 0);

         // A nonzero status is reported, but initialization carries on with the remaining blocks.
         int status = SystemInfo.InitMimoList(  mimoInfoList );
         if( status != 0 )
         {
            Error.ReportFtnError("Error initializing MIMO List:\n", status, true, true );
         }
     
         // need to pass the common blocks to the new DLL modules to initialize where they need to
         try
         {
            // Groundcover and building data are loaded here, before PropModel.F_InitPropModels
            // below receives the same two database infos.
            Groundcover.Init( commonBlocksInfo.GcvrDbInfo );


            SystemInfo.InitDigitalSystemParameters( commonBlocksInfo.DigSysInfo );

            // The base elevation is read from the frame library and passed to the receive-unit
            // setup, which also gets a flag that is true when Temperature is STANDARD.
            double baseElevation = GetDasFloorBaseElevation();

            Building.Init( commonBlocksInfo.BuildingDbInfo );
            Transmitters.InitReceiveUnits(rcvrInfos, (uplinkIx.Temperature == UplinkIX.TemperatureType.STANDARD), baseElevation );
         }
         catch( Exception e )
         {
            // An exception from any step in this block skips the steps after it but is only shown
            // to the user, so link reliability and propagation models are still initialized.
            MessageBox.Show( e.Message);
         }


         Reliability.InitLinkReliabilites( linkRels );
         PropModel.F_InitPropModels( propModels, commonBlocksInfo.BuildingDbInfo, commonBlocksInfo.GcvrDbInfo );

      }

      
      /// <summary>
      /// Collects the data for the current calc stations status/progress from the DLL.
      /// Unlike F_GetStatus, it returns only the percent complete of the calculation
      /// and clears the warning flag once a warning has been read.
      /// </summary>
      /// <param name="percentComplete"></param>
      /// <param name="siteStatus"></param>
      /// <param name="description1"></param>
      /// <param name="description2"></param>
      /// <param name="description3"></param>
      /// <param name="is_warning"></param>
      /// <param name="warningMsg"></param>
      public static void GetStatus (out double percentComplete, 
                                    StringBuilder siteStatus, StringBuilder description1,
                                    StringBuilder description2, StringBuilder description3,
                                    out bool is_warning, StringBuilder warningMsg)
      {
         float   azimuth = 0f;
         float   fCompleted = 0f;
         double  latitude = 0, longitude = 0;
         // These initial values are overwritten by the native call; only fCompleted, the warning
         // flag and the StringBuilders are used afterward.
         int     warning_flag = 1;
         
         Global.SiteNameData siteName = new Global.SiteNameData();
         siteName.name = "";

         Global.WarningData warningInfo = new Global.WarningData();
         warningInfo.name = "";

         percentComplete = 0.0;

         
         // Azimuth, latitude and longitude are received from the DLL but not returned to the
         // caller.
         F_GetStatus(out azimuth, out latitude, out longitude, out fCompleted, siteStatus, 
                     description1, description2, description3, out warning_flag, warningMsg );
         
         // Any nonzero native flag counts as a warning.
         is_warning = warning_flag == 0 ? false : true;

         if ( is_warning )
         {
            // Writes 0 back to the DLL's warning flag through the wrapper, after the message has
            // been copied into warningMsg.
            SetWarningFlag( 0 );
         }
         
         // Widens the native float progress value to double for the caller.
         percentComplete = fCompleted;
      }


      /// <summary>
      /// tells the DLL to abort the graph
      /// </summary>
      public static void SetAbortFlag ()
      {
         // Only sets a flag in the DLL; the running calculation decides when to stop.
         F_SetAbortFlag();
      }


      public static void SetWarningFlag (int warningFlag)
      {
         // Exposes the protected native setter; GetStatus uses it with 0 to reset the flag.
         F_SetWarningFlag( warningFlag );
      }


   }
}
