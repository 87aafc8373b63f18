/*
 * Holds a longitude/latitude pair, built from a MeterPt or from raw values, that sorts latitude
 * first and acts as a hash key by exact coordinate equality, along with a small edge record
 * joining two integer indices with a signal value.
 */
using System;
using ALLATIA.Core.SmartGrid;
using ALLATIA.Geo.LatLng;
using ALLATIA.Geo;

namespace AMeshModel
{
    public class double_pair : IComparable<double_pair>
    {
        public double lng;
        public double lat;
        public double_pair(MeterPt mp)
        {
            lng = mp.longitude;
            lat = mp.latitude;
        }
        public double_pair(double _lng, double _lat)
        {
            lng = _lng;
            lat = _lat;
        }
        public override string ToString()
        {
            return lng.ToString("########.0#####") + ", " + lat.ToString("########.0#####");
        }
        /// <summary>
        /// Latitude decides the order, and longitude only breaks ties. For example, (5, 1) sorts
        /// before (2, 3) because latitude 1 is less than 3.
        /// </summary>
        public int CompareTo(double_pair thepair)
        {
            if (lat < thepair.lat) return -1;
            if (lat > thepair.lat) return 1;
            if (lng < thepair.lng) return -1;
            if (lng > thepair.lng) return 1;
            return 0;
        }

        public override bool Equals(Object obj)
        {

            //Check for null and type.
            if (obj == null || !(obj is double_pair)) return false;

            double_pair p = (double_pair)obj;

            // Exact floating-point comparison with no tolerance, so coordinates differing in the
            // last bit count as different.
            return (lat == p.lat) && (lng == p.lng);
        }

        public override int GetHashCode()
        {
            // Multiplication binds before XOR, so this is (31 times the latitude hash) XOR the
            // hash of the scaled longitude; pairs that Equals accepts get equal hashes.
            return 31 * lat.GetHashCode() ^ (lng * 2.718281828459045).GetHashCode();
        }
    }

    public struct EdgeP
    {
        public int head;
        public int tail;
        public double signal;
        public EdgeP(int h, int t, double s) { head = h; tail = t; signal = s; }
    }
}
