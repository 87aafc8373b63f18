using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using allatia.geoMap;
using allatia.geoMap.projections;
using allatia.math;

namespace allatia.mcs
{
    /// <summary>
    /// Codes of the kinds of figure in a building file. Three naming schemes are in use; names
    /// on one line are the same code.
    /// </summary>
    public static class FigureType
    {
        public const int FT_2D_POLYGON = 0, FT_CLOSED_POLY = 0, generalPolyHeightFigure = 0;
        public const int FT_2D_POLYLINE = 1, FT_LINE = 1, generalPolyHeightWallFigure = 1;
        public const int FT_3D_POLYLINE = 2, structure3DPolylineBarrier = 2;
        public const int FT_ABSOLUTE = 3, structure3DPoly = 3;
        public const int FT_2D_HOLE = 4;
        public const int FT_REL_DVALUES = 5;

        /// <summary>The code of a figure type written as a number or by one of its names.</summary>
        public static int Parse(string s)
        {
            int code;
            if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out code))
                return code;
            var field = typeof(FigureType).GetField(s);
            if (field == null)
                throw new FormatException("unknown figure type " + s);
            return (int)field.GetValue(null);
        }
    }

    public enum McsElevationType
    {
        agl,
        amsl,
    }

    /// <summary>Whether a structure is closed at its top and base.</summary>
    public enum McsBaseTopKey
    {
        Open,
        Topped,
        Enclosed,
    }

    public class StructurePoint
    {
        /// <summary>Metres in the file's projection.</summary>
        public double x, y;
        public int uid;
        public int materialId;
    }

    public class Structure : List<StructurePoint>
    {
        public int buildingId;
        public int figureType;
        public double baseHeight;
        public double topHeight;
        public McsBaseTopKey mcsBaseTopKey;
        public int TopMaterialType;
    }

    public class McsHeader
    {
        public Projection projection;
        public McsElevationType elevationType;
        public double originLat, originLng;
    }

    /// <summary>
    /// A building (structure) file. Plain text: a "MCS 1" line; "ORIGIN lat lng" (WGS84 degrees:
    /// the file's transverse Mercator origin, metres in x/y); "ELEVATION agl|amsl"; then per
    /// structure "STRUCTURE buildingId figureType baseHeight topHeight baseTopKey topMaterial
    /// count" followed by count lines "x y [uid materialId]".
    /// </summary>
    public class Mcs : List<Structure>
    {
        public readonly string fileName;
        public McsHeader header = new McsHeader();

        public Mcs(string fileName)
        {
            this.fileName = fileName;
            string[] lines = File.ReadAllLines(fileName);
            for (int i = 0; i < lines.Length; i++)
            {
                string[] f = lines[i].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length == 0 || f[0].StartsWith("#"))
                    continue;
                switch (f[0].ToUpperInvariant())
                {
                    case "MCS":
                        break;
                    case "ORIGIN":
                        header.originLat = D(f[1]);
                        header.originLng = D(f[2]);
                        header.projection = new TransverseMercator(Spheroid.WGS84_MajorRadius_m, Spheroid.WGS84_MinorRadius_m, 0.9996,
                            AngleUnitType.angleInDegrees, header.originLng, header.originLat, 0.0, 0.0);
                        break;
                    case "ELEVATION":
                        header.elevationType = (McsElevationType)Enum.Parse(typeof(McsElevationType), f[1], true);
                        break;
                    case "STRUCTURE":
                        var st = new Structure
                        {
                            buildingId = int.Parse(f[1], CultureInfo.InvariantCulture),
                            figureType = FigureType.Parse(f[2]),
                            baseHeight = D(f[3]),
                            topHeight = D(f[4]),
                            mcsBaseTopKey = (McsBaseTopKey)Enum.Parse(typeof(McsBaseTopKey), f[5], true),
                            TopMaterialType = int.Parse(f[6], CultureInfo.InvariantCulture),
                        };
                        int count = int.Parse(f[7], CultureInfo.InvariantCulture);
                        for (int j = 0; j < count; j++)
                        {
                            string[] p = lines[++i].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                            st.Add(new StructurePoint
                            {
                                x = D(p[0]), y = D(p[1]),
                                uid = p.Length > 2 ? int.Parse(p[2], CultureInfo.InvariantCulture) : j,
                                materialId = p.Length > 3 ? int.Parse(p[3], CultureInfo.InvariantCulture) : 1,
                            });
                        }
                        Add(st);
                        break;
                    default:
                        throw new InvalidDataException(fileName + " line " + (i + 1) + ": unknown record " + f[0]);
                }
            }
            if (header.projection == null)
                throw new InvalidDataException(fileName + ": no ORIGIN record");
        }

        private static double D(string s)
        {
            return double.Parse(s, CultureInfo.InvariantCulture);
        }
    }
}
