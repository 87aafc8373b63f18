/*
 * Extends a result meter row with a pick distance that is editable and shown as one extra grid
 * column after the base class's columns.
 */
using ALLATIA.Core.SmartGrid;
using ALLATIA.Geo.LatLng;
using SyleRa;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AMeshModel.Meters
{
    public class GridMeterPickPt : GridMeterResultPt
    {
        private double m_PickDistance;

        public double PickDistance
        {
            get
            {
                return this.m_PickDistance;
            }
            set
            {
                // As in the other setters of these meter rows, storing a value always marks the
                // row Updated, even when the value is unchanged.
                this.m_PickDistance = value;
                this.ObjectState = ALLATIA.Core.ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public GridMeterPickPt(ResultReportPt pt, double pickDistance) : base(pt)
        {
            // The field is set directly, so a new row is not flagged Updated.
            this.m_PickDistance = pickDistance;
        }

        public static List<DataGridViewColumn> GetColumns()
        {
            List<DataGridViewColumn> list = GridMeterResultPt.GetColumns();
            // The new column's display index is the count of base columns, so its position moves
            // if the base list grows.
            int num = list.Count;
            list.Add(GridColumnDef.MakeNumericColumn("Pick Distance", 0.0, 99999.0, 0, 0.1, true, num, true, "PickDistance"));
            return list;
        }
    }
}
