using System.Drawing;

namespace AMeshModel
{
    /// <summary>
    /// Stands in for the web map-tile background of the mesh maps. No tile service is reachable
    /// here, so the logo check fails and the forms turn the layer off; nothing is drawn.
    /// </summary>
    internal class Binger
    {
        bool fetch;

        internal void Setupfetch(bool on) { fetch = on; }

        internal void ReloadClientRect(float opacity, double lngCenter, double latCenter, double lngHalfSpan, Rectangle rect, int dx, int dy) { }

        internal void DeprecatedDrawAllTheBingTiles(Graphics g) { }

        internal bool DeprecatedInitLogo() { return false; }

        internal string DeprecatedGetTilesNoLabel() { return fetch ? "no tiles" : string.Empty; }
    }
}
