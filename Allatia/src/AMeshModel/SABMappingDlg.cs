/*
 * Lets the user pick a service area boundary file, loads that file's service-area-to-meter-type
 * mapping into a hosted mapping control for editing, and sends the edited mapping back through the
 * mapping object passed to the constructor. Every load or apply result is shown in the result
 * label.
 */
namespace AMeshModel {
    using System;
    using System.IO;
    using System.Windows.Forms;
    using Mapping;
using ALLATIA.WinUtil;

    public partial class SABMappingDlg : Form {
        public SABMappingDlg(SABMeterTypeMapping sabMeterTypeMapping) {
            this.sabMeterTypeMapping = sabMeterTypeMapping;
            this.mappingControl = new MappingControl<BCWrapper, MTWrapper>();
            this.InitializeComponent();
            this.mappingControl.SourceColumnName = "Service Area";
            this.mappingControl.TargetColumnName = "Meter Type";
            // The panel exists only after InitializeComponent has run, so the mapping control is
            // added here rather than earlier.
            this.panel.Controls.Add(this.mappingControl);
            this.mappingControl.Dock = DockStyle.Fill;
            this.browseFilesControl.Filter = BrowseFilesControl.BnaFilter;
            this.browseFilesControl.FileLabel = "Service Area Boundary File:";
            this.browseFilesControl.FilePath = sabMeterTypeMapping.GetSabFilePath();
        }

        private void butApply_Click(object sender, EventArgs e) {
            Mapping<BCWrapper, MTWrapper> mapping = this.mappingControl.MappingSource;
            string message;
            // The mapping object decides success and supplies the message shown in the label.
            bool success = this.sabMeterTypeMapping.ApplyMapping(mapping, out message);
            this.SetMessage(message, success);
        }

        /// <summary>
        /// Black text marks success and red marks failure.
        /// </summary>
        internal void SetMessage(string message, bool success) {
            if (success) {
                this.labResult.ForeColor = System.Drawing.Color.Black;
            } else {
                this.labResult.ForeColor = System.Drawing.Color.Red;
            }
            this.labResult.Text = message;
        }

        private void browseFilesControl_FileChanged(object sender, EventArgs e) {
            string path = this.browseFilesControl.FilePath;
            // A missing file stops here, so the control keeps the mapping it already shows.
            if (!File.Exists(path)) {
                this.SetMessage("File not found", false);
                return;
            }
            Mapping<BCWrapper, MTWrapper> mapping;
            string message;
            bool success = this.sabMeterTypeMapping.GetMapping(path, out mapping, out message);
            // The control takes the returned mapping even when loading reports failure.
            this.mappingControl.MappingSource = mapping;
            this.SetMessage(message, success);
        }
    }
}
