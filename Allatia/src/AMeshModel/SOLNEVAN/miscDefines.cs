/*
 * Default cost figures and gateway-placement options, held as public fields with preset values
 * that callers may overwrite.
 */
namespace AMeshModel.SOLNEVAN
{
    public class calcParameters
    {public double gatewayCost = 2000;
     public double FiberPerKMCost = 1000;
     public double FiberrSplitterCost = 1000;
     public double newTowerCost = 10000;
    }

    public class fiberAndGatewayPlacementOptions
    {
        public int estimatedGatewaysDesired = 70;
        public double percentRoadsFiberPermitted = 100;
        public double implicitConnectionDistanceKM = 0.012; //12 meters
    }
}
