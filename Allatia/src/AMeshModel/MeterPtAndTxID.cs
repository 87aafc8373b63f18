/*
 * Extends a meter point with an integer transmitter id, which only the second constructor sets.
 */
using ALLATIA.Core.SmartGrid;

namespace AMeshModel
{
    internal class MeterPtAndTxID : MeterPt
    {
        internal int txid;
        internal MeterPtAndTxID(MeterPt mp) : base(mp) { }
        internal MeterPtAndTxID(MeterPt mp, int txx) : base(mp)
        {
            txid = txx;
        }
    }
}
