/*
 * Computes one meter's path latency as propagation delay over the path distance plus a fixed
 * per-hop device delay, and formats it as a report line or a CSV row. MakeReportLine stores the
 * computed latency and report text in fields, while calculateLatency only returns the number.
 * getCSV reads the stored latency, so a distance-only object shows zero until MakeReportLine runs.
 */
namespace AMeshModel{
    class Latency{
        internal PtResult pt;//meterIndex and hops
        internal string rep;
        private string thecsv;
        internal double latency;
        internal double dist;
        readonly private string ff = "######.0#";//format number fields
        /// <summary>
        /// Microseconds per kilometre, matching the report's km and us labels.
        /// </summary>
        readonly private double inverseSpeedLight = 3.335668301144134;

        internal Latency(PtResult _pt, string _rep, double _latency, double _dist){
            pt = _pt;
            rep = _rep;
            latency = _latency;
            dist = _dist;
        }
        internal Latency(PtResult _pt, double _dist){
            pt = _pt;
            dist = _dist;
        }
        internal string getCSV(){//meterindex, latency, hops, distance
            return pt.meterIndex + ", " + latency.ToString(ff) + ", " + pt.hops.ToString() + ", " + dist.ToString(ff);
        }
        internal double calculateLatency(double latencyDevice){//returns only number
            // Example: 10 km with 2 hops at 50 us per device gives 33.36 + 100 = 133.36.
            double latencyTime = inverseSpeedLight * dist;
            double latencyDevices = pt.hops * latencyDevice;
            return latencyDevices + latencyTime;
        }
        internal string MakeReportLine(double latencyDevice){
            double latencyTime = inverseSpeedLight * dist;
            double latencyDevices = pt.hops * latencyDevice;
            latency = latencyDevices + latencyTime;
            string fVar = "######.0#";
            rep = "meterid =" + pt.meterIndex + " hops = " + pt.hops + " total path(km)=" + dist.ToString(fVar) + " lat due to device(us)=" + latencyDevices.ToString(fVar) +" lat due to distance(us)=" + latencyTime.ToString(fVar) + " total latency(us)=" + latency.ToString(fVar);
            return rep;
        }
    }
}
