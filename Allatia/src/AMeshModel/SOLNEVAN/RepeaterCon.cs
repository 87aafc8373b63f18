using System;
using System.Collections.Generic;

namespace AMeshModel.SOLNEVAN
{
	/// <summary>
	/// Represents one connection between a client and a repeater. Includes cost function and link margin for ranking.
	/// </summary>
	internal class RepeaterCon
	{
		/// <summary>
		/// If true, this was immediate load, else inferred.
		/// </summary>
		internal bool immediateLoad;
		/// <summary>
		/// ID of the host this load satisfier is on
		/// </summary>
		internal int uroID;
		/// <summary>
		/// ID of repeater that is the source of this satisfaction. -1 if none (full satisfaction)
		/// </summary>
		internal int repID;
		/// <summary>
		/// ID of the server that is the sink of this connection
		/// </summary>
		internal int serverID;
		/// <summary>
		/// number of wireless hops between this load and its associated server. Lower is better
		/// </summary>
		internal int hopLevel;
		/// <summary>
		///  Margin -- the worst link along the path (recursive MIN margin values)
		/// </summary>
		internal double margin;
		/// <summary>
		/// Construct with a number of settings. Not minimum, but merely what I found convenient for a given piece of the 
		/// code. full set constructor.
		/// </summary>
		/// <param name="ui">ID of the uro this load satisfier is on</param>
		/// <param name="rID">ID of repeater that is the source of this satisfaction. -1 if none (full satisfaction)</param>
		/// <param name="srv">ID of the server that is the sink of this connection</param>
		/// <param name="h">number of wireless hops between this load and its associated server. Lower is better</param>
		/// <param name="marg">Margin -- the worst link along the path (recursive MIN margin values)</param>
		/// <param name="isLoad">If true, this was immediate load, else inferred.</param>
		internal RepeaterCon(int ui, int rID, int srv, int h, double marg, bool isLoad)
		{
			this.uroID = ui;
			this.repID = rID;
			this.serverID = srv;
			this.hopLevel = h;
			this.margin = marg;
			this.immediateLoad = isLoad;
		}
		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="x">deep copy of this object</param>
		internal RepeaterCon(RepeaterCon x)
		{
			// All fields are value types, so the copy shares no state with the source.
			this.immediateLoad = x.immediateLoad;
			this.uroID = x.uroID;
			this.repID = x.repID;
			this.serverID = x.serverID;
			this.hopLevel = x.hopLevel;
			this.margin = x.margin;
		}
		/// <summary>
		/// Construct with a number of settings. Not minimum, but merely what I found convenient for a given piece of the 
		/// code.
		/// </summary>
		internal RepeaterCon(int ui, int srv, double marg, bool HasLoad)
		{
			this.uroID = ui;
			// This constructor builds a direct connection with no repeater and zero hops.
			this.repID = -1;
			this.serverID = srv;
			this.hopLevel = 0;
			this.margin = marg;
			this.immediateLoad = HasLoad;
		}

		public override string ToString()
		{
			// "L" marks an immediate load and "_" an inferred one; margin shows two decimals.
			return (this.immediateLoad ? "L " : "_ ") + "uroID= " + this.uroID.ToString() + " rep=" + this.repID.ToString() + 
				" srv=" + this.serverID.ToString() + " hop=>" + this.hopLevel.ToString() + " mar=" + this.margin.ToString("f2");
		}

		#region operators
		/// <summary>
		/// Tests whether both connections share the same uro, repeater and server.
		/// </summary>
		public static bool operator ==(RepeaterCon a, RepeaterCon b)
		{
			// Equality looks only at the uro, repeater and server IDs, so two connections over the
			// same path with different hop or margin values count as equal. A null operand equals
			// only another null.
			if (object.ReferenceEquals(a, b)) return true;
			if (object.ReferenceEquals(a, null) || object.ReferenceEquals(b, null)) return false;
			return (a.uroID == b.uroID && a.repID == b.repID && a.serverID == b.serverID);
		}

		public static bool operator !=(RepeaterCon a, RepeaterCon b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Returns a positive value if a is weaker than b, negative if stronger, 0 if equal.
		/// By choices made, lower hop is stronger. 
		/// If tie, then larger margin is stronger.
		/// </summary>
		public static int Stronger(RepeaterCon a, RepeaterCon b)
		{
			// lower hop is stronger, 
			int hopdif = a.hopLevel - b.hopLevel;
			if (hopdif != 0)
			{
				// Only the sign matters: a at 3 hops against b at 1 gives 2, so a ranks weaker.
				return hopdif;
			}

			// same hop, maybe margin is better?
			double mDif = b.margin - a.margin;
			// this inversion due to higher margin value is better
			if (mDif > 0)
				return 1;
			else
				if (mDif < 0)
				return -1;
			// Equal hops with equal margins end here, and so does a NaN margin, since it is
			// neither above nor below.
			return 0; //what's left, complete tie.
		}

		/// <summary>
		/// Sort the supplied list into lowest hop, then lowest repeater ID.
		/// </summary>
		/// <param name="lrcs"></param>
		public static void SortForSwap(List<RepeaterCon>lrcs)
		{
			// List.Sort is not stable, so entries with the same hop and repeater ID may come out
			// in any order.
			lrcs.Sort(new Comparison<RepeaterCon>((a,b) => { return RepeaterCon.CompareForSwap(a, b); }));
			return;
		}

		/// <summary>
		/// Compares by hop level, lower first; if tied, by repeater ID, lower first.
		/// </summary>
		public static int CompareForSwap(RepeaterCon a, RepeaterCon b)
		{
			// lower hop is stronger, 
			int hopdif = a.hopLevel - b.hopLevel;
			if (hopdif != 0)
			{
				return hopdif;
			}
			// A direct connection keeps repID -1, so it sorts ahead of any repeater at the same
			// hop level.
			int iddif = a.repID - b.repID;
			if (iddif != 0)
			{
				return iddif;
			}
			return 0;
		}
		#endregion

	}
}
