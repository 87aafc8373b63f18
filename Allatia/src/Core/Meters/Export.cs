/*
 * Turns tabular data into CSV files driven by a column-mapping configuration, and saves and loads
 * that configuration as XML. ExportFile takes a DataTable and a FileColumnMappingParameters. It
 * drops the columns whose mapping gives no column number and reorders the rest by their mapped
 * number. It then hands the table to ToCSV, which renders it with TableToCSVString and writes it
 * to disk. GetTypeFromSimpleName supplies the string and double types the renderer compares column
 * types against. FileColumnMappingParameters keeps its mappings in a BindingList so bound controls
 * see edits; its bulk edits silence list events and then issue one reset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace ALLATIA.Core.Meters
{
    public static class Export
    {
        /// <summary>
        /// Builds one column per public property of T, typed by the declared property type (the
        /// underlying type for nullable value types), in TypeDescriptor order.
        /// </summary>
        public static DataTable ConvertToDataTable<T>(this IList<T> data)
        {
            PropertyDescriptorCollection properties =
               TypeDescriptor.GetProperties(typeof(T));
            DataTable table = new DataTable();
            for (int i = 0; i < properties.Count; i++)
            {
                PropertyDescriptor prop = properties[i];
                table.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
            }
            // One buffer is reused for every item. Rows.Add copies the values into a new row, so
            // overwriting the buffer for the next item leaves earlier rows intact. Values are read
            // in the same PropertyDescriptor order used to create the columns.
            object[] values = new object[properties.Count];
            foreach (T item in data)
            {
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = properties[i].GetValue(item);
                }
                table.Rows.Add(values);
            }
            return table;
        }

        public static bool ExportFile(string path, FileColumnMappingParameters fcmp, DataTable dt, out string message)
        {
            message = "";
            bool succeed = false;
            

            // HasHeader only decides whether the column names are written as the first CSV line.
            bool include_head = fcmp.HasHeader;


            // Convert to datatable according to the column mapping.

            // Computer the column order after the mapping
            Dictionary<string, int> mappedColumns = new Dictionary<string, int>();

            // Each mapping gets a zero-based target position, or -1 when its MappedColumnName
            // gives no column number or gives 0. Example: mappings A→3, B→1 and C with no column
            // yield A=2, B=0, C=-1. Entries are keyed by NotMappedColumnName, so a repeated name
            // keeps only the last mapping's value.
            foreach (var pair in fcmp.ColumnMappingParams)
            {
                int result;
                if (ColumnMapping.TryGetColumnNumber(pair.MappedColumnName, out result))
                {
                    if (result!=0)
                    {
                        mappedColumns[pair.NotMappedColumnName] = result - 1;
                    }
                    else
                    {
                        mappedColumns[pair.NotMappedColumnName] = -1;
                    }
                }
                else // Not mapped
                {
                    mappedColumns[pair.NotMappedColumnName] = -1;
                }
            }

            // Unmapped columns are removed from the caller's DataTable itself, so the table passed
            // in is changed. Each name must exist as a column, because DataColumnCollection.Remove
            // throws for an unknown name, and that exception propagates out of ExportFile instead
            // of being reported through message.
            foreach (var pair in mappedColumns)
            {
                if (pair.Value==-1)
                {
                    dt.Columns.Remove(pair.Key);
                }
            }
            // Set the ordinal
            SortedDictionary<int,string> sortdict=new SortedDictionary<int, string>();

            // The sorted dictionary orders the kept columns by target position. If two mappings
            // share a position, the later one replaces the earlier here, and the earlier column
            // stays in the table but is not moved.
            foreach (var pair in mappedColumns)
            {
                if (pair.Value != -1)
                {
                    sortdict[pair.Value] = pair.Key;
                }
            }
            // Ordinals are filled 0, 1, 2 and so on in sorted order, so gaps close up. With B=0
            // and A=2 from the example above, B goes to ordinal 0 and A to ordinal 1. Columns that
            // no mapping names stay in the table and end up after the reordered ones.
            int i = 0;
            foreach (var item in sortdict)
            {
                dt.Columns[item.Value].SetOrdinal(i++);
            }

            // message is set only by ToCSV; failures in the mapping steps above throw instead of
            // returning false.
            succeed = ToCSV(dt, path, include_head, out message);

            return succeed;

        }

        /// <summary>
        /// Renders each row as one CSV line in column order, and every line, the last included,
        /// ends with Environment.NewLine. An empty table gives only the header line, or an empty
        /// string when the header is off.
        /// </summary>
        public static string TableToCSVString(this DataTable table, bool includeHeader)
        {
            StringBuilder preBuilder = new StringBuilder();

            // Write Header
            if (includeHeader)
            {
                // Header names are written as they are, with no quoting.
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    preBuilder.Append(table.Columns[i].ColumnName);
                    preBuilder.Append(i == table.Columns.Count - 1 ? Environment.NewLine : ",");
                }
            }

            // These resolve through the switch in GetTypeFromSimpleName to System.String and
            // System.Double. The comparison below is exact, so only columns of exactly these types
            // get quotes or number formatting.
            Type strType = GetTypeFromSimpleName("string");
            Type doubleType = GetTypeFromSimpleName("double");
            // Write Content
            foreach (DataRow row in table.Rows)
            {
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    Type type = table.Columns[i].DataType;
                    
                    if (type.Equals(strType))
                    {
                        preBuilder.Append("\"");
                    }
                    if (type.Equals(doubleType))
                    {
                        // The invariant culture always uses a dot as the decimal separator, so a
                        // double never introduces a comma. The format keeps one to seven decimals:
                        // 3 gives "3.0", 1234.5 gives "1234.5" and 0.123456789 gives "0.1234568".
                        preBuilder.Append(string.Format(CultureInfo.InvariantCulture, "{0:0.0######}", row[i]));
                    }
                    else
                    {
                        // All other types, such as decimal, float and DateTime, go through
                        // StringBuilder.Append(object), which formats them with the current
                        // culture.
                        preBuilder.Append(row[i]);
                    }
                    if (type.Equals(strType))
                    {
                        preBuilder.Append("\"");
                    }

                    preBuilder.Append(i == table.Columns.Count - 1 ? Environment.NewLine : ",");
                }
            }
            return preBuilder.ToString();
        }

        /// <summary>
        /// Builds the full CSV text in memory before opening the file. Returns true on success; if
        /// the write throws, it returns false and puts the exception's message in message.
        /// Exceptions raised while the text is being built are not caught here.
        /// </summary>
        public static bool ToCSV(DataTable dt, string path, bool includeHeader, out string message)
        {
            message = "";

            string contents= TableToCSVString(dt,includeHeader);

            try
            {
                // WriteAllText creates the file, or overwrites an existing one completely.
                File.WriteAllText(path, contents);
            }
            catch (Exception E)
            {
                message = E.Message;
                return false;
            }

            return true;
        }


        /// <summary>
        /// Turns a C#-style type name such as "int", "bool?" or "double[]" into a Type, mapping
        /// known aliases to their System types. Throws ArgumentNullException for null.
        /// </summary>
        public static Type GetTypeFromSimpleName(string typeName)
        {
            if (typeName == null) throw new ArgumentNullException("typeName");

            // Only the first "[]" and the first "?" are removed, and each one only sets a flag.
            // For "int?", isNullable is set and the remaining "int" resolves through the switch.
            bool isArray = false;
            // We need to know if we're dealing with the array version of the given type
            if (typeName.IndexOf("[]") != -1)
            {
                isArray = true;
                // We need to remove the "[]" part of the string so our typeName resolution will be valid 
                typeName = typeName.Remove(typeName.IndexOf("[]"), 2);
            }

            bool isNullable = false;
            // We need to know if we're dealing with the nullable version of the given type
            if (typeName.IndexOf("?") != -1)
            {
                isNullable = true;
                // We need to remove the "?" part of the string so our typeName resolution will be valid 
                typeName = typeName.Remove(typeName.IndexOf("?"), 1);
            }


            // Lowercasing makes alias matching case-insensitive, so "Int32" and "INT" both reach
            // the int32/int cases.
            typeName = typeName.ToLower();
            string resolvedTypeName = null;
            switch (typeName)
            {
                case "bool":
                case "boolean":
                    resolvedTypeName = typeof(Boolean).FullName;
                    break;
                case "byte":
                    resolvedTypeName = typeof(Byte).FullName;
                    break;
                case "char":
                    resolvedTypeName = typeof(Char).FullName;
                    break;
                case "datetime":
                    resolvedTypeName = typeof(DateTime).FullName;
                    break;
                case "datetimeoffset":
                    resolvedTypeName = typeof(DateTimeOffset).FullName;
                    break;
                case "decimal":
                    resolvedTypeName = typeof(Decimal).FullName;
                    break;
                case "double":
                    resolvedTypeName = typeof(Double).FullName;
                    break;
                case "float":
                    resolvedTypeName = typeof(Single).FullName;
                    break;
                case "int16":
                case "short":
                    resolvedTypeName = typeof(Int16).FullName;
                    break;
                case "int32":
                case "int":
                    resolvedTypeName = typeof(Int32).FullName;
                    break;
                case "int64":
                case "long":
                    resolvedTypeName = typeof(Int64).FullName;
                    break;
                case "object":
                    resolvedTypeName = typeof(object).FullName;
                    break;
                case "sbyte":
                    resolvedTypeName = typeof(SByte).FullName;
                    break;
                case "string":
                    resolvedTypeName = typeof(String).FullName;
                    break;
                case "timespan":
                    resolvedTypeName = typeof(TimeSpan).FullName;
                    break;
                case "uint16":
                case "ushort":
                    resolvedTypeName = typeof(UInt16).FullName;
                    break;
                case "uint32":
                case "uint":
                    resolvedTypeName = typeof(UInt32).FullName;
                    break;
                case "uint64":
                case "ulong":
                    resolvedTypeName = typeof(UInt64).FullName;
                    break;
                // This default state will handle all types that are not defined as cases in this method, typically user defined types
                default:
                    break;
            }
            // If we've managed to resolve the name to an intrisic type, then concatenate the result
            if (resolvedTypeName != null)
            {
                // The array suffix is added before the Nullable wrapper. Example: "int?" becomes
                // "System.Nullable`1[System.Int32]", and "int[]" becomes "System.Int32[]".
                if (isArray)
                {
                    resolvedTypeName = resolvedTypeName + "[]";
                }
                if (isNullable)
                {
                    resolvedTypeName = "System.Nullable`1[" + resolvedTypeName + "]";
                }
            }
            else // Default to the string passed in as type name
            {
                // Names outside the switch reach Type.GetType lowercased and without their [] or ?
                // suffix. Type.GetType returns null when no type has that exact name.
                resolvedTypeName = typeName;
            }
            return Type.GetType(resolvedTypeName);
        }

    }

    /// <summary>
    /// XmlSerializer writes a fileParameters root holding one parameters element per mapping, with
    /// no wrapper element, plus a HasHeader element. Public fields are serialized just like
    /// properties.
    /// </summary>
    [XmlRoot("fileParameters")]
    public class FileColumnMappingParameters
    {
        [XmlElement("parameters")]
        public BindingList<ColumnMapping> ColumnMappingParams = new BindingList<ColumnMapping>();
        public bool HasHeader;

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to build instances in ReadXML.
        /// </summary>
        public FileColumnMappingParameters() { }
        
        /// <summary>
        /// A deep copy of FileColumnMappingParameters object. The BindingList is deep copied.
        /// </summary>
        /// <returns></returns>
        public FileColumnMappingParameters CloneNotBinding()
        {
            FileColumnMappingParameters cloneObj = new FileColumnMappingParameters();
            List<ColumnMapping> rawlist = new List<ColumnMapping>(this.ColumnMappingParams.Count);
            foreach (var item in this.ColumnMappingParams)
            {
                rawlist.Add(item.Clone());
            }
            // BindingList wraps the list it is given rather than copying it. rawlist is local, so
            // the clone's items are reachable only through the new BindingList, and handlers
            // attached to the original list do not carry over.
            cloneObj.ColumnMappingParams = new BindingList<ColumnMapping>(rawlist);
            cloneObj.HasHeader = this.HasHeader;
            return cloneObj;
        }

        public void AdoptValues(FileColumnMappingParameters fcmp)
        {
            // Refills the existing BindingList instead of replacing it, so controls bound to this
            // object stay attached. Passing this object as fcmp leaves the list empty, because
            // Clear runs before the copy loop reads it.
            this.ColumnMappingParams.RaiseListChangedEvents = false;

            this.ColumnMappingParams.Clear();
            foreach (var item in fcmp.ColumnMappingParams)
            {
                this.ColumnMappingParams.Add(item.Clone());
            }
            // Events are switched back on and one reset tells bound controls the list was
            // refilled.
            this.ColumnMappingParams.RaiseListChangedEvents = true;
            this.ColumnMappingParams.ResetBindings();

            this.HasHeader = fcmp.HasHeader;
        }

        public void AllToNoColumn()
        {
            // Every mapping is changed while list events are silenced, so bound controls get one
            // ResetBindings notification instead of one per item.
            this.ColumnMappingParams.RaiseListChangedEvents = false;
            foreach (var item in this.ColumnMappingParams)
            {
                item.MappedColumnName=ColumnMapping.NoColumn;
            }
            this.ColumnMappingParams.RaiseListChangedEvents = true;
            this.ColumnMappingParams.ResetBindings();

        }

        /// <summary>
        /// Matches each mapping's NotMappedColumnName to a header, ignoring spaces and case, and
        /// points the mapping at that header's column. Example: headers "Meter ID" and "Lat" with a
        /// mapping named "meterid" give index 0, so it becomes Column(1). Mappings with no matching
        /// header keep their previous MappedColumnName.
        /// </summary>
        public void ReadColumnHeaders(List<string> headers)
        {
            // Remove " " and lowercase
            List<string> convertedHeaders = new List<string>(headers.Count);
            foreach (var item in headers)
            {
               convertedHeaders.Add(item.Replace(" ", "").ToLower());
            }


            this.ColumnMappingParams.RaiseListChangedEvents = false;
            foreach (var item in this.ColumnMappingParams)
            {
                // read a not mapped name, convert to key to find match
                string convertedName = item.NotMappedColumnName.Replace(" ", "").ToLower();  
                // FindIndex returns the first match, so with duplicate headers the leftmost one
                // wins; -1 means no match.
                int colum = convertedHeaders.FindIndex(item2 => item2 == convertedName);

                // If found matching
                if (colum != -1)
                {
                    // The +1 gives a 1-based column number; ExportFile subtracts 1 from the number
                    // it parses from MappedColumnName.
                    item.MappedColumnName = ColumnMapping.Column(colum + 1);
                }
            }
            this.ColumnMappingParams.RaiseListChangedEvents = true;
            this.ColumnMappingParams.ResetBindings();

        }

        /// <summary>
        /// Returns a new object read from the XML file, or null on any failure, such as a missing
        /// file, malformed XML or a different root element, so callers must check for null.
        /// </summary>
        public static FileColumnMappingParameters ReadXML(string xmlParamFileName)
        {
            FileColumnMappingParameters param;
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(FileColumnMappingParameters));
                TextReader reader = new StreamReader(xmlParamFileName);
                // DTDs are refused and no XmlResolver is set, so the file cannot pull in external
                // entities.
                XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                XmlReader xmlReader = XmlReader.Create(reader, settings);

                param = (FileColumnMappingParameters)serializer.Deserialize(xmlReader);
                reader.Close();
            }
            catch (Exception)
            {
                // Just return null in the case of an exception.
                param = null;
            }
            return param;
        }

        /// <summary>
        /// Serializes this object to path, creating or overwriting the file. Returns false on any
        /// exception. The finally block closes the writer on both paths, and a file created before
        /// a failure stays on disk.
        /// </summary>
        public bool WriteXML(string path)
        {
            TextWriter writer = null;
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(FileColumnMappingParameters));
                writer = new StreamWriter(path);
                serializer.Serialize(writer, this);
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (writer!=null)
                {
                    writer.Close(); 
                }
            }
            return true;
        }

    }

}
