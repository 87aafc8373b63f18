/*
 * Provides a user control for editing a line's pen: an owner-drawn combo of five dash-style
 * samples, a colour button that opens a colour dialog, and a width up-down. The thePen property
 * builds a new Pen from the three controls, and its setter loads the controls from a given pen.
 * Event handlers keep the combo's preview pen in step with the chosen colour and width. Style and
 * width are coupled: picking any style but the first resets the width to 0, and a width above 0
 * selects the first, solid style.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BraleVio
{
    public class LineStyle : UserControl
    {
        #region LineStyle's
        /// <summary>
        /// These values match the combo indices that thePen maps to dash styles.
        /// </summary>
        public const int SOLID = 0;
        public const int DASH = 1;
        public const int DOT = 2;
        public const int DASH_DOT = 3;
        public const int DASH_DOT_DOT = 4;
        #endregion


        #region PenStyleComboBox class
        /// <summary>
        /// PenStyleComboBox Class
        /// </summary>
        public class PenStyleComboBox : ComboBox
        {
            /// <summary>
            /// Preview pen whose colour and width are applied to each item as it is drawn; the
            /// items supply only their dash patterns.
            /// </summary>
            private Pen m_Pen = new Pen(Color.Black, 0);

            public Pen ComboPen
            {
                // Replaces the preview pen without a repaint, so the new pen shows at the next
                // redraw.
                set { m_Pen = value; }
            }

            public Color penColor
            {
                set
                {
                    m_Pen.Color = value;
                    this.Invalidate();
                }
            }
            public float penWidth
            {
                set
                {
                    m_Pen.Width = value;
                    this.Invalidate();
                }
            }
            public DashStyle penDashStyle
            {
                set
                {
                    m_Pen.DashStyle = DashStyle.Solid;
                }
            }
            public PenStyleComboBox()
            {
                this.DrawMode = DrawMode.OwnerDrawFixed;
                this.DropDownStyle = ComboBoxStyle.DropDownList;
                this.BeginUpdate();
                this.InitializeCombo();
                this.EndUpdate();
            }

            private void InitializeCombo()
            {
                // Item order must match the SOLID to DASH_DOT_DOT constants, since thePen reads
                // the selection by index; these custom patterns are used only for the preview.
                for (int i = 0; i < 5; i++)
                {
                    Pen p = new Pen(m_Pen.Color, m_Pen.Width);
                    switch (i)
                    {
                        case 0:
                            p.DashStyle = DashStyle.Solid;
                            break;
                        case 1:
                            p.DashStyle = DashStyle.Custom;
                            p.DashPattern = new float[] { 17, 5 };
                            break;
                        case 2:
                            p.DashStyle = DashStyle.Custom;
                            p.DashPattern = new float[] { 3, 2 };
                            break;
                        case 3:
                            p.DashStyle = DashStyle.Custom;
                            p.DashPattern = new float[] { 12, 5, 3, 5 };
                            break;
                        case 4:
                            p.DashStyle = DashStyle.Custom;
                            p.DashPattern = new float[] { 12, 2, 3.5f, 2, 3.5f, 2 };
                            break;
                    }
                    this.Items.Add(p);
                }

            } // END INITIALIZE COMBO


            protected override void OnDrawItem(DrawItemEventArgs e)
            {
                base.OnDrawItem(e);

                // The background is painted for list rows but not for the closed edit box.
                if ((e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit)
                {
                    e.DrawBackground();
                }
                Graphics g = e.Graphics;
                // Index -1 means nothing is selected, so nothing beyond the background is drawn.
                if (e.Index == -1)
                {
                    return;
                }

                Pen p = (Pen)(this.Items[e.Index]);

                // The colour is copied from the preview pen at each draw, so a colour change shows
                // after Invalidate without rebuilding the items.
                p.Color = m_Pen.Color;

                // The edit box shows the chosen width, while list rows use width 0 so every sample
                // stays thin.
                if ((e.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit)
                {
                    p.Width = m_Pen.Width;
                }
                else
                {
                    p.Width = 0;
                }

                int y;
                // The sample line runs through the vertical middle of the item: a row at Y 20 with
                // height 15 draws at y 27.
                y = e.Bounds.Y + (e.Bounds.Height / 2);

                g.DrawLine(p, new Point(e.Bounds.X, y),
                    new Point(e.Bounds.Width, y));

                e.DrawFocusRectangle();
            } // END DRAW ITEM 

        }
        #endregion


        public Pen thePen
        {
            get
            {
                // A new Pen is built on each get, so each caller receives its own; the width is
                // the up-down value cast to float.
                Pen p = new Pen(m_btnColor.BackColor, (float)(m_nudWidth.Value));
                // With no selection (-1) no case matches and the pen keeps its default Solid
                // style.
                switch (m_cbPenStyle.SelectedIndex)
                {
                    case 0:
                        p.DashStyle = DashStyle.Solid;
                        break;
                    case 1:
                        p.DashStyle = DashStyle.Dash;
                        break;
                    case 2:
                        p.DashStyle = DashStyle.Dot;
                        break;
                    case 3:
                        p.DashStyle = DashStyle.DashDot;
                        break;
                    case 4:
                        p.DashStyle = DashStyle.DashDotDot;
                        break;
                }
                return p;
            }

            set
            {
                // The combo draws with its own copy of the pen, so its later colour and width edits
                // leave the caller's pen as it was.
                m_cbPenStyle.ComboPen = (Pen)value.Clone();
                m_btnColor.BackColor = value.Color;
                m_nudWidth.Value = (decimal)(value.Width);
                // A positive width makes the style Solid, matching the rule that only the first
                // style keeps a width.
                if (m_nudWidth.Value > 0)
                {
                    value.DashStyle = DashStyle.Solid;
                }

                // Before the combo has items no index can be chosen, so selection is skipped.
                if (m_cbPenStyle.Items.Count <= 0) return;
                // Dash styles outside these five, such as Custom, leave the current selection
                // unchanged.
                switch (value.DashStyle)
                {
                    case DashStyle.Solid:
                        m_cbPenStyle.SelectedIndex = 0;
                        break;
                    case DashStyle.Dash:
                        m_cbPenStyle.SelectedIndex = 1;
                        break;
                    case DashStyle.Dot:
                        m_cbPenStyle.SelectedIndex = 2;
                        break;
                    case DashStyle.DashDot:
                        m_cbPenStyle.SelectedIndex = 3;
                        break;
                    case DashStyle.DashDotDot:
                        m_cbPenStyle.SelectedIndex = 4;
                        break;
                }
            }
        }

        public LineStyle()
        {
            InitializeComponent();
        }

        private void m_btnColor_Click(object sender, EventArgs e)
        {
            // The dialog opens at the current colour; cancelling leaves both the button and the
            // preview as they were.
            m_ColorDialog.Color = m_btnColor.BackColor;
            if (m_ColorDialog.ShowDialog() == DialogResult.OK)
            {
                m_btnColor.BackColor = m_ColorDialog.Color;
                m_cbPenStyle.penColor = m_ColorDialog.Color;
            }
        }

        private void m_nudWidth_ValueChanged(object sender, EventArgs e)
        {
            // A positive width switches to solid; selecting index 0 does not reset the width, so
            // the two handlers do not loop.
            if (m_nudWidth.Value > 0 && m_cbPenStyle.Items.Count > 0)
            {
                m_cbPenStyle.SelectedIndex = 0;
            }
            float f = 0;
            // Doubles the width and truncates it to choose the preview width: 1.3 gives 2.6, case
            // 2, so 2.1; 0.4 gives 0.8, case 0, so 0; anything from 5.5 up falls to the default of
            // 12. Only the preview uses this value, while thePen uses the raw up-down value.
            switch ((int)(2 * m_nudWidth.Value))
            {
                case 0:
                    f = 0;
                    break;
                case 1:
                    f = 2;
                    break;
                case 2:
                    f = 2.1f;
                    break;
                case 3:
                    f = 4;
                    break;
                case 4:
                    f = 4.1f;
                    break;
                case 5:
                    f = 6;
                    break;
                case 6:
                    f = 6.1f;
                    break;
                case 7:
                    f = 8;
                    break;
                case 8:
                    f = 8.1f;
                    break;
                case 9:
                    f = 10;
                    break;
                case 10:
                    f = 10.1f;
                    break;
                default:
                    f = 12;
                    break;
            }
            m_cbPenStyle.penWidth = f;
        }

        private void m_PenStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any style other than solid drops the width to 0; when the width was above 0 this
            // raises ValueChanged with 0, which leaves the selection alone and sets the preview
            // width to 0.
            if (m_cbPenStyle.SelectedIndex != 0)
            {
                m_cbPenStyle.penWidth = 0;
                m_nudWidth.Value = 0;
            }
            switch (m_cbPenStyle.SelectedIndex)
            {
                case 0:
                    m_cbPenStyle.penDashStyle = DashStyle.Solid;
                    break;
                case 1:
                    m_cbPenStyle.penDashStyle = DashStyle.Dash;
                    break;
                case 2:
                    m_cbPenStyle.penDashStyle = DashStyle.Dot;
                    break;
                case 3:
                    m_cbPenStyle.penDashStyle = DashStyle.DashDot;
                    break;
                case 4:
                    m_cbPenStyle.penDashStyle = DashStyle.DashDotDot;
                    break;
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the width up-down shows one decimal place, steps by 0.1 and tops out
        /// at 5, and its ValueChanged, the combo's SelectedIndexChanged and the colour button's
        /// Click are wired to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_cbPenStyle = new LineStyle.PenStyleComboBox();
            this.m_nudWidth = new System.Windows.Forms.NumericUpDown();
            this.m_btnColor = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.m_ColorDialog = new System.Windows.Forms.ColorDialog();
            ((System.ComponentModel.ISupportInitialize)(this.m_nudWidth)).BeginInit();
            this.SuspendLayout();
            // 
            // m_cbPenStyle
            // 
            this.m_cbPenStyle.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.m_cbPenStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cbPenStyle.FormattingEnabled = true;
            this.m_cbPenStyle.Location = new System.Drawing.Point(15, 25);
            this.m_cbPenStyle.Name = "m_cbPenStyle";
            this.m_cbPenStyle.Size = new System.Drawing.Size(121, 21);
            this.m_cbPenStyle.TabIndex = 0;
            this.m_cbPenStyle.SelectedIndexChanged += new System.EventHandler(this.m_PenStyle_SelectedIndexChanged);
            // 
            // m_nudWidth
            // 
            this.m_nudWidth.DecimalPlaces = 1;
            this.m_nudWidth.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_nudWidth.Location = new System.Drawing.Point(283, 26);
            this.m_nudWidth.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.m_nudWidth.Name = "m_nudWidth";
            this.m_nudWidth.Size = new System.Drawing.Size(49, 20);
            this.m_nudWidth.TabIndex = 1;
            this.m_nudWidth.ValueChanged += new System.EventHandler(this.m_nudWidth_ValueChanged);
            // 
            // m_btnColor
            // 
            this.m_btnColor.BackColor = System.Drawing.SystemColors.Control;
            this.m_btnColor.Location = new System.Drawing.Point(141, 22);
            this.m_btnColor.Name = "m_btnColor";
            this.m_btnColor.Size = new System.Drawing.Size(126, 23);
            this.m_btnColor.TabIndex = 2;
            this.m_btnColor.UseVisualStyleBackColor = false;
            this.m_btnColor.Click += new System.EventHandler(this.m_btnColor_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 13);
            this.label1.TabIndex = 3;
            this.label1.Tag = "";
            this.label1.Text = "Line Style:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(138, 4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Color:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(280, 5);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(63, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Width (mm):";
            // 
            // LineStyle
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_btnColor);
            this.Controls.Add(this.m_nudWidth);
            this.Controls.Add(this.m_cbPenStyle);
            this.Name = "LineStyle";
            this.Size = new System.Drawing.Size(351, 56);
            ((System.ComponentModel.ISupportInitialize)(this.m_nudWidth)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components;
        private LineStyle.PenStyleComboBox m_cbPenStyle;
        private System.Windows.Forms.NumericUpDown m_nudWidth;
        private System.Windows.Forms.Button m_btnColor;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ColorDialog m_ColorDialog;
    }
}
