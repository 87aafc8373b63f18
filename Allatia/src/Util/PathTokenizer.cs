using System.IO;
using System.Text.RegularExpressions;

namespace ALLATIA.Util
{
    /// <summary>
    /// Converts absolute paths to a leading base-folder token and back, so stored paths can be
    /// resolved against the current install, project or document folder.
    /// </summary>
    public class PathTokenizer
    {
        static string TOKEN_INSTALL_PATH = "<INSTALL_PATH>";
        static string TOKEN_INSTALL_ROOT_PATH = "<INSTALL_ROOT_PATH>";
        static string TOKEN_ANTENNA_PATH = "<ANTENNA_PAT_PATH>";
        static string TOKEN_PROJECT_PATH = "<PROJECT_PATH>";
        static string TOKEN_USER_DOC_PATH = "<USER_DOC_PATH>";

        private static string m_AntennaPatDir = "";
        public static string AntennaPatternDir
        {
            get
            {
                return m_AntennaPatDir;
            }
            set
            {
                m_AntennaPatDir = DataPath.RemoveExtraEndSlash(value);
            }
        }

        /// <summary>
        /// Tokenize path using special tokens like
        /// Install Path, Project Path, User Doc, etc.
        /// If path doesn't match token bases then don't do any tokenizing on it.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string TokenizedPath(string path)
        {
            // Order matters. The antenna folder is tested first, so a pattern folder inside the
            // install folder gets the antenna token. Only the first matching base is replaced, and
            // a null path throws at StartsWith.
            if (!string.IsNullOrWhiteSpace(m_AntennaPatDir)
                && path.StartsWith(m_AntennaPatDir, System.StringComparison.OrdinalIgnoreCase))
            {
                // Regex.Replace substitutes every occurrence, not just the prefix. Escape keeps
                // backslashes literal, and IgnoreCase matches the case-insensitive StartsWith
                // test.
                path = Regex.Replace(path, Regex.Escape(m_AntennaPatDir),
               TOKEN_ANTENNA_PATH, RegexOptions.IgnoreCase);
            }
            else if (path.StartsWith(DataPath.GetInstallDir(), System.StringComparison.OrdinalIgnoreCase))
            {
                path = Regex.Replace(path, Regex.Escape(DataPath.GetInstallDir()),
                                    TOKEN_INSTALL_PATH, RegexOptions.IgnoreCase);
            }
            else if (DataPath.GetProjectDir() != ""
                && path.StartsWith(DataPath.GetProjectDir(), System.StringComparison.OrdinalIgnoreCase))
            {
                path = Regex.Replace(path, Regex.Escape(DataPath.GetProjectDir()),
                                    TOKEN_PROJECT_PATH, RegexOptions.IgnoreCase);
            }
            else if (path.StartsWith(DataPath.GetUserDocDir(), System.StringComparison.OrdinalIgnoreCase))
            {
                path = Regex.Replace(path, Regex.Escape(DataPath.GetUserDocDir()),
                                    TOKEN_USER_DOC_PATH, RegexOptions.IgnoreCase);
            }

            return path;

        }

        /// <summary>
        /// A null path gives an empty string, and a path without a token comes back unchanged.
        /// Contains finds a token anywhere, but Remove always cuts the token's length from the
        /// start.
        /// </summary>
        public static string UntokenizePath(string path, bool bReturnRealProjDirUpperLower = false)
        {
            string newPath = path;

            if (path == null)
            {
                return string.Empty;
            }


            string pathSep = string.Empty;

            if (path.Contains(TOKEN_INSTALL_PATH) || path.Contains(TOKEN_INSTALL_ROOT_PATH))
            {
                // "<INSTALL_PATH>data\a.txt" loses its first 14 characters, leaving "data\a.txt".
                // Because that lacks a leading backslash, one is added after the base folder.
                newPath = newPath.Remove(0, path.Contains(TOKEN_INSTALL_PATH) ? TOKEN_INSTALL_PATH.Length : TOKEN_INSTALL_ROOT_PATH.Length);

                if (!newPath.StartsWith("\\"))
                {
                    pathSep = "\\";
                }

                string basedir = DataPath.GetInstallDir();
                // When the root token is present, the root folder is used as the base, even though
                // the removed length came from the install token if both tokens are in the path.
                if (path.Contains(TOKEN_INSTALL_ROOT_PATH))
                {
                    basedir = DataPath.GetInstallRootDir(false);
                }

                newPath = JoinBase(basedir, pathSep, newPath);
            }
            else if (newPath.Contains(TOKEN_ANTENNA_PATH))
            {
                newPath = newPath.Remove(0, TOKEN_ANTENNA_PATH.Length);

                if (!newPath.StartsWith("\\"))
                {
                    pathSep = "\\";
                }

                //if it's blank try to read it from the ini
                if (string.IsNullOrWhiteSpace(m_AntennaPatDir))
                {
                    // The antenna folder is loaded lazily from the ini under CommonDir. Its value
                    // can itself be tokenized, so it is resolved recursively. The direct
                    // assignment afterwards bypasses the setter's end-slash trimming.
                    IniParser ini = new IniParser(Path.Combine(DataPath.CommonDir, @"config\allatia.ini"));
                    string val = ini.GetSetting("FolderPaths", "ANTENNAEPATTERNFOLDER");
                    AntennaPatternDir = val;

                    m_AntennaPatDir = UntokenizePath(val);
                }

                newPath = JoinBase(m_AntennaPatDir, pathSep, newPath);
            }
            else if (newPath.Contains(TOKEN_PROJECT_PATH))
            {
                newPath = newPath.Remove(0, TOKEN_PROJECT_PATH.Length);

                if (!newPath.StartsWith("\\"))
                {
                    pathSep = "\\";
                }

                // May need to return the real project directory folder name
                // with upper/lower casing.  This is necessary to avoid
                // slow performance in Google Maps when passing folder paths
                // whose upper/lower casing doesn't match the actual folder
                // name casing for loading .kml hires terrain files.
                newPath = JoinBase(bReturnRealProjDirUpperLower ?
                    DataPath.GetProjectDirTrue() : DataPath.GetProjectDir(), pathSep, newPath);
            }

            else if (newPath.Contains(TOKEN_USER_DOC_PATH))
            {
                newPath = newPath.Remove(0, TOKEN_USER_DOC_PATH.Length);

                if (!newPath.StartsWith("\\"))
                {
                    pathSep = "\\";
                }

                newPath = JoinBase(DataPath.GetUserDocDir(), pathSep, newPath);
            }

            return newPath;


        }
        /// <summary>
        /// Leaves out the separator when the base folder already ends with one.
        /// </summary>
        private static string JoinBase(string basedir, string pathSep, string rest)
        {
            if (basedir.EndsWith("\\") || basedir.EndsWith("/"))
            {
                pathSep = string.Empty;
            }
            return basedir + pathSep + rest;
        }

        public static string TokenizedPathInstall(string path)
        {
            if (path.StartsWith(DataPath.GetInstallDir(), System.StringComparison.OrdinalIgnoreCase))
            {
                path = Regex.Replace(path, Regex.Escape(DataPath.GetInstallDir()),
                                    TOKEN_INSTALL_PATH, RegexOptions.IgnoreCase);
            }
            return path;
        }

    }
}
