/*
 * Turns MCS building databases into the ray tracer's keyword city text, which is held in a
 * StringBuilder until Save writes it out. Convert lists every .mcs file in a folder, picks one
 * city projection from the ellipse manager or the reference point, and passes each file through
 * ConvertSingleFile into one shared builder before EndCityFile closes the structure group and the
 * city. ConvertSingleFile moves each 3D structure's points into that city projection, may shift
 * heights by terrain, and appends the structure text; only a call on a nearly empty builder also
 * writes the header and material block. SetupInitProjection can instead set the origin from one
 * file's bounds, and ReadMCSHeights separately collects building heights into a RayManager.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using allatia.mcs;
using ALLATIA.Core.Studies.Fortran.RayTracing;
using allatia.terrain;
using allatia.geoMap;
using allatia.geoMap.projections;
using ALLATIA.Geo.LatLng;
using ALLATIA.Util;
using System.Linq;

namespace ALLATIA.Core.FileIO.Export.Remcom
{
    /// <summary>
    /// Converts MCS building databases into the ray tracer's city text format, all in one local
    /// transverse Mercator frame.
    /// </summary>
    public class Building
    {
        private Mcs theMcs;
        /// <summary>
        /// Every successful load in SetupInitProjection or ConvertSingleFile overwrites this, so
        /// after Convert it holds the header of the last file read.
        /// </summary>
        private McsHeader theHead;
        /// <summary>
        /// The shared frame every structure is written in; ConvertSingleFile reads it with no null
        /// check, so Convert, SetupCityProjection or SetupInitProjection must set it first.
        /// </summary>
        private Projection theCityProjection;
        private StringBuilder theCitySB = new StringBuilder();
        /// <summary>
        /// When no ellipse manager is given, ConvertSingleFile writes these into the header.
        /// Convert's refPt does not set them, so they stay 0 unless SetCityLatLongRef or
        /// SetupInitProjection has run.
        /// </summary>
        private double cityLatRef;
        private double cityLongRef;

		public McsHeader McsHeader
		{
			get { return theHead; }
		}
		double tileSize = 1.0;
        string matCharFile = @"C:\Program Files\ALLATIA\SignalPro\Data\mat_char.dat";
        /// <summary>
        /// Passed with the material file to RemMaterial.getMaterialStrings when the header is
        /// built; it stays 999.0 unless set.
        /// </summary>
        double _Frequency = 999.0;

        internal void SetCityLatLongRef(LatLongPt p)
        {
            cityLatRef = p.latitude;
            cityLongRef = p.longitude;
        }
        public string MaterialCharacteristicsFile
        {
            get { return matCharFile; }
            set { matCharFile = value; }
        }
        public double Frequency
        {
            get { return _Frequency; }
            set { _Frequency = value; }
        }

        public Building()
        {
            // Replaces the field's fixed default with the Data folder under the install directory.
            matCharFile = DataPath.GetInstallDir(false) + @"\Data\mat_char.dat";
        }


        public void Save(string filename)
        {
            // Lines are split on '\n' because AppendLine adds Environment.NewLine; a '\r' may
            // remain at line ends.
            string[] lines = theCitySB.ToString().Split('\n');
            // The text ends with a newline, so the last array element is empty and the file gets
            // one extra empty line.
            File.WriteAllLines(filename, lines);
        }

        public bool CRCSaysUpToDate(string mcsDirName, bool useAMSL, bool CanLookupTerrain)
        {
			// Always returns false; none of the arguments is read.
			return false;
        }

        public Projection SetupCityProjection(double longitude, double latitude)
        {
            // Besides returning it, this makes the new projection the shared city frame. Note the
            // longitude-then-latitude argument order.
            theCityProjection = PathsToKML.getTransverseMercatorProjection(longitude, latitude);
            return theCityProjection;
        }

        /// <summary>
        /// Only the projection is taken from refPt or the ellipse manager; the largest file found
        /// is not used further.
        /// </summary>
        public Projection Convert(EllipseManager ellipseManager, string mcsDirName, LatLongPt refPt, bool useAMSL, bool CanLookupTerrain)
        {
            // A blank folder name returns null before any file access. A folder that does not
            // exist makes Directory.GetFiles throw, and nothing here catches it.
            if (string.IsNullOrWhiteSpace(mcsDirName))
            {
                refPt = new LatLongPt(0, 0);
                return null;
            }
            string[] mcsFiles = Directory.GetFiles(mcsDirName, "*.mcs");

            // Assigning refPt here has no effect on the caller, since it is not passed by ref.
            if (mcsFiles.Count() == 0)
            {
                refPt = new LatLongPt(0, 0);
                return null;
            }

            // The test is strictly greater, so of two files of equal size the earlier one is kept.
            int maxIndex = -1;
            long max = 0;
            for (int i = 0; i < mcsFiles.Length; i++)
            {
                long ll = (new FileInfo(mcsFiles[i])).Length;
                if (ll > max)
                {
                    maxIndex = i;
                    max = ll;
                }
            }

			string mcsFileName = mcsFiles[maxIndex];

            Projection projection = null;

            // An ellipse manager's projection wins, and refPt is then not read at all.
            if (ellipseManager == null)
                projection = SetupCityProjection(refPt.longitude, refPt.latitude);
            else
                projection = ellipseManager.TheProjection;
            theCityProjection = projection;

            // A fresh builder starts at length 0, which is what makes the first file count as the
            // top one.
            StringBuilder sb = new StringBuilder();

            // Only the first file writes the city header and materials, because isTop in
            // ConvertSingleFile tests whether the builder is still nearly empty.
            for (int i = 0; i < mcsFiles.Length; i++)
            {
                ConvertSingleFile(ellipseManager, ref sb, mcsFiles[i], useAMSL, CanLookupTerrain);
            }
            EndCityFile(ref sb);
            // Replaces any earlier result, so Save writes only the last conversion.
            theCitySB = sb;
            return projection;
        }

        /// <summary>
        /// Must follow every ConvertSingleFile call, since it closes the structure group that the
        /// top file opened.
        /// </summary>
        public void EndCityFile(ref StringBuilder sb)
        {
            sb.AppendLine(end_structure_group());
            sb.AppendLine(end_city());
        }

		/// <summary>
		/// Loads one file and grows a latitude/longitude box around the vertices of its 3D
		/// structures.
		/// </summary>
		public Projection SetupInitProjection(string mcsFileName)
		{
			ALLATIA.Geo.LatLng.LatLngBounds bounds = new LatLngBounds();
			Mcs mcs = null;
			try
			{
				mcs = new Mcs(mcsFileName);
				this.theMcs = mcs;
				this.theHead = mcs.header;
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show("fail to setup projection:" + ex.Message);
			}
			// If loading failed, mcs is null and this line throws after the message is shown.
			Projection mcsProjection = mcs.header.projection;
			// Poly-height figures add nothing to the bounds, and any figure type not listed throws
			// ApplicationException.
			for (int istructure = 0; istructure < mcs.Count; istructure++)
			{
				Structure structure = mcs[istructure];
				switch (structure.figureType)
				{
					case FigureType.generalPolyHeightFigure:
						break;

					case FigureType.generalPolyHeightWallFigure:
						break;

					case FigureType.structure3DPoly:
					case FigureType.structure3DPolylineBarrier:
						List<tempPoint> pts = new List<tempPoint>();

						for (int ipoint = 0; ipoint < structure.Count; ipoint++)
						{
							StructurePoint p = structure[ipoint];
							LatLongPt latlng = new LatLongPt();
							mcsProjection.xy2LatDLngD(p.x, p.y, ref latlng.latitude, ref latlng.longitude);
							bounds.ExpandBoundsToContain(latlng);
						}
						break;

					default:
						throw new System.ApplicationException(
							"Unknown option in switch: " + structure.figureType);
				}
			}
			// The centre of the bounding box of all 3D structures becomes the city projection
			// origin.
			cityLatRef = bounds.getAverageLatitude();
			cityLongRef = bounds.getAverageLongitude();
			// Stored as the shared city frame as well as returned.
			theCityProjection = PathsToKML.getTransverseMercatorProjection( cityLongRef, cityLatRef );
			return theCityProjection;
		}

        /// <summary>
        /// Returns the builder it was given. All of this file's lines are gathered in hd and
        /// appended only at the end, so a throw from the switch leaves the builder untouched by
        /// this file.
        /// </summary>
        public StringBuilder ConvertSingleFile(EllipseManager em, ref StringBuilder theSB, string mcsFileName, bool useAMSL, bool CanLookupTerrain)
        {
            // A builder under 9 characters is taken to be empty, so this file's header and
            // materials go first.
            bool isTop = theSB.Length < 9;
            List<string> hd = new List<string>();
            int count = 0;

            Mcs mcs = null;
            try
            {
                mcs = new Mcs(mcsFileName);
                this.theMcs = mcs;
                this.theHead = mcs.header;
            }
            catch (Exception ex)
            {
                // On a load failure the message is shown and the builder comes back unchanged.
                System.Windows.Forms.MessageBox.Show(ex.Message);
                return theSB;
            }
            bool McsIsAMSLDB = mcs.header.elevationType == McsElevationType.amsl;

            // Terrain lookups happen only when the database datum differs from the requested one;
            // shouldElevate is true only for an AGL database asked to go to AMSL.
            bool useTerrain = CanLookupTerrain && (McsIsAMSLDB != useAMSL);
            bool shouldElevate = !McsIsAMSLDB ? useAMSL : false;


            Projection mcsProjection = mcs.header.projection;
            string shortMcsFileName = Path.GetFileName(mcsFileName);

            // The header centre comes from the ellipse manager when one is given, otherwise from
            // cityLatRef and cityLongRef.
            LatLongPt siteCenter = em == null ? new LatLongPt(cityLatRef, cityLongRef) : em.center;

            if (isTop)
            {
                // getHead's UseAGL parameter receives useAMSL here.
                hd.AddRange(getHead(siteCenter.latitude, siteCenter.longitude, "cityfile", shortMcsFileName, useAMSL));
                // Material strings are read from matCharFile for the current frequency.
                hd.AddRange(RemMaterial.getMaterialStrings(this.matCharFile, this._Frequency));
                // This group stays open across every later file and is closed only by EndCityFile.
                hd.Add(begin_structure_group());
            }



            for (int istructure = 0; istructure < mcs.Count; istructure++)
            {
                Structure structure = mcs[istructure];
                switch (structure.figureType)
                {
                    case FigureType.generalPolyHeightFigure:
                        break;

                    case FigureType.generalPolyHeightWallFigure:
                        break;

                    case FigureType.structure3DPoly:
                    case FigureType.structure3DPolylineBarrier:
                        count++;
                        List<tempPoint> pts = new List<tempPoint>();
                        double sumlat = 0.0;
                        double sumlng = 0.0;
                        for (int ipoint = 0; ipoint < structure.Count; ipoint++)
                        {
                            StructurePoint p = structure[ipoint];
                            tempPoint tp = new tempPoint(p);
                            double latitude = 0.0;
                            double longitude = 0.0;
                            mcsProjection.xy2LatDLngD(p.x, p.y, ref latitude, ref longitude);
                            // Points are changed from the file's projection to the shared city
                            // projection so every file lines up.
                            theCityProjection.latDLngD2xy(latitude, longitude, out tp.x, out tp.y);
                            // Vertex coordinates are summed only when a terrain lookup will
                            // follow.
                            if (useTerrain)
                            {
                                sumlat += latitude;
                                sumlng += longitude;
                            }
                            pts.Add(tp);
                        }
                        // With an ellipse manager, only structures inside it are written.
                        if (em == null || em.IsInside(pts))
                        {
                            // Heights start as the file's own values and are shifted below only as
                            // the datum settings require.
                            double botHtAbs = structure.baseHeight;
                            double topHtAbs = structure.topHeight;
                            if (useTerrain)
                            {
                                double padding = 10.0;
                                // Terrain is sampled once at the mean of the vertices; a structure
                                // with no points divides by zero and gives NaN.
                                double avglat = sumlat / structure.Count;
                                double avglng = sumlng / structure.Count;
                                double ter = 0.0;
                                TerrainDBType dbt = default(TerrainDBType);
                                Singleton.GetElevation(avglat, avglng, ref ter, ref dbt);
                                // Example: on an AGL database, base 0 and top 20 over terrain 100
                                // become 90 and 120. On an AMSL database, base 105 and top 125
                                // over terrain 100 become 5 and 25.
                                if (shouldElevate)
                                {
                                    // The base drops 10 m below the terrain so the building
                                    // reaches into the ground on sloping land.
                                    botHtAbs = botHtAbs + ter - padding;
                                    topHtAbs = topHtAbs + ter;
                                }
                                else
                                {
                                    botHtAbs = botHtAbs - ter;
                                    topHtAbs = topHtAbs - ter;
                                }
                            }
                            else
                            {
                                // A base at exactly 0 is dropped to -10 m for the same reason.
                                if (botHtAbs == 0)
                                    botHtAbs = -10.0;
                            }
                            int TopMat = structure.TopMaterialType;
                            int BotMat = structure[0].materialId;
                            // Gets the points already in the city frame and the adjusted heights,
                            // and returns this structure's text lines.
                            buildingToRem bem = new buildingToRem(structure, pts, botHtAbs, topHtAbs);
                            hd.AddRange(bem.getStructureString());
                        }
                        break;

                    default:
                        throw new System.ApplicationException(
                            "Unknown option in switch: " + structure.figureType);
                }
            }
            // Lines go in as one block, header first when isTop is set, then structures in file
            // order.
            foreach (string s in hd)
            {
                theSB.AppendLine(s);
            }
            return theSB;
        }



        /// <summary>
        /// Adds the height above the base of each 3D structure found in one file to trm. If the
        /// file fails to load, a message is shown and nothing is added.
        /// </summary>
        public static void ReadMCSHeights(ref RayManager trm, string mcsFileName)
        {
            Mcs mcs = null;
            try
            {
                mcs = new Mcs(mcsFileName);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
                return;
            }
            Projection mcsProjection = mcs.header.projection;
            string shortMcsFileName = Path.GetFileName(mcsFileName);

            for (int istructure = 0; istructure < mcs.Count; istructure++)
            {
                Structure structure = mcs[istructure];
                switch (structure.figureType)
                {
                    case FigureType.generalPolyHeightFigure:
                        break;

                    case FigureType.generalPolyHeightWallFigure:
                        break;

                    case FigureType.structure3DPoly:
                    case FigureType.structure3DPolylineBarrier:
                        LatLongPt ptll = new LatLongPt();
                        // Only the first vertex is projected, using the file's own projection, to
                        // test against the run bounds.
                        mcsProjection.xy2LatDLngD(structure[0].x, structure[0].y, ref ptll.latitude, ref ptll.longitude);
                        if (trm.RunBounds.PointIsIn(ptll))
                        {
                            // Only structures whose first vertex lies in the run bounds count; the
                            // stored value is the height above the base.
                            double delta = structure.topHeight - structure.baseHeight;
                            trm.AddBuildingHeight(delta);
                        }
                        break;

                    default:
                        // Unknown figure types are skipped here, whereas the other loops throw on
                        // them.
                        continue;
                }
            }
        }

        /// <summary>
        /// Builds the file header and the reference block. Coordinates use latlnFormat in the
        /// invariant culture. The description stamps DateTime.Now in the current culture, so two
        /// runs on the same input differ.
        /// </summary>
        public static List<string> getHead(double lat, double lng, string label, string mcsfile, bool UseAGL)
        {
            DateTime dt = DateTime.Now;
            string format = @"MMM ddd d HH:mm yyyy";
            List<string> head = new List<string>();
            head.Add("Format type:keyword version: 1.1.0");
            head.Add("begin_<city> " + label);
            head.Add(@"description " + mcsfile + " Converted " + dt.ToString(format));
            head.Add("begin_<reference> ");
            head.Add("cartesian");
            head.Add("longitude " + lng.ToString(latlnFormat, System.Globalization.CultureInfo.InvariantCulture));
            head.Add("latitude " + lat.ToString(latlnFormat, System.Globalization.CultureInfo.InvariantCulture));
            head.Add("visible no");
            // Note the inverted naming: true writes "sea level", false writes "terrain".
            string setting = UseAGL ? "sea level" : "terrain";
            head.Add(setting);
            head.Add("end_<reference>");
            return head;
        }

        /// <summary>
        /// Returns a single fixed concrete material using "\n" breaks. ConvertSingleFile takes its
        /// materials from RemMaterial instead.
        /// </summary>
        public static string getMaterial()
        {
            string mat = "begin_<Material>ALLATIA Concrete" + n;
            mat += "description Effective permittivity for street level propagation" + n;
            mat += "Material 2" + n;
            mat += "DielectricHalfspace" + n;
            mat += "begin_<Color> " + n;
            mat += "ambient 0.705882 0.764706 0.764706 1.000000" + n;
            mat += "diffuse 0.705882 0.764706 0.764706 1.000000" + n;
            mat += "specular 0.705882 0.764706 0.764706 1.000000" + n;
            mat += "emission 0.000000 0.000000 0.000000 0.000000" + n;
            mat += "shininess 50.000000" + n;
            mat += "end_<Color>" + n;
            mat += "begin_<DielectricLayer> " + n;
            mat += "conductivity 1.000e-002" + n;
            mat += "permittivity 6.000000" + n;
            mat += "roughness 0.000e+000" + n;
            mat += "thickness 3.000e-001" + n;
            mat += "end_<DielectricLayer>" + n;
            mat += "end_<Material>" + n;
            return mat;
        }

        public static string begin_structure_group()
        {
            // Written once by the top file; its partner end_structure_group is written by
            // EndCityFile.
            return "begin_<structure_group>";
        }

        public static string begin_structure()
        {
            return "begin_<structure>";
        }

        public static string end_structure()
        {
            return "end_<structure>";
        }

        public static string begin_sub_structure()
        {
            return "begin_<sub_structure>";
        }

        public static string end_sub_structure()
        {
            return "end_<sub_structure>";
        }

        public static string end_structure_group()
        {
            return "end_<structure_group>";
        }

        public static string end_city()
        {
            // The trailing "\n" plus AppendLine's own newline leaves an empty line after the
            // closing keyword.
            return "end_<city>" + n;
        }


        /// <summary>
        /// A bare line feed whatever the platform; getMaterial and end_city both use it.
        /// </summary>
        static string n = "\n";
        /// <summary>
        /// The '#' digits drop a zero integer part and the decimals allow one to ten places, so
        /// 51.5 gives "51.5" and 0.25 gives ".25".
        /// </summary>
        static string latlnFormat = @"####.0#########";
    }
}
