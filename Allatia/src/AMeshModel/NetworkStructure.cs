using System.Collections.Generic;
using System.Windows.Forms;


namespace AMeshModel

{
	public class MarginAndRadius
	{
		/// <summary>
		/// The 0.5 initializer never survives construction: both constructors overwrite it, so a
		/// default instance gets 1.0.
		/// </summary>
		public double max_hop_distance = 0.5;
		public double threshold_drop;
		public bool is_running;


		/// <summary>
		/// Default run settings are a 1.0 hop distance, no drop threshold, and not running.
		/// </summary>
		public MarginAndRadius()
		{
			max_hop_distance = 1.0;
			threshold_drop = 0.0;
			is_running = false;
		}


		public MarginAndRadius(double max_distance)
		{
			max_hop_distance = max_distance;
			threshold_drop = 0.0;
			is_running = false;
		}
	}


	public class BaseRepeater
	{
		/// <summary>
		/// The baseID and the raw_id for the matching base are the same. 
		/// This is the old repater number, prior to separation of meters and repeaters,
		/// Should be changed to base_id for clarity. 
		/// </summary>
		public int baseID;
		public bool isInMetersFile;
		public bool active = true;  // activated by having mesh tower, or being a meter. Otherwise inactive.
		public bool can_mesh = true;  // default is true.  can only change if it is a tower, because they have two antennas.
		public bool locked;  // if locked, cannot be routed through, even by repeaters. if meter, must be false.
		public int baseRepeater_id;
		public int meter_id;  // id of corresponding meter. this number is base one.
		public int raw_id;
		public int edge_id;
		public double latitude;
		public double longitude;
		public int parentBase_id;
		public string label = "";
		public List<int> connections = new List<int>();


		public BaseRepeater()
		{
		}

		/// <summary>
		/// parentBase_id, locked and connections keep their defaults here and must be set
		/// afterwards.
		/// </summary>
		public BaseRepeater(int _baseID, int mID, int rawID, int edgeID, bool isaMeter, double lat, double lon, string _label)
		{
			baseID = _baseID;
			meter_id = mID;
			raw_id = rawID;
			edge_id = edgeID;
			isInMetersFile = isaMeter;
			label = _label;
			latitude = lat;
			longitude = lon;
		} // ends constructor


		/// <summary>
		/// Builds a one-line summary; a meter shows its meter_id, anything else shows its label.
		/// </summary>
		internal string ToDisplayString()
		{
			string sp = " ";

			string s = "Baseid:" + baseID.ToString() + sp;
			s += locked ? "Locked " : "unLock ";
			s += isInMetersFile ? "meterID=" + meter_id.ToString() : "Opt_rep =" + label;
			// The space after parentBase_id plus the leading sp on the next line give a double
			// space before the active text.
			s += sp + "parent id" + parentBase_id.ToString() + sp;
			s += sp + (active ? " isActive " : "not active");
			s += sp + (can_mesh ? "meshing " : "chaining");

			return s;
		}
	}
}
