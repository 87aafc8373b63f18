using System;
using System.Collections.Generic;
using allatia.areaStudy;
using allatia.mxx;
using allatia.mxxData;
using allatia.mxxHeader;

namespace allatia.hybrid
{
/// <summary>
/// Runs a hybrid study: reads the input mxx files, which must share one grid, passes each cell
/// through the hybrid function and writes the output mxx file. The output lists the transmitters
/// of all inputs, each once, in the order met.
/// </summary>
public class StudyProcessor
  {
  readonly MxxHeader[] inputs;
  readonly String outMxxPath;

  public MxxHeader OutMxxHeader { get; private set; }

  public StudyProcessor(int areaStudyDefId, String[] inputMxxFullPaths, String outMxxPath)
    {
    this.outMxxPath = outMxxPath;
    inputs = new MxxHeader[inputMxxFullPaths.Length];
    List<String> txNames = new List<String>();
    for (int i = 0; i < inputs.Length; i++)
      {
      MxxHeader h = new MxxHeader(inputMxxFullPaths[i]);
      if (!h.HasValidAsd)
        {
        throw new MxxException("MxxHeader has invalid ASD: " + h.AsdErrMsg);
        }
      MxxHeader first = inputs[0] ?? h;
      if (h.CenterLat != first.CenterLat || h.CenterLng != first.CenterLng
          || h.GridSpacing != first.GridSpacing || h.Nx != first.Nx || h.Ny != first.Ny)
        {
        throw new MxxException("Grid of " + h.FileName + " differs from that of " + first.FileName);
        }
      foreach (String name in h.TxNames)
        {
        if (!txNames.Contains(name))
          {
          txNames.Add(name);
          }
        }
      inputs[i] = h;
      }
    MxxHeader g = inputs[0];
    OutMxxHeader = new MxxHeader(areaStudyDefId, AreaStudyDefs.getInstance()[areaStudyDefId].Label,
      g.CenterLat, g.CenterLng, g.GridSpacing, g.Nx, g.Ny, txNames);
    }

  public void run(HybridFunction f)
    {
    MxxValueDecodedOut[][] cellsIn = new MxxValueDecodedOut[inputs.Length][];
    for (int i = 0; i < inputs.Length; i++)
      {
      cellsIn[i] = inputs[i].getMxxValueDecodedOutGrid();
      List<String> names = inputs[i].TxNames;
      foreach (MxxValueDecodedOut c in cellsIn[i])
        {
        if (c != null)
          {
          c.t1 = outTx(names, c.t1);
          c.t2 = outTx(names, c.t2);
          c.t3 = outTx(names, c.t3);
          }
        }
      }
    MxxValueDecodedOut[] cellsOut = new MxxValueDecodedOut[OutMxxHeader.NumOfRows * OutMxxHeader.NumInRow];
    MxxValueDecodedOut[] cell = new MxxValueDecodedOut[inputs.Length];
    for (int c = 0; c < cellsOut.Length; c++)
      {
      for (int i = 0; i < inputs.Length; i++)
        {
        cell[i] = cellsIn[i][c];
        }
      cellsOut[c] = f.evaluate(cell);
      }
    OutMxxHeader.write(outMxxPath, cellsOut);
    Console.WriteLine("Note: Wrote " + OutMxxHeader.FileName);
    }

  /// <summary>The output number of transmitter t of an input with the given names.</summary>
  short outTx(List<String> names, short t)
    {
    return t <= 0 ? (short)0 : (short)(OutMxxHeader.TxNames.IndexOf(names[t - 1]) + 1);
    }
  }
}
