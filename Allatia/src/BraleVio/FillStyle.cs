/*
 * A WinForms user control for picking a fill brush, made of a check box, an owner-drawn combo of
 * seven brush previews and a colour button inside a group box. Callers read theBrush to get a new
 * SolidBrush or HatchBrush built from the combo's selected index and the button's BackColor.
 * Writing theBrush pushes the other way, setting the button colour and the combo selection from an
 * existing brush. The button's BackColor is the shared colour state. When SetColorsCallback is
 * assigned, the button hands colour choice to that delegate, and the control stops copying colours
 * from brushes it is given.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BraleVio
{
    public class FillStyle : UserControl
    {
        /// <summary>
        /// When non-null, this replaces the built-in colour dialog, and theBrush's setter leaves
        /// the button colour alone.
        /// </summary>
        private SetColorsDelegate m_SetColorsCallback;
        private IContainer components;
        private BrushStyleComboBox m_cbBrushStyle;
        private Button m_btnColor;
        private Label label1;
        private Label label2;
        private ColorDialog m_ColorDialog;
        private CheckBox m_CBShowData;
        private GroupBox m_GBFillStyle;

        /// <summary>
        /// The order must match the item order built by InitializeCombo, because every switch
        /// compares these values, cast to int, with the combo's SelectedIndex.
        /// </summary>
        public enum HatchStyleType
        {
            SOLID,
            HORIZONTAL,
            VERTICAL,
            FORWARD_SLASH_DIAGONAL,
            BACK_SLASH_DIAGONAL,
            CROSS,
            DIAGONAL_CROSS
        }

        public string Title
        {
            get { return m_GBFillStyle.Text; }
            set { m_GBFillStyle.Text = value; }
        }

        public string ShowDataText
        {
            get { return m_CBShowData.Text; }
            set { m_CBShowData.Text = value; }
        }
        public bool ShowData
        {
            get { return m_CBShowData.Checked; }
            // The setter enables or disables the two inputs directly, so they stay in step even
            // when Checked already holds the value and CheckedChanged does not fire.
            set { 
                m_CBShowData.Checked = value;
                m_cbBrushStyle.Enabled = value;
                m_btnColor.Enabled = value;
            }
        }
        public Brush theBrush
        {
            // Each read allocates a new brush, using the button's BackColor as the foreground and
            // white as the hatch background. For example, index 3 with a red button gives
            // HatchBrush(ForwardDiagonal, Red, White).
            get
            {
                // This is the fallback when SelectedIndex is -1, meaning no selection, because no
                // case matches then.
                Brush aBrush = new SolidBrush(m_btnColor.BackColor);
                switch (m_cbBrushStyle.SelectedIndex)
                {
                    case (int)HatchStyleType.SOLID:
                        aBrush = new SolidBrush(m_btnColor.BackColor);
                        break;
                    case (int)HatchStyleType.HORIZONTAL:
                        aBrush = new HatchBrush(HatchStyle.Horizontal, m_btnColor.BackColor, Color.White);
                        break;
                    case (int)HatchStyleType.VERTICAL:
                        aBrush = new HatchBrush(HatchStyle.Vertical, m_btnColor.BackColor, Color.White);
                        break;
                    case (int)HatchStyleType.FORWARD_SLASH_DIAGONAL:
                        aBrush = new HatchBrush(HatchStyle.ForwardDiagonal, m_btnColor.BackColor, Color.White);
                        break;
                    case (int)HatchStyleType.BACK_SLASH_DIAGONAL:
                        aBrush = new HatchBrush(HatchStyle.BackwardDiagonal, m_btnColor.BackColor, Color.White);
                        break;
                    case (int)HatchStyleType.CROSS:
                        aBrush = new HatchBrush(HatchStyle.Cross, m_btnColor.BackColor, Color.White);
                        break;
                    case (int)HatchStyleType.DIAGONAL_CROSS:
                        aBrush = new HatchBrush(HatchStyle.DiagonalCross, m_btnColor.BackColor, Color.White);
                        break;

                }
                return aBrush;
            }

            set
            {
                // The value must be a SolidBrush or a HatchBrush. Any other type goes to the
                // HatchBrush cast, and null fails at GetType. theStyle stays null for solid
                // brushes, so they reach the default case below.
                HatchStyle? theStyle = null;
                m_cbBrushStyle.ComboBrush = value;
                if (value.GetType() == typeof(SolidBrush))
                {
                    if (this.m_SetColorsCallback == null)
                    {
                        m_btnColor.BackColor = ((SolidBrush)(value)).Color;
                    }
                }
                else
                {
                    if (this.m_SetColorsCallback == null)
                    {
                        m_btnColor.BackColor = ((HatchBrush)(value)).ForegroundColor;
                    }
                    theStyle = ((HatchBrush)value).HatchStyle;

                }

                // With a callback set, the previews are drawn in black instead of the button
                // colour.
                if (m_SetColorsCallback == null)
                {
                    m_cbBrushStyle.brushColor = m_btnColor.BackColor;
                }
                else
                {
                    m_cbBrushStyle.brushColor = Color.Black;
                }

                // Setting SelectedIndex here raises SelectedIndexChanged. For example,
                // HatchBrush(Cross, Red, White) with no callback gives a red button, red previews
                // and index 5.
                if (m_cbBrushStyle.Items.Count > 0)
                {
                    switch (theStyle)
                    {
                        case HatchStyle.SmallConfetti:
                            m_cbBrushStyle.SelectedIndex = 0;
                            break;
                        case HatchStyle.Horizontal:
                            m_cbBrushStyle.SelectedIndex = 1;
                            break;
                        case HatchStyle.Vertical:
                            m_cbBrushStyle.SelectedIndex = 2;
                            break;
                        case HatchStyle.ForwardDiagonal:
                            m_cbBrushStyle.SelectedIndex = 3;
                            break;
                        case HatchStyle.BackwardDiagonal:
                            m_cbBrushStyle.SelectedIndex = 4;
                            break;
                        case HatchStyle.Cross:
                            m_cbBrushStyle.SelectedIndex = 5;
                            break;
                        case HatchStyle.DiagonalCross:
                            m_cbBrushStyle.SelectedIndex = 6;
                            break;
                        default:
                            m_cbBrushStyle.SelectedIndex = 0;
                            break;
                    }
                }
            }
        }
    
        public delegate void SetColorsDelegate();

        /// <summary>
        /// Setting this also renames the button. Assign it before writing theBrush, because that
        /// setter checks the callback to decide whether to copy colours.
        /// </summary>
        public SetColorsDelegate SetColorsCallback
        {
            set 
            {
                m_SetColorsCallback = value;   
                // Change the name
                m_btnColor.Text = "Set Colors...";
            }

            get
            {
                return m_SetColorsCallback;

            }
        }
        public FillStyle()
        {
            InitializeComponent();         
        }

        /// <summary>
        /// This is a read-only drop-down whose items are Brush objects. It paints each item as a
        /// swatch instead of text.
        /// </summary>
        private class BrushStyleComboBox : ComboBox
        {
            private Brush m_Brush = new SolidBrush(Color.Black);
            private Color m_Color = Color.Black;
            private HatchStyle m_HatchStyle;
            private bool m_IsSolid = true;

            public BrushStyleComboBox()
            {
                this.DrawMode = DrawMode.OwnerDrawFixed;
                this.DropDownStyle = ComboBoxStyle.DropDownList;

                // BeginUpdate and EndUpdate wrap the seven additions, so the list is not repainted
                // after each Add.
                this.BeginUpdate();
                InitializeCombo();
                this.EndUpdate();
            }

            public Brush ComboBrush
            {
                set { m_Brush = value; }
            }
            /// <summary>
            /// Invalidate makes the swatches repaint at once in the new colour.
            /// </summary>
            public Color brushColor
            {
                set { m_Color = value;
                this.Invalidate();
                }
            }

            public HatchStyle brushHatchStyle
            {
                set { m_HatchStyle = value; }
            }
            /// <summary>
            /// The items are added in HatchStyleType order, so an item's index equals its enum
            /// value. The getter, the setter and OnDrawItem all rely on this. The brushes take
            /// m_Color as it is at construction, which is black.
            /// </summary>
            private void InitializeCombo()
            {
                for (int i = (int)HatchStyleType.SOLID; i <= (int)HatchStyleType.DIAGONAL_CROSS; i++)
                {
                    Brush aBrush= null;
                    switch (i)
                    {

                        case (int)HatchStyleType.SOLID:
                            aBrush = new SolidBrush(m_Color);
                            break;
                        case (int)HatchStyleType.HORIZONTAL:
                            aBrush = new HatchBrush(HatchStyle.Horizontal, m_Color, Color.White);
                            break;
                        case (int)HatchStyleType.VERTICAL:
                            aBrush = new HatchBrush(HatchStyle.Vertical, m_Color, Color.White);
                            break;
                        case (int)HatchStyleType.FORWARD_SLASH_DIAGONAL:
                            aBrush = new HatchBrush(HatchStyle.ForwardDiagonal, m_Color, Color.White);
                            break;
                        case (int)HatchStyleType.BACK_SLASH_DIAGONAL:
                            aBrush = new HatchBrush(HatchStyle.BackwardDiagonal, m_Color, Color.White);
                            break;
                        case (int)HatchStyleType.CROSS:
                            aBrush = new HatchBrush(HatchStyle.Cross, m_Color, Color.White);
                            break;
                        case (int)HatchStyleType.DIAGONAL_CROSS:
                            aBrush = new HatchBrush(HatchStyle.DiagonalCross, m_Color, Color.White);
                            break;

                    }
                    if (aBrush != null)
                    {
                        Items.Add(aBrush);

                    }
                }
                // Index 0 (solid) is selected before FillStyle attaches its SelectedIndexChanged
                // handler, so this first selection never reaches that handler.
                if (Items.Count > 0)
                {
                    SelectedIndex = 0;
                }
            }

            public bool Solid
            {
                set { m_IsSolid = value; }
            }
            protected override void OnDrawItem(DrawItemEventArgs e)
            {

                // The ComboBoxEdit state marks the closed edit area. The background is drawn only
                // for list items.
                base.OnDrawItem(e);
                // Draw the background.
                if ((e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit)
                {
                    e.DrawBackground();
                }

                Graphics aGraphics = e.Graphics;
                // Get the item.
                if (e.Index == -1)
                {
                    return;
                }

             

                // Draw the item.
                // Get the color.
                Brush aBrush = (Brush)Items[e.Index];
                // Item 0 is the SolidBrush, and its colour is changed in place. Every other item
                // is a HatchBrush, and a new brush is built from its style in the current colour,
                // so the stored items keep their original colours.
                if (e.Index == 0)
                {
                    ((SolidBrush)aBrush).Color = m_Color;
                }
                else
                {
                    aBrush = new HatchBrush(((HatchBrush)aBrush).HatchStyle, m_Color, Color.White);
                }

                aGraphics.FillRectangle(aBrush, e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);
                e.DrawFocusRectangle();
            }

        }
        private void m_btnColor_Click(object sender, EventArgs e)
        {

            // The dialog opens on the current colour. OK updates both the button and the previews,
            // and Cancel leaves them unchanged.
            if (m_SetColorsCallback == null)
            {
                m_ColorDialog.Color = m_btnColor.BackColor;
                if (m_ColorDialog.ShowDialog() == DialogResult.OK)
                {

                    m_btnColor.BackColor = m_ColorDialog.Color;
                    m_cbBrushStyle.brushColor = m_ColorDialog.Color;
                }
            }
            else
            {
                // In this mode the control changes no colour itself. Anything that happens is up
                // to the delegate.
                m_SetColorsCallback();
            }

        }

        /// <summary>
        /// This records the selection in the combo. Index 0 sets Solid to true. Indexes 1 to 6 set
        /// Solid to false and store the matching HatchStyle. Index -1 only sets Solid to false.
        /// </summary>
        private void m_BrushStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_cbBrushStyle.Solid = false;
            switch (m_cbBrushStyle.SelectedIndex)
            {
                case (int)HatchStyleType.SOLID:
                    m_cbBrushStyle.Solid = true;
                    break;
                case (int)HatchStyleType.HORIZONTAL:
                    m_cbBrushStyle.brushHatchStyle = HatchStyle.Horizontal;
                    break;
                case (int)HatchStyleType.VERTICAL:
                    m_cbBrushStyle.brushHatchStyle = HatchStyle.Vertical;
                    break;
                case (int)HatchStyleType.FORWARD_SLASH_DIAGONAL:
                    m_cbBrushStyle.brushHatchStyle = HatchStyle.ForwardDiagonal;
                    break;
                case (int)HatchStyleType.BACK_SLASH_DIAGONAL:
                    m_cbBrushStyle.brushHatchStyle = HatchStyle.BackwardDiagonal;
                    break;
                case (int)HatchStyleType.CROSS:
                    m_cbBrushStyle.brushHatchStyle = HatchStyle.Cross;
                    break;
                case (int)HatchStyleType.DIAGONAL_CROSS:
                    m_cbBrushStyle.brushHatchStyle = HatchStyle.DiagonalCross;
                    break;
            }


        }

        /// <summary>
        /// This keeps the inputs enabled only while the box is ticked. The ShowData setter does the
        /// same thing when written in code.
        /// </summary>
        private void m_CBShowData_CheckedChanged(object sender, EventArgs e)
        {
            m_cbBrushStyle.Enabled = m_CBShowData.Checked;
            m_btnColor.Enabled = m_CBShowData.Checked;
        }

        /// <summary>
        /// components is disposed only when disposing is true and it is non-null. The base call
        /// then disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This builds and places the child controls. The combo's items already exist from its own
        /// constructor, which also set the DrawMode and DropDownStyle repeated here. The event
        /// handlers are attached here, after that construction.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_cbBrushStyle = new BrushStyleComboBox();
            this.m_btnColor = new Button();
            this.label1 = new Label();
            this.label2 = new Label();
            this.m_ColorDialog = new ColorDialog();
            this.m_CBShowData = new CheckBox();
            this.m_GBFillStyle = new GroupBox();
            this.m_GBFillStyle.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_cbBrushStyle
            // 
            this.m_cbBrushStyle.DrawMode = DrawMode.OwnerDrawFixed;
            this.m_cbBrushStyle.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_cbBrushStyle.FormattingEnabled = true;
            this.m_cbBrushStyle.Location = new Point(10, 58);
            this.m_cbBrushStyle.Name = "m_cbBrushStyle";
            this.m_cbBrushStyle.Size = new Size(121, 21);
            this.m_cbBrushStyle.TabIndex = 0;
            this.m_cbBrushStyle.SelectedIndexChanged += new EventHandler(this.m_BrushStyle_SelectedIndexChanged);
            // 
            // m_btnColor
            // 
            this.m_btnColor.BackColor = SystemColors.Control;
            this.m_btnColor.Location = new Point(136, 55);
            this.m_btnColor.Name = "m_btnColor";
            this.m_btnColor.Size = new Size(126, 23);
            this.m_btnColor.TabIndex = 2;
            this.m_btnColor.UseVisualStyleBackColor = false;
            this.m_btnColor.Click += new EventHandler(this.m_btnColor_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(7, 37);
            this.label1.Name = "label1";
            this.label1.Size = new Size(48, 13);
            this.label1.TabIndex = 3;
            this.label1.Tag = "";
            this.label1.Text = "Fill Style:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(133, 37);
            this.label2.Name = "label2";
            this.label2.Size = new Size(34, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Color:";
            // 
            // m_CBShowData
            // 
            this.m_CBShowData.AutoSize = true;
            this.m_CBShowData.Location = new Point(10, 17);
            this.m_CBShowData.Name = "m_CBShowData";
            this.m_CBShowData.Size = new Size(111, 17);
            this.m_CBShowData.TabIndex = 5;
            this.m_CBShowData.Text = "Show some data?";
            this.m_CBShowData.UseVisualStyleBackColor = true;
            this.m_CBShowData.CheckedChanged += new EventHandler(this.m_CBShowData_CheckedChanged);
            // 
            // m_GBFillStyle
            // 
            this.m_GBFillStyle.Controls.Add(this.m_CBShowData);
            this.m_GBFillStyle.Controls.Add(this.label2);
            this.m_GBFillStyle.Controls.Add(this.label1);
            this.m_GBFillStyle.Controls.Add(this.m_btnColor);
            this.m_GBFillStyle.Controls.Add(this.m_cbBrushStyle);
            this.m_GBFillStyle.Location = new Point(5, 4);
            this.m_GBFillStyle.Name = "m_GBFillStyle";
            this.m_GBFillStyle.Size = new Size(345, 85);
            this.m_GBFillStyle.TabIndex = 6;
            this.m_GBFillStyle.TabStop = false;
            this.m_GBFillStyle.Text = "Fill Type:";
            // 
            // FillStyle
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_GBFillStyle);
            this.Name = "FillStyle";
            this.Size = new Size(351, 91);
            this.m_GBFillStyle.ResumeLayout(false);
            this.m_GBFillStyle.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
