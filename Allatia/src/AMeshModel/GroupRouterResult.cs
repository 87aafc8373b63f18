/*
 * Aggregates several router readings into one record, keeping a running minimum and maximum of
 * RSSI and of distance in kilometres as each RouterResult is passed to AddResult; RouterID, RSSI
 * and DistanceKm are plain properties that callers set themselves.
 */
namespace AMeshModel
{
  using System;

  public class GroupRouterResult
  {
    public String RouterID { get; set; }

    public double RSSI { get; set; }

    public double MinRSSI { get; set; }

    public double MaxRSSI { get; set; }

    public double DistanceKm { get; set; }

    public double MinDistanceKm { get; set; }

    public double MaxDistanceKm { get; set; }

    public GroupRouterResult()
    {
      // Bounds start at opposite infinities so that the first AddResult replaces both minimum and
      // maximum; until a result is added, ToString shows infinite values.
      MaxRSSI = double.NegativeInfinity;
      MinRSSI = double.PositiveInfinity;
      MinDistanceKm = double.PositiveInfinity;
      MaxDistanceKm = double.NegativeInfinity;
    }

    /// <summary>
    /// Accept a result from the router, and record the minimum and maximum RSSI and Distance.
    /// </summary>
    public void AddResult(RouterResult rr)
    {
      MinRSSI = Math.Min(MinRSSI, rr.RSSI);
      MaxRSSI = Math.Max(MaxRSSI, rr.RSSI);

      MinDistanceKm = Math.Min(MinDistanceKm, rr.DistanceKm);
      MaxDistanceKm = Math.Max(MaxDistanceKm, rr.DistanceKm);
    }

    public override string ToString()
    {
      return "RouterID: " + RouterID + ", RSSI: " + RSSI + ", MinRSSI: " + MinRSSI + ", MaxRSSI: " + MaxRSSI + ", DistanceKm: " + DistanceKm + ", MinDistanceKm: " + MinDistanceKm + ", MaxDistanceKm: " + MaxDistanceKm;
    }
  }
}
