/*
 * Holds the settings of one measurement-analysis run: the data file to read and its format, a
 * selected sector, and five optional filters (distance range, azimuth range, boundary file,
 * measurement range and average data), each with an on/off flag. Every public setter marks the
 * object Updated in ObjectState. The two file paths are stored in tokenized form and converted
 * through PathTokenizer on access, except while the ReadingXML or WritingXML flag is set, when the
 * stored text passes through untouched. A static map shared by all instances, filled under a lock
 * by whichever constructor runs first, links the file-type enum to the strings used by
 * GetDataFileType and SetDataFileType.
 */
using System.Xml;
using ALLATIA.Util;
using System.Collections.Generic;

namespace ALLATIA.Core.Tx
{
    public class MeasAnalysisInfo : ALLATIABaseObject
    {
        // Accessors
        public string DataFileName
        {
            get
            {
                // During XML reading or writing the stored tokenized path is returned as it is, so
                // the XML keeps the tokenized form rather than the expanded path.
                if (ReadingXML == true || WritingXML == true)
                {
                    return m_DataFileName;
                }
                // Outside XML I/O, callers get the path as expanded by
                // PathTokenizer.UntokenizePath.
                return ALLATIA.Util.PathTokenizer.UntokenizePath(m_DataFileName, false);
            }
            set
            {
                if (ReadingXML == true || WritingXML == true)
                {
                    // While XML is being read, the text is stored verbatim and ObjectState is left
                    // alone, so loading does not mark the object Updated.
                    m_DataFileName = value;
                    return;
                }
                // A value set by code is tokenized before it is stored, and the change is then
                // recorded in ObjectState.
                m_DataFileName = ALLATIA.Util.PathTokenizer.TokenizedPathInstall(value);
                ObjectState = ObjectStateType.Updated;
            }
        }
        /// <summary>
        /// Unlike the two file paths, the sector string is stored exactly as given, with no
        /// tokenizing.
        /// </summary>
        public string SelectedSector
        {
            get
            {
                return _SelectedSector;
            }
            set
            {
                _SelectedSector = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        public DataFileType MeasDataFileType { get { return m_MeasDataFileType; } set { m_MeasDataFileType = value; ObjectState = ObjectStateType.Updated; } }
        public bool LimitByDistance { get { return _bUseLimitDistance; } set { _bUseLimitDistance = value; ObjectState = ObjectStateType.Updated; } }
        public double DistanceMin
        {
            get
            {
                return _DistanceMin;
            }
            set
            {
                _DistanceMin = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        public double DistanceMax
        {
            get
            {
                return _DistanceMax;
            }
            set
            {
                _DistanceMax = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        public bool LimitByAzimuth { get { return _bLimitByAz; } set { _bLimitByAz = value; ObjectState = ObjectStateType.Updated; } }
        public double AzimuthStart
        {
            get
            {
                return _AzStart;
            }
            set
            {
                _AzStart = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        public double AzimuthEnd
        {
            get
            {
                return _AzEnd;
            }
            set
            {
                _AzEnd = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        // Boundary File
        public bool LimitByBoundaryFile
        {
            get
            {
                return _bLimitByBoundaryFile;
            }
            set
            {
                _bLimitByBoundaryFile = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        public string BoundaryFile
        {
            get
            {
                // Same storage rule as DataFileName: the raw stored value during XML I/O, the
                // expanded path otherwise.
                if (ReadingXML == true || WritingXML == true)
                {
                    return _BoundaryFile;
                }
                return ALLATIA.Util.PathTokenizer.UntokenizePath(_BoundaryFile, false);
            }
            set
            {
                if (ReadingXML == true || WritingXML == true)
                {
                    _BoundaryFile = value;
                    return;
                }
                // Code-set boundary paths are tokenized on the way in, like DataFileName.
                _BoundaryFile = ALLATIA.Util.PathTokenizer.TokenizedPathInstall(value);
                ObjectState = ObjectStateType.Updated;
            }
        }
        // Measurement data
        public bool LimitByMeasurement
        {
            get
            {
                return _bLimitByMeasurement;
            }
            set
            {
                _bLimitByMeasurement = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        public double MeasurementMin
        {
            get
            {
                return _MeasMin;
            }
            set
            {
                _MeasMin = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        public double MeasurementMax
        {
            get
            {
                return _MeasMax;
            }
            set
            {
                _MeasMax = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        public bool LimitByAvgData
        {
            get
            {
                return _bLimitByAvgData;
            }
            set
            {
                _bLimitByAvgData = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        public double AverageData
        {
            get
            {
                return _AvgData;
            }
            set
            {
                _AvgData = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        /// <summary>
        /// Defaults for a new instance: empty file names and sector, ALLATIA format, every limit
        /// flag on and every numeric bound zero.
        /// </summary>
        private string m_DataFileName = "";
        private string _SelectedSector = "";
        private DataFileType m_MeasDataFileType = DataFileType.ALLATIA;
        private bool _bUseLimitDistance = true;
        private double _DistanceMin, _DistanceMax;
        private bool _bLimitByAz = true;
        private double _AzStart, _AzEnd;
        private bool _bLimitByBoundaryFile = true;
        private string _BoundaryFile = "";
        private bool _bLimitByMeasurement = true;
        private double _MeasMin, _MeasMax;
        private bool _bLimitByAvgData = true;
        private double _AvgData;

        // Functions.
        public string GetDataFileType()
        {
            // Reads the string from the static map; all eight enum members are mapped, so ACCUVER
            // gives "ACCUVER" and ANRITSU gives "ANRITSU_LMR_MASTER".
            return MAPPEDSTRING_DataFileType[m_MeasDataFileType];
        }
        /// <summary>
        /// Finds the enum member whose mapped string equals value exactly, with case counting. If
        /// nothing matches, for example "Allatia", the type stays unchanged but the object is still
        /// marked Updated.
        /// </summary>
        public void SetDataFileType(string value)
        {
            foreach (KeyValuePair<DataFileType, string> kvp in MAPPEDSTRING_DataFileType)
            {
                if (kvp.Value == value)
                {
                    m_MeasDataFileType = kvp.Key;
                    break;
                }
            }
            ObjectState = ObjectStateType.Updated;
        }

        /// <summary>
        /// Null until the first constructor call builds it; after that it is shared by every
        /// instance.
        /// </summary>
        private static Dictionary<DataFileType, string> MAPPEDSTRING_DataFileType;
        /// <summary>
        /// The order here differs from the enum order; these positions are what
        /// GetMeasDataFileTypeIndex returns and what the constructors use to fill the map.
        /// </summary>
        public static string[] DataFileTypeStrings = new string[] { "ALLATIA", "ACCUVER", "BVS", "AIRMAGNET", "STI", "GRAYSON", "ZK_CELLTEST", "ANRITSU_LMR_MASTER" };
        /// <summary>
        /// Numbering starts at 1, so default(DataFileType) is 0. That value has no member and no
        /// map entry, and it falls to the default case in GetMeasDataFileTypeIndex.
        /// </summary>
        public enum DataFileType { ALLATIA = 1, STI, GRAYSON, ZK_CELLTEST, AIRMAGNET, ACCUVER, BVS, ANRITSU }     // The type of the Data File.

        // Constructors.
        public MeasAnalysisInfo()
        {
            // The lock and the null check together make sure the shared map is created and filled
            // only once, even when instances are built on several threads at the same time.
            lock (LOCKER)
            {
                if (MAPPEDSTRING_DataFileType == null)
                {
                    MAPPEDSTRING_DataFileType = new Dictionary<DataFileType, string>();
                    MAPPEDSTRING_DataFileType.Add(DataFileType.ALLATIA, DataFileTypeStrings[0]);
                    MAPPEDSTRING_DataFileType.Add(DataFileType.ACCUVER, DataFileTypeStrings[1]);
                    MAPPEDSTRING_DataFileType.Add(DataFileType.BVS, DataFileTypeStrings[2]);
                    MAPPEDSTRING_DataFileType.Add(DataFileType.AIRMAGNET, DataFileTypeStrings[3]);
                    MAPPEDSTRING_DataFileType.Add(DataFileType.STI, DataFileTypeStrings[4]);
                    MAPPEDSTRING_DataFileType.Add(DataFileType.GRAYSON, DataFileTypeStrings[5]);
                    MAPPEDSTRING_DataFileType.Add(DataFileType.ZK_CELLTEST, DataFileTypeStrings[6]);
                    MAPPEDSTRING_DataFileType.Add(DataFileType.ANRITSU, DataFileTypeStrings[7]);
                }
            }
        }

        /// <summary>
        /// Copies every field of info directly, including the raw tokenized paths, so no
        /// PathTokenizer conversion happens and ObjectState is not set; info must not be null.
        /// </summary>
        public MeasAnalysisInfo(MeasAnalysisInfo info)
        {
            // Same one-time map setup as the parameterless constructor, repeated because this
            // constructor does not chain to it.
            lock (LOCKER)
            {
                if (MAPPEDSTRING_DataFileType == null)
                {
                    MAPPEDSTRING_DataFileType = new Dictionary<DataFileType, string>();
                    MAPPEDSTRING_DataFileType.Add(DataFileType.ALLATIA, DataFileTypeStrings[0]);
                    MAPPEDSTRING_DataFileType.Add(DataFileType.ACCUVER, DataFileTypeStrings[1]);
                    MAPPEDSTRING_DataFileType.Add(DataFileType.BVS, DataFileTypeStrings[2]);
                    MAPPEDSTRING_DataFileType.Add(DataFileType.AIRMAGNET, DataFileTypeStrings[3]);
                    MAPPEDSTRING_DataFileType.Add(DataFileType.STI, DataFileTypeStrings[4]);
                    MAPPEDSTRING_DataFileType.Add(DataFileType.GRAYSON, DataFileTypeStrings[5]);
                    MAPPEDSTRING_DataFileType.Add(DataFileType.ZK_CELLTEST, DataFileTypeStrings[6]);
                    MAPPEDSTRING_DataFileType.Add(DataFileType.ANRITSU, DataFileTypeStrings[7]);
                }
            }
            // Copy contructor.
            m_DataFileName = info.m_DataFileName;
            _SelectedSector = info._SelectedSector;
            m_MeasDataFileType = info.m_MeasDataFileType;

            _bUseLimitDistance = info._bUseLimitDistance;
            _bLimitByAz = info._bLimitByAz;
            _bLimitByBoundaryFile = info._bLimitByBoundaryFile;
            _bLimitByMeasurement = info._bLimitByMeasurement;
            _bLimitByAvgData = info._bLimitByAvgData;

            _DistanceMin = info._DistanceMin;
            _DistanceMax = info._DistanceMax;
            _AzStart = info._AzStart;
            _AzEnd = info._AzEnd;
            _MeasMin = info._MeasMin;
            _MeasMax = info._MeasMax;
            _AvgData = info._AvgData;
            _BoundaryFile = info._BoundaryFile;
        }

        /// <summary>
        /// Equality compares only the stored data file name and file type, so two instances with
        /// different limits are equal. Two null operands are equal; null and an instance are not.
        /// </summary>
        public static bool operator ==(MeasAnalysisInfo lhs, MeasAnalysisInfo rhs)
        {
            if (ReferenceEquals(lhs, rhs))
            {
                return true;
            }
            // Casting to object makes these plain reference checks, so they do not call this
            // operator again.
            if ((object)lhs == null || (object)rhs == null)
            {
                return false;
            }
            // Compares the stored tokenized names, not the expanded paths that the DataFileName
            // getter returns.
            return (lhs.m_DataFileName == rhs.m_DataFileName) && (lhs.m_MeasDataFileType == rhs.m_MeasDataFileType);
        }
        public static bool operator !=(MeasAnalysisInfo lhs, MeasAnalysisInfo rhs)
        {
            return !(lhs == rhs);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            // The as cast yields null both for a null obj and for an object of any other type, and
            // either case returns false.
            MeasAnalysisInfo info = obj as MeasAnalysisInfo;
            if ((object)info == null)
            {
                return false;
            }
            // Delegates to the == operator, so Equals follows the same rule of matching file name
            // and file type.
            return (this == info);
        }
        /// <summary>
        /// Being static, this one lock object guards the shared map for all instances.
        /// </summary>
        private static object LOCKER = new object();
        /// <summary>
        /// Maps the current type to its position in DataFileTypeStrings. For example, STI has enum
        /// value 2 but gives 4, because "STI" is the fifth string in the array. Values outside the
        /// enum give 0, the ALLATIA position.
        /// </summary>
        public int GetMeasDataFileTypeIndex()
        {
            switch (m_MeasDataFileType)
            {
                case DataFileType.ALLATIA:
                    return 0;
                case DataFileType.STI:
                    return 4;
                case DataFileType.GRAYSON:
                    return 5;
                case DataFileType.ZK_CELLTEST:
                    return 6;
                case DataFileType.AIRMAGNET:
                    return 3;
                case DataFileType.ACCUVER:
                    return 1;
                case DataFileType.BVS:
                    return 2;
                case DataFileType.ANRITSU:
                    return 7;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Sets the element name and the property order for the base class, then returns the result
        /// of base.WriteXML.
        /// </summary>
        public override bool WriteXML(XmlNode txNode)
        {
            m_XMLName = "MeasAnalysis";
            // Entries are this class's public property names; the five flags come before their
            // bounds and BoundaryFile is listed last.
            m_XMLWriteOrder = new string[] {
                "DataFileName"
                , "SelectedSector"
                , "MeasDataFileType"
                , "LimitByDistance"
                , "LimitByAzimuth"
                , "LimitByBoundaryFile"
                , "LimitByMeasurement"
                , "LimitByAvgData"
                , "DistanceMin"
                , "DistanceMax"
                , "AzimuthStart"
                , "AzimuthEnd"
                , "MeasurementMin"
                , "MeasurementMax"
                , "AverageData"
                , "BoundaryFile" };
            return base.WriteXML(txNode);
        }
    }
}
