namespace ALLATIA.Core.Studies.Fortran.Links
{
    /// <summary>
    /// Link study terms shared with the engine's terrain path files.
    /// </summary>
    public class LinkStudy
    {
        /// <summary>
        /// Kind of an obstacle point on a terrain path, numbered as LinkObstacle.LinkObstaclesType:
        /// a building wall (BUILDING_EDIT) or a tree obstruction (TREE_EDIT).
        /// </summary>
        public enum TerrainPathPointType
        {
            Wall = -2,
            Obstruction = -3
        }
    }
}
