using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ALLATIA.Core;
using ALLATIA.Core.PropModel;
using ALLATIA.Core.Studies;
using ALLATIA.Core.SystemInfo._1G2G3G;
using ALLATIA.Core.Tx;
using ALLATIA.Core.Tx.Group;
using static ALLATIA.Core.Studies.Fortran.Global;

namespace BraleVio.Studies.PropagationModels
{
    /// <summary>
    /// The project's propagation models: each model's method and type, its model data through the
    /// type's sub-dialog, and the model used at each end of each link (zero-based indexes in the
    /// LINK entry of the index map). The models are edited in place; Cancel undoes the index edits.
    /// </summary>
    public class PropagationModelsDlg : Form
    {
        public enum ClassType { SITE, LINK, CPE };

        private SiteInfoList _SiteList;
        private TxGroups _TxGroups;
        private StudyPrefs _StudyPrefs;
        private Dictionary<ClassType, Dictionary<int, List<int>>> _PropModelIndexList;
        private SystemTypeInfos _1G2GSystemTypeInfos;
        private SystemTypeInfos _3GSystemTypeInfos;
        private CommonBlocksInfo _CommonBlocksInfo;
        private string _DbClutterAttenuationFile;

        private ListBox _lbModels;
        private ComboBox _cbModelType;
        private Button _btnModelData;
        private DataGridView _dgvLinks;

        public bool StudyFilesRemoved { get; private set; }

        public PropagationModelsDlg(SiteInfoList siteList, TxGroups txGroups, StudyPrefs studyPrefs,
            Dictionary<ClassType, Dictionary<int, List<int>>> propModelIndexList,
            SystemTypeInfos system1G2G, SystemTypeInfos system3G, CommonBlocksInfo commonBlocksInfo, string dbClutterAttenuationFile)
        {
            _SiteList = siteList;
            _TxGroups = txGroups;
            _StudyPrefs = studyPrefs;
            _PropModelIndexList = propModelIndexList;
            _1G2GSystemTypeInfos = system1G2G;
            _3GSystemTypeInfos = system3G;
            _CommonBlocksInfo = commonBlocksInfo;
            _DbClutterAttenuationFile = dbClutterAttenuationFile;
            InitializeComponent();

            foreach (PropModel model in _CommonBlocksInfo.PropModels)
                _lbModels.Items.Add(model.MethodName);
            DataGridViewComboBoxColumn first = (DataGridViewComboBoxColumn)_dgvLinks.Columns[1];
            DataGridViewComboBoxColumn second = (DataGridViewComboBoxColumn)_dgvLinks.Columns[2];
            foreach (object name in _lbModels.Items)
            {
                first.Items.Add(name);
                second.Items.Add(name);
            }
            if (_PropModelIndexList != null && _PropModelIndexList.ContainsKey(ClassType.LINK))
            {
                foreach (KeyValuePair<int, List<int>> link in _PropModelIndexList[ClassType.LINK])
                    _dgvLinks.Rows.Add((link.Key + 1).ToString(), ModelName(link.Value[0]), ModelName(link.Value[1]));
            }
            if (_lbModels.Items.Count > 0)
                _lbModels.SelectedIndex = 0;
        }

        private string ModelName(int index)
        {
            return index >= 0 && index < _lbModels.Items.Count ? (string)_lbModels.Items[index] : null;
        }

        private PropModel SelectedModel
        {
            get { return _lbModels.SelectedIndex < 0 ? null : _CommonBlocksInfo.PropModels[_lbModels.SelectedIndex]; }
        }

