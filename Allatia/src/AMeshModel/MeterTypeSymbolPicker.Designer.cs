namespace AMeshModel
{
    partial class MeterTypeSymbolPicker
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button colorButton;
        private System.Windows.Forms.NumericUpDown numSize;
        private System.Windows.Forms.CheckBox showCheckBox;
        private System.Windows.Forms.GroupBox groupBox;
        private System.Windows.Forms.ComboBox symbolComboBox;
        private System.Windows.Forms.Label labSpeed;
        private System.Windows.Forms.Panel symbolPanel;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel;
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.colorButton = new System.Windows.Forms.Button();
            this.numSize = new System.Windows.Forms.NumericUpDown();
            this.showCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.labSpeed = new System.Windows.Forms.Label();
            this.symbolPanel = new System.Windows.Forms.Panel();
            this.symbolComboBox = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.numSize)).BeginInit();
            this.groupBox.SuspendLayout();
            this.flowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // colorButton
            // 
            this.colorButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.colorButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.colorButton.Location = new System.Drawing.Point(3, 3);
            this.colorButton.Name = "colorButton";
            this.colorButton.Size = new System.Drawing.Size(49, 25);
            this.colorButton.TabIndex = 0;
            this.colorButton.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.colorButton.UseVisualStyleBackColor = true;
            this.colorButton.Click += new System.EventHandler(this.colorButton_Click);
            // 
            // numSize
            // 
            this.numSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.numSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numSize.Location = new System.Drawing.Point(58, 4);
            this.numSize.Maximum = new decimal(new int[] {
            48,
            0,
            0,
            0});
            this.numSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numSize.Name = "numSize";
            this.numSize.Size = new System.Drawing.Size(49, 24);
            this.numSize.TabIndex = 4;
            this.numSize.Value = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.numSize.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            // 
            // showCheckBox
            // 
            this.showCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.showCheckBox.AutoSize = true;
            this.showCheckBox.Location = new System.Drawing.Point(113, 11);
            this.showCheckBox.Name = "showCheckBox";
            this.showCheckBox.Size = new System.Drawing.Size(53, 17);
            this.showCheckBox.TabIndex = 5;
            this.showCheckBox.Text = "Show";
            this.showCheckBox.UseVisualStyleBackColor = true;
            // 
            // groupBox
            // 
            this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox.Controls.Add(this.flowLayoutPanel);
            this.groupBox.Controls.Add(this.symbolPanel);
            this.groupBox.Controls.Add(this.symbolComboBox);
            this.groupBox.Location = new System.Drawing.Point(0, 0);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(312, 78);
            this.groupBox.TabIndex = 0;
            this.groupBox.TabStop = false;
            this.groupBox.Text = "Description";
            // 
            // flowLayoutPanel
            // 
            this.flowLayoutPanel.Controls.Add(this.colorButton);
            this.flowLayoutPanel.Controls.Add(this.numSize);
            this.flowLayoutPanel.Controls.Add(this.showCheckBox);
            this.flowLayoutPanel.Controls.Add(this.labSpeed);
            this.flowLayoutPanel.Location = new System.Drawing.Point(139, 18);
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Size = new System.Drawing.Size(170, 54);
            this.flowLayoutPanel.TabIndex = 10;
            // 
            // labSpeed
            // 
            this.labSpeed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labSpeed.AutoSize = true;
            this.labSpeed.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labSpeed.Location = new System.Drawing.Point(3, 31);
            this.labSpeed.Name = "labSpeed";
            this.labSpeed.Size = new System.Drawing.Size(144, 13);
            this.labSpeed.TabIndex = 8;
            this.labSpeed.Text = "fast drawing triangle pair N/S";
            // 
            // symbolPanel
            // 
            this.symbolPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.symbolPanel.Location = new System.Drawing.Point(6, 18);
            this.symbolPanel.Name = "symbolPanel";
            this.symbolPanel.Size = new System.Drawing.Size(54, 54);
            this.symbolPanel.TabIndex = 9;
            this.symbolPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.symbolPanel_Paint);
            // 
            // symbolComboBox
            // 
            this.symbolComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.symbolComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.symbolComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.symbolComboBox.Font = new System.Drawing.Font("Map Symbols", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.symbolComboBox.FormattingEnabled = true;
            this.symbolComboBox.ItemHeight = 48;
            this.symbolComboBox.Location = new System.Drawing.Point(66, 18);
            this.symbolComboBox.Name = "symbolComboBox";
            this.symbolComboBox.Size = new System.Drawing.Size(67, 54);
            this.symbolComboBox.TabIndex = 6;
            this.symbolComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.symbolComboBox_DrawItem);
            this.symbolComboBox.SelectedIndexChanged += new System.EventHandler(this.symbolComboBox_SelectedIndexChanged);
            // 
            // MeterTypeSymbolPicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox);
            this.MaximumSize = new System.Drawing.Size(312, 78);
            this.MinimumSize = new System.Drawing.Size(312, 78);
            this.Name = "MeterTypeSymbolPicker";
            this.Size = new System.Drawing.Size(312, 78);
            this.Load += new System.EventHandler(this.MeterTypeSymbolPicker_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numSize)).EndInit();
            this.groupBox.ResumeLayout(false);
            this.flowLayoutPanel.ResumeLayout(false);
            this.flowLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
