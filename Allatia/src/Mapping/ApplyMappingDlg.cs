using System;
using System.Drawing;
using System.Windows.Forms;

namespace Mapping
{
    /// <summary>
    /// Applies a mapping to the caller's data; message tells the user how it went.
    /// </summary>
    public delegate bool ApplyMappingHandler<S, T>(Mapping<S, T> mapping, out string message)
        where S : MappingElement, new()
        where T : MappingElement, new();

    /// <summary>
    /// A MappingControl with Apply, Ok and Cancel. Apply runs the caller's handler and shows its
    /// message, red when it failed; the caller saves the mapping when the dialog closes with OK.
    /// </summary>
    public class ApplyMappingDlg<S, T> : Form
        where S : MappingElement, new()
        where T : MappingElement, new()
    {
        private ApplyMappingHandler<S, T> applyMapping;
        private MappingControl<S, T> mappingControl;
        private Button butOk;
        private Button butCancel;
        private Button butApply;
        private Label labResult;

        public ApplyMappingDlg(Mapping<S, T> mapping, ApplyMappingHandler<S, T> applyMapping, string title)
        {
            this.applyMapping = applyMapping;
            InitializeComponent();
            this.Text = title;
            mappingControl.MappingSource = mapping;
        }

        private void butApply_Click(object sender, EventArgs e)
        {
            string message;
            bool success = applyMapping(mappingControl.MappingSource, out message);
            labResult.ForeColor = success ? Color.Black : Color.Red;
            labResult.Text = message;
        }

        private void InitializeComponent()
        {
            this.mappingControl = new MappingControl<S, T>();
            this.butOk = new Button();
            this.butCancel = new Button();
            this.butApply = new Button();
            this.labResult = new Label();
            this.SuspendLayout();
            // 
            // mappingControl
            // 
            this.mappingControl.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.mappingControl.Location = new Point(12, 12);
            this.mappingControl.Name = "mappingControl";
            this.mappingControl.Size = new Size(439, 330);
            this.mappingControl.TabIndex = 0;
            // 
            // labResult
            // 
            this.labResult.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.labResult.AutoSize = true;
            this.labResult.Location = new Point(12, 350);
            this.labResult.Name = "labResult";
            this.labResult.TabIndex = 4;
            // 
            // butApply
            // 
            this.butApply.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.butApply.Location = new Point(12, 372);
            this.butApply.Name = "butApply";
            this.butApply.Size = new Size(82, 23);
            this.butApply.TabIndex = 1;
            this.butApply.Text = "Apply";
            this.butApply.Click += new EventHandler(this.butApply_Click);
            // 
            // butOk
            // 
            this.butOk.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.butOk.DialogResult = DialogResult.OK;
            this.butOk.Location = new Point(295, 372);
            this.butOk.Name = "butOk";
            this.butOk.Size = new Size(75, 23);
            this.butOk.TabIndex = 2;
            this.butOk.Text = "Ok";
            // 
            // butCancel
            // 
            this.butCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.butCancel.DialogResult = DialogResult.Cancel;
            this.butCancel.Location = new Point(376, 372);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new Size(75, 23);
            this.butCancel.TabIndex = 3;
            this.butCancel.Text = "Cancel";
            // 
            // ApplyMappingDlg
            // 
            this.AcceptButton = this.butOk;
            this.CancelButton = this.butCancel;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(463, 407);
            this.Controls.Add(this.mappingControl);
            this.Controls.Add(this.labResult);
            this.Controls.Add(this.butApply);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.butCancel);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Name = "ApplyMappingDlg";
            this.ShowIcon = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
