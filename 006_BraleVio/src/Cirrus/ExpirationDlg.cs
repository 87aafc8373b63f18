using System.Drawing;
using System.Windows.Forms;

namespace BraleVio.Cirrus
{
    /// <summary>
    /// Notice shown by the frame when its expiry check finds a licence, lease or maintenance term
    /// expiring.
    /// </summary>
    public class ExpirationDlg : Form
    {
        public ExpirationDlg()
        {
            Label text = new Label();
            text.Text = "One or more of your licenses or maintenance agreements is expiring or has expired.\n"
                + "Please contact your sales representative to renew.";
            text.Location = new Point(12, 12);
            text.Size = new Size(400, 50);
            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.Location = new Point(337, 70);
            Controls.AddRange(new Control[] { text, ok });
            AcceptButton = ok;
            ClientSize = new Size(424, 105);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Expiration Notice";
        }
    }
}
