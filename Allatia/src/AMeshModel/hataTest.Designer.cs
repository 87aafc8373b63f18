using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace AMeshModel {
    public class hataTest : System.Windows.Forms.Form {
        private CustomHata custom_hata;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.NumericUpDown numDist;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numAntHeight1;
        private System.Windows.Forms.NumericUpDown numAntHeight2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button butRunProp;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.NumericUpDown numFreq;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RichTextBox richTextBox1;

        public hataTest(CustomHata _custom_hata) {
            custom_hata = _custom_hata;
            this.InitializeComponent();
        }

        private void butRunProp_Click(object sender, EventArgs e) {
            double dist = (double)(this.numDist.Value);
            double antenna_height_1 = (double)(this.numAntHeight1.Value);
            double antenna_height_2 = (double)(this.numAntHeight2.Value);
            double freq = (double)this.numFreq.Value;

            double free_space_loss=20*Math.Log10(dist)+20*Math.Log10(freq)+32.45;
            double sample_loss = this.custom_hata.getPathLossTest(freq,dist, antenna_height_1, antenna_height_2);
            string out1 = "Free Space loss = " + free_space_loss.ToString("#####0.#  (dB)");
            string out2 = "CustomHataLoss = " + sample_loss.ToString("#####0.#  (dB)");
            this.richTextBox1.Clear();
            this.richTextBox1.AppendText(out1 + "\n" + out2 + "\n");

            string outstr = "";
            if (this.custom_hata.use_crossover) {
                if (dist < custom_hata.crossover_distance_km) {
                    outstr = "Custom Hata as setup would use Free Space below distance: "
                        + custom_hata.crossover_distance_km.ToString("###0.### km");
                } else {
                    outstr = "Custom Hata is unmodified as distance above crossover: "
                        + custom_hata.crossover_distance_km.ToString("###0.### km");
                }
            } else {
                outstr = "custom hata is not modified (crossover distance not used)";
            }
            this.richTextBox1.AppendText(outstr);
        }

        private void hataTest_Load(object sender, EventArgs e) {
            this.numDist.Value = (decimal)(this.custom_hata.crossover_distance_km + 0.01);
            this.butRunProp_Click(sender, e);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            numDist = new System.Windows.Forms.NumericUpDown();
            label1 = new System.Windows.Forms.Label();
            numAntHeight1 = new System.Windows.Forms.NumericUpDown();
            numAntHeight2 = new System.Windows.Forms.NumericUpDown();
            label2 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            butRunProp = new System.Windows.Forms.Button();
            button2 = new System.Windows.Forms.Button();
            numFreq = new System.Windows.Forms.NumericUpDown();
            label4 = new System.Windows.Forms.Label();
            richTextBox1 = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.numDist)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAntHeight1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAntHeight2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFreq)).BeginInit();
            SuspendLayout();
            // 
            // numDist
            // 
            this.numDist.DecimalPlaces = 3;
            this.numDist.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numDist.Location = new System.Drawing.Point(18, 41);
            this.numDist.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numDist.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.numDist.Name = "numDist";
            this.numDist.Size = new System.Drawing.Size(111, 20);
            this.numDist.TabIndex = 0;
            this.numDist.Value = new decimal(new int[] {
            12,
            0,
            0,
            131072});
            this.numDist.ValueChanged += new System.EventHandler(butRunProp_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(153, 45);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(70, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "distance (km)";
            // 
            // numAntHeight1
            // 
            this.numAntHeight1.DecimalPlaces = 1;
            this.numAntHeight1.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numAntHeight1.Location = new System.Drawing.Point(18, 74);
            this.numAntHeight1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numAntHeight1.Name = "numAntHeight1";
            this.numAntHeight1.Size = new System.Drawing.Size(111, 20);
            this.numAntHeight1.TabIndex = 2;
            this.numAntHeight1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numAntHeight1.ValueChanged += new System.EventHandler(butRunProp_Click);
            // 
            // numAntHeight2
            // 
            this.numAntHeight2.DecimalPlaces = 1;
            this.numAntHeight2.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numAntHeight2.Location = new System.Drawing.Point(18, 105);
            this.numAntHeight2.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numAntHeight2.Name = "numAntHeight2";
            this.numAntHeight2.Size = new System.Drawing.Size(111, 20);
            this.numAntHeight2.TabIndex = 3;
            this.numAntHeight2.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numAntHeight2.ValueChanged += new System.EventHandler(butRunProp_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(153, 78);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(118, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "antenna height (meters)";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(153, 107);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(118, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "antenna height (meters)";
            // 
            // butRunProp
            // 
            this.butRunProp.Location = new System.Drawing.Point(18, 142);
            this.butRunProp.Name = "butRunProp";
            this.butRunProp.Size = new System.Drawing.Size(111, 23);
            this.butRunProp.TabIndex = 6;
            this.butRunProp.Text = "Calculate";
            this.butRunProp.UseVisualStyleBackColor = true;
            this.butRunProp.Click += new System.EventHandler(butRunProp_Click);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(319, 273);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 7;
            this.button2.Text = "Close";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // numFreq
            // 
            this.numFreq.DecimalPlaces = 3;
            this.numFreq.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numFreq.Location = new System.Drawing.Point(18, 12);
            this.numFreq.Maximum = new decimal(new int[] {
            20000,
            0,
            0,
            0});
            this.numFreq.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.numFreq.Name = "numFreq";
            this.numFreq.Size = new System.Drawing.Size(111, 20);
            this.numFreq.TabIndex = 8;
            this.numFreq.Value = new decimal(new int[] {
            900,
            0,
            0,
            0});
            this.numFreq.ValueChanged += new System.EventHandler(butRunProp_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(153, 17);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(82, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "frequency (mhz)";
            // 
            // richTextBox1
            // 
            this.richTextBox1.Location = new System.Drawing.Point(18, 171);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(376, 84);
            this.richTextBox1.TabIndex = 10;
            this.richTextBox1.Text = "";
            // 
            // hataTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(401, 299);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.numFreq);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.butRunProp);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.numAntHeight2);
            this.Controls.Add(this.numAntHeight1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numDist);
            this.Name = "hataTest";
            this.Text = "Show custom Hata sample calculation";
            this.Load += new System.EventHandler(this.hataTest_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numDist)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAntHeight1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAntHeight2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFreq)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
