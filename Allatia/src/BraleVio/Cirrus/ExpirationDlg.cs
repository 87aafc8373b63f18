using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ALLATIA.Core.Cirrus;

namespace BraleVio.Cirrus
{
    /// <summary>
    /// Lists the licensed items and when each expires, or why they could not be read.
    /// </summary>
    public class ExpirationDlg : Form
    {
        public ExpirationDlg()
        {
            Text = "Licence Expiration";
            Width = 420;
            Height = 240;
            StartPosition = FormStartPosition.CenterScreen;
            TextBox text = new TextBox();
            text.Multiline = true;
            text.ReadOnly = true;
            text.Dock = DockStyle.Fill;
            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.Dock = DockStyle.Bottom;
            AcceptButton = ok;
            Controls.Add(text);
            Controls.Add(ok);
            try
            {
                List<string> lines = new List<string>();
                foreach (KeyValuePair<string, DateTime> item in new ExpirationChecker().GetExpirations())
                {
                    lines.Add(item.Key + ": expires " + item.Value.ToShortDateString());
                }
                text.Text = string.Join(Environment.NewLine, lines);
            }
            catch (Exception ex)
            {
                text.Text = ex.Message;
            }
        }
    }
}
