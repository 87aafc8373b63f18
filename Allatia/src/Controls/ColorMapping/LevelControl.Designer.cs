using System.Drawing;
namespace ALLATIA.Controls.ColorMapping
{
   partial class LevelControl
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

      #region Component Designer generated code

      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         this.button_Max = new System.Windows.Forms.Button();
         this.button_Spacing = new System.Windows.Forms.Button();
         this.button_Min = new System.Windows.Forms.Button();
         this.button_SetLevels = new System.Windows.Forms.Button();
         this.label1 = new System.Windows.Forms.Label();
         this.label_Max = new System.Windows.Forms.Label();
         this.label_Spacing = new System.Windows.Forms.Label();
         this.label_Min = new System.Windows.Forms.Label();
         this.toolTip = new System.Windows.Forms.ToolTip(this.components);
         this.num_Levels = new ALLATIA.WinUtil.SafeNumericUpDown();
         this.num_Min = new ALLATIA.WinUtil.SafeNumericUpDown();
         this.num_Spacing = new ALLATIA.WinUtil.SafeNumericUpDown();
         this.num_Max = new ALLATIA.WinUtil.SafeNumericUpDown();
         ((System.ComponentModel.ISupportInitialize)(this.num_Levels)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.num_Min)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.num_Spacing)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.num_Max)).BeginInit();
         this.SuspendLayout();
         // 
         // button_Max
         // 
         this.button_Max.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.button_Max.FlatAppearance.BorderSize = 0;
         this.button_Max.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
         this.button_Max.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
         this.button_Max.Location = new System.Drawing.Point(148, 29);
         this.button_Max.Name = "button_Max";
         this.button_Max.Size = new System.Drawing.Size(20, 20);
         this.button_Max.TabIndex = 1;
         this.button_Max.Text = "●";
         this.toolTip.SetToolTip(this.button_Max, "Vary value with Min and Spacing");
         this.button_Max.UseVisualStyleBackColor = true;
         this.button_Max.Click += new System.EventHandler(this.button_Max_Click);
         // 
         // button_Spacing
         // 
         this.button_Spacing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.button_Spacing.FlatAppearance.BorderSize = 0;
         this.button_Spacing.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
         this.button_Spacing.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
         this.button_Spacing.Location = new System.Drawing.Point(148, 55);
         this.button_Spacing.Name = "button_Spacing";
         this.button_Spacing.Size = new System.Drawing.Size(20, 20);
         this.button_Spacing.TabIndex = 1;
         this.button_Spacing.Text = "●";
         this.toolTip.SetToolTip(this.button_Spacing, "Vary value with Min and Max");
         this.button_Spacing.UseVisualStyleBackColor = true;
         this.button_Spacing.Click += new System.EventHandler(this.button_Spacing_Click);
         // 
         // button_Min
         // 
         this.button_Min.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.button_Min.FlatAppearance.BorderSize = 0;
         this.button_Min.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
         this.button_Min.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
         this.button_Min.Location = new System.Drawing.Point(148, 81);
         this.button_Min.Name = "button_Min";
         this.button_Min.Size = new System.Drawing.Size(20, 20);
         this.button_Min.TabIndex = 1;
         this.button_Min.Text = "●";
         this.toolTip.SetToolTip(this.button_Min, "Vary value with Max and Spacing");
         this.button_Min.UseVisualStyleBackColor = true;
         this.button_Min.Click += new System.EventHandler(this.button_Min_Click);
         // 
         // button_SetLevels
         // 
         this.button_SetLevels.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.button_SetLevels.Location = new System.Drawing.Point(93, 105);
         this.button_SetLevels.Name = "button_SetLevels";
         this.button_SetLevels.Size = new System.Drawing.Size(75, 23);
         this.button_SetLevels.TabIndex = 3;
         this.button_SetLevels.Text = "Set levels";
         this.button_SetLevels.UseVisualStyleBackColor = true;
         this.button_SetLevels.Click += new System.EventHandler(this.button_SetLevels_Click);
         // 
         // label1
         // 
         this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.label1.AutoSize = true;
         this.label1.Location = new System.Drawing.Point(15, 5);
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size(89, 13);
         this.label1.TabIndex = 4;
         this.label1.Text = "Number of levels:";
         // 
         // label_Max
         // 
         this.label_Max.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.label_Max.Location = new System.Drawing.Point(3, 31);
         this.label_Max.Name = "label_Max";
         this.label_Max.Size = new System.Drawing.Size(71, 13);
         this.label_Max.TabIndex = 4;
         this.label_Max.Text = "Max. (m):";
         this.label_Max.TextAlign = System.Drawing.ContentAlignment.TopRight;
         // 
         // label_Spacing
         // 
         this.label_Spacing.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.label_Spacing.Location = new System.Drawing.Point(3, 59);
         this.label_Spacing.Name = "label_Spacing";
         this.label_Spacing.Size = new System.Drawing.Size(71, 13);
         this.label_Spacing.TabIndex = 4;
         this.label_Spacing.Text = "Spacing (m):";
         this.label_Spacing.TextAlign = System.Drawing.ContentAlignment.TopRight;
         // 
         // label_Min
         // 
         this.label_Min.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.label_Min.Location = new System.Drawing.Point(3, 85);
         this.label_Min.Name = "label_Min";
         this.label_Min.Size = new System.Drawing.Size(71, 13);
         this.label_Min.TabIndex = 4;
         this.label_Min.Text = "Min (m):";
         this.label_Min.TextAlign = System.Drawing.ContentAlignment.TopRight;
         // 
         // num_Levels
         // 
         this.num_Levels.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.num_Levels.Location = new System.Drawing.Point(110, 3);
         this.num_Levels.Name = "num_Levels";
         this.num_Levels.Size = new System.Drawing.Size(58, 20);
         this.num_Levels.TabIndex = 2;
         this.num_Levels.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
         this.num_Levels.ValueChanged += new System.EventHandler(this.num_Levels_ValueChanged);
         // 
         // num_Min
         // 
         this.num_Min.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.num_Min.Location = new System.Drawing.Point(80, 81);
         this.num_Min.Name = "num_Min";
         this.num_Min.Size = new System.Drawing.Size(62, 20);
         this.num_Min.TabIndex = 0;
         this.num_Min.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
         this.num_Min.ValueChanged += new System.EventHandler(this.num_Min_ValueChanged);
         // 
         // num_Spacing
         // 
         this.num_Spacing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.num_Spacing.Location = new System.Drawing.Point(80, 55);
         this.num_Spacing.Name = "num_Spacing";
         this.num_Spacing.Size = new System.Drawing.Size(62, 20);
         this.num_Spacing.TabIndex = 0;
         this.num_Spacing.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
         this.num_Spacing.ValueChanged += new System.EventHandler(this.num_Spacing_ValueChanged);
         // 
         // num_Max
         // 
         this.num_Max.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.num_Max.Location = new System.Drawing.Point(80, 29);
         this.num_Max.Name = "num_Max";
         this.num_Max.Size = new System.Drawing.Size(62, 20);
         this.num_Max.TabIndex = 0;
         this.num_Max.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
         this.num_Max.ValueChanged += new System.EventHandler(this.num_Max_ValueChanged);
         // 
         // LevelControl
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.label_Min);
         this.Controls.Add(this.label_Spacing);
         this.Controls.Add(this.label_Max);
         this.Controls.Add(this.label1);
         this.Controls.Add(this.button_SetLevels);
         this.Controls.Add(this.num_Levels);
         this.Controls.Add(this.button_Min);
         this.Controls.Add(this.button_Spacing);
         this.Controls.Add(this.button_Max);
         this.Controls.Add(this.num_Min);
         this.Controls.Add(this.num_Spacing);
         this.Controls.Add(this.num_Max);
         this.Name = "LevelControl";
         this.Size = new System.Drawing.Size(171, 131);
         ((System.ComponentModel.ISupportInitialize)(this.num_Levels)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.num_Min)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.num_Spacing)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.num_Max)).EndInit();
         this.ResumeLayout(false);
         this.PerformLayout();

      }

      #endregion

      private ALLATIA.WinUtil.SafeNumericUpDown num_Max;
      private ALLATIA.WinUtil.SafeNumericUpDown num_Spacing;
      private ALLATIA.WinUtil.SafeNumericUpDown num_Min;
      private System.Windows.Forms.Button button_Max;
      private System.Windows.Forms.Button button_Spacing;
      private System.Windows.Forms.Button button_Min;
      private System.Windows.Forms.ToolTip toolTip;
      private ALLATIA.WinUtil.SafeNumericUpDown num_Levels;
      private System.Windows.Forms.Button button_SetLevels;
      private System.Windows.Forms.Label label1;
      private System.Windows.Forms.Label label_Max;
      private System.Windows.Forms.Label label_Spacing;
      private System.Windows.Forms.Label label_Min;
   }
}
