using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ALLATIA.Core
{
	/// <summary>
	/// One ground-cover entry: a code, a label, height, traffic density, fade standard deviation
	/// and the multipath value.
	/// </summary>
	public class GroundcoverCodeAndLabel
	{
		public int code = 0;
		public String label = "";
		private double height = 0;
		private double traffic_density = 0;
		private double fade_std_dev = 1;
        private int multipath_lambda = 1;  // 1=one side, 2=two sides, 3=three sides, 4=four sides

		public GroundcoverCodeAndLabel()
		{
		}

        /// <summary>
        /// Comma-separated form: code, label, height, density, std dev and an optional multipath
        /// value. A label that contains a comma shifts every field after it.
        /// </summary>
        public bool OlderRead(string s)
        {
            string[] parts = s.Split(',');

            if (parts.Length < 5)
            {
                // read as default - "Built up Urban Area"
                return false;
            }

            // Fields are parsed one after another; a failure clears okay but the fields already
            // parsed keep their new values.
            bool okay = int.TryParse(parts[0], out code);
            label = parts[1].Trim(new char[] { ' ', '\'' });
            okay &= double.TryParse(parts[2], out height);
            okay &= double.TryParse(parts[3], out traffic_density);
            okay &= double.TryParse(parts[4], out fade_std_dev);
            if (parts.Length > 5)
            {
                okay &= int.TryParse(parts[5], out multipath_lambda);
            }

            return okay;
        }

        /// <summary>
        /// Quote-delimited form as written by ToString: code, 'label', then the numbers. Splitting
        /// on the quote lets the label contain commas but not quotes.
        /// </summary>
        public bool Read(string s)
        {
            string[] parts = s.Split('\'');

            if (parts.Length < 3)
            {
                // read as default - "Built up Urban Area"
                return false;
            }

            // needed trim() for Mono as trailing spaces kill the parsing, the Windows version must have worked because the default code is "0 " with trailing space
            string first = parts[0].Trim(new char[]{' ', ','});
            bool okay = int.TryParse(first, out code);
            label = parts[1].Trim(new char[] { ' ', '\'' });

            // Strips the commas on either side before splitting, so ", 3.0 , 1.0 , 2.0 , 1" gives
            // four fields; the parses tolerate the spaces that remain.
            string[] nums = parts[2].Trim(new char[] { ',' }).Split(',');

            if (nums.Length < 3)
            {
                // read as default - "Built up Urban Area"
                return false;
            }

            okay &= double.TryParse(nums[0], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out height);
            okay &= double.TryParse(nums[1], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out traffic_density);
            okay &= double.TryParse(nums[2], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out fade_std_dev);
            if (nums.Length > 3)
            {
                okay &= int.TryParse(nums[3], out multipath_lambda);
            }

            return okay;
        }

		public override string ToString()
		{
			// Numbers are written with invariant culture so the decimal point is never a comma
			// that would break the split; Read parses them with invariant culture as well.
			return code.ToString() + ", '" + label + "', " + height.ToString("F1", System.Globalization.CultureInfo.InvariantCulture) + " , " + traffic_density.ToString("F1", System.Globalization.CultureInfo.InvariantCulture) + " , " + fade_std_dev.ToString("F1", System.Globalization.CultureInfo.InvariantCulture) + " , " + multipath_lambda;
		}
	}

	/// <summary>
	/// Holds one frequency with its table of dB values keyed by ground-cover code.
	/// </summary>
	public class AttenuationDictionary
	{
		public double frequency;
		public Dictionary<int, double> theDictionary;

		public AttenuationDictionary(double f)
		{
			frequency = f;
			theDictionary = new Dictionary<int, double>();
		}
	}

	public class AttenuationInfo
	{
		private bool _bUse = false;
		private string _Code = "0";
		private string _Name = "";
		private double _dB = 0;

		public AttenuationInfo(bool bUse, String code, String name, double db)
		{
			_bUse = bUse;
			_Code = code;
			_Name = name;
			_dB = db;
		}



		public bool Use
		{
			get { return _bUse; }
			set { _bUse = value; }
		}

		public string Code
		{
			get { return _Code; }
			set { _Code = value; }
		}

		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}

		public double dB
		{
			get { return _dB; }
			set { _dB = value; }
		}
	}

	/// <summary>
	/// A BindingList, so grids bound to it pick up rows that are added or removed.
	/// </summary>
	public class AttenuationList : BindingList<AttenuationInfo>
	{
		public AttenuationList():base()
		{
		}
	}
}
