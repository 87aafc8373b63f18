using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace AMeshModel
{
    public partial class repeaterPropagation : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button buttCan;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button butSaveSettings;
        private System.Windows.Forms.CheckBox cx_useRRforRM;
        private System.Windows.Forms.Button butRouterRouter;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown numMaxRouterRepeaterKM;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cb_tx_group;
        private System.Windows.Forms.CheckBox cx_useDirectLookup;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cb_MXX;
        private System.Windows.Forms.NumericUpDown numMaxRepRepDistKM;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button butVerify;
        private System.Windows.Forms.Label labelRORO;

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
            this.buttCan = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelRORO = new System.Windows.Forms.Label();
            this.numMaxRepRepDistKM = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.cx_useRRforRM = new System.Windows.Forms.CheckBox();
            this.butRouterRouter = new System.Windows.Forms.Button();
            this.butSaveSettings = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.butVerify = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.cb_MXX = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.numMaxRouterRepeaterKM = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.cb_tx_group = new System.Windows.Forms.ComboBox();
            this.cx_useDirectLookup = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxRepRepDistKM)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxRouterRepeaterKM)).BeginInit();
            this.SuspendLayout();
            // 
            // buttCan
            // 
            this.buttCan.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttCan.Location = new System.Drawing.Point(370, 16);
            this.buttCan.Name = "buttCan";
            this.buttCan.Size = new System.Drawing.Size(106, 26);
            this.buttCan.TabIndex = 16;
            this.buttCan.Text = "Cancel";
            this.buttCan.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labelRORO);
            this.groupBox1.Controls.Add(this.numMaxRepRepDistKM);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.cx_useRRforRM);
            this.groupBox1.Controls.Add(this.butRouterRouter);
            this.groupBox1.Location = new System.Drawing.Point(42, 60);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(598, 184);
            this.groupBox1.TabIndex = 15;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Repeater to Repeater Pathloss Calculation Parameters";
            // 
            // labelRORO
            // 
            this.labelRORO.AutoSize = true;
            this.labelRORO.Location = new System.Drawing.Point(25, 89);
            this.labelRORO.Name = "labelRORO";
            this.labelRORO.Size = new System.Drawing.Size(35, 13);
            this.labelRORO.TabIndex = 28;
            this.labelRORO.Text = "label1";
            // 
            // numMaxRepRepDistKM
            // 
            this.numMaxRepRepDistKM.DecimalPlaces = 2;
            this.numMaxRepRepDistKM.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numMaxRepRepDistKM.Location = new System.Drawing.Point(193, 25);
            this.numMaxRepRepDistKM.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numMaxRepRepDistKM.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numMaxRepRepDistKM.Name = "numMaxRepRepDistKM";
            this.numMaxRepRepDistKM.Size = new System.Drawing.Size(88, 20);
            this.numMaxRepRepDistKM.TabIndex = 26;
            this.numMaxRepRepDistKM.Value = new decimal(new int[] {
            8,
            0,
            0,
            65536});
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(18, 27);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(169, 13);
            this.label3.TabIndex = 27;
            this.label3.Text = "Max repeater-repeater lookup (km)";
            // 
            // cx_useRRforRM
            // 
            this.cx_useRRforRM.AutoSize = true;
            this.cx_useRRforRM.Location = new System.Drawing.Point(6, 123);
            this.cx_useRRforRM.Name = "cx_useRRforRM";
            this.cx_useRRforRM.Size = new System.Drawing.Size(368, 17);
            this.cx_useRRforRM.TabIndex = 24;
            this.cx_useRRforRM.Text = "include Repeater-Meter Propagation selections with Repeater Selections";
            this.cx_useRRforRM.UseVisualStyleBackColor = true;
            // 
            // butRouterRouter
            // 
            this.butRouterRouter.Location = new System.Drawing.Point(20, 51);
            this.butRouterRouter.Name = "butRouterRouter";
            this.butRouterRouter.Size = new System.Drawing.Size(261, 23);
            this.butRouterRouter.TabIndex = 23;
            this.butRouterRouter.Text = "Select Router-Router Propagation Details...";
            this.butRouterRouter.UseVisualStyleBackColor = true;
            this.butRouterRouter.Click += new System.EventHandler(this.butRouterRouter_Click);
            // 
            // butSaveSettings
            // 
            this.butSaveSettings.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butSaveSettings.Location = new System.Drawing.Point(482, 15);
            this.butSaveSettings.Name = "butSaveSettings";
            this.butSaveSettings.Size = new System.Drawing.Size(150, 26);
            this.butSaveSettings.TabIndex = 14;
            this.butSaveSettings.Text = "Save settings";
            this.butSaveSettings.UseVisualStyleBackColor = true;
            this.butSaveSettings.Click += new System.EventHandler(this.butSaveSettings_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.butVerify);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.cb_MXX);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.numMaxRouterRepeaterKM);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.cb_tx_group);
            this.groupBox3.Controls.Add(this.cx_useDirectLookup);
            this.groupBox3.Location = new System.Drawing.Point(43, 259);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(597, 145);
            this.groupBox3.TabIndex = 17;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Router to Repeaters Pathloss calculation";
            // 
            // butVerify
            // 
            this.butVerify.Location = new System.Drawing.Point(408, 14);
            this.butVerify.Name = "butVerify";
            this.butVerify.Size = new System.Drawing.Size(166, 36);
            this.butVerify.TabIndex = 27;
            this.butVerify.Text = "Verify area study and TxGroup";
            this.butVerify.UseVisualStyleBackColor = true;
            this.butVerify.Click += new System.EventHandler(this.button2_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(43, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(107, 13);
            this.label2.TabIndex = 26;
            this.label2.Text = "Area Study selection:";
            // 
            // cb_MXX
            // 
            this.cb_MXX.FormattingEnabled = true;
            this.cb_MXX.Location = new System.Drawing.Point(160, 22);
            this.cb_MXX.Name = "cb_MXX";
            this.cb_MXX.Size = new System.Drawing.Size(213, 21);
            this.cb_MXX.TabIndex = 25;
            this.cb_MXX.SelectedIndexChanged += new System.EventHandler(this.cb_MXX_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(67, 116);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(220, 13);
            this.label7.TabIndex = 22;
            this.label7.Text = "Select group for router to repeater calculation";
            // 
            // numMaxRouterRepeaterKM
            // 
            this.numMaxRouterRepeaterKM.DecimalPlaces = 2;
            this.numMaxRouterRepeaterKM.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numMaxRouterRepeaterKM.Location = new System.Drawing.Point(235, 80);
            this.numMaxRouterRepeaterKM.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numMaxRouterRepeaterKM.Name = "numMaxRouterRepeaterKM";
            this.numMaxRouterRepeaterKM.Size = new System.Drawing.Size(88, 20);
            this.numMaxRouterRepeaterKM.TabIndex = 20;
            this.numMaxRouterRepeaterKM.Value = new decimal(new int[] {
            85,
            0,
            0,
            131072});
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(61, 83);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(167, 13);
            this.label6.TabIndex = 21;
            this.label6.Text = "Max Router-Repeater lookup (km)";
            // 
            // cb_tx_group
            // 
            this.cb_tx_group.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_tx_group.FormattingEnabled = true;
            this.cb_tx_group.Location = new System.Drawing.Point(295, 113);
            this.cb_tx_group.Name = "cb_tx_group";
            this.cb_tx_group.Size = new System.Drawing.Size(227, 21);
            this.cb_tx_group.TabIndex = 18;
            // 
            // cx_useDirectLookup
            // 
            this.cx_useDirectLookup.AutoSize = true;
            this.cx_useDirectLookup.Location = new System.Drawing.Point(27, 58);
            this.cx_useDirectLookup.Name = "cx_useDirectLookup";
            this.cx_useDirectLookup.Size = new System.Drawing.Size(411, 17);
            this.cx_useDirectLookup.TabIndex = 7;
            this.cx_useDirectLookup.Text = "Use point to point pathloss for Router-Repeater links  instead of area study look" +
    "up";
            this.cx_useDirectLookup.UseVisualStyleBackColor = true;
            this.cx_useDirectLookup.CheckedChanged += new System.EventHandler(this.cx_useDirectLookup_CheckedChanged);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(289, 17);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 18;
            this.button1.Text = "Help";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // repeaterPropagation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(676, 418);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.buttCan);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.butSaveSettings);
            this.Name = "repeaterPropagation";
            this.ShowIcon = false;
            this.Text = "Repeater Propagation Details";
            this.Load += new System.EventHandler(this.repeaterPropagation_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxRepRepDistKM)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxRouterRepeaterKM)).EndInit();
            this.ResumeLayout(false);

        }



        #endregion
    }
}
