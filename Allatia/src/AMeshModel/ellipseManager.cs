/*
 * Builds candidate repeater locations inside two ellipses: one with foci at a target and its
 * closest meter, and one with foci at the target and a router, each bounded by a sum of focal
 * distances. Factory raises those bounds just past each focal separation. SetupBNAPolygons draws
 * both ellipses as 60-step polygons, writes them to a .bna file and derives lat/lng bounds from
 * them. The grid builders step across those bounds, keep points that pass fast planar ellipse
 * tests, and can append high-terrain points from a cached singleton, which are stored in
 * computedHiTerrainPoints after the first computation. EllipseHoppingDistance separately turns hop
 * limits into repeater counts and chain lengths.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;


using ALLATIA.Core;
using ALLATIA.Core.Query;
using ALLATIA.Geo.LatLng;
using ALLATIA.Core.SmartGrid;
using ALLATIA.Util;

namespace AMeshModel
{
    /// <summary>
    /// Hop-budget estimates for a repeater chain from connect toward target: fociD is the distance
    /// between them, kmConRep is the first link and kmRepRep is each later link.
    /// </summary>
    public class EllipseHoppingDistance
    {
        public int MaxHop;
        public int HopAtConnect;
        public LatLongPt connect;
        public LatLongPt target;
        public double kmConRep;
        public double kmRepRep;
        public double fociD;

        public EllipseHoppingDistance(int _MaxHop, int _HopAtConnect, LatLongPt _connect, LatLongPt _target,
            double _kmConRep, double _kmRepRep)
        {
            MaxHop = _MaxHop;
            HopAtConnect = _HopAtConnect;
            connect = _connect;
            target = _target;
            kmConRep = _kmConRep;
            kmRepRep = _kmRepRep;
            fociD = Bearing.getDistance(connect, target);
        }

        /// <summary>
        /// Distance of chain with repeaterCount elements.
        /// </summary>
        /// <param name="repCount"></param>
        /// <returns></returns>
        public double GetChainDist(int repCount)
        {
            // Example: 3 repeaters with kmConRep 2 and kmRepRep 1.5 give 2 + 2*1.5 = 5.
            return (repCount - 1) * kmRepRep + kmConRep;
        }

        public int getMinChainCount(double ForwardFudge)
        {
            // Example: fociD 10, kmConRep 2, kmRepRep 1.5 and ForwardFudge 1 give ceil(8/1.5)+1 =
            // 7; with MaxHop 10 and HopAtConnect 4, the cap of 6 wins.
            double kmNeeded = fociD - kmConRep;
            // Repeaters needed: the first one plus those covering the remaining gap, with each hop
            // stretched by ForwardFudge, capped by the hops left after HopAtConnect.
            int res = (int)Math.Ceiling(kmNeeded / (kmRepRep * ForwardFudge)) + 1;
            int reverseFudge = MaxHop - HopAtConnect;
            return Math.Min(res, reverseFudge);
        }

        public double getMinChainLength(double fudge)
        {
            // Same formula as GetChainDist, applied to the minimum count.
            return kmConRep + (getMinChainCount(fudge) - 1) * kmRepRep;
        }

        public int getMaxChainCount()
        {
            // Every hop still available after the connection point.
            return MaxHop - HopAtConnect;
        }

        public double getMaxChainLength()
        {
            return kmConRep + (getMaxChainCount() - 1) * kmRepRep;
        }
    }

    public class ellipseManager
    {
        /// <summary>
        /// Sum-of-focal-distance bounds for the meter ellipse and the router ellipse, in
        /// kilometres, since the constructor divides them by KM_PER_DEGREE.
        /// </summary>
        private double distT2M;
        private double distT2Rout;

        public double RepeaterGridSpacing
        {
            get { return repeaterGridSpacing; }

            set { repeaterGridSpacing = value; }
        }

        private LatLongPt closestMeter;
        private LatLongPt target;
        private LatLongPt routerLoc;

        /// <summary>
        /// Filled by the first getTerrainRepeaters call that finds a cache, and returned as is by
        /// later calls.
        /// </summary>
        private List<LatLongPt> computedHiTerrainPoints;

        /// <summary>
        /// Raises each bound to at least 2% (meter ellipse) or 1% (router ellipse) beyond its focal
        /// separation, so each ellipse has a real minor axis and getPolygonRepresentation avoids
        /// its fallback; larger dm and dr pass through unchanged.
        /// </summary>
        public static ellipseManager Factory(LatLongPt _meterPt, LatLongPt _target, LatLongPt _r, double dm, double dr,
             double gridSpace, double dataSpacing)
        {
            double minDistTm = 1.02 * Bearing.getDistance(_target, _meterPt);
            double minDistTr = 1.01 * Bearing.getDistance(_target, _r);
            dm = Math.Max(minDistTm, dm);
            dr = Math.Max(minDistTr, dr);
            return new ellipseManager(_meterPt, _target, _r, dm, dr, gridSpace, dataSpacing);
        }

        double repeaterGridSpacing = 0.1; // in kilometers!!!
        double dataSpace = 0.03;

        public ellipseManager(LatLongPt _meterPt, LatLongPt _target, LatLongPt _r, double dm, double dr,
            double gridSpace, double _dataSpace)
        {
            closestMeter = _meterPt;
            target = _target;
            routerLoc = _r;
            distT2M = dm;
            distT2Rout = dr;
            dataSpace = _dataSpace;
            repeaterGridSpacing = gridSpace;

            // Every planar distance check scales longitude by the cosine at the target–router
            // midpoint, even for the meter ellipse, and the bounds are converted once into
            // latitude-degree units to match getEstDist_LatUnits.
            CenterTR = LatLongPt.GetAverageLocation(target, routerLoc);
            cosLatCenter = Math.Cos(CenterTR.LatR);
            distT2M_LatUnits = dm / BnaLength.KM_PER_DEGREE;
            distT2Rout_LatUnits = dr / BnaLength.KM_PER_DEGREE;
        }

        /// <summary>
        /// Builds a closed polygon of about numPts vertices on the ellipse with foci p and q whose
        /// focal distances sum to distR, working in a transverse Mercator projection centred on
        /// their midpoint.
        /// </summary>
        static List<LatLongPt> getPolygonRepresentation(int numPts, LatLongPt p, LatLongPt q, double distR)
        {
            List<LatLongPt> retlist = new List<LatLongPt>();
            double incrementrad = Constants.TwoPI / numPts;

            LatLongPt pq = LatLongPt.GetAverageLocation(p, q);
            allatia.geoMap.Projection transverseMercatorProjection =
                quickCalcHolder.getTransverseMercatorProjection(pq.longitude, pq.latitude);
            // xs is half the focal separation and distrad is half of distR, both times 1000, so
            // they are the focal offset c and the semi-major axis a; ys = sqrt(a² − c²) is the
            // semi-minor axis. Example: foci 6 apart and distR 10 give a = 5000, c = 3000 and ys =
            // 4000.
            double xs = 500 * Bearing.getDistance(p, q);
            double distrad = 500 * distR;
            double ys2 = distrad * distrad - xs * xs;
            // When the foci lie farther apart than distR allows, a circle of radius distrad is
            // drawn instead and a message box is shown.
            if (ys2 < 0)
            {
                ys2 = distrad * distrad;
                System.Windows.Forms.MessageBox.Show("bad jujus creating ellipse");
            }

            double ys = Math.Sqrt(ys2);
            double px, py;
            transverseMercatorProjection.latDLngD2xy(p.latitude, p.longitude, out px, out py);
            double qx, qy;
            transverseMercatorProjection.latDLngD2xy(q.latitude, q.longitude, out qx, out qy);
            // Rotating the axis-aligned ellipse by the p-to-q angle lines its major axis up with
            // the foci; the projection origin is already the midpoint, so no translation is
            // needed.
            double thetappqq = Math.Atan2(qy - py, qx - px);
            double currentAngle = 0;
            double xx, yy;
            double currentLat = 0, currentLong = 0;

            while (currentAngle < Constants.TwoPI)
            {
                xx = distrad * Math.Cos(currentAngle) * Math.Cos(thetappqq) - ys * Math.Sin(currentAngle) * Math.Sin(thetappqq);
                yy = distrad * Math.Cos(currentAngle) * Math.Sin(thetappqq) + ys * Math.Sin(currentAngle) * Math.Cos(thetappqq);
                transverseMercatorProjection.xy2LatDLngD(xx, yy, ref currentLat, ref currentLong);
                retlist.Add(new LatLongPt(currentLat, currentLong));

                currentAngle += incrementrad;
            }

            // The first vertex is appended again so the ring is explicitly closed.
            LatLongPt repeat0 = new LatLongPt(retlist[0].LatD, retlist[0].LngD);
            retlist.Add(repeat0);
            return retlist;
        }

        private LatLongPt CenterTR;
        private double cosLatCenter;
        private double distT2M_LatUnits;
        private double distT2Rout_LatUnits;

        /// <summary>
        /// Equirectangular approximation in degrees of latitude: the longitude difference is shrunk
        /// by cosLatCenter before the Pythagorean sum.
        /// </summary>
        private double getEstDist_LatUnits(LatLongPt a, LatLongPt b)
        {
            double diff_lat = a.latitude - b.latitude;
            double diff_lng = (a.longitude - b.longitude) * cosLatCenter;
            return Math.Sqrt(diff_lat * diff_lat + diff_lng * diff_lng);
        }

        public bool IsInsidePtsEllipse(double lat, double lng)
        {
            LatLongPt ptA = new LatLongPt(lat, lng);
            return IsInsidePtsEllipse(ptA);
        }

        public bool IsInsidePtsEllipse(LatLongPt c)
        {
            double sumDists = getEstDist_LatUnits(closestMeter, c) +
                getEstDist_LatUnits(target, c);
            // Strict comparison, so points exactly on the boundary are outside.
            return sumDists < (distT2M_LatUnits);
        }

        public bool IsInsideRouterEllipse(double lat, double lng)
        {
            LatLongPt ptA = new LatLongPt(lat, lng);
            return IsInsideRouterEllipse(ptA);
        }

        public bool IsInsideRouterEllipse(LatLongPt c)
        {
            double sumDists = getEstDist_LatUnits(routerLoc, c) +
                getEstDist_LatUnits(target, c);
            return sumDists < (distT2Rout_LatUnits);
        }

        /// <summary>
        /// Takes the endpoints dAprox away due north, east, south and west of center and returns
        /// the box enclosing those four points.
        /// </summary>
        private LatLngBounds getBoundsFromAproxBox(LatLongPt center, double dAprox)
        {
            LatLongPt plat, pnlat, plng, pnlng;
            Bearing.GetEndpoint(center, dAprox, 0, out plat);
            Bearing.GetEndpoint(center, dAprox, 90, out plng);
            Bearing.GetEndpoint(center, dAprox, 180, out pnlat);
            Bearing.GetEndpoint(center, dAprox, 270, out pnlng);
            double LatMax = Math.Max(Math.Max(plat.latitude, plng.latitude), Math.Max(pnlng.latitude, pnlat.latitude));
            double LatMin = Math.Min(Math.Min(plat.latitude, plng.latitude), Math.Min(pnlng.latitude, pnlat.latitude));
            double LngMax = Math.Max(Math.Max(plat.longitude, plng.longitude), Math.Max(pnlng.longitude, pnlat.longitude));
            double LngMin = Math.Min(Math.Min(plat.longitude, plng.longitude), Math.Min(pnlng.longitude, pnlat.longitude));
            return new LatLngBounds(LatMin, LatMax, LngMin, LngMax);
        }

        public LatLngBounds GetapproxBounds(bool useRout)
        {
            LatLongPt center1 = LatLongPt.GetAverageLocation(target, closestMeter);
            // Half the bound is the semi-major axis, and no point of an ellipse lies farther than
            // that from its centre, so a box of that half-width around the midpoint covers the
            // ellipse in any orientation.
            double dAprox = 0.5 * distT2M;
            LatLngBounds lb1 = getBoundsFromAproxBox(center1, dAprox);
            if (useRout)
            {
                LatLongPt center2 = LatLongPt.GetAverageLocation(target, routerLoc);
                double dAprox2 = 0.5 * distT2Rout;
                LatLngBounds lb2 = getBoundsFromAproxBox(center2, dAprox2);
                lb1.UnionWith(lb2);
            }
            return lb1;
        }

        /// <summary>
        /// Area π·a·b of the ellipse whose focal distances sum to distKM, with a = half of distKM
        /// and b found by subtracting the half focal separation in squares. Example: foci 6 apart
        /// and distKM 10 give a = 5, b = 4 and area 20π ≈ 62.8. A bound below the separation falls
        /// back to a circle's area and shows a message box.
        /// </summary>
        double polyArea(LatLongPt A, LatLongPt B, double distKM)
        {
            double distDeg = 0.5 * Bearing.getDistance(A, B);
            double distR = 0.5 * distKM;
            double q = distR * distR - distDeg * distDeg;
            if (q < 0)
            {
                q = distR * distR;
                System.Windows.Forms.MessageBox.Show("bad jujus in ellipse");
            }
            double semiMinor = Math.Sqrt(q);
            return Math.PI * distR * semiMinor;
        }

        /// <summary>
        /// Estimates the count getRouterCentricGridPoints would give: ellipse area divided by the
        /// square of the power-of-two spacing.
        /// </summary>
        public int GetGRidPtResultsCountEstimated(double gridKM, int firstIndex, int mt, bool useRout, bool useMeters, bool addXter)
        {
            double iSpace = getUniversalSpace(gridKM);
            double iSpace2 = iSpace * iSpace;
            double areaEst = 0;
            if (useRout)
            {
                areaEst += polyArea(target, routerLoc, distT2Rout);
            }
            if (useMeters)
            {
                double aEst = polyArea(target, closestMeter, distT2M);
                // When the router ellipse is also in use, only a tenth of the meter ellipse's area
                // is added.
                areaEst += useRout ? (0.1 * aEst) : aEst;
            }
            if (addXter)
            {
                // Matches the grid builders, which append up to a third as many terrain points,
                // giving about 4/3 of the grid count.
                areaEst *= 1.333;
            }

            return (int)(areaEst / iSpace2);
        }

        public List<PtResultI> GetGRidPtResultsI(double gridKM, int firstIndex, int mt,
            bool useRout, bool useMeters, bool addXter)
        {
            // Records the requested spacing; the grid itself uses it rounded up to a power of two.
            RepeaterGridSpacing = gridKM;
            List<PtResultI> retList = new List<PtResultI>();
            List<LatLongPt> locs = getRouterCentricGridPoints(gridKM, useRout, useMeters, addXter);
            foreach (LatLongPt loc in locs)
            {
                // Indices run consecutively from firstIndex, and every result gets the same mt.
                retList.Add(new PtResultI(loc, mt, firstIndex++));
            }
            return retList;
        }

        public void ExpandApproxBounds(ref LatLngBounds lb, List<LatLongPt> poly)
        {
            foreach (LatLongPt args in poly)
            {
                lb.ExpandBoundsToContain(args);
            }
        }

        /// <summary>
        /// Sets up 2 overlaping ellipses with foci on (1) Router and Target and (2) clostestMeter and Target.
        /// </summary>
        /// <returns></returns>
        public ServiceBoundaryFile SetupBNAPolygons(bool useRout, bool useMeters, out LatLngBounds lb)
        {
            // polyMeters holds the target–router ellipse and polyRouters the meter–target ellipse;
            // the labels give "2" to the router ellipse and "1" to the meter one, and the meter
            // ellipse is labelled "2" when it is the only one.
            List<LatLongPt> polyMeters = getPolygonRepresentation(60, target, routerLoc, distT2Rout);
            List<LatLongPt> polyRouters = getPolygonRepresentation(60, closestMeter, target, distT2M);
            LatLongPts llptsM = new LatLongPts(polyMeters, "\"*ALLATIA_Polygon*\"", "\"2\"");
            llptsM.closed = true;
            LatLongPts llptsR = new LatLongPts(polyRouters, "\"*ALLATIA_Polygon*\"", "\"1\"");
            llptsR.closed = true;
            List<LatLongPts> llptsList = new List<LatLongPts>();

            if (useRout)
            {
                llptsList.Add(llptsM);
                if (useMeters)
                {
                    llptsList.Add(llptsR);
                }
            }
            else
            {
                LatLongPts llptsR2 = new LatLongPts(polyRouters, "\"*ALLATIA_Polygon*\"", "\"2\"");
                llptsR2.closed = true;
                llptsList.Add(llptsR2);
            }

            // Each call writes the ellipses to repeaterchainEllipse.bna in the project directory,
            // replacing the previous file.
            string path = DataPath.GetProjectDir() + "\\repeaterchainEllipse.bna";
            Bna.WriteBna(path, llptsList);

            ServiceBoundaryFile sb = new ServiceBoundaryFile(llptsList);
            // The bounds grow only from the vertices of the enabled ellipses.
            lb = new LatLngBounds();
            if (useRout)
            {
                ExpandApproxBounds(ref lb, llptsM);
            }
            if (useMeters)
            {
                ExpandApproxBounds(ref lb, llptsR);
            }
            return sb;
        }

        public List<LatLongPt> getSimpleGridPoints(double gridKM, bool useRout, bool useMeters, bool addXter)
        {
            LatLngBounds lb;
            ServiceBoundaryFile sb = SetupBNAPolygons(useRout, useMeters, out lb);
            List<LatLongPt> retList = new List<LatLongPt>();
            // Rows start at the bounds' south-west corner and use gridKM unrounded, and every row
            // shares one longitude step taken from the meter–target mean latitude.
            double latSpace = gridKM / 111.1706;
            double AvgLat = 0.5 * (closestMeter.latitude + target.latitude);
            double lat = lb.latMin;
            while (lat < lb.latMax)
            {
                double lngSpace2 = latSpace / Math.Cos(AvgLat * Constants.DegreesToRadians);
                double lng = lb.lngMin;
                while (lng < lb.lngMax)
                {
                    if (useRout && IsInsideRouterEllipse(lat, lng))
                    {
                        retList.Add(new LatLongPt(lat, lng));
                    }
                    else if (useMeters && IsInsidePtsEllipse(lat, lng))
                    {
                        retList.Add(new LatLongPt(lat, lng));
                    }
                    lng += lngSpace2;
                }
                lat += latSpace;
            }

            if (addXter)
            {
                int numberToAdd = retList.Count / 3;
                List<LatLongPt> terrainpts = getTerrainRepeaters(numberToAdd, useRout, useMeters);
                retList.AddRange(terrainpts);
            }

            return retList;
        }

        /// <summary>
        /// e.g., if gridKM = 11 km then Universaly space = 16 km. If gridKM = 29, then US = 32.
        /// </summary>
        /// <param name="gridKM"></param>
        /// <returns></returns>
        public double getUniversalSpace(double gridKM)
        {
            // Rounds up to the next power of two: 5 gives log2 2.32, ceiling 3 and spacing 8; an
            // exact power such as 8 stays 8, and 0.1 gives 0.125.
            double log2 = Math.Log(gridKM, 2);
            double ceilinglog2 = Math.Ceiling(log2);
            return Math.Pow(2, ceilinglog2);
        }

        /// <summary>
        /// Grid anchored on the router: row and column origins are whole steps away from routerLoc,
        /// so the router's position lies on the lattice.
        /// </summary>
        public List<LatLongPt> getRouterCentricGridPoints(double gridKM, bool useRout, bool useMeters, bool addXter)
        {
            LatLngBounds lb;
            ServiceBoundaryFile sb = SetupBNAPolygons(useRout, useMeters, out lb);
            double UniversalSpace = getUniversalSpace(gridKM);
            List<LatLongPt> retList = new List<LatLongPt>();
            double latSpace = UniversalSpace / 111.1706;

            double initialLat;
            // The (int) cast truncates toward zero, so the first row can sit part of a step inside
            // the bounds: router latitude 40, latMin 39.95 and step 0.02 give N = -2 and a first
            // row at 39.96.
            int NLat = (int)((lb.latMin - routerLoc.latitude) / latSpace);
            initialLat = routerLoc.latitude + NLat * latSpace;
            double currentLat = initialLat;
            while (currentLat < lb.latMax)
            {
                // The longitude step is widened by 1/cos of the row's latitude, so the east–west
                // spacing on that row matches the north–south step.
                double lngSpace2 = latSpace / Math.Cos(currentLat * Constants.DegreesToRadians);
                int NLng = (int)((lb.lngMin - routerLoc.longitude) / lngSpace2);
                double initialLng = routerLoc.longitude + NLng * lngSpace2;
                double currentlng = initialLng;
                while (currentlng < lb.lngMax)
                {
                    // The router ellipse is tested first; else-if keeps a point that lies in both
                    // ellipses from being added twice.
                    if (useRout && IsInsideRouterEllipse(currentLat, currentlng))
                    {
                        retList.Add(new LatLongPt(currentLat, currentlng));
                    }
                    else if (useMeters && IsInsidePtsEllipse(currentLat, currentlng))
                    {
                        retList.Add(new LatLongPt(currentLat, currentlng));
                    }
                    currentlng += lngSpace2;
                }
                currentLat += latSpace;
            }

            if (addXter)
            {
                // Adds up to one terrain point per three grid points; after the first computation,
                // getTerrainRepeaters returns its stored list.
                int numberToAdd = retList.Count / 3;
                List<LatLongPt> terrainpts = getTerrainRepeaters(numberToAdd, useRout, useMeters);
                retList.AddRange(terrainpts);
            }

            return retList;
        }

        /// <summary>
        /// Returns the highest cached terrain points that lie inside the enabled ellipses, at most
        /// maxToAdd of them.
        /// </summary>
        List<LatLongPt> getTerrainRepeaters(int maxToAdd, bool useRout, bool useMeters)
        {
            List<LatLongPt> result = new List<LatLongPt>();
            // Only the first call that finds an available cache computes the list; later calls
            // return it regardless of maxToAdd, useRout or useMeters. With no cache, the result is
            // empty and the field stays null, so a later call tries again.
            if (computedHiTerrainPoints == null)
            {
                if (TerrainMaxCacheSingleton.Instance.isCacheAvailable())
                {
                    List<LatLngHeightPt> terrainmax = TerrainMaxCacheSingleton.Instance.Cache;
                    // make sure all are valid
                    List<LatLngHeightPt> terrainValidated = new List<LatLngHeightPt>();
                    foreach (LatLngHeightPt llh in terrainmax)
                    {
                        if ((useRout && IsInsideRouterEllipse(llh)) || (useMeters && IsInsidePtsEllipse(llh)))
                        {
                            terrainValidated.Add(llh);
                        }
                    }
                    // sort them
                    if (terrainValidated.Count > maxToAdd)
                    {
                        // Sorts by descending height; the difference times 1000 is truncated to
                        // int, so heights within 0.001 compare as equal and keep no set order
                        // between them.
                        terrainValidated.Sort(delegate(LatLngHeightPt a, LatLngHeightPt b) { return (int)(1000 * (b.height - a.height)); });
                        List<LatLngHeightPt> highTerrain = new List<LatLngHeightPt>();
                        for (int i = 0; i < maxToAdd; i++)
                        {
                            highTerrain.Add(terrainValidated[i]);
                        }
                        terrainValidated = highTerrain;
                    }
                    result.AddRange(terrainValidated);
                    computedHiTerrainPoints = new List<LatLongPt>(terrainValidated);
                }
            }
            else
            {
                result.AddRange(computedHiTerrainPoints);
            }
            return result;
        }
    }
}
