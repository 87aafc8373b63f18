namespace BraleVio.MapMode
{
    using System;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Floating tool window for switching the map mode.
    /// </summary>
    public class MapModeSelector : Form
    {
        /// <summary>
        /// Sends the specified message to a window or windows. The SendMessage function calls the window procedure for the specified window and does not return until the window procedure has processed the message. To send a message and return immediately, use the PostMessage or SendNotifyMessage function.
        /// </summary>
        /// <param name="hwnd">A handle to the window whose window procedure will receive the message. If this parameter is HWND_BROADCAST ((HWND)0xffff), the message is sent to all top-level windows in the system, including disabled or invisible unowned windows, overlapped windows, and pop-up windows; but the message is not sent to child windows.</param>
        /// <param name="Msg">The message to be sent.For lists of the system-provided messages, see System-Defined Messages.</param>
        /// <param name="wParam">Additional message-specific information.</param>
        /// <param name="lParam">Additional message-specific information.</param>
        /// <returns>The result of the message processing.</returns>
        [DllImport("user32.dll")]
        public static extern int SendMessage(int hwnd, uint Msg, long wParam, long lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessageNative(IntPtr hwnd, uint Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Shared instance. It is replaced once hidden or closed, because a closed form reports
        /// Visible as false.
        /// </summary>
        private static MapModeSelector _Singleton;
        private IWin32Window _owner;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ToolStrip _toolStripMapMode;
        private ToolStripButton _tsbArrow;
        private ToolStripButton _tsbSiteRemove;

        /// <summary>
        /// owner is kept only as the target window for the mode-change message. It is not set as
        /// the form's Owner.
        /// </summary>
        public MapModeSelector(IWin32Window owner)
        {
            _owner = owner;

            InitializeComponent();
        }

        /// <summary>
        /// Returns the window while it is showing, otherwise a new one bound to this owner. The
        /// caller must show it.
        /// </summary>
        public static MapModeSelector GetMapModeSelector(IWin32Window owner)
        {
            if (_Singleton == null || !_Singleton.Visible)
            {
                _Singleton = new MapModeSelector(owner);
            }
            return _Singleton;
        }

        private void toolStripBtnClick(object sender, EventArgs e)
        {
            ToolStripButton btn = sender as ToolStripButton;
            // CheckOnClick flips Checked before Click fires, so Checked holds the new state.
            // Unchecking a button does nothing, which can leave both buttons unchecked.
            if (btn != null && btn.Checked)
            {
                // Checking one button unchecks the other, so at most one is checked.
                if (btn == _tsbArrow)
                {
                    _tsbSiteRemove.Checked = false;
                }
                else
                {
                    _tsbArrow.Checked = false;
                    // 273 is WM_COMMAND, and SendMessage blocks until the owner's window procedure
                    // handles it. Only site mode sends a message; normal mode just updates the
                    // buttons.
                    SendMessageNative(_owner.Handle, Convert.ToUInt32(273), new IntPtr(32811), IntPtr.Zero);
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true to release managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapModeSelector));
            this._toolStripMapMode = new System.Windows.Forms.ToolStrip();
            this._tsbArrow = new System.Windows.Forms.ToolStripButton();
            this._tsbSiteRemove = new System.Windows.Forms.ToolStripButton();
            this._toolStripMapMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // _toolStripMapMode
            // 
            this._toolStripMapMode.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._tsbArrow,
            this._tsbSiteRemove});
            this._toolStripMapMode.Location = new System.Drawing.Point(0, 0);
            this._toolStripMapMode.Name = "_toolStripMapMode";
            this._toolStripMapMode.Size = new System.Drawing.Size(504, 25);
            this._toolStripMapMode.TabIndex = 0;
            this._toolStripMapMode.Text = "toolStrip1";
            // 
            // _tsbArrow
            // 
            this._tsbArrow.CheckOnClick = true;
            this._tsbArrow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._tsbArrow.Image = ((System.Drawing.Image)(resources.GetObject("_tsbArrow.Image")));
            this._tsbArrow.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsbArrow.Name = "_tsbArrow";
            this._tsbArrow.Size = new System.Drawing.Size(23, 22);
            this._tsbArrow.Text = "Normal Mode";
            this._tsbArrow.Click += new System.EventHandler(this.toolStripBtnClick);
            // 
            // _tsbSiteRemove
            // 
            this._tsbSiteRemove.CheckOnClick = true;
            this._tsbSiteRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._tsbSiteRemove.Image = ((System.Drawing.Image)(resources.GetObject("_tsbSiteRemove.Image")));
            this._tsbSiteRemove.ImageTransparentColor = System.Drawing.Color.Black;
            this._tsbSiteRemove.Name = "_tsbSiteRemove";
            this._tsbSiteRemove.Size = new System.Drawing.Size(23, 22);
            this._tsbSiteRemove.Text = "Site Mode";
            this._tsbSiteRemove.Click += new System.EventHandler(this.toolStripBtnClick);
            // 
            // MapModeSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(504, 97);
            this.Controls.Add(this._toolStripMapMode);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "MapModeSelector";
            this.Text = "Map Mode";
            this.TopMost = true;
            this._toolStripMapMode.ResumeLayout(false);
            this._toolStripMapMode.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
