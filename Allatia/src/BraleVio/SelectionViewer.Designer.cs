namespace BraleVio
{
    partial class SelectionViewer<SO>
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
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.multipleGridView = new BraleVio.RefuseSelectionDataGrid();
            this.CheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.TitleColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.highlightedGridView = new System.Windows.Forms.DataGridView();
            this.KeyColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ValueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.multipleGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.highlightedGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.multipleGridView);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.highlightedGridView);
            this.splitContainer1.Size = new System.Drawing.Size(276, 232);
            this.splitContainer1.SplitterDistance = 109;
            this.splitContainer1.TabIndex = 1;
            // 
            // multipleGridView
            // 
            this.multipleGridView.AllowUserToAddRows = false;
            this.multipleGridView.AllowUserToDeleteRows = false;
            this.multipleGridView.AllowUserToResizeColumns = false;
            this.multipleGridView.AllowUserToResizeRows = false;
            this.multipleGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.multipleGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.multipleGridView.BackgroundColor = System.Drawing.SystemColors.ControlLight;
            this.multipleGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.multipleGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.multipleGridView.ColumnHeadersVisible = false;
            this.multipleGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { 
            this.CheckBoxColumn,
            this.TitleColumn});
            this.multipleGridView.GridColor = System.Drawing.SystemColors.Control;
            this.multipleGridView.Location = new System.Drawing.Point(0, 0);
            this.multipleGridView.MultiSelect = false;
            this.multipleGridView.Name = "multipleGridView";
            this.multipleGridView.RowHeadersVisible = false;
            this.multipleGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.multipleGridView.Size = new System.Drawing.Size(106, 232);
            this.multipleGridView.TabIndex = 1;
            this.multipleGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.multipleGridView_CellValueChanged);
            this.multipleGridView.CurrentCellDirtyStateChanged += new System.EventHandler(this.multipleGridView_CurrentCellDirtyStateChanged);
            this.multipleGridView.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.multipleGridView_RowsAdded);
            this.multipleGridView.SelectionChanged += new System.EventHandler(this.multipleGridView_SelectionChanged);
            // 
            // CheckBoxColumn
            // 
            this.CheckBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.CheckBoxColumn.HeaderText = "";
            this.CheckBoxColumn.Name = "CheckBoxColumn";
            this.CheckBoxColumn.Width = 5;
            // 
            // TitleColumn
            // 
            this.TitleColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.TitleColumn.HeaderText = "";
            this.TitleColumn.Name = "TitleColumn";
            // 
            // highlightedGridView
            // 
            this.highlightedGridView.AllowUserToAddRows = false;
            this.highlightedGridView.AllowUserToDeleteRows = false;
            this.highlightedGridView.AllowUserToResizeRows = false;
            this.highlightedGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.highlightedGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.highlightedGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.highlightedGridView.BackgroundColor = System.Drawing.SystemColors.ControlLight;
            this.highlightedGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.highlightedGridView.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.highlightedGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.highlightedGridView.ColumnHeadersVisible = false;
            this.highlightedGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.KeyColumn,
            this.ValueColumn});
            this.highlightedGridView.GridColor = System.Drawing.SystemColors.Control;
            this.highlightedGridView.Location = new System.Drawing.Point(-1, 0);
            this.highlightedGridView.MultiSelect = false;
            this.highlightedGridView.Name = "highlightedGridView";
            this.highlightedGridView.ReadOnly = true;
            this.highlightedGridView.RowHeadersVisible = false;
            this.highlightedGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.highlightedGridView.Size = new System.Drawing.Size(164, 232);
            this.highlightedGridView.TabIndex = 0;
            // 
            // KeyColumn
            // 
            this.KeyColumn.HeaderText = "";
            this.KeyColumn.Name = "KeyColumn";
            this.KeyColumn.ReadOnly = true;
            // 
            // ValueColumn
            // 
            this.ValueColumn.HeaderText = "";
            this.ValueColumn.Name = "ValueColumn";
            this.ValueColumn.ReadOnly = true;
            // 
            // SelectionViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "SelectionViewer";
            this.Size = new System.Drawing.Size(276, 232);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.multipleGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.highlightedGridView)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.DataGridView highlightedGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn KeyColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ValueColumn;
        private RefuseSelectionDataGrid multipleGridView;
        private System.Windows.Forms.DataGridViewCheckBoxColumn CheckBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn TitleColumn;
    }
}
