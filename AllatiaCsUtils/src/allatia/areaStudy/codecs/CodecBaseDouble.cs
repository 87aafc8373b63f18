using System;

namespace allatia.areaStudy.codecs
{
/// <summary>
/// Turns a study value into the 16-bit count stored in an mxx cell and back: value = count * Step.
/// NO_DATA is the count of a cell without a result; it decodes to NaN.
/// </summary>
public class CodecBaseDouble
  {
  public const short NO_DATA = -32000;
  public readonly double Step;

  public CodecBaseDouble(double step)
    {
    Step = step;
    }

  public short encode(double value)
    {
    if (Double.IsNaN(value))
      {
      return NO_DATA;
      }
    return (short)Math.Max(short.MinValue, Math.Min(short.MaxValue, Math.Round(value / Step)));
    }

  public double decode(short count)
    {
    if (count == NO_DATA)
      {
      return Double.NaN;
      }
    return count * Step;
    }
  }
}
