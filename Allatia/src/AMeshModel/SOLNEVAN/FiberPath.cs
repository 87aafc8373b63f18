/*
 * Represents a fiber route from a router to a gateway as an ordered point list whose last point is
 * the gateway. The constructor appends the gateway to the supplied points and adds the
 * great-circle length of that final hop to the cost passed in. A static helper looks a path up by
 * router ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALLATIA.Geo.LatLng;

namespace AMeshModel.SOLNEVAN
{
    public class FiberPath : LatLongPts
    {

        public int gwIndex;
        public LatLongPt gw;
        public uro router;
        public int RouterID { get { return router.UroID; } }
        public double cost;
        /// <summary>
        /// router must be non-null, because RouterID and ToString both read its UroID.
        /// </summary>
        public FiberPath(int _gwIndex, LatLongPt _gw, uro _router,  LatLongPts thePts, double _cost)
            : base(thePts)
        {
            gwIndex = _gwIndex;
            gw = _gw;
            router = _router;
            cost = _cost;
            this.Add(_gw);
            addCostPerGatewayConnection();
        }

        private void addCostPerGatewayConnection()
        {
            // With no input points the list holds only the gateway, so no hop is measured and the
            // cost stays as passed in.
            if (this.Count < 2)
            {
                return;
            }
            LatLongPt  beforeGateway = this[Count -2];
            LatLongPt gw = this[Count -1];
            double d = Bearing.getDistanceGreatCircleHaversine(gw, beforeGateway);
            cost += (d);
        }

        public override string ToString()
        {
            return "gw= " + gwIndex + "  r= " + RouterID.ToString() + "  cost= "
                 + cost.ToString("g3") + " count =" + Count.ToString();
        }

        /// <summary>
        /// Scans the list in order and returns the first path whose router ID matches, or null when
        /// none does.
        /// </summary>
        public static FiberPath GetFiberPathForROID(int roid, List<FiberPath> thefp)
        {
            foreach (var v in thefp)
            {
                if (v.RouterID == roid)
                    return v;
            }
            return null;
        }
    }
}
