using System;

using ALLATIA.Geo.LatLng ;

namespace AMeshModel
{
    public class Bearing {

		// radians and degrees
		public static double toRad(double deg) {
			return deg * System.Math.PI / 180.0;
		}
		public static double toDeg(double rad) {
			return rad * 180.0 / System.Math.PI ;
		}

		#region new methods (3/1/2009)
		internal static double getBearing(LatLongPt p1, LatLongPt p2) {
			return getBearing(p1.longitude, p1.latitude, p2.longitude, p2.latitude);
		}
        /// <summary>
        /// returns initial bearing from point 1 to point 2.
        /// </summary>
        internal static double getBearing(double dlon1, double dlat1, double dlon2, double dlat2) {
			double lat1 = toRad(dlat1);
            double lat2 = toRad(dlat2);
            // Both longitudes are negated, so dLon is lon2 - lon1 in ordinary east-positive terms.
            // Example: from (0,0) to (10,0) this gives Atan2(+,0), a bearing of 90.
            double lon1 = -toRad(dlon1);
            double lon2 = -toRad(dlon2);
            double dLon = lon1 - lon2 ;
            double y = System.Math.Sin(dLon) * System.Math.Cos(lat2) ;
            double x = System.Math.Cos(lat1) * System.Math.Sin(lat2) - System.Math.Sin(lat1) * System.Math.Cos(lat2) * System.Math.Cos(dLon) ;
            double b = (double)System.Math.Atan2(y,x) ;
            // Atan2 gives -180..180 degrees; adding 360 and taking the remainder maps this to
            // 0..360, so -90 becomes 270.
            return (((toDeg(b)) + 360) % 360);
        }

		internal static void GetDistanceAndBearing(LatLongPt p1, LatLongPt p2, out double Distance, out double Bearing) {
			getDistanceAndBearing(p1.longitude, p1.latitude, p2.longitude, p2.latitude, out Distance, out Bearing) ;
		}
		internal static void getDistanceAndBearing(double dlon1, double dlat1, double dlon2, double dlat2, out double Distance, out double Bearing) {
			double lat1 = toRad(dlat1);
			double lat2 = toRad(dlat2);
			double lon1 = -toRad(dlon1);
			double lon2 = -toRad(dlon2);
			double dLon = lon1 - lon2 ;
			double dLat = lat1 - lat2 ;
			double a = System.Math.Sin(dLat/2) * System.Math.Sin(dLat/2) +	System.Math.Cos(lat1) * System.Math.Cos(lat2) * System.Math.Sin(dLon/2) * System.Math.Sin(dLon/2) ;
			double c = 2 * System.Math.Atan2(System.Math.Sqrt(a), System.Math.Sqrt(1-a));
			// c is the central angle in radians. Example: with one degree of latitude, c is
			// 0.01745 and the distance is about 111.2 km.
			Distance = c * 6369.6083 ;

			double bearing, y, x ;

            y = System.Math.Sin(dLon) * System.Math.Cos(lat2) ;
            x = System.Math.Cos(lat1) * System.Math.Sin(lat2) - System.Math.Sin(lat1) * System.Math.Cos(lat2) * System.Math.Cos(dLon) ;
            bearing = System.Math.Atan2(y,x) ;
			Bearing = ((toDeg(bearing) + 360) % 360);
		}
           /// <summary>
        /// returns great circle distance in Kms.
        /// </summary>
        internal static double getDistanceGreatCircleHaversine(LatLongPt p1, LatLongPt p2) {
            return getDistanceUsingHaversine(p1.longitude, p1.latitude, p2.longitude, p2.latitude);
        }
		
        /// <summary>
        /// returns great circle distance in Kms.
        /// </summary>
        internal static double getDistanceUsingHaversine(double dlon1, double dlat1, double dlon2, double dlat2) {
			double lat1 = toRad(dlat1);
			double lat2 = toRad(dlat2);
			// Sign does not matter here because dLon is only used squared through its sine.
			double dLon = -toRad(dlon1 - dlon2);
			double dLat = lat1 - lat2 ;
			double sdLat = System.Math.Sin(dLat/2) ;
			double sdLon = System.Math.Sin(dLon/2) ;
			double a = sdLat * sdLat + System.Math.Cos(lat1) * System.Math.Cos(lat2) * sdLon * sdLon  ;
			double c = 2 * System.Math.Atan2(System.Math.Sqrt(a), System.Math.Sqrt(1-a));
            // This radius equals the 6369.6083 used elsewhere, so both haversine methods return
            // the same distance.
            double r = 12739.2166 / 2; // radius of earth in Kms
			return c * r ;
        }
		#endregion new methods


        #region working methods

