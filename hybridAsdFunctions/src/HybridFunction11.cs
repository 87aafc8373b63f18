using allatia.hybrid;
using allatia.mxxData;

namespace allatia.hybridStudies
{
/// <summary>
/// Hybrid study 11, signal level difference: at each cell where both inputs have a result, the
/// level of the first study's best transmitter minus that of the second's.
/// </summary>
public class HybridFunction11 : HybridFunction
  {
  public HybridFunction11(Args args)
    : base(args)
    {
    }

  public override MxxValueDecodedOut evaluate(MxxValueDecodedOut[] inputs)
    {
    if (inputs[0] == null || inputs[1] == null)
      {
      return null;
      }
    MxxValueDecodedOut o = new MxxValueDecodedOut();
    o.t1 = inputs[0].t1;
    o.v1 = inputs[0].v1 - inputs[1].v1;
    return o;
    }
  }
}
