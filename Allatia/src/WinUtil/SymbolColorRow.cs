/*
 * A row of controls that keeps one colour across a swatch label and a symbol preview, one symbol
 * on that preview, and a show flag and description on a checkbox. Clicking the swatch opens a
 * colour dialog and routes the chosen colour through the Color setter. When the symbol control
 * raises ProviderChanged, its symbol is copied back into the row. The two-argument constructor
 * builds a colour-and-symbol-only row with the checkbox hidden.
 */
using ALLATIA.Core.ALLATIAColor;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ALLATIA.WinUtil
{
    public partial class SymbolColorRow : FlowLayoutPanel
    {        
        private Color color_;
        public Color Color
        {
            get { return color_; }
            set {
                color_ = value;
                button1.ForeColor = color_;
                button1.BackColor = color_;
                symbolControl1.Color = color_;
            }
        }
        public void setColor(Color mycolor)
        {
            color_ = mycolor;
            button1.ForeColor = mycolor;
            button1.BackColor = mycolor;
            symbolControl1.Color = mycolor;
        }


        private M_SymbolType symbol_;
        public M_SymbolType Symbol
        {
            get { return symbol_; }
            set
            {
                symbol_ = value;
                symbolControl1.Symbol = symbol_;
            }
        }

        private bool isShow_;
        /// <summary>
        /// The getter reads checkBox1.Checked rather than isShow_, so the checkbox holds the real
        /// state. Setting it can raise CheckedChanged, whose handler sets the same value again,
        /// which ends the cycle.
        /// </summary>
        public bool isShow
        {
            get { return checkBox1.Checked; }
            set
            {
                isShow_ = value;
                checkBox1.Checked = isShow_;
            }
        }

        /// <summary>
        /// This is set to true only by the two-argument constructor.
        /// </summary>
        private bool isColorSymbolOnly_;
        public bool isColorSymbolOnly
        {
            get
            {
                return isColorSymbolOnly_;
            }
        }

        private string description_;
        public string Description
        {
            get { return description_; }
            set
            {
                description_ = value;
                checkBox1.Text = description_;
            }
        }

        public SymbolColorRow()
        {
            InitializeComponent();
            symbolControl1.ProviderChanged += symbolControl1_ProviderChanged;
        }

        public SymbolColorRow(Color mycolor, M_SymbolType symbol, bool isShow, string description)
        {
            InitializeComponent();

            symbolControl1.ProviderChanged += symbolControl1_ProviderChanged;
            // These setters write to child controls, so they must run after InitializeComponent
            // has created those controls.
            Symbol = symbol;
            this.isShow = isShow;
            Description = description;
            Color = mycolor;

            symbolControl1.Color = mycolor;
            button1.BackColor = mycolor;
            button1.ForeColor = mycolor;
        }

        public SymbolColorRow(Color mycolor, M_SymbolType symbol)
        {
            InitializeComponent();

            symbolControl1.ProviderChanged += symbolControl1_ProviderChanged;
            Symbol = symbol;            
            Color = mycolor;
            symbolControl1.Color = mycolor;
            button1.BackColor = mycolor;
            button1.ForeColor = mycolor;
            isColorSymbolOnly_ = true;
            checkBox1.Visible = false;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Only an OK result applies the colour. Cancelling leaves the row unchanged.
            if (colorDialog1.ShowDialog(this) == DialogResult.OK)
            {
                Color = colorDialog1.Color;
                button1.BackColor = color_;
                symbolControl1.Color = color_;
            }
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            isShow = checkBox1.Checked;
        }

        private void symbolControl1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// This copies the symbol control's current symbol into symbol_. The setter then writes the
        /// same value back to the control.
        /// </summary>
        void symbolControl1_ProviderChanged(object sender, EventArgs e)
        {
            Symbol = symbolControl1.Symbol;
        }
    }
}
