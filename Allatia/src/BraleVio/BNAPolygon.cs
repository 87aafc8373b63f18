/*
 * Plain holder pairing a polygon's header strings with its point list and a flag for whether it is
 * closed.
 */
using ALLATIA.Geo.LatLng;
using System.Collections.Generic;

namespace BraleVio
{
	public class BNAPolygon
	{
		public List<LatLongPt> pts;
		public List<string> header;
		public bool closed;
		public BNAPolygon(List<string> _header, List<LatLongPt> _pts, bool _closed)
		{
			this.header = _header;
			this.pts = _pts;
			this.closed = _closed;
		}
	}
	
}
