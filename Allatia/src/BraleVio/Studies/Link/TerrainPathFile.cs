/*
 * Loads a path profile file through allatia.pathProfile.PathProfile and turns it into
 * TerrainPathPoint rows. User obstacles that fall in the gaps between profile points are merged
 * into those rows. It can also write the profile back with those obstacles inserted. The
 * constructor and ReReadFile call GetProfileFromFile, which sets the tx/rx coordinates, rebuilds
 * terrainPathList through UpdateTerrainPathList and returns the profile kept in pathProfile. The
 * user obstacle list is kept in ascending distance by AddObstacleLocation and AddObstacle. When
 * forwardLink is false, obstacle distances are mirrored against the profile's last distance.
 * GetTerrainElevation looks up terrain along the profile bearing from the transmitter, converting
 * between km/m and miles/feet when English units are selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using allatia_pp = allatia.pathProfile;
using ALLATIA.Core;
using ALLATIA.Core.Link;
using ALLATIA.Core.Studies.Fortran.Links;

namespace BraleVio.Studies.Link
{
    /// <summary>
    /// Holds the merged point list, the loaded profile, the tx/rx coordinates and the user obstacle
    /// list. Count and the indexer include user obstacle rows.
    /// </summary>
    public class TerrainPathFile
    {
        #region Fields
        private string fileName;
        private string headerLine;
        private double txLat;
        private double txLng;
        private double rxLat;
        private double rxLng;
        /// <summary>
        /// When false, obstacle distances are stored from the far end and are mirrored as last
        /// profile distance minus distance before being matched or written.
        /// </summary>
        private bool forwardLink;
        private List<TerrainPathPoint> terrainPathList;
        private LinkObstacleList userObstacleList;
        /// <summary>
        /// Set by the constructor and ReReadFile. The GetTerrainElevation overload without a
        /// profile and GetBldgHeightAtDist read it, and WriteFile does not replace it.
        /// </summary>
        private allatia_pp.PathProfile pathProfile;
        double firstPtDist_;

        #endregion

        /// <summary>
        /// The fields must be assigned before the profile is read, because UpdateTerrainPathList
        /// uses fileName, userObstacleList and forwardLink. With flags (false, true), user
        /// obstacles are merged in and points with a negative Clutter_id are dropped.
        /// </summary>
        public TerrainPathFile(string fileName, LinkObstacleList userObstacleList, bool forwardLink)
        {
            this.fileName = fileName;
            this.userObstacleList = userObstacleList;
            this.forwardLink = forwardLink;

            pathProfile = GetProfileFromFile(false, true, out txLat, out txLng, out rxLat, out rxLng);
        }

        #region Properties

        public string FileName
        {
            get
            {
                return fileName;
            }
        }
        public int Count
        {
            get
            {
                return terrainPathList.Count;
            }
        }
        public TerrainPathPoint this[int index]
        {
            get
            {
                return terrainPathList[index];
            }
        }
        public double TxLat
        {
            get
            {
                return txLat;
            }
        }
        public double TxLng
        {
            get
            {
                return txLng;
            }
        }
        public double RxLat
        {
            get
            {
                return rxLat;
            }
        }
        public double RxLng
        {
            get
            {
                return rxLng;
            }
        }
        public int UserObstacleCount
        {
            get
            {
                return userObstacleList.Count;
            }
        }

        #endregion
        
        /// <summary>
        /// reads the path profile from file and updates the terrain path list
        /// </summary>
        public allatia_pp.PathProfile GetProfileFromFile(bool ignoreUserObstruction, bool ignoreObstruction, out double txLat, out double txLng, out double rxLat, out double rxLng)
        {
            // throw exception if error
            allatia_pp.PathProfile retPathProfile = null;

            // Each call also replaces terrainPathList, so the flags of the most recent caller
            // decide what the indexer returns. Receiver coordinates come from the last profile
            // point, and transmitter coordinates from the profile's WGS84 values.
            if (File.Exists(fileName))
            {
                retPathProfile = new allatia_pp.PathProfile(fileName, null, true);
                txLat = retPathProfile.TxLatD_WGS84;
                txLng = retPathProfile.TxLngD_WGS84;
                rxLat = retPathProfile[retPathProfile.Count - 1].LatD;
                rxLng = retPathProfile[retPathProfile.Count - 1].LngD;
                UpdateTerrainPathList(ignoreUserObstruction, ignoreObstruction, retPathProfile);
            }
            else
            {
                throw new ApplicationException(string.Format("Terrain file name: {0} does not exist!", fileName));
            }

            return retPathProfile;
        }

        /// <summary>
        /// updates terrainPathList from pathProfile
        /// </summary>
        /// <param name="ignoreUserObstruction"></param>
        public void UpdateTerrainPathList(bool ignoreUserObstruction, bool ignoreObstruction, allatia_pp.PathProfile curPathProfile)
        {
            // The list is rebuilt from scratch on every call. Nothing from a previous build is
            // kept.
            terrainPathList = new List<TerrainPathPoint>();

            bool useClutterHt = false;
            // The annex is consulted only when the extension, dot included, is five characters
            // long. For example, "a.prof" gives annex "a.annex". Either key set to "True" keeps
            // the clutter heights; otherwise every point's clutter height is zeroed.
            if (Path.GetExtension(fileName).Length == 5)
            {
                string annexFile = fileName.Substring(0, fileName.Length - 5) + ".annex";
                Dictionary<string, string> annexDict;
                ALLATIA.Core.Studies.Fortran.Links.Link.ReadPathProfileAnnexFile(annexFile, out annexDict);
                if (annexDict.Keys.Contains("InclClutterHeight") && annexDict["InclClutterHeight"] == "True")
                {
                    useClutterHt = true;
                }
                if (annexDict.Keys.Contains("UseClutterPassThroughLoss") && annexDict["UseClutterPassThroughLoss"] == "True")
                {
                    useClutterHt = true;
                }
            }

            for (int i = 0; i < curPathProfile.Count; i++)
            {
                // Keeps every point when ignoreObstruction is false. Otherwise it keeps only
                // points whose Clutter_id is 0 or more.
                if (!ignoreObstruction || (ignoreObstruction && curPathProfile[i].Clutter_id >= 0))
                {
                    terrainPathList.Add(new TerrainPathPoint(curPathProfile[i], useClutterHt));
                }
                // At most one user obstacle is added per gap, placed right after point i, so the
                // list stays in distance order. Gaps are still searched when point i itself was
                // filtered out.
                if (!ignoreUserObstruction && i + 1 < curPathProfile.Count)
                {
                    // the user obstructions have precedent
                    double lastDist = curPathProfile.LastPoint.Distance_Km;
                    // The gap is narrowed by 0.0001 km at each end, so an obstacle at exactly a
                    // profile point's distance is not matched. For example, points at 1.0 and 1.5
                    // with a last distance of 10 search [1.0001, 1.4999] forward, or [8.5001,
                    // 8.9999] in reverse.
                    double gapStart = curPathProfile[i].Distance_Km + .0001;
                    double gapEnd = curPathProfile[i + 1].Distance_Km - .0001;
                    LinkObstacle aUserObstacle = FindUserObstacleAt2Dist(
                                                    forwardLink ? gapStart : lastDist - gapEnd,
                                                    forwardLink ? gapEnd : lastDist - gapStart,
                                                    lastDist,
                                                    forwardLink,
                                                    curPathProfile);

                    if (aUserObstacle != null)
                    {
                        if (!forwardLink) // reverse distances to match the profile
                        {
                            // The obstacle here is a clone, so mirroring its distance leaves the
                            // stored user list unchanged.
                            aUserObstacle.ObstacleDistance = lastDist - aUserObstacle.ObstacleDistance;
                        }
                        double userObstacleDist = aUserObstacle.ObstacleDistance;

                        // GetTerrainElevation expects display units, so the distance goes in as
                        // miles. The feet it returns are turned back into metres with 0.3048,
                        // which keeps TerrainPathPoint's raw fields metric.
                        if (MapPrefInfo.MeasurementSystem == ALLATIA.Geo.MeasurementSystem.ENGLISH)
                        {
                            userObstacleDist *= 0.621371192237334;
                        }
                        double terrainElev = GetTerrainElevation(userObstacleDist, curPathProfile);
                        if (MapPrefInfo.MeasurementSystem == ALLATIA.Geo.MeasurementSystem.ENGLISH)
                        {
                            terrainElev *= 0.3048;
                        }
                        terrainPathList.Add(new TerrainPathPoint(aUserObstacle, terrainElev));
                    }
                }
            }
        }
        /// <summary>
        /// Uses the same flags as the constructor, and refreshes pathProfile and the coordinates
        /// from disk.
        /// </summary>
        public void ReReadFile()
        {
            pathProfile = GetProfileFromFile(false, true, out txLat, out txLng, out rxLat, out rxLng);
        }

        /// <summary>
        /// write out profile, table file
        /// </summary>
        public void WriteFile()
        {
            // Local out variables keep the coordinate fields untouched. The call still rebuilds
            // terrainPathList with (true, false): no user obstacles, and points with a negative
            // clutter code are kept.
            double txLat;
            double txLng;
            double rxLat;
            double rxLng;
            allatia_pp.PathProfile tpathProfile = GetProfileFromFile(true, false, out txLat, out txLng, out rxLat, out rxLng);

            // write UserObstacleList to terrain file
            if (this.userObstacleList.Count > 0)
            {
                List<allatia_pp.ProfilePointInsert> profilePointInsertList = new List<allatia_pp.ProfilePointInsert>();
                foreach (LinkObstacle aObstacle in userObstacleList)
                {
                    // reflect distance before inserting into path profile because path profile distances are as if tx and rx are switched 
                    // when in link performance option is to go from far site to near site
                    LinkObstacle curObstacle = aObstacle.Clone();

                    // Wall obstacles become BldgWallNextLoss, and every other obstacle type
                    // becomes BldgWallExtra.
                    allatia_pp.ProfilePoint.Type aProfilePointType = allatia_pp.ProfilePoint.Type.BldgWallExtra;
                    if ((int)curObstacle.ObstacleType == (int)LinkStudy.TerrainPathPointType.Wall)
                    {
                        aProfilePointType = allatia_pp.ProfilePoint.Type.BldgWallNextLoss;
                    }

                    if (!forwardLink) // reverse distances
                    {
                        // Mirrors against the last point's distance to the transmitter. For
                        // example, a 12 km profile with an obstacle at 3 km inserts it at 9 km.
                        double startDist = (double)curObstacle.ObstacleDistance;
                        double endDist = tpathProfile.LastPoint.Dst_2Tx_Km;
                        curObstacle.ObstacleDistance = endDist - startDist;
                    }

                    allatia_pp.ProfilePointInsert aProfileInsert = new allatia_pp.ProfilePointInsert(curObstacle.ObstacleDistance, curObstacle.ObstacleHeight, aProfilePointType);
                    profilePointInsertList.Add(aProfileInsert);
                }
                tpathProfile.Insert(profilePointInsertList);
            }

            // Overwrites the same file the profile was read from.
            tpathProfile.writePersistText(fileName);
        }
        public void ClearObstacleList()
        {
            userObstacleList.Clear();
        }
        /// <summary>
        /// Replaces an obstacle at exactly the same distance. Otherwise it inserts before the first
        /// obstacle that is farther away, which keeps an ascending list in order.
        /// </summary>
        public void AddObstacle(LinkObstacle anObstacle, bool forwardLink)
        {
            int addLocation = -1;
            bool doOverwrite = AddObstacleLocation(anObstacle, out addLocation);

            if (addLocation > -1)
            {
                if (doOverwrite)
                {
                    DeleteObstacle(addLocation);
                }
                userObstacleList.Insert(addLocation, anObstacle);
            }
        }
        /// <summary>
        /// Uses exact double equality for the overwrite case. With distances [1, 3, 5]: 3 gives
        /// overwrite at index 1, 4 gives index 2, and 6 gives index 3. An empty list gives index 0.
        /// </summary>
        public bool AddObstacleLocation(LinkObstacle anObstacle, out int addLoc)
        {
            bool overwrite = false;
            addLoc = -1;

            // find add location and check if there is a user obstruction at this location
            double aDist = anObstacle.ObstacleDistance;
            for (int i = 0; i < userObstacleList.Count; i++)
            {
                if (aDist == userObstacleList[i].ObstacleDistance)
                {
                    overwrite = true;
                    addLoc = i;
                    break;
                }
                else if (aDist < userObstacleList[i].ObstacleDistance)
                {
                    addLoc = i;
                    break;
                }
            }
            if (overwrite == false && addLoc == -1)
            {
                addLoc = userObstacleList.Count;
            }
            return overwrite;
        }

        public void DeleteObstacle(int index)
        {
            userObstacleList.RemoveAt(index);
        }
        public LinkObstacle GetObstacle(int index)
        {
            return userObstacleList[index];
        }
        /// <summary>
        /// Returns the stored object itself, not a copy: the first obstacle strictly within
        /// ±precision of the checked distance, or null when none matches. In reverse, distance 2
        /// with rxDist 10 checks 8, so precision 0.01 matches the open range (7.99, 8.01).
        /// </summary>
        public LinkObstacle FindUserObstacleAtDist(double distance, double precision, double rxDist, bool forwardLink)
        {
            LinkObstacle retObstacle = null;
            double checkDist;
            if (forwardLink)
            {
                checkDist = distance;
            }
            else
            {
                checkDist = rxDist - distance;
            }

            for (int i = 0; i < userObstacleList.Count; i++)
            {
                LinkObstacle aObstacle = userObstacleList[i];
                if (aObstacle.ObstacleDistance < (checkDist + precision) &&
                    aObstacle.ObstacleDistance > (checkDist - precision))
                {
                    retObstacle = aObstacle;
                    break;
                }
            }

            return retObstacle;
        }

        /// <summary>
        /// Matches the closed range [startDistInKm, endDistInKm] in list order. It returns a clone
        /// of the first hit, or null when nothing matches.
        /// </summary>
        public LinkObstacle FindUserObstacleAt2Dist(double startDistInKm, double endDistInKm, double rxDistInKm, bool forwardLink, allatia_pp.PathProfile curPathProfile)
        {
            LinkObstacle retObstacle = null;
            double startDist = startDistInKm;
            double endDist = endDistInKm;

            for (int i = 0; i < userObstacleList.Count; i++)
            {
                LinkObstacle aObstacle = userObstacleList[i];
                if (aObstacle.ObstacleDistance <= endDist &&
                    aObstacle.ObstacleDistance >= startDist)
                {
                    retObstacle = aObstacle.Clone();
                    break;
                }
            }
            return retObstacle;
        }

        /// <summary>
        /// Scans only profile points with Bld_id &gt; 0, converting their distances to display
        /// units. When the target falls between two building points, or exactly on one, the
        /// building height is added to the terrain value; otherwise the terrain value comes back
        /// unchanged. For example, building points at 1.0 and 1.2 with a target of 1.1 add the
        /// height of the point at 1.0. A target before the first building point adds nothing unless
        /// that point is profile index 0.
        /// </summary>
        private double GetBldgHeightAtDist(double distanceUnits, double terrainElevInUnits)
        {
            double retVal = terrainElevInUnits;

            int MINIDX = -1;
            int MAXIDX = -1;
            int LASTIDX = -1;

            for (int i = 0; i < pathProfile.Count; i++)
            {
                allatia_pp.ProfilePoint aProfilePoint = pathProfile[i];

                if (aProfilePoint.Bld_id > 0)
                {
                    double profDist = aProfilePoint.Distance_Km;

                    if (MapPrefInfo.MeasurementSystem == ALLATIA.Geo.MeasurementSystem.ENGLISH)
                    {
                        profDist *= 0.621371192237334;
                    }
                    if (profDist > distanceUnits)
                    {
                        if (i == 0)
                        {
                            MINIDX = 0;
                            MAXIDX = 0;
                        }
                        else
                        {
                            MINIDX = LASTIDX;
                            MAXIDX = i;
                        }

                        break;
                    }
                    else if (profDist == distanceUnits)
                    {
                        MINIDX = i;
                        MAXIDX = i;

                        break;
                    }

                    LASTIDX = i;
                }
            }

            if (MINIDX > -1)
            {
                if (MINIDX == MAXIDX)
                {
                    double curBldgHt = pathProfile[0].Bld_ht;   // bldg heights same along profile, so that is ok

                    if (MapPrefInfo.MeasurementSystem == ALLATIA.Geo.MeasurementSystem.ENGLISH)
                    {
                        curBldgHt *= 3.280839895013123;
                    }

                    retVal = terrainElevInUnits + curBldgHt;
                }
                else if (MAXIDX > MINIDX)
                {
                    if (pathProfile[MINIDX].Bld_id > 0 && pathProfile[MAXIDX].Bld_id > 0)
                    {
                        double curBldgHt = pathProfile[MINIDX].Bld_ht;  // bldg heights same along profile, so that is ok

                        if (MapPrefInfo.MeasurementSystem == ALLATIA.Geo.MeasurementSystem.ENGLISH)
                        {
                            curBldgHt *= 3.280839895013123;
                        }

                        retVal = terrainElevInUnits + curBldgHt;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Takes the distance in display units and converts miles to km for the lookup. For
        /// example, 2 miles becomes 3.218688 km, and a 100 m result is returned as 328.08 ft when
        /// English units are selected.
        /// </summary>
        public double GetTerrainElevation(double distanceUnits, allatia_pp.PathProfile curPathProfile, bool returnTerrainPlusBldgHt = false)
        {
            double retVal = 0;
            double distInKm = distanceUnits;
            double latFromDb = 0;
            double longFromDB = 0;
            double terrainElevInMeters = 0;
            allatia.terrain.TerrainDBType terrainDBType = default(allatia.terrain.TerrainDBType);

            if (MapPrefInfo.MeasurementSystem == ALLATIA.Geo.MeasurementSystem.ENGLISH)
            {
                distInKm *= 1.609344;
            }

            // Starts from the txLat/txLng fields and uses the given profile only for its bearing.
            allatia.terrain.Singleton.GetElevation_ALLATIA_Radius(txLat, txLng,
                                curPathProfile.Bearing, distInKm,
                                ref latFromDb, ref longFromDB, ref terrainElevInMeters, ref terrainDBType);

            retVal = terrainElevInMeters;

            if (MapPrefInfo.MeasurementSystem == ALLATIA.Geo.MeasurementSystem.ENGLISH)
            {
                retVal *= 3.280839895013123;
            }

            if (returnTerrainPlusBldgHt)
            {
                retVal = GetBldgHeightAtDist(distanceUnits, retVal);
            }

            return retVal;
        }
        /// <summary>
        /// Uses the profile loaded by the constructor or ReReadFile.
        /// </summary>
        public double GetTerrainElevation(double distanceUnits, bool returnTerrainPlusBldgHt = false)
        {
            return GetTerrainElevation(distanceUnits, pathProfile, returnTerrainPlusBldgHt);
        }
    }
    /// <summary>
    /// One displayable row. Raw fields are in km and metres, and the InUnits copies are converted
    /// to miles and feet when English units are selected at construction.
    /// </summary>
    public class TerrainPathPoint
    {
        #region Fields

        private double distance;
        private double elevation;
        private double terrainElevation;
        private double buildingHt;
        private double margin;
        private allatia_pp.ProfilePoint.Type profilePtType;
        private int terrainDBType;
        private int clutterCode;
        private double clutterHt;
        private int buildingId;
        private double distanceInUnits;
        private double elevationInUnits;
        private double terrainElevationInUnits;
        private double buildingHtInUnits;
        private double clutterHtInUnits;

        #endregion

        #region Construction

        /// <summary>
        /// Clutter height is zeroed unless useClutterHt is set, and the InUnits copy follows that
        /// choice.
        /// </summary>
        public TerrainPathPoint(allatia_pp.ProfilePoint profilePoint, bool useClutterHt)
        {
            // terrainPointList = the line from the terrain.pth file
            this.distance = profilePoint.Distance_Km;
            this.elevation = profilePoint.Elev;
            this.terrainElevation = profilePoint.Trn_elev;
            this.buildingId = profilePoint.Bld_id;
            this.buildingHt = profilePoint.Bld_ht;
            this.margin = profilePoint.Margin;
            this.profilePtType = profilePoint.PptType;
            this.terrainDBType = profilePoint.Trn_db_type;
            this.clutterCode = profilePoint.Clutter_id;
            if (useClutterHt)
            {
                this.clutterHt = profilePoint.Clut_ht;
                this.clutterHtInUnits = profilePoint.Clut_ht;
            }
            else
            {
                this.clutterHt = 0;
                this.clutterHtInUnits = 0;
            }

            this.distanceInUnits = profilePoint.Distance_Km;
            this.elevationInUnits = profilePoint.Elev;
            this.terrainElevationInUnits = profilePoint.Trn_elev;
            this.buildingHtInUnits = profilePoint.Bld_ht;

            // For example, 2.0 km becomes 1.2427 miles and a 15 m clutter height becomes 49.21 ft.
            if (MapPrefInfo.MeasurementSystem == ALLATIA.Geo.MeasurementSystem.ENGLISH)
            {
                this.distanceInUnits = profilePoint.Distance_Km * 0.621371192237334;
                this.elevationInUnits = profilePoint.Elev * 3.280839895013123;
                this.terrainElevationInUnits = profilePoint.Trn_elev * 3.280839895013123;
                this.buildingHtInUnits = profilePoint.Bld_ht * 3.280839895013123;
                this.clutterHtInUnits = this.clutterHt * 3.280839895013123;
            }
        }
        /// <summary>
        /// Building height, margin, clutter, terrain database type and building id all stay 0 for
        /// an obstacle row. Obstruction maps to BldgWallExtra and every other obstacle type to
        /// BldgWallNextLoss, which mirrors the mapping WriteFile uses.
        /// </summary>
        public TerrainPathPoint(LinkObstacle obstacle, double terrainElev)
        {
            this.distance = obstacle.ObstacleDistance;
            this.elevation = obstacle.ObstacleHeight;
            this.terrainElevation = terrainElev;
            this.buildingHt = 0;
            this.margin = 0;
            this.profilePtType = allatia_pp.ProfilePoint.Type.BldgWallNextLoss;
            if ((int)obstacle.ObstacleType == (int)ALLATIA.Core.Studies.Fortran.Links.LinkStudy.TerrainPathPointType.Obstruction)
            {
                this.profilePtType = allatia_pp.ProfilePoint.Type.BldgWallExtra;
            }
            this.terrainDBType = 0;
            this.clutterCode = 0;
            this.clutterHt = 0;

            // buildingHtInUnits and clutterHtInUnits are never set here, so they stay 0 in both
            // unit systems.
            this.distanceInUnits = distance;
            this.elevationInUnits = elevation;
            this.terrainElevationInUnits = terrainElevation;

            if (MapPrefInfo.MeasurementSystem == ALLATIA.Geo.MeasurementSystem.ENGLISH)
            {
                this.distanceInUnits = obstacle.ObstacleDistance * 0.621371192237334;
                this.elevationInUnits = obstacle.ObstacleHeight * 3.280839895013123;
                this.terrainElevationInUnits = terrainElev * 3.280839895013123;
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// The setter changes only the raw distance, and DistanceInUnits is not recomputed.
        /// </summary>
        public double DistanceOrig
        {
            get
            {
                return distance;
            }
            set
            {
                distance = value;
            }
        }
        public double ElevationOrig
        {
            get
            {
                return elevation;
            }
        }
        public double TerrainElevationOrig
        {
            get
            {
                return terrainElevation;
            }
        }
        public int ClutterCode
        {
            get
            {
                return clutterCode;
            }
        }
        public double ClutterHtOrig
        {
            get
            {
                return clutterHt;
            }
        }
        public int BuildId
        {
            get
            {
                return buildingId;
            }
        }
        public allatia_pp.ProfilePoint.Type ProfilePtType
        {
            get
            {
                return profilePtType;
            }
        }
        public double DistanceInUnits
        {
            get
            {
                return distanceInUnits;
            }
        }
        public double ElevationInUnits
        {
            get
            {
                return elevationInUnits;
            }
        }
        public double TerrainElevationInUnits
        {
            get
            {
                return terrainElevationInUnits;
            }
        }
        public double BuildingHtInUnits
        {
            get
            {
                return buildingHtInUnits;
            }
        }
        public double ClutterHtInUnits
        {
            get
            {
                return clutterHtInUnits;
            }
        }
        #endregion

        /// <summary>
        /// Writes raw values. The point type is written as its enum name, and clutter height uses
        /// default double formatting instead of F6.
        /// </summary>
        public string GetWritableString()
        {
            // writes point in same format as terrain.pth file

            string returnStr = distance.ToString("F6") + ", "
                + elevation.ToString("F6") + ", "
                + terrainElevation.ToString("F6") + ", "
                + buildingHt.ToString("F6") + ", "
                + margin.ToString("F6") + ", "
                + profilePtType + ", "
                + terrainDBType + ", "
                + clutterCode + ", "
                + clutterHt + ", "
                + buildingId;

            return returnStr;
        }
    }
}
