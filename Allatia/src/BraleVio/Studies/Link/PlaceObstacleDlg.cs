using System;
using System.Windows.Forms;
using ALLATIA.Core.Link;

namespace BraleVio.Studies.Link
{
    /// <summary>
    /// Type and height above ground of an obstacle placed on the link profile. Heights are shown
    /// in the project's units and handed back in metres.
    /// </summary>
    public class PlaceObstacleDlg : Form
    {
        const double M_TO_FT = 3.280839895013123;

        RadioButton _rbTree = new RadioButton();
        RadioButton _rbBuilding = new RadioButton();
        NumericUpDown _nudHeight = new NumericUpDown();
        Label _lblHeight = new Label();
        Label _lblTerrain = new Label();
        Button _btnOK = new Button();
        Button _btnCancel = new Button();
        bool _bMetric;

        public PlaceObstacleDlg(double obstacleHeightM, LinkObstacle.LinkObstaclesType obstacleType, double terrainElevationM, bool isMetric)
        {
            _bMetric = isMetric;
            string units = isMetric ? "m" : "ft";
            double scale = isMetric ? 1.0 : M_TO_FT;

            Text = "Obstacle";
            ClientSize = new System.Drawing.Size(260, 150);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;

            _rbTree.Text = "Tree";
            _rbTree.SetBounds(12, 10, 100, 20);
            _rbBuilding.Text = "Building";
            _rbBuilding.SetBounds(120, 10, 100, 20);
            _rbBuilding.Checked = obstacleType == LinkObstacle.LinkObstaclesType.BUILDING_EDIT;
            _rbTree.Checked = !_rbBuilding.Checked;

            _lblHeight.Text = "Height above ground (" + units + "):";
            _lblHeight.SetBounds(12, 42, 140, 20);
            _nudHeight.DecimalPlaces = 1;
            _nudHeight.Maximum = 100000;
            _nudHeight.SetBounds(156, 40, 90, 20);
            _nudHeight.Value = (decimal)Math.Min(Math.Max(obstacleHeightM * scale, 0.0), 100000.0);

            _lblTerrain.Text = "Terrain elevation: " + (terrainElevationM * scale).ToString("F1") + " " + units;
            _lblTerrain.SetBounds(12, 72, 236, 20);

            _btnOK.Text = "OK";
            _btnOK.DialogResult = DialogResult.OK;
            _btnOK.SetBounds(90, 114, 75, 24);
            _btnCancel.Text = "Cancel";
            _btnCancel.DialogResult = DialogResult.Cancel;
            _btnCancel.SetBounds(172, 114, 75, 24);

            Controls.AddRange(new Control[] { _rbTree, _rbBuilding, _lblHeight, _nudHeight, _lblTerrain, _btnOK, _btnCancel });
            AcceptButton = _btnOK;
            CancelButton = _btnCancel;
        }

        public LinkObstacle.LinkObstaclesType TheObstacleType
        {
            get { return _rbBuilding.Checked ? LinkObstacle.LinkObstaclesType.BUILDING_EDIT : LinkObstacle.LinkObstaclesType.TREE_EDIT; }
        }

        /// <summary>
        /// Height above ground in metres.
        /// </summary>
        public double ObstacleHeight
        {
            get { return _bMetric ? (double)_nudHeight.Value : (double)_nudHeight.Value / M_TO_FT; }
        }
    }
}
