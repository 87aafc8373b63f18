using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ALLATIA.Core.Meters;
using Allatia.Tests.Grids;
using AMeshModel;
using AMeshModel.Meters;
using SyleRa.Grid_Stuff;
using Xunit;

namespace Allatia.Tests.Mesh
{
    /// <summary>
    /// Meters imported from a CSV through the import dialog become the raw meter file;
    /// one is edited in the spreadsheet and all are exported through the export dialog. A file
    /// with a latitude that is not a number is refused with its row and column.
    /// </summary>
    public class MeterImportExportTests
    {
        const BindingFlags bf = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        static ImportDlg<GridMeterPt> import(SpecifyEquipmentDlg dlg, string csv)
        {
            // the default mapping of SpecifyEquipmentDlg.ImportLocationsButton_Click: field n to column n
            var mappings = new BindingList<ColumnMapping>();
            int col = 1;
            foreach (var cm in GridMeterPt.GetImportColumnMapping())
            {
                cm.MappedColumnName = ColumnMapping.Column(col++);
                mappings.Add(cm);
            }
            var fcmp = new FileColumnMappingParameters();
            fcmp.ColumnMappingParams = mappings;
            fcmp.HasHeader = true;
            var parse = (ImportDlg<GridMeterPt>.ImportDelegate)Delegate.CreateDelegate(typeof(ImportDlg<GridMeterPt>.ImportDelegate), dlg, typeof(SpecifyEquipmentDlg).GetMethod("TryParseGridPts", bf));
            var imp = new ImportDlg<GridMeterPt>(fcmp, parse, "Import Small Cell/Meters", "Small Cell/Meters File:", csv);
            typeof(ImportDlg<GridMeterPt>).GetMethod("importButton_Click", bf).Invoke(imp, new object[] { null, EventArgs.Empty });
            return imp;
        }

