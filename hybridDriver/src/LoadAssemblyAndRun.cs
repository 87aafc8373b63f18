/*
 * Runs a hybrid area study, or starts the viewer, chosen by the command-line arguments. With no
 * remaining arguments it launches the viewer. Otherwise it checks the project directory, the study
 * definition id and the input and output files. It then loads the hybridAsdFunctions assembly by
 * reflection and builds the HybridFunction class named after the id, using its Args constructor.
 * Finally it hands that object to a StudyProcessor. The assembly is cached in a static field and
 * must be loaded before any constructor lookup.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using allatia.areaStudy;
using System.Globalization;
using allatia.hybrid;
using allatia.mxxViewer;

namespace allatia.hybridDriver
{
internal static class LoadAssemblyAndRun
  {
  const string ASSEMBLY_NAME = "hybridAsdFunctions";
  /// <summary>
  /// Set once by the static constructor to the full path of the application base directory, and
  /// used as the hybrid directory throughout.
  /// </summary>
  static readonly string HYBRID_DIR;
  /// <summary>
  /// Stays null until the first successful load; loadHybridFunctionConstructorInfo dereferences it
  /// without a check, so loading must come first.
  /// </summary>
  static Assembly HybridAsdFunctionsAssembly;
  static LoadAssemblyAndRun()
    {
    String HybridAsdFunctions_DLL_PATH = AppDomain.CurrentDomain.BaseDirectory;
    HYBRID_DIR = Path.GetFullPath(HybridAsdFunctions_DLL_PATH);
    }

  private static void loadHybridAsdFunctionsAssembly()
    {
    // Repeated calls reuse the cached assembly, so the load is attempted only while the field is
    // still null.
    if (HybridAsdFunctionsAssembly != null)
      {
      return;
      }
    try
      {
      HybridAsdFunctionsAssembly = Assembly.Load(ASSEMBLY_NAME);
      }
    catch (ReflectionTypeLoadException e)
      {
      // Joins the top message and each loader exception message, one per line, into a single
      // ApplicationException.
      StringBuilder sb = new StringBuilder();
      sb.AppendLine(e.Message);
      foreach (Exception exSub in e.LoaderExceptions)
        {
        sb.AppendLine(exSub.Message);
        }
      throw new ApplicationException(sb.ToString());
      }
    catch (Exception e)
      {
      throw new ApplicationException(e.Message);
      }
    }



  private static ConstructorInfo loadHybridFunctionConstructorInfo(String hybridClassName)
    {
    if (hybridClassName == null)
      {
      throw new ArgumentNullException();
      }
    String nameToLoad;
    // Accepts both short and qualified names: "HybridFunction10" becomes
    // "allatia.hybridStudies.HybridFunction10", and an already prefixed name is used as is.
    if (hybridClassName.StartsWith("allatia.hybridStudies."))
      {
      nameToLoad = hybridClassName;
      }
    else
      {
      nameToLoad = "allatia.hybridStudies." + hybridClassName;
      }

    Type hybridFunctionType = HybridAsdFunctionsAssembly.GetType(nameToLoad);
    if (hybridFunctionType == null)
      {
      throw new ApplicationException("Missing hybridFunction class: " + nameToLoad);
      }
    System.Console.WriteLine("Note: LoadedType: " + hybridFunctionType);
    // Only a public constructor taking exactly one Args parameter matches; constructors with other
    // signatures are listed but rejected.
    Type[] ctorParamSignature = { typeof (Args) };
    ConstructorInfo ctor = hybridFunctionType.GetConstructor(ctorParamSignature); // e.g. hybridFunction10(Args args)
    if (ctor == null)
      {
      ConstructorInfo[] ctors = hybridFunctionType.GetConstructors();
      System.Console.WriteLine("Can not find proper constructor: Listing ctors found:");
      foreach (ConstructorInfo ctorChk in ctors)
        {
        System.Console.WriteLine("> " + ctorChk);
        }
      System.Console.WriteLine("--------------------------------------------");
      throw new ApplicationException("Missing contructor for : " + nameToLoad);
      }
    return ctor;
    }

  private static void run(
      String projectDir,
      int areaStudyDefId,
      String[] mxxInFileNames,
      String mxxOutFileName)
    {
    if (projectDir == null)
      {
      throw new ArgumentNullException("projectDir == null");
      }

    // Trimmed and made absolute before the existence check, so a relative path resolves against
    // the current working directory.
    projectDir = projectDir.Trim();
    if (projectDir.Length == 0)
      {
      throw new ArgumentException("projectDir.Length == 0");
      }

    projectDir = Path.GetFullPath(projectDir);
    if (!Directory.Exists(projectDir))
      {
      throw new ArgumentException("projectDir does not exists: " + projectDir);
      }

    // Definitions are initialized from the hybrid directory before the id lookup below.
    AreaStudyDefs.InitializeHybridASDs(HYBRID_DIR);

    AreaStudyDef areaStudyDef = AreaStudyDefs.getInstance()[areaStudyDefId];
    if (areaStudyDef == null)
      {
      throw new ApplicationException("Unknown areaStudyDefId: " + areaStudyDefId);
      }
    System.Console.WriteLine(areaStudyDef.ToString(""));

    if (mxxInFileNames == null)
      {
      throw new ArgumentNullException("mxxInFileNames == null");
      }
    // The number of input files must equal the definition's NumOfArgs; for example, a definition
    // needing 2 inputs rejects 1 or 3 files.
    if (mxxInFileNames.Length != areaStudyDef.NumOfArgs)
      {
      throw new ArgumentException(
        "mxxInFileNames.Length bad: " + mxxInFileNames.Length
        + "\n" + areaStudyDef + " requires: " + areaStudyDef.NumOfArgs);
      }

    String[] args = new String[mxxInFileNames.Length];
    for (int i = 0; i < mxxInFileNames.Length; i++)
      {
      String mxxFileName = mxxInFileNames[i];
      if (mxxFileName == null)
        {
        throw new ArgumentException("mxxInFileNames[" + i + "] == null");
        }
      mxxFileName = mxxFileName.Trim();
      if (mxxFileName.Length == 0)
        {
        throw new ArgumentException("mxxInFileNames[" + i + "].Length == 0");
        }
      // Each input is normalized to a full path, and args keeps these paths in command-line order.
      mxxFileName = Path.GetFullPath(mxxFileName);
      if (!File.Exists(mxxFileName))
        {
        throw new ArgumentException("Missing mxxInFileNames[" + i + "]: " + mxxFileName);
        }
      args[i] = mxxFileName;
      }

    if (mxxOutFileName == null)
      {
      throw new ArgumentNullException("mxxOutFileName == null");
      }
    // The output name is only trimmed; unlike the inputs, it is not made absolute or checked for
    // existence.
    mxxOutFileName = mxxOutFileName.Trim();
    if (mxxOutFileName.Length == 0)
      {
      throw new ArgumentException("mxxOutFileName.Length == 0");
      }
    // The class name is derived from the id, for example id 10 gives
    // allatia.hybridStudies.HybridFunction10.
    String funcName = "HybridFunction" + areaStudyDefId;
    String hybridClassName = "allatia.hybridStudies." + funcName;

    // Must run before loadHybridFunctionConstructorInfo, which reads the cached assembly.
    loadHybridAsdFunctionsAssembly();
    if (HybridAsdFunctionsAssembly == null)
      {
      throw new ArgumentException("HybridAsdFunctionsAssembly == null");
      }
    System.Console.WriteLine("Note: Loaded assembly: " + HybridAsdFunctionsAssembly.FullName);

    // process the study
    StudyProcessor sp = new StudyProcessor(areaStudyDefId, args, mxxOutFileName);

    ConstructorInfo ctor = loadHybridFunctionConstructorInfo(hybridClassName);
    System.Console.WriteLine("Note: Have hybridFunction constructor: " + ctor);

    object[] parms = new object[1];
    // Args takes the processor's output header, so the StudyProcessor must be constructed before
    // the hybrid function.
    parms[0] = new Args(sp.OutMxxHeader, HYBRID_DIR, projectDir);

    // The cast throws InvalidCastException if the loaded type is not a HybridFunction.
    HybridFunction hybridFunction = (HybridFunction)ctor.Invoke(parms);
    System.Console.WriteLine("Note: Constructed hybridFunction: " + hybridFunction);

    sp.run(hybridFunction);
    }

  private static int MxxViewer()
    {
    // A missing annex file is reported and yields exit code 1 without throwing.
    if (!AreaStudyDefsAnnex.directoryContainsAnnexFile(HYBRID_DIR))
      {
      Console.Error.WriteLine(
        "Missing file: " + Consts.ASD_ANNEX_FILE_NAME
        + "\nin hybridDir: " + HYBRID_DIR);
      return 1;
      }
    AreaStudyDefs.getInstance().requireAsdAnnexInHybridDir(HYBRID_DIR);
    return MxxViewerLauncher.Run();
    }

  private static String USAGE
    {
    get
      {
      return "Usage: <projectDir><#areaStudyDefId>:"
          + AreaStudyDef.HYBRID_MIN_ASD_ID + "-" + AreaStudyDef.HYBRID_MAX_ASD_ID
          + "><mxxOutFile><mxxInFile>+ [-a asdFilePath]";
      }
    }

  // this arg hack allows one exe to take many roles
  internal static int Main(String[] commandLineArgs)
    {
    // The invariant culture makes number parsing, such as the id below, independent of the
    // machine's locale.
    Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
    try
      {
      if (HYBRID_DIR == null)
        {
        String problem = "Problems locating hybridDir" ;
        Console.Error.WriteLine(problem);
        throw new ApplicationException(problem);
        }
      // The array returned here, not the original, is used for all later argument handling.
      commandLineArgs = AreaStudyDefs.initViaCommandLineArgs(commandLineArgs);

      if (commandLineArgs.Length == 0)
        {
        return MxxViewer();
        }

      // At least four arguments are needed: project directory, id, output file and one or more
      // inputs. With exactly 4 arguments, inputFiles has length 1.
      if (commandLineArgs.Length <= 3)
        {
        Console.Error.WriteLine(USAGE);
        throw new ArgumentException("Bad command line args:\n" + USAGE);
        }
      String projectDir = commandLineArgs[0];
      String sAreaStudyDefId = commandLineArgs[1];
      String mxxOutFileName = commandLineArgs[2];
      String[] inputFiles = new string[commandLineArgs.Length - 3];
      for (int i = 3; i < commandLineArgs.Length; i++)
        {
        inputFiles[i - 3] = commandLineArgs[i];
        }
      // A non-numeric id throws FormatException, which the handler below reports and rethrows.
      int areaStudyDefId = int.Parse(sAreaStudyDefId);
      run(projectDir, areaStudyDefId, inputFiles, mxxOutFileName);
      }
    catch (Exception e)
      {
      // The error is logged and then rethrown, so 0 is returned only after a successful run.
      Console.Error.WriteLine(
          typeof(LoadAssemblyAndRun).ToString() + ".Main(.): Error Report" + "\n"
          + e);
      throw;
      }
    return 0;
    }
  }
}
