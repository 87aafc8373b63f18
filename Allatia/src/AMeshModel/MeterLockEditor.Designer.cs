namespace AMeshModel
{
    partial class MeterLockEditor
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
            this.butCancel = new System.Windows.Forms.Button();
            this.butOK = new System.Windows.Forms.Button();
            this.lb_locks = new System.Windows.Forms.ListBox();
            this.butEditLock = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cx_useLocking = new System.Windows.Forms.CheckBox();
            this.rb_Lock_down_meters = new System.Windows.Forms.RadioButton();
            this.rb_lock_repeaters_only = new System.Windows.Forms.RadioButton();
            this.butDeleteAll = new System.Windows.Forms.Button();
            this.butDelSelected = new System.Windows.Forms.Button();
            this.cb_tx_view = new System.Windows.Forms.ComboBox();
            this.butSelectRouter = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // butCancel
            // 
            this.butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(531, 561);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 0;
            this.butCancel.Text = "Cancel";
            this.butCancel.UseVisualStyleBackColor = true;
            // 
            // butOK
            // 
            this.butOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butOK.Location = new System.Drawing.Point(622, 561);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(75, 23);
            this.butOK.TabIndex = 1;
            this.butOK.Text = "OK";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // lb_locks
            // 
            this.lb_locks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lb_locks.FormattingEnabled = true;
            this.lb_locks.Location = new System.Drawing.Point(12, 83);
            this.lb_locks.Name = "lb_locks";
            this.lb_locks.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.lb_locks.Size = new System.Drawing.Size(685, 472);
            this.lb_locks.TabIndex = 2;
            // 
            // butEditLock
            // 
            this.butEditLock.Location = new System.Drawing.Point(12, 2);
            this.butEditLock.Name = "butEditLock";
            this.butEditLock.Size = new System.Drawing.Size(118, 23);
            this.butEditLock.TabIndex = 3;
            this.butEditLock.Text = "Edit selected";
            this.butEditLock.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cx_useLocking);
            this.groupBox1.Controls.Add(this.rb_Lock_down_meters);
            this.groupBox1.Controls.Add(this.rb_lock_repeaters_only);
            this.groupBox1.Location = new System.Drawing.Point(329, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(368, 60);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Automatic Locking options";
            // 
            // cx_useLocking
            // 
            this.cx_useLocking.AutoSize = true;
            this.cx_useLocking.Location = new System.Drawing.Point(6, 30);
            this.cx_useLocking.Name = "cx_useLocking";
            this.cx_useLocking.Size = new System.Drawing.Size(141, 17);
            this.cx_useLocking.TabIndex = 3;
            this.cx_useLocking.Text = "Use Locking after Setup";
            this.cx_useLocking.UseVisualStyleBackColor = true;
            this.cx_useLocking.CheckedChanged += new System.EventHandler(this.cx_useLocking_CheckedChanged);
            // 
            // rb_Lock_down_meters
            // 
            this.rb_Lock_down_meters.AutoSize = true;
            this.rb_Lock_down_meters.Location = new System.Drawing.Point(153, 38);
            this.rb_Lock_down_meters.Name = "rb_Lock_down_meters";
            this.rb_Lock_down_meters.Size = new System.Drawing.Size(211, 17);
            this.rb_Lock_down_meters.TabIndex = 2;
            this.rb_Lock_down_meters.Text = "Lock repeaters and downstream meters";
            this.rb_Lock_down_meters.UseVisualStyleBackColor = true;
            this.rb_Lock_down_meters.CheckedChanged += new System.EventHandler(this.rb_Lock_down_meters_CheckedChanged);
            // 
            // rb_lock_repeaters_only
            // 
            this.rb_lock_repeaters_only.AutoSize = true;
            this.rb_lock_repeaters_only.Checked = true;
            this.rb_lock_repeaters_only.Location = new System.Drawing.Point(153, 15);
            this.rb_lock_repeaters_only.Name = "rb_lock_repeaters_only";
            this.rb_lock_repeaters_only.Size = new System.Drawing.Size(118, 17);
            this.rb_lock_repeaters_only.TabIndex = 1;
            this.rb_lock_repeaters_only.TabStop = true;
            this.rb_lock_repeaters_only.Text = "Lock repeaters only";
            this.rb_lock_repeaters_only.UseVisualStyleBackColor = true;
            // 
            // butDeleteAll
            // 
            this.butDeleteAll.Location = new System.Drawing.Point(12, 28);
            this.butDeleteAll.Name = "butDeleteAll";
            this.butDeleteAll.Size = new System.Drawing.Size(118, 23);
            this.butDeleteAll.TabIndex = 5;
            this.butDeleteAll.Text = "Delete entire file";
            this.butDeleteAll.UseVisualStyleBackColor = true;
            this.butDeleteAll.Click += new System.EventHandler(this.butDeleteLock_Click);
            // 
            // butDelSelected
            // 
            this.butDelSelected.Location = new System.Drawing.Point(12, 54);
            this.butDelSelected.Name = "butDelSelected";
            this.butDelSelected.Size = new System.Drawing.Size(118, 23);
            this.butDelSelected.TabIndex = 6;
            this.butDelSelected.Text = "Delete selected";
            this.butDelSelected.UseVisualStyleBackColor = true;
            this.butDelSelected.Click += new System.EventHandler(this.butDelSelected_Click);
            // 
            // cb_tx_view
            // 
            this.cb_tx_view.FormattingEnabled = true;
            this.cb_tx_view.Location = new System.Drawing.Point(158, 26);
            this.cb_tx_view.Name = "cb_tx_view";
            this.cb_tx_view.Size = new System.Drawing.Size(116, 21);
            this.cb_tx_view.TabIndex = 26;
            this.cb_tx_view.SelectedIndexChanged += new System.EventHandler(this.cb_tx_view_SelectedIndexChanged);
            // 
            // butSelectRouter
            // 
            this.butSelectRouter.Location = new System.Drawing.Point(156, 54);
            this.butSelectRouter.Name = "butSelectRouter";
            this.butSelectRouter.Size = new System.Drawing.Size(118, 23);
            this.butSelectRouter.TabIndex = 27;
            this.butSelectRouter.Text = "Select all in router";
            this.butSelectRouter.UseVisualStyleBackColor = true;
            this.butSelectRouter.Click += new System.EventHandler(this.butSelectRouter_Click);
            // 
            // MeterLockEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(714, 591);
            this.Controls.Add(this.butSelectRouter);
            this.Controls.Add(this.cb_tx_view);
            this.Controls.Add(this.butDelSelected);
            this.Controls.Add(this.butDeleteAll);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.butEditLock);
            this.Controls.Add(this.lb_locks);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.butCancel);
            this.Name = "MeterLockEditor";
            this.ShowIcon = false;
            this.Text = "Meter Lock Editor";
            this.Load += new System.EventHandler(this.MeterLockEditor_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.Button butOK;
        private System.Windows.Forms.ListBox lb_locks;
        private System.Windows.Forms.Button butEditLock;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button butDeleteAll;
        private System.Windows.Forms.CheckBox cx_useLocking;
        private System.Windows.Forms.RadioButton rb_Lock_down_meters;
        private System.Windows.Forms.RadioButton rb_lock_repeaters_only;
        private System.Windows.Forms.Button butDelSelected;
        private System.Windows.Forms.ComboBox cb_tx_view;
        private System.Windows.Forms.Button butSelectRouter;
    }
}
