/*
 * Keeps the last pole file read in one static slot and rereads the file only when nothing is
 * cached yet, the path differs, or the file's last write time has changed. Problems are shown to
 * the user in message boxes rather than thrown.
 */
using System;
using System.Collections.Generic;
using ALLATIA.Core.Meters;
using System.IO;
using ALLATIA.Core.FileIO.DataFile;
using System.Windows.Forms;

namespace ALLATIA.Core.FileIO.Caching
{
    public static class TowerLocationsCache
    {
        public static DateTime lastWriteTime;
        private static List<TowerLocation> list = null;
        public static string lastPathAccessed = "";

        public static List<TowerLocation> GetTowers(string filepath)
        {
            if (!File.Exists(filepath))
            {
                MessageBox.Show(string.Format("Cannot find a file located at {0}. Please ensure the file exists on disk and you have permission to access it.", filepath), "Tower/Pole file location not found");
                // A missing file returns a fresh empty list and leaves the cached state as it was.
                return new List<TowerLocation>();
            }
            FileInfo info = new FileInfo(filepath);
            // A failed read leaves lastPathAccessed and lastWriteTime untouched, so the next call
            // tries again. The list returned is whatever ReadPoleFile put in its out parameter.
            if (list == null || filepath != lastPathAccessed || info.LastWriteTime != lastWriteTime)
            {   // file changed, so read the new one
                string err;
                if (TowerLocation.ReadPoleFile(filepath, out list, out err) )
                {
                    lastWriteTime = info.LastWriteTime;
                    lastPathAccessed = filepath;
                }
                else
                {
                    MessageBox.Show(err);
                }
            }
            return list;
        }
    }
}
