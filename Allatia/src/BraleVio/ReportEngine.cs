/*
 * Turns forward slashes in the cache file path into backslashes and creates an empty export
 * settings list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BraleVio
{
	public class ReportEngine
	{
		public static void processExportWithCacheDir(string cacheFile, string templatePath, string outpath) {
			// For example, "a/b/c.tmp" becomes "a\b\c.tmp". Only the local parameter is
			// reassigned.
			cacheFile = cacheFile.Replace('/', '\\');
			LinkedList<Object> exportSettingsList = new LinkedList<Object>();
		}
	}
}
