namespace ALLATIA.Core.ALLATIAColor
{
    /// <summary>
    /// Fills ARGB colour arrays for colour maps.
    /// </summary>
    public static class ColorGenerator
    {
        public enum ColorGenerationType
        {
            Original
        }

        /// <summary>
        /// Original: opaque colours of full saturation with hues spread evenly from red (first)
        /// to magenta (last) over colors[start] .. colors[start + count - 1].
        /// </summary>
        public static void GenerateColors(int[] colors, int start, int count, ColorGenerationType type)
        {
            for (int i = 0; i < count; i++)
            {
                double hue = count > 1 ? 300.0 * i / (count - 1) : 0;
                int sector = (int)(hue / 60) % 6;
                int rising = (int)(255 * (hue / 60 - (int)(hue / 60)));
                int r = 0, g = 0, b = 0;
                switch (sector)
                {
                    case 0: r = 255; g = rising; break;
                    case 1: r = 255 - rising; g = 255; break;
                    case 2: g = 255; b = rising; break;
                    case 3: g = 255 - rising; b = 255; break;
                    case 4: r = rising; b = 255; break;
                    default: r = 255; b = 255 - rising; break;
                }
                colors[start + i] = System.Drawing.Color.FromArgb(255, r, g, b).ToArgb();
            }
        }
    }
}
