namespace allatia.areaStudy.codecs
{
/// <summary>
/// Turns the count stored in an mxx cell into the text shown for it.
/// </summary>
public abstract class CodecBaseString
  {
  public abstract string decode(short count);
  }
}
