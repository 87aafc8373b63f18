/*
 * Keeps the owner window handle recorded by HWNDWrap and moves a dialog onto that window's screen
 * when the left edges of the two screens' working areas are far apart.
 */
using System;
using System.Windows.Forms;
using System.Drawing;



namespace ALLATIA.WinUtil
{
    public static class HWNDForCSharpDlg
    {
        #region Public Properties

        public static IntPtr Handle { get; set; }
        #endregion Public Properties
        #region Public Methods

        public static void LocateDlgOverParent(Form dlgForm)
        {
            try
            {
                var myScreen = Screen.FromControl(dlgForm);
                var parentHandle = Screen.FromHandle(Handle);

                double offsetOnX;
                offsetOnX = parentHandle.WorkingArea.X - myScreen.WorkingArea.X;

                // E.g. the owner's screen has X 1920 and the dialog's screen has X 0: the offset
                // of 1920 exceeds 500, so the dialog's X becomes 1930 and its Y is kept.
                if (Math.Abs(offsetOnX) > 500)
                {
                    dlgForm.Location = new Point(parentHandle.WorkingArea.X + 10, dlgForm.Location.Y);
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion Public Methods
    }
}
