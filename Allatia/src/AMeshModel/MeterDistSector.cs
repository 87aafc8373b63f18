/*
 * Holds one parsed meter entry (its index, distance and sector) and formats it as a single display
 * line for a combo box.
 */
namespace AMeshModel
{
    // This is used in the RouterGridSelection dlg.
    internal class MeterDistSector
    {
        internal int metID;
        internal double dist;
        internal string sector;
        public override string ToString()
        {
            return "MeterIndex = " + this.metID + "  Sector = " + this.sector + "  distance = " + this.dist.ToString("####.0#");
        }
    };
}
