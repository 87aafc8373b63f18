using System;
using allatia.hybrid;
using allatia.mxxData;

namespace allatia.hybridStudies
{
/// <summary>
/// Hybrid study 12, combined signal power of three studies: at each cell the power sum, in dBm,
/// of the best levels of the inputs that have a result, served by the strongest of them.
/// </summary>
public class HybridFunction12 : HybridFunction
  {
  public HybridFunction12(Args args)
    : base(args)
    {
    }

  public override MxxValueDecodedOut evaluate(MxxValueDecodedOut[] inputs)
    {
    MxxValueDecodedOut best = null;
    double milliWatts = 0;
    foreach (MxxValueDecodedOut c in inputs)
      {
      if (c != null)
        {
        milliWatts += Math.Pow(10, c.v1 / 10);
        if (best == null || c.v1 > best.v1)
          {
          best = c;
          }
        }
      }
    if (best == null)
      {
      return null;
      }
    MxxValueDecodedOut o = new MxxValueDecodedOut();
    o.t1 = best.t1;
    o.v1 = 10 * Math.Log10(milliWatts);
    return o;
    }
  }
}
