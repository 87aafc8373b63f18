/*
 * Holds a fixed latitude, longitude and height triple, set once through the constructor and
 * exposed only through read-only properties.
 */
using System.Windows.Forms;
using ALLATIA.Core.Studies;

namespace BraleVio.Studies.Link
{
public class LatLngHt
{
	private double _lat;
	private double _lng;
	private double _height;
	public double Latitude { get { return _lat; } }
	public double Longitude { get { return _lng; } }
	public double Height { get { return _height; } }
	public LatLngHt ( double lat, double lng, double height )
	{
		_lat = lat;
		_lng = lng;
		_height = height;
	}
}
}
