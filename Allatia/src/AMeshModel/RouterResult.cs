/*
 * Holds per-transmitter display state and one router's signal result. AuxiliaryRouterDisplay loads
 * point results for its TxId the first time it is shown, and calls CheckChanged only when Show
 * really changes. RouterResult is a plain record of transmitter index, RSSI and distance.
 */
using System.Collections.Generic;

namespace AMeshModel
{
    public class AuxiliaryRouterDisplay
    {
        bool show = false;
        public bool Show 
        {
            get{ return show;}
            set {
                // Computed before assigning, so setting Show to the value it already has raises no
                // CheckChanged.
                bool invalidate = !(show == value);
                show =value;

                if (value)
                {
                    if (results == null)
                    {
                        // Loaded once; invalidate() clears it so the next Show = true reloads for
                        // the current txId.
                        results = ModelParameters.getPtResultsFromFileForTx(txId);
                    }
                }

                if (invalidate)
                    CheckChanged?.Invoke();
                
            }
        }

        public delegate void CheckChangedDelegate();
        public CheckChangedDelegate CheckChanged;

        string txId = "";
        public string TxId
        {
            get { return txId; }
            set { txId = value; }
        }

        public double DistanceKm { get; set; }

        List<PtResult> results;
        public List<PtResult> Results
        {
            get 
            {
                if (results == null)
                {
                   // A new empty list on each call, so anything added to it is not kept.
                   return new List<PtResult>();
                }
                return results;
            }
        }

        public void invalidate()
        {
            results = null;
        }
    }

    public class RouterResult
    {
        public int TxIndex { get; set; }
        public double RSSI { get; set; }
        public double DistanceKm { get; set; }
        public override string ToString()
        {
            return $"TxIndex: {TxIndex}, RSSI: {RSSI}, DistanceKm: {DistanceKm}";
        }
    }
}
