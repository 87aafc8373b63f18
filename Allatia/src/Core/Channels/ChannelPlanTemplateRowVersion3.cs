/*
 * Represents one row of a channel plan template, with a typed property per column and column
 * metadata built by reflection in the constructor. Every public property except Version becomes a
 * column. Its name, type, and get and set accessors go into parallel lists at the same index.
 * Public static fields named "min" or "max" followed by the column name supply its limits, and a
 * display label is made from the name. SetValue, GetValue and GetTypeFromColName look a column up
 * by case-insensitive name and use that shared index. Each new instance repeats all of this
 * reflection work.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;

namespace ALLATIA.Core.Channels
{
    /// <summary>
    /// This is the data that we think we need for the Channel Plan Template Version of 20130710.
    /// </summary>
    public class ChannelPlanTemplateRowVersion3 : IChannelPlanTemplateRow
    {
        /// <summary>
        /// Limits are matched by name in the constructor: "min" or "max" followed by a property
        /// name, compared without case. For example, minChannelNumber becomes ChannelNumber's lower
        /// bound. Renaming either side turns that limit into null.
        /// </summary>
        public const int minChannelNumber = -9999;
        public const int maxChannelNumber = 9999;
        public const double minCenterFrequency = 30.0;
		public const double maxCenterFrequency = 100000.0;

        public const double minNominalBandwidth = 0.001;
        public const double maxNominalBandwidth = 999.9;

        public const int minTxPSDCode = 0;
        public const int maxTxPSDCode = 999999;

        public const int minRxPSDCode = 0;
        public const int maxRxPSDCode = 999999;

        public const double minDataRate = 1.0;
        public const double maxDataRate = 500000.0;

        public const double minCINRatio = -40.0;
        public const double maxCINRatio = 40.0;

        public const int minPairedUplink = -9999;
        public const int maxPairedUplink = 9999;

        /// <summary>
        /// Notes has no matching min field, so its lower limit is null and its upper limit is 50.
        /// </summary>
        public const int maxNotes = 50;

        /// <summary>
        /// The same letters as the keys of channelUseMap, in enum order.
        /// BroadcastChannelExcludeFromSearches has no letter in either.
        /// </summary>
        public char[] channelChars = { 'D', 'U', 'T', 'M' };
        public enum ChannelUseEnum { DOWNLINK, UPLINK, DOWNLINK_AND_UPLINK, MULTIPLE_ACCESS, BroadcastChannelExcludeFromSearches };

        /// <summary>
        /// Has only a getter and is left out of the column lists, which keeps the accessor lists in
        /// step with the column names.
        /// </summary>
        public int Version
        {
            get
            {
                return 3;
            }
        }

        private int m_ChannelNumber = -1;
        public int ChannelNumber
        {
            get
            {
                return m_ChannelNumber;
            }
            set
            {
                m_ChannelNumber = value;
            }
        }

        private ChannelUseEnum m_ChannelUse = ChannelUseEnum.DOWNLINK;
        public ChannelUseEnum ChannelUse
        {
            get
            {
                return m_ChannelUse;
            }
            set
            {
                m_ChannelUse = value;
            }
        }

        private double m_CenterFrequency;
        public double CenterFrequency
        {
            get
            {
                return m_CenterFrequency;
            }
            set
            {
                m_CenterFrequency = value;
            }
        }


        private double m_NominalBandwidth;
        public double NominalBandwidth
        {
            get
            {
                return m_NominalBandwidth;
            }
            set
            {
                m_NominalBandwidth = value;
            }
        }


        private int m_TxPSDCode = 0;
        public int TxPSDCode
        {
            get
            {
                return m_TxPSDCode;
            }
            set
            {
                m_TxPSDCode = value;
            }
        }

        private int m_RxPSDCode = 0;
        public int RxPSDCode
        {
            get
            {
                return m_RxPSDCode;
            }
            set
            {
                m_RxPSDCode = value;
            }
        }



        private double m_DataRate;
        public double DataRate
        {
            get
            {
                return m_DataRate;
            }
            set
            {
                m_DataRate = value;
            }
        }



        private double m_CINRatio;
        public double CINRatio
        {
            get
            {
                return m_CINRatio;
            }
            set
            {
                m_CINRatio = value;
            }
        }




        private int m_PairedUplink;
        public int PairedUplink
        {
            get
            {
                return m_PairedUplink;
            }
            set
            {
                m_PairedUplink = value;
            }
        }



        string m_Notes = "";
        public string Notes
        {
            get
            {
                return m_Notes;
            }
            set
            {
                m_Notes = value;
            }
        }

        //define all the property types to help us with dynamic method invokation
        public Dictionary<string, ChannelPlanTemplateRowVersion3.ChannelUseEnum> channelUseMap =
        new Dictionary<string, ChannelPlanTemplateRowVersion3.ChannelUseEnum>();
        /// <summary>
        /// The constructor fills these five lists with one entry per column, at matching positions.
        /// </summary>
        public List<string> columnNameList = new List<string>();
        public List<Type> columnTypeList = new List<Type>();
        public List<string> columnTextList = new List<string>();
        public List<object> columnMinList = new List<object>();
        public List<object> columnMaxList = new List<object>();



        /// <summary>
        /// Matched to columnNameList by position. This holds only because every column property has
        /// both a get and a set accessor, so exactly one of each is added per column. A column
        /// property with a single accessor would shift every later entry.
        /// </summary>
        List<MethodInfo> allSetAccessorList = new List<MethodInfo>();
        List<MethodInfo> allGetAccessorList = new List<MethodInfo>();

        public ChannelPlanTemplateRowVersion3()
        {

            channelUseMap.Add("D", ChannelPlanTemplateRowVersion3.ChannelUseEnum.DOWNLINK);
            channelUseMap.Add("U", ChannelPlanTemplateRowVersion3.ChannelUseEnum.UPLINK);
            channelUseMap.Add("T", ChannelPlanTemplateRowVersion3.ChannelUseEnum.DOWNLINK_AND_UPLINK);
            channelUseMap.Add("M", ChannelPlanTemplateRowVersion3.ChannelUseEnum.MULTIPLE_ACCESS);

            // Looked up by its full name string. If the class or namespace is renamed,
            // Type.GetType returns null and the next line fails.
            Type CPV3 = Type.GetType("ALLATIA.Core.Channels.ChannelPlanTemplateRowVersion3");
            PropertyInfo[] propInfoArray = CPV3.GetProperties();

            //get column names and types
            foreach (PropertyInfo p in propInfoArray)
            {
                if (!p.Name.Equals("Version"))
                {
                    columnNameList.Add(p.Name);
                    columnTypeList.Add(p.PropertyType);

                    // Accessors are sorted into the two lists by their set_ or get_ prefix.
                    MethodInfo[] methods = p.GetAccessors();
                    foreach (MethodInfo met in methods)
                    {
                        if (met.Name.StartsWith("set_"))
                        {
                            allSetAccessorList.Add(met);
                        }
                        else if (met.Name.StartsWith("get_"))
                        {
                            allGetAccessorList.Add(met);
                        }
                    }
                }
            }


            {
                //get column min and max values
                FieldInfo[] minMaxFieldArray = CPV3.GetFields(BindingFlags.Static | BindingFlags.Public);
                // For each column, the last matching field wins, and a column with no match gets
                // null. ChannelUse, for example, has neither limit.
                foreach (string p in columnNameList)
                {
                    object minValue = null;
                    object maxValue = null;
                    foreach (FieldInfo f in minMaxFieldArray)
                    {
                        string minMaxText = f.Name.ToLower();
                        // Substring(3) drops the "min" or "max" prefix before comparing. Instance
                        // fields such as channelChars are not searched, because only public static
                        // fields were requested.
                        if (minMaxText.StartsWith("min") && minMaxText.Substring(3).Equals(p.ToLower()) ) 
                        {
                            minValue = f.GetValue(null);
                        }
                        else if (minMaxText.StartsWith("max") && minMaxText.Substring(3).Equals(p.ToLower()))
                        {
                            maxValue = f.GetValue(null);
                        }
                    }
                    columnMinList.Add(minValue);
                    columnMaxList.Add(maxValue);
                }
            }


            {
                //get nice text for column names
                foreach (string propName in columnNameList)
                {
                    string columnText = "";
                    // CINRatio gets a fixed label. Other names are split before each capital by
                    // ChannelPlanTemplateUtilities.UpSpaceSplit and the leading space removed, so
                    // "CenterFrequency" becomes "Center Frequency" and "TxPSDCode" becomes "Tx P S
                    // D Code".
                    if (propName.Equals("CINRatio"))
                    {
                        columnText = "Required C/(I+N) Ratio";
                    }
                    else
                    {
                        columnText = Regex.Replace(propName, "[A-Z]", ChannelPlanTemplateUtilities.UpSpaceSplit);
                        if (columnText.StartsWith(" "))
                        {
                            columnText = columnText.Substring(1);
                        }
                    }
                    columnTextList.Add(columnText);
                }
            }




        }

        #region routines to help using this class
        /// <summary>
        /// Returns the list itself, not a copy, so a caller that changes it changes this row's
        /// columns and their alignment with the other lists.
        /// </summary>
        public List<string> GetColumnNames()
        {
            return columnNameList;
        }

        /// <summary>
        /// A colPosition outside the list makes the list indexer throw ArgumentOutOfRangeException.
        /// </summary>
        public string GetColumnName(int colPosition)
        {
            return columnNameList[colPosition];
        }

        /// <summary>
        /// A case-insensitive linear search that returns -1 when nothing matches. SetValue and
        /// GetValue treat -1 as "do nothing".
        /// </summary>
        int FindPosOfColName(string colName)
        {
            for (int i = 0; i < columnNameList.Count; i++)
            {
                if (columnNameList[i].ToLower().Equals(colName.ToLower()))
                {
                    return i;
                }
            }
            return -1;
        }



        /// <summary>
        /// given the colname this returns the type
        /// returns "string", "int", "double", or "channeluseenum"
        /// if col name not found then return null
        /// </summary>
        /// <param name="colName"></param>
        /// <returns></returns>
        public string GetTypeFromColName(string colName)
        {
            string retType = null;

            int colIndex = FindPosOfColName(colName);
            if (colIndex > -1)
            {
                // The tests run on the lower-cased full type name, in this order: System.Int32
                // gives "int", System.String gives "string", System.Double gives "double", and the
                // nested enum's name ends in "channeluseenum". Any type name containing "int" is
                // caught by the first test, and any type matching none of the tests leaves null.
                if (columnTypeList[colIndex].ToString().ToLower().Contains("int"))
                {
                    retType = "int";
                }
                else if (columnTypeList[colIndex].ToString().ToLower().Contains("string"))
                {
                    retType = "string";
                }
                else if (columnTypeList[colIndex].ToString().ToLower().Contains("double"))
                {
                    retType = "double";
                }
                else if (columnTypeList[colIndex].ToString().ToLower().Contains("channeluseenum"))
                {
                    retType = "channeluseenum";
                }
            }
            return retType;
        }

        /// <summary>
        /// Given the ChannelUseEnum returns the character that is used for it
        /// if no match found then returns null
        /// </summary>
        /// <param name="channelUse"></param>
        /// <returns></returns>
        public string GetChannelUseFromEnum(ChannelUseEnum channelUse)
        {
            // A reverse lookup: scans channelUseMap for the first key holding channelUse.
            // BroadcastChannelExcludeFromSearches has no key, so it yields null.
            string maybeChannelUse = null;
            if (channelUseMap.ContainsValue(channelUse))
            {
                foreach (string c in channelUseMap.Keys)
                {
                    ChannelUseEnum val = channelUseMap[c];
                    if (val == channelUse)
                    {
                        maybeChannelUse = c;
                        break;
                    }
                }
            }
            return maybeChannelUse;
        }

        /// <summary>
        /// use reflection to set the value of the column name colName
        /// </summary>
        /// <param name="colName"></param>
        /// <param name="value"></param>
        public void SetValue(string colName, object value)
        {
            // Unknown names do nothing, and no check against columnMinList or columnMaxList
            // happens here. The value goes to the set accessor through MethodInfo.Invoke, so it
            // should already match the type GetTypeFromColName reports for that column.
            int position = FindPosOfColName(colName);
            if (position > -1)
            {
                object[] paramArray = new object[1];
                paramArray[0] = value;
                allSetAccessorList[position].Invoke(this, paramArray);
            }
        }

        /// <summary>
        /// use reflection to get the value of the column name colName
        /// </summary>
        /// <param name="colName"></param>
        public object GetValue(string colName)
        {
            object retVal = null;
            int position = FindPosOfColName(colName);
            if (position > -1)
            {
                // Getters take no arguments, so an empty array is passed. Value-type results come
                // back boxed, and unknown names give null.
                object[] paramArray = new object[0];
                retVal = allGetAccessorList[position].Invoke(this, paramArray);
            }
            return retVal;
        }

        #endregion routines to help using this class
    }
}
