namespace allatia.mxxData
{
/// <summary>
/// One decoded mxx cell: the serving transmitter number t1 (1-based, 0 = no result) and its value
/// v1 (NaN without result).
/// </summary>
public class MxxValueDecoded
  {
  public short t1;
  public double v1 = double.NaN;
  }

/// <summary>
/// One decoded mxx cell with its three best transmitters t1..t3 and their values v1..v3.
/// </summary>
public class MxxValueDecodedOut : MxxValueDecoded
  {
  public short t2;
  public short t3;
  public double v2 = double.NaN;
  public double v3 = double.NaN;
  }
}