        #region haversine
        /// <summary>
		/// returns great circle distance in Kms using haversine algorithm.
        /// </summary>
        internal static double getDistance(LatLongPt p1, LatLongPt p2) {
			return getDistance(p1.longitude, p1.latitude, p2.longitude, p2.latitude);
		}

        /// <summary>
		/// returns great circle distance in Kms using haversine algorithm.
        /// </summary>
        internal static double getDistance(double dlon1, double dlat1, double dlon2, double dlat2) {
			double lat1 = toRad(dlat1);
			double lat2 = toRad(dlat2);
			double lon1 = -toRad(dlon1 - dlon2);
			double dLat = lat1 - lat2 ;
			double a = System.Math.Sin(dLat/2) * System.Math.Sin(dLat/2) + 
				System.Math.Cos(lat1) * System.Math.Cos(lat2) * System.Math.Sin(lon1/2) * System.Math.Sin(lon1/2);
			double c = 2 * System.Math.Atan2(System.Math.Sqrt(a), System.Math.Sqrt(1-a));
            return c * 6369.6083; // assume spherical earth
		}
		#endregion haversine

        #region GetEndpoints
		internal static void GetEndpoint(LatLongPt startpt, double distance, double bearing, out LatLongPt endpt) {
			double y, x ;
			// This overload takes latitude first, while the getDistance and getBearing overloads
			// take longitude first.
			GetEndpoint(startpt.latitude, startpt.longitude, distance, bearing, out y, out x) ;
			endpt = new LatLongPt(y, x) ;
		}

		/************************************************************************
		 * given a starting latlong, a distance and an initial bearing compute the
		 * great circle distance traveled (in Kms) and the end point.
		 * see http://www.movable-type.co.uk/scripts/latlong.html 
		 * ported from PostGis/IsoDist code
		 ************************************************************************/
		internal static void GetEndpoint(double lat_start, double long_start, double distance, double bearing, out double lat_end, out double long_end) {
			// Distance is divided by the same 6369.6083 km radius used by getDistance, so feeding
			// a getDistance result back here returns to the same point.
			double angular_distance = distance / 6369.6083;	// great circle distance in radians
			// Takes -90 to 270, but a bearing below -360 stays negative after one add and would
			// never be treated as westward.
			double bear = (bearing + 360) % 360;	// in case bearing < 0
			double B90 = toRad(90);
			double DELTA = 1 - 0.000000000000001;
			double MINUSDELTA = -1 + 0.000000000000001;
			/**************************
			 * convert to radians
			*************************/
			double lat1 = toRad(lat_start);
			double long1 = toRad(long_start);

			//Determine radian latitude
			double CosD = Math.Cos(angular_distance);
			double lat2 = Math.Cos(B90 - lat1);
			double lat3 = Math.Sin(B90 - lat1);
			double lat5 = CosD*lat2 + Math.Sin(angular_distance)*lat3* Math.Cos(toRad(bear)) ;
			/*
			 * clamp to keep the arc cosine defined
			 */
			if (lat5 > DELTA) {
				lat5 = DELTA ;
			}
			else if (lat5 < MINUSDELTA) {
				lat5 = MINUSDELTA ;
			}

			// Atan(x / sqrt(1 - x*x)) is arcsin(x), so B90 minus it is arccos(lat5); the clamp
			// above keeps 1 - x*x above zero so the divisor never reaches zero.
			double arccosLat = B90 - Math.Atan(lat5 / (Math.Sqrt(1 - lat5 * lat5)));	// arctan(x) = pi/2 - arccot(x) and sin(arctan(x)) = x/sqrt(1-x*x)
			lat_end = toDeg(B90 - arccosLat);
			
			//Determine radian longitude
			double lon2 = (CosD - (lat2*Math.Cos(arccosLat)))/(lat3* Math.Sin(arccosLat));	 
			if (lon2 > DELTA) {
				lon2 = DELTA ;
			}
			else if (lon2 < MINUSDELTA) {
				lon2 = MINUSDELTA ;
			}
			// Same identity as above: acrc is arccos(lon2), the longitude change in radians,
			// always between 0 and pi.
			double acrc = B90 - Math.Atan(lon2 / (Math.Sqrt(1 - lon2 * lon2)));

			/*********************
			 * add to longitude in radians of starting lat/long
			 * and convert back to degrees
			 * note a bearing above 180 means westward
			 *********************/
			long_end = toDeg(long1 + acrc);

			// acrc carries no sign, so bearings above 180 take the change westward; 180 itself
			// stays eastward until the next check.
			if (bear > 180) {
				long_end = toDeg(long1 - acrc) ;
			}
			// Due north or south must keep the start longitude; rounding would otherwise leave a
			// tiny nonzero acrc.
			if (bear == 0 || bear == 180) {
				long_end = toDeg(long1);
			}
		}
		
		#endregion get endpoint
        #endregion working methods
    }
}
