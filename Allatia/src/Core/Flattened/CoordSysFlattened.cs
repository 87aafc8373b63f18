/*
 * Abstract base that gives grid rows one set of coordinate properties. Latitude and Longitude are
 * delegated to four hooks, so their values live in the subclass's own storage. All the other
 * coordinate forms (X/Y, degree-minute-second parts, zone, east, north and south) are plain fields
 * set independently; this class never converts between them or keeps them in step. Each setter
 * marks the object Updated even when the value is unchanged. A static table of UK two-letter block
 * codes supports lookups by grid index and by code, and supplies a list for choosing a code.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ALLATIA.Util;
using ALLATIA.Geo;

namespace ALLATIA.Core.Flattened
{
    /// <summary>
    /// Coordinate base for grid rows. Latitude and longitude go through subclass hooks, and every
    /// setter marks the object Updated.
    /// </summary>
    public abstract class CoordSysFlattened : ALLATIABaseObject
    {
        #region private class members
        /// <summary>
        /// X and Y are stored exactly as given and are not derived from Latitude or Longitude.
        /// </summary>
        private double m_X;
        private double m_Y;
        /// <summary>
        /// The latitude and longitude components are separate from Latitude and Longitude. Setting
        /// one does not update the other.
        /// </summary>
        private double m_LatitudeDeg;
        private double m_LatitudeMin;
        private double m_LatitudeSec;
        private double m_LatitudeMinThous;
        private double m_LongitudeDeg;
        private double m_LongitudeMin;
        private double m_LongitudeSec;
        private double m_LongitudeMinThous;
        private int m_Zone;
        /// <summary>
        /// Starts as "" rather than null, so ZoneLetters reads as empty before any set.
        /// </summary>
        private string m_ZoneLetters = "";
        private double m_East;
        private double m_North;
        private double m_South;
        #endregion

        #region constructor (abstract)
        protected CoordSysFlattened()
        {
        }
        #endregion

        #region properties
        public double Latitude
        {
            // The value lives in the subclass's storage, so this class has no latitude field of
            // its own.
            get { return GetLatitude(); }
            set
            {
                // The hook runs first, then the state is set. An override may also mark Updated,
                // as CPEInfoFlattened does, which assigns the same state twice.
                SetLatitude(value);
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public double Longitude
        {
            get { return GetLongitude(); }
            set
            {
                SetLongitude(value);
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public double X
        {
            get { return m_X; }
            set
            {
                m_X = value;
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public double Y
        {
            get { return m_Y; }
            set
            {
                m_Y = value;
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public double LatitudeDegrees
        {
            get { return m_LatitudeDeg; }
            set
            {
                m_LatitudeDeg = value;
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public double LatitudeMinutes
        {
            get { return m_LatitudeMin; }
            set
            {
                m_LatitudeMin = value;
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public double LatitudeSeconds
        {
            get { return m_LatitudeSec; }
            set
            {
                m_LatitudeSec = value;
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public double LatitudeMinuteThousands
        {
            get { return m_LatitudeMinThous; }
            set
            {
                m_LatitudeMinThous = value;
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public double LongitudeDegrees
        {
            get { return m_LongitudeDeg; }
            set
            {
                m_LongitudeDeg = value;
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public double LongitudeMinutes
        {
            get { return m_LongitudeMin; }
            set
            {
                m_LongitudeMin = value;
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public double LongitudeSeconds
        {
            get { return m_LongitudeSec; }
            set
            {
                m_LongitudeSec = value;
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public double LongitudeMinuteThousands
        {
            get { return m_LongitudeMinThous; }
            set
            {
                m_LongitudeMinThous = value;
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public int Zone
        {
            get { return m_Zone; }
            set
            {
                m_Zone = value;
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public string ZoneLetters
        {
            get { return m_ZoneLetters; }
            set
            {
                m_ZoneLetters = value;
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public double East
        {
            get { return m_East; }
            set
            {
                m_East = value;
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public double North
        {
            get { return m_North; }
            set
            {
                m_North = value;
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public double South
        {
            get { return m_South; }
            set
            {
                m_South = value;
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        #endregion

        #region private class methods
        /// <summary>
        /// Subclasses supply storage for Latitude and Longitude through these four hooks.
        /// </summary>
        protected abstract void SetLatitude(double latitude);
        protected abstract double GetLatitude();
        protected abstract void SetLongitude(double longitude);
        protected abstract double GetLongitude();
        #endregion

        /// <summary>
        /// Starts with a blank "  " entry, then the 68 non-blank codes in row-major order. List
        /// positions therefore do not match GetCode indices.
        /// </summary>
        public static List<String> UKCodes
        {
            get
            {
                // A new list is built on each access, so callers may change it without affecting
                // later reads.
                List<string> returnNames = new List<string>();
                // The leading blank makes the list 69 entries long, one more than
                // NUMBER_VALID_UK_BLOCK_CODES. Positions match GetCode only up to "TR" at 13,
                // because this blank stands in for the one at index 6. From row 2 on they drift:
                // list[14] is "SM", but GetCode(15) is "SM".
                returnNames.Add("  ");
                for (int ii = 0; ii < UK_BLOCK_CODES_ROWS; ii++)
                {
                    for (int jj = 0; jj < UK_BLOCK_CODES_COLS; jj++)
                    {
                        // Blank cells are skipped, so only the 68 real codes follow the leading
                        // entry.
                        if (UKCODES[ii][jj] != "  ")
                            returnNames.Add(UKCODES[ii][jj]);
                    }
                }
                return returnNames;
            }
        }

        /// <summary>
        /// The index is row * 7 + column, e.g. 8 gives row 1, column 1, "SR". Rows past 12 return
        /// "". Blank cells return "  ".
        /// </summary>
        public static string GetCode(int index)
        {
            // q is the row and r the column. For example, 20 gives q 2 and r 6, which is "TM".
            int q = index / UK_BLOCK_CODES_COLS;
            int r = 0;
            // For a non-negative index, r is the same as index % 7. The index must not be
            // negative: -1 gives q 0 and r -1, which is outside the array.
            Math.DivRem(index, UK_BLOCK_CODES_COLS, out r);
            // An index of 91 or more gives q of at least 13 and returns "".
            if (q > 12 || r > UK_BLOCK_CODES_COLS - 1)
                return "";
            return UKCODES[q][r];
        }

        /// <summary>
        /// Inverse of GetCode, returning -1 when not found. Searching for "  " matches the first
        /// blank cell, index 6.
        /// </summary>
        public static int GetCodeLoc(string code)
        {
            // The scan is row-major and returns the first match. Only "  " appears more than once
            // in the table.
            for (int ii = 0; ii < UK_BLOCK_CODES_ROWS; ii++)
            {
                for (int jj = 0; jj < UK_BLOCK_CODES_COLS; jj++)
                {
                    if (UKCODES[ii][jj] == code)
                        return ii * UK_BLOCK_CODES_COLS + jj;
                }
            }
            // Returned for any code not in the table, including null and lowercase forms such as
            // "sv", since string equality is ordinal and case-sensitive.
            return -1;
        }

        /// <summary>
        /// Rows are listed from south to north. "  " marks cells with no code.
        /// </summary>
        static string[][] UKCODES =
        {
			new string[] { "SV", "SW", "SX", "SY", "SZ", "TV", "  " },
			new string[] { "SQ", "SR", "SS", "ST", "SU", "TQ", "TR" },
			new string[] { "  ", "SM", "SN", "SO", "SP", "TL", "TM" },
			new string[] { "  ", "  ", "SH", "SJ", "SK", "TF", "TG" },
			new string[] { "  ", "  ", "SC", "SD", "SE", "TA", "TB" },
			new string[] { "  ", "NW", "NX", "NY", "NZ", "  ", "  " },
			new string[] { "NQ", "NR", "NS", "NT", "NU", "  ", "  " },
			new string[] { "NL", "NM", "NN", "NO", "NP", "  ", "  " },
			new string[] { "NF", "NG", "NH", "NJ", "NK", "  ", "  " },
			new string[] { "NA", "NB", "NC", "ND", "NE", "  ", "  " },
			new string[] { "HV", "HW", "HX", "HY", "HZ", "  ", "  " },
			new string[] { "HQ", "HR", "HS", "HT", "HU", "  ", "  " },
			new string[] { "HL", "HM", "HN", "HO", "HP", "  ", "  " }
		};

        /// <summary>
        /// Must equal the number of non-blank cells in UKCODES: 6+7+6+5+5+4+5*7 = 68.
        /// </summary>
        public const int NUMBER_VALID_UK_BLOCK_CODES = 68;
        /// <summary>
        /// These must match the table's shape: 13 rows of 7. GetCode also assumes 12 is the last
        /// row index.
        /// </summary>
        public const int UK_BLOCK_CODES_ROWS = 13;
        public const int UK_BLOCK_CODES_COLS = 7;
    }
}
