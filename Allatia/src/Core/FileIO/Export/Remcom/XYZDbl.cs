/*
 * A plain three-coordinate point used for ray vertices, built from the paths file and later
 * shifted and projected when written to KML.
 */
namespace ALLATIA.Core.FileIO.Export.Remcom
{
    public partial class PathsToKML
    {
        public class XYZDbl
        {
            public double x;
            public double y;
            public double z;
            public XYZDbl(double x, double y, double z)
            {
                this.x = x;
                this.y = y;
                this.z = z;
            }
            public override string ToString()
            {
                // The three values are joined with no separator, seven decimals each; RayPath
                // hashes this text to identify a path.
                return x.ToString("f7") + y.ToString("f7") + z.ToString("f7");
            }
        }
    }
}
