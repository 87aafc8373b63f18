using System;
using System.IO;

namespace ALLATIA.Util
{
    /// <summary>
    /// The folders the suite works in: install, common (with config\allatia.ini), user documents,
    /// the current project and its cache and smart-grid folders. Folder getters end with a
    /// separator unless their name says otherwise; the project folder is "" until SetProjectDir.
    /// </summary>
    public static class DataPath
    {
        public const string SMARTGRID_DIR = "SmartGrid";
        public const string STANDARD_SMARTGRID_DIR = "Standard";
        const string CACHE_DIR = "cache";
        const string SMARTGRID_SELECTION_FILE = "SmartGridConfiguration.txt";

        private static string m_ProjectDir = "";
        private static readonly string m_InstallDir = AddEndSlash(AppDomain.CurrentDomain.BaseDirectory);
        private static string m_CommonDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ALLATIA");
        private static readonly string m_UserDir = AddEndSlash(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "ALLATIA"));

        /// <summary>Raised after SetProjectDir changed the project folder.</summary>
        public static event EventHandler ProjectDirChanged;

        /// <summary>Folder shared by all users; allatia.ini is in its config folder.</summary>
        public static string CommonDir
        {
            get { return m_CommonDir; }
            set { m_CommonDir = RemoveExtraEndSlash(value); }
        }

        /// <summary>The user's document folder, with an end separator.</summary>
        public static string UserDir
        {
            get { return m_UserDir; }
        }

        /// <summary>Sets the project folder and tells the ProjectDirChanged listeners.</summary>
        public static void SetProjectDir(string dir)
        {
            m_ProjectDir = string.IsNullOrEmpty(dir) ? "" : AddEndSlash(dir);
            EventHandler handler = ProjectDirChanged;
            if (handler != null)
                handler(null, EventArgs.Empty);
        }

        public static string GetProjectDir()
        {
            return m_ProjectDir;
        }

        public static string GetProjectDirNoSlash()
        {
            return RemoveExtraEndSlash(m_ProjectDir);
        }

        /// <summary>The project folder with the letter case of the folder on disk.</summary>
        public static string GetProjectDirTrue()
        {
            if (!Directory.Exists(m_ProjectDir))
                return m_ProjectDir;
            DirectoryInfo dir = new DirectoryInfo(GetProjectDirNoSlash());
            string path = "";
            for (; dir.Parent != null; dir = dir.Parent)
            {
                DirectoryInfo[] found = dir.Parent.GetDirectories(dir.Name);
                path = Path.Combine(found.Length > 0 ? found[0].Name : dir.Name, path);
            }
            path = Path.Combine(dir.FullName, path);
            return AddEndSlash(path);
        }

        public static string PrependProjectDir(string relativePath)
        {
            return m_ProjectDir + relativePath;
        }

        public static string GetInstallDir(bool bRemoveEndSlash = false)
        {
            return bRemoveEndSlash ? RemoveExtraEndSlash(m_InstallDir) : m_InstallDir;
        }

        /// <summary>The folder above the install (bin) folder.</summary>
        public static string GetInstallRootDir(bool bRemoveEndSlash)
        {
            DirectoryInfo parent = Directory.GetParent(RemoveExtraEndSlash(m_InstallDir));
            string root = parent == null ? m_InstallDir : AddEndSlash(parent.FullName);
            return bRemoveEndSlash ? RemoveExtraEndSlash(root) : root;
        }

        public static string GetInstallDataDir()
        {
            return m_InstallDir + "Data" + Path.DirectorySeparatorChar;
        }

        /// <summary>The config folder under CommonDir (allatia.ini, Library Data, colour map libraries).</summary>
        public static string GetALLATIAConfigDir()
        {
            return AddEndSlash(Path.Combine(m_CommonDir, "config"));
        }

        public static string GetUserDocDir()
        {
            return m_UserDir;
        }

        /// <summary>The project's cache folder, made when missing.</summary>
        public static string GetCacheDir()
        {
            string dir = AddEndSlash(PrependProjectDir(CACHE_DIR));
            if (m_ProjectDir != "" && !Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            return dir;
        }

        public static string MakeCacheFileName(string fileName)
        {
            return GetCacheDir() + fileName;
        }

        /// <summary>The project's smart-grid folder, without an end separator.</summary>
        public static string GetSmartGridDir()
        {
            return m_ProjectDir + SMARTGRID_DIR;
        }

        /// <summary>The file naming the selected smart-grid configuration and its meters file.</summary>
        public static string GetSmartGridConfigurationSelectionPath()
        {
            return Path.Combine(GetSmartGridDir(), SMARTGRID_SELECTION_FILE);
        }

        public static string Tokenize(string path)
        {
            return PathTokenizer.TokenizedPath(path);
        }

        public static string Detoken(string path)
        {
            return PathTokenizer.UntokenizePath(path);
        }

        public static string RemoveExtraEndSlash(string path)
        {
            if (string.IsNullOrEmpty(path))
                return "";
            return path.TrimEnd('\\', '/');
        }

        private static string AddEndSlash(string path)
        {
            return RemoveExtraEndSlash(path) + Path.DirectorySeparatorChar;
        }
    }
}
