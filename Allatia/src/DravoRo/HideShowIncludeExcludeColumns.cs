using System;
using System.Windows.Forms;

namespace DravoRo
{
    /// <summary>
    /// Chooses how many include and exclude channel columns the sector channel grid shows (1 to 50
    /// each).
    /// </summary>
    public class HideShowIncludeExcludeColumns : Form
    {
        private NumericUpDown m_NudInclude = new NumericUpDown();
        private NumericUpDown m_NudExclude = new NumericUpDown();

        public HideShowIncludeExcludeColumns(int numInclude, int numExclude)
        {
            Label lblInclude = new Label();
            lblInclude.SetBounds(12, 14, 170, 20);
            lblInclude.Text = "Include channel columns shown:";
            Label lblExclude = new Label();
            lblExclude.SetBounds(12, 42, 170, 20);
            lblExclude.Text = "Exclude channel columns shown:";
            m_NudInclude.SetBounds(188, 12, 60, 20);
            m_NudExclude.SetBounds(188, 40, 60, 20);
            foreach (NumericUpDown nud in new[] { m_NudInclude, m_NudExclude })
            {
                nud.Minimum = 1;
                nud.Maximum = 50;
            }
            m_NudInclude.Value = Math.Max(1, Math.Min(50, numInclude));
            m_NudExclude.Value = Math.Max(1, Math.Min(50, numExclude));
            Button btnOK = new Button();
            btnOK.SetBounds(92, 72, 75, 25);
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            Button btnCancel = new Button();
            btnCancel.SetBounds(173, 72, 75, 25);
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { lblInclude, lblExclude, m_NudInclude, m_NudExclude, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Text = "Show Include/Exclude Columns";
            ClientSize = new System.Drawing.Size(260, 106);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        public int NumIncludeColumns
        {
            get { return (int)m_NudInclude.Value; }
        }

        public int NumExcludeColumns
        {
            get { return (int)m_NudExclude.Value; }
        }
    }
}
