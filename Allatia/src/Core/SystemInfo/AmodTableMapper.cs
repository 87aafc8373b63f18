/*
 * Collects adaptive modulation table names from the first field of each .amod file's first line
 * and keeps them sorted without duplicates. TableNames loads lazily; GetAmodTableIndex gives a
 * name's sorted position but loads nothing, so the set must be filled first, as the static
 * AmodTableIndex does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using ALLATIA.Util;
using System.Windows.Forms;
using ALLATIA.WinUtil;

namespace ALLATIA.Core.SystemInfo
{
    public class AmodTableMapper
    {
        public SortedSet<string> TableNames()
        {
            // An empty set, even after a scan found no files, causes a rescan on every call.
            if (_TableNames.Count == 0) LoadTables();
            return _TableNames;
        }

        private SortedSet<string> _TableNames = new SortedSet<string>();

        private void LoadTables()
        {
            string folder = DataPath.GetALLATIAConfigDir() + "Library Data\\Equipment\\Adaptive Modulation Tables";
            string[] fileNamesAbs;

            fileNamesAbs = Directory.GetFiles(folder, "*.amod");
            if (fileNamesAbs.Length == 0) return;     // no table file found.

            foreach (string nameAbs in fileNamesAbs)
            {
                StreamReader sr = new StreamReader(nameAbs);
                string firstLine = sr.ReadLine();
                sr.Close();
                string[] lst = firstLine.Split(',');
                string tableName = lst[0].Trim();
                // Whitespace is trimmed before quotes, so a field like ' "QPSK" ' becomes QPSK.
                tableName = tableName.Trim(new char[] { '"' });
                if (!_TableNames.Contains(tableName)) _TableNames.Add(tableName);
            }
        }

        public int GetAmodTableIndex(string amodTableName)
        {
            // Unknown names give 0, the same as the first table in order.
            if (!_TableNames.Contains(amodTableName)) return 0;
            int index = 0;
            foreach (string name in _TableNames)
            {
                // With names A, B and C, looking up C returns 2.
                if (name == amodTableName)
                {
                    return index;
                }
                index++;
            }
            
            return 0;
        }

        public static int AmodTableIndex(string amodTableName)
        {
            AmodTableMapper mapper = new AmodTableMapper();
            mapper.LoadTables();
            return mapper.GetAmodTableIndex(amodTableName);
        }
    }
}
