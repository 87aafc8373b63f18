using ALLATIA.Core;

namespace ALLATIA.StudyUtil
{
    internal static partial class StudyUtilModule
    {
        /// <summary>
        /// Projects older than 8.2.1 kept their multipoint auto-placement settings in another form:
        /// they start again from the defaults.
        /// </summary>
        private static void UpgradeProject(MapFile mapFile, Project project)
        {
            project.autoPlacementForMultipoint = new AutoRouterPlacement.AutoPlacement();
        }
    }
}
