/*
 * Builds a meter row that carries simulated routing results next to the editable meter fields,
 * filled from a ResultReportPt in one constructor pass. The base constructor fills the meter
 * fields first, then this class copies the result fields, and every property setter after that
 * marks the row Updated. The static helpers always build the base list first and then append the
 * result entries, so their positions depend on the base count. GetColumns, GetOutputColumnNames
 * and GetColumnMapping list the same fourteen result properties in the same order, and that order
 * must stay in step across all three.
 */
using ALLATIA.Core.SmartGrid;
using SyleRa;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace AMeshModel.Meters
{
    /// <summary>
    /// Meter row extended with simulated routing results. The base fields are filled from the
    /// report point, which the base constructor accepts as a MeterPt.
    /// </summary>
    public class GridMeterResultPt : GridMeterPt
    {
        /// <summary>
        /// ParentID and RouterID start as empty strings, so a row made with the parameterless
        /// constructor returns "" for them; numeric and bool result fields start at 0 and false.
        /// </summary>
        private string m_ParentID = "";
        private int m_ParentIndex;
        private int m_Hops;
        private bool m_IsInstalled;
        private string m_RouterID = "";
        private int m_RouterIndex;
        private double m_WorstLinkRSSI;
        private double m_Traffic;
        private int m_NumberOfServers;
        private int m_NumberOfCuts;
        private bool m_IsACut;
        private double m_Rssi;
        private int m_DownstreamMeters;
        private int m_FailureMode;

        /// <summary>
        /// Leaves every result field at its default, while the meter fields keep the GridMeterPt
        /// defaults such as longitude -123 and RSSI -60.
        /// </summary>
        public GridMeterResultPt()
        {
        }

        /// <summary>
        /// base(pt) runs before this body, so the meter fields are already set when the result
        /// fields are copied; the copy uses the fields directly and does not go through the
        /// setters.
        /// </summary>
        public GridMeterResultPt(ResultReportPt pt) : base(pt)
        {
            this.m_ParentIndex = pt.parentIndex;
            // Assigned without the null check the ParentID setter applies, so this field can hold
            // null after construction.
            this.m_ParentID = pt.parentID;
            this.m_Hops = pt.hops;
            this.m_IsInstalled = pt.isInstalled;
            this.m_RouterIndex = pt.txIndex;
            // The report's transmitter name is assigned straight to the field, so a null here also
            // reaches RouterID unchecked.
            this.m_RouterID = pt.txName;
            // Source field names differ from the property names: WorstSignal maps to
            // WorstLinkRSSI, txIndex and txName map to the router fields, and RSSI maps to Rssi,
            // shown as Last Link RSSI.
            this.m_WorstLinkRSSI = pt.WorstSignal;
            this.m_Traffic = pt.traffic;
            this.m_NumberOfServers = pt.numberOfServers;
            this.m_NumberOfCuts = pt.numberOfCuts;
            this.m_IsACut = pt.isACut;
            // This is the report's RSSI value, kept apart from the measured RSSI held in the base
            // class; the two are never compared or merged here.
            this.m_Rssi = pt.RSSI;
            this.m_DownstreamMeters = pt.downstream_meters;
            // Failure mode is copied as a raw int; nothing in this class checks or names its
            // values.
            this.m_FailureMode = pt.failureMode;
        }

        public int ParentIndex
        {
            get
            {
                return this.m_ParentIndex;
            }
            set
            {
                this.m_ParentIndex = value;
                // Every assignment marks the row Updated, even one that writes back the same
                // value, so a grid refresh that rewrites the cells also flags the row.
                this.ObjectState = ALLATIA.Core.ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public string ParentID
        {
            get
            {
                return this.m_ParentID;
            }
            set
            {
                // A null value returns early, leaving both the old ID and the object state as they
                // were.
                if (value == null)
                {
                    return;
                }
                this.m_ParentID = value;
                this.ObjectState = ALLATIA.Core.ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public int Hops
        {
            get
            {
                return this.m_Hops;
            }
            set
            {
                this.m_Hops = value;
                this.ObjectState = ALLATIA.Core.ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public bool IsInstalled
        {
            get
            {
                return this.m_IsInstalled;
            }
            set
            {
                this.m_IsInstalled = value;
                this.ObjectState = ALLATIA.Core.ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public int RouterIndex
        {
            get
            {
                return this.m_RouterIndex;
            }
            set
            {
                this.m_RouterIndex = value;
                this.ObjectState = ALLATIA.Core.ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public string RouterID
        {
            get
            {
                return this.m_RouterID;
            }
            set
            {
                if (value == null)
                {
                    return;
                }
                this.m_RouterID = value;
                this.ObjectState = ALLATIA.Core.ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public double WorstLinkRSSI
        {
            get
            {
                return this.m_WorstLinkRSSI;
            }
            set
            {
                this.m_WorstLinkRSSI = value;
                this.ObjectState = ALLATIA.Core.ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public double Traffic
        {
            get
            {
                return this.m_Traffic;
            }
            set
            {
                this.m_Traffic = value;
                this.ObjectState = ALLATIA.Core.ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public int NumberOfServers
        {
            get
            {
                return this.m_NumberOfServers;
            }
            set
            {
                this.m_NumberOfServers = value;
                this.ObjectState = ALLATIA.Core.ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public int NumberOfCuts
        {
            get
            {
                return this.m_NumberOfCuts;
            }
            set
            {
                this.m_NumberOfCuts = value;
                this.ObjectState = ALLATIA.Core.ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public bool IsACut
        {
            get
            {
                return this.m_IsACut;
            }
            set
            {
                this.m_IsACut = value;
                this.ObjectState = ALLATIA.Core.ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public double Rssi
        {
            get
            {
                return this.m_Rssi;
            }
            set
            {
                this.m_Rssi = value;
                this.ObjectState = ALLATIA.Core.ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public int DownstreamMeters
        {
            get
            {
                return this.m_DownstreamMeters;
            }
            set
            {
                this.m_DownstreamMeters = value;
                this.ObjectState = ALLATIA.Core.ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public int FailureMode
        {
            get
            {
                return this.m_FailureMode;
            }
            set
            {
                this.m_FailureMode = value;
                this.ObjectState = ALLATIA.Core.ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Base meter columns followed by the result columns, all read-only. The result columns
        /// start out hidden except Is Installed.
        /// </summary>
        public static List<DataGridViewColumn> GetColumns()
        {
            // The base method returns ten editable columns, and the result columns are added after
            // them in this same list.
            List<DataGridViewColumn> list = GridMeterPt.GetColumns();
            // Kept as the index of the first result column, so the hiding loop below touches only
            // the appended columns and leaves the base columns visible.
            int fieldStart = list.Count;
            // Display index continues from the base count, which is 10 here, while the base starts
            // at 1. The first result column therefore reuses display index 10, the same as Antenna
            // Height.
            int displayIndex = fieldStart;
            // With displayIndex starting at 10, the fourteen result columns take display indexes
            // 10 through 23, so Parent Index gets 10 and Failure mode gets 23.
            list.Add(GridColumnDef.MakeTextBoxColumn("Parent Index", 10, GridColumnDef.ALLATIA_GridColumnDefType.NUMERIC, true, displayIndex++, true, "ParentIndex"));
            list.Add(GridColumnDef.MakeTextBoxColumn("Parent ID", 100, GridColumnDef.ALLATIA_GridColumnDefType.TEXT, true, displayIndex++, true, "ParentID"));
            list.Add(GridColumnDef.MakeTextBoxColumn("Hops", 10, GridColumnDef.ALLATIA_GridColumnDefType.NUMERIC, true, displayIndex++, true, "Hops"));
            // A check box column bound to the bool IsInstalled. It is the only result column the
            // loop below leaves visible.
            list.Add(GridColumnDef.MakeCheckBoxColumn("Is Installed", true, true, displayIndex++, true, "IsInstalled"));
            list.Add(GridColumnDef.MakeTextBoxColumn("Router Index", 3, GridColumnDef.ALLATIA_GridColumnDefType.NUMERIC, true, displayIndex++, true, "RouterIndex"));
            // Router ID gets width 10, while Parent ID gets 100, though both hold text IDs.
            list.Add(GridColumnDef.MakeTextBoxColumn("Router ID", 10, GridColumnDef.ALLATIA_GridColumnDefType.TEXT, true, displayIndex++, true, "RouterID"));
            list.Add(GridColumnDef.MakeTextBoxColumn("Worst Link RSSI", 6, GridColumnDef.ALLATIA_GridColumnDefType.NUMERIC, true, displayIndex++, true, "WorstLinkRSSI"));
            list.Add(GridColumnDef.MakeTextBoxColumn("Traffic", 4, GridColumnDef.ALLATIA_GridColumnDefType.NUMERIC, true, displayIndex++, true, "Traffic"));
            list.Add(GridColumnDef.MakeTextBoxColumn("Number of Servers", 3, GridColumnDef.ALLATIA_GridColumnDefType.NUMERIC, true, displayIndex++, true, "NumberOfServers"));
            list.Add(GridColumnDef.MakeTextBoxColumn("Number of Cuts", 3, GridColumnDef.ALLATIA_GridColumnDefType.NUMERIC, true, displayIndex++, true, "NumberOfCuts"));
            // The fifth argument is false only for Is a Cut, while every other column passes true.
            list.Add(GridColumnDef.MakeCheckBoxColumn("Is a Cut", true, true, displayIndex++, false, "IsACut"));
            // Bound to the Rssi property, so the header text and the property name differ here.
            list.Add(GridColumnDef.MakeTextBoxColumn("Last Link RSSI", 6, GridColumnDef.ALLATIA_GridColumnDefType.NUMERIC, true, displayIndex++, true, "Rssi"));
            list.Add(GridColumnDef.MakeTextBoxColumn("Number Downstream Meters", 4, GridColumnDef.ALLATIA_GridColumnDefType.NUMERIC, true, displayIndex++, true, "DownstreamMeters"));
            list.Add(GridColumnDef.MakeTextBoxColumn("Failure mode", 4, GridColumnDef.ALLATIA_GridColumnDefType.NUMERIC, true, displayIndex++, true, "FailureMode"));
            //Make all newly added columns be hidden
            for (int i = fieldStart; i < list.Count; i++)
            {
                // Runs from index 10 to 23 for the standard base list; if base columns are added,
                // fieldStart moves with them and the loop still covers only the result columns.
                DataGridViewColumn elem = list[i];
                // Compares against the column Name, which must equal the property name for Is
                // Installed to stay visible; this depends on how MakeCheckBoxColumn sets Name.
                if (elem.Name != @"IsInstalled")
                    elem.Visible = false;
            }
            // The returned list holds the base columns in their original state, then the result
            // columns, most of them hidden until the caller makes them visible.
            return list;
        }

        /// <summary>
        /// Property names of the result fields only, in the same order as the columns added in
        /// GetColumns; base meter fields are not included.
        /// </summary>
        public static List<string> GetOutputColumnNames()
        {
            // Names must match the property names exactly and follow the order of the GetColumns
            // additions; adding a result property means adding it in all three places.
            return new string[]
            {
                "ParentIndex",
                "ParentID",
                "Hops",
                "IsInstalled",
                "RouterIndex",
                "RouterID",
                "WorstLinkRSSI",
                "Traffic",
                "NumberOfServers",
                "NumberOfCuts",
                "IsACut",
                "Rssi",
                "DownstreamMeters",
                "FailureMode"
            }.ToList();
        }

        /// <summary>
        /// Extends the base mapping, so numbering continues from the base count: Parent Index gets
        /// position 10 and Failure mode 23. Every result field is declared as a string, whatever
        /// its property type.
        /// </summary>
        public static BindingList<ALLATIA.Core.Meters.ColumnMapping> GetColumnMapping()
        {
            // The base mapping holds nine entries, Latitude through Antenna Height, numbered 1 to
            // 9, and Index is left out.
            BindingList<ALLATIA.Core.Meters.ColumnMapping> ret = GridMeterPt.GetColumnMapping();

            // fieldStart is 9 here, and i starts there, so the first pre-increment gives Parent
            // Index position 10 with no gap after Antenna Height.
            int fieldStart = ret.Count;
            int i = fieldStart;
            // ColumnMapping.Column(i) is called after the increment in the same expression, so the
            // position number and the column argument use the same value, 10 for this entry.
            ret.Add(new ALLATIA.Core.Meters.ColumnMapping(++i, "Parent Index", ALLATIA.Core.Meters.ColumnMapping.Column(i), "string", "ParentIndex", true, null));
            ret.Add(new ALLATIA.Core.Meters.ColumnMapping(++i, "Parent ID", ALLATIA.Core.Meters.ColumnMapping.Column(i), "string", "ParentID", true, null));
            ret.Add(new ALLATIA.Core.Meters.ColumnMapping(++i, "Hops", ALLATIA.Core.Meters.ColumnMapping.Column(i), "string", "Hops", true, null));
            ret.Add(new ALLATIA.Core.Meters.ColumnMapping(++i, "Is Installed", ALLATIA.Core.Meters.ColumnMapping.Column(i), "string", "IsInstalled", true, null));
            ret.Add(new ALLATIA.Core.Meters.ColumnMapping(++i, "Router Index", ALLATIA.Core.Meters.ColumnMapping.Column(i), "string", "RouterIndex", true, null));
            ret.Add(new ALLATIA.Core.Meters.ColumnMapping(++i, "Router ID", ALLATIA.Core.Meters.ColumnMapping.Column(i), "string", "RouterID", true, null));
            ret.Add(new ALLATIA.Core.Meters.ColumnMapping(++i, "Worst Link RSSI", ALLATIA.Core.Meters.ColumnMapping.Column(i), "string", "WorstLinkRSSI", true, null));
            ret.Add(new ALLATIA.Core.Meters.ColumnMapping(++i, "Traffic", ALLATIA.Core.Meters.ColumnMapping.Column(i), "string", "Traffic", true, null));
            ret.Add(new ALLATIA.Core.Meters.ColumnMapping(++i, "Number of Servers", ALLATIA.Core.Meters.ColumnMapping.Column(i), "string", "NumberOfServers", true, null));
            ret.Add(new ALLATIA.Core.Meters.ColumnMapping(++i, "Number of Cuts", ALLATIA.Core.Meters.ColumnMapping.Column(i), "string", "NumberOfCuts", true, null));
            // Is a Cut uses true for the sixth argument here, although its grid column passed
            // false for the fifth argument in GetColumns.
            ret.Add(new ALLATIA.Core.Meters.ColumnMapping(++i, "Is a Cut", ALLATIA.Core.Meters.ColumnMapping.Column(i), "string", "IsACut", true, null));
            ret.Add(new ALLATIA.Core.Meters.ColumnMapping(++i, "Last Link RSSI", ALLATIA.Core.Meters.ColumnMapping.Column(i), "string", "Rssi", true, null));
            ret.Add(new ALLATIA.Core.Meters.ColumnMapping(++i, "Number Downstream Meters", ALLATIA.Core.Meters.ColumnMapping.Column(i), "string", "DownstreamMeters", true, null));
            // Failure mode is the fourteenth result entry, at position 23, the last in the list.
            ret.Add(new ALLATIA.Core.Meters.ColumnMapping(++i, "Failure mode", ALLATIA.Core.Meters.ColumnMapping.Column(i), "string", "FailureMode", true, null));
            // Returns the same BindingList the base method created, now holding 23 entries, so a
            // caller gets the meter and result mappings together in one list.
            return ret;
        }
    }
}
