/*
 * Edits the percentage share of five UE categories in a dialog. Load fills each spin box from the
 * category object's percentages at indices 0 to 4. The OK button only sets a flag, and FormClosing
 * checks it. If the five boxes do not total exactly 100, closing is cancelled with a warning.
 * Otherwise the object is cleared and refilled with one category per box, in order. Closing by
 * Cancel or the window frame never changes the object.
 */
using System;
using System.Windows.Forms;

using ALLATIA.Util.Help;

namespace BraleVio.Network_Design_Analysis.LTE
{
    public class m_UECategoriesMonteCarloDlg : Form
    {
        public ALLATIA.Core.SystemInfo.LTE.UE_Categories UE_Categories
        {
            get { return m_UECategories; }
            set { m_UECategories = value; }
        }
        private ALLATIA.Core.SystemInfo.LTE.UE_Categories m_UECategories = new ALLATIA.Core.SystemInfo.LTE.UE_Categories();

        private bool m_bOKClicked = false;

        public m_UECategoriesMonteCarloDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// After a valid OK the given categories can be read back through the UE_Categories
        /// property.
        /// </summary>
        public m_UECategoriesMonteCarloDlg(ALLATIA.Core.SystemInfo.LTE.UE_Categories ueCategories)
        {
            m_UECategories = ueCategories;
            InitializeComponent();
        }

        private void m_UECategoriesMonteCarloDlg_Load(object sender, EventArgs e)
        {
            // No Minimum or Maximum is set on the boxes, so they keep NumericUpDown's default
            // range of 0 to 100. A stored percentage outside that range throws here.
            m_UDCat1.Value = (decimal)m_UECategories.GetPercentageForUECategory( 0 );
            m_UDCat2.Value = (decimal)m_UECategories.GetPercentageForUECategory( 1 );
            m_UDCat3.Value = (decimal)m_UECategories.GetPercentageForUECategory( 2 );
            m_UDCat4.Value = (decimal)m_UECategories.GetPercentageForUECategory( 3 );
            m_UDCat5.Value = (decimal)m_UECategories.GetPercentageForUECategory( 4 );
        }

        private void m_BtnOK_Click(object sender, EventArgs e)
        {
            // The button's DialogResult.OK closes the form by itself, and validation then runs in
            // FormClosing.
            m_bOKClicked = true;
        }

        /// <summary>
        /// Find searches nested controls because the boxes sit inside the group box. Names that are
        /// not found are skipped. On reset, categories are appended in the order Cat1 to Cat5, so
        /// index 0 maps back to Cat1 as Load expects.
        /// </summary>
        private decimal GetTotalPercentage( bool bResetPercentages ) 
        {
            decimal dTotalPercentage = 0.0M;

            if (bResetPercentages)
                m_UECategories.Clear();

            for ( int i = 1; i <= 5; ++i )
            {
                Control[] ctl = Controls.Find( "m_UDCat" + i.ToString(), true );
                if ( ctl.Length == 0 )
                    continue;
                NumericUpDown ud = (NumericUpDown)ctl[0];
                dTotalPercentage += ud.Value;

                if ( bResetPercentages )
                    m_UECategories.AddUE_Category( new ALLATIA.Core.SystemInfo.LTE.UE_Category( (double)ud.Value ) );
            }

            return dTotalPercentage;
        }

        private void m_UECategoriesMonteCarloDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            if ( !m_bOKClicked )
                return;

            decimal dTotalPercentage = GetTotalPercentage( false );

            // Decimal comparison is exact. With one decimal place, 33.3 + 33.3 + 33.4 totals 100.0
            // and passes, while 33.3 three times totals 99.9 and fails.
            if ( dTotalPercentage != (decimal)100.0 ) 
            {
                MessageBox.Show( "The total percentage must add up to 100.0%", "Percentages are not valid.", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                e.Cancel = true;
                // Clearing the flag lets a later Cancel close the form without validation.
                m_bOKClicked = false;
                return;
            }

            // The object changes only after the total has passed the check.
            GetTotalPercentage( true );
        }

