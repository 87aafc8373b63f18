using System;

namespace allatia.colorSelections
{
    /// <summary>A colour as hue (0-360), saturation and lightness (0-1).</summary>
    public class HslColor
    {
        public double hue, saturation, lightness;

        public HslColor(double hue, double saturation, double lightness)
        {
            this.hue = hue;
            this.saturation = Math.Max(0, Math.Min(1, saturation));
            this.lightness = Math.Max(0, Math.Min(1, lightness));
        }

        /// <summary>From a 0xAARRGGBB int (alpha ignored).</summary>
        public static HslColor RGBint2HSL(int argb)
        {
            double r = ((argb >> 16) & 0xFF) / 255.0, g = ((argb >> 8) & 0xFF) / 255.0, b = (argb & 0xFF) / 255.0;
            double max = Math.Max(r, Math.Max(g, b)), min = Math.Min(r, Math.Min(g, b)), l = (max + min) / 2, h = 0, s = 0;
            if (max > min)
            {
                double d = max - min;
                s = l > 0.5 ? d / (2 - max - min) : d / (max + min);
                if (max == r) h = (g - b) / d + (g < b ? 6 : 0);
                else if (max == g) h = (b - r) / d + 2;
                else h = (r - g) / d + 4;
                h *= 60;
            }
            return new HslColor(h, s, l);
        }

        /// <summary>Red, green, blue bytes.</summary>
        public byte[] RGBbytes()
        {
            double c = (1 - Math.Abs(2 * lightness - 1)) * saturation, hp = ((hue % 360 + 360) % 360) / 60.0;
            double x = c * (1 - Math.Abs(hp % 2 - 1)), m = lightness - c / 2, r = 0, g = 0, b = 0;
            if (hp < 1) { r = c; g = x; } else if (hp < 2) { r = x; g = c; } else if (hp < 3) { g = c; b = x; }
            else if (hp < 4) { g = x; b = c; } else if (hp < 5) { r = x; b = c; } else { r = c; b = x; }
            return new[] { (byte)Math.Round((r + m) * 255), (byte)Math.Round((g + m) * 255), (byte)Math.Round((b + m) * 255) };
        }
    }

    public static class RgbColorGenerators
    {
        /// <summary>Fills colors[start..start+count) with 0xRRGGBB colours of evenly spread hues, starting at the hue of firstColor.</summary>
        public static void hueSpread(int[] colors, int start, int count, int firstColor)
        {
            HslColor first = HslColor.RGBint2HSL(firstColor);
            for (int i = 0; i < count; i++)
            {
                byte[] rgb = new HslColor(first.hue + 360.0 * i / count, first.saturation > 0 ? first.saturation : 1.0, first.saturation > 0 ? first.lightness : 0.5).RGBbytes();
                colors[start + i] = (rgb[0] << 16) | (rgb[1] << 8) | rgb[2];
            }
        }
    }
}
