/*
 * Lets the user pick a map symbol, its colour, its size and a show flag, and previews the choice
 * in a small panel. On Load the combo box gets 47 symbols for IDs 32 to 78, so combo index plus 32
 * is the symbol ID. Load also builds the controls array that layoutControls uses to rebuild the
 * flow panel from the three enable flags. Colour, size and symbol changes each invalidate the
 * preview, whose Paint handler draws a new symbol from the current properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using ALLATIA.Core.SmartGrid;

namespace AMeshModel
{
    public partial class MeterTypeSymbolPicker : UserControl
    {
        int innerID = 0;
        /// <summary>
        /// Defaults to 32, which Load maps to combo index 0.
        /// </summary>
        int theSymoblID = 32;
        /// <summary>
        /// Stays null until Load runs, so layoutControls does nothing before then; order is colour
        /// button, size box, show check box, speed label.
        /// </summary>
        Control[] controls;
        
        private bool colorEnabled = true;
        public bool ColorEnabled
        {
            get { return colorEnabled; }
            set
            {
                // Relayout runs only when the value changes; before Load the flag is just stored
                // and applied later by Load.
                bool VisibilityTrigged = value != colorEnabled;
                colorEnabled = value;
                if (VisibilityTrigged)
                {
                    layoutControls();
                }
            }
        }
        private bool showEnabled = true;
        public bool ShowEnabled
        {
            get { return showEnabled; }
            set
            {
                bool VisibilityTrigged = value != showEnabled;
                showEnabled = value;
                if (VisibilityTrigged)
                {
                    layoutControls();
                }
            }
        }
        private bool speedLabelEnabled = true;
        public bool SpeedLabelEnabled
        {
            get { return speedLabelEnabled; }
            set
            {
                bool VisibilityTrigged = value != speedLabelEnabled;
                speedLabelEnabled = value;
                if (VisibilityTrigged)
                {
                    layoutControls();
                }
            }
        }

        Color aColor = Color.BurlyWood;

        public MeterTypeSymbolPicker()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Fields are set directly rather than through the properties, so no relayout runs here.
        /// </summary>
        public MeterTypeSymbolPicker(bool colorEnabled, bool showEnabled,bool speedLabelEnabled)
        {
            this.colorEnabled = colorEnabled;
            this.showEnabled = showEnabled;
            this.speedLabelEnabled = speedLabelEnabled;
            InitializeComponent();
        }

        public string Label { set { groupBox.Text = value; } }
        public int theID { get { return innerID; } set { innerID = value; } }
        public Color theColor { 
            get { return aColor; } 
            // Also paints the colour button, so button and preview show the same colour.
            set { aColor = value; colorButton.BackColor = theColor;} 
        }
        /// <summary>
        /// Does not move the combo selection; Load needs a value in 32..78 to give a valid combo
        /// index.
        /// </summary>
        public int theSymbol { get { return theSymoblID; } set { theSymoblID = value; } }
        public int theFontSize { get { return (int)numSize.Value; } set { numSize.Value = Math.Min(72, Math.Max(1, value)); } }
        public bool theShow { get { return showCheckBox.Checked; } set { showCheckBox.Checked = value; } }

        private void colorButton_Click(object sender, EventArgs e)
        {
            ColorDialog cdial = new ColorDialog();
            if (cdial.ShowDialog() != DialogResult.Cancel)
            {
                theColor = cdial.Color;
                symbolPanel.Invalidate();
            }
        }
        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            symbolPanel.Invalidate();
        }
        private void symbolComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (symbolComboBox.SelectedIndex == -1) return;
            // For example, index 5 gives symbol 37.
            theSymbol = symbolComboBox.SelectedIndex + 32;
            MeterTypeSymbol mb = symbolComboBox.SelectedItem as MeterTypeSymbol;
            labSpeed.Text = mb.DrawDescription();
            symbolPanel.Invalidate();
        }

        private void MeterTypeSymbolPicker_Load(object sender, EventArgs e)
        {
            controls = new Control[] { colorButton, numSize, showCheckBox, labSpeed };
            List<MeterTypeSymbol> mList = new List<MeterTypeSymbol>();
            for (int i = 32; i < 79; i++)
            {
                MeterTypeSymbol mb = new MeterTypeSymbol(0, i, 10.0, true);
                mList.Add(mb);
            }
            symbolComboBox.Items.AddRange(mList.ToArray());
            colorButton.BackColor = theColor;
            layoutControls();
            // Runs after the items exist; the change from -1 fires the selection handler, which
            // sets the speed label and repaints the preview.
            symbolComboBox.SelectedIndex = theSymbol - 32;
        }

        private void layoutControls()
        {
            if(controls!=null)
            {
                // Controls are cleared and re-added in fixed order; the size box is always
                // present, the others only when enabled.
                flowLayoutPanel.Controls.Clear();
                if(colorEnabled){
                    flowLayoutPanel.Controls.Add(controls[0]);
                }
                flowLayoutPanel.Controls.Add(controls[1]);
                if (showEnabled)
                {
                    flowLayoutPanel.Controls.Add(controls[2]);
                }
                if (speedLabelEnabled)
                {
                    flowLayoutPanel.Controls.Add(controls[3]);
                }
            }
        }

        private void symbolComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            int index = e.Index;
            if (index >= 0)
            {
                 MeterTypeSymbol mb = symbolComboBox.Items[e.Index] as MeterTypeSymbol;
                 if (mb != null)
                 {
                     int w, h, X, Y;
                     w = e.Bounds.Width;
                     h = e.Bounds.Height;
                     X = e.Bounds.X + w/2;
                     Y = e.Bounds.Y + h/2;
                     // Symbol size is half the item height; the designer height of 48 gives 24.
                     // The stored item itself is changed.
                     mb.symbolSize = h / 2;
                     mb.drawAt(e.Graphics, X, Y, Color.Black);
                 }
            }
        }

        private void symbolPanel_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle R = symbolPanel.Bounds;
            // The centre comes from the panel size only; its 54 by 54 designer size gives (27,
            // 27).
            int Y = R.Height / 2;
            int X = R.Width / 2;
            // A new symbol is built on every paint from the current ID, symbol, size and colour.
            MeterTypeSymbol mb = new MeterTypeSymbol(theID,theSymbol,(double)theFontSize,true);
            mb.drawAt(g, X, Y,theColor);
        }
    }
}
