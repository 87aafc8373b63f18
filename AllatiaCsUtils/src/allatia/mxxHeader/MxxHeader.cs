using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using allatia.areaStudy;
using allatia.areaStudy.codecs;
using allatia.mxx;
using allatia.mxxData;
using allatia.sphericalGeometry;
using allatia.transmitter;

namespace allatia.mxxHeader
{
/// <summary>
/// Header of an mxx file, the grid of an area study result, and the reader and writer of its
/// cells. The file is little-endian (BinaryWriter): the string MXX_V100; int AreaStudyDefId;
/// string StudyName; double CenterLat, CenterLng (degrees); float GridSpacing (km); int Nx, Ny;
/// int number of transmitters and their names (transmitter n is the n-th name); then NumOfRows
/// rows of NumInRow cells, row 0 at the lowest latitude and cell 0 at the west end, each cell
/// six shorts t1 v1 t2 v2 t3 v3: the three best transmitters (0 = none) and their values encoded
/// with the CodecDouble of the study definition. Cell (i, j), i from -Ny to Ny and j from -Nx to
/// Nx, lies at lat = CenterLat + i * GridSpacing / 111.180 and
/// lng = CenterLng + j * GridSpacing / (111.180 * cos(lat)).
/// </summary>
public class MxxHeader
  {
  const String MXX_FILE_HEADER = "MXX_V100";
  const int CELL_SHORTS = 6;
  public const double KM_PER_DEGREE = 111.180;

  public String FileName { get; private set; }
  public int AreaStudyDefId { get; private set; }
  public String StudyName { get; private set; }
  public double CenterLat { get; private set; }
  public double CenterLng { get; private set; }
  public float GridSpacing { get; private set; }
  public int Nx { get; private set; }
  public int Ny { get; private set; }
  readonly List<String> txNames = new List<String>();
  long dataOffset;
  Transmitters transmitters;

  public MxxHeader(String fileName)
    {
    FileName = Path.GetFullPath(fileName);
    using (BinaryReader br = new BinaryReader(File.OpenRead(FileName)))
      {
      if (br.ReadString() != MXX_FILE_HEADER)
        {
        throw new MxxException("Not an mxx file: " + FileName);
        }
      AreaStudyDefId = br.ReadInt32();
      StudyName = br.ReadString();
      CenterLat = br.ReadDouble();
      CenterLng = br.ReadDouble();
      GridSpacing = br.ReadSingle();
      Nx = br.ReadInt32();
      Ny = br.ReadInt32();
      int txCount = br.ReadInt32();
      for (int i = 0; i < txCount; i++)
        {
        txNames.Add(br.ReadString());
        }
      dataOffset = br.BaseStream.Position;
      }
    }

  /// <summary>A header for a new file, to be written with write.</summary>
  public MxxHeader(int areaStudyDefId, String studyName, double centerLat, double centerLng,
      float gridSpacing, int nx, int ny, List<String> txNames)
    {
    AreaStudyDefId = areaStudyDefId;
    StudyName = studyName;
    CenterLat = centerLat;
    CenterLng = centerLng;
    GridSpacing = gridSpacing;
    Nx = nx;
    Ny = ny;
    this.txNames.AddRange(txNames);
    }

  public int NumInRow
    {
    get { return 2 * Nx + 1; }
    }

  public int NumOfRows
    {
    get { return 2 * Ny + 1; }
    }

  internal List<String> TxNames
    {
    get { return txNames; }
    }

  public Transmitters Transmitters
    {
    get
      {
      if (transmitters == null)
        {
        transmitters = new Transmitters();
        foreach (String name in txNames)
          {
          transmitters.Add(new Transmitter(name));
          }
        }
      return transmitters;
      }
    }

  public bool HasValidAsd
    {
    get { return AreaStudyDefs.HaveInstance && AreaStudyDefs.getInstance().hasAsdId(AreaStudyDefId); }
    }

  public String AsdErrMsg
    {
    get
      {
      if (HasValidAsd)
        {
        return "";
        }
      return AreaStudyDefs.HaveInstance
        ? "no area study definition " + AreaStudyDefId + " for " + FileName
        : "area study definitions are not loaded";
      }
    }

  CodecBaseDouble Codec
    {
    get
      {
      if (!HasValidAsd)
        {
        throw new MxxException("MxxHeader has invalid ASD: " + AsdErrMsg);
        }
      return AreaStudyDefs.getInstance()[AreaStudyDefId].CodecDouble;
      }
    }

  internal short[] readRow(BinaryReader br, int row)
    {
    int n = NumInRow * CELL_SHORTS;
    br.BaseStream.Seek(dataOffset + (long)row * n * 2, SeekOrigin.Begin);
    short[] raw = new short[n];
    for (int i = 0; i < n; i++)
      {
      raw[i] = br.ReadInt16();
      }
    return raw;
    }

  short[] readAll()
    {
    short[] raw = new short[NumOfRows * NumInRow * CELL_SHORTS];
    using (BinaryReader br = new BinaryReader(File.OpenRead(FileName)))
      {
      for (int r = 0; r < NumOfRows; r++)
        {
        readRow(br, r).CopyTo(raw, r * NumInRow * CELL_SHORTS);
        }
      }
    return raw;
    }

