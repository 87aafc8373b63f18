using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ALLATIA.Geo.LatLng;

namespace AMeshModel
{
    /// <summary>
    /// One router's study: runs it for the router and shows its sector report. OK hands the
    /// report back through TheQuickCalcHolder; TransmittersAlteredByRV lists other routers the
    /// view changed (none, as it moves no meters).
    /// </summary>
    public class RouterView : Form
    {
        internal quickCalcHolder TheQuickCalcHolder;
        public HashSet<int> TransmittersAlteredByRV = new HashSet<int>();
        ModelParameters model;
        LatLngBounds bounds;
        LatLongLabelPt tx;
        bool useIso;
        TextBox report = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Font = new Font(FontFamily.GenericMonospace, 9) };

        internal RouterView(quickCalcHolder qch, ModelParameters model, LatLngBounds bounds, LatLongLabelPt tx, bool useIso)
        {
            TheQuickCalcHolder = qch;
            this.model = model;
            this.bounds = bounds;
            this.tx = tx;
            this.useIso = useIso;

            Text = "Router " + tx.Label;
            ClientSize = new Size(640, 420);
            StartPosition = FormStartPosition.CenterParent;
            report.Location = new Point(8, 8);
            report.Size = new Size(624, 368);
            report.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Button run = new Button { Text = "Calculate", Location = new Point(8, 386), Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(476, 386), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(557, 386), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            run.Click += delegate { Calculate(); };
            Controls.AddRange(new Control[] { report, run, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            Load += delegate { ShowReport(); };
        }

        int txIndex()
        {
            for (int i = 1; i < TheQuickCalcHolder.txPoints.Count; i++)
            {
                if (TheQuickCalcHolder.txPoints[i].Label == tx.Label) return i;
            }
            return -1;
        }

        void Calculate()
        {
            int i = txIndex();
            if (i < 1) { report.Text = "The router " + tx.Label + " is not in the router list."; return; }
            TheQuickCalcHolder.theSelectedIndex = i;
            TheQuickCalcHolder.RunIndividualStudy(i, useIso);
            ShowReport();
        }

        void ShowReport()
        {
            string bnd = "Bounds: lat " + bounds.latMin.ToString("f5") + " .. " + bounds.latMax.ToString("f5") + ", lng " + bounds.lngMin.ToString("f5") + " .. " + bounds.lngMax.ToString("f5");
            var rep = TheQuickCalcHolder.pureMeterQCalc == null ? null : TheQuickCalcHolder.pureMeterQCalc.QSectorReport;
            report.Text = "Router " + tx.Label + "  (" + tx.latitude.ToString("f6") + ", " + tx.longitude.ToString("f6") + ")\r\n" + bnd + "\r\n\r\n"
                + (rep == null ? "Not calculated yet." : rep.getSummary(true).Replace("\n", "\r\n"));
        }
    }
}
