/*
 * Wraps a map point as a traffic node that carries its own uro, built at the same coordinates
 * through a MeterPt and a PtResult and given the supplied ID. The first constructor types the uro
 * as a gateway or a plain point from its flag, and the second always types it as a gateway.
 * HasGateway reports whether GatewayData is attached, not what type the uro has.
 */
using ALLATIA.Core.SmartGrid;
using ALLATIA.Geo.LatLng;

namespace AMeshModel.SOLNEVAN
{
    public class trafficNode : LatLongPt
    {
        public trafficNode (LatLongPt llp, int uroID, bool IsGateway)
            : base(llp)
        {
            MeterPt mp = new MeterPt(llp.latitude,llp.longitude);
            PtResult pr = new PtResult(mp);
            hasGateway = IsGateway;
            theUro = new uro(pr, hasGateway ?UROType.GateWay: UROType.LatLngPt);
            theUro.UroID = uroID;
        }

        public trafficNode(double lat, double lon, int uroID)
            : base(lat , lon)
        {
            MeterPt mp = new MeterPt(lat ,lon);
            PtResult pr = new PtResult(mp);
            hasGateway = true;
             theUro = new uro(pr, hasGateway ? UROType.GateWay : UROType.LatLngPt);
             theUro.UroID = uroID;
        }
        uro theUro;
        bool hasGateway = false;
        GatewayData gateWayData;

        public bool HasGateway
        {
            get { return gateWayData != null;}
            set
            {
                // Turning the flag on attaches data preset to the default traffic of 1000. Setting
                // it again to the same value changes nothing.
                if (value && gateWayData == null)
                {
                    gateWayData = new GatewayData();
                    gateWayData.TrafficSource = GatewayData.defaultGatewayTraffic;
                }
                else if (!value && gateWayData != null)
                {
                    gateWayData = null;
                }
            }
        }

        public override string ToString()
        {
            return theUro.UroID + " gateway at " + ToFixedString();
        }

        public int GettheUROID()
        {
           return  theUro.UroID;
        }

        /// <summary>
        /// Moves only this node's coordinates; the wrapped uro is not updated here.
        /// </summary>
        public void setLocation(LatLongPt pt)
        {
            this.latitude = pt.latitude;
            this.longitude = pt.longitude;
        }




    }

    public  class GatewayData
    {
        internal static double defaultGatewayTraffic = 1000;
        public double TrafficSource;

    }


}
