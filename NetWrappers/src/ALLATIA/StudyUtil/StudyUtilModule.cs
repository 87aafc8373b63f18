/*
 * Saves or loads the shared project instance, upgrades projects stored below a fixed version
 * threshold, checks the adaptive modulation table and raises a cancel flag for tasks.
 */
using ALLATIA.Core;

namespace ALLATIA.StudyUtil
{
    internal static partial class StudyUtilModule
    {
        internal static bool SaveProject()
        {
            Project project = Project.Instance;
            // With no project instance there is nothing to save, so false is reported.
            if (project == null)
            {
                return false;
            }
            return project.Save();
        }

        internal static bool LoadProject(MapFile mapFile, int major, int minor, int patch, int build)
        {
            bool loaded = Project.Load();
            Project project = Project.Instance;
            ALLATIA.Util.Version projectVersion = project.version;
            ALLATIA.Util.Version currentVersion = new ALLATIA.Util.Version(major, minor, patch, build);
            if (projectVersion.LessThan(currentVersion))
            {
                ALLATIA.Util.Version upgradeVersion = new ALLATIA.Util.Version(8, 2, 1, 0);
                if (projectVersion.LessThan(upgradeVersion))
                {
                    UpgradeProject(mapFile, project);
                }
            }
            // The caller's version is stamped whether or not an upgrade ran.
            project.version = currentVersion;
            return loaded;
        }

        internal static void CheckAdaptiveModulationTable()
        {
            ALLATIA.Core.SystemInfo.AdaptiveModulationTables.CheckForValidAMODTable();
        }

        internal static void CancelTask()
        {
            // Only a flag is set here; nothing in this method stops the task.
            allatia.taskUtils.Singleton.CancelPressed = true;
        }
    }
}
