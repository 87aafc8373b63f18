using System;
using System.Windows.Forms;

namespace ALLATIA.WinUtil
{
    /// <summary>
    /// Asks one question and returns the typed answer in Input.
    /// </summary>
    public class UserInputDlg : Form
    {
        private Label m_LblQuestion = new Label();
        private TextBox m_TBInput = new TextBox();
        private Button m_BtnOK = new Button();
        private Button m_BtnCancel = new Button();

        public UserInputDlg()
        {
            m_LblQuestion.SetBounds(12, 12, 280, 20);
            m_TBInput.SetBounds(12, 36, 280, 20);
            m_BtnOK.SetBounds(136, 66, 75, 25);
            m_BtnOK.Text = "OK";
            m_BtnOK.DialogResult = DialogResult.OK;
            m_BtnCancel.SetBounds(217, 66, 75, 25);
            m_BtnCancel.Text = "Cancel";
            m_BtnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { m_LblQuestion, m_TBInput, m_BtnOK, m_BtnCancel });
            AcceptButton = m_BtnOK;
            CancelButton = m_BtnCancel;
            ClientSize = new System.Drawing.Size(304, 100);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        public string Question
        {
            get { return m_LblQuestion.Text; }
            set { m_LblQuestion.Text = value; }
        }

        public string Input
        {
            get { return m_TBInput.Text; }
            set { m_TBInput.Text = value; }
        }
    }
}
