using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ALLATIA.Core.Meters;
using ALLATIA.Geo.LatLng;

namespace BraleVio.Databases
{
	/// <summary>
	/// One pole or tower of a pole database: position, overall and mounting heights (m), id and
	/// annual cost. The public properties are the CSV import/export columns.
	/// </summary>
	public class PolePt : LatLongPt
	{
		public PolePt()
		{
			PoleID = "";
		}

		public PolePt(double lat, double lng, double overallHeight, double mountingHeight, string id, double cost)
			: base(lat, lng)
		{
			OverallHeight = overallHeight;
			MountingHeight = mountingHeight;
			PoleID = id;
			Cost = cost;
		}

		public PolePt(LatLngHeightLabelPt pt)
			: base(pt)
		{
			PoleID = pt.label;
		}

		public double Latitude { get { return latitude; } set { latitude = value; } }
		public double Longitude { get { return longitude; } set { longitude = value; } }
		public double OverallHeight { get; set; }
		public double MountingHeight { get; set; }
		public string PoleID { get; set; }
		public double Cost { get; set; }

		/// <summary>
		/// The import/export fields in the order TryGetIndexMap fills its index map: latitude,
		/// longitude, overall height, mounting height, pole id, cost.
		/// </summary>
		public static BindingList<ColumnMapping> GetColumnMapping()
		{
			int i = 0;
			BindingList<ColumnMapping> ret = new BindingList<ColumnMapping>();
			ret.Add(new ColumnMapping(++i, "Latitude", ColumnMapping.Column(i), "double", "Latitude", false, null));
			ret.Add(new ColumnMapping(++i, "Longitude", ColumnMapping.Column(i), "double", "Longitude", false, null));
			ret.Add(new ColumnMapping(++i, "Overall Height", ColumnMapping.Column(i), "double", "OverallHeight", true, null));
			ret.Add(new ColumnMapping(++i, "Mounting Height", ColumnMapping.Column(i), "double", "MountingHeight", true, null));
			ret.Add(new ColumnMapping(++i, "Pole ID", ColumnMapping.Column(i), "string", "PoleID", true, null));
			ret.Add(new ColumnMapping(++i, "Cost", ColumnMapping.Column(i), "double", "Cost", true, null));
			return ret;
		}

		public static List<ColumnMapping> GetDefaultColumnMapping()
		{
			return GetColumnMapping().ToList();
		}
	}
}
