/*
 * Holds a point read from a comma-separated "longitude,latitude,label..." line and writes it back
 * in the same longitude-first order with at most seven decimals. Points sort by latitude, then
 * longitude.
 */
using System;

namespace AMeshModel
{	
	public class LatLongR:IComparable<LatLongR> 
	{
		internal double latitude;
		internal double longitude;
		string label="";
		double toRad=Math.PI/180;
		internal LatLongR(double la,double ln){latitude=la;longitude=ln;}
		internal LatLongR(){}
		internal bool AreAntennaOnTheSameTower(LatLongR sll,double max_long_squared)
	    {
			double delx=latitude-sll.latitude;
			// The longitude difference is scaled by the cosine of this point's latitude, so both
			// axes are in degrees of latitude. At 60° latitude, a 0.002° longitude gap counts as
			// 0.001.
			double dely=(longitude-sll.longitude)*Math.Cos(latitude*toRad);
			return delx*delx+dely*dely<max_long_squared;
	    }
		internal bool ReadPair(string line)
		{ bool okay=false;
		  string[] s12=line.Split(new char[]{','});
		  if (s12.Length>1) {
			  okay=(double.TryParse(s12[0],out longitude)&&double.TryParse(s12[1],out latitude));
		  }
		  if (!okay) return false;
		  if (s12.Length>2) label=s12[2];
		  // Fields after the third are joined to the label with underscores, so "1,2,a,b" gives
		  // the label "a_b".
		  for (int i=3;i<s12.Length;i++) label+="_"+s12[i];
		  return true;
		}
		internal string ToBnaStringNoLabel()
		{
			return string.Format("{0:0.#######}",longitude)+", "+string.Format("{0:0.#######}",latitude);
		}
		internal string ToBnaStringLabel()
		{
		  return string.Format("{0:0.#######}",longitude)+", "+string.Format("{0:0.#######}",latitude)+","+label;
		}
		public int CompareTo(LatLongR sll)
		{ if (latitude>sll.latitude) return 1;
		  if (latitude<sll.latitude) return -1;
		  if (longitude>sll.longitude) return 1;
		  if (longitude<sll.longitude) return -1;
		  return 0;
		}
	}
}
