using System.Drawing;
using System.Windows.Forms;

namespace AMeshModel
{
    /// <summary>
    /// A message box whose two buttons carry the given texts; the first answers OK, the second
    /// Cancel.
    /// </summary>
    internal static class CustomMessageBox
    {
        internal static DialogResult Show(string title, string message, string okText, string cancelText)
        {
            using (Form f = new Form())
            {
                f.Text = title;
                f.FormBorderStyle = FormBorderStyle.FixedDialog;
                f.StartPosition = FormStartPosition.CenterParent;
                f.MinimizeBox = false;
                f.MaximizeBox = false;
                f.ClientSize = new Size(400, 160);
                Label l = new Label { Text = message, Location = new Point(12, 12), Size = new Size(376, 100) };
                Button ok = new Button { Text = okText, DialogResult = DialogResult.OK, Location = new Point(220, 125) };
                Button cancel = new Button { Text = cancelText, DialogResult = DialogResult.Cancel, Location = new Point(305, 125) };
                f.Controls.AddRange(new Control[] { l, ok, cancel });
                f.AcceptButton = ok;
                f.CancelButton = cancel;
                return f.ShowDialog();
            }
        }
    }
}
