using System;
using System.Collections.Generic;
using System.IO;

namespace allatia.areaStudy
{
/// <summary>
/// The annex file (Consts.ASD_ANNEX_FILE_NAME in the hybrid directory): the hybrid study
/// definitions, in the layout of the definition file under the header Consts.ASD_ANNEX_FILE_HEADER.
/// </summary>
public static class AreaStudyDefsAnnex
  {
  public static bool directoryContainsAnnexFile(String dir)
    {
    return File.Exists(Path.Combine(dir, Consts.ASD_ANNEX_FILE_NAME));
    }

  internal static List<AreaStudyDef> read(String hybridDir)
    {
    String path = Path.Combine(hybridDir, Consts.ASD_ANNEX_FILE_NAME);
    if (!File.Exists(path))
      {
      throw new FileNotFoundException("Missing file: " + Consts.ASD_ANNEX_FILE_NAME + " in hybridDir: " + hybridDir, path);
      }
    List<AreaStudyDef> defs = AreaStudyDefs.readFile(path, Consts.ASD_ANNEX_FILE_HEADER);
    foreach (AreaStudyDef def in defs)
      {
      if (!def.isHybrid())
        {
        throw new FormatException(path + ": not a hybrid study id: " + def.Id);
        }
      }
    return defs;
    }
  }
}
