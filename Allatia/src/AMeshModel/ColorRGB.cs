/*
 * Stores a 24-bit RGB colour and converts it to and from System.Drawing.Color. It also turns hue,
 * saturation and lightness values into an opaque Color. Converting a Color into ColorRGB keeps
 * only the red, green and blue channels and drops alpha.
 */
using System.Drawing;

namespace AMeshModel
{
    public struct ColorRGB
    {
        public byte R;
        public byte G;
        public byte B;

        public ColorRGB(Color value)
        {
            this.R = value.R;
            this.G = value.G;
            this.B = value.B;
        }//ctor

        /// <summary>
        /// Color.FromArgb with three arguments makes a fully opaque colour, so converting back from
        /// ColorRGB always gives an alpha of 255.
        /// </summary>
        public static implicit operator Color(ColorRGB rgb)
        {
            return Color.FromArgb((int)rgb.R, (int)rgb.G, (int)rgb.B);
        }//Color

        /// <summary>
        /// This conversion is explicit because it discards the source colour's alpha channel.
        /// </summary>
        public static explicit operator ColorRGB(Color c)
        {
            return new ColorRGB(c);
        }//ColorRGB

        /// <summary>
        /// Hue, saturation and lightness are fractions. Hue is multiplied by 6 to choose one of six
        /// sextants of the colour wheel. For example, h=0, sl=1, l=0.5 gives v=1, m=0 and sextant
        /// 0, which is r=1, g=0, b=0, or pure red (255,0,0).
        /// </summary>
        public static Color HSL2RGB(double h, double sl, double l)
        {
            double v;
            double r, g, b;
            // When v is zero or less, or when the sextant matches no case (for example h=1.0 gives
            // sextant 6), these gray values are returned unchanged.
            r = l;   // default to gray
            g = l;
            b = l;
            // v is the largest channel value. It uses the lower formula for dark colours (l at
            // most 0.5) and the upper formula for light ones.
            v = (l <= 0.5) ? (l * (1.0 + sl)) : (l + sl - l * sl);
            if (v > 0)
            {
                double m;
                double sv;
                int sextant;
                // m is the smallest channel value, mirrored around l, so l is the midpoint between
                // m and v.
                m = l + l - v;
                sv = (v - m) / v;
                h *= 6.0;
                sextant = (int)h;
                double fract = h - sextant;
                // vsf grows across the sextant. mid1 rises from m toward v and mid2 falls from v
                // toward m, which gives the channel that is changing inside this sextant.
                double vsf = v * sv * fract;
                double mid1 = m + vsf;
                double mid2 = v - vsf;
                switch (sextant)
                {
                    case 0:
                        r = v;
                        g = mid1;
                        b = m;
                        break;
                    case 1:
                        r = mid2;
                        g = v;
                        b = m;
                        break;
                    case 2:
                        r = m;
                        g = v;
                        b = mid1;
                        break;
                    case 3:
                        r = m;
                        g = mid2;
                        b = v;
                        break;
                    case 4:
                        r = mid1;
                        g = m;
                        b = v;
                        break;
                    case 5:
                        r = v;
                        g = m;
                        b = mid2;
                        break;
                }
            }
            // Each channel is scaled from 0..1 to 0..255 and truncated rather than rounded.
            return Color.FromArgb((int)(r * 0xff), (int)(g * 0xff), (int)(b * 0xff));
        }//HSL2RGB
    }//struct ColorRGB
}//namespace
