/*
 * Holds project-wide settings (a version and a multipoint auto-placement configuration) stored as
 * Project.json in the project directory. Load reads the file into the static Instance, and Save
 * writes the current object back. Initialize runs both on construction and after deserialization,
 * so missing fields get defaults.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ALLATIA.Core
{
    public class Project
    {
        /// <summary>
        /// Reassigned by every Load call through the out parameter.
        /// </summary>
        public static Project Instance;
        public ALLATIA.Util.Version version;
        public AutoRouterPlacement.AutoPlacement autoPlacementForMultipoint;
        static string GetProjectFilepath()
        {
            string projectDir = ALLATIA.Util.DataPath.GetProjectDirNoSlash();
            return projectDir + @"\" + "Project.json";
        }
        public Project()
        {
            Initialize();
        }
        private void Initialize()
        {
            // Null-coalescing keeps already-loaded values and fills only gaps, so a file without a
            // version yields 0.0.0.0.
            version = version ?? new ALLATIA.Util.Version(0, 0, 0, 0);
            autoPlacementForMultipoint = autoPlacementForMultipoint ?? new AutoRouterPlacement.AutoPlacement();
        }
        public bool Save()
        {
            string file = GetProjectFilepath();
            List<string> errors;
            return ALLATIA.Util.JSON.WriteToFile(file, this, out errors);
        }
        public static bool Load()
        {
            string file = GetProjectFilepath();
            List<string> errors;
            return ALLATIA.Util.JSON.ReadFromFile<Project>(file, out Instance, out errors);
        }

        /// <summary>
        /// Defaults are reapplied here after fields are read, in case deserialization bypassed the
        /// constructor.
        /// </summary>
        [OnDeserialized]
        void OnDeserialized(StreamingContext context)
        {
            Initialize();
            ALLATIA.Util.ProgTypeAndOptions.Version.GreaterThan(version);
        }
    }
}
