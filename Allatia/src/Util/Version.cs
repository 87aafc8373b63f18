namespace ALLATIA.Util
{
    /// <summary>
    /// Program or file version Major.Minor.Patch.Build, compared part by part from Major down.
    /// </summary>
    public class Version
    {
        public int Major;
        public int Minor;
        public int Patch;
        public int Build;

        /// <summary>0.0.0.0; for the XML and JSON readers.</summary>
        public Version()
        {
        }

        public Version(Version other)
            : this(other.Major, other.Minor, other.Patch, other.Build)
        {
        }

        public Version(int major, int minor, int patch, int build)
        {
            Major = major;
            Minor = minor;
            Patch = patch;
            Build = build;
        }

        public bool LessThan(Version other)
        {
            return CompareTo(other) < 0;
        }

        public bool GreaterThan(Version other)
        {
            return CompareTo(other) > 0;
        }

        private int CompareTo(Version other)
        {
            if (Major != other.Major) return Major.CompareTo(other.Major);
            if (Minor != other.Minor) return Minor.CompareTo(other.Minor);
            if (Patch != other.Patch) return Patch.CompareTo(other.Patch);
            return Build.CompareTo(other.Build);
        }

        public override string ToString()
        {
            return Major + "." + Minor + "." + Patch + "." + Build;
        }
    }
}
