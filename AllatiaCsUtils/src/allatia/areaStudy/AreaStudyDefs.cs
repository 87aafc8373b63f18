using System;
using System.Collections.Generic;
using System.IO;

namespace allatia.areaStudy
{
/// <summary>
/// The area study definitions of the program, read from a definition file (first line
/// Consts.ASD_FILE_HEADER, then one definition a line, '#' lines are comments), to which the
/// hybrid studies of the annex file are added.
/// </summary>
public sealed class AreaStudyDefs
  {
  static AreaStudyDefs instance;
  readonly SortedDictionary<int, AreaStudyDef> defs = new SortedDictionary<int, AreaStudyDef>();

  AreaStudyDefs(String asdFilePath)
    {
    foreach (AreaStudyDef def in readFile(asdFilePath, Consts.ASD_FILE_HEADER))
      {
      defs[def.Id] = def;
      }
    }

  public static bool HaveInstance
    {
    get { return instance != null; }
    }

  /// <summary>
  /// Reads the definitions from asdFilePath; null reads Consts.ASD_FILE_NAME in the program's
  /// folder.
  /// </summary>
  public static void initialize(String asdFilePath)
    {
    if (asdFilePath == null)
      {
      asdFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Consts.ASD_FILE_NAME);
      }
    instance = new AreaStudyDefs(Path.GetFullPath(asdFilePath));
    }

  public static AreaStudyDefs getInstance()
    {
    if (instance == null)
      {
      throw new InvalidOperationException("AreaStudyDefs are not initialized");
      }
    return instance;
    }

  /// <summary>
  /// Takes the option "-a asdFilePath" out of the arguments, reads the definitions from that file
  /// (or the default one) and returns the other arguments in their order.
  /// </summary>
  public static String[] initViaCommandLineArgs(String[] args)
    {
    String asdFilePath = null;
    List<String> rest = new List<String>();
    for (int i = 0; i < args.Length; i++)
      {
      if (args[i] == "-a")
        {
        if (i + 1 >= args.Length)
          {
          throw new ArgumentException("-a needs an asdFilePath");
          }
        asdFilePath = args[++i];
        }
      else
        {
        rest.Add(args[i]);
        }
      }
    initialize(asdFilePath);
    return rest.ToArray();
    }

  /// <summary>Makes sure the definitions are read and adds the hybrid ones from hybridDir.</summary>
  public static void InitializeHybridASDs(String hybridDir)
    {
    if (!HaveInstance)
      {
      initialize(null);
      }
    instance.requireAsdAnnexInHybridDir(hybridDir);
    }

  /// <summary>The definition of asdId, null when there is none.</summary>
  public AreaStudyDef this[int asdId]
    {
    get
      {
      AreaStudyDef def;
      defs.TryGetValue(asdId, out def);
      return def;
      }
    }

  public bool hasAsdId(int asdId)
    {
    return defs.ContainsKey(asdId);
    }

  internal ICollection<AreaStudyDef> Defs
    {
    get { return defs.Values; }
    }

  /// <summary>Adds the hybrid definitions of the annex file in hybridDir; throws when it is missing or bad.</summary>
  public void requireAsdAnnexInHybridDir(String hybridDir)
    {
    foreach (AreaStudyDef def in AreaStudyDefsAnnex.read(hybridDir))
      {
      defs[def.Id] = def;
      }
    }

  internal static List<AreaStudyDef> readFile(String path, String header)
    {
    String[] lines = File.ReadAllLines(path);
    if (lines.Length == 0 || lines[0].Trim() != header)
      {
      throw new FormatException(path + ": the first line must be " + header);
      }
    List<AreaStudyDef> list = new List<AreaStudyDef>();
    for (int i = 1; i < lines.Length; i++)
      {
      String line = lines[i].Trim();
      if (line.Length > 0 && !line.StartsWith("#"))
        {
        list.Add(AreaStudyDef.parse(line));
        }
      }
    return list;
    }
  }
}
