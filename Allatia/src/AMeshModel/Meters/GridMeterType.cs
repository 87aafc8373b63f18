/*
 * Holds the radio and data-rate settings of one meter type as an editable object. Its defaults
 * describe a 900 MHz, 20 dBm type, and the second constructor replaces every field with a
 * MeterType's values. Each property setter records a change by setting ObjectState to Updated.
 * GetColumns supplies twelve grid column definitions, and each definition passes the matching
 * property's name as its last argument, so a grid can show and edit the same twelve values.
 */
using ALLATIA.Core;
using ALLATIA.Core.SmartGrid;
using SyleRa;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AMeshModel.Meters
{
    public class GridMeterType : ALLATIABaseObject
    {
        /// <summary>
        /// typeID has no initializer, so it stays 0 until it is set or copied from a MeterType.
        /// </summary>
        private int typeID;
        private string description = "";
        private double frequency = 900; // Frequency - in MHz;
        private double txPower = 20; // Power - in dBm	20 dBm =100 mW;
        /// <summary>
        /// Against the default 20 dBm transmit power, this threshold leaves a 110 dB gap. -90 dBm
        /// is 10^-9 mW, or 10^-12 W.
        /// </summary>
        private double rxThreshold = -90; // Rx Threshold - measured in dBm
        private double antennaHeight = 0;// Antenna Height - measured in m
        private double antennaGain = 3; // Antenna Gain - measured in dBi
        private double antennaLocationLoss = 24; // Antenna Losses - measured in dB
        private double nominalDataRate = 1;// Data Rate Nominal - measured in kBPS
        private double maximumDataRate = 1000;// Data Rate Maximum - measured in kBPS
        /// <summary>
        /// Kept on a 0 to 100 scale rather than as a fraction, so the default of 100 corresponds to
        /// 1.0.
        /// </summary>
        private double creationPercentage = 100; // percentage of this type of meter which are created
        /// <summary>
        /// Defaults to -1. The Fan Out column in GetColumns also passes -1 as its first numeric
        /// argument.
        /// </summary>
        private int fanOut = -1;

        // ********************************
        // GridMeterType Creation
        // ********************************

        public GridMeterType()
        {
        }

        /// <summary>
        /// All twelve fields are overwritten from mt, so none of the initializer defaults survive.
        /// The fields are assigned directly, so ObjectState is never set to Updated here. A null mt
        /// throws NullReferenceException on the first member access.
        /// </summary>
        public GridMeterType(MeterType mt)
        {
            typeID = mt.meterTypeID;
            description = mt.description;
            frequency = mt.Frequency;
            txPower = mt.tx_power;
            rxThreshold = mt.rx_threshold;
            antennaHeight = mt.antenna_height;
            antennaGain = mt.antenna_gain;
            antennaLocationLoss = mt.antenna_location_loss;
            nominalDataRate = mt.nominal_data_rate;
            maximumDataRate = mt.maximum_data_rate;
            creationPercentage = mt.creationPercentage;
            fanOut = mt.fan_out;
        }

        // ********************************
        // Public Properties
        // ********************************

        //-----------------------------------
        // TypeID
        //-----------------------------------
        public int TypeID
        {
            get { return typeID; }
            set { typeID = value; ObjectState = ObjectStateType.Updated; }
        } // TypeID

        //-----------------------------------
        // Description
        //-----------------------------------
        public string Description
        {
            get { return description; }
            // Null is ignored: description keeps its previous value, initially "", and ObjectState
            // is not touched. The other setters in this class accept any value and mark the object
            // Updated even when the value is unchanged.
            set { if (value != null) { description = value; ObjectState = ObjectStateType.Updated; } }
        } // Description

        //-----------------------------------
        // Frequency
        //-----------------------------------
        public double Frequency
        {
            get { return frequency; }
            set { frequency = value; ObjectState = ObjectStateType.Updated; }
        } // Frequency


        //-----------------------------------
        // TxPower
        //-----------------------------------
        public double TxPower
        {
            get { return txPower; }
            set { txPower = value; ObjectState = ObjectStateType.Updated; }
        } // TxPower

        //-----------------------------------
        // RxThreshold
        //-----------------------------------
        public double RxThreshold
        {
            get { return rxThreshold; }
            set { rxThreshold = value; ObjectState = ObjectStateType.Updated; }
        } // RxThreshold

        //-----------------------------------
        // AntennaHeight
        //-----------------------------------
        public double AntennaHeight
        {
            get { return antennaHeight; }
            set { antennaHeight = value; ObjectState = ObjectStateType.Updated; }
        } // AntennaHeight

        //-----------------------------------
        // AntennaGain
        //-----------------------------------
        public double AntennaGain
        {
            get { return antennaGain; }
            set { antennaGain = value; ObjectState = ObjectStateType.Updated; }
        } // AntennaGain

        //-----------------------------------
        // AntennaLocationLoss
        //-----------------------------------
        public double AntennaLocationLoss
        {
            get { return antennaLocationLoss; }
            set { antennaLocationLoss = value; ObjectState = ObjectStateType.Updated; }
        } // AntennaLocationLoss

        //-----------------------------------
        // NominalDataRate
        //-----------------------------------
        public double NominalDataRate
        {
            get { return nominalDataRate; }
            set { nominalDataRate = value; ObjectState = ObjectStateType.Updated; }
        } // NominalDataRate

        //-----------------------------------
        // MaximumDataRate
        //-----------------------------------
        public double MaximumDataRate
        {
            get { return maximumDataRate; }
            set { maximumDataRate = value; ObjectState = ObjectStateType.Updated; }
        } // MaximumDataRate

        //-----------------------------------
        // CreationPercentage
        //-----------------------------------
        public double CreationPercentage
        {
            get { return creationPercentage; }
            set { creationPercentage = value; ObjectState = ObjectStateType.Updated; }
        } // CreationPercentage

        //-----------------------------------
        // FanOut
        //-----------------------------------
        public int FanOut
        {
            get { return fanOut; }
            set { fanOut = value; ObjectState = ObjectStateType.Updated; }
        } // FanOut

        // ********************************
        // Static Methods
        // ********************************

        public static List<DataGridViewColumn> GetColumns()
        {
            List<DataGridViewColumn> columns = new List<DataGridViewColumn>();

            // Numbering starts at 1 here, whereas GridInstalledMeterPt continues from its base
            // list's count. The twelve columns take indexes 1 through 12.
            int columnIndex = 1;
            // ID is the only column in this list that passes true as its fourth argument; every
            // other column passes false there.
            columns.Add(GridColumnDef.MakeTextBoxColumn("ID", 6, GridColumnDef.ALLATIA_GridColumnDefType.NUMERIC, true, columnIndex++, true, "TypeID"));
            columns.Add(GridColumnDef.MakeTextBoxColumn("Description", 100, GridColumnDef.ALLATIA_GridColumnDefType.TEXT, false, columnIndex++, true, "Description"));
            columns.Add(GridColumnDef.MakeTextBoxColumn("Frequency (MHz)", 10, GridColumnDef.ALLATIA_GridColumnDefType.NUMERIC, false, columnIndex++, true, "Frequency"));
            columns.Add(GridColumnDef.MakeTextBoxColumn("Tx Power (dBm)", 10, GridColumnDef.ALLATIA_GridColumnDefType.NUMERIC, false, columnIndex++, true, "TxPower"));
            // The header reads Rx Sensitivity, while the bound property name is RxThreshold, so a
            // search by either name finds only one side.
            columns.Add(GridColumnDef.MakeTextBoxColumn("Rx Sensitivity (dBm)", 10, GridColumnDef.ALLATIA_GridColumnDefType.NUMERIC, false, columnIndex++, true, "RxThreshold"));
            // Antenna height, creation percentage and fan out are built with MakeNumericColumn,
            // which takes four numbers after the header. The remaining nine are text-box columns
            // typed NUMERIC or TEXT.
            columns.Add(GridColumnDef.MakeNumericColumn("Antenna Height (m AGL)", 0.1, 1000, 1, 0.1, false, columnIndex++, true, "AntennaHeight"));
            columns.Add(GridColumnDef.MakeTextBoxColumn("Antenna Gain (dBi)", 10, GridColumnDef.ALLATIA_GridColumnDefType.NUMERIC, false, columnIndex++, true, "AntennaGain"));
            columns.Add(GridColumnDef.MakeTextBoxColumn("Antenna Losses (dB)", 10, GridColumnDef.ALLATIA_GridColumnDefType.NUMERIC, false, columnIndex++, true, "AntennaLocationLoss"));
            columns.Add(GridColumnDef.MakeTextBoxColumn("Data Rate - Nominal (kBPS)", 10, GridColumnDef.ALLATIA_GridColumnDefType.NUMERIC, false, columnIndex++, true, "NominalDataRate"));
            columns.Add(GridColumnDef.MakeTextBoxColumn("Data Rate - Maximum (kBPS)", 10, GridColumnDef.ALLATIA_GridColumnDefType.NUMERIC, false, columnIndex++, true, "MaximumDataRate"));
            // The first two numbers are 0 and 100, matching the 0 to 100 scale of
            // creationPercentage.
            columns.Add(GridColumnDef.MakeNumericColumn("Creation Percentage", 0, 100, 1, 1, false, columnIndex++, true, "CreationPercentage"));
            columns.Add(GridColumnDef.MakeNumericColumn("Fan Out", -1, 10000, 0, 1, false, columnIndex++, true, "FanOut"));

            return columns;
        }
    } // GridMeterType
}
