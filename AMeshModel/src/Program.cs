using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ALLATIA.Util;
using ALLATIA.Core.Cache;

namespace AMeshModel {
	static class Program {
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args) {
			// Both calls must come before any window is created; SetCompatibleTextRenderingDefault
			// throws once one exists.
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			DataPath.SetProjectDir(args.Length > 0 ? args[0] : "c:\\allatia\\projects\\mangle");
			// Run without the host frame: the project's Tx templates and groups stand for the host's.
			ALLATIA.Core.Standard standard = new ALLATIA.Core.Standard();
			standard.ReadXML();
			// The host defines the project's propagation models as propagation groups 1..N; the mesh
			// studies key their caches by the group's settings.
			for (int i = 0; i < standard.PropModels.Count; i++)
				allatia.propModel.Singleton_PropGroup.Add(new allatia.propModel.PropGroup(i + 1, (allatia.propBasics.PropModelType)standard.PropModels[i].ModelType));
			// The design process the host starts: MEGA unless named (LARGE_SCALE opens the mesh studies).
			AdvancedMesh.AdvancedMeshType type = args.Length > 1 ? (AdvancedMesh.AdvancedMeshType)Enum.Parse(typeof(AdvancedMesh.AdvancedMeshType), args[1]) : AdvancedMesh.AdvancedMeshType.MEGA;
			// The host passes the project's land use (ground cover) database: attenuation file, folder and type.
			ALLATIA.Core.Common common = new ALLATIA.Core.Common();
			common.ReadXML();
			ALLATIA.Core.DatabaseInfo.GroundCoverDatabaseInfo gcvr = common.GcvrDbInfo;
			Application.Run(new AdvancedMesh(type, gcvr.AttenuationFile, gcvr.GoundcoverData.Path, (int)gcvr.GoundcoverData.GetType(), standard.RF_Templates.GetTxTemplateNames().ToArray(), standard.TxGroups.ConvertAll(g => g.Name).ToArray(),
				new Dictionary<AdvancedMesh.DatabaseTypes, string>(), new ALLATIA.Core.StudyGridInfo()));
		}

	}
}
