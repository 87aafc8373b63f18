/*
 * Describes demographic and terrain data sources as ALLATIABaseObject settings that load from and
 * save to XML. DemographicDatabase wraps a single DatabaseEntry, which is read from its element's
 * first child and written under node.FirstChild. TerrainDatabase owns a list of TerrainDataSource
 * objects and builds one per child element on read. Path properties keep the tokenized form while
 * ReadingXML or WritingXML is set and convert through PathTokenizer otherwise.
 */
using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace ALLATIA.Core.DatabaseInfo
{
	public class DemographicDatabase : ALLATIABaseObject
	{
		private DatabaseEntry _DatabaseEntry = new DatabaseEntry();
		public DatabaseEntry Info { get { return _DatabaseEntry; } }
		public class DatabaseEntry : ALLATIABaseObject
		{
			public static string[] DemographicDatabaseTypeStrings = 
			{ 
				"-None-", 
				"U.S. 1990 Census", 
				"User ASCII", 
				"U.S. 2000 Census",
				"U.S. 2010 Census",
			};
			public enum DemographicDatabaseType
			{
				NO_DEMOGRAPHIC_DATABASE = 1,
				US_CENSUS_1990 = 2,
				ASCII_GIS = 3,
				US_CENSUS_2K = 4,
				US_CENSUS_2K10 = 5,
			}
			private DemographicDatabaseType _Type = DemographicDatabaseType.NO_DEMOGRAPHIC_DATABASE;
			private string _Path = "";
			private bool _Active = true;
			public DemographicDatabaseType Type 
			{ 
				set 
                { 
                    _Type = value;
                    ObjectState = ObjectStateType.Updated;
                }
				get { return _Type; } 
			}
			/// <summary>
			/// Outside XML I/O, a set stores the install-tokenized form and marks the entry
			/// Updated, and a get returns the untokenized path. During XML I/O the stored string
			/// passes through unchanged, so the XML holds the tokenized path.
			/// </summary>
			public string Path 
			{ 
				set
				{
					if ( ReadingXML || WritingXML )
						_Path = value;
					else 
					{
                        _Path = ALLATIA.Util.PathTokenizer.TokenizedPathInstall(value);
                        ObjectState = ObjectStateType.Updated;
					}
				}
				get
				{
					if ( ReadingXML || WritingXML )
						return _Path;
					return ALLATIA.Util.PathTokenizer.UntokenizePath(_Path);
				}
			}
			public bool Active 
			{ 
				set 
                { 
                    _Active = value;
                    ObjectState = ObjectStateType.Updated;
                }
				get { return _Active; } 
			}
			public DatabaseEntry() 
			{ 
				m_XMLName = "DatabaseEntry"; 
			}
		}
		public DemographicDatabase() 
		{ 
			m_XMLName = "DemographicDatabase";
		}
		public override bool ReadXML( XmlNode demographicDbNode )
		{
			if ( demographicDbNode.Name != "DemographicDatabase" )
				return false;
			bool bRet = base.ReadXML( demographicDbNode );
			// The entry is read only when the base read succeeded, and a false from either step is
			// what gets returned.
			bRet = bRet ? _DatabaseEntry.ReadXML( demographicDbNode.ChildNodes[0] ) : bRet;
			return bRet;
		}
		public override bool UpdateXML(XmlNode demographicDbNode)
		{
			bool bRet = base.UpdateXML( demographicDbNode );
			bRet = bRet ? _DatabaseEntry.UpdateXML( demographicDbNode.ChildNodes[0] ) : bRet;
			return bRet;
		}
		public override bool WriteXML( XmlNode node )
		{
			m_XMLName = "DemographicDatabase";
			bool bRet = base.WriteXML( node );
			// The entry is written under node.FirstChild rather than under node itself.
			XmlNode xn = node.FirstChild;
			bRet = bRet ? _DatabaseEntry.WriteXML( xn ) : bRet;
			return bRet;
		}
	}
	
	public class TerrainDatabase : ALLATIABaseObject
	{
		private List<TerrainDataSource> _Sources;
		private bool _TerrainCacheHasBeenReset;
		public List<TerrainDataSource> Sources 
		{ 
			set 
			{ 
                _Sources = value;
                ObjectState = ObjectStateType.Updated; 
            }
			get { return _Sources; }
		}

		private double _TerrainHeightErrorMargin = 20;

		public double TerrainHeightErrorMargin 
		{ 
			set 
			{ 
                _TerrainHeightErrorMargin = value; 
                ObjectState = ObjectStateType.Updated;
            }
			get { return _TerrainHeightErrorMargin; }
		}
		public bool TerrainCacheHasBeenReset 
		{ 
			set
			{
				_TerrainCacheHasBeenReset = value;
				ObjectState = ObjectStateType.Updated;
			}
			get 
			{ 
				return _TerrainCacheHasBeenReset; 
			}
		}
		public TerrainDatabase() 
		{ 
			m_XMLName = "TerrainDatabase";
			_Sources = new List<TerrainDataSource>();
			// Starts with five default sources of .201 type, each with an empty path and inactive.
			// ReadXML discards them and builds a new list.
			for (int i = 0; i < 5; i++)
				_Sources.Add(new TerrainDataSource(TerrainDataSource.FileType.ALLATIA_UNIVERSAL_201, "", false));
		}

		/**
		 * @return true if at least one data source path is a directory and active
		 **/
		public bool IsAnyValid() 
		{
			// A missing or empty path of an active source counts as not valid.
			foreach (TerrainDataSource ds in _Sources)
                if ( ds.Active && Directory.Exists(ds.Path) )
                    return true;
			// Reached when the list is empty or no active source names an existing directory.
			return false;
		}

		/// <summary>
		/// Does nothing once TerrainCacheHasBeenReset is true. Otherwise it deactivates every
		/// source, after which IsAnyValid returns false.
		/// </summary>
		public void InactivateDBOnBadCache()
		{
			if (_TerrainCacheHasBeenReset)
				return;
			foreach (TerrainDataSource ds in _Sources)
				ds.Activate(false);
		}

		public override bool ReadXML( XmlNode node )
		{
			if ( node.Name != m_XMLName )
				return false;
			bool bRet = base.ReadXML( node );
			if ( bRet == false )
				return false;

			// The list is replaced, not merged, so an element with no children leaves zero
			// sources. Each child's ReadXML result is ignored, so a child that fails to read is
			// still added.
			_Sources = new List<TerrainDataSource>();
			foreach ( XmlNode child in node.ChildNodes )
			{
				TerrainDataSource ds = new TerrainDataSource();
				ds.ReadXML(child);
				_Sources.Add( ds );
			}
			
			return true;
		}
		public override bool WriteXML( XmlNode node )
		{
			m_XMLName = "TerrainDatabase";
			// Set before base.WriteXML so the base write sees this order.
			m_XMLWriteOrder = new string[] { "TerrainHeightErrorMargin" };
			bool bRet = base.WriteXML( node );
			if ( bRet == false )
				return false;

			// Sources go under node.FirstChild, the same place DemographicDatabase writes its
			// entry.
			foreach ( TerrainDataSource ds in _Sources )
				ds.WriteXML( node.FirstChild );

			return true;
		}
	}
	
	public class TerrainDataSource: DataSource
	{
		public static string[] FileTypeStrings = 
		{ 
			"inactive", 
			"ALLATIA NGDC 30 second", 
			"US 3 Second", 
			"HC US 3 Second", 
			"Planimetric PTR", 
			"ALLATIA Great Britain 50 meter", 
			"ALLATIA universal .201 format", 
			"ALLATIA US 30m", 
			"USGS ASCII DEM", 
			"DTED (U.S. DOD)", 
			"MSI Planet(tm) terrain data format",
			"ALLATIA U.S. 3 arc second data in .201 format",
			"ALLATIA ASCII terrain format(.allatia_asc_ter files)",
			"ESRI Arcinfo Binary Grid",
			"SRTM 3 second .HGT format",
			"ALLATIA PTX format",
			"ALLATIA PTE format"
		};
		public enum FileType
		{
			INACTIVE = 0,
			ALLATIA_NGDC_30_SECOND = 1,
			ALLATIA_US_3_SECOND = 2,
			ALLATIA_HC_US_3_SECOND = 3,
			ALLATIA_PLANIMETRIC_PTR_FORMAT = 4,
			ALLATIA_GB_50_METER = 5,
			ALLATIA_UNIVERSAL_201 = 6,
			ALLATIA_US_30_METER = 7,
			USGS_ASCII_DEM = 8,
			DTED_LEVEL_1_AND_2 = 9,
			MSI_PLANET = 10,
			ALLATIA_US_3_ARC_SECOND_201 = 11,
			ALLATIA_ASCII_TERRAIN_FORMAT = 12,
			ESRI_ARCINFO_BINARY_GRID = 13,
			SRTM_3_SECOND = 14,
			ALLATIA_PLANIMETRIC = 15,
			ALLATIA_PLANIMETRIC_ENC = 16
		}
		private FileType _Type;
		/// <summary>
		/// Unlike the other settings here, setting Type does not mark the object Updated.
		/// </summary>
		public FileType Type { set { _Type = value; } get { return _Type; } }

		/// <summary>
		/// The defaults make a new source active, with an empty path and .201 type.
		/// TerrainDatabase's constructor passes false for active instead.
		/// </summary>
		public TerrainDataSource( FileType type = FileType.ALLATIA_UNIVERSAL_201, string source = "", bool bIsActive = true )
			: base( source, bIsActive )
		{
			m_XMLName = "TerrainDataSource";
			_Type = type;
		}
    }
	
}
