namespace BraleVio
{
    using System.Collections.Generic;
    using System.Data;
    using System.Text;

    /// <summary>
    /// Reads comma-separated text into a table of strings. Fields may be quoted with '"'; a doubled
    /// quote inside a quoted field is one quote, and quoted fields may span lines.
    /// </summary>
    public class CsvParser
    {
        public static DataTable Parse(string text, bool hasHeader)
        {
            List<List<string>> rows = new List<List<string>>();
            List<string> row = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < text.Length && text[i + 1] == '"')
                    {
                        field.Append('"');
                        i++;
                    }
                    else if (c == '"')
                        quoted = false;
                    else
                        field.Append(c);
                }
                else if (c == '"')
                    quoted = true;
                else if (c == ',')
                {
                    row.Add(field.ToString());
                    field.Length = 0;
                }
                else if (c == '\n' || c == '\r')
                {
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                        i++;
                    row.Add(field.ToString());
                    field.Length = 0;
                    rows.Add(row);
                    row = new List<string>();
                }
                else
                    field.Append(c);
            }
            if (field.Length > 0 || row.Count > 0)
            {
                row.Add(field.ToString());
                rows.Add(row);
            }

            DataTable table = new DataTable();
            int first = 0;
            if (hasHeader && rows.Count > 0)
            {
                foreach (string name in rows[0])
                    table.Columns.Add(table.Columns.Contains(name) ? "" : name);
                first = 1;
            }
            for (int r = first; r < rows.Count; r++)
            {
                while (table.Columns.Count < rows[r].Count)
                    table.Columns.Add();
                table.Rows.Add(rows[r].ToArray());
            }
            return table;
        }
    }
}
