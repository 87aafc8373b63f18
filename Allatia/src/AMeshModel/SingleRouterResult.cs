/*
 * Holds one router's RSSI and distance in kilometres; ToString joins them with the RouterID.
 */
namespace AMeshModel
{
  public class SingleRouterResult
  {
    public string RouterID { get; set; }

    public double RSSI { get; set; }

    public double DistanceKm { get; set; }

    public override string ToString()
    {
      return "RouterID: " + RouterID + "RSSI: " + RSSI + "DistanceKm: " + DistanceKm;
    }
  }
}
