using System;
using System.IO;

namespace allatia.mxxData
{
/// <summary>
/// Reads the decoded cells of an mxx file a row at a time, row 0 at the lowest latitude, between
/// OpenRead and Close. Each cell is present; one without result has t1 = 0.
/// </summary>
public class MxxDataRowFetcher
  {
  readonly allatia.mxxHeader.MxxHeader header;
  BinaryReader reader;

  internal MxxDataRowFetcher(allatia.mxxHeader.MxxHeader header)
    {
    this.header = header;
    }

  public int Count
    {
    get { return header.NumOfRows; }
    }

  public void OpenRead()
    {
    reader = new BinaryReader(File.OpenRead(header.FileName));
    }

  public MxxValueDecoded[] this[int row]
    {
    get
      {
      short[] raw = header.readRow(reader, row);
      MxxValueDecoded[] cells = new MxxValueDecoded[header.NumInRow];
      for (int c = 0; c < cells.Length; c++)
        {
        cells[c] = (MxxValueDecoded)header.decodeCell(raw, c) ?? new MxxValueDecoded();
        }
      return cells;
      }
    }

  public void Close()
    {
    if (reader != null)
      {
      reader.Close();
      reader = null;
      }
    }
  }
}