        private void _lbModels_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectedModel == null)
                return;
            _cbModelType.SelectedItem = PropModel.EnumTypeToString(SelectedModel.ModelType, "PropModelType");
        }

        private void _cbModelType_SelectedIndexChanged(object sender, EventArgs e)
        {
            PropModel model = SelectedModel;
            if (model == null || _cbModelType.SelectedItem == null)
                return;
            model.ModelType = (PropModel.PropModelType)PropModel.StringToEnum(model.ModelType, "PropModelType", (string)_cbModelType.SelectedItem);
            PropModel.PropModelType type = model.ModelType;
            _btnModelData.Enabled = type == PropModel.PropModelType.PMT_MODIFIED_SHORTRANGE_HATA
                || type == PropModel.PropModelType.PMT_OKUMURA_HATA || type == PropModel.PropModelType.PMT_COST_231_HATA
                || type == PropModel.PropModelType.PMT_SIMPLIFIED_INDOOR || type == PropModel.PropModelType.PMT_MEASUREMENT_DEFINED;
        }

        /// <summary>
        /// Opens the sub-dialog of the selected model's type.
        /// </summary>
        private void _btnModelData_Click(object sender, EventArgs e)
        {
            PropModel model = SelectedModel;
            switch (model.ModelType)
            {
                case PropModel.PropModelType.PMT_MODIFIED_SHORTRANGE_HATA:
                    new ModifiedShortRangeHataDataDlg(model).ShowDialog(this);
                    break;
                case PropModel.PropModelType.PMT_OKUMURA_HATA:
                case PropModel.PropModelType.PMT_COST_231_HATA:
                    OkumuraHataEnvironmentDataDlg ohDlg = new OkumuraHataEnvironmentDataDlg(model.OkumuraHataEnvironment);
                    if (ohDlg.ShowDialog(this) == DialogResult.OK)
                        model.OkumuraHataEnvironment = ohDlg.OkumuraHataType;
                    break;
                case PropModel.PropModelType.PMT_SIMPLIFIED_INDOOR:
                    new SupplementalDataDlg(model.Cost231_SimplifiedIndoorModelInfo).ShowDialog(this);
                    break;
                case PropModel.PropModelType.PMT_MEASUREMENT_DEFINED:
                    new SectorPropagationMeasOptionsDlg(_lbModels.SelectedIndex, _CommonBlocksInfo.PropModels,
                        _CommonBlocksInfo.ReceiveUnitInfos, _SiteList, _TxGroups, _StudyPrefs,
                        _1G2GSystemTypeInfos, _3GSystemTypeInfos, _CommonBlocksInfo.LinkRelInfos, _CommonBlocksInfo.UplinkIX,
                        _CommonBlocksInfo.BuildingDbInfo, _CommonBlocksInfo.GcvrDbInfo).ShowDialog(this);
                    break;
            }
        }

        /// <summary>
        /// Writes the chosen link models back into the LINK index map.
        /// </summary>
        private void _btnOK_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in _dgvLinks.Rows)
            {
                List<int> indices = _PropModelIndexList[ClassType.LINK][int.Parse((string)row.Cells[0].Value) - 1];
                indices[0] = _lbModels.Items.IndexOf(row.Cells[1].Value);
                indices[1] = _lbModels.Items.IndexOf(row.Cells[2].Value);
            }
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this._lbModels = new ListBox();
            this._cbModelType = new ComboBox();
            this._btnModelData = new Button();
            this._dgvLinks = new DataGridView();
            Button ok = new Button();
            Button cancel = new Button();
            this.SuspendLayout();
            this._lbModels.Location = new Point(12, 12);
            this._lbModels.Size = new Size(200, 160);
            this._lbModels.SelectedIndexChanged += new EventHandler(this._lbModels_SelectedIndexChanged);
            this._cbModelType.DropDownStyle = ComboBoxStyle.DropDownList;
            this._cbModelType.Items.AddRange(PropModel.PropModelTypeStrings);
            this._cbModelType.Location = new Point(220, 12);
            this._cbModelType.Size = new Size(220, 21);
            this._cbModelType.SelectedIndexChanged += new EventHandler(this._cbModelType_SelectedIndexChanged);
            this._btnModelData.Text = "Model data...";
            this._btnModelData.Location = new Point(220, 40);
            this._btnModelData.Size = new Size(100, 23);
            this._btnModelData.Click += new EventHandler(this._btnModelData_Click);
            this._dgvLinks.AllowUserToAddRows = false;
            this._dgvLinks.AllowUserToDeleteRows = false;
            this._dgvLinks.RowHeadersVisible = false;
            this._dgvLinks.Location = new Point(12, 180);
            this._dgvLinks.Size = new Size(428, 150);
            this._dgvLinks.Columns.Add("link", "Link");
            this._dgvLinks.Columns[0].ReadOnly = true;
            this._dgvLinks.Columns.Add(new DataGridViewComboBoxColumn() { HeaderText = "First end model", Width = 150 });
            this._dgvLinks.Columns.Add(new DataGridViewComboBoxColumn() { HeaderText = "Second end model", Width = 150 });
            ok.Text = "OK";
            ok.Location = new Point(284, 340);
            ok.Click += new EventHandler(this._btnOK_Click);
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.Location = new Point(365, 340);
            this.Controls.AddRange(new Control[] { this._lbModels, this._cbModelType, this._btnModelData, this._dgvLinks, ok, cancel });
            this.AcceptButton = ok;
            this.CancelButton = cancel;
            this.ClientSize = new Size(452, 375);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Propagation Models";
            this.ResumeLayout(false);
        }
    }
}
