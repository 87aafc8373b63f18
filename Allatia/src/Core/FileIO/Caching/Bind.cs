/*
 * Runs an action now and again on each change to a watched file.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace ALLATIA.Core.FileIO.Caching
{
    class Bind
    {
        public static void ToFile(string file, NotifyFilters conditions, Action action)
        {
            // The file must exist before watching starts; otherwise this throws and the action
            // never runs.
            if (!File.Exists(file))
            {
                throw new Exception(string.Format("Cannot locate the file at {0}. Please ensure it exists on disk.", file));
            }

            string directory = Path.GetDirectoryName(file),
                   filename = Path.GetFileName(file);

            var monitor = new FileSystemWatcher(directory, filename);

            monitor.NotifyFilter = conditions;
            monitor.Changed += (e, g) =>
            {
                // Reruns start on new tasks, so they can overlap each other and the first run,
                // which happens on the caller's thread.
                new TaskFactory().StartNew(action);
            };
            monitor.EnableRaisingEvents = true;

            action();
        }
    }
}
