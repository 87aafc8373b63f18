using System;
using System.Windows.Forms;

namespace AMeshModel
{
    public partial class DoubleBufferingPanel : UserControl
    {
        /// <summary>
        /// UserPaint with AllPaintingInWmPaint makes all painting happen in WM_PAINT without a
        /// separate background erase. OptimizedDoubleBuffer draws off screen before showing the
        /// result. Selectable plus TabStop lets the panel take focus through the Tab key.
        /// </summary>
        public DoubleBufferingPanel()
        {
            // http://msdn.microsoft.com/en-us/library/xey702bw.aspx
            // SetStyle is a member of the Control class and can only be used in a derived class.

            // double buffering reduces flicker when the computer has to redraw the control.
            // it's better usability to have this and also allow windows to do the painting (which is aren't 
            // doing by default with OnPaint and without a paint handler)  UserPaint allows the windows painting to take place.
            // how important is double buffering here?  Apparently google maps doesn't need double buffering.
           
            this.SetStyle(ControlStyles.UserPaint |
                    ControlStyles.Selectable |
                    ControlStyles.AllPaintingInWmPaint |
                    ControlStyles.OptimizedDoubleBuffer, true);

            // We'd like this control to be able to get the focus through the tab key.
            this.TabStop = true;
            // other options would be ContainerControl.AutoScaleMode Property
            InitializeComponent();

        }
        private void doubleBufferingPanel_Load(object sender, EventArgs e)
        { }

    } // end class
}
