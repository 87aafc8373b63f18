using System;
using System.Drawing;
using System.Windows.Forms;

namespace ALLATIA.WinUtil
{

    public class ControlUtil
    {
        public static Rectangle FitToScreen(Control control, Rectangle requestedBounds)
        {
            // Uses the working area of the screen showing the control, which leaves out the
            // taskbar.
            Rectangle workingArea = Screen.GetWorkingArea(control);

            // Calculate the size of the screen's overhang as needed for correction.
            int rightCorrection = Math.Max(requestedBounds.Right - workingArea.Right, 0);
            int bottomCorrection = Math.Max(requestedBounds.Bottom - workingArea.Bottom, 0);

            // Always keep the window's upper left corner on screen and show as much of
            // it as possible.
            Rectangle adjustedBounds = new Rectangle();
            // The shift makes up the right and bottom overhang; clamping at the working area's
            // left and top edges keeps the corner on the same screen, including secondary monitors.
            adjustedBounds.Location = new Point(Math.Max(requestedBounds.Left - rightCorrection, workingArea.Left),
                Math.Max(requestedBounds.Top - bottomCorrection, workingArea.Top));
            // When larger than the working area, the size is cut down to fit.
            adjustedBounds.Size = new Size(Math.Min(requestedBounds.Width, workingArea.Width),
                Math.Min(requestedBounds.Height, workingArea.Height));
            return adjustedBounds;
        }
    }
}
