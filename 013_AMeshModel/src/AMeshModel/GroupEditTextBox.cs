using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace AMeshModel {
    internal class GroupEditTextBox : TextBox
    {
        private bool isMixed;

        public bool IsMixed
        {
            get => isMixed;
            set
            {
                var val = value;
                // Setting false leaves the placeholder text in place. OnKeyDown is what clears it.
                if (val) Text = "(multiple)";

                isMixed = val;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The placeholder is cleared before the key is handled, so the first keystroke starts
            // fresh text.
            if (IsMixed)
            {
                IsMixed = false;
                Text = "";
            }

            base.OnKeyDown(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
        }
    }
}
