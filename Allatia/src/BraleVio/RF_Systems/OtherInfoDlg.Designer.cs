namespace BraleVio.RF_Systems
{
    partial class OtherInfoDlg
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._pbxPreview = new System.Windows.Forms.PictureBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._tbNumber = new System.Windows.Forms.TextBox();
            this._tbOwner = new System.Windows.Forms.TextBox();
            this._tbTelephone = new System.Windows.Forms.TextBox();
            this._tbAddress3 = new System.Windows.Forms.TextBox();
            this._tbAddress2 = new System.Windows.Forms.TextBox();
            this._tbAddress1 = new System.Windows.Forms.TextBox();
            this._lvImageNames = new System.Windows.Forms.ListView();
            this._btnAddImage = new System.Windows.Forms.Button();
            this._btnDeleteImage = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnDeleteNote = new System.Windows.Forms.Button();
            this._btnAddNote = new System.Windows.Forms.Button();
            this._lvNoteNames = new System.Windows.Forms.ListView();
            this._btnDeleteDrawing = new System.Windows.Forms.Button();
            this._btnAddDrawing = new System.Windows.Forms.Button();
            this._lvDrawingNames = new System.Windows.Forms.ListView();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pbxPreview)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Address:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._pbxPreview);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this._tbNumber);
            this.groupBox1.Controls.Add(this._tbOwner);
            this.groupBox1.Controls.Add(this._tbTelephone);
            this.groupBox1.Controls.Add(this._tbAddress3);
            this.groupBox1.Controls.Add(this._tbAddress2);
            this.groupBox1.Controls.Add(this._tbAddress1);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 468);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // _pbxPreview
            // 
            this._pbxPreview.Location = new System.Drawing.Point(6, 304);
            this._pbxPreview.Name = "_pbxPreview";
            this._pbxPreview.Size = new System.Drawing.Size(188, 158);
            this._pbxPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this._pbxPreview.TabIndex = 11;
            this._pbxPreview.TabStop = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 288);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(48, 13);
            this.label5.TabIndex = 10;
            this.label5.Text = "Preview:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 228);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(103, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Tower or IP number:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 176);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(93, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Owner or landlord:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 122);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(78, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Site telephone:";
            // 
            // _tbNumber
            // 
            this._tbNumber.Location = new System.Drawing.Point(6, 245);
            this._tbNumber.Name = "_tbNumber";
            this._tbNumber.Size = new System.Drawing.Size(188, 20);
            this._tbNumber.TabIndex = 6;
            // 
            // _tbOwner
            // 
            this._tbOwner.Location = new System.Drawing.Point(6, 193);
            this._tbOwner.Name = "_tbOwner";
            this._tbOwner.Size = new System.Drawing.Size(188, 20);
            this._tbOwner.TabIndex = 5;
            // 
            // _tbTelephone
            // 
            this._tbTelephone.Location = new System.Drawing.Point(6, 139);
            this._tbTelephone.Name = "_tbTelephone";
            this._tbTelephone.Size = new System.Drawing.Size(188, 20);
            this._tbTelephone.TabIndex = 4;
            // 
            // _tbAddress3
            // 
            this._tbAddress3.Location = new System.Drawing.Point(6, 84);
            this._tbAddress3.Name = "_tbAddress3";
            this._tbAddress3.Size = new System.Drawing.Size(188, 20);
            this._tbAddress3.TabIndex = 3;
            // 
            // _tbAddress2
            // 
            this._tbAddress2.Location = new System.Drawing.Point(6, 58);
            this._tbAddress2.Name = "_tbAddress2";
            this._tbAddress2.Size = new System.Drawing.Size(188, 20);
            this._tbAddress2.TabIndex = 2;
            // 
            // _tbAddress1
            // 
            this._tbAddress1.Location = new System.Drawing.Point(6, 32);
            this._tbAddress1.Name = "_tbAddress1";
            this._tbAddress1.Size = new System.Drawing.Size(188, 20);
            this._tbAddress1.TabIndex = 1;
            // 
            // _lvImageNames
            // 
            this._lvImageNames.Location = new System.Drawing.Point(218, 192);
            this._lvImageNames.Name = "_lvImageNames";
            this._lvImageNames.ShowItemToolTips = true;
            this._lvImageNames.Size = new System.Drawing.Size(414, 97);
            this._lvImageNames.TabIndex = 2;
            this._lvImageNames.UseCompatibleStateImageBehavior = false;
            this._lvImageNames.View = System.Windows.Forms.View.List;
            this._lvImageNames.SelectedIndexChanged += new System.EventHandler(this._lvImageNames_SelectedIndexChanged);
            this._lvImageNames.DoubleClick += new System.EventHandler(this._lvImageNames_DoubleClick);
            // 
            // _btnAddImage
            // 
            this._btnAddImage.Location = new System.Drawing.Point(218, 163);
            this._btnAddImage.Name = "_btnAddImage";
            this._btnAddImage.Size = new System.Drawing.Size(141, 23);
            this._btnAddImage.TabIndex = 3;
            this._btnAddImage.Text = "Add Image File";
            this._btnAddImage.UseVisualStyleBackColor = true;
            this._btnAddImage.Click += new System.EventHandler(this._btnAddImage_Click);
            // 
            // _btnDeleteImage
            // 
            this._btnDeleteImage.Location = new System.Drawing.Point(365, 163);
            this._btnDeleteImage.Name = "_btnDeleteImage";
            this._btnDeleteImage.Size = new System.Drawing.Size(141, 23);
            this._btnDeleteImage.TabIndex = 4;
            this._btnDeleteImage.Text = "Delete Image File";
            this._btnDeleteImage.UseVisualStyleBackColor = true;
            this._btnDeleteImage.Click += new System.EventHandler(this._btnDeleteImage_Click);
            // 
            // _btnOK
            // 
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.Location = new System.Drawing.Point(476, 457);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 5;
            this._btnOK.Text = "&OK";
            this._btnOK.UseVisualStyleBackColor = true;
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(557, 457);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 6;
            this._btnCancel.Text = "C&ancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            // 
            // _btnDeleteNote
            // 
            this._btnDeleteNote.Location = new System.Drawing.Point(365, 18);
            this._btnDeleteNote.Name = "_btnDeleteNote";
            this._btnDeleteNote.Size = new System.Drawing.Size(141, 23);
            this._btnDeleteNote.TabIndex = 10;
            this._btnDeleteNote.Text = "Delete Note File";
            this._btnDeleteNote.UseVisualStyleBackColor = true;
            this._btnDeleteNote.Click += new System.EventHandler(this._btnDeleteNote_Click);
            // 
            // _btnAddNote
            // 
            this._btnAddNote.Location = new System.Drawing.Point(218, 18);
            this._btnAddNote.Name = "_btnAddNote";
            this._btnAddNote.Size = new System.Drawing.Size(141, 23);
            this._btnAddNote.TabIndex = 9;
            this._btnAddNote.Text = "Add Note File";
            this._btnAddNote.UseVisualStyleBackColor = true;
            this._btnAddNote.Click += new System.EventHandler(this._btnAddNote_Click);
            // 
            // _lvNoteNames
            // 
            this._lvNoteNames.Location = new System.Drawing.Point(218, 47);
            this._lvNoteNames.Name = "_lvNoteNames";
            this._lvNoteNames.ShowItemToolTips = true;
            this._lvNoteNames.Size = new System.Drawing.Size(414, 97);
            this._lvNoteNames.TabIndex = 8;
            this._lvNoteNames.UseCompatibleStateImageBehavior = false;
            this._lvNoteNames.View = System.Windows.Forms.View.List;
            this._lvNoteNames.DoubleClick += new System.EventHandler(this._lvNoteNames_DoubleClick);
            // 
            // _btnDeleteDrawing
            // 
            this._btnDeleteDrawing.Location = new System.Drawing.Point(365, 300);
            this._btnDeleteDrawing.Name = "_btnDeleteDrawing";
            this._btnDeleteDrawing.Size = new System.Drawing.Size(141, 23);
            this._btnDeleteDrawing.TabIndex = 13;
            this._btnDeleteDrawing.Text = "Delete Drawing File";
            this._btnDeleteDrawing.UseVisualStyleBackColor = true;
            this._btnDeleteDrawing.Click += new System.EventHandler(this._btnDeleteDrawing_Click);
            // 
            // _btnAddDrawing
            // 
            this._btnAddDrawing.Location = new System.Drawing.Point(218, 300);
            this._btnAddDrawing.Name = "_btnAddDrawing";
            this._btnAddDrawing.Size = new System.Drawing.Size(141, 23);
            this._btnAddDrawing.TabIndex = 12;
            this._btnAddDrawing.Text = "Add Drawing File";
            this._btnAddDrawing.UseVisualStyleBackColor = true;
            this._btnAddDrawing.Click += new System.EventHandler(this._btnAddDrawing_Click);
            // 
            // _lvDrawingNames
            // 
            this._lvDrawingNames.Location = new System.Drawing.Point(218, 329);
            this._lvDrawingNames.Name = "_lvDrawingNames";
            this._lvDrawingNames.ShowItemToolTips = true;
            this._lvDrawingNames.Size = new System.Drawing.Size(414, 97);
            this._lvDrawingNames.TabIndex = 11;
            this._lvDrawingNames.UseCompatibleStateImageBehavior = false;
            this._lvDrawingNames.View = System.Windows.Forms.View.List;
            this._lvDrawingNames.DoubleClick += new System.EventHandler(this._lvDrawingNames_DoubleClick);
            // 
            // OtherInfoDlg
            // 
            this.AcceptButton = this._btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(644, 490);
            this.Controls.Add(this._btnDeleteDrawing);
            this.Controls.Add(this._btnAddDrawing);
            this.Controls.Add(this._lvDrawingNames);
            this.Controls.Add(this._btnDeleteNote);
            this.Controls.Add(this._btnAddNote);
            this.Controls.Add(this._lvNoteNames);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._btnDeleteImage);
            this.Controls.Add(this._btnAddImage);
            this.Controls.Add(this._lvImageNames);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "OtherInfoDlg";
            this.Text = "Other Information";
            this.Load += new System.EventHandler(this.OtherInfoDlg_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pbxPreview)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.PictureBox _pbxPreview;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox _tbNumber;
        private System.Windows.Forms.TextBox _tbOwner;
        private System.Windows.Forms.TextBox _tbTelephone;
        private System.Windows.Forms.TextBox _tbAddress3;
        private System.Windows.Forms.TextBox _tbAddress2;
        private System.Windows.Forms.TextBox _tbAddress1;
        private System.Windows.Forms.ListView _lvImageNames;
        private System.Windows.Forms.Button _btnAddImage;
        private System.Windows.Forms.Button _btnDeleteImage;
        private System.Windows.Forms.Button _btnOK;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Button _btnDeleteNote;
        private System.Windows.Forms.Button _btnAddNote;
        private System.Windows.Forms.ListView _lvNoteNames;
        private System.Windows.Forms.Button _btnDeleteDrawing;
        private System.Windows.Forms.Button _btnAddDrawing;
        private System.Windows.Forms.ListView _lvDrawingNames;
    }
}
