/*
 * Wraps an installed meter point as an editable grid row. The copy constructor takes parent, hop
 * count, router name and status from an InstalledMeterPt, on top of what the base constructor
 * copies. ToInstalledMeterPt builds a new InstalledMeterPt from the row's values, and GetColumns
 * extends the base column set with four more. Each property setter sets ObjectState to Updated.
 */
using ALLATIA.Core;
using ALLATIA.Core.SmartGrid;
using ALLATIA.Geo.LatLng;
using SyleRa;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AMeshModel.Meters
{
    public class GridInstalledMeterPt : GridMeterPt
    {
        private string m_ParentID = "";
        /// <summary>
        /// Hops starts at -1 until a source point or a setter supplies a value.
        /// </summary>
        private int m_Hops = -1;
        private string m_RouterID = "";
        private MeterStatus m_Status;

        public GridInstalledMeterPt()
        {
        }

        /// <summary>
        /// Fields are written directly instead of through the setters, so this copy does not itself
        /// set ObjectState to Updated.
        /// </summary>
        public GridInstalledMeterPt(InstalledMeterPt pt)
            : base(pt)
        {
            m_ParentID = pt.ParentID;
            m_Hops = pt.Hops;
            // The point's TxName is held as RouterID and is written back to TxName in
            // ToInstalledMeterPt.
            m_RouterID = pt.TxName;
            m_Status = pt.Status;
        }

        public InstalledMeterPt ToInstalledMeterPt()
        {
            InstalledMeterPt imeter = new InstalledMeterPt()
            {
                meterIndex = Index,
                longitude = Longitude,
                latitude = Latitude,
                meterID = MeterID,
                meterTypeID = MeterType,
                measuredRSSI = MeasuredRSSI,
                AddressField = Address,
                UserKey = ExternalKey,
                MeterLabel = Label,
                Antenna_height = (float)AntennaHeight,
                TxName = RouterID,
                ParentID = ParentID,
                Status = Status
            };

            return imeter;
        }

        // ********************************
        // Public Properties
        // ********************************

        //-----------------------------------
        // ParentID - ignored if null
        //-----------------------------------
        public string ParentID
        {
            get { return m_ParentID; }
            // A null is dropped silently: the old value stays and ObjectState is left as it was.
            // Any non-null assignment, even of an equal value, marks the row Updated.
            set { if (value != null) { m_ParentID = value; ObjectState = ObjectStateType.Updated; } }
        } // ParentID

        public int Hops
        {
            get { return m_Hops; }
            set { m_Hops = value; ObjectState = ObjectStateType.Updated; }
        } // Hops

        public string RouterID
        {
            get { return m_RouterID; }
            set { if (value != null) { m_RouterID = value; ObjectState = ObjectStateType.Updated; } }
        } // RouterID

        public MeterStatus Status
        {
            get { return m_Status; }
            set { m_Status = value; ObjectState = ObjectStateType.Updated; }
        } // Status


        public static List<DataGridViewColumn> GetColumns()
        {
            List<DataGridViewColumn> columns = GridMeterPt.GetColumns();

            // Numbering continues from the base list's count, so the new columns follow the base
            // ones. If the base returns 9 columns, Parent ID gets 9, Hops 10, Router ID 11 and
            // Status 12.
            int columnIndex = columns.Count;
            columns.Add(GridColumnDef.MakeTextBoxColumn("Parent ID", 100, GridColumnDef.ALLATIA_GridColumnDefType.TEXT,
                false, columnIndex++, true, "ParentID"));
            columns.Add(GridColumnDef.MakeTextBoxColumn("Hops", 10, GridColumnDef.ALLATIA_GridColumnDefType.NUMERIC,
                true, columnIndex++, true, "Hops"));
            columns.Add(GridColumnDef.MakeTextBoxColumn("Router ID", 10, GridColumnDef.ALLATIA_GridColumnDefType.TEXT,
                true, columnIndex++, true, "RouterID"));
            columns.Add(GridColumnDef.MakeTextBoxColumn("Status", 100, GridColumnDef.ALLATIA_GridColumnDefType.TEXT,
                true, columnIndex++, true, "Status"));

            return columns;
        }
    } // GridInstalledMeterPt
}
