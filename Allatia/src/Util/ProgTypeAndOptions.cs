using System.Reflection;

namespace ALLATIA.Util
{
    /// <summary>
    /// Program version and the licensed program-type/module flags. The host sets the flags
    /// (SetProgOptions) from its licence; until it does, no licensed module is on.
    /// </summary>
    public static class ProgTypeAndOptions
    {
        const ulong PROG_SIGNAL = 0x1;
        const ulong PROG_SIGNAL_PRO = 0x2;
        const ulong MODULE_MOBILE_CELLULAR = 0x4;

        private static ulong m_ProgOptions = 0;

        /// <summary>The version of this build.</summary>
        public static readonly Version Version = GetVersion();

        public static Version GetVersion()
        {
            System.Version v = Assembly.GetExecutingAssembly().GetName().Version;
            return new Version(v.Major, v.Minor, v.Build, v.Revision);
        }

        public static void SetProgOptions(ulong progOptions)
        {
            m_ProgOptions = progOptions;
        }

        public static ulong GetProgOptions()
        {
            return m_ProgOptions;
        }

        public static bool IsSignal()
        {
            return (m_ProgOptions & PROG_SIGNAL) != 0;
        }

        public static bool IsSignalPro()
        {
            return (m_ProgOptions & PROG_SIGNAL_PRO) != 0;
        }

        public static bool HasMobileCellularModule()
        {
            return (m_ProgOptions & MODULE_MOBILE_CELLULAR) != 0;
        }
    }
}
