/*
 * Holds the inputs of a TIA-TSB88 calculation as an ALLATIABaseObject: two file paths and six
 * numeric parameters with starting values. The path properties store a tokenized form outside XML
 * work and hand callers the untokenized form. Every setter marks the object Updated, except the
 * path setters while XML is being read or written.
 */
using ALLATIA.Util;

namespace ALLATIA.Core.SystemInfo
{
    /// <summary>
    /// System Parameters for the TIA-TSB88 Culculation
    /// </summary>
    public class TSB88SysParamsInfo : ALLATIABaseObject
    {
        #region Fields

        /// <summary>
        /// Outside XML work these fields hold the output of TokenizedPathInstall; during XML
        /// reading they hold the stored text exactly as it was read.
        /// </summary>
        private string _Filename = "";
        private string _SimulcastFilename = "";
        /// <summary>
        /// These values stay in effect until a setter or an XML load replaces them.
        /// </summary>
        private double _RequiredTileReliability = 90;
        private double _RequiredCPC = 15;
        private double _StandardDeviation = 5.6;
        private double _DelayMicroseconds = 50;
        private int _RandomSeed = 100;
        private int _SamplesTxLocation = 1000;

        #endregion

        #region Properties

        /// <summary>
        /// Property Description
        /// </summary>
        public string Filename
        {
            get
            {
                // During XML reading or writing, the stored text passes through unchanged, so the
                // saved XML keeps the tokenized form; all other callers get it through
                // UntokenizePath.
                if (ReadingXML || WritingXML)
                {
                    return _Filename;
                }
                else
                {
                    return PathTokenizer.UntokenizePath(_Filename);
                }
            }
            set
            {
                // XML loading stores the text untouched and does not mark the object Updated, so
                // reading a file does not flag it as changed.
                if (ReadingXML || WritingXML)
                {
                    _Filename = value;
                    return;
                }
                else
                {
                    _Filename = PathTokenizer.TokenizedPathInstall(value);
                    ObjectState = ObjectStateType.Updated;
                }
            }
        }

        /// <summary>
        /// Property Description
        /// </summary>
        public string SimulcastFilename
        {
            // Uses the same tokenized handling as Filename, applied to _SimulcastFilename.
            get
            {
                if (ReadingXML || WritingXML)
                {
                    return _SimulcastFilename;
                }
                else
                {
                    return PathTokenizer.UntokenizePath(_SimulcastFilename);
                }
            }
            set
            {
                if (ReadingXML || WritingXML)
                {
                    _SimulcastFilename = value;
                    return;
                }
                else
                {
                    _SimulcastFilename = PathTokenizer.TokenizedPathInstall(value);
                    ObjectState = ObjectStateType.Updated;
                }
            }
        }

        /// <summary>
        /// Property Description
        /// </summary>
        public double RequiredTileReliability
        {
            get { return _RequiredTileReliability; }
            // The numeric setters mark Updated even during XML reading, unlike the two path
            // setters.
            set
            {
                _RequiredTileReliability = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Property Description
        /// </summary>
        public double RequiredCpc
        {
            get { return _RequiredCPC; }
            set
            {
                _RequiredCPC = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        /// <summary>
        /// Property Description
        /// </summary>
        public double StandardDeviation
        {
            get { return _StandardDeviation; }
            set
            {
                _StandardDeviation = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        /// <summary>
        /// Property Description
        /// </summary>
        public double DelayMicroseconds
        {
            get { return _DelayMicroseconds; }
            set
            {
                _DelayMicroseconds = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        /// <summary>
        /// Property Description
        /// </summary>
        public int RandomSeed
        {
            get { return _RandomSeed; }
            set
            {
                _RandomSeed = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Property Description
        /// </summary>
        public int SamplesTxLocation
        {
            get { return _SamplesTxLocation; }
            set
            {
                _SamplesTxLocation = value;
                ObjectState = ObjectStateType.Updated;
            }
        }


        #endregion

        #region Constructors

        /// <summary>
        /// Blank Contructor
        /// </summary>
        public TSB88SysParamsInfo()
        {
            // m_XMLName is set at construction, so it is already in place before any XML read or
            // write.
            m_XMLName = "TSB88SysParams";
        }

        #endregion

    }
}
