/*
 * Holds one meter's editable fields as a grid row and converts them to and from the SmartGrid
 * MeterPt record. A row is either built from a MeterPt or created with defaults, edited through
 * its properties, and turned back into a new MeterPt by ToMeterPt. Each property setter that
 * accepts a value also sets the inherited ObjectState to Updated, so edited rows can be told apart
 * from loaded ones. The static methods describe the same fields in two forms: grid columns for
 * display, and numbered column mappings for tabular output and for import.
 */
using ALLATIA.Core;
using ALLATIA.Core.Meters;
using SyleRa;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace AMeshModel.Meters
{
    public class GridMeterPt : ALLATIA.Core.ALLATIABaseObject
    {
        private int m_MeterType;
        /// <summary>
        /// These initial values apply only to rows made with the parameterless constructor; the
        /// MeterPt constructor overwrites all ten fields.
        /// </summary>
        private int m_Index = 1;
        private double m_Longitude = -123;
        private double m_Latitude = 44.11666666666667;
        private string m_MeterID = "";
        private double m_MeasuredRSSI = -60;
        private string m_Address = "";
        private string m_ExternalKey = "";
        private string m_Label = "";
        private double m_antenna_height = 1;

        public GridMeterPt()
        {
        }

        /// <summary>
        /// Copies straight into the fields rather than through the setters, so a row loaded this
        /// way keeps its initial ObjectState, and null strings from pt are stored as given because
        /// the null checks live only in the setters.
        /// </summary>
        public GridMeterPt(ALLATIA.Core.SmartGrid.MeterPt pt)
        {
            this.m_Index = pt.meterIndex;
            this.m_Longitude = pt.longitude;
            this.m_Latitude = pt.latitude;
            this.m_MeterID = pt.meterID;
            this.m_MeterType = pt.meterTypeID;
            this.m_MeasuredRSSI = pt.measuredRSSI;
            this.m_Address = pt.AddressField;
            this.m_ExternalKey = pt.UserKey;
            this.m_Label = pt.MeterLabel;
            this.m_antenna_height = pt.Antenna_height;
        }

        /// <summary>
        /// Builds a fresh MeterPt on each call, so changes to the returned object do not flow back
        /// into this row.
        /// </summary>
        public ALLATIA.Core.SmartGrid.MeterPt ToMeterPt()
        {
            ALLATIA.Core.SmartGrid.MeterPt pt = new ALLATIA.Core.SmartGrid.MeterPt();
            pt.meterIndex = this.m_Index;
            pt.longitude = this.m_Longitude;
            pt.latitude = this.m_Latitude;
            pt.meterID = this.m_MeterID;
            // Reads the MeterType property rather than the field; the getter returns the field
            // unchanged, so the result is the same.
            pt.meterTypeID = this.MeterType;
            pt.measuredRSSI = this.m_MeasuredRSSI;
            pt.AddressField = this.m_Address;
            pt.UserKey = this.m_ExternalKey;
            pt.MeterLabel = this.m_Label;
            // Antenna height is narrowed to float here, so a round trip through MeterPt can change
            // it slightly: 1.1 comes back as about 1.10000002 and no longer compares equal to the
            // double 1.1.
            pt.Antenna_height = (float) this.m_antenna_height;
            return pt;
        }

        public int Index
        {
            get
            {
                return this.m_Index;
            }
            set
            {
                this.m_Index = value;
                this.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public double Longitude
        {
            get
            {
                return this.m_Longitude;
            }
            set
            {
                this.m_Longitude = value;
                this.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public double Latitude
        {
            get
            {
                return this.m_Latitude;
            }
            set
            {
                this.m_Latitude = value;
                this.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public string MeterID
        {
            get
            {
                return this.m_MeterID;
            }
            set
            {
                // A null value is ignored. The old string is kept and the row is not marked
                // Updated, so a string property set through this setter never becomes null.
                // Address, ExternalKey and Label follow the same rule.
                if (value == null)
                {
                    return;
                }
                this.m_MeterID = value;
                this.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public int MeterType
        {
            get
            {
                return this.m_MeterType;
            }
            set
            {
                this.m_MeterType = value;
                this.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public double MeasuredRSSI
        {
            get
            {
                return this.m_MeasuredRSSI;
            }
            set
            {
                this.m_MeasuredRSSI = value;
                this.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public string Address
        {
            get
            {
                return this.m_Address;
            }
            set
            {
                if (value == null)
                {
                    return;
                }
                this.m_Address = value;
                this.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public string ExternalKey
        {
            get
            {
                return this.m_ExternalKey;
            }
            set
            {
                if (value == null)
                {
                    return;
                }
                this.m_ExternalKey = value;
                this.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public string Label
        {
            get
            {
                return this.m_Label;
            }
            set
            {
                if (value == null)
                {
                    return;
                }
                this.m_Label = value;
                this.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public double AntennaHeight
        {
            get
            {
                return this.m_antenna_height;
            }
            set
            {
                this.m_antenna_height = value;
                this.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Builds ten grid columns whose display indexes run from 1 to 10 in the order added.
        /// Moving a line changes the on-screen order.
        /// </summary>
        public static List<DataGridViewColumn> GetColumns()
        {
            List<DataGridViewColumn> list = new List<DataGridViewColumn>();
            int displayIndex = 1;
            // In every column the last argument matches the name of a property of this class. A
            // renamed property must be renamed here too.
            list.Add(GridColumnDef.MakeTextBoxColumn("Index", 7, GridColumnDef.ALLATIA_GridColumnDefType.TEXT, true, displayIndex++, true, "Index"));
            // Longitude is limited to -180 to 180 and latitude to -90 to 90, both shown with 5
            // decimals.
            list.Add(GridColumnDef.MakeNumericColumn("Longitude", -180.0, 180.0, 5, 0.01, false, displayIndex++, true, "Longitude"));
            list.Add(GridColumnDef.MakeNumericColumn("Latitude", -90.0, 90.0, 5, 0.01, false, displayIndex++, true, "Latitude"));
            list.Add(GridColumnDef.MakeTextBoxColumn("Meter ID", 100, GridColumnDef.ALLATIA_GridColumnDefType.TEXT, false, displayIndex++, true, "MeterID"));
            list.Add(GridColumnDef.MakeTextBoxColumn("Meter Type", 3, GridColumnDef.ALLATIA_GridColumnDefType.NUMERIC, false, displayIndex++, true, "MeterType"));
            // The lower RSSI bound is negative, so the usual negative signal levels such as the
            // -60 default fit in the range.
            list.Add(GridColumnDef.MakeNumericColumn("Measured RSSI", -3333.33, 99999.0, 5, 0.1, false, displayIndex++, true, "MeasuredRSSI"));
            list.Add(GridColumnDef.MakeTextBoxColumn("Address", 100, GridColumnDef.ALLATIA_GridColumnDefType.TEXT, false, displayIndex++, true, "Address"));
            list.Add(GridColumnDef.MakeTextBoxColumn("External Key", 100, GridColumnDef.ALLATIA_GridColumnDefType.TEXT, false, displayIndex++, true, "ExternalKey"));
            list.Add(GridColumnDef.MakeTextBoxColumn("Label", 100, GridColumnDef.ALLATIA_GridColumnDefType.TEXT, false, displayIndex++, true, "Label"));
            // The lower bound of 0.1 keeps antenna height above zero when it is entered in the
            // grid.
            list.Add(GridColumnDef.MakeNumericColumn("Antenna Height", 0.1, 99999.0, 1, 0.1, false, displayIndex++, true, "AntennaHeight"));
            return list;
        }

        /// <summary>
        /// Lists nine fields numbered 1 to 9 by the pre-increment. ColumnMapping.Column gets the
        /// same number as the entry. Unlike the grid columns, Index is left out and Latitude comes
        /// before Longitude, so the two orders must not be assumed to match.
        /// </summary>
        public static BindingList<ColumnMapping> GetColumnMapping()
        {
            int i = 0;
            BindingList<ColumnMapping> ret = new BindingList<ColumnMapping>();
            // Here the sixth argument is true for all nine entries.
            ret.Add(new ColumnMapping(++i, "Latitude", ColumnMapping.Column(i), "double", "Latitude", true, null));
            ret.Add(new ColumnMapping(++i, "Longitude", ColumnMapping.Column(i), "double", "Longitude", true, null));
            ret.Add(new ColumnMapping(++i, "Meter ID", ColumnMapping.Column(i), "string", "MeterID", true, null));
            ret.Add(new ColumnMapping(++i, "Meter Type", ColumnMapping.Column(i), "string", "MeterType", true, null));
            ret.Add(new ColumnMapping(++i, "Measured RSSI", ColumnMapping.Column(i), "double", "MeasuredRSSI", true, null));
            ret.Add(new ColumnMapping(++i, "Address", ColumnMapping.Column(i), "string", "Address", true, null));
            ret.Add(new ColumnMapping(++i, "External Key", ColumnMapping.Column(i), "string", "ExternalKey", true, null));
            ret.Add(new ColumnMapping(++i, "Label", ColumnMapping.Column(i), "string", "Label", true, null));
            ret.Add(new ColumnMapping(++i, "Antenna Height", ColumnMapping.Column(i), "double", "AntennaHeight", true, null));
            return ret;
        }

        /// <summary>
        /// Has the same nine fields in the same order as GetColumnMapping, but returns a plain List
        /// and passes false as the sixth argument for Latitude and Longitude alone, where
        /// GetColumnMapping passes true for every field.
        /// </summary>
        public static List<ColumnMapping> GetImportColumnMapping()
        {
            List<string> noSelectionList = new List<string>();
            noSelectionList.Add(ColumnMapping.NoColumn);
            int i = 0;
            List<ColumnMapping> Mapping = new List<ColumnMapping>();
            // Latitude and Longitude take numbers 1 and 2, so import sources list coordinates
            // first.
            Mapping.Add(new ColumnMapping(++i, "Latitude", ColumnMapping.Column(i), "double", "Latitude", false, null));
            Mapping.Add(new ColumnMapping(++i, "Longitude", ColumnMapping.Column(i), "double", "Longitude", false, null));
            // From Meter ID on, the sixth argument is true again, matching GetColumnMapping entry
            // for entry.
            Mapping.Add(new ColumnMapping(++i, "Meter ID", ColumnMapping.Column(i), "string", "MeterID", true, null));
            Mapping.Add(new ColumnMapping(++i, "Meter Type", ColumnMapping.Column(i), "string", "MeterType", true, null));
            Mapping.Add(new ColumnMapping(++i, "Measured RSSI", ColumnMapping.Column(i), "double", "MeasuredRSSI", true, null));
            Mapping.Add(new ColumnMapping(++i, "Address", ColumnMapping.Column(i), "string", "Address", true, null));
            Mapping.Add(new ColumnMapping(++i, "External Key", ColumnMapping.Column(i), "string", "ExternalKey", true, null));
            Mapping.Add(new ColumnMapping(++i, "Label", ColumnMapping.Column(i), "string", "Label", true, null));
            Mapping.Add(new ColumnMapping(++i, "Antenna Height", ColumnMapping.Column(i), "double", "AntennaHeight", true, null));
            return Mapping;
        }
    }
}
