/*
 * Describes a rectangle by its center latitude and longitude and its full width and height. The
 * third constructor takes half-extents and doubles them, so halves of 5 and 3 give Width 10 and
 * Height 6. The copy constructor copies all four values.
 */
using System;
using ALLATIA.Geo.LatLng;
using ALLATIA.Core;
using System.Windows;

namespace ALLATIA.Core
{
    public class FlatBounds : ALLATIABaseObject
    {
        public Double Latitude { get; set; }
        public Double Longitude { get; set; }
        public Double Width { get; set; }
        public Double Height { get; set; }

        public FlatBounds()
        {
            Latitude = -999.0;
            Longitude = -999.0;
            Width = 10.0;
            Height = 10.0;
        }
        public FlatBounds(FlatBounds other)
        {
            this.Latitude = other.Latitude;
            this.Longitude = other.Longitude;
            this.Width = other.Width;
            this.Height = other.Height;
        }

        public FlatBounds(ILatLng center, Double halfWidthKm, Double halfHeightKm)
        {
            this.Latitude = center.LatD;
            this.Longitude = center.LngD;
            this.Width = halfWidthKm * 2.0;
            this.Height = halfHeightKm * 2.0;
        }
    }
}
