using System.Collections.Generic;
using System.IO;

namespace ALLATIA.Core.SystemInfo
{
    /// <summary>
    /// Digital system (modem) parameters of the project (DigSysParams of project.std.xml).
    /// </summary>
    public class DigitalSystemParametersInfo : ALLATIABaseObject
    {
        private string _ModulationType = "";
        private double _DataRate = 0;
        private double _RollOffFactor = 0;

        public DigitalSystemParametersInfo()
        {
            m_XMLName = "DigSysParams";
            m_XMLWriteOrder = new string[] { "ModulationType", "DataRate", "RollOffFactor" };
        }

        /// <summary>
        /// A name of the digital system data table.
        /// </summary>
        public string ModulationType
        {
            get { return _ModulationType; }
            set { _ModulationType = value; ObjectState = ObjectStateType.Updated; }
        }

        public double DataRate
        {
            get { return _DataRate; }
            set { _DataRate = value; ObjectState = ObjectStateType.Updated; }
        }

        public double RollOffFactor
        {
            get { return _RollOffFactor; }
            set { _RollOffFactor = value; ObjectState = ObjectStateType.Updated; }
        }
    }

    /// <summary>
    /// The digital system names of the install's digital system data file, in file order (the
    /// engine numbers them from 1). The name is the first comma-separated field of each line.
    /// </summary>
    public class DigitalSystemDataTable
    {
        static DigitalSystemDataTable _Instance = null;
        List<string> _Names = new List<string>();

        private DigitalSystemDataTable()
        {
            if (File.Exists(GetFilename()))
            {
                foreach (string line in File.ReadAllLines(GetFilename()))
                {
                    string name = line.Split(',')[0].Trim().Trim('"');
                    if (name.Length > 0)
                        _Names.Add(name);
                }
            }
        }

        public static DigitalSystemDataTable GetInstance()
        {
            if (_Instance == null)
                _Instance = new DigitalSystemDataTable();
            return _Instance;
        }

        public static string GetFilename()
        {
            return ALLATIA.Util.DataPath.GetInstallDir(false) + "Library Data\\digital_systems.dat";
        }

        public List<string> GetDigSysNames()
        {
            return _Names;
        }
    }
}
