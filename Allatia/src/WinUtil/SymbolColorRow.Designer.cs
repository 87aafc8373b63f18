namespace ALLATIA.WinUtil
{
    partial class SymbolColorRow
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.button1 = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.symbolControl1 = new SymbolControl();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.Controls.Add(this.button1);
            this.Controls.Add(this.symbolControl1);
            this.Controls.Add(this.checkBox1);
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Location = new System.Drawing.Point(0, 0);
            this.MinimumSize = new System.Drawing.Size(236, 28);
            this.Name = "flowLayoutPanel1";
            this.Size = new System.Drawing.Size(236, 28);
            this.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.White;
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(5, 4);
            this.button1.Margin = new System.Windows.Forms.Padding(5, 4, 3, 1);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(27, 19);
            this.button1.TabIndex = 0;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(91, 3);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(80, 17);
            this.checkBox1.TabIndex = 2;
            this.checkBox1.Text = "checkBox1";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // symbolControl1
            // 
            this.symbolControl1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.symbolControl1.Color = System.Drawing.SystemColors.ControlText;
            this.symbolControl1.Location = new System.Drawing.Point(38, 3);
            this.symbolControl1.MinimumSize = new System.Drawing.Size(47, 22);
            this.symbolControl1.Name = "symbolControl1";
            this.symbolControl1.Size = new System.Drawing.Size(47, 22);
            this.symbolControl1.Symbol = ALLATIA.Core.ALLATIAColor.M_SymbolType.NO_SYMBOL;
            this.symbolControl1.TabIndex = 1;
            this.symbolControl1.Load += new System.EventHandler(this.symbolControl1_Load);
            // 
            // SymbolColorRow
            // 
            this.Size = new System.Drawing.Size(236, 28);
            this.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label button1;
        private SymbolControl symbolControl1;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.ColorDialog colorDialog1;
    }
}
