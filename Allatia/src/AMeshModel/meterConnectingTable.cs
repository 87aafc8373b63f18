using System;
using System.Collections.Generic;

namespace AMeshModel
{
	public class meterConnectingTable : IComparable<meterConnectingTable>
	{
		public int id;
		public int theMeterType;
		public List<MeterHopBars> mhb = new List<MeterHopBars>();
		public int indexChainList = -1;

		public meterConnectingTable(int ID)
		{
			id = ID;
		}

		public int getCount() { return mhb.Count; }

		/// <summary>
		/// -1 means not yet placed, -99 means failed, and a positive value is a chain index.
		/// </summary>
		public bool NotAlreadyChainedAndNotEmpty() { return indexChainList == -1 && mhb.Count > 0; }
		public bool IsFailed() { return indexChainList == -99; }
		public bool IsOnAChain() {return indexChainList > 0;}
		public bool WorthTrying() { return indexChainList != -99 && mhb.Count > 0; }

		/// <summary>
		/// An empty table sorts first, and two empty tables compare equal. Otherwise the deeper first
		/// entry sorts first, and on equal hop the weaker bars sort first.
		/// </summary>
		public int CompareTo(meterConnectingTable mct)
		{
			if (mhb.Count == 0) return mct.mhb.Count == 0 ? 0 : -1;
			if (mct.mhb.Count == 0) return 1;

			MeterHopBars m1 = mhb[0];
			MeterHopBars m2 = mct.mhb[0];
			if (m1.hop < m2.hop) return 1;
			if (m1.hop > m2.hop) return -1;
			if (m1.bars < m2.bars) return -1;
			if (m1.bars > m2.bars) return 1;
			return 0;

		}
	}
}
