/*
 * Holds one CPE ID inside a group and gives it null-safe comparison operators that CPEGroup uses
 * for sorting. Equality uses StringUtil.StringCaseEqual, and ordering uses String.CompareTo on ID.
 */
using System;

namespace ALLATIA.Core.CPE.Group
{
	public class CPEGroupInfo
	{
		public string ID { get { return m_ID; } set { m_ID = value; } }
		string m_ID = "";
		
		public CPEGroupInfo()
		{
		}
		
		public CPEGroupInfo(string ID)
		{
			m_ID = ID;
		}
		
		
		#region operators

		
		public static bool operator ==(CPEGroupInfo lhs, CPEGroupInfo rhs)
		{
			// Casting to object makes the null tests reference comparisons; using == on
			// CPEGroupInfo here would call this operator again and recurse without end.
			object lhsObj = (object)lhs;
			object rhsObj = (object)rhs;

			if(lhsObj == null && rhsObj == null)
				return true;

			if(lhsObj == null && rhsObj != null || lhsObj != null && rhsObj == null)
				return false;

			return (ALLATIA.Util.StringUtil.StringCaseEqual(lhs.ID, rhs.ID));
		}
		

		
		public static bool operator !=(CPEGroupInfo lhs, CPEGroupInfo rhs)
		{
			object lhsObj = (object)lhs;
			object rhsObj = (object)rhs;

			if(lhsObj == null && rhsObj == null)
				return false;

			if(lhsObj == null && rhsObj != null || lhsObj != null && rhsObj == null)
				return true;

			return (ALLATIA.Util.StringUtil.StringCaseEqual(lhs.ID, rhs.ID) == false);
		}
		
		
		/// <summary>
		/// A null operand sorts before any entry: null &lt; x is true, while x &lt; null and null
		/// &lt; null are false.
		/// </summary>
		public static bool operator <(CPEGroupInfo lhs, CPEGroupInfo rhs)
		{
			object lhsObj = (object)lhs;
			object rhsObj = (object)rhs;

			if(lhsObj == null && rhsObj == null || lhsObj != null && rhsObj == null)
				return false;

			if(lhsObj == null && rhsObj != null)
				return true;

			// CompareTo is culture-sensitive, so "a" < "B" is true.
			return (lhs.ID.CompareTo(rhs.ID) < 0);
		}
		
		
		public static bool operator >(CPEGroupInfo lhs, CPEGroupInfo rhs)
		{
			object lhsObj = (object)lhs;
			object rhsObj = (object)rhs;

			if(lhsObj == null && rhsObj == null || lhsObj == null && rhsObj != null)
				return false;

			if(lhsObj != null && rhsObj == null)
				return true;
			
			return (lhs.ID.CompareTo(rhs.ID) > 0);
		}
		#endregion operators
	}
}
