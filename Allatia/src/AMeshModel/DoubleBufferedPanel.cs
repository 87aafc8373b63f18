/*
 * Windows Forms panel that turns on double buffering when it is built, which reduces flicker when
 * it repaints.
 */
using System.Windows.Forms;


namespace AMeshModel
{
    internal class DoubleBufferedPanel : Panel
    {
        //*****************************************
        public DoubleBufferedPanel() : base()
        {
            this.DoubleBuffered = true;
        }//ctor
    }//class 
}//namespace
