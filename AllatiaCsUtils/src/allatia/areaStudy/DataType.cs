namespace allatia.areaStudy
{
/// <summary>
/// What a grid of values holds: the kind of value of a study definition (Ratio: a level on a
/// continuous scale, decoded to a double; Discrete: class codes with names), or the layer of an
/// mxx file to read (MXX_TERR: the study values; MXX_OWNER: the serving transmitter numbers).
/// </summary>
public enum DataType
  {
  Ratio,
  Discrete,
  MXX_TERR,
  MXX_OWNER
  }
}
