/*
 * Keeps the process-wide list of color maps behind a static singleton, and the static helpers
 * always work on that singleton's list. ColorMapIndex range-checks its values against positions in
 * this list. AddColorMap returns an existing position for a matching map, reuses an empty map's
 * slot, or appends. ReadXML overwrites existing slots in order before it appends any new ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALLATIA.Util;
using System.Xml;

namespace ALLATIA.Core.ALLATIAColor
{
    public class ColorMapVector : ALLATIABaseObject 
	{
		private List<ALLATIAColorMap> _ColorMap = new List<ALLATIAColorMap>();
		private int _Size;
		public int Size 
		{ 
			set 
			{ 
				_Size = value;
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
			get { return _ColorMap.Count(); }
		}
		public List<ALLATIAColorMap> ColorMap { get { return _ColorMap; } }

		public static bool IsInRange( uint index )
		{
			// Only 0 to Count-1 of the singleton's list pass. With no maps loaded every index
			// fails, 0 included.
			return index < ColorMapVector.GetInstance().ColorMap.Count();
		}
        private static ColorMapVector _Instance = new ColorMapVector();

        public ColorMapVector() 
        {
        }
		public static ColorMapVector GetInstance() 
		{
			return _Instance;
		}

		private ALLATIAColorMap GetColorMap(int index)
		{
			// An index at or past the end falls back to the first map. A negative index, or an
			// empty list, makes the list indexer throw.
			if ( index < ColorMapVector.GetInstance().ColorMap.Count() )
			{
				ColorMapVector.GetInstance().ColorMap[index].Count();
                return ColorMapVector.GetInstance().ColorMap[index];
			}
			return ColorMapVector.GetInstance().ColorMap[0];
		}
		/// <summary>
		/// Returns the index of an existing identical map; otherwise it reuses the first empty
		/// map's slot, or appends at the end. Equality here is reference equality unless
		/// ALLATIAColorMap overloads ==.
		/// </summary>
		public static int AddColorMap( ALLATIAColorMap colorMap )
		{
			int i = 0;
			foreach ( ALLATIAColorMap cm in ColorMapVector.GetInstance().ColorMap )
			{
				if (colorMap == cm)
					return i;
				i++;
			}

			// i advances in step with ii, so the value returned is the list position. For example,
			// with maps [A, empty, B], adding C returns 1 and C replaces the empty map.
			i = 0;
			for ( int ii = 0; ii < ColorMapVector.GetInstance().ColorMap.Count(); ii++ )
			{
				ALLATIAColorMap cm = ColorMapVector.GetInstance().ColorMap[ii];
				if (cm.Count() == 0)
				{
					ColorMapVector.GetInstance().ColorMap[ii] = colorMap;
					return i;
				}
				i++;
			}

			// With no match and no empty slot, the map is appended and its new position, the old
			// Count, is returned.
			int ret = ColorMapVector.GetInstance().ColorMap.Count;
			ColorMapVector.GetInstance().ColorMap.Add(colorMap);
			return ret;
		}

		public override bool ReadXML( XmlNode node )
		{
            // Captured before loading so the first nColorMaps children overwrite existing slots in
            // place and the rest are appended. With 3 maps and 5 children, slots 0-2 are replaced
            // and two are added; with 5 maps and 3 children, slots 3-4 keep their old maps.
            int nColorMaps = ColorMap.Count();    // number of existing color maps
			if ( node.Name != "ColorMapVector" )
				return false;
			bool bRet = base.ReadXML( node );
			if ( bRet == false )
				return false;

			int el_nums = 0;
			if ( node.HasChildNodes )
				el_nums = node.ChildNodes.Count;

			for ( int i = 0; i < el_nums; i++ )
			{
				ALLATIAColorMap ele = new ALLATIAColorMap();
				// Each child's full markup is handed to ALLATIAColorMap.load as a string.
				string schemo = node.ChildNodes[i].OuterXml;
				ele.load( schemo );
                if (i < nColorMaps)
                {
                    ColorMap[i] = ele;
                }
                else
                {
				    ColorMap.Add( ele );
                }
            }
			return true;
		}

		public override bool WriteXML( XmlNode node )
		{
			m_XMLName = "ColorMapVector";
			return true;
        }
	}

}
