/*
 * Declares delegate signatures on the partial LinkStudyDialog and a ToolStrip renderer that marks
 * selected buttons. A checked ToolStripButton gets a Snow fill, an image shrunk inside a border,
 * and a 3-pixel dark blue frame. A ToolStripSplitButton gets the same frame drawn over its normal
 * background when its Tag check passes. All other items are left to the base professional
 * renderer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BraleVio.Studies.Link
{
    public partial class LinkStudyDialog : Form
    {
        #region Nested Class / Enum

        public delegate void PropModelsUpdateDelegate();

        #endregion
        public delegate void GenericDelegate(string description, List<object> objList);
        private delegate void MoveLinkSiteDelegate(string siteName, double lat, double lng, double elevation);
        private delegate void ExportKMZDelegate(bool promptUser, string fileName, Form aForm);
    }
    public class ButtonOnOffRenderer : ToolStripProfessionalRenderer
    {
        /// <summary>
        /// A checked button gets its own background and returns early, so the base background is
        /// never painted under it. Unchecked buttons and non-button items fall through to the base
        /// renderer.
        /// </summary>
        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            ToolStripButton button = e.Item as ToolStripButton;
            if (button != null && button.Checked)
            {
                int deltaPix = 1;
                e.Graphics.FillRectangle(Brushes.Snow, e.Item.ContentRectangle);

                // The frame corners sit one pixel outside the content rectangle. For example, a
                // 20x20 rectangle at (4,4) gives p0=(3,3), p1=(24,3), p2=(24,24) and p3=(3,24),
                // and the four lines close the square.
                Point p0 = e.Item.ContentRectangle.Location;
                p0.X -= deltaPix;
                p0.Y -= deltaPix;
                Point p1 = p0;
                p1.X += (e.Item.ContentRectangle.Width + deltaPix);
                Point p2 = p1;
                p2.Y += (e.Item.ContentRectangle.Height + deltaPix);
                Point p3 = p0;
                p3.Y += (e.Item.ContentRectangle.Height + deltaPix);

                Pen p = new Pen(Color.DarkBlue, 3);
                e.Graphics.DrawLine(p, p0, p1);
                e.Graphics.DrawLine(p, p1, p2);
                e.Graphics.DrawLine(p, p2, p3);
                e.Graphics.DrawLine(p, p3, p0);
                p.Dispose();

                return;
            }
            base.OnRenderButtonBackground(e);
        }
        protected override void OnRenderItemImage(ToolStripItemImageRenderEventArgs e)
        {
            ToolStripButton button = e.Item as ToolStripButton;
            // Items that are not ToolStripButton keep the base image drawing.
            if (button != null)
            {
                if (button.Checked)
                {
                    // Insets the image by 2 pixels on each side, so width and height drop by 4. A
                    // 16x16 image rectangle at (10,10) is drawn as 12x12 at (12,12), which leaves
                    // room for the frame.
                    Rectangle rect = new Rectangle(e.ImageRectangle.X + 2, e.ImageRectangle.Y + 2, e.ImageRectangle.Width - 4, e.ImageRectangle.Height - 4);
                    e.Graphics.DrawImage(e.Image, rect);
                }
                else
                {
                    base.OnRenderItemImage(e);
                }
            }
            else
            {
                base.OnRenderItemImage(e);
            }
        }
        protected override void OnRenderSplitButtonBackground(ToolStripItemRenderEventArgs e)
        {
            var button = e.Item as ToolStripSplitButton;
            // Unlike the checked-button case, the base background is always painted first, with no
            // Snow fill. The frame is then drawn on top of it.
            base.OnRenderSplitButtonBackground(e);

            if (button != null && button.Tag == "true")
            {
                int deltaPix = 1;

                Point p0 = e.Item.ContentRectangle.Location;
                p0.X -= deltaPix;
                p0.Y -= deltaPix;
                Point p1 = p0;
                p1.X += (e.Item.ContentRectangle.Width + deltaPix);
                Point p2 = p1;
                p2.Y += (e.Item.ContentRectangle.Height + deltaPix);
                Point p3 = p0;
                p3.Y += (e.Item.ContentRectangle.Height + deltaPix);

                Pen p = new Pen(Color.DarkBlue, 3);
                e.Graphics.DrawLine(p, p0, p1);
                e.Graphics.DrawLine(p, p1, p2);
                e.Graphics.DrawLine(p, p2, p3);
                e.Graphics.DrawLine(p, p3, p0);
                p.Dispose();
            }
        }
    }
}
