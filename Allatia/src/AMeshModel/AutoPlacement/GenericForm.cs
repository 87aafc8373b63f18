using System;
using System.Drawing;
using System.Windows.Forms;

namespace AMeshModel.AutoPlacement
{
    /// <summary>
    /// Edits settings as raw text (JSON); OK is accepted only when the validator accepts the
    /// text, which is then in Raw.
    /// </summary>
    public class GenericForm : Form
    {
        TextBox box = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, AcceptsReturn = true, WordWrap = false, Font = new Font(FontFamily.GenericMonospace, 9) };
        Func<string, bool> validator;

        public string Raw { get { return box.Text; } }

        public GenericForm(string raw, Func<string, bool> validator)
        {
            this.validator = validator;
            Text = "Settings";
            ClientSize = new Size(480, 400);
            StartPosition = FormStartPosition.CenterParent;
            box.Text = raw;
            box.Location = new Point(8, 8);
            box.Size = new Size(464, 350);
            box.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Button ok = new Button { Text = "OK", Location = new Point(316, 367), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(397, 367), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            ok.Click += delegate
            {
                if (validator == null || validator(box.Text)) DialogResult = DialogResult.OK;
                else MessageBox.Show(this, "The settings could not be read.", Text);
            };
            Controls.AddRange(new Control[] { box, ok, cancel });
            CancelButton = cancel;
        }
    }
}
