using System;
using System.Windows.Forms;
using ALLATIA.Util;
using ALLATIA.Core.Cache;

namespace AMeshModel {
	static class Program {
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() {
			// Both calls must come before any window is created; SetCompatibleTextRenderingDefault
			// throws once one exists.
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			DataPath.SetProjectDir("c:\\allatia\\projects\\mangle");
		}
	}
}
