/*
 * Manages the user's copy of ColorMaplibs.xml and rewrites one study type's default color scheme
 * in it. GetColorMapLibsFile seeds the config-dir copy from the install data dir on first use.
 * UpdateDefaultScheme loads that XML, finds the matching AreaStudyDefColor element, and has
 * CreateNewStudyEntry replace its first child's contents with the new map's entries. It then
 * writes the whole document back over the same file.
 */
using System;
using System.Linq;

using System.Xml;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using ALLATIA.Util;
using ALLATIA.Core.ALLATIAColor;

namespace ALLATIA.Core.FileIO.Color
{
    public class ColorMapLibs
    {
        public static string GetColorMapLibsFile()
        {   // Look for ColorMapLibs.XML in the user config dir, else copy it in from the install data dir
            string libsFile = DataPath.GetALLATIAConfigDir() + "ColorMaplibs.xml";
            if (!File.Exists(libsFile))
            {   // copy the file in from the install dir
                string source = DataPath.GetInstallDataDir() + "ColorMaplibs.xml";
                if (File.Exists(source))
                {
                    // The copy happens only once; after that the user's edited copy is always the
                    // one used.
                    File.Copy(source, libsFile);
                }
                else
                {
                    // When neither copy exists, the empty result makes the File.Exists check in
                    // UpdateDefaultScheme fail and show its message.
                    libsFile = "";
                }
            }
            return libsFile;        // path to data colormap libs file or ""
        }

		public void UpdateDefaultScheme( int studyKMAP, ALLATIAColorMap colorMap )
		{
			try
			{
                string libsFile = GetColorMapLibsFile();
                if (!File.Exists(libsFile))
                {
                    MessageBox.Show("Could not find the ColorMaplibs.XML file.", "Set Default Color Scheme");
                    return;
                }

				XmlDocument myXMLDocument  = new XmlDocument();
				// With no resolver, loading fetches no external DTDs or entities.
				myXMLDocument.XmlResolver = null;
				myXMLDocument.Load( libsFile );
				XmlElement xRoot = myXMLDocument["DefaultColorMaps"];
				XmlElement asdColors = xRoot["AreaStudyDefs"];
				XmlNodeList defaultList = asdColors.ChildNodes;
                // The first element child named AreaStudyDefColor whose studytype attribute equals
                // studyKMAP as decimal text is used; for studyKMAP 3 that is studytype="3".
                // Non-element children and elements without the attribute are skipped.
                for ( int i = 0; i < defaultList.Count; i++ )
                {
                    XmlNode node = defaultList[i];
                    XmlElement e = node as XmlElement;
                    if ( e == null )
                        continue;
                    if ( e.Name != "AreaStudyDefColor" )
                        continue;
                    if ( e.Attributes == null || e.Attributes.Count == 0 )
                        continue;
                    if ( e.Attributes["studytype"] == null )
                        continue;
                    if ( e.Attributes["studytype"].Value != studyKMAP.ToString() )
                        continue;
                    CreateNewStudyEntry( e, colorMap );
                    break;
                }
				// The file is rewritten even when no study type matched; any exception, including
				// a missing root or AreaStudyDefs element, is reported to the user.
				StreamWriter outFile = new StreamWriter( libsFile );
				XmlTextWriter tw = new XmlTextWriter( outFile );
				tw.Formatting = Formatting.Indented;
				myXMLDocument.WriteTo( tw );
				tw.Close();
				outFile.Close();
			}
			catch ( Exception ex )
			{
				MessageBox.Show("Could not save the default color scheme: " + ex.Message, "Set Default Color Scheme");
			}
		}

		private void CreateNewStudyEntry( XmlNode asdColorNode, ALLATIAColorMap newColorMap )
		{
			XmlDocument xDoc = asdColorNode.OwnerDocument;
			// The size attribute is built before the scheme node is cleared so it can be attached
			// afterwards.
			XmlAttribute nsize_attr  = xDoc.CreateAttribute("size");
			int n_color_levs = newColorMap.Count();
			nsize_attr.Value = n_color_levs.ToString();
			// The scheme is the first child of the study element. RemoveAll drops its attributes
			// as well as its entries, so the size attribute is appended again after it.
			XmlNode schemeNode = asdColorNode.ChildNodes[0];
			schemeNode.RemoveAll();
			XmlAttribute schemeSize = schemeNode.Attributes["size"];
			if ( schemeSize != null )
				schemeSize.Value = n_color_levs.ToString();
			schemeNode.Attributes.Append( nsize_attr );
			// Adds one ColorMapEntry per level, with val, r, g, b and symbol attributes; a
			// three-level map gives size="3" and three entries. Color components are written as
			// decimal byte values.
			for ( int i = 0; i < n_color_levs; i++ )
			{
				XmlElement entry = xDoc.CreateElement ( "ColorMapEntry" );
				ALLATIAColorMapEntry colorMapEntry = newColorMap.ColorMapEntry[i];
				string valueString = colorMapEntry.Value.ToString();

				XmlAttribute val_attr   = xDoc.CreateAttribute("val");
				val_attr.Value = valueString;
				XmlAttribute r_attr   = xDoc.CreateAttribute("r");
				r_attr.Value = colorMapEntry.Color.R.ToString();
				XmlAttribute g_attr   = xDoc.CreateAttribute("g");
				g_attr.Value = colorMapEntry.Color.G.ToString();
				XmlAttribute b_attr   = xDoc.CreateAttribute("b");
				b_attr.Value = colorMapEntry.Color.B.ToString();
				XmlAttribute symbol_attr   = xDoc.CreateAttribute("symbol");
				symbol_attr.Value = colorMapEntry.SymbolEntry.ToString();
				
				entry.Attributes.Append(val_attr);
				entry.Attributes.Append(r_attr);
				entry.Attributes.Append(g_attr);
				entry.Attributes.Append(b_attr);
				entry.Attributes.Append(symbol_attr);
				schemeNode.AppendChild( entry );
			}
		}
	}
}
