/*
 * Lets a user build a working list of poles (position, two heights and a label), thin it, then
 * export or save it. Points come from five sources: random or grid generation inside a bounding
 * polygon, street snapping through PointSnapper, KML or CSV import, or the pole file at Path. Each
 * source replaces polePtList, which export, statistics, display and save all read. The fields
 * answer and reduced are scratch lists used while creating and reducing.
 * SetAreafromboundingFileName must succeed before random or grid creation, because it loads sabf
 * and llb, which the generators use for bounds and point-in-polygon tests.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using ALLATIA.Util.Help;
using ALLATIA.GeoMaps;

using ALLATIA.Geo.LatLng;

using ALLATIA.Util;
using ALLATIA.Core.Meters;

using ColumnMapping = ALLATIA.Core.Meters.FileColumnMappingParameters;
using ColumnAssignment = ALLATIA.Core.Meters.ColumnMapping;

namespace BraleVio.Databases
{
	public partial class CreateModifyPoleDBFileDlg : Form
	{
		/// <summary> Constructor </summary>
		public CreateModifyPoleDBFileDlg( string poleDBPath, string boundary, string street )
		{
			StreetDir = street;
			BoundingFile = boundary;
			Path = poleDBPath;

			InitializeComponent();
		}
		/// <summary>
		/// Runs once the dialog is visible, so a missing or invalid bounding file is reported in
		/// labAreaKM at the start rather than when Create is pressed.
		/// </summary>
		private void CreateModifyPoleDBFile_Shown( object sender, EventArgs e )
		{
			textBoxBoundingFile.Text = BoundingFile;
			_lblNumPoles.Text = "0";
			SetAreafromboundingFileName() ;
		}

		public string Path { get; set; }
		public string BoundingFile { get; set; }
		public string StreetDir { get; set; }

		/// <summary>
		/// Bounds of the bounding polygon, set only by a successful SetAreafromboundingFileName;
		/// CreateGridPoints and getRandomPoint dereference it.
		/// </summary>
		private LatLngBounds llb;
		/// <summary>
		/// Polygon used for inside tests during creation; it is reassigned whenever the bounding
		/// file is re-read, even if that file then fails validation.
		/// </summary>
		private ServiceBoundaryFile sabf;

		/// <summary>
		/// Start at 5 to match the initial values of the two numeric controls; the ValueChanged
		/// handlers keep these fields in step with the controls.
		/// </summary>
		double					defaultMountingHeight	= 5 ;
		double					defaultOverallHeight	= 5 ;

        /// <summary>
        /// Scratch list: holds newly created points before they are copied into polePtList, and
        /// holds the input to a reduce.
        /// </summary>
        List<PolePt> answer = new List<PolePt>();
		/// <summary>
		/// Output of a reduce; it is copied into polePtList and cleared when the reduce keeps at
		/// least one point.
		/// </summary>
		private List<PolePt> reduced = new List<PolePt>();

		private void butHelp_Click( object sender, EventArgs e )

		{
			CSharpHelpEngine.openHelpContents( "createmodifypoledbfile" );
		}

		/// <summary>
		/// A fixed seed, so each new dialog yields the same random sequence, and the same bounds
		/// and count reproduce the same first random point set.
		/// </summary>
		private Random rnd = new Random( 99 );

		/// <summary>
		/// Matches numPoints' initial value; street creation also passes it as the candidate count.
		/// </summary>
		int numCreationPoints = 10000 ;
		/// <summary>
		/// Holds the polygon area in km², or 0 after a failed polygon read.
		/// </summary>
		double area = 100;
		/// <summary>
		/// Column mapping for CSV import is loaded from and saved back to the config directory;
		/// importFilePath starts at the project directory and follows the last file imported.
		/// </summary>
		string importColMappingFilePath = DataPath.GetALLATIAConfigDir() + @"\PolesImportParameters.xml";
		string importFilePath = DataPath.GetProjectDir();
		string exortColMappingFilePath = DataPath.GetALLATIAConfigDir() + @"\PolesExportParameters.xml";
		/// <summary>
		/// Starts the file dialog at the current text box path when one has been typed, then
		/// reloads the area and bounds for the chosen file.
		/// </summary>
		private void buttonBrowseBounds_Click( object sender, EventArgs e )
		{
			if ( textBoxBoundingFile.Text.Trim().Length != 0 )
				openFileDialog1.FileName = textBoxBoundingFile.Text.Trim();
			openFileDialog1.Title	= "Open Bounding BNA File";
			openFileDialog1.Filter = "bounding bna files|*.bna";
			if ( openFileDialog1.ShowDialog() == DialogResult.OK )
			{
				textBoxBoundingFile.Text = openFileDialog1.FileName;

				BoundingFile		= openFileDialog1.FileName;
				SetAreafromboundingFileName();
			}
		}
		/// <summary>
		/// Returns true only if the file exists, ServiceBoundaryFile accepts it, and its top
		/// polygon can be read. In that order it sets sabf, then llb, then area. When reading the
		/// polygon fails, area becomes 0 but the label keeps its previous text.
		/// </summary>
		private bool SetAreafromboundingFileName()
		{
			if ( File.Exists( BoundingFile ) == false)
			{
				labAreaKM.Text = "Bounding File not found";
				return false ;
			}
			sabf = new ServiceBoundaryFile( BoundingFile );

            if ( sabf.IsValid() == false )
				{
					labAreaKM.Text = "Bounding file is not an SAB or BNA Polygon file";
					return false ;
				}
			else
			{
				llb = sabf.SetupBounds() ;
				List<LatLongPt> boundaryLL = null ;
				if ( Bna.ReadTopItemFromBna( BoundingFile, ref boundaryLL ) )
				{
					// The area is taken from the first polygon only, even if the file holds more.
					area = LatLongPts.PolygonArea( boundaryLL ) ;
				}
				else
				{
					area = 0 ;
					return false ;
				}
			}
			labAreaKM.Text = "Area in km_squared = " + area.ToString( "f4" );
			return true;
		}

		/// <summary>
		/// Takes the trimmed typed path and refreshes the area label and bounds, just as the browse
		/// button does.
		/// </summary>
		private void textBoxBoundingFile_Leave( object sender, EventArgs e )
		{
			BoundingFile = textBoxBoundingFile.Text.Trim() ;
			SetAreafromboundingFileName();
		}
		/// <summary>
		/// Projects the bounding box corners with a transverse Mercator centred on the box, then
		/// steps a square grid in metres from the minimum corner. Each grid node is projected back
		/// to lat/lng and kept only if it lies inside sabf. Because the loops use "&lt;", nodes on
		/// the max edges are skipped. For example, a 1000 m wide box with 0.2 km spacing gives
		/// columns at 0, 200, 400, 600 and 800 m.
		/// </summary>
		private List<PolePt> CreateGridPoints( double gridSpace, string prefix )
		{
			// first find center of center
			LatLongPt center = llb.Center;
			allatia.geoMap.Projection proj = getTransverseMercatorProjection( llb.CenterLng, llb.CenterLat );

			double dummyX, dummyY;
			proj.latDLngD2xy( center.latitude, center.longitude, out dummyX, out dummyY );
			double xMax, yMax;
			proj.latDLngD2xy( llb.latMax, llb.lngMax, out xMax, out yMax );
			double xMin, yMin;
			proj.latDLngD2xy( llb.latMin, llb.lngMin, out xMin, out yMin );

			// restrict this to the domain.
			var ret = new List<PolePt>() ;

			// Example: the default 0.2 km becomes a 200 m step.
			double incPerSide = gridSpace * 1000;    // convert from km to meters.

			double xrange = ( xMax - xMin ) / incPerSide;
			double yrange = ( yMax - yMin ) / incPerSide;

			int ctr = 1;
			double lat = 0.0, lng = 0.0;
			for ( double x = xMin ; x < xMax ; x += incPerSide )
			{
				for ( double y = yMin ; y < yMax ; y += incPerSide )
				{
					// The label is built before the inside test, but ctr advances only on
					// acceptance, so kept points are numbered prefix1, prefix2, … with no gaps.
					string lab = prefix + ctr.ToString();
					proj.xy2LatDLngD( x, y, ref lat, ref lng );

					PolePt newOne = new PolePt( lat, lng, defaultOverallHeight, defaultMountingHeight, lab, 0.0 );

					if ( sabf.PointIsIn( newOne ) )
					{
						ret.Add( newOne );
						ctr++;
					}
				}    // axis=y
			}    // axis=x


			return ret;
		}    // end of Create Grid Points

		/// <summary>
		/// Draws lat and lng uniformly within the bounding rectangle, scaled by llb.LatHi() and
		/// llb.LngWide(), and returns the first draw inside the polygon. After 9999 misses it
		/// returns the box centre labelled "failed"+label, and the caller still adds that point.
		/// </summary>
		private PolePt getRandomPoint( string label )
		{
			for ( int kk = 0 ; kk < 9999 ; kk++ )
			{
				double xf = rnd.NextDouble();
				double yf = rnd.NextDouble();
				double lat = llb.latMin + yf * llb.LatHi();
				double lng = llb.lngMin + xf * llb.LngWide();

				var ll = new LatLongPt( lat, lng );
				if ( sabf.PointIsIn( ll ) )
				{
					return new PolePt( lat, lng, defaultOverallHeight, defaultMountingHeight, label, 0.0 );
				}
			}

			return new PolePt( llb.CenterLat, llb.CenterLng, defaultOverallHeight, defaultMountingHeight, "failed" + label, 0.0 );
		}

		private void butCreate_Click( object sender, EventArgs e )
		{
			// Limits the prefix to 6 characters and drops trailing padding: "ABCDEFGH" becomes
			// "ABCDEF", while "ab" is padded to "ab    " and then trimmed back to "ab".
			string lp = tbLabelPrefix.Text.PadRight ( 6 ).Substring( 0, 6 ) ;
			lp = lp.TrimEnd( ' ' );

			// Re-reads the bounding file so llb and sabf match the current BoundingFile before any
			// generator runs.
			if ( SetAreafromboundingFileName() == false )
			{
				MessageBox.Show( "Create failed due to bad bounding area file" );
				return;
			}

			// The three create radio buttons share one group box, so at most one of these branches
			// runs.
			if ( rbCreateRand.Checked )
			{
				answer = new List<PolePt>();
				for ( int i = 0 ; i < numCreationPoints ; i++ )
					answer.Add( getRandomPoint( lp + i.ToString() ) );
			}

			if ( rbCreateGrid.Checked )
			{
				double gridSize = (double)numGridSizeKM.Value;

				answer = CreateGridPoints( gridSize, lp );
				MessageBox.Show( "Created " + answer.Count + " grid points" );
			}
			
			
			
			// Street mode hands the boundary, pole path, point count and street directory to
			// PointSnapper. If the user cancels it, the method returns and polePtList is left
			// unchanged.
			if ( rbStreetCreate.Checked )
			{

				AutoRouterPlacement.SnapStuff snap = new AutoRouterPlacement.SnapStuff();
				snap.boundaryFile = BoundingFile;
				snap.candidatesFile = Path;

				snap.number_candidates = numCreationPoints;
				snap.streetDir = StreetDir;

				PointSnapper snapper = new PointSnapper(snap, false );
				if ( snapper.ShowDialog() == DialogResult.OK )
				{
					answer = new List<PolePt>();
					StreetDir = snapper.getSnap().streetDir;
					BoundingFile = snap.boundaryFile;

					if ( snapper.CandidateList != null )
					{
						List<LatLngHeightLabelPt> ptList = snapper.CandidateList ;

						int i = 0;
						foreach ( LatLngHeightLabelPt pt in ptList )
						{
							var itsLlp = new PolePt( pt );
							itsLlp.OverallHeight	= defaultOverallHeight;
							itsLlp.MountingHeight	= defaultMountingHeight;
							// Unlike the random and grid branches, this uses the full text box
							// contents rather than the 6-character lp.
							itsLlp.PoleID			= tbLabelPrefix.Text + i.ToString();
							answer.Add( itsLlp );
							i++;
						}
					}
				}
				else
					return;


			}

			// Without this guard, having no mode selected would copy an empty answer over
			// polePtList.
			if ( !rbCreateRand.Checked && !rbCreateGrid.Checked && !rbStreetCreate.Checked )
				return;
			// The new set becomes the working list and answer is emptied. A save is offered only
			// when points exist, and passing false means declining does not lead to a Save As
			// dialog.
			polePtList = new List<PolePt>( answer ) ;
            answer.Clear();


			MessageBox.Show( "Created point set:   there are currently " + polePtList.Count() + " points" );
			_lblNumPoles.Text = polePtList.Count().ToString();
			if ( polePtList.Count > 0)
			{
				AskAndSaveAsPoleDBFile( false ) ;
			}
		}

		// --------------------------------- Routines to read/write points
		
		
		private void ReduceByBoundary()
		{
			if ( File.Exists( BoundingFile ) == false )
			{
				MessageBox.Show( "Bounding filename: " + BoundingFile + " does not exist!  You need to specify a filename!", "Warning" );
				return;
			}
			ServiceBoundaryFile reductionBoundaryFile = new ServiceBoundaryFile( BoundingFile );
			if ( reductionBoundaryFile.IsValid() == false )
			{
				MessageBox.Show( "Bounding filename: " + BoundingFile + " is not a valid format!  Please choose a different file!", "Warning" );
				return;
			}

			reduced = new List<PolePt>();
			foreach ( var p in answer )
			{
				if ( reductionBoundaryFile.PointIsIn( p ) )
					reduced.Add( p );
			}
		}


		// ----------------------------- KML Import
		private void butKMLImport_Click( object sender, EventArgs e )
		{
			// Replaces polePtList with the KML tower locations. Each label is the prefix plus the
			// KML id, or plus the running index when the id is empty. DataChanged shows the save
			// controls, but no save prompt appears.
			var f = new KMLtoTowerPoles( defaultMountingHeight, defaultOverallHeight );
			if ( f.ShowDialog( this ) == DialogResult.OK )
			{
				polePtList.Clear();
				_lblNumPoles.Text = "0";
				int count = 0;
				foreach ( var tl in f.TowerLocations )
				{
					var itsPolePt = new PolePt();
					itsPolePt.Latitude = tl.Lat;
					itsPolePt.Longitude = tl.Lon;
					itsPolePt.MountingHeight = defaultMountingHeight;
					itsPolePt.OverallHeight = defaultOverallHeight;
					if ( tl.Id.Length > 0 )
						itsPolePt.PoleID = tbLabelPrefix.Text + tl.Id;
					else
						itsPolePt.PoleID = tbLabelPrefix.Text + count.ToString();

					polePtList.Add( itsPolePt );
					count++;
				}

				_lblNumPoles.Text = polePtList.Count().ToString();
                DataChanged = true;

			}
		}

		// -----------------------------  CSV Import
		private void butCSVImport_Click( object sender, EventArgs e )
		{
			// Build the column mapping.
			ColumnMapping columnMapping = ColumnMapping.ReadXML( importColMappingFilePath );
			// With no saved mapping, default property k is assigned to ColumnAssignment.Column(k),
			// counting from 1, so the CSV columns are expected in default property order.
			if ( columnMapping == null ) // the file wasn't found.  default it.
			{
				var defaults = PolePt.GetDefaultColumnMapping();
				var assignments = new List<ColumnAssignment>();

				int index = 1;
				foreach ( var ca in defaults )
				{
					ca.MappedColumnName = ColumnAssignment.Column( index );
					assignments.Add( ca );
					++index;
				}

				// Build the mapping from the column assignments.
				columnMapping = new ColumnMapping();
				columnMapping.ColumnMappingParams = new BindingList<ColumnAssignment>( assignments );
			}

			// ImportDlg calls TryParsePolePts to turn the chosen CSV into PolePt objects; on OK
			// the mapping and file path it used are saved for next time.
			var importDlg = new ImportDlg<PolePt>( columnMapping,
				TryParsePolePts, "Import Poles", "Poles CSV File:", importFilePath );

			if ( importDlg.ShowDialog() == DialogResult.OK )
			{
				columnMapping = importDlg.mappingParameters;
				importFilePath = importDlg.FilePath;
				columnMapping.WriteXML( importColMappingFilePath );

				// These stay -1 while the height is mapped to a column; otherwise the height is
				// filled from the dialog default for every imported pole.
				int mountingHeightWasZero = -1;
				int overallHeightWasZero = -1;

				foreach ( ColumnAssignment ca in columnMapping.ColumnMappingParams )
				{
					if ( ca.PropertyName == "MountingHeight" &&
						 ca.MappedColumnName == ALLATIA.Core.Meters.ColumnMapping.NoColumn )
						mountingHeightWasZero = ca.NotMappedColumnNumber;
					if ( ca.PropertyName == "OverallHeight" &&
						 ca.MappedColumnName == ALLATIA.Core.Meters.ColumnMapping.NoColumn )
						overallHeightWasZero = ca.NotMappedColumnNumber;
				}

				int count = 0;
                polePtList = new List<PolePt>(importDlg.Results);
                foreach ( PolePt tl in polePtList)
				{
					// count advances for every row, so an empty id on the second row (index 1)
					// becomes prefix + "1" whether or not other rows had ids.
					if ( tl.PoleID.Length == 0 )
						tl.PoleID = tbLabelPrefix.Text + count.ToString();

					if ( mountingHeightWasZero > -1 )
						tl.MountingHeight = defaultMountingHeight;

					if ( overallHeightWasZero > -1 )
						tl.OverallHeight = defaultOverallHeight;

					++count;
				}

				_lblNumPoles.Text = polePtList.Count().ToString(); 
                DataChanged=true;
			}
		}
		// --------------------------- load from existing pole database
		private void buttonLoadPoleDatabase_Click( object sender, EventArgs e )
		{
			// Replaces polePtList with the contents of the file at Path. DataChanged is not set,
			// so the save controls keep their current visibility.
			List<TowerLocation> towers;
			string msg;
			var itWorked = TowerLocation.ReadPoleFile( Path, out towers, out msg ) ;
			if ( itWorked )
			{
				var ptList = new List<PolePt>();
				foreach ( var tower in towers )
				{
					var p = new PolePt( tower.Lat, tower.Lon, tower.OverallHeight, tower.MountingHeight, tower.Id, tower.Cost );
					ptList.Add( p );
				}
                polePtList = new List<PolePt>(ptList);
				MessageBox.Show( "There are currently " + polePtList.Count() + " points" );
				_lblNumPoles.Text = polePtList.Count().ToString();

			}
			else
				MessageBox.Show( msg );
		}
		// --------------------------- Import TryParse Functions
		internal bool TryParsePolePts( DataTable dt, ColumnMapping cmp, out List<PolePt> polePtList, out string msg )
		{
			msg = "";
			int rowCount = dt.Rows.Count;
			int columnCount = dt.Columns.Count;
			List<string[]> records = CSV.ConvertDataTableToStringArrayList( dt ) ;
			polePtList = new List<PolePt>( rowCount );

			// This count includes a header row, so a file with only a header passes here and
			// returns true with no poles.
			if ( rowCount == 0 )
			{
				msg = "File contains no data.";
				return false;
			}

			// Get the property - index mapping.
			int[] indexMap;
			if ( !TryGetIndexMap( cmp, out indexMap, out msg ) )
			{
				return false;
			}

			// Make sure the file has enough columns.
			foreach ( int ind in indexMap )
			{
				// Unmapped -1 entries always pass this check; only mapped indexes beyond the last
				// column fail.
				if ( ind >= columnCount )
				{
					msg = "File doesn't contain enough columns for mapping";
					return false;
				}
			}
			try
			{
				int start = cmp.HasHeader ? 1 : 0;

				for ( int ii = start ; ii < rowCount ; ii++ )
				{
					PolePt newOne = new PolePt();
					string[] record = records[ ii ];

					bool parseFailed = false;
					int parseFailedIndex = -1;
					int index;
					#region parsing
					index = indexMap[ 0 ];
					if ( index != -1 )
					{
						double item;
						// double.TryParse with no culture uses the current culture's decimal
						// separator.
						if ( double.TryParse( record[ index ], out item ) )
						{
							newOne.Latitude = item;
						}
						else
						{
							parseFailed = true;
							parseFailedIndex = index;
						}
					}

					index = indexMap[ 1 ];
					if ( index != -1 )
					{
						double item;
						if ( double.TryParse( record[ index ], out item ) )
						{
							newOne.Longitude = item;
						}
						else
						{
							parseFailed = true;
							parseFailedIndex = index;
						}
					}

					index = indexMap[ 2 ];
					if ( index != -1 )
					{
						double item;
						if ( double.TryParse( record[ index ], out item ) )
						{
							newOne.OverallHeight = item;
						}
						else
						{
							parseFailed = true;
							parseFailedIndex = index;
						}
					}

					index = indexMap[ 3 ];
					if ( index != -1 )
					{
						double item;
						if ( double.TryParse( record[ index ], out item ) )
						{
							newOne.MountingHeight = item;
						}
						else
						{
							parseFailed = true;
							parseFailedIndex = index;
						}
					}

					index = indexMap[ 4 ];
					if ( index != -1 )
					{
						newOne.PoleID = record[ index ];
					}
					#endregion parsing

					if ( parseFailed )
					{
						polePtList = new List<PolePt>();
						// If several fields in the row fail, only the last failing column is
						// named.
						msg = "Row: " + ii + " column: " + ( parseFailedIndex + 1 ) + " is not a decimal value or cannot be read.";
						return false;
					}

					polePtList.Add( newOne );
				}
			}
			catch ( Exception )
			{
				polePtList = new List<PolePt>();
				msg = "Internal parse error.";
				return false;
			}

			return true;
		}
		/// <summary>
		/// Builds one slot per PolePt.GetColumnMapping entry, each starting at -1, and matches the
		/// supplied assignments by NotMappedColumnName. Assignments with an unknown name are
		/// ignored. NoColumn is allowed except for Latitude and Longitude. Any other mapped name
		/// must read "Column N", which becomes the zero-based index N-1, so "Column 3" gives 2.
		/// Mapping two fields to the same index is rejected.
		/// </summary>
		internal static bool TryGetIndexMap( ColumnMapping cmp, out int[] indexMap, out string message )
		{
			indexMap = new int[ 0 ];
			message = "";
			var tempIndexMap = new List<int>();

			var colAssignments = PolePt.GetColumnMapping().ToList() ;

			foreach ( ColumnAssignment ca in colAssignments )
			{
				tempIndexMap.Add( -1 );
			}

			foreach ( ColumnAssignment ca in cmp.ColumnMappingParams )
			{
				string notMappedColName = ca.NotMappedColumnName;
				int i = colAssignments.FindIndex( item => item.NotMappedColumnName == notMappedColName );
				if ( i >= 0 )
				{
					string mappedColumnName = ca.MappedColumnName;
					if ( mappedColumnName == ALLATIA.Core.Meters.ColumnMapping.NoColumn )
					{
						if ( notMappedColName == "Latitude" || notMappedColName == "Longitude" )
						{
							message = "The field '" + notMappedColName + "' must be mapped to a column.";
							return false;
						}
						continue;
					}

					string[] split = mappedColumnName.Split( ' ' );
					if ( split.Length == 2 && split[ 0 ] == "Column" )
					{
						int columnIndex;
						if ( int.TryParse( split[ 1 ], out columnIndex ) )
						{
							--columnIndex;

							int j = tempIndexMap.FindIndex( item => item == columnIndex );
							if ( j != -1 )
							{
								message = "Two fields are mapped to column " + tempIndexMap[ j ] + ".";
								return false;
							}

							tempIndexMap[ i ] = columnIndex;
						}
						else
						{
							message = "Internal mapping error.";
							return false;
						}
					}
					else
					{
						message = "Internal mapping error.";
						return false;
					}
				}
			}

			indexMap = tempIndexMap.ToArray();
			return true;
		}
		// --------------------------- Bring in From a Tower locations (external)

		internal bool SetAnswerFromTowers( List<TowerLocation> towers )
		{
			answer = new List<PolePt>();
			foreach ( var tower in towers )
			{
				var p = new PolePt( tower.Lat, tower.Lon, tower.OverallHeight, tower.MountingHeight, tower.Id, tower.Cost );
				answer.Add( p );
			}
			return (answer.Count > 0) ;
		}
        #region Support functions for reduce and create points

		// ------------------------------------- Reduce Points	
		private void butReduce_Click( object sender, EventArgs e )
		{
            // Reduction works on a copy of polePtList. When that is empty, the user can choose to
            // load the pole file at Path instead.
            answer = new List<PolePt>(polePtList);
			if ( answer.Count == 0 )
			{
				bool haveTowers = false;
				if ( MessageBox.Show( "No points have been created, would you like to use the current pole database file specified?", 
												"No points available to use!", MessageBoxButtons.OKCancel ) == DialogResult.OK )
				{
					if ( File.Exists( Path ) == false )
					{
						MessageBox.Show( "Pole database filename: " + Path + " does not exist!  You need to specify a filename!", "Warning" );
						return;
					}

					List<TowerLocation> towers;
					string msg;
					// The success flag is not checked; SetAnswerFromTowers reporting no towers is
					// what stops the reduce.
					TowerLocation.ReadPoleFile( Path, out towers, out msg ) ;
					haveTowers = SetAnswerFromTowers( towers );
					if ( !haveTowers )
						MessageBox.Show( "Please Select a valid pole database file, or Create new points, or Import from file." ) ;

				}
				if ( !haveTowers )
					return;
			}

			// Each option fills reduced. If the result is empty, polePtList stays unchanged and no
			// message appears.
			if ( rbSampleOnRad.Checked )
			{
				double minDistKM = (double)numMinDistSampleKM.Value;
				reduced = ReduceList( answer, minDistKM );
			}
			else
				if ( rbSampleOnGrid.Checked )
			{
				double gridSize = (double)numGridSample.Value;
				// Grid sampling uses the bounds of the points themselves, not the bounding
				// polygon.
				LatLngBounds bounds = GetBounds( answer );
				gridForSampling obj = new gridForSampling( bounds, gridSize );
				reduced = obj.ReduceList( answer );
			}
			else
				if ( rbBoundayFilter.Checked )
			{
				ReduceByBoundary();
			}

			if ( reduced.Count > 0 )
			{
				MessageBox.Show( "Reduce point set by sampling : now reduced to " + reduced.Count + "  points.");
				_lblNumPoles.Text = reduced.Count.ToString();


				polePtList = new List<PolePt>( reduced ) ;
				reduced.Clear();
				_lblNumPoles.Text = polePtList.Count().ToString();

				AskAndSaveAsPoleDBFile( false ) ;
			}
		}

		// -------------------- Sampling Functions
		private static LatLngBounds GetBounds( List<PolePt> pts )
		{
			LatLngBounds bounds = new LatLngBounds();

			foreach ( var p in pts )
				bounds.ExpandBoundsToContain( p );

			return bounds;
		}

		/// <summary>
		/// Greedy thinning: points are projected, sorted by getD2KMFromCenter, then kept only when
		/// ptIsInside finds no kept point within the minimum distance. The first point in sorted
		/// order is always kept. The original PolePt objects are returned in sorted order, not
		/// input order.
		/// </summary>
		static List<PolePt> ReduceList( List<PolePt> pts, double minDistKM )
		{
			// Squared once so distances can be compared against the squared threshold; 0.2 km
			// gives 0.04.
			double minDistKM2 = minDistKM * minDistKM;

			// get the bounding box.
			LatLngBounds bounds = GetBounds( pts ) ;

			// get the center
			allatia.geoMap.Projection proj = getTransverseMercatorProjection( bounds.getAverageLongitude(), bounds.getAverageLatitude() );

			// alter the points - sort to speed it up.
			var locs = new List<LatLongXYIDT>();
			for ( int i = 0 ; i < pts.Count ; ++i )
			{
				// Stores the input index so the kept location can be mapped back to pts[loc.ID].
				var loc = new LatLongXYIDT( pts[ i ], i );
				loc.Project_to_UTM_KM( proj );
				locs.Add( loc );
			}

			// The difference is scaled by 100 and cast to int, so values less than 0.01 apart
			// compare equal: a difference of 0.004 gives 0.4, which truncates to 0.
			locs.Sort( ( a, b ) => ( int ) ( 100.0 * ( a.getD2KMFromCenter() - b.getD2KMFromCenter() ) ) ) ;

			var newLocs = new List<LatLongXYIDT>();
			var superReduced = new List<PolePt>();

			foreach ( var loc in locs )
			{
				if ( !loc.ptIsInside( minDistKM2, newLocs ) )
				{
					newLocs.Add( loc );
					superReduced.Add( pts[ loc.ID ] );
				}
			}

			return superReduced;
		}
#endregion
		#region Projections 
		/// <summary>
		/// Transverse Mercator on the WGS84 ellipsoid with scale 0.9996 and a false origin of (0,
		/// 0). The origin angles are passed as allatiaRadians, with longitude first, so callers
		/// pass lng before lat.
		/// </summary>
		public static allatia.geoMap.Projection getTransverseMercatorProjection( double originLngAng, double originLatAng )
		{
			double majorRadius = 6378137.0;
			double minorRadius = allatia.geoMap.Spheroid.WGS84_MinorRadius_m;

			double originX = 0.0, originY = 0.0;
			double scaleFactor = 0.9996;

			var itsProjection = new allatia.geoMap.projections.TransverseMercator(
				majorRadius, minorRadius,
				scaleFactor, allatia.math.AngleUnitType.allatiaRadians,
				originLngAng, originLatAng,
				originX, originY);

			return itsProjection;
		}

		#endregion
		private void tbLabelPrefix_Leave( object sender, EventArgs e )
		{
			// Same 6-character truncation and trailing-space trim as butCreate_Click, written back
			// into the text box.
			string lp = tbLabelPrefix.Text.PadRight ( 6 ).Substring( 0, 6 ) ;
			tbLabelPrefix.Text = lp.TrimEnd( ' ' );
		}

		private void rbBoundayFilter_CheckedChanged( object sender, EventArgs e )
		{

		}

		private void numDefaultMountingHeight_ValueChanged( object sender, EventArgs e )
		{
			defaultMountingHeight = (double)numDefaultMountingHeight.Value;
		}

		private void numDefaultOverallHeight_ValueChanged( object sender, EventArgs e )
		{
			defaultOverallHeight = (double)numDefaultOverallHeight.Value;
		}

		private void numPoints_ValueChanged( object sender, EventArgs e )
		{
			// The numPoints maximum of 2,000,000 fits in an int, so the cast cannot overflow.
			numCreationPoints = ( int ) numPoints.Value;
		}

		private void butOK_Click( object sender, EventArgs e )
		{
		}
		/// <summary>
		/// Sets DataChanged first, so the save controls appear even if the user declines. On Yes it
		/// rejects an empty Path or a missing directory, and confirms before creating a new file.
		/// On No it offers Save As only when askSaveAs is true. Setting DialogResult to None keeps
		/// the dialog open when it was shown modally.
		/// </summary>
		private void AskAndSaveAsPoleDBFile( bool askSaveAs )
		{
			DataChanged = true ;
			DialogResult dr = MessageBox.Show( "Do you want to save as your current pole database file?", "Save File changes?", MessageBoxButtons.YesNo, MessageBoxIcon.Question );
			if ( dr == DialogResult.Yes )
			{
                // Path.Length is checked first; a bare file name has an empty directory part,
                // which Directory.Exists reports as missing, so it is rejected too.
                if (Path.Length == 0 || !Directory.Exists(System.IO.Path.GetDirectoryName(Path)))
                {
                    MessageBox.Show("Pole database filename: " + Path + " does not exist and the directory does not exist.  You need to set a valid pole database!\r\nNo information is saved!", "Warning");
                    DialogResult = DialogResult.None;
                    return;
                }

                if (File.Exists(Path) == false)
                {
                    if (MessageBox.Show("Pole database filename: " + Path + " does not exist!\r\nDo you want to create a new file with that filename, and save data to it?", "Warning", MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        DialogResult = DialogResult.None;
                        return;
                    }
                }

                WriteDataAsPoleDB(Path);
			}
			else // No.  Maybe ask & save as another file.
			{
				if ( askSaveAs )
				{
					saveFileDialog1.Title = "Save Pole Database File";
					saveFileDialog1.Filter = "pole/csv file|*.csv";

					saveFileDialog1.FileName = Path;
					if ( saveFileDialog1.ShowDialog() == DialogResult.OK )
					{
						Path = saveFileDialog1.FileName;
						WriteDataAsPoleDB( Path ) ;
					}
				}
			}
		}

        /// <summary>
        /// Besides storing the flag, the setter shows or hides the save button and its labels and
        /// refreshes the count from polePtList, so polePtList must not be null when it is set.
        /// </summary>
        public bool DataChanged
        {
            get
            {
                return _dataChanged;
            }
            set
            {
                _dataChanged = value;
                butSave.Visible = _dataChanged;
                labelPolesForSave.Visible = _dataChanged;
                labelPolesForSaveNum.Visible = _dataChanged;
                labelPolesForSaveNum.Text = polePtList.Count.ToString() ;
            }
        }

        /// <summary>
        /// The working pole set; create, import, load and reduce replace it, and export,
        /// statistics, display and save read it.
        /// </summary>
        List<PolePt> polePtList = new List<PolePt>();

        private bool _dataChanged;


        /// <summary>
        /// Writes a version header line, then one line per pole in the order longitude, latitude,
        /// overall height, mounting height, id, overwriting any existing file. Invariant culture
        /// fixes '.' as the decimal separator. "#####.0########" gives 1 to 9 decimals, with no
        /// leading zero below 1: 0.5 becomes ".5". Heights use "f2", so 5 becomes "5.00".
        /// </summary>
        private void WriteDataAsPoleDB( string fileName)
		{
			var outlist = new List<string>();

			outlist.Add( "ALLATIA ASCII towers/utility poles file v1.00" );

            foreach (PolePt pole in polePtList)
			{
				string lineIn = pole.Longitude.ToString( "#####.0########", CultureInfo.InvariantCulture ) + ", "
								+ pole.Latitude.ToString( "#####.0########", CultureInfo.InvariantCulture ) + ", "
								+ pole.OverallHeight.ToString( "f2", CultureInfo.InvariantCulture ) + ", "
								+ pole.MountingHeight.ToString( "f2", CultureInfo.InvariantCulture ) + ", "
								+ CSV.ToCsvStringEvenIfNull( pole.PoleID );
				outlist.Add( lineIn );
			}

			File.WriteAllLines( fileName, outlist.ToArray() ) ;

            // Clearing the flag hides the save controls until the data changes again.
            DataChanged = false ;
		}

		/// <summary>
		/// Loads the export mapping, or builds a default one, then turns polePtList into a
		/// DataTable. Columns whose name matches an assignment's PropertyName are renamed to its
		/// NotMappedColumnName; unmatched columns are dropped. Assignments that never matched are
		/// removed, so ExportDlg receives only matched pairs. The mapping is saved only when the
		/// export dialog returns OK.
		/// </summary>
		private void buttonExportCSV_Click( object sender, EventArgs e )
		{
			var assignments = PolePt.GetDefaultColumnMapping();

            var columnMapping = ColumnMapping.ReadXML( exortColMappingFilePath );
			if ( columnMapping == null ) // the file wasn't found.  default it.
			{
				// Default the column assignments.
				var defaults = assignments;
				var newAssignments = new List<ColumnAssignment>();

				int index = 1;
				foreach ( var p in defaults )
				{
					p.MappedColumnName = ColumnAssignment.Column( index );
					newAssignments.Add( p );
					++index;
				}

				// Build the mapping from the column assignments.
				columnMapping = new ColumnMapping();
				columnMapping.ColumnMappingParams = new BindingList<ColumnAssignment>( newAssignments );
			}

            var data = ALLATIA.Core.Meters.Export.ConvertToDataTable( polePtList);

			var assignmentList = columnMapping.ColumnMappingParams.ToList();

			// exclude the unmapped columns.
			var excludedColumns = new List<DataColumn>();
			foreach ( DataColumn dc in data.Columns )
			{
				int index = assignmentList.FindIndex( item => item.PropertyName == dc.ColumnName );

				if ( index == -1 )
				{
					excludedColumns.Add( dc );
				}
				else
				{
					var assignment = assignmentList[ index ];
					dc.ColumnName = assignment.NotMappedColumnName;
					// Removing the used assignment makes each assignment match at most one column,
					// and leaves only the unmatched ones for the removal loop below.
					assignmentList.RemoveAt( index );
				}
			}

			foreach ( DataColumn dc in excludedColumns )
			{
				data.Columns.Remove( dc );
			}

			foreach ( ColumnAssignment ca in assignmentList )
			{
				columnMapping.ColumnMappingParams.Remove( ca );
			}

			var form = new ExportDlg( columnMapping, data, "Export Poles to CSV file");

			if ( form.ShowDialog() == DialogResult.OK )
			{
				columnMapping = form.mappingParameters;
				columnMapping.WriteXML( exortColMappingFilePath );
			}
		}

		private void buttonShowStats_Click( object sender, EventArgs e )
		{
			// Opened modeless with the current list, so the user can keep working in this dialog
			// meanwhile.
			var f = new PoleFileStatisticsDlg( polePtList );
			f.Show();
		}

		private void butSave_Click( object sender, EventArgs e )
		{
			// Unlike the prompts after create and reduce, answering No here offers a Save As
			// dialog.
			AskAndSaveAsPoleDBFile( true ) ;
		}

		private void buttonDisplay_Click( object sender, EventArgs e )
		{
			var f = new DisplayPolePts( polePtList ) ;    // use all the points in the database...
			f.Show();
		}
	}	// end of class
}	// end of namespace
