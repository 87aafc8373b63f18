using System;
using System.Collections.Generic;
using System.Globalization;

namespace ALLATIA.Core.Channels
{
    partial class ChannelPlanTemplateVersion3
    {
        /// <summary>
        /// Reads the row lines that follow the two header lines: one comma-separated line per
        /// channel, its values in the row's column-name order (as WriteFile writes them).
        /// </summary>
        public List<IChannelPlanTemplateRow> GetFileRows(String fileName, IChannelPlanTemplateHeader header)
        {
            List<IChannelPlanTemplateRow> rows = new List<IChannelPlanTemplateRow>();
            try
            {
                List<string> lines = ChannelPlanTemplateUtilities.ReadCPTFile(fileName, 3, header.NumberOfRows);
                if ((lines == null) || (lines.Count != header.NumberOfRows))
                {
                    throw new System.Exception("cpt file: " + fileName + " is missing channel rows.");
                }
                for (int i = 0; i < lines.Count; i++)
                {
                    ChannelPlanTemplateRowVersion3 row = new ChannelPlanTemplateRowVersion3();
                    List<string> cells = ChannelPlanTemplateUtilities.ParseCSVLine(lines[i]);
                    // ParseCSVLine drops an empty last field (WriteFile leaves blank notes empty).
                    if (lines[i].TrimEnd().EndsWith(","))
                        cells.Add("");
                    List<string> cols = row.GetColumnNames();
                    if (cells.Count != cols.Count)
                    {
                        throw new System.Exception("Error reading channel plan template: line number " + (i + 3) + " contains " + cells.Count + " columns, it should contain " + cols.Count + ".");
                    }
                    for (int j = 0; j < cols.Count; j++)
                    {
                        string cell = cells[j].Trim();
                        string coltype = row.GetTypeFromColName(cols[j]);
                        if (coltype == "int")
                            row.SetValue(cols[j], Int32.Parse(cell));
                        else if (coltype == "double")
                            row.SetValue(cols[j], Double.Parse(cell, CultureInfo.InvariantCulture));
                        else if (coltype == "channeluseenum")
                            row.SetValue(cols[j], row.channelUseMap[cell]);
                        else
                            row.SetValue(cols[j], cell);
                    }
                    rows.Add(row);
                }
            }
            catch (System.Exception ex)
            {
                CPTExceptionEnum retEx = CPTExceptionEnum.VerifyCPTFileError;
                if (ex is CPTException)
                    retEx = ((CPTException)ex).ExceptionType;
                throw new CPTException(retEx, ex.ToString());
            }
            return rows;
        }
    }
}
