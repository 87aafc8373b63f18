/*
 * Lets the user drag a panel around inside its parent: a mouse press starts a drag-and-drop loop
 * with no allowed effect, and each feedback callback during that loop moves the panel under the
 * cursor.
 */
using System.Drawing;
using System.Windows.Forms;

namespace AMeshModel
{
    public class DragablePanel : Panel
    {
        private Point hotSpot;

        public DragablePanel()
        {
            this.MouseDown += new MouseEventHandler(mouseDown);
            this.GiveFeedback += new GiveFeedbackEventHandler(Feedback);
        }

        private void mouseDown(object sender, MouseEventArgs e)
        {
            this.hotSpot = e.Location;
            this.DoDragDrop(this, DragDropEffects.None);
        }

        public void Feedback(object sender, GiveFeedbackEventArgs e)
        {
            // Keeps the grabbed point under the cursor: a hotspot of (10,5) with the cursor at
            // (100,50) in parent coordinates puts the panel at (90,45). Parent must be set.
            Point p = this.Parent.PointToClient(Control.MousePosition);
            this.Location = new Point(p.X - this.hotSpot.X, p.Y - this.hotSpot.Y);
            e.UseDefaultCursors = false;
        }
    }
}
