namespace AMeshModel
{
    partial class MeterIdCollisionDlg
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.captionLabel = new System.Windows.Forms.Label();
            this.removeRadioButton = new System.Windows.Forms.RadioButton();
            this.renameRadioButton = new System.Windows.Forms.RadioButton();
            this.suffixTextBox = new System.Windows.Forms.TextBox();
            this.goButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // captionLabel
            // 
            this.captionLabel.AutoSize = true;
            this.captionLabel.Location = new System.Drawing.Point(12, 9);
            this.captionLabel.Name = "captionLabel";
            this.captionLabel.Size = new System.Drawing.Size(193, 26);
            this.captionLabel.TabIndex = 0;
            this.captionLabel.Text = "Some of the meters in the file: \"\" \r\nhave the same ID as an installed meter.\r\n";
            // 
            // removeRadioButton
            // 
            this.removeRadioButton.AutoSize = true;
            this.removeRadioButton.Location = new System.Drawing.Point(35, 78);
            this.removeRadioButton.Name = "removeRadioButton";
            this.removeRadioButton.Size = new System.Drawing.Size(185, 17);
            this.removeRadioButton.TabIndex = 1;
            this.removeRadioButton.TabStop = true;
            this.removeRadioButton.Text = "Remove these meters from the file";
            this.removeRadioButton.UseVisualStyleBackColor = true;
            // 
            // renameRadioButton
            // 
            this.renameRadioButton.AutoSize = true;
            this.renameRadioButton.Location = new System.Drawing.Point(35, 101);
            this.renameRadioButton.Name = "renameRadioButton";
            this.renameRadioButton.Size = new System.Drawing.Size(198, 17);
            this.renameRadioButton.TabIndex = 1;
            this.renameRadioButton.TabStop = true;
            this.renameRadioButton.Text = "Rename these meters by appending ";
            this.renameRadioButton.UseVisualStyleBackColor = true;
            // 
            // suffixTextBox
            // 
            this.suffixTextBox.Location = new System.Drawing.Point(239, 100);
            this.suffixTextBox.Name = "suffixTextBox";
            this.suffixTextBox.Size = new System.Drawing.Size(149, 20);
            this.suffixTextBox.TabIndex = 2;
            this.suffixTextBox.Text = "x";
            // 
            // goButton
            // 
            this.goButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.goButton.Location = new System.Drawing.Point(168, 136);
            this.goButton.Name = "goButton";
            this.goButton.Size = new System.Drawing.Size(75, 23);
            this.goButton.TabIndex = 3;
            this.goButton.Text = "Go";
            this.goButton.UseVisualStyleBackColor = true;
            this.goButton.Click += new System.EventHandler(this.goButton_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 51);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(221, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "What would you like to do with these meters?\r\n";
            // 
            // MeterIdCollisionDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(401, 171);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.goButton);
            this.Controls.Add(this.suffixTextBox);
            this.Controls.Add(this.renameRadioButton);
            this.Controls.Add(this.removeRadioButton);
            this.Controls.Add(this.captionLabel);
            this.Name = "MeterIdCollisionDlg";
            this.ShowIcon = false;
            this.Text = "Meter ID Collisions";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label captionLabel;
        private System.Windows.Forms.RadioButton removeRadioButton;
        private System.Windows.Forms.RadioButton renameRadioButton;
        private System.Windows.Forms.TextBox suffixTextBox;
        private System.Windows.Forms.Button goButton;
        private System.Windows.Forms.Label label1;
    }
}
