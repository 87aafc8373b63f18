/*
 * Adds a text label to a latitude/longitude point, with copy constructors and a reader for
 * comma-separated lines.
 */
#region

using System;

#endregion

namespace ALLATIA.Geo.LatLng
{
	public class LatLongLabelPt : LatLongPt
	{
		public String Label = "";

		public LatLongLabelPt()
		{
		}

		public LatLongLabelPt(Double lata, Double longa, String _label)
			: base(lata, longa)
		{
			Label = _label;
		}

		public LatLongLabelPt(LatLongLabelPt p)
			: base(p)
		{
			Label = p.Label;
		}

		public LatLongLabelPt(LatLongPt p, String label)
			: base(p)
		{
			Label = label;
		}
		public override String ToString()
		{
			return latitude.ToString("####.0#####") + ", " + longitude.ToString("####.0#####") + ", " + Label;
		}

		/// <summary>
		/// Reads longitude, then latitude, then joins any further fields with underscores into
		/// Label. For example, "-123.1,42.5,Main,St" gives the label "Main_St", while a line with
		/// no comma becomes the label alone.
		/// </summary>
		public bool ReadLine(String line)
		{
			var alloK = true;
			var parse = line.Split(',');
			if (parse.Length > 1)
				alloK = (Double.TryParse(parse[0], out longitude) && Double.TryParse(parse[1], out latitude));
			if (!alloK)
				return false;
			if (parse.Length == 1) { Label = parse[0]; return true; }
			if (parse.Length == 2) return alloK;
			Label = parse[2];
			for (var n = 3; n < parse.Length; n++)
				Label = Label + "_" + parse[n];
			return true;
		}
	}
}
