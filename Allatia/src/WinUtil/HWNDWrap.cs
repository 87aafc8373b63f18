/*
 * Wraps a window handle as an IWin32Window and copies it to HWNDForCSharpDlg.Handle; the field is
 * static, so every instance returns the latest handle.
 */
using System;
using System.Windows.Forms;


namespace ALLATIA.WinUtil
{
    public class HWNDWrap : IWin32Window
    {
        private static IntPtr m_hWnd;

        public HWNDWrap(IntPtr handle)
        {
            m_hWnd = handle;
            HWNDForCSharpDlg.Handle = handle;
        }

        public IntPtr Handle
        {
            get { return m_hWnd; }
        }
    }
}
