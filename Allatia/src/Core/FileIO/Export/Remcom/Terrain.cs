/*
 * Builds a terrain description as keyword-structured text lines. The text starts with a header
 * that holds the reference point and one dielectric material, and the ground follows as a mesh of
 * three-vertex faces. Each MakeTerrainGrid overload picks an edge length from the area and a
 * triangle budget. It then lays out a staggered grid of points in projected coordinates, looks up
 * the elevation at every point and stores the points in the shared ter array. Finally it walks
 * that array, emitting two faces per grid cell. Convert runs the projection overload and writes
 * the result to disk.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using allatia.geoMap;
using ALLATIA.Geo.LatLng;

namespace ALLATIA.Core.FileIO.Export.Remcom
{
    public class Terrain
    {
        /// <summary>
        /// One grid vertex: x and y in the projection's plane coordinates, and z the elevation
        /// looked up for that spot.
        /// </summary>
        public class xyz
        {
            public double x, y, z;
            public xyz() { }
            public xyz(double xx, double yy, double zz) { x = xx; y = yy; z = zz; }
            /// <summary>
            /// Compares only x and y, so two vertices at the same position but with different
            /// elevations count as equal.
            /// </summary>
            public bool equals(xyz a) { if (this.x != a.x) return false; return this.y == a.y; }
            static string f = "#####0.00000000";
            /// <summary>
            /// ToString uses the invariant culture, with eight decimals for x and y and two for the
            /// elevation.
            /// </summary>
            public override string ToString() { return x.ToString(f, System.Globalization.CultureInfo.InvariantCulture) + " " + y.ToString(f, System.Globalization.CultureInfo.InvariantCulture) + " " + z.ToString("###0.00", System.Globalization.CultureInfo.InvariantCulture); }
        }
        /// <summary>
        /// Vertex grid indexed [col, row]. Each MakeTerrainGrid call replaces it and
        /// CreateAtriangle reads it, so faces can only be built after the grid for that call is
        /// filled.
        /// </summary>
        xyz[,] ter;

        /// <summary>
        /// Writes the lines from the projection overload of MakeTerrainGrid to
        /// RayTracing\Data\Terrain.ter under the project directory, replacing any earlier file.
        /// With no projection it only shows a message, and an empty result writes nothing.
        /// </summary>
        public void Convert(Projection mcsProjection, LatLongPt refPt, LatLngBounds thebounds, int MaxTriangleCount, double minCellWidthInMeters, double ConductivityS, double permittivity)
        {
            if (mcsProjection == null)
            {
                System.Windows.Forms.MessageBox.Show("convert an mcs file to setup header for terrain creation"); return;
            }
            List<string> ret = this.MakeTerrainGrid(mcsProjection, refPt, thebounds, MaxTriangleCount, minCellWidthInMeters, ConductivityS, permittivity);
            if (ret.Count > 0)
            {
                string outfile = Util.DataPath.GetProjectDir() + "RayTracing\\Data\\Terrain.ter";
                System.IO.File.WriteAllLines(outfile, ret);
            }
        }

        /// <summary>
        /// Returns the fixed header block: the format line, the terrain start, the reference point
        /// with longitude and latitude at ten decimals, and one material numbered 0. That
        /// material's dielectric layer takes the conductivity and permittivity at three decimals.
        /// The terrain block is left open for the caller to append faces and closing lines.
        /// </summary>
        List<string> GetTerfileStart(double lat, double lng, double ConductivityS, double permittivity)
        {
            string format = "###0.0000000000";
            return new List<string>() {
                "Format type:keyword version: 1.1.0"
                ,"begin_<terrain> Flat Terrain"
                ,"begin_<reference>"
                ,"cartesian"
                ,"longitude "+lng.ToString(format, System.Globalization.CultureInfo.InvariantCulture)
                ,"latitude " +lat.ToString(format, System.Globalization.CultureInfo.InvariantCulture)
                ,"visible no"
                ,"sealevel"
                ,"end_<reference>"
                ,"begin_<Material> Dry Earth"
                ,"Material 0"
                ,"DielectricHalfspace"
                ,"begin_<Color>"
                ,"ambient 0.000000 0.501961 0.000000 1.000000"
                ,"diffuse 0.000000 0.501961 0.000000 1.000000"
                ,"specular 0.000000 0.501961 0.000000 1.000000"
                ,"emission 0.000000 0.000000 0.000000 0.000000"
                ,"shininess 50.000000"
                ,"end_<Color>"
                ,"begin_<DielectricLayer>"
                ,"conductivity "+ConductivityS.ToString("f3", System.Globalization.CultureInfo.InvariantCulture)
                ,"permittivity "+permittivity.ToString("f3", System.Globalization.CultureInfo.InvariantCulture)
                ,"roughness 0.000e+000"
                ,"thickness 0.000e+000"
                ,"end_<DielectricLayer>"
                ,"end_<Material>"
            };
        }

        /// <summary>
        /// Emits one face on material 0 from the three ter entries named by column and row, with
        /// the vertices in argument order.
        /// </summary>
        List<string> CreateAtriangle(int x1, int y1, int x2, int y2, int x3, int y3)
        {
            return new List<string>() {
                "begin_<face> "
                ,"Material 0"
                ,"nVertices 3"
                ,ter[x1,y1].ToString()
                ,ter[x2,y2].ToString()
                ,ter[x3,y3].ToString()
                ,"end_<face>"
            };
        }

        /// <summary>
        /// Returns the whole terrain file as lines, or an empty list when no projection is given.
        /// The grid covers the bounds with staggered rows, and each pair of adjacent rows yields
        /// two faces per column gap, giving 2 × (numberWide − 1) × (numberHigh − 1) faces.
        /// </summary>
        public List<string> MakeTerrainGrid(Projection cityProjection, LatLongPt refPt,LatLngBounds gridBounds, int maxNumberTriangle, double minGridSpace, double conductS, double permittivity)
        {
            List<string> ret = new List<string>();
            if (cityProjection == null)
            {
                return ret;
            }
            ret = GetTerfileStart(refPt.latitude, refPt.longitude, conductS, permittivity);

            // make the terrain grid
            double clusterArea = gridBounds.WidthKm * gridBounds.HeightKm;
            // Treats each triangle as half a square of side edge, so area ≈ N × edge² / 2.
            // Example: 2 km × 1 km bounds and 400 triangles give sqrt(2 × 2 / 400) = 0.1 km, that
            // is 100 m.
            double approxEdgeLenKm = Math.Sqrt((2.0 * clusterArea) / maxNumberTriangle);
            double edgeLen = approxEdgeLenKm * 1000.0;
            // The minimum spacing overrides the triangle budget whenever the budget would give
            // shorter edges.
            edgeLen = Math.Max(minGridSpace, edgeLen);
            double halfEdge = edgeLen * 0.5;
            // Rows are spaced by the height of an equilateral triangle, edge × √3 / 2, so 100 m
            // edges give rows about 86.6 m apart.
            double heightvert = edgeLen * Math.Sqrt(3.0) * 0.5;

            double xmin2 = 0.0, ymin2 = 0.0;
            cityProjection.latDLngD2xy(gridBounds.latMin, gridBounds.lngMin, out xmin2, out ymin2);
            double xmax2 = 0.0, ymax2 = 0.0;
            cityProjection.latDLngD2xy(gridBounds.latMax, gridBounds.lngMax, out xmax2, out ymax2);

            // The grid starts at a non-positive whole multiple of the spacing whose size covers
            // |xmin2|, and likewise for y. Example: xmin2 = −1030 m with 100 m edges gives
            // ceil(10.3) = 11, so xstart = −1100 m.
            double xstart = -edgeLen * Math.Ceiling(Math.Abs(xmin2) / edgeLen);
            double ystart = -heightvert * Math.Ceiling(Math.Abs(ymin2) / heightvert);
            // Adds one point to the number of spans needed to reach the far corner. Continuing the
            // example with xmax2 = 970 m: (970 + 1100) / 100 = 20.7 rounds up to 21, giving 22
            // columns that reach x = 1000 m on odd rows.
            int numberWide = (int)(1 + Math.Ceiling((xmax2 - xstart) / edgeLen));
            int numberHigh = (int)(1 + Math.Ceiling((ymax2 - ystart) / heightvert));
            ter = new xyz[numberWide, numberHigh];
            double lat = 0.0, lng = 0.0;
            // Passed by reference to every elevation lookup, so whatever the lookup stores there
            // carries over from one vertex to the next.
            allatia.terrain.TerrainDBType tdbt = default(allatia.terrain.TerrainDBType);
            for (int row = 0; row < numberHigh; row++)
            {
                double y = ystart + row * heightvert;
                // Even rows are shifted right by half an edge and odd rows are not, which staggers
                // the lattice into near-equilateral triangles.
                double xstartrow = (row % 2 == 1) ? xstart : xstart + halfEdge;
                for (int col = 0; col < numberWide; col++)
                {
                    double x = xstartrow + col * edgeLen;
                    cityProjection.xy2LatDLngD(x, y, ref lat, ref lng);
                    // Stays 0 unless GetElevation writes a value.
                    double elev = 0.0;
                    allatia.terrain.Singleton.GetElevation(lat, lng, ref elev, ref tdbt);
                    ter[col, row] = new xyz(x, y, elev);
                }
            }
            // The faces sit inside a structure group, a structure and a sub-structure, which are
            // closed in reverse order after the loop.
            ret.Add(Building.begin_structure_group());
            ret.Add(Building.begin_structure());
            ret.Add(Building.begin_sub_structure());
            for (int row = 0; row < numberHigh - 1; row++)
            {
                bool isOddRow = (row % 2 == 1);
                for (int col = 0; col < numberWide - 1; col++)
                {
                    if (isOddRow)
                    {
                        // On an odd row the next row is the shifted one, so the cell is split
                        // along the diagonal from (col,row) to (col+1,row+1).
                        ret.AddRange(CreateAtriangle(col, row, col + 1, row + 1, col, row + 1));
                        ret.AddRange(CreateAtriangle(col, row, col + 1, row, col + 1, row + 1));
                    }
                    else
                    {
                        // On an even row this row is the shifted one, so the split runs from
                        // (col+1,row) to (col,row+1) instead, keeping every edge between
                        // neighbouring lattice points.
                        ret.AddRange(CreateAtriangle(col, row, col + 1, row, col, row + 1));
                        ret.AddRange(CreateAtriangle(col + 1, row, col + 1, row + 1, col, row + 1));
                    }
                }
            }
            ret.Add(Building.end_sub_structure());
            ret.Add(Building.end_structure());
            ret.Add(Building.end_structure_group());
            ret.Add("end_<terrain>");
            return ret;
        }

        /// <summary>
        /// Builds the same grid and faces as the projection overload, with three differences. The
        /// reference point is the manager's center, the extent comes from its bounding box already
        /// in metres, and conversion to latitude and longitude uses the manager's own projection.
        /// </summary>
        public List<string> MakeTerrainGrid(ALLATIA.Core.Studies.Fortran.RayTracing.EllipseManager em,int maxNumberTriangle, double minGridSpaceM, double ConductivityS, double permittivity)
        {
            List<string> ret = new List<string>();
            ret = GetTerfileStart(em.center.latitude , em.center.longitude , ConductivityS, permittivity);

            // make the terrain grid
            double minXm = 0, minYm = 0, maxXm = 0, maxYm = 0; em.getAreaM2ofBoundingBox(out minXm, out minYm, out maxXm, out maxYm);
            double clusterArea = (maxXm - minXm) * (maxYm - minYm);
            // There is no factor of two here, so for the same area and budget the edge is √2
            // shorter than in the other overload. Example: 2000 m × 1000 m and 200 triangles give
            // sqrt(2 000 000 / 200) = 100 m.
            double approxEdgeLenM = Math.Sqrt(clusterArea / maxNumberTriangle);
            double edgeLen = Math.Max(minGridSpaceM, approxEdgeLenM);
            double halfEdge = edgeLen * 0.5;
            double heightvert = edgeLen * Math.Sqrt(3.0) * 0.5;
            double xstart = -edgeLen * Math.Ceiling(Math.Abs(minXm) / edgeLen);
            double ystart = -heightvert * Math.Ceiling(Math.Abs(minYm) / heightvert);
            int numberWide = (int)(1 + Math.Ceiling((maxXm - xstart) / edgeLen));
            int numberHigh = (int)(1 + Math.Ceiling((maxYm - ystart) / heightvert));
            ter = new xyz[numberWide, numberHigh];
            double lat=0, lng=0;
            allatia.terrain.TerrainDBType tdbt = default(allatia.terrain.TerrainDBType);
            for (int row = 0; row < numberHigh; row++)
            {
                double y = ystart + row * heightvert;
                double xstartrow = (row % 2 == 1) ? xstart : xstart + halfEdge;
                for (int col = 0; col < numberWide; col++)
                {
                    double x = xstartrow + col * edgeLen;
                    em.TheProjection.xy2LatDLngD(x, y, ref lat, ref lng);
                    double elev = 0.0;
                    allatia.terrain.Singleton.GetElevation(lat, lng, ref elev, ref tdbt);
                    ter[col, row] = new xyz(x, y, elev);
                }
            }
            ret.Add(Building.begin_structure_group());
            ret.Add(Building.begin_structure());
            ret.Add(Building.begin_sub_structure());
            for (int row = 0; row < numberHigh - 1; row++)
            {
                bool isOddRow = (row % 2 == 1);
                for (int col = 0; col < numberWide - 1; col++)
                {
                    if (isOddRow)
                    {
                        ret.AddRange(CreateAtriangle(col, row, col + 1, row + 1, col, row + 1));
                        ret.AddRange(CreateAtriangle(col, row, col + 1, row, col + 1, row + 1));
                    }
                    else
                    {
                        ret.AddRange(CreateAtriangle(col, row, col + 1, row, col, row + 1));
                        ret.AddRange(CreateAtriangle(col + 1, row, col + 1, row + 1, col, row + 1));
                    }
                }
            }
            ret.Add(Building.end_sub_structure());
            ret.Add(Building.end_structure());
            ret.Add(Building.end_structure_group());
            ret.Add("end_<terrain>");
            return ret;
        }
    }
}
