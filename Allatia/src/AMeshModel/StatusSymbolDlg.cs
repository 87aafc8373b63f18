/*
 * Lets the user edit the symbol settings of each status held in a StyleInfoPair. The constructor
 * builds one picker per StatusDisplay and seeds it from that entry, and the OK handler copies the
 * pickers back into the same entries by index. Cancel writes nothing, so the entries keep their
 * old values.
 */
using ALLATIA.Core.SmartGrid;
using ALLATIA.Util.Help;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AMeshModel
{
    public class StatusSymbolDlg : Form
    {
        public StyleInfoPair styleInfoPair;

        private MeterTypeSymbolPicker[] pickerArray;

        /// <summary>
        /// Same list object as styleInfoPair.StatusSymbols, so edits made on OK reach the pair
        /// directly.
        /// </summary>
        private List<StatusDisplay> displayStates;

        private IContainer components;

        private Button butOK;

        private Button butCan;

        private ColorDialog colorDialog1;

        private FlowLayoutPanel flowLayoutPanel;

        private Label labCapacity;

        public StatusSymbolDlg(StyleInfoPair StyleInfoPair, bool useCapacity)
        {
            this.styleInfoPair = StyleInfoPair;
            this.InitializeComponent();
            this.displayStates = this.styleInfoPair.StatusSymbols;
            this.pickerArray = new MeterTypeSymbolPicker[this.displayStates.Count];

            for (int i = 0; i < this.displayStates.Count; i++)
            {
                MeterTypeSymbolPicker msp = new MeterTypeSymbolPicker();
                this.pickerArray[i] = msp;
                StatusDisplay statusDisplay = this.displayStates[i];
                // Size is cast to int here, so any fraction is dropped before the picker sees it.
                msp.theID = -1;
                msp.theFontSize = (int) statusDisplay.size;
                msp.theShow = statusDisplay.show;
                msp.theColor = statusDisplay.colour;
                msp.theSymbol = statusDisplay.symbol;
                msp.Label = statusDisplay.label;
                msp.Dock = DockStyle.Top;

                flowLayoutPanel.Controls.Add(msp);
                // add label
                if (i == 5)
                {
                    flowLayoutPanel.Controls.Add(labCapacity);
                }
            }
        }

        private void StyleStatusDlg_Load(object sender, EventArgs e)
        {
        }

        private void butOK_Click(object sender, EventArgs e)
        {
            // Pickers and states are paired by index, so the list must keep its length between
            // construction and OK. Labels are shown but never written back.
            for (int i = 0; i < this.displayStates.Count; i++)
            {
                MeterTypeSymbolPicker msp = this.pickerArray[i];
                StatusDisplay statusDisplay = this.displayStates[i];
                statusDisplay.size = msp.theFontSize;
                statusDisplay.show = msp.theShow;
                statusDisplay.colour = msp.theColor;
                statusDisplay.symbol = msp.theSymbol;
            }
        }

        private void EditColor_Click(object sender, EventArgs e)
        {
            Button button = sender as Button;
            if (button == null)
            {
                return;
            }
            // The dialog opens on the button's current colour, and the button is recoloured only
            // when the user confirms.
            this.colorDialog1.Color = button.BackColor;
            if (this.colorDialog1.ShowDialog() == DialogResult.OK)
            {
                button.BackColor = this.colorDialog1.Color;
            }
        }

        private void m_btnHelp_Click(object sender, EventArgs e)
        {
            CSharpHelpEngine.openHelpContents("stylestatusdlg");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.butOK = new Button();
            this.butCan = new Button();
            this.colorDialog1 = new ColorDialog();
            this.flowLayoutPanel = new FlowLayoutPanel();
            this.labCapacity = new Label();
            this.flowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // butOK
            // 
            this.butOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.butOK.DialogResult = DialogResult.OK;
            this.butOK.Location = new Point(196, 592);
            this.butOK.Name = "butOK";
            this.butOK.Size = new Size(75, 23);
            this.butOK.TabIndex = 0;
            this.butOK.Text = "OK";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new EventHandler(this.butOK_Click);
            // 
            // butCan
            // 
            this.butCan.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.butCan.DialogResult = DialogResult.Cancel;
            this.butCan.Location = new Point(277, 592);
            this.butCan.Name = "butCan";
            this.butCan.Size = new Size(75, 23);
            this.butCan.TabIndex = 1;
            this.butCan.Text = "Cancel";
            this.butCan.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel
            // 
            this.flowLayoutPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.flowLayoutPanel.AutoScroll = true;
            this.flowLayoutPanel.BackColor = SystemColors.Control;
            this.flowLayoutPanel.Controls.Add(this.labCapacity);
            this.flowLayoutPanel.FlowDirection = FlowDirection.TopDown;
            this.flowLayoutPanel.Location = new Point(12, 12);
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Size = new Size(340, 574);
            this.flowLayoutPanel.TabIndex = 33;
            this.flowLayoutPanel.WrapContents = false;
            // 
            // labCapacity
            // 
            this.labCapacity.AutoSize = true;
            this.labCapacity.Dock = DockStyle.Top;
            this.labCapacity.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
            this.labCapacity.Location = new Point(3, 0);
            this.labCapacity.Name = "labCapacity";
            this.labCapacity.Size = new Size(165, 15);
            this.labCapacity.TabIndex = 34;
            this.labCapacity.Text = "Capacity Limited Studies";
            // 
            // StatusSymbolDlg
            // 
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(364, 627);
            this.Controls.Add(this.flowLayoutPanel);
            this.Controls.Add(this.butCan);
            this.Controls.Add(this.butOK);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.MaximumSize = new Size(380, 10000);
            this.MinimumSize = new Size(380, 39);
            this.Name = "StatusSymbolDlg";
            this.Text = "Meter Status Symbols";
            this.Load += new EventHandler(this.StyleStatusDlg_Load);
            this.flowLayoutPanel.ResumeLayout(false);
            this.flowLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
