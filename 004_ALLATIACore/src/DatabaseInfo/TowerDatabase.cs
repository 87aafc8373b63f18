using System.Windows.Forms;
using ALLATIA.Util;

namespace ALLATIA.Core.DatabaseInfo
{
	/// <summary>
	/// Stores tower, street and bounding file paths, each tokenized for portability the same way as
	/// the other database settings.
	/// </summary>
	public class TowerDatabase : ALLATIABaseObject
	{
		private string _TowerPolesDatabasePath = "";
		private string _StreetDir = "";
        private string _BoundingFile = "";

        /// <summary>
        /// The property name differs from its backing field, but both refer to the same stored
        /// path.
        /// </summary>
        public string TowerFloorplanDatabasePath
        {
            set 
            {
                if ( ReadingXML || WritingXML )
                    _TowerPolesDatabasePath = value;
                else
                {
                    _TowerPolesDatabasePath = PathTokenizer.TokenizedPathInstall(value);
                    ObjectState = ObjectStateType.Updated;
                }
            }
            get
            {
                if ( ReadingXML || WritingXML )
                    return _TowerPolesDatabasePath;
                string ret = PathTokenizer.UntokenizePath(_TowerPolesDatabasePath);
                return ret;
            }
        }

		public string StreetDir 
		{ 
			set { 
				if ( ReadingXML || WritingXML )
					_StreetDir = value; 
				else 
				{
					_StreetDir = PathTokenizer.TokenizedPathInstall(value);
                    ObjectState = ObjectStateType.Updated;
                }
            }
			get
			{
				if ( ReadingXML || WritingXML )
					return _StreetDir; 
				string ret = PathTokenizer.UntokenizePath(_StreetDir);
				return ret;
			}
		}

        public string BoundingFile
        {
            set
            {
                if ( ReadingXML || WritingXML )
                    _BoundingFile = value;
                else 
                {
                    _BoundingFile = PathTokenizer.TokenizedPathInstall(value);
                    ObjectState = ObjectStateType.Updated;
                }
            }
            get
            {
                if ( ReadingXML || WritingXML )
                    return _BoundingFile;
                string ret = PathTokenizer.UntokenizePath(_BoundingFile);
                return ret;
            }
        }

		public TowerDatabase() : base()
		{
			m_XMLName = "TowerDatabase";
        }
	}
}
