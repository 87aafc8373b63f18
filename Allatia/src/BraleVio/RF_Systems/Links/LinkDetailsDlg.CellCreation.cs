/*
 * Two helpers forward numeric and combo cell settings unchanged to the _dgvLinkDetails grid.
 */
#region Using directives

using System.Collections.Generic;
using System.Windows.Forms;
using SyleRa.Grid_Stuff;


#endregion

namespace BraleVio.RF_Systems.Links
{
	public partial class LinkDetailsDlg : Form {

		void CreateCellNumeric(decimal min, decimal max, int decimalPlaces, List<decimal> vals)
		{
			_dgvLinkDetails.CreateCellNumeric(min, max, decimalPlaces, vals);
		}

		void CreateCellCombo(string[] stringEnumType, object val1, object val2)
		{
			// The two combo values are packed into a list in the order val1 then val2 before being
			// forwarded.
			List<object> data = new List<object>();
			data.Add(val1);
			data.Add(val2);
			_dgvLinkDetails.CreateCellCombo(stringEnumType, data);
		}
	}
}
