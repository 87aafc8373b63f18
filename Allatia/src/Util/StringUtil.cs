using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ALLATIA.Util
{
    public class StringUtil
    {
        public static int StringCaseCmp(string lhs, string rhs)
        {
            // Case-insensitive comparison using the current culture. A null sorts before any
            // string, and two nulls compare equal.
            return String.Compare(lhs, rhs, true);
        }

        public static bool StringCaseEqual(string lhs, string rhs)
        {
            return StringCaseCmp(lhs, rhs) == 0;
        }

        public static bool StringCaseNotEqual(string lhs, string rhs)
        {
            return !(StringCaseCmp(lhs, rhs) == 0);
        }

        /// <summary>
        /// trimChars is a set, not a suffix. RightTrim("abcba", "ab") returns "abc".
        /// </summary>
        public static string RightTrim(string s, string trimChars)
        {
            char[] TrimArray = trimChars.ToCharArray();
            s = s.TrimEnd(TrimArray);
            return s;
        }

        public static string RightTrim(string s)
        {
            return RightTrim(s, ' ');
        }

        public static string RightTrim(string s, char trimChar)
        {
            char[] TrimArray = { trimChar };
            s = s.TrimEnd(TrimArray);
            return s;
        }

        public static string LeftTrim(string s)
        {
            return LeftTrim(s, ' ');
        }

        public static string LeftTrim(string s, char trimChar)
        {
            char[] TrimArray = { trimChar };
            s = s.TrimStart(TrimArray);
            return s;
        }

        /// <summary>
        /// Determines if string contains only alpha-type 
        /// characters.
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static bool IsAlpha(string input)
        {

            if (String.IsNullOrEmpty(input))
            {
                return false;
            }

            foreach (char c in input)
            {
                if (!char.IsLetter(c))
                    return false;
            }

            return true;

        }

        public static bool IsNumeric(string input)
        {

            if (String.IsNullOrEmpty(input))
            {
                return false;
            }

            foreach (char c in input)
            {
                // char.IsNumber also accepts other Unicode numerics such as '½' and superscripts.
                // Signs and decimal points fail, so "-1" and "1.5" return false.
                if (!char.IsNumber(c))
                    return false;
            }

            return true;

        }

        private static bool IsAlphaNumeric(string input)
        {

            if (String.IsNullOrEmpty(input))
            {
                return false;
            }

            foreach (char c in input)
            {
                if (!(char.IsLetter(c) || char.IsNumber(c)))
                    return false;
            }

            return true;

        }


        public static string SpaceTheCamelCase(string s)
        {
            // "SpaceTheCamelCase" becomes "Space The Camel Case". \B prevents a space before the
            // first letter.
            return Regex.Replace(s, "(\\B[A-Z]+?(?=[A-Z][^A-Z])|\\B[A-Z]+?(?=[^A-Z]))", " $1");
        }

        public static string ObjectArrayToString(object[] objs)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < objs.Length; i++)
            {
                // A null element concatenates as empty, so {1, null, "a"} gives "1, , a". An empty
                // array gives "", and a null array throws.
                sb.Append(objs[i] + ", ");
            }
            if (sb.Length >= 2)
                sb.Remove(sb.Length - 2, 2);
            return sb.ToString();
        }

        #region Version 7.7.7 Radio Params - RFname validation

        public enum RFType { SITE, CPE, SECTOR };


        //NOTE: if this changes, then update the _MvDB valid chars in SQLDataType.cs
        public static string GetValidSiteIDChars()
        {
            // NOTE THE FIRST CHAR IS A SPACE
            return " !\"#$%&'()*+,-./0123456789:;<=>?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\\]^_`abcdefghijklmnopqrstuvwxyz{|}~ÀÁÂÃÄÅÆÇÈÉÊËÌÍÎÏÐÑÒÓÔÕÖØÙÚÛÜÝÞßàáâãäåæçèéêëìíîïðñòóôõöùúûüýþÿ£¥\u00AD¡";
        }

        //NOTE: if this changes, then update the _MvDB valid chars in SQLDataType.cs
        public static string GetValidSectorIDChars()
        {
            // NOTE THE FIRST CHAR IS A EXCLAMATION MARK
            return "!#$%&'()+,-.0123456789;=@ABCDEFGHIJKLMNOPQRSTUVWXYZ[]^_`abcdefghijklmnopqrstuvwxyz{}~ÀÁÂÃÄÅÆÇÈÉÊËÌÍÎÏÐÑÒÓÔÕÖØÙÚÛÜÝÞßàáâãäåæçèéêëìíîïðñòóôõöùúûüýþÿ£¥\u00AD¡";
        }

        //NOTE: if this changes, then update the _MvDB valid chars in SQLDataType.cs
        public static string GetValidCpeIDChars()
        {
            // NOTE THE FIRST CHAR IS A EXCLAMATION MARK - there is no SPACE char!
            return "!#$%&'()+-.0123456789;=@ABCDEFGHIJKLMNOPQRSTUVWXYZ[]^_`abcdefghijklmnopqrstuvwxyz{}~ÀÁÂÃÄÅÆÇÈÉÊËÌÍÎÏÐÑÒÓÔÕÖØÙÚÛÜÝÞßàáâãäåæçèéêëìíîïðñòóôõöùúûüýþÿ£¥\u00AD¡";
        }


        // NOTE: if this changes, then update the _MvDB valid chars in SQLDataType.cs
        public static string MakeValidRFSystemName(string s, RFType rfType)
        {
            // Trimmed before validation, so outer whitespace is removed for every type, and a null
            // s throws. Each invalid character becomes '_' one for one, keeping the length: "A,B
            // C" as CPE gives "A_B_C" but stays unchanged as SITE.
            s = s.Trim();
            string newS = s;
            bool bModified = false;

            // Any type other than SECTOR or SITE uses the CPE set.
            string valids = rfType == StringUtil.RFType.SECTOR ? GetValidSectorIDChars() :
                rfType == StringUtil.RFType.SITE ? GetValidSiteIDChars() : GetValidCpeIDChars();

            for (int i = 0; i < s.Length; i++)
            {
                // '-' and '_' are accepted for every type, whatever the set contains.
                if (!valids.Contains(newS[i].ToString()) && newS[i] != '-' && newS[i] != '_')
                {
                    bModified = true;
                    newS = newS.Remove(i, 1);
                    newS = newS.Insert(i, "_");
                }
            }
            if (!bModified)
                return s;

            s = newS;
            return s;
        }
        #endregion

    }
}
