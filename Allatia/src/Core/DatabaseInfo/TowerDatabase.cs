/*
 * Holds three tower-related file locations as ALLATIABaseObject settings. When set by ordinary
 * code, each property stores the PathTokenizer install-token form and marks the object Updated,
 * and on get it returns the untokenized path. While ReadingXML or WritingXML is set, the raw
 * stored string passes through both ways.
 */
using System.Windows.Forms;
using ALLATIA.Util;

namespace ALLATIA.Core.DatabaseInfo
{
	public class TowerDatabase : ALLATIABaseObject
	{
		private string _TowerPolesDatabasePath = "";
		private string _StreetDir = "";
        private string _BoundingFile = "";

        /// <summary>
        /// Backed by _TowerPolesDatabasePath; the property name and the field name differ.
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
                return PathTokenizer.UntokenizePath(_TowerPolesDatabasePath);
            }
        }

		/// <summary>
		/// A set during XML I/O stores the text as read and does not mark the object Updated.
		/// </summary>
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
				return PathTokenizer.UntokenizePath(_StreetDir);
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
                return PathTokenizer.UntokenizePath(_BoundingFile);
            }
        }

		/// <summary>
		/// Only the XML element name is set here; all three paths start empty.
		/// </summary>
		public TowerDatabase() : base()
		{
			m_XMLName = "TowerDatabase";
        }
	}
}
