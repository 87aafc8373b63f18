/*
 * Keeps a set of filter conditions both as ListView rows and in a list shared with the caller,
 * edits them through CreateFilterDialog, and stores them as XML. InitHeader sets up five columns
 * whose order matches the subitems that InsertFilter fills and that Edit indexes. Add, Edit and
 * Remove change the view and the list together, then run Verify, which can rewrite the first row
 * when the unchecked flag is set. LoadConditions and SaveConditions read and write a
 * GroupFilterConditon/FilterConditions layout. ApplyFilter tests one value against one condition,
 * either as upper-cased text with * and ? wildcards or as numbers parsed by data type.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Text.RegularExpressions;

namespace ALLATIA.WinUtil
{
    public class ListViewFilterHelper
    {
        #region Private Fields

        /// <summary>
        /// Each row's Tag holds the same FilterCondition object that is stored in m_FilterSet.
        /// </summary>
        private ListView m_ListView;

        //this is the unchecked related information
        private bool m_bUnchecked;

        /// <summary>
        /// The constructor replaces this initial list with the caller's list object, so
        /// InsertFilter, Remove and ClearFilters change the caller's list directly.
        /// </summary>
        private List<FilterCondition> m_FilterSet = new List<FilterCondition>();

        /// <summary>
        /// Attribute names handed to CreateFilterDialog as its ItemsList in Add and Edit.
        /// </summary>
        private List<string> m_ListOfAttribs;
        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Stores only references. InitHeader should run first so that the four subitems each row
        /// gets have columns to show in.
        /// </summary>
        public ListViewFilterHelper(ListView listView, List<FilterCondition> filterSet, List<string> listOfAttribs, bool bUnchecked)
        {
            m_ListView = listView;
            m_bUnchecked = bUnchecked;
            m_ListOfAttribs = listOfAttribs;
            m_FilterSet = filterSet;
        }

        #endregion Public Constructors

        #region Public Methods

        /// <summary>
        /// Column order (Selection, attribute, Operator, Value, DataType) must match the subitem
        /// order in InsertFilter and the SubItems indexes 1 to 4 used in Edit.
        /// </summary>
        public void InitHeader()
        {
            // Create some column headers just for display.
            ColumnHeader header = new ColumnHeader();
            header.Text = "Selection";
            header.Width = 85;
            m_ListView.Columns.Add(header);

            header = new ColumnHeader();
            header.Text = "Attriubte";
            header.Width = 85;
            m_ListView.Columns.Add(header);

            header = new ColumnHeader();
            header.Text = "Operator";
            header.Width = 85;
            m_ListView.Columns.Add(header);

            header = new ColumnHeader();
            header.Text = "Value";
            header.Width = 85;
            m_ListView.Columns.Add(header);

            header = new ColumnHeader();
            header.Text = "DataType";
            header.Width = 85;
            m_ListView.Columns.Add(header);

            // Show them as columns in the Details view and make the rows fully selected.
            m_ListView.View = View.Details;
            m_ListView.FullRowSelect = true;
            // Only one item can be selected at a time.

            m_ListView.MultiSelect = false;
        }

        /// <summary>
        /// A non-null FilterCondition on the dialog after it closes counts as the result. It is
        /// inserted and checked, then returned. When it is null, nothing changes and null is
        /// returned.
        /// </summary>
        public FilterCondition Add()
        {
            CreateFilterDialog dialog = new CreateFilterDialog();

            dialog.ItemsList = m_ListOfAttribs;
            dialog.ShowDialog();

            if (dialog.FilterCondition != null)
            {
                InsertFilter(dialog.FilterCondition);
                Verify();
            }

            return dialog.FilterCondition;
        }

        /// <summary>
        /// Appends one row and the same object to m_FilterSet, so rows and list entries stay in
        /// step. No Verify pass runs here, so rows loaded by LoadConditions are never rewritten.
        /// </summary>
        public void InsertFilter(FilterCondition fCond)
        {
            // Create the item.
            ListViewItem item = new ListViewItem();
            // The Tag links the row back to its condition object, which is how Edit and Remove
            // find it.
            item.Tag = fCond;
            // Fill in the labels.

            item.Text = fCond.Filter;
            item.SubItems.Add(fCond.Name);
            item.SubItems.Add(fCond.Condition);
            item.SubItems.Add(fCond.ConditionValue);
            item.SubItems.Add(fCond.DataType);

            // Add to list view and filter set.
            m_ListView.Items.Add(item);

            m_FilterSet.Add(fCond);
        }

        /// <summary>
        /// Acts on the first selected row only; after InitHeader only one row can be selected. The
        /// dialog starts from the existing condition. A non-null result is copied field by field
        /// into that original object instead of replacing it, so the same instance inside
        /// m_FilterSet sees the change. The row labels are then refreshed and Verify runs.
        /// </summary>
        public void Edit()
        {
            if (m_ListView.SelectedItems.Count > 0)
            {
                var item = m_ListView.SelectedItems[0];
                var fCond = (FilterCondition)item.Tag;
                CreateFilterDialog dialog = new CreateFilterDialog();
                dialog.ItemsList = m_ListOfAttribs;
                dialog.FilterCondition = fCond;
                dialog.ShowDialog();

                if (dialog.FilterCondition != null)
                {
                    fCond.IsAnd = dialog.FilterCondition.IsAnd;

                    fCond.Name = dialog.FilterCondition.Name;
                    fCond.Path = dialog.FilterCondition.Path;

                    fCond.Filter = dialog.FilterCondition.Filter;
                    fCond.Condition = dialog.FilterCondition.Condition;
                    fCond.ConditionValue = dialog.FilterCondition.ConditionValue;
                    fCond.DataType = dialog.FilterCondition.DataType;
                    item.Tag = fCond;

                    // SubItems[0] is the row's Text, so indexes 1 to 4 are Name, Condition,
                    // ConditionValue and DataType, in the order InsertFilter added them.
                    item.Text = fCond.Filter;
                    item.SubItems[1].Text = fCond.Name;
                    item.SubItems[2].Text = fCond.Condition;
                    item.SubItems[3].Text = fCond.ConditionValue;
                    item.SubItems[4].Text = fCond.DataType;
                    Verify();
                }
            }
        }

        /// <summary>
        /// The condition is taken out of m_FilterSet through the selected row's Tag before the row
        /// itself goes; once the row is removed, it is no longer in SelectedItems. List.Remove
        /// drops only the first matching entry.
        /// </summary>
        public void Remove()
        {
            if (m_ListView.SelectedItems.Count > 0)
            {
                //remove the existing tag.
                m_FilterSet.Remove((FilterCondition)m_ListView.SelectedItems[0].Tag);
                m_ListView.Items.Remove(m_ListView.SelectedItems[0]);
                Verify();
            }
        }

        /// <summary>
        /// Does something only when rows exist and the unchecked flag is set. In that case a first
        /// row whose Filter is exactly "Include And" or "Exclude" (case-sensitive) triggers a
        /// warning, and the row is turned into an OR include. The return value is always true, and
        /// Add, Edit and Remove ignore it.
        /// </summary>
        private bool Verify()
        {
            bool rVal = true;

            //the first item will be always Include/Exclude
            if (m_ListView.Items.Count > 0)
            {
                if (m_bUnchecked)
                {
                    var fCond = (FilterCondition)(m_ListView.Items[0].Tag);

                    //This is to prohibit the situation that the first item is And.
                    if (fCond.Filter == "Include And" || fCond.Filter == "Exclude")
                    {
                        MessageBox.Show("None of the rows have been checked in first filter condition.  The First additional filter condition becomes OR-operation!",
                            "Additional Filter Condition has been changed!");
                        // Both the flag and the text change, and the object is shared with
                        // m_FilterSet, so a later save writes IsAnd False with Filter "Include
                        // Or".
                        fCond.IsAnd = false;
                        fCond.Filter = "Include Or";
                        m_ListView.Items[0].Text = fCond.Filter;
                    }
                }
            }

            return rVal;
        }
        #endregion Public Methods

        #region private Methods

        /// <summary>
        /// Empties the view and the shared list together so that a load starts from nothing.
        /// </summary>
        private void ClearFilters()
        {
            m_ListView.Items.Clear();
            m_FilterSet.Clear();
        }

        #endregion private Methods
        #region Load

        /// <summary>
        /// Expects a root GroupFilterConditon element with a FilterConditions child; if either is
        /// absent, the XmlNode indexer yields null and the loop throws. Each element child becomes
        /// one condition. Comments, whitespace and other non-element nodes are ignored.
        /// </summary>
        public void LoadConditions(XmlDocument doc)
        {
            // Clearing happens before parsing, so a document that fails partway leaves only the
            // conditions read up to that point.
            ClearFilters();

            //Load the value
            XmlElement xmlEleFilter = doc["GroupFilterConditon"];

            XmlElement xmlEleFilterConditions = xmlEleFilter["FilterConditions"];

            for (int i = 0; i < xmlEleFilterConditions.ChildNodes.Count; i++)
            {

                if (xmlEleFilterConditions.ChildNodes[i] is XmlElement)
                {
                    var xmlElt = (XmlElement)xmlEleFilterConditions.ChildNodes[i];
                    FilterCondition newCdtion = new FilterCondition();
                    // A child missing any of the seven attributes, or with an IsAnd value that is
                    // not a Boolean string, throws before InsertFilter and is skipped silently.
                    try
                    {
                        newCdtion.Name = xmlElt.Attributes["Name"].Value;
                        newCdtion.Path = xmlElt.Attributes["Path"].Value;
                        newCdtion.Filter = xmlElt.Attributes["Filter"].Value;
                        newCdtion.DataType = xmlElt.Attributes["DataType"].Value;
                        newCdtion.Condition = xmlElt.Attributes["Condition"].Value;
                        newCdtion.ConditionValue = xmlElt.Attributes["ConditionValue"].Value;
                        // Boolean.Parse accepts "True" and "False" in any case, which covers the
                        // bool.ToString() output that SaveConditions writes.
                        newCdtion.IsAnd = Boolean.Parse(xmlElt.Attributes["IsAnd"].Value);
                        InsertFilter(newCdtion);
                    }
                    catch
                    {
                    }
                }
            }
        }
        #endregion Load

        #region SAVE

        /// <summary>
        /// Writes GroupFilterConditon, holding the optional caller element first and then
        /// FilterConditions with one FilterCondition per entry of m_FilterSet, and saves it to
        /// path, overwriting any existing file.
        /// </summary>
        public void SaveConditions(XmlElement extraElement, string path)
        {
            // With an extraElement, its owner document receives the new root; an XmlDocument can
            // have only one document element, so that owner must not already have a root.
            XmlDocument doc = extraElement != null ? extraElement.OwnerDocument : new XmlDocument();

            XmlElement rootElt = doc.CreateElement("GroupFilterConditon");

            // AppendChild moves extraElement out of any current parent and into the new root,
            // ahead of FilterConditions.
            if (extraElement != null)
            {
                //Outside element
                rootElt.AppendChild(extraElement);
            }

            XmlElement filterConditionsElt = doc.CreateElement("FilterConditions");

            //Fill in the filter conditions
            for (int i = 0; i < m_FilterSet.Count; i++)
            {
                var fCond = m_FilterSet[i];
                XmlElement filterCondElt = doc.CreateElement("FilterCondition");

                // Seven attributes per condition; their names must match the ones LoadConditions
                // reads back.
                XmlAttribute xmlAtTr = doc.CreateAttribute("IsAnd");
                xmlAtTr.Value = fCond.IsAnd.ToString();
                filterCondElt.Attributes.Append(xmlAtTr);

                xmlAtTr = doc.CreateAttribute("Name");
                xmlAtTr.Value = fCond.Name;
                filterCondElt.Attributes.Append(xmlAtTr);

                xmlAtTr = doc.CreateAttribute("Path");
                xmlAtTr.Value = fCond.Path;
                filterCondElt.Attributes.Append(xmlAtTr);

                xmlAtTr = doc.CreateAttribute("Filter");
                xmlAtTr.Value = fCond.Filter;
                filterCondElt.Attributes.Append(xmlAtTr);

                xmlAtTr = doc.CreateAttribute("DataType");
                xmlAtTr.Value = fCond.DataType;
                filterCondElt.Attributes.Append(xmlAtTr);

                xmlAtTr = doc.CreateAttribute("Condition");
                xmlAtTr.Value = fCond.Condition;
                filterCondElt.Attributes.Append(xmlAtTr);

                xmlAtTr = doc.CreateAttribute("ConditionValue");
                xmlAtTr.Value = fCond.ConditionValue;
                filterCondElt.Attributes.Append(xmlAtTr);

                filterConditionsElt.AppendChild(filterCondElt);
            }

            rootElt.AppendChild(filterConditionsElt);

            doc.AppendChild(rootElt);
            doc.Save(path);
        }
        #endregion SAVE

        #region operation
        /// <summary>
        /// Wildcard translations: * becomes .* and ? becomes . in the regex pattern.
        /// </summary>
        private static string ESCAPE_QUESTION_CONVERT = ".";
        private static string ESCAPE_QUESTION = "?";
        private static string ESCAPESTAR_CONVERT = ".*";

        private static string ESCAPESTAR = "*";
        private static string STAR_COSTANT = "*";
        private static string QUESTION_CONSTANT = "?";
        /// <summary>
        /// Operator strings are compared exactly with Condition; any other string makes both
        /// GetConditionResult overloads return false.
        /// </summary>
        private static string NEQ_SYMBOL = "!=";
        private static string LT_SYMBOL = "<";
        private static string GT_SYMBOL = ">";
        private static string EQUAL_SYMBOL = "=";
        private static string LT_EQ_SYMBOL = "<=";
        private static string GT_EQ_SYMBOL = ">=";

        /// <summary>
        /// Numeric type names are matched case-sensitively, so a DataType of "Int" parses to null
        /// and the filter returns false.
        /// </summary>
        private static string DOUBLE = "double";
        private static string FLOAT = "float";
        private static string LONG = "long";
        private static string INT = "int";

        /// <summary>
        /// Returns whether strValue meets the condition. A DataType of "string", in any case, goes
        /// to the text overload; any other DataType is parsed on both sides by GetNumberDataValue.
        /// E.g. type int, "=", bound "42.0", value "42": "42.0" fails int.TryParse, so the result
        /// is false.
        /// </summary>
        public bool ApplyFilter(FilterCondition filterCondition, string strValue)
        {
            bool bRtnVal = false;

            var condition = filterCondition.Condition;
            var dataType = filterCondition.DataType;
            var filterVal = filterCondition.ConditionValue;

            if (("STRING").Equals(dataType.ToUpper()))
            {
                // Upper-casing both sides makes equality and wildcard matching case-insensitive.
                strValue = strValue.ToUpper();
                filterVal = filterVal.ToUpper();
                bRtnVal = GetConditionResult(condition, strValue, filterVal);
            }
            else
            {
                object strV = GetNumberDataValue(dataType, strValue);
                object filterV = GetNumberDataValue(dataType, filterVal);

                // If either side fails to parse, or the type is not one of the four numeric names,
                // the result stays false.
                if (strV != null && filterV != null)
                {
                    if (dataType == INT || dataType == LONG || dataType == DOUBLE)
                    {
                        bRtnVal = GetConditionResult(condition, Convert.ToDouble(strV), Convert.ToDouble(filterV));
                    }
                    else if (dataType == FLOAT)
                    {
                        // The value is boxed as float, so it must be unboxed as float before
                        // widening; casting the box straight to double would throw.
                        bRtnVal = GetConditionResult(condition, (double)(float)strV, (double)(float)filterV);
                    }

                }
            }
            return bRtnVal;
        }


        /// <summary>
        /// Exact double comparisons. A parsed "NaN" on either side makes every operator false
        /// except !=.
        /// </summary>
        private bool GetConditionResult(string condition, double aVal, double bVal)
        {
            bool bRtnVal = false;

            if (condition == EQUAL_SYMBOL)
            {
               bRtnVal = (aVal == bVal);
            }
            else if (condition == GT_SYMBOL)
            {
                bRtnVal = (aVal > bVal);
            }
            else if (condition == LT_SYMBOL)
            {
                bRtnVal = (aVal < bVal);
            }
            else if (condition == NEQ_SYMBOL)
            {
                bRtnVal = (aVal != bVal);
            }
            else if (condition == LT_EQ_SYMBOL)
            {
                bRtnVal = (aVal <= bVal);

            }
            else if (condition == GT_EQ_SYMBOL)
            {
                bRtnVal = aVal >= bVal;
            }
            return bRtnVal;
        }

        /// <summary>
        /// aVal is the tested value and bVal the pattern or bound. Without wildcards, = and != use
        /// ordinal string equality, while the ordering operators use the culture-sensitive
        /// string.CompareTo.
        /// </summary>
        private bool GetConditionResult(string condition, string aVal, string bVal)
        {
            bool bRtnVal = false;

            if (condition == EQUAL_SYMBOL)
            {
                // Only * and ? are turned into regex text; every other character is matched
                // literally. The pattern is anchored, so "A*" does not match "BA".
                if (bVal.Contains(QUESTION_CONSTANT) || bVal.Contains(STAR_COSTANT))
                {
                    // Regex.Escape turns * into \* and ? into \?, so only those escaped forms
                    // become wildcards. E.g. "A.B*" becomes "A\.B.*", which does not match "AXB1".
                    bVal = Regex.Escape(bVal).Replace("\\" + ESCAPESTAR, ESCAPESTAR_CONVERT);
                    bVal = bVal.Replace("\\" + ESCAPE_QUESTION, ESCAPE_QUESTION_CONVERT);
                    Regex r1 = new Regex("^" + bVal + "$");
                    bRtnVal = r1.IsMatch(aVal);
                }
                else
                {
                  bRtnVal = (aVal == bVal);
                }
            }
            else if ((condition == GT_SYMBOL) || (condition == GT_EQ_SYMBOL))
            {
                // Here the wildcards are replaced without escaping or anchoring, so other regex
                // characters keep their regex meaning and a match anywhere in aVal counts. A bound
                // such as "(*" becomes "(.*", and the Regex constructor throws.
                if (bVal.Contains(QUESTION_CONSTANT) || bVal.Contains(STAR_COSTANT))
                {
                    bVal = bVal.Replace(ESCAPESTAR, ESCAPESTAR_CONVERT);
                    bVal = bVal.Replace(ESCAPE_QUESTION, ESCAPE_QUESTION_CONVERT);

                    Regex r1 = new Regex(bVal);
                    bool bMatch = r1.IsMatch(aVal);
                    if (bMatch)
                    {
                        // After a match, aVal is ordered against the converted pattern text (e.g.
                        // "AB.*"), not against the bound the user entered.
                        var positionValue = aVal.CompareTo(bVal);
                        if (positionValue == 0)
                        {
                            if (condition == GT_EQ_SYMBOL)
                            {
                                bRtnVal = true;
                            }
                            else
                            {
                                bRtnVal = false;
                            }
                        }
                        else if (positionValue > 0)
                        {
                            bRtnVal = true;
                        }
                        else if (positionValue < 0)
                        {
                            bRtnVal = false;
                        }
                    }
                    else
                    {
                        bRtnVal = false;
                    }
                }
                else
                {
                    // Equal counts only for >=; greater counts for both > and >=.
                    var positionValue = aVal.CompareTo(bVal);
                    if (positionValue == 0)
                    {
                        if (condition == GT_EQ_SYMBOL)
                        {
                            bRtnVal = true;
                        }
                        else
                        {
                            bRtnVal = false;
                        }
                    }
                    else if (positionValue > 0)
                    {
                        bRtnVal = true;
                    }
                    else if (positionValue < 0)
                    {
                        bRtnVal = false;
                    }
                }
            }
            else if ((condition == LT_SYMBOL) || (condition == LT_EQ_SYMBOL))
            {
                // Same as the > branch with the sign reversed: less is true, and equal counts only
                // for <=.
                if (bVal.Contains(QUESTION_CONSTANT) || bVal.Contains(STAR_COSTANT))
                {
                    bVal = bVal.Replace(ESCAPESTAR, ESCAPESTAR_CONVERT);
                    bVal = bVal.Replace(ESCAPE_QUESTION, ESCAPE_QUESTION_CONVERT);
                    Regex r1 = new Regex(bVal);
                    bool bMatch = r1.IsMatch(aVal);
                    if (bMatch)
                    {
                        var positionValue = aVal.CompareTo(bVal);
                        if (positionValue == 0)
                        {
                            if (condition == LT_EQ_SYMBOL)
                            {
                                bRtnVal = true;
                            }
                            else
                            {
                                bRtnVal = false;
                            }
                        }
                        else if (positionValue < 0)
                        {
                            bRtnVal = true;
                        }
                        else if (positionValue > 0)
                        {
                            bRtnVal = false;
                        }
                    }
                    else
                    {
                        bRtnVal = false;
                    }
                }
                else
                {
                    var positionValue = aVal.CompareTo(bVal);
                    if (positionValue == 0)
                    {
                        if (condition == LT_EQ_SYMBOL)
                        {
                            bRtnVal = true;
                        }
                        else
                        {
                            bRtnVal = false;
                        }
                    }
                    else if (positionValue < 0)
                    {
                        bRtnVal = true;
                    }
                    else if (positionValue > 0)
                    {
                        bRtnVal = false;
                    }
                }
            }
            else if (condition == NEQ_SYMBOL)
            {
                // Exact negation of the anchored wildcard match used for =.
                if (bVal.Contains(QUESTION_CONSTANT) || bVal.Contains(STAR_COSTANT))
                {
                    bVal = Regex.Escape(bVal).Replace("\\" + ESCAPESTAR, ESCAPESTAR_CONVERT);
                    bVal = bVal.Replace("\\" + ESCAPE_QUESTION, ESCAPE_QUESTION_CONVERT);
                    Regex r1 = new Regex("^" + bVal + "$");
                    bool bMatch = r1.IsMatch(aVal);
                    if (!bMatch)
                    {
                        bRtnVal = true;
                    }
                    else
                    {
                        bRtnVal = false;
                    }

                }
                else
                {
                    bRtnVal = (aVal != bVal);

                }
            }
            // Any other condition string leaves the result false.
            return bRtnVal;
        }

        /// <summary>
        /// Trims both strings, then tries only the parser for the exact lower-case type name, using
        /// the current culture's number format. Returns the boxed number, or null when the type is
        /// unknown or parsing fails. A null argument throws from Trim, which runs before the try.
        /// E.g. ("long", " 5000000000 ") gives 5000000000L, while ("int", " 5000000000 ") overflows
        /// and gives null.
        /// </summary>
        private object GetNumberDataValue(string dataType, string value)
        {
            dataType = dataType.Trim();
            value = value.Trim();
            try
            {
                // When a parse fails, the following checks cannot match this type either, so
                // control falls through to the null return.
                if (INT == dataType)
                {
                    int tryV = 0;
                    if (int.TryParse(value, out tryV))
                    {
                        return tryV;
                    }
                }

                if (LONG == dataType)
                {
                    long tryV = 0;
                    if (long.TryParse(value, out tryV))
                    {
                        return tryV;
                    }
                }

                if (FLOAT == dataType)
                {
                    float tryV = 0;
                    if (float.TryParse(value, out tryV))
                    {
                        return tryV;
                    }
                }

                if (DOUBLE == dataType)
                {
                    double tryV = 0;
                    if (double.TryParse(value, out tryV))
                    {
                        return tryV;
                    }
                }
            }
            catch
            {
            }

            return null;
        }
        #endregion operation
    }
}
