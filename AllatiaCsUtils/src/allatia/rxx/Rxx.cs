using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace allatia.rxx
{
    public class TxEntry
    {
        public int txIndex;
        public string SiteId;
    }

    /// <summary>One point of a route or multipoint study: the three best servers and their results.</summary>
    public class PointEntry
    {
        public double latD, lngD;
        public float elevation, distance;
        public int serv1, serv2, serv3;
        public float res1, res2, res3;
        public string serialNumber = "";
        public float fresnel1, fresnel2, fresnel3;
        public float azAngle1, azAngle2, azAngle3;
        public float elAngle1, elAngle2, elAngle3;
    }

    /// <summary>
    /// A route/multipoint study result file. Text: "RXX 1"; "KMAP id" (area-study definition
    /// id); "TX txIndex siteId" per transmitter; "PT latD lngD elevation distance serv1 res1
    /// serv2 res2 serv3 res3" per point, a multipoint point followed by "serialNumber fresnel1..3
    /// azAngle1..3 elAngle1..3".
    /// </summary>
    public class Rxx
    {
        public int kmap;
        private readonly List<TxEntry> txs = new List<TxEntry>();
        private readonly List<PointEntry> points = new List<PointEntry>();

        /// <param name="readPoints">false reads the header (study id and transmitters) only</param>
        public Rxx(string fileName, bool readPoints)
        {
            var ci = CultureInfo.InvariantCulture;
            foreach (string line in File.ReadAllLines(fileName))
            {
                string[] f = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length == 0)
                    continue;
                switch (f[0])
                {
                    case "RXX": break;
                    case "KMAP": kmap = int.Parse(f[1], ci); break;
                    case "TX": txs.Add(new TxEntry { txIndex = int.Parse(f[1], ci), SiteId = string.Join(" ", f, 2, f.Length - 2) }); break;
                    case "PT":
                        if (!readPoints)
                            break;
                        var p = new PointEntry
                        {
                            latD = double.Parse(f[1], ci), lngD = double.Parse(f[2], ci), elevation = float.Parse(f[3], ci), distance = float.Parse(f[4], ci),
                            serv1 = int.Parse(f[5], ci), res1 = float.Parse(f[6], ci), serv2 = int.Parse(f[7], ci), res2 = float.Parse(f[8], ci),
                            serv3 = int.Parse(f[9], ci), res3 = float.Parse(f[10], ci),
                        };
                        if (f.Length >= 21)
                        {
                            p.serialNumber = f[11];
                            p.fresnel1 = float.Parse(f[12], ci); p.fresnel2 = float.Parse(f[13], ci); p.fresnel3 = float.Parse(f[14], ci);
                            p.azAngle1 = float.Parse(f[15], ci); p.azAngle2 = float.Parse(f[16], ci); p.azAngle3 = float.Parse(f[17], ci);
                            p.elAngle1 = float.Parse(f[18], ci); p.elAngle2 = float.Parse(f[19], ci); p.elAngle3 = float.Parse(f[20], ci);
                        }
                        points.Add(p);
                        break;
                    default:
                        throw new InvalidDataException(fileName + ": unknown record " + f[0]);
                }
            }
        }

        public int numOfTx { get { return txs.Count; } }

        public TxEntry getTxEntry(int i)
        {
            return txs[i];
        }

        public int PointEntryCount { get { return points.Count; } }

        public PointEntry getPointEntry(int i)
        {
            return points[i];
        }
    }
}
