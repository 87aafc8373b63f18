/*
 * Small geometry helpers on latitude/longitude pairs. LLPT is a mutable point, and LLSeg and
 * SegSeg each return a point pushed sideways from a segment. Both work in a local frame where
 * longitude differences are multiplied by a caller-supplied cosine.
 */
using System;

namespace BraleVio
{
	public class LLPT
	{
		public const double KM_PER_DEGREE = 111.18;
		public const double DEG_TO_RADIAN = 0.017453292519943295;
		public double lat;
		public double lng;

		public LLPT(double lat1, double lng1)
		{
			lat = lat1;
			lng = lng1;
		}
	}

	public class LLSeg
	{
		private LLPT p1 = new LLPT(0.0, 0.0);
		private LLPT p2 = new LLPT(0.0, 0.0);

		public LLSeg(double lat1, double lng1, double lat2, double lng2)
		{
			p1.lat = lat1;
			p1.lng = lng1;
			p2.lat = lat2;
			p2.lng = lng2;
		}

		/// <summary>
		/// Keeps the caller's LLPT objects by reference, so later changes to them change this
		/// segment.
		/// </summary>
		public LLSeg(LLPT p1, LLPT p2)
		{
			this.p1 = p1;
			this.p2 = p2;
		}

		/// <summary>
		/// Returns the point displaced from p1 perpendicular to p1→p2, to the right of travel for a
		/// positive displacement. For example, with p1 (0,0), p2 (1,0), cosTheta 1 and displacement
		/// 0.5, step is 0.5, giving lat 0 and lng 0.5. A zero-length segment returns a copy of p1,
		/// and cosTheta must be nonzero.
		/// </summary>
		public LLPT getOffsetPt(double displacement, double cosTheta)
		{
			double dLat = p2.lat - p1.lat;
			double dLngScaled = (p2.lng - p1.lng) * cosTheta;
			double lengthSq = dLat * dLat + dLngScaled * dLngScaled;
			double step = 0.0;
			if (lengthSq != 0.0)
			{
				step = displacement / Math.Sqrt(lengthSq);
			}
			double offsetLng = p1.lng + dLat * step / cosTheta;
			double offsetLat = p1.lat - dLngScaled * step;
			return new LLPT(offsetLat, offsetLng);
		}
	}

	public class SegSeg
	{
		private LLPT p1 = new LLPT(0.0, 0.0);

		private LLPT p2 = new LLPT(0.0, 0.0);

		private LLPT p3 = new LLPT(0.0, 0.0);

		public SegSeg(double lat1, double lng1, double lat2, double lng2, double lat3, double lng3)
		{
			p1.lat = lat1;
			p1.lng = lng1;
			p2.lat = lat2;
			p2.lng = lng2;
			p3.lat = lat3;
			p3.lng = lng3;
		}

		public SegSeg(LLPT p1, LLPT p2, LLPT p3)
		{
			this.p1 = p1;
			this.p2 = p2;
			this.p3 = p3;
		}

		/// <summary>
		/// Offsets the middle point p2 perpendicular to the chord p1→p3, with the same direction
		/// rule and zero-length behaviour as LLSeg.getOffsetPt.
		/// </summary>
		public LLPT getOffsetPt(double displacement, double cosTheta)
		{
			double dLat = p3.lat - p1.lat;
			double dLngScaled = (p3.lng - p1.lng) * cosTheta;
			double lengthSq = dLat * dLat + dLngScaled * dLngScaled;
			double step = 0.0;
			if (lengthSq != 0.0)
			{
				step = displacement / Math.Sqrt(lengthSq);
			}
			double offsetLng = p2.lng + dLat * step / cosTheta;
			double offsetLat = p2.lat - dLngScaled * step;
			return new LLPT(offsetLat, offsetLng);
		}
	}

}
