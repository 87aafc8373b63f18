/*
 * Holds one building's identifiers, base and top heights, nested XYZDbl point lists and a
 * Projection in public fields, all set by the single constructor.
 */
using System.Collections.Generic;
using allatia.geoMap;
using XYZDbl = ALLATIA.Core.FileIO.Export.Remcom.PathsToKML.XYZDbl;

namespace BraleVio.Buildings.MCSToKML
{
    public class BuildingData
    {
        /// <summary>
        /// The -1 initializer is always replaced, because the only constructor assigns this field.
        /// </summary>
        public int buildingId = -1;
        public int entityPos = -1;
        public double baseHt;
        public double topHt;
        public List<List<XYZDbl>> latLngZLists;
        public Projection theProjection;

        public BuildingData(int buildingId, int entityPos, double baseHt, double topHt, List<List<XYZDbl>> latLngZLists, Projection projection) {
            this.buildingId = buildingId;
            this.entityPos = entityPos;
            this.baseHt = baseHt;
            this.topHt = topHt;
            this.latLngZLists = latLngZLists;
            this.theProjection = projection;
        }
    }
}
