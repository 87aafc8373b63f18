using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using allatia.areaStudy.codecs;

namespace allatia.areaStudy
{
/// <summary>
/// One area study definition: the id (the study's KMap), its label, kind of value, units,
/// property tokens (MLS1, MLS2, TWOLEVEL, FIELDSTRENGTH, BER, INITSECONDARYGROUP) and codecs; a
/// hybrid study (id from HYBRID_MIN_ASD_ID to HYBRID_MAX_ASD_ID) also has its number of input
/// studies. In a definition file it is one line:
/// id|label|Ratio or Discrete|unit;unit;unit|properties|codec|numOfArgs
/// where the codec of a Ratio study is the value of one stored count, and that of a Discrete study
/// its count=name pairs separated by ';'.
/// </summary>
public class AreaStudyDef
  {
  public const int HYBRID_MIN_ASD_ID = 10;
  public const int HYBRID_MAX_ASD_ID = 19;

  public readonly int Id;
  public string Label;
  public List<string> Units;
  public string Properties;
  public DataType DataType;
  public CodecBaseDouble CodecDouble;
  public CodecBaseString CodecString;
  readonly int numOfArgs;

  AreaStudyDef(int id, int numOfArgs)
    {
    Id = id;
    this.numOfArgs = numOfArgs;
    }

  /// <summary>Number of input mxx files a hybrid study combines.</summary>
  public int NumOfArgs
    {
    get { return numOfArgs; }
    }

  public bool isHybrid()
    {
    return Id >= HYBRID_MIN_ASD_ID && Id <= HYBRID_MAX_ASD_ID;
    }

  public bool isRangeDataType()
    {
    return DataType == DataType.Ratio;
    }

  public bool isDiscreteDataType()
    {
    return DataType == DataType.Discrete;
    }

  internal static AreaStudyDef parse(String line)
    {
    String[] f = line.Split('|');
    if (f.Length != 7)
      {
      throw new FormatException("Area study definition needs 7 fields: " + line);
      }
    AreaStudyDef def = new AreaStudyDef(
      int.Parse(f[0], CultureInfo.InvariantCulture), int.Parse(f[6], CultureInfo.InvariantCulture));
    def.Label = f[1].Trim();
    def.DataType = (DataType)Enum.Parse(typeof(DataType), f[2].Trim());
    def.Units = new List<string>(f[3].Split(';'));
    def.Properties = f[4].Trim();
    if (def.isRangeDataType())
      {
      def.CodecDouble = new CodecBaseDouble(double.Parse(f[5], CultureInfo.InvariantCulture));
      }
    else
      {
      def.CodecDouble = new CodecBaseDouble(1);
      String[] pairs = f[5].Split(';');
      short[] keys = new short[pairs.Length];
      String[] values = new String[pairs.Length];
      for (int i = 0; i < pairs.Length; i++)
        {
        String[] kv = pairs[i].Split('=');
        keys[i] = short.Parse(kv[0], CultureInfo.InvariantCulture);
        values[i] = kv[1].Trim();
        }
      def.CodecString = new CodecStringDiscrete(keys, values);
      }
    return def;
    }

  public string ToString(string indent)
    {
    StringBuilder sb = new StringBuilder();
    sb.AppendLine(indent + "AreaStudyDef " + Id + ": " + Label);
    sb.AppendLine(indent + "  DataType: " + DataType);
    sb.AppendLine(indent + "  Units: " + String.Join(", ", Units));
    sb.AppendLine(indent + "  Properties: " + Properties);
    sb.Append(indent + "  NumOfArgs: " + NumOfArgs);
    return sb.ToString();
    }

  public override string ToString()
    {
    return "AreaStudyDef " + Id + " (" + Label + ")";
    }
  }
}
