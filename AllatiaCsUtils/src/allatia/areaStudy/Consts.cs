using System;

namespace allatia.areaStudy
{
/// <summary>
/// File names of the area study definitions.
/// </summary>
public static class Consts
  {
  /// <summary>The area study definition file; without a path it is looked for in the program's folder.</summary>
  public const String ASD_FILE_NAME = "allatia.asd";
  /// <summary>The annex to the definitions with the hybrid studies; it lies in the hybrid directory.</summary>
  public const String ASD_ANNEX_FILE_NAME = "allatia.asd.annex";
  /// <summary>First line of a definition file and of an annex file.</summary>
  internal const String ASD_FILE_HEADER = "AREA_STUDY_DEFS_V100";
  internal const String ASD_ANNEX_FILE_HEADER = "AREA_STUDY_DEFS_ANNEX_V100";
  }
}
