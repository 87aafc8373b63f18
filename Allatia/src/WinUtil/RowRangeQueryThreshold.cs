/*
 * Shows one row of a descending threshold table over a shared ALLATIAColorMap, letting the user
 * edit the row's lower bound while keeping neighbouring rows in step. UpdateData fills the labels
 * and boxes from the map: row i shows entry i as its "from" value and entry i-1 as its "to" value,
 * with the first row reading ">=" and the last "<". When the "from" box is validated,
 * textBox1_Validating parses it, converts feet back to the map's unit and checks it against the
 * neighbouring entries. It then writes the value into the map and pushes it into the next row's
 * "to" label. The shared colorRows list must hold RowRangeQueryThreshold controls in the same
 * order as the map entries.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ALLATIA.Core.ALLATIAColor;
using System.Globalization;

namespace ALLATIA.WinUtil
{
    /// <summary>
    /// Contains a color row to create a Colormap row.
    /// </summary>
    public class RowRangeQueryThreshold : UserControl, IRowQuery
    {
        /// <summary>
        /// Map values are kept in the base unit; display in "ft" multiplies by this factor, and
        /// input in "ft" divides by it.
        /// </summary>
        private const double FEET_FACTOR = 3.2808399;
        private const string FT = "ft";
        private ALLATIAColorMap colorMap;
        private List<Control> colorRows;
        /// <summary>
        /// Zero-based position of this row's entry in colorMap and of this row in colorRows.
        /// </summary>
        private int currentIndex;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label _lblDirection;
        private System.Windows.Forms.TextBox _tbFromVal;
        private System.Windows.Forms.Label _lblTo;
        private System.Windows.Forms.Label _lblUnits;
        private System.Windows.Forms.Label _tbValTo;
        private System.Windows.Forms.TextBox _tbDescription;
        /// <summary>
        /// Composite format string passed to String.Format with the value as argument 0; it is also
        /// used to round neighbour values before range comparisons.
        /// </summary>
        private string doubleFormat = "";
        /// <summary>
        /// Only the exact value "ft" triggers conversion; any other string is just shown in the
        /// units label.
        /// </summary>
        private string unit = "";

        public string LabelDirection
        {
            get
            {
                return _lblDirection.Text;
            }
            set
            {
                _lblDirection.Text = value;
            }
        }
        
        public string LabelTo
        {
            get
            {
                return _lblTo.Text;
            }
            set
            {
                _lblTo.Text = value;
            }
        }

        public string LabelUnits
        {
            get
            {
                return _lblUnits.Text;
            }
            set
            {
                _lblUnits.Text = value;
            }
        }

        public string FromVal
        {
            get
            {
                return _tbFromVal.Text.Trim();
            }
            set
            {
                _tbFromVal.Text = value;
            }
        }

        public string ToVal
        {
            get
            {
                return _tbValTo.Text.Trim();
            }
            set
            {
                _tbValTo.Text = value;
            }
        }

        public bool ToValVisible
        {
            get
            {
                return _tbValTo.Visible;
            }
            set
            {
                _tbValTo.Visible = value;
            }
        }

        public bool EnableFromVal
        {
            get
            {
                return _tbFromVal.Enabled;
            }
            set
            {
                _tbFromVal.Enabled = value;
            }
        }

        public bool FromValVisible
        {
            get
            {
                return _tbFromVal.Visible;
            }
            set
            {
                _tbFromVal.Visible = value;
            }
        }

        public RowRangeQueryThreshold()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Creates a color form row
        /// </summary>
        /// <param name="aColorMap">The color map to create the row with.</param>
        /// <param name="rows">The array of color map rows.</param>
        /// <param name="index">The row of the indexed color map.</param>
        /// <param name="aUnit">The unit of measure for the value.</param>
        /// <param name="aDoubleFormat">The format of the double value.</param>
        public RowRangeQueryThreshold(ALLATIAColorMap aColorMap, List<Control> rows, int index, string aUnit,
                string aDoubleFormat)
        {
            InitializeComponent();
            colorMap = aColorMap;
            colorRows = rows;
            // The caller's index is one-based, so index 1 addresses map entry 0.
            currentIndex = index - 1;
            unit = aUnit;
            doubleFormat = aDoubleFormat;
        }

        private void textBox1_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                ALLATIAColorMapEntry entry = colorMap.get(currentIndex);
                ALLATIAColorMapEntry nextEntry = colorMap.get(currentIndex + 1);
                ALLATIAColorMapEntry lastEntry = colorMap.get(colorMap.Count() - 1);
                bool invalidVal = false;

                // A parse failure throws into the catch, which cancels validation. In feet mode,
                // typing 32.8 stores 32.8 / 3.2808399 ≈ 10.0 in base units.
                Double d = Double.Parse(_tbFromVal.Text.Trim());
                if (unit == FT)
                {
                    d = d / FEET_FACTOR;
                }

                // The box is rewritten with the value in the shown unit to one decimal, using the
                // current culture that parses it.
                _tbFromVal.Text = (unit == FT ? d * FEET_FACTOR : d).ToString("F1");

                // Thresholds run from highest in row 0 down to lowest. With only two entries, the
                // first row also sets the last entry, so both end up holding the same value.
                if ((currentIndex == 0 && colorMap.Count() == 2))
                {
                    lastEntry.Value = d;
                }
                else if ((currentIndex == 0 && colorMap.Count() > 2))
                {
                    // Neighbours are compared after formatting with doubleFormat and re-parsing,
                    // so the check uses the rounded values the user sees; with "{0:F1}", for
                    // example, a next entry of 4.96 compares as 5.0.
                    if (d < Double.Parse(String.Format(doubleFormat, nextEntry.Value)))
                    {
                        invalidVal = true;
                    }
                }
                else if (currentIndex > 0 && currentIndex < (colorMap.Count() - 2))
                {
                    ALLATIAColorMapEntry prevEntry = colorMap.get(currentIndex - 1);
                    if (d > Double.Parse(String.Format(doubleFormat, prevEntry.Value)) || d < Double.Parse(String.Format(doubleFormat, nextEntry.Value)))
                    {
                        invalidVal = true;
                    }
                }
                else
                {
                    // Reached by rows from Count-2 onward. Only the upper bound from the previous
                    // entry is checked, and a valid value also overwrites the last entry.
                    ALLATIAColorMapEntry prevEntry = colorMap.get(currentIndex - 1);
                    if (d > Double.Parse(String.Format(doubleFormat, prevEntry.Value)))
                    {
                        invalidVal = true;
                    }
                    if (!invalidVal)
                    {
                        lastEntry.Value = d;
                    }
                }
                if (invalidVal)
                {
                    // Cancelling keeps focus in the box. The text is then restored from the still
                    // unchanged map entry, converted to feet if needed.
                    e.Cancel = true;
                    MessageBox.Show(this, "Please specify within the valid range for value", "Validation Error");
                    _tbFromVal.Text = String.Format(doubleFormat, unit == FT ? entry.Value * FEET_FACTOR : entry.Value);
                    return;
                }
                entry.Value = d;
                // The next row's "to" shows this value. In feet mode it is converted back to feet
                // before formatting with doubleFormat.
                RowRangeQueryThreshold nextRow = (RowRangeQueryThreshold)colorRows[currentIndex + 1];
                if (unit == FT)
                {
                    nextRow.ToVal = string.Format(doubleFormat, d * FEET_FACTOR);
                }
                else
                {
                    nextRow.ToVal = string.Format(doubleFormat, d);
                }
                // When the next row is the last one, whose "from" box is hidden, its FromVal is
                // kept equal to its "to" value.
                if (currentIndex == colorRows.Count - 2)
                {
                    nextRow.FromVal = nextRow.ToVal;
                }
            }
            catch
            {
                // Parse errors, map failures and a failed row cast all end here, with the same
                // message as an out-of-range value.
                e.Cancel = true;
                MessageBox.Show(this, "Please specify within the valid range for value", "Validation Error");
            }
        }

        /// <summary>
        /// Must be called after construction and whenever the entries change, because nothing in
        /// this control reads the map on its own. The labels are reset to the middle-row defaults
        /// first and then overridden for the end rows.
        /// </summary>
        public void UpdateData()
        {
            ALLATIAColorMapEntry entry = colorMap.get(currentIndex);
            LabelDirection = "";
            LabelTo = "to";
            if (currentIndex > 0 && currentIndex < colorMap.Count())
            {
                // A row's upper bound is the previous entry, so row 1 shows entry 0 as its "to"
                // value.
                ALLATIAColorMapEntry prevEntry = colorMap.get(currentIndex - 1);
                Double d = 0.0;
                if (unit == FT)
                {
                    d = prevEntry.Value * FEET_FACTOR;
                }
                else
                {
                    d = prevEntry.Value;
                }


                ToVal = String.Format(doubleFormat, d);
            }

            Double val1 = 0.0;
            if (unit == FT)
            {
                val1 = entry.Value * FEET_FACTOR;
            }
            else
            {
                val1 = entry.Value;
            }

            FromVal = String.Format(doubleFormat, val1);

            // The first row is open above: it reads ">= from", with the "to" value hidden.
            if (currentIndex == 0)
            {
                LabelDirection = ">=";
                LabelTo = "";
                FromVal = String.Format(doubleFormat, val1);
                ToValVisible = false;
            }
            // The last row reads "< to", with its "from" box hidden. With a single entry, both
            // this case and the first-row case apply; this one runs last, so both boxes end up
            // hidden.
            if (currentIndex == (colorMap.Count() - 1))
            {
                LabelDirection = "<";
                LabelTo = "";
                Double val;
                if (unit == FT)
                {
                    val = entry.Value * FEET_FACTOR;
                }
                else
                {
                    val = entry.Value;
                }
                   
                FromVal = String.Format(doubleFormat, val);
                FromValVisible = false;
            }

            LabelUnits = unit;

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._lblDirection = new System.Windows.Forms.Label();
            this._tbFromVal = new System.Windows.Forms.TextBox();
            this._lblTo = new System.Windows.Forms.Label();
            this._lblUnits = new System.Windows.Forms.Label();
            this._tbValTo = new System.Windows.Forms.Label();
            this._tbDescription = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // _lblDirection
            // 
            this._lblDirection.AutoSize = true;
            this._lblDirection.Location = new System.Drawing.Point(4, 7);
            this._lblDirection.Name = "_lblDirection";
            this._lblDirection.Size = new System.Drawing.Size(35, 13);
            this._lblDirection.TabIndex = 3;
            this._lblDirection.Text = "label2";
            // 
            // _tbFromVal
            // 
            this._tbFromVal.Location = new System.Drawing.Point(45, 4);
            this._tbFromVal.Name = "_tbFromVal";
            this._tbFromVal.Size = new System.Drawing.Size(50, 20);
            this._tbFromVal.TabIndex = 4;
            this._tbFromVal.Validating += new System.ComponentModel.CancelEventHandler(this.textBox1_Validating);
            // 
            // _lblTo
            // 
            this._lblTo.AutoSize = true;
            this._lblTo.Location = new System.Drawing.Point(101, 7);
            this._lblTo.Name = "_lblTo";
            this._lblTo.Size = new System.Drawing.Size(16, 13);
            this._lblTo.TabIndex = 5;
            this._lblTo.Text = "to";
            // 
            // _lblUnits
            // 
            this._lblUnits.AutoSize = true;
            this._lblUnits.Location = new System.Drawing.Point(191, 7);
            this._lblUnits.Name = "_lblUnits";
            this._lblUnits.Size = new System.Drawing.Size(31, 13);
            this._lblUnits.TabIndex = 7;
            this._lblUnits.Text = "Units";
            // 
            // _tbValTo
            // 
            this._tbValTo.Location = new System.Drawing.Point(135, 7);
            this._tbValTo.Name = "_tbValTo";
            this._tbValTo.Size = new System.Drawing.Size(50, 20);
            this._tbValTo.TabIndex = 8;
            this._tbValTo.Text = "val2";
            // 
            // _tbDescription
            // 
            this._tbDescription.Location = new System.Drawing.Point(237, 4);
            this._tbDescription.Name = "_tbDescription";
            this._tbDescription.Size = new System.Drawing.Size(202, 20);
            this._tbDescription.TabIndex = 9;
            this._tbDescription.Visible = false;
            // 
            // RowRangeQueryThreshold
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this._tbDescription);
            this.Controls.Add(this._tbValTo);
            this.Controls.Add(this._lblUnits);
            this.Controls.Add(this._lblTo);
            this.Controls.Add(this._tbFromVal);
            this.Controls.Add(this._lblDirection);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "RowRangeQueryThreshold";
            this.Size = new System.Drawing.Size(449, 27);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