        private void m_BtnHelp_Click(object sender, EventArgs e)
        {
           
            ALLATIA.Util.Help.CSharpHelpEngine.openHelpContents("UECatsMonteCarloDlg");
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.m_GrpDeployedUEs = new GroupBox();
            this.label5 = new Label();
            this.label4 = new Label();
            this.label3 = new Label();
            this.label2 = new Label();
            this.label1 = new Label();
            this.m_UDCat5 = new NumericUpDown();
            this.m_UDCat4 = new NumericUpDown();
            this.m_UDCat3 = new NumericUpDown();
            this.m_UDCat2 = new NumericUpDown();
            this.m_UDCat1 = new NumericUpDown();
            this.m_LblCat5 = new Label();
            this.m_LblCat4 = new Label();
            this.m_LblCat3 = new Label();
            this.m_LblCat2 = new Label();
            this.m_LblCat1 = new Label();
            this.m_BtnOK = new Button();
            this.m_BtnCancel = new Button();
            this.m_BtnHelp = new Button();
            this.m_GrpDeployedUEs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_UDCat5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_UDCat4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_UDCat3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_UDCat2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_UDCat1)).BeginInit();
            this.SuspendLayout();
            // 
            // m_GrpDeployedUEs
            // 
            this.m_GrpDeployedUEs.Controls.Add( this.label5 );
            this.m_GrpDeployedUEs.Controls.Add( this.label4 );
            this.m_GrpDeployedUEs.Controls.Add( this.label3 );
            this.m_GrpDeployedUEs.Controls.Add( this.label2 );
            this.m_GrpDeployedUEs.Controls.Add( this.label1 );
            this.m_GrpDeployedUEs.Controls.Add( this.m_UDCat5 );
            this.m_GrpDeployedUEs.Controls.Add( this.m_UDCat4 );
            this.m_GrpDeployedUEs.Controls.Add( this.m_UDCat3 );
            this.m_GrpDeployedUEs.Controls.Add( this.m_UDCat2 );
            this.m_GrpDeployedUEs.Controls.Add( this.m_UDCat1 );
            this.m_GrpDeployedUEs.Controls.Add( this.m_LblCat5 );
            this.m_GrpDeployedUEs.Controls.Add( this.m_LblCat4 );
            this.m_GrpDeployedUEs.Controls.Add( this.m_LblCat3 );
            this.m_GrpDeployedUEs.Controls.Add( this.m_LblCat2 );
            this.m_GrpDeployedUEs.Controls.Add( this.m_LblCat1 );
            this.m_GrpDeployedUEs.Location = new System.Drawing.Point( 12, 12 );
            this.m_GrpDeployedUEs.Name = "m_GrpDeployedUEs";
            this.m_GrpDeployedUEs.Size = new System.Drawing.Size( 238, 136 );
            this.m_GrpDeployedUEs.TabIndex = 0;
            this.m_GrpDeployedUEs.TabStop = false;
            this.m_GrpDeployedUEs.Text = "Deployed UE's";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point( 160, 110 );
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size( 15, 13 );
            this.label5.TabIndex = 15;
            this.label5.Text = "%";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point( 160, 87 );
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size( 15, 13 );
            this.label4.TabIndex = 14;
            this.label4.Text = "%";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point( 160, 65 );
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size( 15, 13 );
            this.label3.TabIndex = 13;
            this.label3.Text = "%";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point( 160, 42 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size( 15, 13 );
            this.label2.TabIndex = 12;
            this.label2.Text = "%";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point( 160, 19 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 15, 13 );
            this.label1.TabIndex = 11;
            this.label1.Text = "%";
            // 
            // m_UDCat5
            // 
            this.m_UDCat5.DecimalPlaces = 1;
            this.m_UDCat5.Location = new System.Drawing.Point( 88, 108 );
            this.m_UDCat5.Name = "m_UDCat5";
            this.m_UDCat5.Size = new System.Drawing.Size( 68, 20 );
            this.m_UDCat5.TabIndex = 10;
            this.m_UDCat5.TextAlign = HorizontalAlignment.Right;
            // 
            // m_UDCat4
            // 
            this.m_UDCat4.DecimalPlaces = 1;
            this.m_UDCat4.Location = new System.Drawing.Point( 88, 85 );
            this.m_UDCat4.Name = "m_UDCat4";
            this.m_UDCat4.Size = new System.Drawing.Size( 68, 20 );
            this.m_UDCat4.TabIndex = 9;
            this.m_UDCat4.TextAlign = HorizontalAlignment.Right;
            // 
            // m_UDCat3
            // 
            this.m_UDCat3.DecimalPlaces = 1;
            this.m_UDCat3.Location = new System.Drawing.Point( 88, 63 );
            this.m_UDCat3.Name = "m_UDCat3";
            this.m_UDCat3.Size = new System.Drawing.Size( 68, 20 );
            this.m_UDCat3.TabIndex = 8;
            this.m_UDCat3.TextAlign = HorizontalAlignment.Right;
            // 
            // m_UDCat2
            // 
            this.m_UDCat2.DecimalPlaces = 1;
            this.m_UDCat2.Location = new System.Drawing.Point( 88, 40 );
            this.m_UDCat2.Name = "m_UDCat2";
            this.m_UDCat2.Size = new System.Drawing.Size( 68, 20 );
            this.m_UDCat2.TabIndex = 7;
            this.m_UDCat2.TextAlign = HorizontalAlignment.Right;
            // 
            // m_UDCat1
            // 
            this.m_UDCat1.DecimalPlaces = 1;
            this.m_UDCat1.Location = new System.Drawing.Point( 88, 17 );
            this.m_UDCat1.Name = "m_UDCat1";
            this.m_UDCat1.Size = new System.Drawing.Size( 68, 20 );
            this.m_UDCat1.TabIndex = 6;
            this.m_UDCat1.TextAlign = HorizontalAlignment.Right;
            // 
            // m_LblCat5
            // 
            this.m_LblCat5.AutoSize = true;
            this.m_LblCat5.Location = new System.Drawing.Point( 6, 110 );
            this.m_LblCat5.Name = "m_LblCat5";
            this.m_LblCat5.Size = new System.Drawing.Size( 76, 13 );
            this.m_LblCat5.TabIndex = 5;
            this.m_LblCat5.Text = "UE Category 5";
            // 
            // m_LblCat4
            // 
            this.m_LblCat4.AutoSize = true;
            this.m_LblCat4.Location = new System.Drawing.Point( 6, 87 );
            this.m_LblCat4.Name = "m_LblCat4";
            this.m_LblCat4.Size = new System.Drawing.Size( 76, 13 );
            this.m_LblCat4.TabIndex = 4;
            this.m_LblCat4.Text = "UE Category 4";
            // 
            // m_LblCat3
            // 
            this.m_LblCat3.AutoSize = true;
            this.m_LblCat3.Location = new System.Drawing.Point( 6, 65 );
            this.m_LblCat3.Name = "m_LblCat3";
            this.m_LblCat3.Size = new System.Drawing.Size( 76, 13 );
            this.m_LblCat3.TabIndex = 3;
            this.m_LblCat3.Text = "UE Category 3";
            // 
            // m_LblCat2
            // 
            this.m_LblCat2.AutoSize = true;
            this.m_LblCat2.Location = new System.Drawing.Point( 6, 42 );
            this.m_LblCat2.Name = "m_LblCat2";
            this.m_LblCat2.Size = new System.Drawing.Size( 76, 13 );
            this.m_LblCat2.TabIndex = 2;
            this.m_LblCat2.Text = "UE Category 2";
            // 
            // m_LblCat1
            // 
            this.m_LblCat1.AutoSize = true;
            this.m_LblCat1.Location = new System.Drawing.Point( 6, 19 );
            this.m_LblCat1.Name = "m_LblCat1";
            this.m_LblCat1.Size = new System.Drawing.Size( 76, 13 );
            this.m_LblCat1.TabIndex = 1;
            this.m_LblCat1.Text = "UE Category 1";
            // 
            // m_BtnOK
            // 
            this.m_BtnOK.DialogResult = DialogResult.OK;
            this.m_BtnOK.Location = new System.Drawing.Point( 12, 154 );
            this.m_BtnOK.Name = "m_BtnOK";
            this.m_BtnOK.Size = new System.Drawing.Size( 75, 23 );
            this.m_BtnOK.TabIndex = 1;
            this.m_BtnOK.Text = "&OK";
            this.m_BtnOK.UseVisualStyleBackColor = true;
            this.m_BtnOK.Click += new EventHandler( this.m_BtnOK_Click );
            // 
            // m_BtnCancel
            // 
            this.m_BtnCancel.DialogResult = DialogResult.Cancel;
            this.m_BtnCancel.Location = new System.Drawing.Point( 93, 154 );
            this.m_BtnCancel.Name = "m_BtnCancel";
            this.m_BtnCancel.Size = new System.Drawing.Size( 75, 23 );
            this.m_BtnCancel.TabIndex = 2;
            this.m_BtnCancel.Text = "Cancel";
            this.m_BtnCancel.UseVisualStyleBackColor = true;
            // 
            // m_BtnHelp
            // 
            this.m_BtnHelp.Location = new System.Drawing.Point( 174, 154 );
            this.m_BtnHelp.Name = "m_BtnHelp";
            this.m_BtnHelp.Size = new System.Drawing.Size( 75, 23 );
            this.m_BtnHelp.TabIndex = 3;
            this.m_BtnHelp.Text = "Help";
            this.m_BtnHelp.UseVisualStyleBackColor = true;
            this.m_BtnHelp.Click += new EventHandler( this.m_BtnHelp_Click );
            // 
            // m_UECategoriesMonteCarloDlg
            // 
            this.AcceptButton = this.m_BtnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.m_BtnCancel;
            this.ClientSize = new System.Drawing.Size( 259, 184 );
            this.Controls.Add( this.m_BtnHelp );
            this.Controls.Add( this.m_BtnCancel );
            this.Controls.Add( this.m_BtnOK );
            this.Controls.Add( this.m_GrpDeployedUEs );
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "m_UECategoriesMonteCarloDlg";
            this.Text = "UE Categories";
            this.Load += new EventHandler( this.m_UECategoriesMonteCarloDlg_Load );
            this.FormClosing += new FormClosingEventHandler( this.m_UECategoriesMonteCarloDlg_FormClosing );
            this.m_GrpDeployedUEs.ResumeLayout( false );
            this.m_GrpDeployedUEs.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_UDCat5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_UDCat4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_UDCat3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_UDCat2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_UDCat1)).EndInit();
            this.ResumeLayout( false );
        }

        #endregion

        private GroupBox m_GrpDeployedUEs;
        private Button m_BtnOK;
        private Button m_BtnCancel;
        private Button m_BtnHelp;
        private Label m_LblCat5;
        private Label m_LblCat4;
        private Label m_LblCat3;
        private Label m_LblCat2;
        private Label m_LblCat1;
        private NumericUpDown m_UDCat5;
        private NumericUpDown m_UDCat4;
        private NumericUpDown m_UDCat3;
        private NumericUpDown m_UDCat2;
        private NumericUpDown m_UDCat1;
        private Label label5;
        private Label label4;
        private Label label3;
        private Label label2;
        private Label label1;
    }
}
