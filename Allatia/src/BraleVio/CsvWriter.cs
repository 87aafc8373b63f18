namespace BraleVio
{
    using System.Data;
    using System.IO;

    /// <summary>
    /// Writes a table as comma-separated lines, the header taken from the column captions.
    /// </summary>
    public class CsvWriter
    {
        public static void WriteToStream(TextWriter stream, DataTable table, bool header, bool quoteall)
        {
            if (header)
            {
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    WriteItem(stream, table.Columns[i].Caption, quoteall);
                    stream.Write(i < table.Columns.Count - 1 ? "," : "\r\n");
                }
            }
            foreach (DataRow row in table.Rows)
            {
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    WriteItem(stream, row[i], quoteall);
                    stream.Write(i < table.Columns.Count - 1 ? "," : "\r\n");
                }
            }
        }

        private static void WriteItem(TextWriter stream, object item, bool quoteall)
        {
            string s = item == null ? "" : item.ToString();
            if (quoteall || s.IndexOfAny("\",\r\n".ToCharArray()) >= 0)
                stream.Write("\"" + s.Replace("\"", "\"\"") + "\"");
            else
                stream.Write(s);
        }
    }
}
