using System.Windows.Forms;
using ALLATIA.Core.Link;

namespace BraleVio.Studies.Link
{
    /// <summary>
    /// Shows how the path loss of the focused link is made up: the free-space loss, the losses the
    /// link calculation added to it, and each obstruction on the path with its own loss.
    /// </summary>
    public class ObstaclePathLossDlg : Form
    {
        ListView _lvLosses = new ListView();
        Button _btnClose = new Button();

        public ObstaclePathLossDlg(PathLossInfo pathLossInfo, double freeSpaceLoss)
        {
            Text = "Path Loss";
            ClientSize = new System.Drawing.Size(420, 330);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;

            _lvLosses.View = View.Details;
            _lvLosses.FullRowSelect = true;
            _lvLosses.SetBounds(8, 8, 404, 280);
            _lvLosses.Columns.Add("", 170);
            _lvLosses.Columns.Add("Distance (km)", 80);
            _lvLosses.Columns.Add("Height (m)", 70);
            _lvLosses.Columns.Add("Loss (dB)", 70);

            AddRow("Free space loss", "", "", freeSpaceLoss);
            AddRow("Excess path loss", "", "", pathLossInfo.ExcessPathLoss);
            AddRow("Clutter loss", "", "", pathLossInfo.ClutterLoss);
            AddRow("Atmospheric loss", "", "", pathLossInfo.AtmosphericLoss);
            int n = 0;
            foreach (PathLossInfo.ClutterPathInfo obstruction in pathLossInfo.ClutterPathLossData)
            {
                AddRow("Obstruction " + (++n), obstruction.obstructionDistance.ToString("F3"),
                    obstruction.obstructionHeight.ToString("F1"), obstruction.obstructionLoss);
            }

            _btnClose.Text = "Close";
            _btnClose.DialogResult = DialogResult.OK;
            _btnClose.SetBounds(337, 296, 75, 24);
            Controls.Add(_lvLosses);
            Controls.Add(_btnClose);
            AcceptButton = CancelButton = _btnClose;
        }

        void AddRow(string name, string distance, string height, double loss)
        {
            _lvLosses.Items.Add(new ListViewItem(new string[] { name, distance, height, loss.ToString("F2") }));
        }
    }
}
