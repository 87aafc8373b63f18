using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace AMeshModel
{
    /// <summary>
    /// Algorithm set-up for single-router calculations: the large-scale mesh controls (hop
    /// distances, edge limits, capacities) in a property grid, and the link propagation through
    /// PropagationForm. Edits go to copies; OK hands them back in theLargeScaleMeshControl and
    /// propagate.
    /// </summary>
    public class QuickStudyControls : Form
    {
        public LargeScaleMeshControls theLargeScaleMeshControl;
        public Propagation propagate;
        ModelParameters model;

        public QuickStudyControls(ModelParameters model, LargeScaleMeshControls controls, Propagation propagate)
        {
            this.model = model;
            XmlSerializer xs = new XmlSerializer(typeof(LargeScaleMeshControls));
            using (StringWriter sw = new StringWriter())
            {
                xs.Serialize(sw, controls);
                using (StringReader sr = new StringReader(sw.ToString()))
                {
                    theLargeScaleMeshControl = (LargeScaleMeshControls)xs.Deserialize(sr);
                }
            }
            this.propagate = propagate.ClonePropagation();

            Text = "Algorithm Setup for Router Calculations";
            ClientSize = new Size(420, 520);
            StartPosition = FormStartPosition.CenterParent;
            PropertyGrid grid = new PropertyGrid { SelectedObject = theLargeScaleMeshControl, Location = new Point(8, 8), Size = new Size(404, 460), Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, ToolbarVisible = false };
            Button butProp = new Button { Text = "Propagation...", Location = new Point(8, 484), Size = new Size(100, 25), Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(256, 484), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(337, 484), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            butProp.Click += delegate
            {
                PropagationForm pf = new PropagationForm(this.propagate);
                if (pf.ShowDialog(this) == DialogResult.OK)
                {
                    this.propagate = pf.propagate;
                }
            };
            Controls.AddRange(new Control[] { grid, butProp, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
