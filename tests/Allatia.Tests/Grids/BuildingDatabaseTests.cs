using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ALLATIA.Core;
using ALLATIA.Util;
using Xunit;

namespace Allatia.Tests.Grids
{
    using ALLATIA.Core.DatabaseInfo;
    using SyleRa;

    public class BuildingDatabaseTests
    {
        private static string MaterialFile(string dir, params string[] lines)
        {
            string file = Path.Combine(dir, "walls.mat");
            File.WriteAllLines(file, lines);
            return file;
        }

        [Fact]
        public void OkStoresTheBuildingFolderAndTheEditedWallMaterial()
        {
            string dir = DialogRunner.TempDir();
            string buildings = Directory.CreateDirectory(Path.Combine(dir, "buildings")).FullName;
            File.WriteAllText(Path.Combine(buildings, "b1.MCS"), "");
            string walls = MaterialFile(dir, "MATERIAL,Wall,Concrete,0.01,0.2", "DATA,900,10,6,12");
            BuildingDatabaseInfo info = new BuildingDatabaseInfo();
            info.WallMaterialTypeDataFilename = walls;
            BuildingDatabaseDlg dlg = new BuildingDatabaseDlg(info, new[] { "DAS template" });

            DialogResult result = DialogRunner.Run(dlg, () =>
            {
                DialogRunner.Find<TextBox>(dlg, "textBuildingFloorplanDirectory").Text = buildings;
                DialogRunner.Find<NumericUpDown>(dlg, "numericHeightErrorMargin").Value = 3.5m;
                DialogRunner.Find<Button>(dlg, "buttonOK").PerformClick();
            });

            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(buildings, info.BuildingFloorplanDatabasePath);
            Assert.Equal(3.5, info.BuildingHeightErrorMargin);

            // saved in the project's shared file as the frame keeps it, and read back by the project
            XmlDocument project = new XmlDocument();
            info.WriteXML(project.AppendChild(project.CreateElement("CommonData")));
            project.Save(Path.Combine(dir, "project.prj.xml"));
            DataPath.SetProjectDir(dir);
            Common common = new Common();
            Assert.True(common.ReadXML());
            Assert.Equal(buildings, common.BuildingDbInfo.BuildingFloorplanDatabasePath);
            Assert.Equal(3.5, common.BuildingDbInfo.BuildingHeightErrorMargin);

            ObstacleMaterialTypeDlg materials = new ObstacleMaterialTypeDlg(walls);
            DialogRunner.Run(materials, () =>
            {
                DataGridView types = DialogRunner.Find<DataGridView>(materials, "m_GridViewType");
                types.CurrentCell = types.Rows[0].Cells[2];
                types.Rows[0].Cells[2].Value = 0.35m;
                DialogRunner.Find<Button>(materials, "m_BtnOK").PerformClick();
            });

            Assert.Equal(new[] { "MATERIAL,Wall,Concrete,0.01,0.35", "DATA,900,10,6,12" }, File.ReadAllLines(walls));
        }

        private static void TypeRow(DataGridView grid, params string[] texts)
        {
            int row = grid.NewRowIndex;
            for (int col = 0; col < texts.Length; col++)
            {
                grid.CurrentCell = grid.Rows[row].Cells[col];
                grid.BeginEdit(true);
                grid.EditingControl.Text = texts[col];
            }
        }

        [Fact]
        public void AWallTypeAndItsDataRowTypedIntoTheGridsAreSaved()
        {
            string walls = MaterialFile(DialogRunner.TempDir(), "MATERIAL,Wall,Concrete,0.01,0.2", "DATA,900,10,6,12");
            ObstacleMaterialTypeDlg materials = new ObstacleMaterialTypeDlg(walls);
            DialogRunner.Run(materials, () =>
            {
                DataGridView types = DialogRunner.Find<DataGridView>(materials, "m_GridViewType");
                DataGridView data = DialogRunner.Find<DataGridView>(materials, "m_GridViewTypeData");
                types.Focus();
                TypeRow(types, "Brick", "0.05", "0.3");
                data.Focus();
                TypeRow(data, "2400", "20", "4.5", "9");
                Button ok = DialogRunner.Find<Button>(materials, "m_BtnOK");
                ok.Focus();
                ok.PerformClick();
            });

            Assert.Equal(new[] { "MATERIAL,Wall,Concrete,0.01,0.2", "DATA,900,10,6,12", "MATERIAL,Wall,Brick,0.05,0.3", "DATA,2400,20,4.5,9" }, File.ReadAllLines(walls));
        }

        [Fact]
        public void AWallTypeWithoutDataIsReportedAndTheFileIsNotWritten()
        {
            string walls = MaterialFile(DialogRunner.TempDir(), "MATERIAL,Wall,Concrete,0.01,0.2", "DATA,900,10,6,12", "MATERIAL,Wall,Brick,0.05,0.3");
            string[] given = File.ReadAllLines(walls);
            ObstacleMaterialTypeDlg materials = new ObstacleMaterialTypeDlg(walls);
            List<string> messages = new List<string>();
            DialogRunner.Run(materials, () =>
            {
                DialogRunner.Find<Button>(materials, "m_BtnOK").PerformClick();
                materials.Close();
            }, messages);

            Assert.Contains(messages, m => m.Contains("must have at least one data row.  Please resolve for: Brick"));
            Assert.Equal(given, File.ReadAllLines(walls));
        }
    }
}
