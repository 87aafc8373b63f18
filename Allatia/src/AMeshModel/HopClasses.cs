/*
 * Small value types describe mesh links between meters. The hop and bars records give one meter's
 * reach, and Edgez is a directed head-to-tail edge whose power is held as a short in hundredths.
 * Each comparable type has its own sort order: MeterHopBars puts fewer hops first, while the
 * meter-pair and edge types sort by endpoints. Edgez can be written to and read from a three-field
 * CSV line.
 */
using System;

namespace AMeshModel
{
	public class meter_hop
	{
		public int meter;
		public int hop;

		public meter_hop(int m, int h)
		{
			meter = m;
			hop = h;

		}

		public override string ToString()
		{
			return meter.ToString() + ": " + hop.ToString();
		}
	}

	public class MeterHopBars : IComparable<MeterHopBars>
	{
		public int fromMeter;
		public short hop;
		public short bars;
		public MeterHopBars(int m, short h, short b)
		{
			fromMeter = m;
			hop = h;
			bars = b;
		}

		public MeterHopBars(int m, int h, short b)
		{
			fromMeter = m;
			hop = (short)h;
			bars = b;
		}

		public override string ToString()
		{
			return fromMeter.ToString() + ": " + hop.ToString() + ": " + bars.ToString();
		}

		/// <summary>
		/// Fewer hops sort first, and on equal hops more bars sort first; e.g. (hop 2, bars 3)
		/// precedes (hop 2, bars 1), and both precede (hop 3, bars 5).
		/// </summary>
		public int CompareTo(MeterHopBars m)
		{
			if (hop < m.hop) return -1;
			if (hop > m.hop) return 1;
			if (bars > m.bars) return -1;
			if (bars < m.bars) return 1;
			return 0;
		}

		public static int ConnectionTableMax = 11;
	}

	public class MeterMeterHopBars : MeterHopBars, IComparable<MeterMeterHopBars>
	{
		public int toMeter;
		public const int FAKEHOP = 100;

		public MeterMeterHopBars(int toM, int fromM, short h, short b) : base(fromM, h, b)
		{
			toMeter = toM;
		}

		public override string ToString()
		{
			// The printed pow is bars times 100, so bars 3 shows as 300.0.
			double hops = FAKEHOP * bars;
			return "to= " + toMeter.ToString() +
				"  fr= " + fromMeter.ToString() +
				"  hop= " + hop.ToString() +
				"  pow= " + hops.ToString("####0.0");
		}

		/// <summary>
		/// Orders by toMeter, then fromMeter, hop and bars, all ascending, so entries for the same
		/// destination sit together; unlike the base order, fewer bars sort first here.
		/// </summary>
		public int CompareTo(MeterMeterHopBars theEdge)
		{
			if (toMeter < theEdge.toMeter) return -1;
			if (toMeter > theEdge.toMeter) return 1;
			if (fromMeter < theEdge.fromMeter) return -1;
			if (fromMeter > theEdge.fromMeter) return 1;
			if (hop < theEdge.hop) return -1;
			if (hop > theEdge.hop) return 1;
			if (bars < theEdge.bars) return -1;
			if (bars > theEdge.bars) return 1;
			return 0;
		}

	}

	public class Edgez : IComparable<Edgez>
	{
		public int head, tail;
		public bool limited;

		/// <summary>
		/// Power is kept in hundredths and the cast truncates, so setPower(2.349) stores 234 and
		/// getPower returns 2.34; only values whose hundredths fit in a short are held.
		/// </summary>
		public void setPower(double p) { powerS = (short)(p * 100.0); }
		public void setPower(float p) { powerS = (short)(p * 100.0); }
		public double getPower() { return 0.01 * (double)powerS; }
		public float getPowerAsFloat() { return (float)(0.01 * (double)powerS); }
		public double getMarginD() { return 0.01 * (double)powerS; }
		public short getShortVal() { return powerS; }


		/// <summary>
		/// short.MinValue means no power was set; constructors that skip setPower leave it, so such
		/// edges sort before any edge with power.
		/// </summary>
		short powerS = short.MinValue;

		public Edgez(int _head, int _tail, bool _limited)
		{
			head = _head;
			tail = _tail;
			limited = _limited;
		}

		public Edgez(allatia.arrayGraphs.Edge e)
		{
			head = e.fromNode;
			tail = e.toNode;
		}

		public Edgez(allatia.arrayGraphs.Edge e, double p)
		{
			head = e.fromNode;
			tail = e.toNode;
			setPower(p);
		}

		public Edgez(int _head, int _tail, double p, bool _limited = false)
		{
			head = _head;
			tail = _tail;
			setPower(p);
			limited = _limited;
		}

		public Edgez(int _head, int _tail, short s, bool _limited = false)
		{
			head = _head;
			tail = _tail;
			powerS = s;
			limited = _limited;
		}


		/// <summary>
		/// Keeps the stored short exactly rather than passing it back through setPower.
		/// </summary>
		public Edgez GetReversed()
		{
			return new Edgez(tail, head, powerS, limited);
		}


		public Edgez() { }

		public int CompareTo(Edgez theEdge)
		{
			if (head < theEdge.head) return -1;
			if (head > theEdge.head) return 1;
			if (tail < theEdge.tail) return -1;
			if (tail > theEdge.tail) return 1;

			if (powerS < theEdge.powerS) return -1;
			if (powerS > theEdge.powerS) return 1;
			return 0;
		}

		public override string ToString()
		{
			return "pow=" + getPower().ToString("####0.0") +
				" h=" + head.ToString() +
				" t= " + tail.ToString() ;
		}
		/// <summary>
		/// Writes head, tail and power to at most two decimals, in the layout ParseCSV reads.
		/// </summary>
		public string ToCSV()
		{
			return head.ToString() + ", " + tail.ToString() + ", " + getPower().ToString("#####0.##");
		}

		/// <summary>
		/// Needs at least three comma-separated fields and ignores any beyond. Head and tail stay
		/// overwritten if a later field fails, and a failed power parse still sets power to 0
		/// before returning false.
		/// </summary>
		public bool ParseCSV(string line)
		{
			string[] words = line.Split(',');
			if (words.Length < 3) return false;

			if (!int.TryParse(words[0], out head)) return false;
			if (!int.TryParse(words[1], out tail)) return false;
			double d;
			bool b = double.TryParse(words[2], out d);
			setPower(d);
			return b;
		}
	}
}
