/*
 * Carries one floor's base and top heights and its nested XYZDbl point lists, set by the
 * constructor.
 */
using System.Collections.Generic;
using XYZDbl = ALLATIA.Core.FileIO.Export.Remcom.PathsToKML.XYZDbl;

namespace BraleVio.Buildings.MCSToKML
{
    public class Floor
    {
        public double floorBaseHt;
        public double floorTopHt;
        public List<List<XYZDbl>> latLngZListList;
        public Floor(double floorBaseHt, double floorTopHt, List<List<XYZDbl>>latLngZListList) {
            this.floorBaseHt = floorBaseHt;
            this.floorTopHt = floorTopHt;
            // Stores the caller's list itself, not a copy, so later changes the caller makes to it
            // show up here.
            this.latLngZListList = latLngZListList;
        }
    }
}
