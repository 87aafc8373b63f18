/*
 * Holds one optimization cost; setting it flags the object as updated, and the constructor fixes
 * the XML element name that GetXmlName returns.
 */
using System;
using System.Windows.Forms;

namespace ALLATIA.Core.Tx
{
	/// <summary>
	/// Optimization Data.
	/// </summary>
	public class OptimizationData : ALLATIABaseObject
	{
		private double m_cost = 0.0;

		#region Properties

		public double Cost
		{
			get
			{
				return this.m_cost;
			}
			set
			{
				this.m_cost = value;
				// The flag is set on every assignment, even when the new value equals the old one.
				ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
			}
		}
		#endregion Properties
		/// <summary>
		/// Constructor
		/// </summary>
		public OptimizationData()
		{
			m_XMLName = "OptimizationData";

		}

		public String GetXmlName()
		{
			return base.m_XMLName;
		}
	}
}
