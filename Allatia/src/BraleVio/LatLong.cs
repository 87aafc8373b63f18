/*
 * Stores a point as a longitude/latitude pair and, separately, as a screen x/y pair, and turns
 * these into text and back. Each constructor fills only one of the two pairs, so the other pair
 * stays at 0 unless a later call sets it. set parses longitude and latitude from text, and
 * toString joins both pairs.
 */
using System;
using System.Linq;
using System.Globalization;

namespace BraleVio
{
    public class LatLong
    {
        public double longitude_;
        public double latitude_;
        public double screen_x_;
        public double screen_y_;
        public static void main(string[] args)
        {

        }
        public LatLong()
        {
            longitude_ = 0.0;
            latitude_ = 0.0;
        }
        public LatLong(double longitude, double latitude)
        {
            longitude_ = longitude;
            latitude_ = latitude;
        }
        public LatLong(string s)
        {
            set(s);
        }
        /// <summary>
        /// Sets only the screen pair; longitude and latitude stay at their default of 0.
        /// </summary>
        public LatLong(int xx, int yy)
        {
            screen_x_ = xx;
            screen_y_ = yy;
        }
        /// <summary>
        /// accept two formats: 118.34, 31.45 and 118.34  31.45
        /// </summary>
        public bool set(String s)
        {
            String a = "";
            String b = "";
            // Commas take priority: for "118.34, 31.45" the split is on commas only, and trimming
            // removes the space before 31.45.
            if (s.Contains(","))
            {
                String[] v = s.Split(',');
                foreach (String t in v)
                {
                    String ts = t.Trim();
                    if (ts.Length == 0)
                        continue;
                    // The first non-empty token goes to a, and every later token overwrites b, so
                    // "1, 2, 3" gives longitude 1 and latitude 3.
                    if (a.Length == 0)
                        a = ts;
                    else
                        b = ts;
                }
            }
            else
            {
                String[] v = s.Split(' ');
                foreach (String t in v)
                {
                    String ts = t.Trim();
                    if (ts.Length == 0)
                        continue;
                    if (a.Length == 0)
                        a = ts;
                    else
                        b = ts;
                }
            }

            // Fewer than two tokens, as in "118.34" or "", returns false and leaves the fields
            // unchanged.
            if (!(a.Length == 0 || b.Length == 0))
            {
                // double.Parse uses the invariant culture and throws on a non-numeric token, so "abc
                // 31.45" raises an exception instead of returning false.
                longitude_ = double.Parse(a.Trim(), CultureInfo.InvariantCulture);
                latitude_ = double.Parse(b.Trim(), CultureInfo.InvariantCulture);
                return true;
            }
            else
                return false;
        }
        public String toString()
        {
            return Int2Str() + "; " + Double2Str();
        }
        public String Int2Str()
        {
            // Concatenation formats these doubles with the current culture, while Double2Str uses
            // the invariant culture.
            return (screen_x_ + ", " + screen_y_);
        }
        public String Double2Str()
        {
            return (longitude_.ToString(CultureInfo.InvariantCulture) + ", " + latitude_.ToString(CultureInfo.InvariantCulture));
        }
        public void setInt(double xx, double yy)
        {
            screen_x_ = xx;
            screen_y_ = yy;
        }

    }

}
