/*
 * A chain collects meter IDs in order, and SetupSimple then reverses them and fills parent indices
 * and hop values. Those two lists must cover every meter before getAllEdges, getMaxHop or
 * getHopDepth run. The static limits are shared by all chains.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AMeshModel
{
	public class simpleMeterChain
	{
		public static int last_joined_meter = -1;
		public static int maxSideways = 4;
		public static int maxMeterCapacity = 10;
		public static int maxRepeaterCapacity = 100;

		public int RepeaterChainSize;
		public int listID;
		public int SidewaysCount;
		public int partialAssignment;

		public List<int> meterIDS = new List<int>(); // the last is the parent
		public List<short> parentIndices = new List<short>();
		public List<short> hopValues = new List<short>();

		internal simpleMeterChain(int id)
		{
			listID = id;
		}

		internal simpleMeterChain(simpleMeterChain rhs)
		{
			meterIDS = new List<int>(rhs.meterIDS);
			listID = rhs.listID;
		}

		/// <summary>
		/// GetRange throws if maxCount exceeds any source list's count.
		/// </summary>
		internal simpleMeterChain(simpleMeterChain rhs, int maxCount)
		{
			meterIDS = new List<int>(rhs.meterIDS.GetRange(0, maxCount));
			parentIndices = new List<short>(rhs.parentIndices.GetRange(0, maxCount));
			hopValues = new List<short>(rhs.hopValues.GetRange(0, maxCount));
			listID = rhs.listID;
		}


		public int meterCount() { return meterIDS.Count; }

		/// <summary>
		/// Post-increment: with maxSideways 4, the first four calls return true and the fifth and
		/// later return false while the count keeps rising.
		/// </summary>
		public bool AddAnotherBigHop() // returns false if time to break off new chain
		{
			return SidewaysCount++ < maxSideways;
		}

		/// <summary>
		/// Index 0 is skipped because its parent is -1. The hop is stored as the raw short power,
		/// so a hop of 3 reads back from getPower as 0.03.
		/// </summary>
		public List<Edgez> getAllEdges()
		{
			List<Edgez> eList = new List<Edgez>();
			for (int i = 1; i < meterCount(); i++)
				eList.Add(new Edgez(meterIDS[i], meterIDS[parentIndices[i]], hopValues[i], false));
			return eList;
		}


		public bool addMeter(int id, int maxChain)
		{
			if (meterCount() < maxChain)
			{
				meterIDS.Add(id);
				return true;
			}
			return false;
		}

		public string ToString()
		{
			return "count" + meterCount().ToString() + " list" + listID.ToString() + (HasBaseRepeaters ? "hase base" : "no base");
		}

		public bool HasBaseRepeaters;

		/// <summary>
		/// Appended A,B,C becomes C,B,A with hops 0,1,2 and parents -1,0,1. A second call would
		/// reverse again and append another set of entries.
		/// </summary>
		public void SetupSimple()
		{
			meterIDS.Reverse( ); // the last meter is the root node, so the first is the most distant
			for( int i = 0 ; i < meterIDS.Count ; i ++)
			{
				parentIndices.Add((short)(i - 1));
				hopValues.Add((short)i);
			}
		}

		/// <summary>
		/// Repeater capacity applies only when the joined meter is among the first
		/// RepeaterChainSize IDs.
		/// </summary>
		internal int GetChainCapacityOld(int JoinedMeter)
		{
			if (RepeaterChainSize == 0) return maxMeterCapacity;
			for (int i = 0; i < RepeaterChainSize; i++)
				if (meterIDS[i] == JoinedMeter)
					return maxRepeaterCapacity;

			return maxMeterCapacity;
		}

		/// <summary>
		/// An empty chain yields 0.
		/// </summary>
		internal int getMaxHop()
		{
			short max = 0;
			for (int i = 0; i < meterIDS.Count; i++)
				max = Math.Max(max, hopValues[i]);
			return max;
		}

		/// <summary>
		/// Returns -1 when the meter is not on the chain.
		/// </summary>
		internal int getHopDepth(int joinedMeter)
		{
			for (int i = 0; i < meterIDS.Count; i++)
				if (meterIDS[i] == joinedMeter) return hopValues[i];
			return -1;

		}

		internal bool addMeterUnique(int id)
		{
			if (meterIDS.Contains(id)) return false;
			meterIDS.Add(id);
			return true;
		}
	}
}
