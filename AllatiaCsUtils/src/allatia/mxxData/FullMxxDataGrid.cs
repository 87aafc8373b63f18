namespace allatia.mxxData
{
/// <summary>Which ranked values of the cells to read: the first (best) of every cell.</summary>
public enum DataRank
  {
  DR_SUPER_AUG_ORIG_ALL_SAT
  }

/// <summary>Order of the rows of a grid read whole: row 0 is the lowest latitude.</summary>
public enum OrderOfRows
  {
  LAT_ZERO_INDEX_FIRST
  }

/// <summary>
/// One layer of an mxx grid as stored: row-major, NumInRow cells a row.
/// </summary>
public class FullMxxDataGrid
  {
  public readonly short[] DataArray;

  public FullMxxDataGrid(short[] dataArray)
    {
    DataArray = dataArray;
    }
  }
}