        [Fact]
        public void ImportedMetersAreSavedEditedAndExported()
        {
            string dir = Path.Combine(Path.GetTempPath(), "meshMeters_" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(dir);
            try
            {
                ALLATIA.Util.DataPath.SetProjectDir(dir);
                AdvancedMesh am = new AdvancedMesh(AdvancedMesh.AdvancedMeshType.MEGA, "", "", 0, new string[0], new string[0],
                    new Dictionary<AdvancedMesh.DatabaseTypes, string>(), new ALLATIA.Core.StudyGridInfo());
                ModelParameters m = am.Model_params;
                var dlg = new SpecifyEquipmentDlg(m, new ALLATIA.Core.StudyGridInfo(), true);

                File.WriteAllLines(dir + "bad.csv", new[] { "lat,lng,id,type,rssi,addr,key,label,height", "32.7x,-97.1,A1,0,-70,,,,3" });
                var bad = import(dlg, dir + "bad.csv");
                Assert.False(bad.ImportWasSuccessful);
                Assert.Equal("Row: 1 column: 1 is not a decimal value or cannot be read.", ((Label)typeof(ImportDlg<GridMeterPt>).GetField("importSuccessLabel", bf).GetValue(bad)).Text);

                File.WriteAllLines(dir + "in.csv", new[] { "lat,lng,id,type,rssi,addr,key,label,height",
                    "32.70,-97.10,A1,0,-70,1 Main St,K1,first,3", "32.71,-97.11,A2,0,-71,2 Main St,K2,second,4", "32.72,-97.12,A3,0,-72,3 Main St,K3,third,5" });
                var imp = import(dlg, dir + "in.csv");
                Assert.True(imp.ImportWasSuccessful);
                typeof(ModelParameters).GetMethod("InitializeRawPoints", bf).Invoke(m, new object[] { imp.Results.Select(p => p.ToMeterPt()).ToList(), dir + "Meters.csv" });

                object[] read = { null };
                Assert.True((bool)typeof(ModelParameters).GetMethod("getRawPtsFromFile", bf).Invoke(m, read));
                var saved = (List<ALLATIA.Core.SmartGrid.MeterPt>)read[0];
                Assert.Equal(new[] { 32.70, 32.71, 32.72 }, saved.Select(p => p.latitude).ToArray());
                Assert.Equal(new[] { -97.10, -97.11, -97.12 }, saved.Select(p => p.longitude).ToArray());

                // edit the second meter's label in the spreadsheet, then export through its dialog
                var rows = new SortableBindList<GridMeterPt>();
                foreach (var p in imp.Results) rows.Add(p);
                rows[1].Label = "edited";
                var sheet = new MetersSpreadsheet<GridMeterPt>(rows, canShowResults: false);
                string outCsv = dir + "out.csv";
                EventHandler export = null;
                export = (s, e) =>
                {
                    var ex = Application.OpenForms.OfType<ExportDlg>().FirstOrDefault();
                    if (ex == null) return;
                    Application.Idle -= export;
                    object[] args = { outCsv, null };
                    typeof(ExportDlg).GetMethod("DoExportData", bf).Invoke(ex, args);
                    ex.DialogResult = DialogResult.OK;
                };
                Application.Idle += export;
                sheet.GetType().GetMethod("m_BtnExport_Click", bf).Invoke(sheet, new object[] { null, EventArgs.Empty });

                string[] lines = File.ReadAllLines(outCsv);
                // no header by default
                Assert.Equal(3, lines.Length);
                Assert.Contains("edited", lines[1]);
                Assert.Contains("A3", lines[2]);
                Assert.True(File.Exists(ALLATIA.Util.DataPath.GetSmartGridDir() + "/RawMeterExportParameters.xml"));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// The meter types file saved under a locale with a decimal comma, one description holding
        /// a comma and a gap in the type IDs, is read back (without model parameters, as the
        /// style dialog reads it) with every value as saved.
        /// </summary>
        [Fact]
        public void MeterTypesAreReadBackAsSaved()
        {
            string file = Path.Combine(Path.GetTempPath(), "meshMeterTypes_" + Guid.NewGuid().ToString("N") + ".csv");
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                var types = new MeterTypeList();
                types.Types.Add(new MeterType { meterTypeID = 0, description = "pole, north", Frequency = 900, tx_power = 20, rx_threshold = -85, antenna_height = 3.5 });
                types.Types.Add(new MeterType { meterTypeID = 2, description = "roof", Frequency = 2400, tx_power = 27, rx_threshold = -90, antenna_height = 10.5 });
                typeof(MeterTypeList).GetMethod("WriteToFile", bf).Invoke(types, new object[] { file });

                var read = (MeterTypeList)typeof(MeterTypeList).GetMethod("GetMeterTypesFromFileInner", bf).Invoke(null, new object[] { file, null });
                Assert.Equal(new[] { 0, 1, 2 }, read.Types.Select(t => t.meterTypeID).ToArray());
                Assert.Equal("pole, north", read.Types[0].description);
                Assert.Equal(new[] { 900.0, 900.0, 2400.0 }, read.Types.Select(t => t.Frequency).ToArray());
                Assert.Equal(new[] { 20.0, 20.0, 27.0 }, read.Types.Select(t => t.tx_power).ToArray());
                Assert.Equal(new[] { 3.5, 3.5, 10.5 }, read.Types.Select(t => t.antenna_height).ToArray());
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                File.Delete(file);
            }
        }

        [Fact]
        public void AFailedExportIsReportedAndCanBeRetried()
        {
            string dir = Path.Combine(Path.GetTempPath(), "meshMeters_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                var dt = new System.Data.DataTable();
                dt.Columns.Add("id", typeof(string));
                dt.Columns.Add("note", typeof(string));
                dt.Rows.Add("A1", "dropped");
                var fcmp = new FileColumnMappingParameters();
                fcmp.ColumnMappingParams.Add(new ColumnMapping(1, "id", ColumnMapping.Column(1), "string", "id", false, null));
                fcmp.ColumnMappingParams.Add(new ColumnMapping(2, "note", ColumnMapping.NoColumn, "string", "note", true, null));
                using (var ex = new ExportDlg(fcmp, dt, "Export Meters"))
                {
                    MethodInfo doExport = typeof(ExportDlg).GetMethod("DoExportData", bf);
                    // a folder that does not exist: the save fails and says so
                    Assert.False((bool)doExport.Invoke(ex, new object[] { Path.Combine(dir, "missing", "out.csv"), null }));
                    // the user picks another file: the export is done again from the same data
                    string outCsv = Path.Combine(dir, "out.csv");
                    Assert.True((bool)doExport.Invoke(ex, new object[] { outCsv, null }));
                    Assert.Equal(new[] { "\"A1\"" }, File.ReadAllLines(outCsv));
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void AppendingPointsWhenTheBoundaryFileIsMissingLeavesTheMeterFileAsItWas()
        {
            string dir = MeshProject.WriteMeters("meshMetersC");
            try
            {
                ModelParameters m = MeshProject.Open(dir).Model_params;
                var cpp = new CreatePointsParameters { useSAB = true, PolygonFilepath = dir + "missing.bna" };
                var cmp = new CreateMeterPoints(cpp, m, new ALLATIA.Core.StudyGridInfo(), "");
                var messages = new List<string>();
                DialogRunner.Run(cmp, () =>
                {
                    typeof(CreateMeterPoints).GetMethod("butAddPoints_Click", bf).Invoke(cmp, new object[] { null, EventArgs.Empty });
                    cmp.Close();
                }, messages);
                Assert.Contains("Boundary file not found.", messages);

                object[] read = { null };
                Assert.True((bool)typeof(ModelParameters).GetMethod("getRawPtsFromFile", bf).Invoke(m, read));
                Assert.Equal(12, ((List<ALLATIA.Core.SmartGrid.MeterPt>)read[0]).Count);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
