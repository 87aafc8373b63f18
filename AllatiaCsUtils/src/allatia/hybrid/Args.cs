using System;
using allatia.mxxHeader;

namespace allatia.hybrid
{
/// <summary>
/// What a hybrid function is made with: the header of the output grid, the hybrid directory and
/// the project directory.
/// </summary>
public class Args
  {
  public readonly MxxHeader OutMxxHeader;
  public readonly String HybridDir;
  public readonly String ProjectDir;

  public Args(MxxHeader outMxxHeader, String hybridDir, String projectDir)
    {
    OutMxxHeader = outMxxHeader;
    HybridDir = hybridDir;
    ProjectDir = projectDir;
    }
  }
}
