/*
 * Provides one row pairing a colour swatch, a symbol picker, a comparison arrow and a value box.
 * The Color setter pushes the colour into both the swatch label and the embedded SymbolControl,
 * and clicking the swatch opens a colour dialog whose pick goes through the same setter. Symbol
 * and SymbolControl stay in step both ways: setting Symbol writes into the control, and the
 * control's ProviderChanged event copies its pick back. The arrow text decides whether the value
 * box shows, and Value reads the box, replacing empty text with "0.0".
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ALLATIA.Core.ALLATIAColor;

namespace ALLATIA.WinUtil
{
    /// <summary>
    /// A row for setting the color of a wave.
    /// </summary>
    public class StudySymbolColorRow : UserControl
    {
        /// <summary>
        /// Backing field for Color; the swatch and symbol control each hold their own copy, which
        /// Color and setColor update together.
        /// </summary>
        private Color color_;
        private string arrow;
        /// <summary>
        /// Set only by the three-argument constructor; false otherwise.
        /// </summary>
        private bool isDiscrete;
        /// <summary>
        /// Cache of the text box; the box stays the source of truth, and the getter re-reads it on
        /// every call.
        /// </summary>
        private string value_ = "0.0";
        private M_SymbolType symbol_;
        /// <summary>
        /// Stored and returned only; no code in this control reads it.
        /// </summary>
        private string discreteValue_ = "0.0";
        /// <summary>
        /// True only for rows built by the three-argument constructor.
        /// </summary>
        private bool isColorSymbolOnly_;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        /// <summary>
        /// A Label used as a clickable swatch: ForeColor and BackColor are set alike, so it shows
        /// as a solid block of the chosen colour.
        /// </summary>
        private System.Windows.Forms.Label button1;
        private SymbolControl symbolControl1;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label labelArrow;

        /// <summary>
        /// The border color.
        /// </summary>
        public Color Color
        {
            set
            {
                color_ = value;
                button1.ForeColor = color_;
                button1.BackColor = color_;
                symbolControl1.Color = color_;
            }
            get
            {
                return color_;
            }
        }

        /// <summary>
        /// The arrow to display. (>, <, or <=).
        /// </summary>
        public string Arrow
        {
            // Only an exact "<" after trimming hides the value box; ">" or "<=" show it. The label
            // receives the untrimmed value.
            set
            {
                arrow = value;
                if (arrow.Trim().Equals("<"))
                {
                    textBox1.Visible = false;
                }
                else
                {
                    textBox1.Visible = true;
                }
                labelArrow.Text = value;
            }
            get
            {
                // Reads back from the label, so the result is the displayed text, which is five
                // spaces until a value is set.
                arrow = labelArrow.Text;
                return arrow;
            }
        }

        /// <summary>
        /// True if the color map is discrete.
        /// </summary>
        public bool IsDiscrete
        {
            get
            {
                return isDiscrete;
            }
        }

        /// <summary>
        /// Sets the border color.
        /// </summary>
        /// <param name="mycolor">The border color.</param>
        public void setColor(Color mycolor)
        {
            // Has the same effect as the Color setter.
            color_ = mycolor;
            button1.ForeColor = mycolor;
            button1.BackColor = mycolor;
            symbolControl1.Color = mycolor;
        }

        /// <summary>
        /// The border symbol type.
        /// </summary>
        public M_SymbolType Symbol
        {
            get { return symbol_; }
            // Writing to symbolControl1 also updates that control's label and provider.
            set
            {
                symbol_ = value;
                symbolControl1.Symbol = symbol_;
            }
        }

        /// <summary>
        /// True if the symbol type is color symbol.
        /// </summary>
        public bool isColorSymbolOnly
        {
            get
            {
                return isColorSymbolOnly_;
            }
        }

        /// <summary>
        /// The attribute value.
        /// </summary>
        public string Value
        {
            get
            {
                // An empty box is rewritten to "0.0" before it is read, so calling the getter can
                // change what the user sees.
                if (textBox1.Text == null || textBox1.Text.Equals(""))
                {
                    textBox1.Text = "0.0";
                }
                value_ = textBox1.Text;
                return value_;
            }
            set
            {
                value_ = value;
                textBox1.Text = value_;
            }
        }

        /// <summary>
        /// The discrete value.
        /// </summary>
        public string DiscreteValue
        {
            set
            {
                discreteValue_ = value;
            }
            get
            {
                return discreteValue_;
            }
        }

        /// <summary>
        /// Creates a study symbol color row.
        /// </summary>
        public StudySymbolColorRow()
        { 
            InitializeComponent();
            // Without this subscription, a symbol picked from the popup would not reach symbol_.
            symbolControl1.ProviderChanged += new System.EventHandler(this.symbolControl1_ProviderChanged);
            textBox1.Text = "0.0";
        }

        /// <summary>
        /// Creates a study symbol color window.
        /// </summary>
        /// <param name="mycolor">The border color.</param>
        /// <param name="symbol">The border symbol.</param>
        /// <param name="isShow">True if displayed.</param>
        /// <param name="description">The description of the attribute value.</param>
        public StudySymbolColorRow(Color mycolor, M_SymbolType symbol,
                                   bool isShow, string description)
        {
            InitializeComponent();
            symbolControl1.ProviderChanged += new System.EventHandler(this.symbolControl1_ProviderChanged);
            // Symbol and Color go through their setters, which push the values into symbolControl1
            // and the swatch.
            this.Symbol = symbol;
            this.Color = mycolor;
            symbolControl1.Color = mycolor;
            button1.BackColor = mycolor;
            button1.ForeColor = mycolor;
            textBox1.Text = "0.0";
        }

        /// <summary>
        /// Creates a study symbol color window.
        /// </summary>
        /// <param name="mycolor">The border color.</param>
        /// <param name="symbol">The border symbol.</param>
        /// <param name="isDiscrete">True if discrete symbol.</param>
        public StudySymbolColorRow(Color mycolor, M_SymbolType symbol, bool isDiscrete)
        {
            InitializeComponent();
            symbolControl1.ProviderChanged += new System.EventHandler(this.symbolControl1_ProviderChanged);
            this.Symbol = symbol;
            this.Color = mycolor;
            symbolControl1.Color = mycolor;
            button1.BackColor = mycolor;
            button1.ForeColor = mycolor;
            // Marks the row as colour-symbol-only. A discrete row is not reset to "0.0"; its box
            // is disabled instead and keeps the text it was created with.
            this.isColorSymbolOnly_ = true;
            if (!isDiscrete)
            {
                textBox1.Text = "0.0";
            }
            else
            {
                textBox1.Enabled = false;
            }
           
            // The this. prefix is needed because the parameter has the same name as the field.
            this.isDiscrete = isDiscrete;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The dialog is shown modally with this row as owner, and only OK applies the pick.
            if (colorDialog1.ShowDialog(this) == DialogResult.OK)
            {
                this.Color = colorDialog1.Color;
                
                button1.BackColor = color_;
                symbolControl1.Color = color_;
            }
        }

        private void symbolControl1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Copies the pick back; the Symbol setter then writes the same value into symbolControl1
        /// again.
        /// </summary>
        private void symbolControl1_ProviderChanged(object sender, EventArgs e)
        {
            Symbol = symbolControl1.Symbol;          
        }

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.button1 = new System.Windows.Forms.Label();
            this.symbolControl1 = new ALLATIA.WinUtil.SymbolControl();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.labelArrow = new System.Windows.Forms.Label();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.button1);
            this.flowLayoutPanel1.Controls.Add(this.symbolControl1);
            this.flowLayoutPanel1.Controls.Add(this.labelArrow);
            this.flowLayoutPanel1.Controls.Add(this.textBox1);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.MinimumSize = new System.Drawing.Size(236, 28);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(236, 28);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.White;
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(5, 4);
            this.button1.Margin = new System.Windows.Forms.Padding(5, 4, 3, 1);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(19, 19);
            this.button1.TabIndex = 0;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // symbolControl1
            // 
            this.symbolControl1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.symbolControl1.Color = System.Drawing.SystemColors.ControlText;
            this.symbolControl1.Location = new System.Drawing.Point(30, 3);
            this.symbolControl1.MinimumSize = new System.Drawing.Size(47, 22);
            this.symbolControl1.Name = "symbolControl1";
            this.symbolControl1.Size = new System.Drawing.Size(47, 22);
            this.symbolControl1.Symbol = ALLATIA.Core.ALLATIAColor.M_SymbolType.NO_SYMBOL;
            this.symbolControl1.TabIndex = 1;
            this.symbolControl1.Load += new System.EventHandler(this.symbolControl1_Load);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(111, 3);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(94, 20);
            this.textBox1.TabIndex = 2;
            // 
            // labelArrow
            // 
            this.labelArrow.AutoSize = true;
            this.labelArrow.Location = new System.Drawing.Point(83, 8);
            this.labelArrow.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.labelArrow.Name = "labelArrow";
            this.labelArrow.Size = new System.Drawing.Size(22, 13);
            this.labelArrow.TabIndex = 3;
            this.labelArrow.Text = "     ";
            // 
            // StudySymbolColorRow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "StudySymbolColorRow";
            this.Size = new System.Drawing.Size(236, 28);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
