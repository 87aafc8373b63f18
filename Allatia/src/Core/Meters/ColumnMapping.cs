/*
 * Describes one column mapping: a source column (number and name) paired with a chosen target
 * column name, a value type, a property name, whether "No Column" may be chosen, and a list of
 * special targets. Static helpers build and parse "Column N" labels, with "No Column" standing for
 * column 0. Only the MappedColumnName setter raises PropertyChanged, so bound listeners see
 * changes to the target choice and to nothing else.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace ALLATIA.Core.Meters
{
    public class ColumnMapping : INotifyPropertyChanged
    {
        /// <summary>
        /// Label for the "no column" choice, which TryGetColumnNumber reads as column 0.
        /// </summary>
        public static string NoColumn = "No Column";

        #region Helper Functions

        /// <summary>
        /// For example, 3 gives "Column 3", which TryGetColumnNumber turns back into 3.
        /// </summary>
        public static string Column(int i)
        {
            return "Column " + i.ToString();
        }

        /// <summary>
        /// "Column 12" splits into two words and yields 12. Other input returns false, with number
        /// left at -1, or set to 0 when the second word is not an integer. A null name throws at
        /// Split.
        /// </summary>
        public static bool TryGetColumnNumber(string name, out int number)
        {
            number = -1;
            if (name == ColumnMapping.NoColumn)
            {
                number = 0;
                return true;
            }

            String[] strs = name.Split(' ');
            if (strs.Length == 2 && strs[0] == "Column" && Int32.TryParse(strs[1], out number))
                return true;

            return false;
        }

        #endregion
        /// <summary>
        /// Used by Clone, which then sets every property.
        /// </summary>
        public ColumnMapping() { }

        public ColumnMapping(int notMappedColNum, string notMappedColName, string mappedColName,
                             string valueType, string propertyName, bool allowNoColumn, List<string> specialTargets)
        {
            this.NotMappedColumnNumber = notMappedColNum;
            this.NotMappedColumnName = notMappedColName;
            this.MappedColumnName = mappedColName;
            this.ValueType = valueType;
            this.AllowNoColumn = allowNoColumn;
            this.SpecialTargets = specialTargets;
            this.PropertyName = propertyName;
        }
        /// <summary>
        /// Shallow copy: the SpecialTargets list is shared with the original, and PropertyChanged
        /// handlers are not carried over.
        /// </summary>
        public ColumnMapping Clone()
        {
            ColumnMapping copy = new ColumnMapping();
            copy.NotMappedColumnNumber = this.NotMappedColumnNumber;
            copy.NotMappedColumnName = this.NotMappedColumnName;
            copy.MappedColumnName = this.MappedColumnName;
            copy.ValueType = this.ValueType;
            copy.AllowNoColumn = this.AllowNoColumn;
            copy.SpecialTargets = this.SpecialTargets;
            copy.PropertyName = this.PropertyName;

            return copy;
        }

        private int m_notMappedColumnNumber;
        public int NotMappedColumnNumber
        {
            get { return m_notMappedColumnNumber; }
            set { m_notMappedColumnNumber = value; }
        }

        private string m_valueType;
        public string ValueType
        {
            get { return m_valueType; }
            set { m_valueType = value; }
        }
        private string m_notMappedColumnName;
        public string NotMappedColumnName
        {
            get { return m_notMappedColumnName; }
            set { m_notMappedColumnName = value; }
        }
        private string m_mappedColumnName;
        public string MappedColumnName
        {
            get { return m_mappedColumnName; }
            set
            {
                // The value is stored before the event fires, so handlers read the new name.
                m_mappedColumnName = value;
                if (PropertyChanged != null)
                {
                    PropertyChangedEventArgs e = new PropertyChangedEventArgs("MappedColumnName");
                    PropertyChanged(this, e);
                }
            }
        }

        private bool m_AllowNoColumn = false;
        public bool AllowNoColumn
        {
            get
            {
                return m_AllowNoColumn;
            }
            set
            {
                m_AllowNoColumn = value;
            }
        }
        private List<string> m_SpecialTargets = new List<string>();
        public List<string> SpecialTargets
        {
            get
            {
                return m_SpecialTargets;
            }
            set
            {
                // Null is ignored, so the getter never returns null.
                if (value != null)
                    m_SpecialTargets = value;
            }
        }

        private string m_propertyName;
        public string PropertyName
        {
            get { return m_propertyName; }
            set { m_propertyName = value; }
        }

        public override string ToString()
        {
            // Null parts appear as empty text between the commas.
            return NotMappedColumnName + ", " + MappedColumnName + ", " + PropertyName + ", " + ValueType;
        }

        /// <summary>
        /// Raised only by the MappedColumnName setter.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
