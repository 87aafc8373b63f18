/*
 * Parses tower and utility-pole records from a delimited text file into TowerLocation objects.
 * ReadPoleFile checks the first line for the version header, hands the path to the shared CSV
 * reader, which fills one object per record through ReadCSVLine, and then drops records whose Id
 * repeats an earlier one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

using System.IO;


using ALLATIA.Util;

namespace ALLATIA.Core.Meters
{
    public class TowerLocation : ICSVReadable, ICSVKnownRecordSize
    {
        public const string VERSION_100 = "ALLATIA ASCII towers/utility poles file v1.00";

        public TowerLocation() { }


        /// <summary>
        /// Six is the most fields ReadCSVLine looks at: lon, lat, overall height, mounting height,
        /// Id and cost.
        /// </summary>
        public int getRecordSize()
        {
            return 6;
        }

        public double Lon { get; set; }
        public double Lat { get; set; }
        public double OverallHeight { get; set; }
        public double MountingHeight { get; set; }
        public string Id { get; set; }
        public double Cost { get; set; }  // annual rental cost for the tower, $


        /// <summary>
        /// Returns false for fewer than three fields; otherwise the result reflects only whether
        /// the first three fields parsed, and a failed parse still stores 0. Example:
        /// "10.5,45.2,30" gives Lon 10.5, Lat 45.2, both heights 30 and Id "", with Cost left
        /// unchanged.
        /// </summary>
        public bool ReadCSVLine(string[] line)
        {
            if (line.Length < 3)
                return false;
            double x;
            double y;
            double z;
            bool success = true;


            success &= double.TryParse(line[0], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out x);
            Lon = x;
            success &= double.TryParse(line[1], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out y);
            Lat = y;

            success &= double.TryParse(line[2], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out z);
            OverallHeight = z;
            // Mounting height falls back to the overall height when the fourth field is missing or
            // not numeric.
            MountingHeight = z;

            if (line.Length > 3)
            {
                double mh;
                // A non-numeric fourth field becomes the Id and parsing stops, so "1,2,30,T7,99"
                // sets Id "T7", ignores 99 and does not set Cost.
                if (double.TryParse(line[3], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out mh))
                {
                    MountingHeight = mh;
                }
                else
                {
                    this.Id = line[3];
                    return success;
                }

            }
            if (line.Length > 4)
            {
                Id = line[4];
            }
            else
                Id = "";

            if (line.Length > 5)
            {
                double cost;
                // This parse uses the current culture and default number styles; a value that
                // fails becomes 0.
                if (double.TryParse(line[5], out cost))
                {
                    Cost = cost;
                }
                else
                {
                    Cost = 0;
                }
            }
            return success;
        }



        /// <summary>
        /// Reads only the first line and returns true when it contains VERSION_100 anywhere. An
        /// empty file yields a null first line, whose Contains call throws and is reported through
        /// the catch.
        /// </summary>
        public static bool FileContainsVersionInfo(string path, out string message)
        {
            message = "";
            if (!File.Exists(path))
            {
                message = "Tower/Utility poles file does not exist: " + path;
                return false;
            }
            using (StreamReader sr = new StreamReader(path))
            {
                try
                {
                    string line = sr.ReadLine();
                    if (line.Contains(TowerLocation.VERSION_100))
                    {
                        return true;
                    }
                    else
                    {
                        message = "Tower/Utility poles file does not contain the required header:\n\nALLATIA ASCII towers/utility poles file v1.00";
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    message = "Error reading tower/utility poles file: " + path + "\n\nMessage: " + ex.Message;
                    return false;
                }
            }
        }


        public static bool ReadPoleFile(string path, out List<TowerLocation> towers, out string message)
        {
            towers = new List<TowerLocation>();
            // The header check only decides the count passed to the reader; a false result does
            // not stop the read, and the reader's message replaces its message.
            bool containsHeader = FileContainsVersionInfo(path, out message);
            try
            {
                int initialCount = containsHeader ? 1 : 0;
                bool success = CSV.ReadPOLEFileDirect<TowerLocation>(path, out towers, out message, initialCount);
                TowerLocation.RemoveDuplicated(ref towers);
                return success;
            }
            catch(Exception ex)
            {
                message = "Alt error reading the tower/utility poles file: " + path + "\n\nMessage: " + ex.Message;
            }
            return false;
        }

        /// <summary>
        /// Returns false and leaves the list untouched when no Id repeats, including for an empty
        /// list. Because ReadCSVLine gives missing Ids the value "", all towers without an Id
        /// collapse into the first of them.
        /// </summary>
        public static bool RemoveDuplicated(ref List<TowerLocation> towers)
        {
            HashSet<string> hs = new HashSet<string>();
            HashSet<string> hs2 = new HashSet<string>();
            List<TowerLocation> towers2 = new List<TowerLocation>();
            // check unique Ids first
            foreach(TowerLocation tl in towers)
            {
                // The scan stops at the first repeated Id. Example: Ids A,B,A,C stop with a count
                // of 2 against 4, and the second pass keeps A, B and C in order.
                if(!hs.Add(tl.Id))
                    break;
            }
            if (hs.Count == towers.Count)
                return false;

            // keep only the first tower for each id
            foreach(TowerLocation tl in towers)
            {
                if(hs2.Add(tl.Id))
                {
                        towers2.Add(tl);
                }
            }
                
            towers = new List<TowerLocation>(towers2);

            return true;
        }


    }


}
