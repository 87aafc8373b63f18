/*
 * Loads technology type entries from a data file into one shared instance and looks them up by
 * name or by numeric type. GetInstance builds the instance on first call from the default
 * install-dir file or a given path. The filename overload re-reads entries when a later call
 * passes a different path.
 */
using System;

using allatiaCsSignal.SignalData;
using System.Windows.Forms;

namespace ALLATIA.Core.SystemInfo._1G2G3G
{
    public class TechnologyType
    {
        /// <summary>
        /// Holds the one instance that both GetInstance overloads hand out.
        /// </summary>
        static TechnologyType _Instance = null;
        public string Filename
        {
            set
            {
                _Filename = value;
            }
            get
            {
                return _Filename;
            }
        }

        TechnologyTypeEntries _TechnologyTypeEntries = new TechnologyTypeEntries();
        string _Filename = "";

        /// <summary>
        /// If the file is missing, a message box appears and the instance is still created with no
        /// entries loaded.
        /// </summary>
        private TechnologyType()
        {
            _Filename = ALLATIA.Util.DataPath.GetInstallDir(false) + "Library Data\\technology_types.dat";
            if (System.IO.File.Exists(_Filename))
            {
                Read();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("File \"" + _Filename + "\" not found", "Error finding Technology Type data file.");
            }
        }

        private TechnologyType(string filename)
        {
            _Filename = filename;
            if (System.IO.File.Exists(_Filename))
            {
                Read();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("File \"" + _Filename + "\" not found", "Error finding Technology Type data file.");
            }
        }

        public static TechnologyType GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new TechnologyType();
            }
            return _Instance;
        }

        /// <summary>
        /// When an instance exists under another filename, its Filename is switched and Read is
        /// retried, and any exception is discarded. The filename comparison is case-sensitive.
        /// </summary>
        public static TechnologyType GetInstance(string filename)
        {
            if (_Instance == null)
            {
                _Instance = new TechnologyType(filename);
            }
            else if (_Instance.Filename != filename)
            {
                _Instance.Filename = filename;
                try
                {
                    _Instance.Read();
                }
                catch (Exception)
                {
                }
            }
            return _Instance;
        }

        /// <summary>
        /// Rechecks existence because the filename overload can change the path after construction,
        /// and throws rather than showing a message.
        /// </summary>
        private void Read()
        {
            if (!System.IO.File.Exists(_Filename))
            {
                throw new Exception("File does not exist: " + _Filename);
            }
            string[] lines = System.IO.File.ReadAllLines(_Filename);
            _TechnologyTypeEntries.Read(lines);
        }

        public void Write()
        {}

        /// <summary>
        /// The match ignores case, so "gsm" finds an entry named "GSM". An unknown name returns a
        /// new entry carrying only that name, never null.
        /// </summary>
        public TechnologyTypeEntry GetEntry(string name)
        {
            foreach (TechnologyTypeEntry entry in _TechnologyTypeEntries)
            {
                if (String.Compare(name, entry.Name, true) == 0)
                {
                    return entry;
                }
            }
            return new TechnologyTypeEntry() { Name = name };
        }

        /// <summary>
        /// Unlike the name lookup, this returns null when no entry has the type.
        /// </summary>
        public TechnologyTypeEntry GetEntry(int type)
        {
            foreach (TechnologyTypeEntry entry in _TechnologyTypeEntries)
            {
                if (type == entry.Type)
                {
                    return entry;
                }
            }
            return null;
        }
    }
}
