using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static ALLATIA.Core.Studies.Fortran.Global;

namespace Allatia.Tests.BraleVio
{
    using ALLATIA.Core.PropModel;
    using ALLATIA.Core.Studies;
    using ALLATIA.Core.SystemInfo._1G2G3G;
    using ALLATIA.Core.Tx;
    using ALLATIA.Core.Tx.Group;
    using global::BraleVio.Studies.PropagationModels;

    /// <summary>
    /// The project's propagation models and the model at each link end.
    /// </summary>
    public class PropagationModelsDlgTests
    {
        [Fact]
        public void OkStoresTheChosenModelOfEachLinkEnd()
        {
            CommonBlocksInfo cbi = new CommonBlocksInfo();
            cbi.PropModels = new ALLATIA.Core.PropModel.PropModels();
            cbi.PropModels.Add(new PropModel { MethodName = "Urban Hata", ModelType = PropModel.PropModelType.PMT_OKUMURA_HATA });
            cbi.PropModels.Add(new PropModel { MethodName = "Free space", ModelType = PropModel.PropModelType.PMT_FREE_SPACE_RMD });
            var links = new Dictionary<int, List<int>> { { 0, new List<int> { 0, 0 } }, { 1, new List<int> { 1, 0 } } };
            var map = new Dictionary<PropagationModelsDlg.ClassType, Dictionary<int, List<int>>> { { PropagationModelsDlg.ClassType.LINK, links } };

            using (PropagationModelsDlg dlg = new PropagationModelsDlg(new SiteInfoList(), new ALLATIA.Core.Tx.Group.TxGroups(), new ALLATIA.Core.Studies.StudyPrefs(), map,
                new SystemTypeInfos(false), new SystemTypeInfos(true), cbi, ""))
            {
                dlg.Show();
                DataGridView grid = dlg.Controls.OfType<DataGridView>().Single();
                Assert.Equal("Free space", grid.Rows[1].Cells[1].Value);
                grid.Rows[0].Cells[2].Value = "Free space";
                dlg.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                Assert.Equal(DialogResult.OK, dlg.DialogResult);
            }
            Assert.Equal(new[] { 0, 1 }, links[0]);
            Assert.Equal(new[] { 1, 0 }, links[1]);
        }
    }
}
