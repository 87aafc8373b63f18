/*
 * Dialog that edits the share of UEs in each of five LTE UE categories. Load copies the
 * percentages from the UE_Categories object into a grid. An OK click only raises a flag;
 * FormClosing then checks that the five values total 100 and refills the same object in row order.
 * Callers should assign UE_Categories before showing the dialog and read it back afterwards.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DataGridViewNumericUpDownElements;


namespace BraleVio.Network_Design_Analysis.LTE
{
    /// <summary>
    /// Table version of the UE category editor. Rows 0 to 4 hold category indices 0 to 4, and an
    /// accepted OK writes the percentage column back in that order.
    /// </summary>
    public class UECategoriesDlg : Form
    {
        /// <summary>
        /// Load reads this instance and an accepted OK clears and refills the same instance, so a
        /// caller holding the reference sees the new values even without reading the property
        /// again.
        /// </summary>
        public ALLATIA.Core.SystemInfo.LTE.UE_Categories UE_Categories
        {
            get { return m_UECats; }
            set { m_UECats = value; }
        }
        private ALLATIA.Core.SystemInfo.LTE.UE_Categories m_UECats = new ALLATIA.Core.SystemInfo.LTE.UE_Categories();

        /// <summary>
        /// Set only by the OK button, so closing through Cancel or the title bar skips validation
        /// and this handler leaves the categories untouched.
        /// </summary>
        private bool m_bOKClicked = false;

        public UECategoriesDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The displayed category number is the index plus one, so GetPercentageForUECategory(0)
        /// fills the row labelled 1.
        /// </summary>
        private void UECategoriesDlg_Load(object sender, EventArgs e)
        {
            // Row position is the category index that FormClosing reads back. The 64QAM and MIMO
            // columns are fixed display values.
            m_dgvUECats.Rows.Add( 1, m_UECats.GetPercentageForUECategory( 0 ), false, "2x1" );
            m_dgvUECats.Rows.Add( 2, m_UECats.GetPercentageForUECategory( 1 ), false, "4x2" );
            m_dgvUECats.Rows.Add( 3, m_UECats.GetPercentageForUECategory( 2 ), false, "4x2" );
            m_dgvUECats.Rows.Add( 4, m_UECats.GetPercentageForUECategory( 3 ), false, "4x2" );
            m_dgvUECats.Rows.Add( 5, m_UECats.GetPercentageForUECategory( 4 ), true, "4x4" );
        }

        private void m_BtnOK_Click(object sender, EventArgs e)
        {
            m_bOKClicked = true;
            // Set here, not as the button's DialogResult: Mono closes the form on that before this
            // handler runs.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Runs on every close, but does work only after OK. It also cancels the close when the
        /// check fails, which keeps the dialog open so the user can correct the values.
        /// </summary>
        private void UECategoriesDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            if ( !m_bOKClicked )
                return;

            // Each cell's Value.ToString() is parsed as a double in turn. For example, 20, 20, 20,
            // 20, 19.99 sums to 99.99, which misses 100 by 0.01 and is rejected.
            List<double> lstPercentages = new List<double>();
            double dTemp = 0;
            double dTotalPercentage = 0;

            // When parsing fails, TryParse sets dTemp to 0, so that row counts as 0 % both in the
            // category and in the total.
            double.TryParse( m_dgvUECats.Rows[0].Cells[1].Value.ToString(), out dTemp );
            lstPercentages.Add( dTemp );
            dTotalPercentage += dTemp;

            double.TryParse( m_dgvUECats.Rows[1].Cells[1].Value.ToString(), out dTemp );
            lstPercentages.Add( dTemp );
            dTotalPercentage += dTemp;

            double.TryParse( m_dgvUECats.Rows[2].Cells[1].Value.ToString(), out dTemp );
            lstPercentages.Add( dTemp );
            dTotalPercentage += dTemp;

            double.TryParse( m_dgvUECats.Rows[3].Cells[1].Value.ToString(), out dTemp );
            lstPercentages.Add( dTemp );
            dTotalPercentage += dTemp;

            double.TryParse( m_dgvUECats.Rows[4].Cells[1].Value.ToString(), out dTemp );
            lstPercentages.Add( dTemp );
            dTotalPercentage += dTemp;

            // Summed doubles can miss 100 by a tiny fraction even when the entries add up on
            // paper, so a 0.001 tolerance is used.
            if ( Math.Abs( dTotalPercentage - 100 ) > 0.001 )
            {
                MessageBox.Show( "The total percentage must add up to 100.0%", "Percentages are not valid.", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                e.Cancel = true;
                // Reset so that a later Cancel or title-bar close is not validated again.
                m_bOKClicked = false;
            }
            else
            {
                // Re-adding in list order keeps each category's index equal to its grid row. Each
                // UE_Category is built from its percentage alone.
                m_UECats.Clear();
                foreach ( double dPercentage in lstPercentages )
                    m_UECats.AddUE_Category( new ALLATIA.Core.SystemInfo.LTE.UE_Category( dPercentage ) );
            }
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer container when it exists, then lets the form release its own
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Percentage cells use a numeric up-down with two decimals and a step of 5. The other
        /// three columns are read-only and shaded. Only Cancel carries a DialogResult, so OK's
        /// close path runs through its Click handler.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            this.m_dgvUECats = new DataGridView();
            this.m_dgvcUECategory = new DataGridViewTextBoxColumn();
            this.m_dgvcPercentageUEs = new DataGridViewNumericUpDownColumn();
            this.m_dgvc64QAMonUL = new DataGridViewCheckBoxColumn();
            this.m_dgvcBestMIMOConfig = new DataGridViewTextBoxColumn();
            this.m_BtnOK = new Button();
            this.m_BtnCancel = new Button();
            this.m_BtnHelp = new Button();
            this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.dataGridViewNumericUpDownColumn1 = new DataGridViewNumericUpDownColumn();
            this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.m_dgvUECats)).BeginInit();
            this.SuspendLayout();
            // 
            // m_dgvUECats
            // 
            this.m_dgvUECats.AllowUserToAddRows = false;
            this.m_dgvUECats.AllowUserToDeleteRows = false;
            this.m_dgvUECats.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dgvUECats.Columns.AddRange( new DataGridViewColumn[] {
            this.m_dgvcUECategory,
            this.m_dgvcPercentageUEs,
            this.m_dgvc64QAMonUL,
            this.m_dgvcBestMIMOConfig} );
            this.m_dgvUECats.EditMode = DataGridViewEditMode.EditOnEnter;
            this.m_dgvUECats.Location = new System.Drawing.Point( 12, 12 );
            this.m_dgvUECats.Name = "m_dgvUECats";
            this.m_dgvUECats.RowHeadersVisible = false;
            this.m_dgvUECats.Size = new System.Drawing.Size( 443, 132 );
            this.m_dgvUECats.TabIndex = 0;
            // 
            // m_dgvcUECategory
            // 
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.m_dgvcUECategory.DefaultCellStyle = dataGridViewCellStyle1;
            this.m_dgvcUECategory.HeaderText = "UE Category";
            this.m_dgvcUECategory.Name = "m_dgvcUECategory";
            this.m_dgvcUECategory.ReadOnly = true;
            this.m_dgvcUECategory.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // m_dgvcPercentageUEs
            // 
            this.m_dgvcPercentageUEs.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.m_dgvcPercentageUEs.DecimalPlaces = 2;
            this.m_dgvcPercentageUEs.HeaderText = "Percentage of UE's";
            this.m_dgvcPercentageUEs.Increment = new decimal( new int[] {
            5,
            0,
            0,
            0} );
            this.m_dgvcPercentageUEs.Name = "m_dgvcPercentageUEs";
            // 
            // m_dgvc64QAMonUL
            // 
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.InactiveBorder;
            dataGridViewCellStyle2.NullValue = false;
            this.m_dgvc64QAMonUL.DefaultCellStyle = dataGridViewCellStyle2;
            this.m_dgvc64QAMonUL.HeaderText = "64QAM on UL?";
            this.m_dgvc64QAMonUL.Name = "m_dgvc64QAMonUL";
            this.m_dgvc64QAMonUL.ReadOnly = true;
            // 
            // m_dgvcBestMIMOConfig
            // 
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.m_dgvcBestMIMOConfig.DefaultCellStyle = dataGridViewCellStyle3;
            this.m_dgvcBestMIMOConfig.HeaderText = "Best MIMO Config";
            this.m_dgvcBestMIMOConfig.Name = "m_dgvcBestMIMOConfig";
            this.m_dgvcBestMIMOConfig.ReadOnly = true;
            this.m_dgvcBestMIMOConfig.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // m_BtnOK
            // 
            this.m_BtnOK.Anchor = AnchorStyles.Bottom;
            this.m_BtnOK.Location = new System.Drawing.Point( 115, 154 );
            this.m_BtnOK.Name = "m_BtnOK";
            this.m_BtnOK.Size = new System.Drawing.Size( 75, 23 );
            this.m_BtnOK.TabIndex = 1;
            this.m_BtnOK.Text = "&OK";
            this.m_BtnOK.UseVisualStyleBackColor = true;
            this.m_BtnOK.Click += new EventHandler( this.m_BtnOK_Click );
            // 
            // m_BtnCancel
            // 
            this.m_BtnCancel.Anchor = AnchorStyles.Bottom;
            this.m_BtnCancel.DialogResult = DialogResult.Cancel;
            this.m_BtnCancel.Location = new System.Drawing.Point( 196, 154 );
            this.m_BtnCancel.Name = "m_BtnCancel";
            this.m_BtnCancel.Size = new System.Drawing.Size( 75, 23 );
            this.m_BtnCancel.TabIndex = 2;
            this.m_BtnCancel.Text = "Cancel";
            this.m_BtnCancel.UseVisualStyleBackColor = true;
            // 
            // m_BtnHelp
            // 
            this.m_BtnHelp.Anchor = AnchorStyles.Bottom;
            this.m_BtnHelp.Location = new System.Drawing.Point( 277, 154 );
            this.m_BtnHelp.Name = "m_BtnHelp";
            this.m_BtnHelp.Size = new System.Drawing.Size( 75, 23 );
            this.m_BtnHelp.TabIndex = 3;
            this.m_BtnHelp.Text = "Help";
            this.m_BtnHelp.UseVisualStyleBackColor = true;
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridViewTextBoxColumn1.HeaderText = "UE Category";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewNumericUpDownColumn1
            // 
            this.dataGridViewNumericUpDownColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewNumericUpDownColumn1.DecimalPlaces = 2;
            this.dataGridViewNumericUpDownColumn1.HeaderText = "Percentage of UE's";
            this.dataGridViewNumericUpDownColumn1.Increment = new decimal( new int[] {
            5,
            0,
            0,
            0} );
            this.dataGridViewNumericUpDownColumn1.Name = "dataGridViewNumericUpDownColumn1";
            // 
            // dataGridViewTextBoxColumn2
            // 
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridViewTextBoxColumn2.HeaderText = "Best MIMO Config";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // UECategoriesDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 467, 184 );
            this.Controls.Add( this.m_BtnHelp );
            this.Controls.Add( this.m_BtnCancel );
            this.Controls.Add( this.m_BtnOK );
            this.Controls.Add( this.m_dgvUECats );
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.Name = "UECategoriesDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "LTE UE Categories";
            this.Load += new EventHandler( this.UECategoriesDlg_Load );
            this.FormClosing += new FormClosingEventHandler( this.UECategoriesDlg_FormClosing );
            ((System.ComponentModel.ISupportInitialize)(this.m_dgvUECats)).EndInit();
            this.ResumeLayout( false );
        }

        #endregion

        /// <summary>
        /// The grid's row order is the category order that Load writes and FormClosing reads.
        /// </summary>
        private DataGridView m_dgvUECats;
        private Button m_BtnOK;
        private Button m_BtnCancel;
        private Button m_BtnHelp;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewNumericUpDownColumn dataGridViewNumericUpDownColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn m_dgvcUECategory;
        private DataGridViewNumericUpDownColumn m_dgvcPercentageUEs;
        private DataGridViewCheckBoxColumn m_dgvc64QAMonUL;
        private DataGridViewTextBoxColumn m_dgvcBestMIMOConfig;
    }
}
