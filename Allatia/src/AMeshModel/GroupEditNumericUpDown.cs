/*
 * A numeric up-down that shows a placeholder instead of its value, "(multiple)" while IsMixed is
 * set and "---" while disabled. Any change of value clears IsMixed.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace AMeshModel {
    public class GroupEditNumericUpDown : NumericUpDown {
        private bool isMixed;

        public bool IsMixed {
            get => isMixed;
            set
            {
                var changed = isMixed != value;
                isMixed = value;

                // Revalidating only on a real change refreshes the shown text, so the placeholder
                // appears or goes away.
                if (changed) ValidateEditText();
            }
        }

        protected override void OnValueChanged(EventArgs e)
        {
            IsMixed = false;
            base.OnValueChanged(e);
        }

        protected override void UpdateEditText()
        {
            if (IsMixed)
                ((Control)this.Controls[1]).Text = "(multiple)";
            else if (!Enabled)
                ((Control)this.Controls[1]).Text = "---";
            else
                base.UpdateEditText();
        }
    }
}