  /// <summary>The decoded cell at index cell of raw, null when it has no result.</summary>
  internal MxxValueDecodedOut decodeCell(short[] raw, int cell)
    {
    CodecBaseDouble codec = Codec;
    int k = cell * CELL_SHORTS;
    if (raw[k] <= 0)
      {
      return null;
      }
    MxxValueDecodedOut v = new MxxValueDecodedOut();
    v.t1 = raw[k];
    v.v1 = codec.decode(raw[k + 1]);
    v.t2 = raw[k + 2];
    v.v2 = codec.decode(raw[k + 3]);
    v.t3 = raw[k + 4];
    v.v3 = codec.decode(raw[k + 5]);
    return v;
    }

  /// <summary>Every cell decoded, row-major from the lowest latitude; null where no result.</summary>
  public MxxValueDecodedOut[] getMxxValueDecodedOutGrid()
    {
    short[] raw = readAll();
    MxxValueDecodedOut[] cells = new MxxValueDecodedOut[NumOfRows * NumInRow];
    for (int c = 0; c < cells.Length; c++)
      {
      cells[c] = decodeCell(raw, c);
      }
    return cells;
    }

  /// <summary>
  /// One layer of the grid as stored: the values (MXX_TERR) or the first transmitters
  /// (MXX_OWNER) of the first rank, rows from the lowest latitude.
  /// </summary>
  public FullMxxDataGrid getFullMxxDataGrid(DataRank rank, DataType type, OrderOfRows order)
    {
    short[] raw = readAll();
    short[] layer = new short[NumOfRows * NumInRow];
    int offset = type == DataType.MXX_OWNER ? 0 : 1;
    for (int c = 0; c < layer.Length; c++)
      {
      layer[c] = raw[c * CELL_SHORTS + offset];
      }
    return new FullMxxDataGrid(layer);
    }

  public MxxDataRowFetcher getMxxDataRowFetcher()
    {
    return new MxxDataRowFetcher(this);
    }

  /// <summary>The decoded cell under each point; null outside the grid or where no result.</summary>
  public MxxValueDecodedOut[] getMxxValueDecodedOut(LatLngD[] points)
    {
    MxxValueDecodedOut[] cells = getMxxValueDecodedOutGrid();
    MxxValueDecodedOut[] found = new MxxValueDecodedOut[points.Length];
    for (int p = 0; p < points.Length; p++)
      {
      int i = (int)Math.Round((points[p].Lat - CenterLat) * KM_PER_DEGREE / GridSpacing);
      double lat = CenterLat + i * (double)GridSpacing / KM_PER_DEGREE;
      int j = (int)Math.Round((points[p].Lng - CenterLng) * KM_PER_DEGREE * Math.Cos(lat * Math.PI / 180) / GridSpacing);
      if (Math.Abs(i) <= Ny && Math.Abs(j) <= Nx)
        {
        found[p] = cells[(i + Ny) * NumInRow + j + Nx];
        }
      }
    return found;
    }

  /// <summary>
  /// Writes this header and the cells (row-major from the lowest latitude, null where no result)
  /// to fileName, encoding the values with the study definition's codec.
  /// </summary>
  public void write(String fileName, MxxValueDecodedOut[] cells)
    {
    if (cells.Length != NumOfRows * NumInRow)
      {
      throw new MxxException("Need " + NumOfRows * NumInRow + " cells, got " + cells.Length);
      }
    CodecBaseDouble codec = Codec;
    using (BinaryWriter bw = new BinaryWriter(File.Create(fileName)))
      {
      bw.Write(MXX_FILE_HEADER);
      bw.Write(AreaStudyDefId);
      bw.Write(StudyName);
      bw.Write(CenterLat);
      bw.Write(CenterLng);
      bw.Write(GridSpacing);
      bw.Write(Nx);
      bw.Write(Ny);
      bw.Write(txNames.Count);
      foreach (String name in txNames)
        {
        bw.Write(name);
        }
      dataOffset = bw.BaseStream.Position;
      foreach (MxxValueDecodedOut v in cells)
        {
        MxxValueDecodedOut c = v ?? new MxxValueDecodedOut();
        bw.Write(c.t1);
        bw.Write(codec.encode(c.t1 > 0 ? c.v1 : double.NaN));
        bw.Write(c.t2);
        bw.Write(codec.encode(c.t2 > 0 ? c.v2 : double.NaN));
        bw.Write(c.t3);
        bw.Write(codec.encode(c.t3 > 0 ? c.v3 : double.NaN));
        }
      }
    FileName = Path.GetFullPath(fileName);
    }

  public override String ToString()
    {
    StringBuilder sb = new StringBuilder();
    sb.AppendLine("File: " + FileName);
    sb.AppendLine("Study: " + StudyName);
    sb.AppendLine("AreaStudyDefId: " + AreaStudyDefId
      + (HasValidAsd ? " (" + AreaStudyDefs.getInstance()[AreaStudyDefId].Label + ")" : " (" + AsdErrMsg + ")"));
    sb.AppendLine("Center: " + CenterLat + ", " + CenterLng);
    sb.AppendLine("GridSpacing: " + GridSpacing + " km");
    sb.AppendLine("Nx, Ny: " + Nx + ", " + Ny + " (" + NumInRow + " x " + NumOfRows + " cells)");
    sb.AppendLine("Transmitters: " + txNames.Count);
    for (int i = 0; i < txNames.Count; i++)
      {
      sb.AppendLine("  " + (i + 1) + ": " + txNames[i]);
      }
    return sb.ToString();
    }
  }
}
