/*
 * Finds the terrain elevation range for a run by sampling ground heights on a triangular lattice
 * over RunBounds, feeding each into the RayManager's min/max. The RayManager must already have
 * RunBounds and a projection from RefPt. The lattice spacing is sized from the run area and a
 * triangle budget, with a lower limit.
 */
using ALLATIA.Util;
using System;

namespace ALLATIA.Core.Studies.Fortran.RayTracing
{
    public class TerrainBounds
    {
        public TerrainBounds()
        {
        }

        /// <summary>
        /// Sets a fixed range of 0 to 200 without sampling terrain.
        /// </summary>
        public static void SetupTerrainBoundDefault(ref RayManager trm)
        {
            
            trm.InitTerElev();
            trm.AddTerElev(0.0);
            trm.AddTerElev(200.0);
        }
        public static void SetupTerrainElevationBounds(ref RayManager trm, int maxNumberTriangle, double minGridSpace)
        {
            trm.InitTerElev();
            // WidthKm times HeightKm, so the product is in square kilometres despite the variable
            // name.
            double totalAreabyMeters = trm.RunBounds.WidthKm * trm.RunBounds.HeightKm;

            // Spacing whose half-square matches each triangle's share of the area: 10 km by 10 km
            // with 20000 triangles gives sqrt(200/20000) = 0.1 km, i.e. 100 m, then raised to
            // minGridSpace if that is larger.
            double idealTriangleSideLengthKM = Math.Sqrt(2 * totalAreabyMeters / maxNumberTriangle);
            double idealTriangleSideLength = 1000 * idealTriangleSideLengthKM;
            idealTriangleSideLength = Math.Max(minGridSpace, idealTriangleSideLength);
            double x3mul2 = idealTriangleSideLength * 0.5;
            // Row spacing of an equilateral lattice; odd rows are shifted by half a side, so a 150
            // m side gives rows about 129.9 m apart.
            double yinc = idealTriangleSideLength * Math.Sqrt(3) * 0.5;
            double x1meter, y1meter;
            trm.theProjection.latDLngD2xy(trm.RunBounds.latMin, trm.RunBounds.lngMin, out x1meter, out y1meter);
            double x2meter, y2meter;
            trm.theProjection.latDLngD2xy(trm.RunBounds.latMax, trm.RunBounds.lngMax, out x2meter, out y2meter);

            // Snaps the start to a whole number of steps at or below minus the corner's distance,
            // which covers the south-west corner when it lies west and south of the projection
            // origin.
            double xmin = -idealTriangleSideLength * Math.Ceiling(Math.Abs(x1meter) / idealTriangleSideLength);
            double ymin = -yinc * Math.Ceiling(Math.Abs(y1meter) / yinc);
            // One extra point per direction so the lattice reaches at least to the north-east
            // corner.
            int xptsWide = 1 + (int)Math.Ceiling((x2meter - xmin) / idealTriangleSideLength);
            int yptsTall = 1 + (int)Math.Ceiling((y2meter - ymin) / yinc);

            for (int q = 0; q < yptsTall; q++)
            {
                double yval = ymin + q * yinc;
                double startXPt = (q % 2 == 0) ? xmin : xmin +
                                      x3mul2;
                for (int p = 0; p < xptsWide; p++)
                {
                    double xval = startXPt + p * idealTriangleSideLength;
                    double lat = 0.0, longit = 0.0, elev = 0.0;
                    allatia.terrain.TerrainDBType tdbt = allatia.terrain.TerrainDBType.None;
                    trm.theProjection.xy2LatDLngD(xval, yval, ref lat, ref longit);
                    // Each lattice point is projected back to latitude/longitude and its terrain
                    // elevation is added to the running range.
                    allatia.terrain.Singleton.GetElevation(lat, longit, ref elev, ref tdbt);
                    
                    trm.AddTerElev(elev);
                }
            }
        }
    }

    
}
