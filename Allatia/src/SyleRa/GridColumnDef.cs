/*
 * Builds Windows Forms DataGridView columns of four kinds (text box, numeric spinner, combo box
 * and check box) with shared setup. That setup covers header text, a space-free Name, a read-only
 * flag shown as a light-gray background, an optional display position and data binding, and marker
 * strings in Tag. The static Make methods return a configured column and touch no instance state.
 * The Init methods call them and keep the column, and for most kinds its type, so that
 * GridViewColumn, Type and GetPrecision can report on it later. Until an Init call runs,
 * GridViewColumn is null and Type reads TEXT. TokenizedTextCell gives new rows a default value
 * that is shared by all its cells.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace SyleRa
{
    /// <summary>
    /// Holds one column and its kind; each Init call replaces whatever column was stored before.
    /// </summary>
    public class GridColumnDef
    {
        /// <summary>
        /// Only NUMERIC changes behaviour in this class, through GetPrecision; the other values are
        /// just recorded.
        /// </summary>
        public enum ALLATIA_GridColumnDefType
        {
            NUMERIC,
            TEXT,
            UNIQUE_NUMERIC,
            FIXED_NUMERIC
        }

        /// <summary>
        /// Stays TEXT unless an Init method sets it, so a definition built only by
        /// InitCheckBoxColumn still reports TEXT.
        /// </summary>
        private ALLATIA_GridColumnDefType m_Type = ALLATIA_GridColumnDefType.TEXT;
        /// <summary>
        /// Only stored and returned; nothing in this class links it to a column's MaxInputLength.
        /// </summary>
        private int m_Length;
        private DataGridViewColumn m_Column;

        public class TokenizedTextCell : DataGridViewTextBoxCell
        {
            /// <summary>
            /// Static, so one token is shared by every TokenizedTextCell in every grid; changing it
            /// changes the default for new rows created afterwards.
            /// </summary>
            private static string m_Token = "";

            new public static string Token
            {
                get { return TokenizedTextCell.m_Token; }
                set { TokenizedTextCell.m_Token = value; }
            }

            /// <summary>
            /// The grid reads this when it builds the new-row placeholder, so that row starts out
            /// showing the current token instead of an empty cell.
            /// </summary>
            public override object DefaultNewRowValue
            {
                get { return TokenizedTextCell.m_Token; }
            }
        }




        public int Length
        {
            get { return m_Length; }
            set { m_Length = value; }
        }

        public DataGridViewColumn GridViewColumn
        {
            get { return m_Column; }
        }

        public ALLATIA_GridColumnDefType Type
        {
            get { return m_Type; }
        }
        

        

        /// <summary>
        /// Returns a fresh text column without storing it; a name of "Part No" gives the header
        /// "Part No" and the Name "PartNo", and maxLength caps how many characters a user can type.
        /// </summary>
        static public DataGridViewTextBoxColumn MakeTextBoxColumn(string name, int maxLength, ALLATIA_GridColumnDefType type, bool bReadOnly, int displayIndex, bool bVisible, string dataPropertyName = null)
        {

            DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
            col.HeaderText = name;
            col.Name = name.Replace(" ", "");
            col.MaxInputLength = maxLength;
            col.ReadOnly = bReadOnly;
            col.Visible = bVisible;

            if (dataPropertyName != null)
            {
                col.DataPropertyName = dataPropertyName;
            }



            // The light-gray background tells users the cells cannot be edited; this style
            // replaces the column's default cell style.
            if (bReadOnly)
            {
                System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
                dataGridViewCellStyle8.BackColor = Color.LightGray;
                
                col.DefaultCellStyle = dataGridViewCellStyle8;
                
            }

            // A negative displayIndex leaves the column at the position the grid gives it by
            // default.
            if (displayIndex >= 0) { col.DisplayIndex = displayIndex; }

            // Hidden columns are marked "NOT_AVAILABLE" in Tag, added after a ";" when Tag already
            // holds text; a new column has a null Tag, so the result here is just "NOT_AVAILABLE".
            if (!bVisible)
            {
                if (col.Tag != null)
                {
                    if (col.Tag.ToString().Length > 0) col.Tag += ";";
                    col.Tag += "NOT_AVAILABLE";
                }
                else 
                {
                    col.Tag = "NOT_AVAILABLE";
                }
            }

            return (col);
        }

        /// <summary>
        /// Unlike the numeric and combo Init methods, this one records the caller's type, so it can
        /// be UNIQUE_NUMERIC or FIXED_NUMERIC.
        /// </summary>
        public DataGridViewTextBoxColumn InitTextBoxColumn(string name, int maxLength, ALLATIA_GridColumnDefType type, bool bReadOnly, int displayIndex, bool bVisible)
        {
            DataGridViewTextBoxColumn Col = MakeTextBoxColumn(name,  maxLength, type, bReadOnly, displayIndex, bVisible);


            m_Type = type;
            m_Column = Col;


            return (Col);

        }

        static public DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn MakeNumericColumn(string name, double minValue, double maxValue, int numDecimals, double increment, bool bReadOnly, int displayIndex, bool bVisible = true, string dataPropertyName = null)
        {
            DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn col = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            // With numDecimals 2 the format becomes "N2", so 1234.5 is displayed as 1,234.50 under
            // an en-US culture.
            dataGridViewCellStyle5.Format = "N";
            dataGridViewCellStyle5.Format += numDecimals.ToString();
            // A null NullValue leaves empty cells blank instead of showing a formatted value.
            dataGridViewCellStyle5.NullValue = null;
            if (bReadOnly)
            {
                dataGridViewCellStyle5.BackColor = Color.LightGray;
            }
            col.DefaultCellStyle = dataGridViewCellStyle5;
            col.DecimalPlaces = numDecimals;
            // Casting double to decimal throws OverflowException for NaN, infinity or values
            // beyond decimal's range, so the bounds and the increment must be finite.
            col.Maximum = (Decimal)maxValue;
            col.Minimum = (Decimal)minValue;
            col.Increment = (decimal)increment;
            col.HeaderText = name;
            col.Name = name.Replace(" ", "");
            col.ReadOnly = bReadOnly;
            col.Visible = bVisible;
            if (dataPropertyName != null) { col.DataPropertyName = dataPropertyName; }


            // Lets a click on the header sort the grid by this column.
            col.SortMode = DataGridViewColumnSortMode.Automatic;

            if (displayIndex >= 0) { col.DisplayIndex = displayIndex; }

            if (!bVisible)
            {
                col.Tag = "NOT_AVAILABLE";
            }

            return (col);
         
        }
        /// <summary>
        /// Sets NUMERIC so that GetPrecision reads DecimalPlaces; it returns nothing, so callers
        /// get the column through GridViewColumn.
        /// </summary>
        public void InitNumericColumn(string name, double minValue, double maxValue, int numDecimals, double increment, bool bReadOnly, int displayIndex, bool bVisible = true)
        {
            DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn Col = MakeNumericColumn(name, minValue, maxValue, numDecimals, increment, bReadOnly, displayIndex, bVisible);

            m_Type = ALLATIA_GridColumnDefType.NUMERIC;
            m_Column = Col;


        }

        /// <summary>
        /// The options list becomes the DataSource, so a bound cell value that is not in the list
        /// raises the grid's DataError event.
        /// </summary>
        static public DataGridViewComboBoxColumn MakeComboBoxColumn(string name, List<string> options,  bool bReadOnly, int displayIndex, bool bVisible, string dataPropertyName = null)
        {


            DataGridViewComboBoxColumn col = new DataGridViewComboBoxColumn();
            col.HeaderText = name;
            col.Name = name.Replace(" ", "");
            col.DataSource = options;
            col.Visible = bVisible;
            col.ReadOnly = bReadOnly;

            if (dataPropertyName != null) { col.DataPropertyName = dataPropertyName; }


            if (bReadOnly)
            {
                System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
                dataGridViewCellStyle8.BackColor = Color.LightGray;
                col.DefaultCellStyle = dataGridViewCellStyle8;
            }

            if (displayIndex >= 0) { col.DisplayIndex = displayIndex; }

            if (!bVisible) { col.Tag = "NOT_AVAILABLE"; }
            if (!bVisible)
            {
                if (col.Tag != null)
                {
                    if (col.Tag.ToString().Length > 0) col.Tag += ";";
                    col.Tag += "NOT_AVAILABLE";
                }
                else
                {
                    col.Tag = "NOT_AVAILABLE";
                }
            }

            





            return (col);


        }

        /// <summary>
        /// Records TEXT, since the choices are strings.
        /// </summary>
        public void InitComboBoxColumn(string name, List<string> options, bool bReadOnly, int displayIndex, bool bVisible)
        {
            DataGridViewComboBoxColumn Col = MakeComboBoxColumn(name, options, bReadOnly, displayIndex, bVisible);

            m_Type = ALLATIA_GridColumnDefType.TEXT;
            m_Column = Col;
         
        }

        static public DataGridViewCheckBoxColumn MakeCheckBoxColumn(string name, bool bFalseOnCopy, bool bReadOnly, int displayIndex, bool bVisible, string dataPropertyName = null)
        {
            DataGridViewCheckBoxColumn checkBoxColumn = new DataGridViewCheckBoxColumn();

            checkBoxColumn.HeaderText = name;
            checkBoxColumn.Name = name.Replace(" ", "");

            if (dataPropertyName != null) { checkBoxColumn.DataPropertyName = dataPropertyName; }

            // FALSE_ON_COPY is the only Tag this method sets; a hidden check box column gets no
            // NOT_AVAILABLE marker.
            if (bFalseOnCopy) { checkBoxColumn.Tag = "FALSE_ON_COPY"; }


            checkBoxColumn.Visible = bVisible;
            checkBoxColumn.ReadOnly = bReadOnly;




            if (displayIndex >= 0) { checkBoxColumn.DisplayIndex = displayIndex; }

            if (bReadOnly)
            {
                System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
                dataGridViewCellStyle8.BackColor = Color.LightGray;
                checkBoxColumn.DefaultCellStyle = dataGridViewCellStyle8;
            }

            return checkBoxColumn;
        }
        /// <summary>
        /// Takes displayIndex before bReadOnly, the reverse of MakeCheckBoxColumn, and swaps them
        /// in the call; m_Type is left at its earlier value.
        /// </summary>
        public void InitCheckBoxColumn(string name, bool bFalseOnCopy, int displayIndex, bool bReadOnly, bool bVisible)
        {
            DataGridViewCheckBoxColumn cbCol = MakeCheckBoxColumn(name, bFalseOnCopy, bReadOnly, displayIndex, bVisible);

            m_Column = cbCol;

        }

        /// <summary>
        /// With InitNumericColumn and numDecimals 3 this returns 3; for any other type it returns
        /// 0.
        /// </summary>
        public int GetPrecision()
        {
            int n = 0;

            if (m_Type == ALLATIA_GridColumnDefType.NUMERIC)
            {
                // m_Type can be NUMERIC while the stored column is not a spinner, so the cast may
                // give null; such a column keeps a precision of 0.
                DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn nCol = m_Column as DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn;
                if (nCol != null) n = nCol.DecimalPlaces;

            }

            return (n);
        }

       
        

        


    }
}
