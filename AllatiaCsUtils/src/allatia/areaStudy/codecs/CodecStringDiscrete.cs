using System;

namespace allatia.areaStudy.codecs
{
/// <summary>
/// Names the classes of a discrete study: Values[i] is the name of count Keys[i]; a count with no
/// name is shown as its number.
/// </summary>
public class CodecStringDiscrete : CodecBaseString
  {
  public readonly short[] Keys;
  public readonly string[] Values;

  public CodecStringDiscrete(short[] keys, string[] values)
    {
    Keys = keys;
    Values = values;
    }

  public override string decode(short count)
    {
    int i = Array.IndexOf(Keys, count);
    return i < 0 ? count.ToString() : Values[i];
    }
  }
}
