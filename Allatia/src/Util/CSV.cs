using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

namespace ALLATIA.Util
{
    /// <summary>
    /// Comma-separated files: row splitting (fields may be double-quoted, with "" for a quote),
    /// reading into ICSVReadable records or a DataTable, and quoting of text fields.
    /// </summary>
    public static class CSV
    {
        /// <summary>Splits one line into fields; surrounding quotes are removed, other white space kept.</summary>
        public static string[] ParseRow(string line)
        {
            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool inQuotes = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (inQuotes)
                {
                    if (c != '"')
                        field.Append(c);
                    else if (i + 1 < line.Length && line[i + 1] == '"')
                        field.Append(line[++i]);
                    else
                        inQuotes = false;
                }
                else if (c == '"' && field.ToString().Trim().Length == 0)
                {
                    field.Length = 0;
                    inQuotes = true;
                }
                else if (c == ',')
                {
                    fields.Add(field.ToString());
                    field.Length = 0;
                }
                else
                    field.Append(c);
            }
            fields.Add(field.ToString());
            return fields.ToArray();
        }

        /// <summary>All non-blank lines of the file, split into fields.</summary>
        public static bool ReadFile(string file, out List<string[]> lines, out string message)
        {
            lines = new List<string[]>();
            message = "";
            try
            {
                foreach (string line in File.ReadLines(file))
                {
                    if (line.Trim().Length > 0)
                        lines.Add(ParseRow(line));
                }
                return true;
            }
            catch (Exception ex)
            {
                message = "Error reading " + file + ": " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Reads each non-blank line into a new T. A line T refuses is left out; when
        /// reportRejected is set it is named in message and the result is false.
        /// </summary>
        public static bool ReadFileA<T>(string file, out List<T> records, out string message, bool reportRejected = true)
            where T : ICSVReadable, new()
        {
            return ReadRecords(file, 0, out records, out message, reportRejected);
        }

        /// <summary>Reads the pole/tower records of the file, from the row startRow (0-based) on.</summary>
        public static bool ReadPOLEFileDirect<T>(string file, out List<T> records, out string message, int startRow)
            where T : ICSVReadable, new()
        {
            return ReadRecords(file, startRow, out records, out message, true);
        }

        private static bool ReadRecords<T>(string file, int startRow, out List<T> records, out string message, bool reportRejected)
            where T : ICSVReadable, new()
        {
            records = new List<T>();
            message = "";
            int rejected = 0;
            int row = 0;
            try
            {
                foreach (string line in File.ReadLines(file))
                {
                    row++;
                    if (row <= startRow || line.Trim().Length == 0)
                        continue;
                    T record = new T();
                    if (record.ReadCSVLine(ParseRow(line)))
                        records.Add(record);
                    else if (rejected++ == 0)
                        message = "Could not read line " + row + " of " + file + ": " + line;
                }
            }
            catch (Exception ex)
            {
                message = "Error reading " + file + ": " + ex.Message;
                return false;
            }
            if (rejected > 1)
                message += " (" + rejected + " lines not read)";
            return !reportRejected || rejected == 0;
        }

        /// <summary>Number of fields in the first non-blank line of the file.</summary>
        public static int GetRecordSize(string file)
        {
            foreach (string line in File.ReadLines(file))
            {
                if (line.Trim().Length > 0)
                    return ParseRow(line).Length;
            }
            return 0;
        }

        /// <summary>
        /// The file as a table of text columns. With hasHeader the first line names the columns;
        /// skipFirstLine drops the first line (e.g. a title line) before that.
        /// </summary>
        public static DataTable GetDataFromCSVFile(string file, bool hasHeader, bool skipFirstLine = false)
        {
            DataTable table = new DataTable();
            bool first = true;
            bool skip = skipFirstLine;
            foreach (string line in File.ReadLines(file))
            {
                if (skip)
                {
                    skip = false;
                    continue;
                }
                if (line.Trim().Length == 0)
                    continue;
                string[] fields = ParseRow(line);
                if (first)
                {
                    first = false;
                    for (int i = 0; i < fields.Length; i++)
                        table.Columns.Add(hasHeader && !table.Columns.Contains(fields[i].Trim()) ? fields[i].Trim() : "Column" + (i + 1));
                    if (hasHeader)
                        continue;
                }
                for (int i = table.Columns.Count; i < fields.Length; i++)
                    table.Columns.Add("Column" + (i + 1));
                table.Rows.Add(fields);
            }
            return table;
        }

        public static List<string[]> ConvertDataTableToStringArrayList(DataTable table)
        {
            List<string[]> list = new List<string[]>(table.Rows.Count);
            foreach (DataRow row in table.Rows)
            {
                string[] fields = new string[table.Columns.Count];
                for (int i = 0; i < fields.Length; i++)
                    fields[i] = row[i] == DBNull.Value ? "" : row[i].ToString();
                list.Add(fields);
            }
            return list;
        }

        /// <summary>The text as one CSV field: quoted (quotes doubled) when it holds a comma, quote or line break.</summary>
        public static string ToCsvString(string text)
        {
            if (text.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) < 0)
                return text;
            return "\"" + text.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>As ToCsvString; null gives an empty field.</summary>
        public static string ToCsvStringEvenIfNull(string text)
        {
            return text == null ? "" : ToCsvString(text);
        }
    }
}
