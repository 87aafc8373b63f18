using System;

namespace ALLATIA.Core.Query
{
    /// <summary>
    ///  Base class of the rows a query adds to its StudyResult.
    /// </summary>
    public class ResultData
    {
    }

    /// <summary>
    ///  One server's share of an area study query. Area is in grid units (km² or m²).
    /// </summary>
    public class ResultDataArea : ResultData
    {
        public string ServerID { get; set; }
        public double Area { get; set; }
        public double AreaPercent { get; set; }
        public string AverageValue { get; set; }
    }

    /// <summary>
    ///  One ground cover type of a clutter query.
    /// </summary>
    public class ResultDataClutter : ResultData
    {
        public string ClutterType { get; set; }
        public double Area { get; set; }
        public double AreaPercent { get; set; }
    }

    /// <summary>
    ///  One threshold range of a terrain query.
    /// </summary>
    public class ResultDataTerrain : ResultData
    {
        public int ThresholdIndex { get; set; }
        public double Area { get; set; }
        public double AreaPercent { get; set; }
        public double AverageValue { get; set; }
    }

    /// <summary>
    ///  One point of a route or multipoint study result and its serving transmitter. Heights
    ///  and elevation in metres, distance in km, angles in degrees.
    /// </summary>
    public class ResultDataPoint : ResultData
    {
        public string ID { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Elevation { get; set; }
        public double CpeAntennaHeight { get; set; }
        public string Server { get; set; }
        public string ServerResult { get; set; }
        public double AzimuthToServer { get; set; }
        public double ElevationToServer { get; set; }
        public double DistanceToServer { get; set; }
        public string Text { get; set; }

        public ResultDataPoint()
        {
            ID = "";
            Server = "";
            ServerResult = "";
            Text = "";
        }

        /// <summary>
        ///  Sets the great-circle distance and the azimuth from this point to the server, and the
        ///  elevation angle from the CPE antenna to the server antenna.
        /// </summary>
        public void UpdateDataToServer(double serverLongitude, double serverLatitude, double serverElevation, double serverAntennaHeight, double cpeAntennaHeight)
        {
            const double earthRadiusKm = 6371.0;
            double lat1 = Latitude * Math.PI / 180, lat2 = serverLatitude * Math.PI / 180;
            double dLng = (serverLongitude - Longitude) * Math.PI / 180;
            double a = Math.Pow(Math.Sin((lat2 - lat1) / 2), 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Pow(Math.Sin(dLng / 2), 2);
            DistanceToServer = 2 * earthRadiusKm * Math.Asin(Math.Sqrt(a));
            double azimuth = Math.Atan2(Math.Sin(dLng) * Math.Cos(lat2), Math.Cos(lat1) * Math.Sin(lat2) - Math.Sin(lat1) * Math.Cos(lat2) * Math.Cos(dLng)) * 180 / Math.PI;
            AzimuthToServer = (azimuth + 360) % 360;
            double rise = (serverElevation + serverAntennaHeight) - (Elevation + cpeAntennaHeight);
            ElevationToServer = Math.Atan2(rise, DistanceToServer * 1000) * 180 / Math.PI;
        }
    }

    /// <summary>
    ///  The transmitter data a query result shows beside each server.
    /// </summary>
    public class TxData
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Elevation { get; set; }
        public double AntennaHeight { get; set; }
        public double AntennaAzimuth { get; set; }
        public double MaxEiRP { get; set; }
        public double Frequency { get; set; }
    }

    /// <summary>
    ///  How a study's point results are shown: the formatter of one point's value, and whether
    ///  the study is an MLS one.
    /// </summary>
    public class UnitResult
    {
        public Func<allatia.rxx.PointEntry, string> UnitFunction { get; set; }
        public bool isMLS { get; set; }
    }
}
