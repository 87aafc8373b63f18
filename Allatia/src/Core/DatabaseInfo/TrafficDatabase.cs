/*
 * Holds traffic-database settings: a type and a source enum, four path properties, two densities,
 * a grid step and two flags. Each property marks the object Updated when set outside XML I/O; the
 * paths, densities, grid step and flags do so in every case. Path properties keep the
 * PathTokenizer form internally and in XML, and they convert only when set or read while
 * ReadingXML and WritingXML are both false.
 */
using System;
using ALLATIA.Util;

namespace ALLATIA.Core.DatabaseInfo
{
    public class TrafficDatabase : ALLATIABaseObject
    {
        /// <summary>
        /// Array positions start at 0 while TrafficDatabaseType starts at 1, so casting an enum
        /// value to int does not give the position of its string.
        /// </summary>
        public static string[] TrafficDatabaseTypeStrings = 
        { 
            "none", 
            "ALLATIA point data"
        };

        /// <summary>
        /// Likewise, UNIFORM_TRAFFIC is 1, but "uniform traffic" sits at position 0.
        /// </summary>
        public static string[] TrafficSourceTypeStrings = 
        { 
            "uniform traffic", 
            "demographic data", 
            "land use data", 
            "traffic region bna"
        };

        public enum TrafficDatabaseType
        {
            NONE = 1,
            ALLATIA_POINT_DATA = 2,
        }

		public TrafficDatabaseType Type 
		{ 
			set 
			{ 
				_Type = value; 
                ObjectState = ObjectStateType.Updated; 
            }
			get { return _Type; }
		}

        public enum TrafficSourceType
        {
            UNIFORM_TRAFFIC = 1,
            DEMOGRAPHIC_DATA = 2,
            LAND_USE_DATA = 3,
            TRAFFIC_REGION_BNA = 4,
        }

		public TrafficSourceType Source 
		{ 
			set 
			{ 
				_Source = value; 
                ObjectState = ObjectStateType.Updated; 
            }
			get { return _Source; }
		}

		/// <summary>
		/// In ordinary use a value goes through TokenizedPathInstall before storage and comes back
		/// through UntokenizePath. A set made while ReadingXML stores the file text unchanged and
		/// skips marking Updated.
		/// </summary>
		public string Path 
		{ 
			set 
			{
				if (ReadingXML || WritingXML)
					_Path = value; 
				else
				{
					_Path = PathTokenizer.TokenizedPathInstall(value);
                    ObjectState = ObjectStateType.Updated; 
                }
            }
			get 
			{ 
				if (ReadingXML || WritingXML)
					return _Path;
				return PathTokenizer.UntokenizePath(_Path);
			}
		}

        /// <summary>
        /// Follows the same tokenize-on-set, untokenize-on-get rule as Path.
        /// </summary>
        public string RegionBnaFile
        {
            set
            {
                if (ReadingXML || WritingXML)
                    _RegionBnaFile = value;
                else
                {
                    _RegionBnaFile = PathTokenizer.TokenizedPathInstall(value);
                    ObjectState = ObjectStateType.Updated;
                }
            }
            get
            {
                if (ReadingXML || WritingXML)
                    return _RegionBnaFile;
                return PathTokenizer.UntokenizePath(_RegionBnaFile);
            }
        }

        public string ServiceBnaFile
        {
            set
            {
                if (ReadingXML || WritingXML)
                    _ServiceBnaFile = value;
                else
                {
                    _ServiceBnaFile = PathTokenizer.TokenizedPathInstall(value);
                    ObjectState = ObjectStateType.Updated;
                }
            }
            get
            {
                if (ReadingXML || WritingXML)
                    return _ServiceBnaFile;
                return PathTokenizer.UntokenizePath(_ServiceBnaFile);
            }
        }
        
		/// <summary>
		/// Same conversion rule as Path; the XML carries the tokenized form.
		/// </summary>
		public string TrfDatafile 
		{ 
			set
			{
				if (ReadingXML || WritingXML)
					_TrfDatafile = value; 
				else
				{
					_TrfDatafile = PathTokenizer.TokenizedPathInstall(value);
                    ObjectState = ObjectStateType.Updated; 
                }
            }
			get 
			{ 
				if (ReadingXML || WritingXML)
					return _TrfDatafile;
				return PathTokenizer.UntokenizePath(_TrfDatafile);
			}
		}

		public double SelectDensity 
		{ 
			set 
			{ 
				_SelectDensity = value; 
                ObjectState = ObjectStateType.Updated; 
            }
			get { return _SelectDensity; }
		}

        public double SourceDensity 
        { 
            set 
            {
                _SourceDensity = value;
                ObjectState = ObjectStateType.Updated;
            }
            get { return _SourceDensity; }
        }

		public double GridStepSize 
		{ 
			set 
			{
				_GridStepSize = value; 
                ObjectState = ObjectStateType.Updated;
            }
			get { return _GridStepSize; }
		}

		public bool UseDataForSelect 
		{ 
			set 
			{
				_UseDataForSelect = value; 
                ObjectState = ObjectStateType.Updated;
            }
			get { return _UseDataForSelect; }
		}

        public bool UseDataForSource
        {
            set
            {
                _UseDataForSource = value;
                ObjectState = ObjectStateType.Updated;
            }
            get { return _UseDataForSource; }
        }

		/// <summary>
		/// Defaults: no database type, uniform traffic source, empty paths, both densities 1000,
		/// grid step 1 and both flags off. These initializers run before the constructor body.
		/// </summary>
		private TrafficDatabaseType _Type = TrafficDatabaseType.NONE;
		private TrafficSourceType _Source = TrafficSourceType.UNIFORM_TRAFFIC;
		private string _Path = "";
        private string _RegionBnaFile = "";
        private string _ServiceBnaFile = "";
        private string _TrfDatafile = "";
		private double _SelectDensity = 1000;
        private double _SourceDensity = 1000;
        private double _GridStepSize = 1;
        private bool _UseDataForSelect = false;
        private bool _UseDataForSource = false;

        /// <summary>
        /// Only the element name is set here; the field initializers supply every other default.
        /// </summary>
        public TrafficDatabase()
            : base()
        {
            m_XMLName = "TrafficDatabase";
        }
    }
}
