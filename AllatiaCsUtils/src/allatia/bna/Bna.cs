using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using allatia.geoPolygons;

namespace allatia.bna
{
    /// <summary>One polygon record of a BNA file: "name","id",count then count lines of lng,lat.</summary>
    public class BnaPolygon
    {
        public string name;
        public string id;
        public GeoPolygon geoPolygon = new GeoPolygon();
    }

    /// <summary>Reads the polygon records of a BNA file in order (records of fewer than 3 points, i.e. points and lines, are skipped).</summary>
    public class SimpleBnaPolygonFileReader : IEnumerable<BnaPolygon>
    {
        private readonly string fileName;

        public SimpleBnaPolygonFileReader(string fileName)
        {
            this.fileName = fileName;
        }

        public IEnumerator<BnaPolygon> GetEnumerator()
        {
            using (var reader = new StreamReader(fileName))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Trim().Length == 0)
                        continue;
                    string[] head = line.Split(',');
                    if (head.Length < 3)
                        throw new FormatException("bad BNA record header: " + line);
                    int count = Math.Abs(int.Parse(head[head.Length - 1].Trim(), CultureInfo.InvariantCulture));
                    var poly = new BnaPolygon { name = head[0].Trim().Trim('"'), id = head[1].Trim().Trim('"') };
                    for (int i = 0; i < count; i++)
                    {
                        string[] xy = reader.ReadLine().Split(',');
                        poly.geoPolygon.Add(double.Parse(xy[1], CultureInfo.InvariantCulture), double.Parse(xy[0], CultureInfo.InvariantCulture));
                    }
                    if (count > 2)
                        yield return poly;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public static class Utils
    {
        /// <summary>The first polygon of a BNA file with its name (id) and second field (comment); throws when the file holds none.</summary>
        public static void FirstPolygonReader(string fileName, ref string id, ref string comment, ref GeoPolygon polygon)
        {
            foreach (BnaPolygon poly in new SimpleBnaPolygonFileReader(fileName))
            {
                id = poly.name;
                comment = poly.id;
                polygon = poly.geoPolygon;
                return;
            }
            throw new InvalidDataException("no polygon in " + fileName);
        }
    }
}
