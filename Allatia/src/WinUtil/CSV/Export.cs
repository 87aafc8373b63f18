/*
 * Turns lists of objects into DataTables and writes DataTables out as comma-separated text.
 * ExportFile drops the columns a ColumnMapping leaves unmapped and reorders the rest by their
 * mapped column numbers. It then passes the table to ToCSV, which builds the text with
 * TableToCSVString and writes it to disk. TableToCSVString chooses quoting and number formatting
 * by column type, and looks those types up through GetTypeFromSimpleName. ExportFile changes the
 * DataTable it is given in place.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;

namespace ALLATIA.WinUtil.CSV
{
    public static class Export
    {
        /// <summary>
        /// Builds one column per property of T as seen by TypeDescriptor, in descriptor order, and
        /// one row per item. A nullable property type becomes a column of its underlying type, so
        /// an int? property gives an Int32 column. An empty list yields a table with columns but no
        /// rows.
        /// </summary>
        public static DataTable ConvertToDataTable<T>(this IList<T> data)
        {
            PropertyDescriptorCollection props =
                TypeDescriptor.GetProperties(typeof(T));
            DataTable table = new DataTable();
            for (int i = 0; i < props.Count; i++)
            {
                PropertyDescriptor prop = props[i];
                table.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
            }
            // The same array is reused for every item. Rows.Add copies its values into the new
            // row, so overwriting the array on the next pass leaves earlier rows unchanged.
            object[] values = new object[props.Count];
            foreach (T item in data)
            {
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = props[i].GetValue(item);
                }
                table.Rows.Add(values);
            }
            return table;
        }
        /// <summary>
        /// Returns true when the file was written. On a write failure it returns false and puts the
        /// exception text in message. In both cases the caller's DataTable has lost its unmapped
        /// columns and has the rest reordered.
        /// </summary>
        public static bool ExportFile(string path, ColumnMapping fcmp, DataTable dt, out string message)
        {
            message = "";
            bool b_gotIt = false;

            bool b_hasHeader = fcmp.HasHeader;
            Dictionary<string, int> dt_cmp = new Dictionary<string, int>();
            foreach (ColumnAssignment ca in fcmp)
            {
                int mappedCn;
                // A mapped column number of 0, or a failed TryGetColumnNumber, marks the column as
                // not mapped. A repeated NotMappedColumnName keeps its last assignment.
                if (ColumnAssignment.TryGetColumnNumber(ca.MappedColumnName, out mappedCn) && mappedCn != 0)
                {
                    dt_cmp[ca.NotMappedColumnName] = mappedCn - 1; // zero based; -1 = not mapped
                }
                else
                {
                    dt_cmp[ca.NotMappedColumnName] = -1;
                }
            }
            foreach (KeyValuePair<string, int> kvp in dt_cmp)
            {
                string colName = kvp.Key;
                int colMap = kvp.Value;
                // Unmapped columns are removed before the reordering, so they never reach the CSV.
                if (colMap == -1)
                {
                    dt.Columns.Remove(colName);
                }
            }

            {
                // The keys are zero-based target positions, kept sorted so the loop below visits
                // columns in output order. If two columns map to the same number, only the last
                // one seen is kept here, and the other is not moved.
                SortedDictionary<int, string> bwrad_zerobased = new SortedDictionary<int, string>();
                foreach (KeyValuePair<string, int> kvp in dt_cmp)
                {
                    string colName = kvp.Key;
                    int colMap = kvp.Value;
                    if (colMap != -1)
                    {
                        bwrad_zerobased[colMap] = colName;
                    }
                }
                {
                    int j = 0;
                    // Each column moves to the next free position, starting at 0, so gaps in the
                    // numbering close up. For example, columns mapped to 3, 1 and 7 end at
                    // positions 1, 0 and 2. Table columns that the mapping never mentions end up
                    // after these.
                    foreach (KeyValuePair<int, string> kvp2 in bwrad_zerobased)
                    {
                        dt.Columns[kvp2.Value].SetOrdinal(j++);
                    }
                    b_gotIt = ToCSV(dt, path, b_hasHeader, out message);
                    return b_gotIt;
                }
            }
        }
        /// <summary>
        /// Header names are written bare, with no quoting or escaping. Every line, the header
        /// included, ends with Environment.NewLine, and cells are separated by commas.
        /// </summary>
        public static string TableToCSVString(this DataTable table, bool includeHeader)
        {
            StringBuilder sb = new StringBuilder();
            if (includeHeader)
            {
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    sb.Append(table.Columns[i].ColumnName);
                    sb.Append(i == table.Columns.Count - 1 ? Environment.NewLine : ",");
                }
            }
            // Both types are resolved once, before the row loop, so each cell check is a plain
            // type comparison.
            Type typeString = Export.GetTypeFromSimpleName("string");
            Type typeDouble = Export.GetTypeFromSimpleName("double");
            foreach (DataRow row in table.Rows)
            {
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    Type nt = table.Columns[i].DataType;
                    if (nt.Equals(typeString))
                    {
                        // Only string columns are quoted, and embedded quotes are doubled.
                        sb.Append("\"");
                    }
                    if (nt.Equals(typeDouble))
                    {
                        // The format keeps at least one decimal and at most seven, so 2 prints as
                        // 2.0 and 1.23456789 as 1.2345679. The invariant culture's decimal separator
                        // is used.
                        sb.Append(string.Format(CultureInfo.InvariantCulture, "{0:0.0######}", row[i]));
                    }
                    else
                    {
                        // Columns other than string and double use ToString, which follows the
                        // current culture for types such as decimal and DateTime. A DBNull cell
                        // prints as nothing, and in a string column it prints as an empty quoted
                        // pair.
                        sb.Append(nt.Equals(typeString) ? row[i].ToString().Replace("\"", "\"\"") : row[i].ToString());
                    }
                    if (nt.Equals(typeString))
                    {
                        sb.Append("\"");
                    }
                    sb.Append(i == table.Columns.Count - 1 ? Environment.NewLine : ",");
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Builds the whole text in memory, then writes it in one call as UTF-8, replacing any
        /// existing file at path. Only the write is guarded, so an exception while building the
        /// text reaches the caller.
        /// </summary>
        public static bool ToCSV(DataTable dt, string path, bool includeHeader, out string message)
        {
            message = "";
            string csvString = TableToCSVString(dt, includeHeader);

            try
            {
                File.WriteAllText(path, csvString);
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Maps a C# keyword or simple type name, with an optional [] or ? marker, to a Type.
        /// Matching ignores case, so "Int" and "INT32" both give Int32.
        /// </summary>
        public static System.Type GetTypeFromSimpleName(string typeName)
        {
            if (typeName == null) throw new ArgumentNullException("typeName");
            // Check nullable or array:
            bool isArray = false;
            bool isNullable = false;
            // Only the first occurrence of each marker is removed, and ? is removed wherever it
            // appears, not only at the end.
            if (typeName.IndexOf("[]") != -1)
            {
                isArray = true;
                typeName = typeName.Remove(typeName.IndexOf("[]"), 2);
            }
            if (typeName.IndexOf("?") != -1)
            {
                isNullable = true;
                typeName = typeName.Remove(typeName.IndexOf("?"), 1);
            }

            typeName = typeName.ToLower();
            String shortTypeName = null;
            switch (typeName)
            {
                case "bool":
                case "boolean":
                    shortTypeName = "System.Boolean";
                    break;
                case "byte":
                    shortTypeName = "System.Byte";
                    break;
                case "char":
                    shortTypeName = "System.Char";
                    break;
                case "datetime":
                    shortTypeName = "System.DateTime";
                    break;
                case "datetimeoffset":
                    shortTypeName = "System.DateTimeOffset";
                    break;
                case "decimal":
                    shortTypeName = "System.Decimal";
                    break;
                case "double":
                    shortTypeName = "System.Double";
                    break;
                case "float":
                    shortTypeName = "System.Single";
                    break;
                case "int16":
                case "short":
                    shortTypeName = "System.Int16";
                    break;
                case "int32":
                case "int":
                    shortTypeName = "System.Int32";
                    break;
                case "int64":
                case "long":
                    shortTypeName = "System.Int64";
                    break;
                case "object":
                    shortTypeName = "System.Object";
                    break;
                case "sbyte":
                    shortTypeName = "System.SByte";
                    break;
                case "string":
                    shortTypeName = "System.String";
                    break;
                case "timespan":
                    shortTypeName = "System.TimeSpan";
                    break;
                case "uint16":
                case "ushort":
                    shortTypeName = "System.UInt16";
                    break;
                case "uint32":
                case "uint":
                    shortTypeName = "System.UInt32";
                    break;
                case "uint64":
                case "ulong":
                    shortTypeName = "System.UInt64";
                    break;
            }
            // The array suffix is added before the nullable wrapper. So "int?" becomes
            // System.Nullable`1[System.Int32], and "int[]" becomes System.Int32[].
            if (shortTypeName != null)
            {
                // Add array:
                if (isArray == true)
                {
                    shortTypeName += "[]";
                }
                // Add nullable:
                if (isNullable == true)
                {
                    shortTypeName = "System.Nullable`1[" + shortTypeName + "]";
                }
            }
            else if (shortTypeName == null) shortTypeName = typeName;
            // A name that is not in the table is passed on lower-cased, with its markers stripped.
            // Type.GetType returns null when it finds no type by that name.
            return Type.GetType(shortTypeName);
        }
    }
}
