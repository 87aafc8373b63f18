/*
 * Shows a placeholder in a TextBox while a mixed flag is set. Setting IsMixed to true writes the
 * placeholder into Text. The first keystroke that is not a modifier, arrow, paging or Tab key then
 * clears both the flag and the text before the base class handles it, so typing replaces the
 * placeholder instead of appending to it.
 */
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
            if (IsMixed && !IsModifierOrNavigationKey(e.KeyCode))
            {
                IsMixed = false;
                Text = "";
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Keys that return true leave the placeholder in place, so the user can move the caret,
        /// change focus or hold a modifier. Delete and Backspace are not listed, so they clear it.
        /// </summary>
        private static bool IsModifierOrNavigationKey(Keys key)
        {
            switch (key)
            {
                case Keys.ShiftKey:
                case Keys.ControlKey:
                case Keys.Menu:
                case Keys.LWin:
                case Keys.RWin:
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                case Keys.Home:
                case Keys.End:
                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.Tab:
                    return true;
                default:
                    return false;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
        }
    }
}
