/*
 * Reads a comma-separated terrain path file into a list of points. The header line gives
 * transmitter and receiver coordinates in fields 1 to 4, and each following line is parsed into
 * doubles. The constructor requires the file to exist and calls ReadFile(true), which drops points
 * whose eighth value is negative. Each remaining row becomes an OldTerrainPathPoint. Each point
 * keeps its raw kilometre and metre values plus copies converted to miles and feet when
 * MapPrefInfo selects English units. It maps its attribute number to AttributeEnum and can write
 * itself back as a comma-separated line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Globalization;
using ALLATIA.Core;
using ALLATIA.Core.Link;
using ALLATIA.Geo;

namespace BraleVio.Studies.Link
{
    /// <summary>
    /// Holds the parsed points in file order after filtering, along with the header coordinates.
    /// Count and the indexer read the filtered list, not the raw line count.
    /// </summary>
    public class OldTerrainPathFile
    {
        #region Fields
        private string fileName;
        private string headerLine;
        private double txLat;
        private double txLng;
        private double rxLat;
        private double rxLng;
        private List<OldTerrainPathPoint> terrainPathList;
        private LinkObstacleList userObstacleList;
        /// <summary>
        /// Holds the distance read from the first data line before that value is replaced with 0.0.
        /// </summary>
        double firstPtDist_;

        #endregion

        /// <summary>
        /// A missing file throws ApplicationException before anything is read. Read or parse
        /// failures also arrive as ApplicationException, wrapped by ReadFile.
        /// </summary>
        public OldTerrainPathFile(string fileName, LinkObstacleList userObstacleList)
        {
            this.fileName = fileName;
            if (File.Exists(fileName))
            {
                // Passing true leaves out every line whose clutter-code field (index 7) is
                // negative.
                List<List<double>> stringListList = this.ReadFile(true);


                terrainPathList = new List<OldTerrainPathPoint>();
                foreach (List<double> aList in stringListList)
                {
                    terrainPathList.Add(new OldTerrainPathPoint(aList));
                }
                this.userObstacleList = userObstacleList;
            }
            else
            {
                throw new ApplicationException(string.Format("Terrain file name: {0} does not exist!", fileName));
            }
        }

        /// <summary>
        /// The coordinates start at 10, but each TryParse writes the parsed value, or 0 when the
        /// text does not parse. So 10 survives only when the file is missing and an empty list is
        /// returned.
        /// </summary>
        private List<List<double>> ReadFile(bool ignoreObstructions)
        {
            List<List<double>> stringListList = new List<List<double>>();
            this.txLat = 10;
            this.txLng = 10;
            this.rxLat = 10;
            this.rxLng = 10;

            if (File.Exists(fileName))
            {
                try
                {
                    // FileShare.ReadWrite lets other handles keep the file open for reading and
                    // writing while this stream reads it.
                    FileStream aFileStream = new FileStream(this.fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    StreamReader aStreamReader = new StreamReader(aFileStream);

                    // read header
                    headerLine = aStreamReader.ReadLine();
                    // Field 0 of the header is skipped. A header with fewer than five fields
                    // throws IndexOutOfRangeException, which the catch below rewraps.
                    string[] headerItems = headerLine.Split(',');
                    double.TryParse(headerItems[1].Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out this.txLat);
                    double.TryParse(headerItems[2].Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out this.txLng);
                    double.TryParse(headerItems[3].Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out this.rxLat);
                    double.TryParse(headerItems[4].Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out this.rxLng);

                    // read string until there are no more strings to read
                    int count = 0;
                    while (!aStreamReader.EndOfStream)
                    {
                        string line = aStreamReader.ReadLine();

                        // parse string into its seperate pieces
                        string[] splitStringArray = line.Split(',');

                        // store each string peice into a list of strings
                        List<double> aStringList = new List<double>();
                        foreach (string item in splitStringArray)
                        {
                            double itemDouble = 0.0;
                            // Any field that fails to parse becomes 0.0 instead of failing the
                            // line. InvariantCulture makes '.' the decimal separator whatever the
                            // user's locale is.
                            double.TryParse(item.Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out itemDouble);
                            aStringList.Add(itemDouble);
                        }

                        // convert distance to path profile's list convention that begins at 0.0
                        if (count == 0)
                        {
                            // Only the first data line is shifted. For example, a first distance
                            // of 2.5 is kept in firstPtDist_ and stored as 0.0, while a second
                            // line at 2.6 stays 2.6.
                            firstPtDist_ = aStringList[0];
                            aStringList[0] = 0.0;
                        }

                        // add the list of strings to a list of list of strings
                        if (!ignoreObstructions || (ignoreObstructions && aStringList[7] >= 0.0))
                        {
                            stringListList.Add(aStringList);
                        }

                        count++;
                    }
                    aFileStream.Close();
                }
                catch (Exception ex)
                {
                    // Every failure carries the file name and the full text of the original
                    // exception.
                    string errMesg = "Problems reading: " + this.fileName + Environment.NewLine + ex.ToString();

                    throw new ApplicationException(errMesg);
                }
            }
            return stringListList;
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
        public OldTerrainPathPoint this[int index]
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
                return this.txLat;
            }
        }
        public double TxLng
        {
            get
            {
                return this.txLng;
            }
        }
        public double RxLat
        {
            get
            {
                return this.rxLat;
            }
        }
        public double RxLng
        {
            get
            {
                return this.rxLng;
            }
        }
        /// <summary>
        /// Reads the list handed to the constructor, so it reflects later changes made to that list
        /// by its owner.
        /// </summary>
        public int UserObstacleCount
        {
            get
            {
                return this.userObstacleList.Count;
            }
        }
        #endregion
    }

    /// <summary>
    /// One row of the old path format: raw metric values, unit-converted copies for display, and a
    /// decoded attribute code.
    /// </summary>
    public class OldTerrainPathPoint
    {
        #region Fields

        private double distance;
        private double elevation;
        private double terrainElevation;
        private double buildingHt;
        private double margin;
        private int attributeCodeNum;
        private int terrainDB;
        private int clutterCode;
        private int clutterHt;
        private double signalLevel;

        private double distanceInUnits;
        private double elevationInUnits;
        private double terrainElevationInUnits;
        private double buildingHtInUnits;
        private int clutterHtInUnits;
        private AttributeEnum attributeCode;

        #endregion

        #region Construction

        /// <summary>
        /// The list must hold at least ten values (indexes 0 to 9). Integer fields are truncated by
        /// the cast, so 3.7 becomes 3 and -1.5 becomes -1.
        /// </summary>
        public OldTerrainPathPoint(List<double> terrainPointList)
        {
            // terrainPointList = the line from the terrain.pth file
            this.distance = terrainPointList[0]; this.distanceInUnits = terrainPointList[0];
            this.elevation = terrainPointList[1]; this.elevationInUnits = terrainPointList[1];
            this.terrainElevation = terrainPointList[2]; this.terrainElevationInUnits = terrainPointList[2];
            this.buildingHt = terrainPointList[3]; this.buildingHtInUnits = terrainPointList[3];
            this.margin = terrainPointList[4];
            this.attributeCodeNum = (int)terrainPointList[5];
            this.terrainDB = (int)terrainPointList[6];
            this.clutterCode = (int)terrainPointList[7];
            this.clutterHt = (int)terrainPointList[8]; this.clutterHtInUnits = (int)terrainPointList[8];
            this.signalLevel = terrainPointList[9];

            // Units are fixed at construction, so a later change to the measurement system does
            // not update this point. For example, a distance of 2.0 km becomes 1.2427 miles, an
            // elevation of 100 m becomes 328.08 ft, and a clutter height of 10 m becomes (int)32.8
            // = 32 ft.
            if (MapPrefInfo.MeasurementSystem == MeasurementSystem.ENGLISH)
            {
                this.distanceInUnits = terrainPointList[0] * 0.621371192237334;
                this.elevationInUnits = terrainPointList[1] * 3.280839895013123;
                this.terrainElevationInUnits = terrainPointList[2] * 3.280839895013123;
                this.buildingHtInUnits = terrainPointList[3] * 3.280839895013123;
                this.clutterHtInUnits = (int)(terrainPointList[8] * 3.280839895013123);
            }

            // BuildingId is the fallback. Every number other than 0, -1, -2 or -3 maps to it,
            // including positive building ids and values such as -7.
            this.attributeCode = AttributeEnum.BuildingId;
            switch (attributeCodeNum)
            {

                case 0: this.attributeCode = AttributeEnum.NoEdit; break;
                case -1: this.attributeCode = AttributeEnum.TerrainEdit; break;
                case -2: this.attributeCode = AttributeEnum.BuildingEdit; break;
                case -3: this.attributeCode = AttributeEnum.TreeEdit; break;
            }

        }

        #endregion

        #region Properties

        /// <summary>
        /// The setter changes only the raw distance, so DistanceInUnits keeps the value computed at
        /// construction.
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
        public int ClutterHtOrig
        {
            get
            {
                return clutterHt;
            }
        }
        public double SignalLevel
        {
            get
            {
                return signalLevel;
            }
        }
        public AttributeEnum AttributeCode
        {
            get
            {
                return attributeCode;
            }
        }
        /// <summary>
        /// Returns the raw attribute number only for the BuildingId case. Code 42 gives 42 and code
        /// -7 gives -7, while code -2 (BuildingEdit) gives -9999.
        /// </summary>
        public int BuildId
        {
            get
            {
                return this.attributeCode == AttributeEnum.BuildingId ? this.attributeCodeNum : -9999;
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
        public int ClutterHtInUnits
        {
            get
            {
                return clutterHtInUnits;
            }
        }
        #endregion

        #region  enums
        public enum AttributeEnum
        {
            NoEdit = 0,
            TerrainEdit = -1,
            BuildingEdit = -2,
            TreeEdit = -3,
            BuildingId = 1,
        }
        #endregion

        /// <summary>
        /// Writes raw values, not the converted ones. Doubles use six decimals, signal level uses
        /// two, and the integer fields are written as whole numbers. The first point writes 0.0 as
        /// its distance, not firstPtDist_.
        /// </summary>
        public string GetWritableString()
        {
            // writes point in same format as .100mPth file

            string returnStr = distance.ToString("F6") + ", "
                + elevation.ToString("F6") + ", "
                + terrainElevation.ToString("F6") + ", "
                + buildingHt.ToString("F6") + ", "
                + margin.ToString("F6") + ", "
                + attributeCodeNum + ", "
                + terrainDB + ", "
                + clutterCode + ", "
                + clutterHt + ", "
                + signalLevel.ToString("F2");

            return returnStr;
        }
    }
}
