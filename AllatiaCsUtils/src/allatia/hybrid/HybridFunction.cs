using allatia.mxxData;

namespace allatia.hybrid
{
/// <summary>
/// Base of the hybrid studies of the plug-in hybridAsdFunctions: allatia.hybridStudies.HybridFunctionN
/// is hybrid study N, with a public constructor taking Args.
/// </summary>
public abstract class HybridFunction
  {
  protected readonly Args args;

  protected HybridFunction(Args args)
    {
    this.args = args;
    }

  /// <summary>
  /// Combines the input grids at one cell: inputs[i] is the cell of input i, its transmitter
  /// numbers those of the output header, null where it has no result. Returns the output cell,
  /// null for no result.
  /// </summary>
  public abstract MxxValueDecodedOut evaluate(MxxValueDecodedOut[] inputs);
  }
}
