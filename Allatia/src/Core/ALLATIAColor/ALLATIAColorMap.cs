/*
 * Holds an ordered list of threshold values, each paired with a colour and a symbol, and turns
 * numbers or indices into colours by walking that list. The list is filled by XmlSerializer
 * through the ColorMapEntry and Descriptions properties, by load from hand-built XML, or by add
 * and ExtendIfNeeded. getXmlOutput writes back the same hand-built shape that load reads.
 * Descriptions and annotated descriptions are string arrays kept beside the list and addressed by
 * the same index as the entries. The isAnnotated flag, set by load or setAnnoatedDescriptions,
 * decides which of two XML shapes getXmlOutput produces. The value lookups scan the list in its
 * stored order and never sort it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using ALLATIA.Util;
using System.Drawing;

namespace ALLATIA.Core.ALLATIAColor
{
    /// <summary>
    /// Serialized with XmlSerializer under the root element ALLATIAColorMap; load and getXmlOutput use
    /// a separate hand-built XML format rooted at ColorMap or ColorMapData.
    /// </summary>
    [XmlRoot("ALLATIAColorMap")]
    public class ALLATIAColorMap
    {
        /// <summary>
        /// Entries in threshold order; getMIFColorByDescription pairs index i here with index i of
        /// descriptions.
        /// </summary>
        private List<ALLATIAColorMapEntry> colorMapList = new List<ALLATIAColorMapEntry>();

        /// <summary>
        /// Annotation texts from the AnnotatedColorMap XML form; null until load reads that form or
        /// setAnnoatedDescriptions is called.
        /// </summary>
        private String[] annoatedDescirptions;
        private String[] descriptions;
        /// <summary>
        /// Chooses the output shape of getXmlOutput; once true, nothing in this class sets it back
        /// to false.
        /// </summary>
        private bool isAnnotated;
        [XmlElement("Description")]
        public String[] Descriptions
        {
            get
            {
                return descriptions;
            }
            set
            {
                // A null assignment is ignored, so the previous descriptions stay in place.
                if (value == null)
                {
                    return;
                }
                descriptions = value; 
            }
        }
                    
        #region Properties

        [XmlElement("ALLATIAColorMapEntry")]
        public ALLATIAColorMapEntry[] ColorMapEntry
        {
            // Returns a fresh array each time, so replacing elements in it does not touch the map,
            // but the entry objects inside are the ones the map holds.
            get
            {
                ALLATIAColorMapEntry[] array = new ALLATIAColorMapEntry[colorMapList.Count];
                colorMapList.CopyTo(array);
                return array;
            }
            // Replaces every current entry with those of the array, keeping their order; null
            // leaves the map unchanged.
            set
            {
                if (value == null)
                    return;
                ALLATIAColorMapEntry[] array = value;
                colorMapList.Clear();
                foreach (ALLATIAColorMapEntry o in array)
                    colorMapList.Add(o);
            }
        }

        /// <summary>
        /// Copies the list, so later changes to it are not seen, and switches getXmlOutput to the
        /// annotated form.
        /// </summary>
        public void setAnnoatedDescriptions(List<String> desc)
        {
            annoatedDescirptions = desc.ToArray();
            isAnnotated = true;
        }

        /// <summary>
        /// Returns null for a missing array or an index outside 0..Length-1 instead of throwing.
        /// </summary>
        public String getAnnoatedDescription(int i)
        {
            if ((annoatedDescirptions == null) || (i >= annoatedDescirptions.Length) || (i < 0))
                return null;
            try
            {
                return annoatedDescirptions[i];
            }
            catch
            {
            }
            return null;
        }

        public void setAnnoatedDescription(int i, String value)
        {
            // Out-of-range indices and a missing array are ignored; this never grows the array.
            if ((annoatedDescirptions == null) || (i >= annoatedDescirptions.Length) || (i < 0))
                return;
            annoatedDescirptions[i] = value;
        }

        /// <summary>
        /// Returns a copy, so editing the list does not change the stored annotations.
        /// </summary>
        public List<String> getAnnoatedDescirptions()
        {
            List<String> list = new List<String>();
            for (int i = 0; i < annoatedDescirptions.Length; i++)
                list.Add(annoatedDescirptions[i]);
            return list;
        }

        public void setDescriptions(List<String> desc)
        {
            // Copies into a new array, so later changes to the list are not seen.
            descriptions = desc.ToArray();
        }

        public String getDescription(int i)
        {
            // Same bounds rule as getAnnoatedDescription: null outside the array.
            if ((descriptions == null) || (i >= descriptions.Length) || (i < 0))
                return null;
            try
            {
                return descriptions[i];
            }
            catch
            {
            }
            return null;
        }

        public void setDescription(int i, String value)
        {
            if ((descriptions == null) || (i >= descriptions.Length) || (i < 0))
                return;
            descriptions[i] = value;
        }

        public List<String> getDescriptions()
        {
            List<String> list = new List<String>();
            for (int i = 0; i < descriptions.Length; i++)
                list.Add(descriptions[i]);
            return list;
        }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Rebuilds the entry list from XML text. The format is chosen by a plain substring test:
        /// any occurrence of AnnotatedColorMap in the text selects the annotated branch.
        /// </summary>
        public void load(string xmlStr)
        {
            // Entries are cleared before parsing, so an exception part-way through leaves only the
            // entries read so far.
            colorMapList.Clear();
            if (!xmlStr.Contains("AnnotatedColorMap"))
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, external resources referenced by the text are not fetched
                // while loading.
                doc.XmlResolver = null;
                doc.LoadXml(xmlStr);
                // Accepts either ColorMapData wrapping ColorMap, or ColorMap as the document
                // element.
                XmlElement colorMapData = doc["ColorMapData"];
                XmlElement colorMap = null;
                if (colorMapData != null)
                    colorMap = colorMapData["ColorMap"];
                else
                    colorMap = doc["ColorMap"];
                // Each child node is cast to XmlElement, so every child must be an element with
                // val, r, g, b and symbol attributes; a missing attribute or a non-element child
                // throws.
                for (int i = 0; i < colorMap.ChildNodes.Count; i++)
                {
                    XmlElement colorMapEntry = (XmlElement)(colorMap.ChildNodes[i]);
                    String valStr = colorMapEntry.Attributes["val"].Value.Trim();
                    String rStr = colorMapEntry.Attributes["r"].Value.Trim();
                    String gStr = colorMapEntry.Attributes["g"].Value.Trim();
                    String bStr = colorMapEntry.Attributes["b"].Value.Trim();
                    String symbolStr = colorMapEntry.Attributes["symbol"].Value.Trim();

                    ALLATIAColorMapEntry entry = new ALLATIAColorMapEntry();
                    // Double.Parse uses the current culture, the same culture the string
                    // concatenation in getXmlOutput uses when writing val.
                    entry.Value = Double.Parse(valStr);
                    double r = Double.Parse(rStr);
                    double g = Double.Parse(gStr);
                    double b = Double.Parse(bStr);
                    M_SymbolType symbol = M_Symbol.GetSymbol(symbolStr);
                    entry.SymbolEntry = symbol;
                    // Channels are parsed as doubles and truncated by the cast, e.g. r="200.9"
                    // becomes 200; values outside 0..255 make setColor throw.
                    entry.setColor((int)r, (int)g, (int)b);

                    colorMapList.Add(entry);
                }
            }
            else
            {
                // Only this branch sets the flag; the other branch leaves it as it was.
                isAnnotated = true;
        		XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xmlStr);
                // The annotated form must have ColorMapData as its root.
                XmlElement colorMapData = doc["ColorMapData"];
                XmlElement annotatedColorMap = colorMapData["AnnotatedColorMap"];
                // GetElementsByTagName searches all descendants, so Annotation elements at any
                // depth below AnnotatedColorMap are collected in document order.
                XmlNodeList annotationList = annotatedColorMap.GetElementsByTagName("Annotation");
                IList<String> annotationArray = new List<String>();
                foreach (XmlElement element in annotationList)
                {
                    annotationArray.Add(element.Attributes["desc"].Value.Trim());
                }
                // Replaces any earlier annotations; load never touches descriptions.
                annoatedDescirptions = annotationArray.ToArray();
                // The ColorMap element sits inside AnnotatedColorMap, after the Annotation
                // elements in the shape getXmlOutput writes.
                XmlElement colorMap = annotatedColorMap["ColorMap"];
                for (int i = 0; i < colorMap.ChildNodes.Count; i++)
                {
                    XmlElement colorMapEntry = (XmlElement)(colorMap.ChildNodes[i]);
                    String valStr = colorMapEntry.Attributes["val"].Value.Trim();
                    String rStr = colorMapEntry.Attributes["r"].Value.Trim();
                    String gStr = colorMapEntry.Attributes["g"].Value.Trim();
                    String bStr = colorMapEntry.Attributes["b"].Value.Trim();
                    String symbolStr = colorMapEntry.Attributes["symbol"].Value.Trim();

                    ALLATIAColorMapEntry entry = new ALLATIAColorMapEntry();
                    entry.Value = Double.Parse(valStr);
                    double r = Double.Parse(rStr);
                    double g = Double.Parse(gStr);
                    double b = Double.Parse(bStr);
                    M_SymbolType symbol = M_Symbol.GetSymbol(symbolStr);
                    entry.SymbolEntry = symbol;
                    entry.setColor((int)r, (int)g, (int)b);

                    colorMapList.Add(entry);
                }
            }
        }
        public int Count()
        {
            return colorMapList.Count;
        }
        public void add(ALLATIAColorMapEntry entry)
        {
            colorMapList.Add(entry);
        }
        /// <summary>
        /// Returns false instead of throwing when i is outside the list.
        /// </summary>
        public bool remove(int i)
        {
            try
            {
                colorMapList.RemoveAt(i);
                return true;
            }
            catch
            {
                return false;
            }
        }
        public ALLATIAColorMapEntry get(int i)
        {
            return colorMapList.ElementAt(i);
        }

        /// <summary>
        /// Any exception while building is swallowed and the method returns null.
        /// </summary>
        public string getXmlOutput()
        {
            if (!isAnnotated)
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    XmlElement colorMap = doc.CreateElement("ColorMap");
                    XmlAttribute attr = doc.CreateAttribute("size");
                    // The size attribute is only written; load ignores it and counts child
                    // elements instead.
                    attr.Value = "" + colorMapList.Count;
                    colorMap.Attributes.Append(attr);
                    for (int i = 0; i < colorMapList.Count; i++)
                    {
                        ALLATIAColorMapEntry colorMapEntry = colorMapList[i];
                        XmlElement colorMapEntryXML = doc.CreateElement("ColorMapEntry");
                        XmlAttribute valueAttr = doc.CreateAttribute("val");
                        valueAttr.Value = "" + colorMapEntry.Value;
                        XmlAttribute colorRAttr = doc.CreateAttribute("r");
                        // Only R, G and B are written, so alpha is dropped; load rebuilds each
                        // colour through setColor as opaque.
                        colorRAttr.Value = Convert.ToInt32(colorMapEntry.Color.R).ToString();
                        XmlAttribute colorGAttr = doc.CreateAttribute("g");
                        colorGAttr.Value = Convert.ToInt32(colorMapEntry.Color.G).ToString();
                        XmlAttribute colorBAttr = doc.CreateAttribute("b");
                        colorBAttr.Value = Convert.ToInt32(colorMapEntry.Color.B).ToString();
                        XmlAttribute symbolAttr = doc.CreateAttribute("symbol");
                        // The enum name is written, which M_Symbol.GetSymbol matches back
                        // case-insensitively on load.
                        symbolAttr.Value = "" + colorMapEntry.SymbolEntry;
                        colorMapEntryXML.Attributes.Append(valueAttr);
                        colorMapEntryXML.Attributes.Append(colorRAttr);
                        colorMapEntryXML.Attributes.Append(colorGAttr);
                        colorMapEntryXML.Attributes.Append(colorBAttr);
                        colorMapEntryXML.Attributes.Append(symbolAttr);
                        colorMap.AppendChild(colorMapEntryXML);
                    }
                    doc.AppendChild(colorMap);
                    StringWriter sw = new StringWriter();
                    XmlTextWriter xw = new XmlTextWriter(sw);
                    // WriteContentTo writes just the nodes added, so the text has no XML
                    // declaration, and the default XmlTextWriter adds no indentation.
                    doc.WriteContentTo(xw);
                    xw.Close();
                    sw.Close();
                    return sw.ToString();
                }
                catch{}
            }
            else
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    XmlElement colorMapData = doc.CreateElement("ColorMapData");
                    XmlElement annotatedColorMap = doc.CreateElement("AnnotatedColorMap");
                    XmlAttribute sizeAttr = doc.CreateAttribute("size");
                    // Here size counts annotations, not entries; the nested ColorMap carries its
                    // own size.
                    sizeAttr.Value = "" + annoatedDescirptions.Length;
                    annotatedColorMap.Attributes.Append(sizeAttr);
                    for (int i = 0; i < annoatedDescirptions.Length; i++)
                    {
                        XmlElement xmlElement = doc.CreateElement("Annotation");
                        XmlAttribute desc = doc.CreateAttribute("desc");
                        // Annotation text is trimmed on write as well as on read.
                        desc.Value = annoatedDescirptions[i].Trim();
                        xmlElement.Attributes.Append(desc);
                        annotatedColorMap.AppendChild(xmlElement);
                    }
                    XmlElement colorMap = doc.CreateElement("ColorMap");
                    XmlAttribute attr = doc.CreateAttribute("size");
                    attr.Value = "" + colorMapList.Count;
                    colorMap.Attributes.Append(attr);
                    for (int i = 0; i < colorMapList.Count; i++)
                    {
                        ALLATIAColorMapEntry colorMapEntry = colorMapList[i];
                        XmlElement colorMapEntryXML = doc.CreateElement("ColorMapEntry");
                        XmlAttribute valueAttr = doc.CreateAttribute("val");
                        valueAttr.Value = "" + colorMapEntry.Value;
                        XmlAttribute colorRAttr = doc.CreateAttribute("r");
                        colorRAttr.Value = Convert.ToInt32(colorMapEntry.Color.R).ToString();
                        XmlAttribute colorGAttr = doc.CreateAttribute("g");
                        colorGAttr.Value = Convert.ToInt32(colorMapEntry.Color.G).ToString();
                        XmlAttribute colorBAttr = doc.CreateAttribute("b");
                        colorBAttr.Value = Convert.ToInt32(colorMapEntry.Color.B).ToString();
                        XmlAttribute symbolAttr = doc.CreateAttribute("symbol");
                        symbolAttr.Value = "" + colorMapEntry.SymbolEntry;
                        colorMapEntryXML.Attributes.Append(valueAttr);
                        colorMapEntryXML.Attributes.Append(colorRAttr);
                        colorMapEntryXML.Attributes.Append(colorGAttr);
                        colorMapEntryXML.Attributes.Append(colorBAttr);
                        colorMapEntryXML.Attributes.Append(symbolAttr);
                        colorMap.AppendChild(colorMapEntryXML);
                    }
                    annotatedColorMap.AppendChild(colorMap);
                    colorMapData.AppendChild(annotatedColorMap);
                    doc.AppendChild(colorMapData);
                    StringWriter sw = new StringWriter();
                    XmlTextWriter xw = new XmlTextWriter(sw);
                    doc.WriteContentTo(xw);
                    xw.Close();
                    sw.Close();
                    return sw.ToString();
                }
                catch{}
            }
            // Reached only when building the document threw.
            return null;
        }

        public void ClearColorMap()
        {
            colorMapList.Clear();
        }

        public void ResetColors()
        {
            // On an empty map this passes end = -1, so nothing is updated.
            ResetColors(0, colorMapList.Count - 1);
        }

        /// <summary>
        /// Hands the generator the colours of the whole map, then copies back only indices
        /// begin..end inclusive, so entries outside that range keep their colours; begin above end
        /// changes nothing.
        /// </summary>
        public void ResetColors(int begin, int end)
        {
            int[] colors = GetColorsArray();
            ColorGenerator.GenerateColors(colors, 0, colors.Length, ColorGenerator.ColorGenerationType.Original);
            UpdateColors(colors, begin, end);
        }

        /// <summary>
        /// Appends default entries until Count reaches targetCount and recolours only the new ones.
        /// Example: 2 entries and targetCount 5 add 3 entries and reset indices 2..4. When
        /// targetCount is not above Count, nothing is added and ResetColors gets begin above end,
        /// so nothing changes.
        /// </summary>
        public void ExtendIfNeeded(int targetCount)
        {
            int count = Count();
            int length = targetCount - count;
            for (int i = 0; i < length; i++)
            {
                ALLATIAColorMapEntry entry = new ALLATIAColorMapEntry();
                add(entry);
            }
            ResetColors(count, targetCount-1);
        }

        public static ALLATIAColorMap GetDefaultColorMap(int count)
        {
            // New entries start with Value 0, the SOLID symbol and colours from ResetColors.
            ALLATIAColorMap colorMap = new ALLATIAColorMap();
            colorMap.ExtendIfNeeded(count);
            return colorMap;
        }

        /// <summary>
        /// One value per entry in stored order, duplicates kept.
        /// </summary>
        public List<double> GetThresholds()
        {
            List<double> thresholds = new List<double>();
            for (int i = 0; i < colorMapList.Count; ++i)
                thresholds.Add(colorMapList[i].Value);
            return thresholds;
        }

        #endregion Public Methods

        #region Private Methods

        private int[] GetColorsArray()
        {
            List<Int32> listColors = new List<Int32>();
            for (int i = 0; i < colorMapList.Count; ++i)
            {
                // Packed ARGB values, the same form UpdateColors writes back through the Argb
                // setter, which forces alpha to 255.
                listColors.Add(colorMapList[i].Argb);
            }
            return listColors.ToArray();
        }

        /// <summary>
        /// end is inclusive; every index from begin to end must lie within both the list and
        /// colors.
        /// </summary>
        private void UpdateColors(int[] colors, int begin, int end)
        {
            for (int i = begin; i <= end; ++i)
            {
                colorMapList[i].Argb = colors[i];
            }
        }

        /// <summary>
        /// The list's direction is judged from its first and last values. Descending (first &gt;=
        /// last): first entry with x &gt;= Value, e.g. values 10,5,0 and x=7 give entry 1.
        /// Ascending: first entry with x &lt;= Value, e.g. 0,5,10 and x=7 give the last entry. The
        /// last entry is never tested and is the fallback; an empty map gives Purple.
        /// </summary>
        public System.Drawing.Color GetClosestColor(double x)
        {
            int lastIndex = colorMapList.Count - 1;
            if (lastIndex < 0)
                return System.Drawing.Color.Purple;
            else if (colorMapList[0].Value >= colorMapList[lastIndex].Value)
            {
                for (int i = 0; i < lastIndex; ++i)
                {
                    if (x >= colorMapList[i].Value)
                        return colorMapList[i].Color;
                }
                return colorMapList[lastIndex].Color;
            }
            else
            {
                for (int i = 0; i < lastIndex; ++i)
                {
                    if (x <= colorMapList[i].Value)
                        return colorMapList[i].Color;
                }
                return colorMapList[lastIndex].Color;
            }
        }

        /// <summary>
        /// Scans from the front for the first Value at or below X. When the last two values are
        /// equal, or there are fewer than two entries, the last entry is left out of the scan and
        /// only catches X below its Value. Example: values 30,20,20 and X=25 give entry 1, X=5
        /// gives entry 2; values 30,20,10 and X=5 match nothing and give Blue.
        /// </summary>
        public System.Drawing.Color GetMIFColorForValue(double X)
        {
            bool last_exclusive = true;
            if (Count() > 1)
            {
                double last_val = colorMapList[Count() - 1].Value;
                double second_to_last_val = colorMapList[Count() - 2].Value;
                if (last_val != second_to_last_val)
                    last_exclusive = false;
            }
            int end = last_exclusive ? Count() - 1 : Count();
            for (int i = 0; i < end; i++)
            {
                if (X >= colorMapList[i].Value )
                {
                    return colorMapList[i].Color;
                }
            }
            if (last_exclusive && colorMapList.Count - 1 >= 0 && X < colorMapList[colorMapList.Count - 1].Value)
            {
                return colorMapList[colorMapList.Count - 1].Color;
            }
            return System.Drawing.Color.Blue;
        }

        /// <summary>
        /// Same selection as GetMIFColorForValue, but returns the colour packed as R*65536 + G*256
        /// + B, e.g. R=1, G=2, B=3 gives 66051; when nothing matches it returns 123.
        /// </summary>
        public int getMIFColorForValue(double X)
        {
            bool last_exclusive = true;
            if (Count() > 1)
            {
                double last_val = colorMapList[Count()-1].Value;
                double second_to_last_val = colorMapList[Count()-2].Value;
                if (last_val != second_to_last_val)
                    last_exclusive = false;
            }
            int end = last_exclusive ? Count() - 1 : Count();
            for (int i = 0; i < end; i++)
            {
                if (X >= colorMapList[i].Value )
                {
                    System.Drawing.Color color = colorMapList[i].Color;
                    return color.B + 256 * (color.G + 256 * color.R);
                }
            }
            if (last_exclusive && colorMapList.Count - 1 >= 0 && X < colorMapList[colorMapList.Count - 1].Value)
            {
                System.Drawing.Color color = colorMapList[colorMapList.Count - 1].Color;
                return color.B + 256 * (color.G + 256 * color.R);
            }
            return 123;
        }

        /// <summary>
        /// Black for any index outside 0..Count-1.
        /// </summary>
        public System.Drawing.Color GetMIFColorByIndex(int index)
        {
            if (index < Count() && index >= 0)
            {
                return colorMapList[index].Color;
            }
            return System.Drawing.Color.Black;
        }

        /// <summary>
        /// Packed the same way as getMIFColorForValue; 124 for an index outside 0..Count-1.
        /// </summary>
        public int getMIFColorByIndex(int j)
        {
            if (j < Count() && j >= 0)
            {
                System.Drawing.Color color = colorMapList[j].Color;
                return color.B + 256 * (color.G + 256 * color.R);
            }
            return 124;
        }

        //This method takes text description for a category number and returns a
        //color (in RGB) corresponding to this description
        public int getMIFColorByDescription(string txid)
        {
            // Only indices of the entry list are tried; the first exact, case-sensitive match wins
            // and its colour is packed as R*65536 + G*256 + B, otherwise 124.
            for (int i = 0; i < Count(); i++)
            {
                if (txid == getDescription(i))
                {
                    System.Drawing.Color color = colorMapList[i].Color;
                    return color.B + 256 * (color.G + 256 * color.R);
                }
                
            }
            return 124;
        }
        #endregion Private Methods

    }
}
