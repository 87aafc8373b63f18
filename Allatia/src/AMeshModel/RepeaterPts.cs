/*
 * Loads repeater locations from a labelled lat/lng/height file into MeterPt objects keyed by newly
 * assigned consecutive indices, and splits them into inside and outside lists for a map region.
 * The full constructor reads the file at once. ReadFromFileToSetupEditing can be called again and
 * returns the next free index, so a caller can number further points after these.
 */
using ALLATIA.Core.SmartGrid;
using ALLATIA.Geo.LatLng;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;

namespace AMeshModel
{
    public class RepeaterPts
    {
        #region externalfunctionality
        private string repeaterFile;
        public string RepeaterFile { get => repeaterFile; set => repeaterFile = value; }
        #endregion

        /// <summary>
        /// Defaults kept by the parameterless constructor; they decide the ID prefix, the meter
        /// type and the first index.
        /// </summary>
        private bool isBridge = true;
        private int meterType = 4;
        private int firstNewIndex = 99999;
        private Dictionary<int, MeterPt> inner = new Dictionary<int, MeterPt>();
        private List<MeterPt> inside = new List<MeterPt>();
        private List<MeterPt> outside = new List<MeterPt>();

        public RepeaterPts()
        {
            repeaterFile = "";
        }
        public RepeaterPts(string filen, bool _isBridge, int _meterType, int _firstNewIndex, double antHeight)
        {
            RepeaterFile = filen;
            isBridge = _isBridge;
            meterType = _meterType;
            firstNewIndex = _firstNewIndex;
            ReadFromFileToSetupEditing(firstNewIndex, antHeight);
        }
        /// <summary>
        /// True once at least one repeater has been loaded.
        /// </summary>
        internal bool IsInitialized()
        {
            return (inner.Count>0);
        }
        public List<MeterPt> Inside { get => inside; set => inside = value; }

        public void Reset()
        {
            inner = new Dictionary<int, MeterPt>();
        }
        public bool InnerIsNull()
        {
            return (inner == null);
        }
        public int getCount()
        {
            return (inner == null) ? -1 : inner.Count;
        }

        /// <summary>
        /// Points are sorted first, so numbering follows their sort order, not file order. Example:
        /// starting at 99999 with three points in a bridge set gives indices 99999 to 100001 and
        /// IDs starting BR99999, and returns 100002. A missing file shows a message, leaves the set
        /// empty and returns the start index unchanged.
        /// </summary>
        public int ReadFromFileToSetupEditing(int fstIndexForReps, double defaultHeight)
        {
            inner = new Dictionary<int, MeterPt>();
            if (!File.Exists(RepeaterFile))
            {
                MessageBox.Show("please provide a repeater file");
                return fstIndexForReps;
            }
            LatLngHeightLabelPt.ReadFileSpecial(RepeaterFile, defaultHeight, out List<LatLngHeightLabelPt> a);
            a.Sort();

            foreach (LatLngHeightLabelPt llhl in a)
            {
                int index = fstIndexForReps++;
                MeterPt bm = new MeterPt(llhl.latitude, llhl.longitude, llhl.height, index, llhl.label, meterType);
                bm.meterID = (isBridge ? "BR" : "BA") + index.ToString();

                inner[index] = bm;
            }
            return fstIndexForReps;
        }

        /// <summary>
        /// Removal works by meterIndex, so it only affects repeaters whose assigned index matches.
        /// </summary>
        public void RemoveconnectedPts(List<PtResult> removeEM)
        {
            foreach (PtResult pt in removeEM)
            {
                deleteItemwithMeterID(pt.meterIndex);
            }
        }

        public void deleteItemwithMeterID(int mi)
        {
            inner.Remove(mi);
        }
        public void seperatePointsInBounds(ALLATIA.Geo.LatLng.LatLngBounds thebounds)
        {
            outside = new List<MeterPt>();
            inside = new List<MeterPt>();
            foreach (var kvp in inner)
            {
                if (thebounds.PointIsIn(kvp.Value))
                {
                    inside.Add(kvp.Value);
                }
                else
                    outside.Add(kvp.Value);
            }
        }
        /// <summary>
        /// Reads the other instance's points; this object's own set and outside list are unchanged.
        /// </summary>
        public void SetInsideSetFromExternal(RepeaterPts rp, ALLATIA.Geo.LatLng.LatLngBounds thebounds)
        {
            inside = new List<MeterPt>();

            foreach (var kvp in rp.inner)
            {
                if (thebounds.PointIsIn(kvp.Value))
                {
                    inside.Add(kvp.Value);
                }
            }
        }
    }
}
