using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ALLATIA.Geo.LatLng;
using AutoRouterPlacement;

namespace ALLATIA.GeoMaps
{
    /// <summary>
    /// Creates candidate points snapped to streets: the mesh candidate snapping dialog, whose saved
    /// candidates file is read back into CandidateList on OK.
    /// </summary>
    public class PointSnapper : AMeshModel.RepeaterSnap
    {
        public List<LatLngHeightLabelPt> CandidateList;

        public PointSnapper(SnapStuff snap, bool cpeLanguage)
            : base(snap, cpeLanguage)
        {
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            string file = getSnap().candidatesFile;
            if (DialogResult != DialogResult.OK || !File.Exists(file))
                return;
            CandidateList = new List<LatLngHeightLabelPt>();
            foreach (string line in File.ReadAllLines(file))
            {
                LatLngHeightLabelPt pt = new LatLngHeightLabelPt();
                if (pt.ParseCSVLineWithDefaultHeight(line, getSnap().AntennaHeight))
                    CandidateList.Add(pt);
            }
        }
    }
}
