/*
 * A 2D footprint vertex with a material id, either copied from a StructurePoint or built directly
 * from coordinates.
 */
namespace ALLATIA.Core.FileIO.Export.Remcom
{
    using allatia.mcs;

    public class tempPoint
    {
        public double x;
        public double y;
        public int uid;
        public int materialId;

        /// <summary>
        /// This constructor leaves uid at 0.
        /// </summary>
        public tempPoint(double _x, double _y, int _materialId)
        {
            x = _x;
            y = _y;
            materialId = _materialId;
        }

        public tempPoint(StructurePoint sp)
        {
            x = sp.x;
            y = sp.y;
            uid = sp.uid;
            materialId = sp.materialId;
        }
    }
}
