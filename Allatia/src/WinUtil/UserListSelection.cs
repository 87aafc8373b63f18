using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ALLATIA.WinUtil
{
    /// <summary>
    /// Lets the user pick one string of a list.
    /// </summary>
    public class UserListSelection : Form
    {
        private Label m_LblPrompt = new Label();
        private ComboBox m_CBItems = new ComboBox();
        private Button m_BtnOK = new Button();
        private Button m_BtnCancel = new Button();

        public UserListSelection(List<string> items, string prompt, int defaultIndex)
        {
            m_LblPrompt.SetBounds(12, 12, 360, 32);
            m_LblPrompt.Text = prompt;
            m_CBItems.SetBounds(12, 48, 360, 21);
            m_CBItems.DropDownStyle = ComboBoxStyle.DropDownList;
            m_CBItems.Items.AddRange(items.ToArray());
            if (defaultIndex >= 0 && defaultIndex < items.Count)
            {
                m_CBItems.SelectedIndex = defaultIndex;
            }
            m_BtnOK.SetBounds(216, 80, 75, 25);
            m_BtnOK.Text = "OK";
            m_BtnOK.DialogResult = DialogResult.OK;
            m_BtnCancel.SetBounds(297, 80, 75, 25);
            m_BtnCancel.Text = "Cancel";
            m_BtnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { m_LblPrompt, m_CBItems, m_BtnOK, m_BtnCancel });
            AcceptButton = m_BtnOK;
            CancelButton = m_BtnCancel;
            ClientSize = new System.Drawing.Size(384, 114);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Without Cancel (and the close box) the user has to choose.
        /// </summary>
        public void RemoveCancelButton()
        {
            Controls.Remove(m_BtnCancel);
            CancelButton = null;
            ControlBox = false;
        }

        public string GetSelectedString()
        {
            return m_CBItems.SelectedItem as string;
        }

        public int GetSelectedIndex()
        {
            return m_CBItems.SelectedIndex;
        }

        /// <summary>
        /// Asks which of the data columns 1..numColumns of a measurement file to use; returns its
        /// number.
        /// </summary>
        public static int GetSelectedDataColumn(int defaultColumn, int numColumns)
        {
            List<string> columns = new List<string>();
            for (int i = 1; i <= numColumns; i++)
            {
                columns.Add(i.ToString());
            }
            UserListSelection dlg = new UserListSelection(columns, "Data column to use:", defaultColumn - 1);
            dlg.Text = "Select Data Column";
            dlg.RemoveCancelButton();
            dlg.ShowDialog();
            return dlg.GetSelectedIndex() + 1;
        }
    }
}
