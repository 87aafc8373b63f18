using System.Collections.Generic;
using allatia.hybrid;
using allatia.mxxData;

namespace allatia.hybridStudies
{
/// <summary>
/// Hybrid study 10, best signal level of two studies: at each cell the three best transmitters
/// of both inputs together, each once, with their levels.
/// </summary>
public class HybridFunction10 : HybridFunction
  {
  public HybridFunction10(Args args)
    : base(args)
    {
    }

  public override MxxValueDecodedOut evaluate(MxxValueDecodedOut[] inputs)
    {
    List<KeyValuePair<short, double>> all = new List<KeyValuePair<short, double>>();
    foreach (MxxValueDecodedOut c in inputs)
      {
      if (c != null)
        {
        all.Add(new KeyValuePair<short, double>(c.t1, c.v1));
        all.Add(new KeyValuePair<short, double>(c.t2, c.v2));
        all.Add(new KeyValuePair<short, double>(c.t3, c.v3));
        }
      }
    all.RemoveAll(p => p.Key <= 0);
    if (all.Count == 0)
      {
      return null;
      }
    all.Sort((a, b) => b.Value.CompareTo(a.Value));
    MxxValueDecodedOut o = new MxxValueDecodedOut();
    o.t1 = all[0].Key;
    o.v1 = all[0].Value;
    all.RemoveAll(p => p.Key == o.t1);
    if (all.Count > 0)
      {
      o.t2 = all[0].Key;
      o.v2 = all[0].Value;
      all.RemoveAll(p => p.Key == o.t2);
      }
    if (all.Count > 0)
      {
      o.t3 = all[0].Key;
      o.v3 = all[0].Value;
      }
    return o;
    }
  }
}
