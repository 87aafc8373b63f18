/*
 * Formats five routing counters. Without a RichTextBox, Report returns them as one string split by
 * newlines or double spaces. With one, it replaces the box text line by line and returns an empty
 * string.
 */
using System.Windows.Forms;
using ALLATIA.Geo.LatLng;
using ALLATIA.Geo;

namespace AMeshModel {
    public class StatusReport {
        RichTextBox rt;
        public int unconnected;
        public int rf_isolated;
        public int hop_isolated;
        public int unAssigned;
        public int optionalRepeatersInUse;

        internal string Report(bool useNuLine = true) {
            // useNuLine false puts all five counters on one line separated by two spaces.
            string nuline = useNuLine ? "\n" : "  ";
            string s = "";
            if (this.rt == null) {
                s += "rf_isolated " + rf_isolated.ToString() + nuline;
                s += "hopping isolated " + hop_isolated.ToString() + nuline;
                s += "unconnected " + unconnected.ToString() + nuline;
                s += "capacitated out " + unAssigned.ToString() + nuline;
                s += "optional repeaters in use " + optionalRepeatersInUse.ToString() + nuline;
                return s;
            }

            // Clearing first means each call replaces the previous report instead of appending to
            // it.
            this.rt.Clear();
            this.rt.AppendText("rf_isolated " + rf_isolated.ToString() + "\n");
            this.rt.AppendText("hopping isolated " + hop_isolated.ToString() + "\n");
            this.rt.AppendText("unconnected " + unconnected.ToString() + "\n");
            this.rt.AppendText("capacitated out " + unAssigned.ToString() + "\n");
            this.rt.AppendText("optional repeaters in use " + optionalRepeatersInUse.ToString() + "\n");
            return s;
        }
        public StatusReport(RichTextBox rat) {
            this.rt = rat;
        }
    }
}
