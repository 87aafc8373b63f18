using System;
using System.Windows.Forms;

namespace ALLATIA.WinUtil.Ookii.Interop
{
    // This class used to  expose the handle of the current instance as an IWin32Window object. 
    // This handle should be the handle of the bindling window. 
    internal class WindowHandleWrapper : IWin32Window
    {
        #region Fields

        private IntPtr _handle;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Unlike HWNDWrap, each instance keeps its own handle, and making one does not change
        /// HWNDForCSharpDlg.Handle.
        /// </summary>
        public WindowHandleWrapper(IntPtr handle)
        {
            _handle = handle;
        }

        #endregion Constructors

        #region Properties

        public IntPtr Handle
        {
            get { return _handle; }
        }

        #endregion Properties
    }
}
