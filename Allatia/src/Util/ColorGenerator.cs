using System.Drawing;

namespace ALLATIA.Util
{
    /// <summary>
    /// Makes sets of distinct colours for colour maps.
    /// </summary>
    public static class ColorGenerator
    {
        public enum ColorGenerationType
        {
            /// <summary>Hues spread evenly from red through yellow, green and blue to violet.</summary>
            Original
        }

        const double LAST_HUE = 270.0;

        /// <summary>Fills colors[start .. start+count) with opaque ARGB values.</summary>
        public static void GenerateColors(int[] colors, int start, int count, ColorGenerationType type)
        {
            for (int i = 0; i < count; i++)
            {
                double hue = count > 1 ? LAST_HUE * i / (count - 1) : 0.0;
                colors[start + i] = HueToColor(hue).ToArgb();
            }
        }

        /// <summary>Full saturation and brightness colour of the hue (degrees).</summary>
        private static Color HueToColor(double hue)
        {
            double h = hue / 60.0;
            int sector = (int)h % 6;
            int rising = (int)(255 * (h - (int)h));
            int falling = 255 - rising;
            switch (sector)
            {
                case 0: return Color.FromArgb(255, 255, rising, 0);
                case 1: return Color.FromArgb(255, falling, 255, 0);
                case 2: return Color.FromArgb(255, 0, 255, rising);
                case 3: return Color.FromArgb(255, 0, falling, 255);
                case 4: return Color.FromArgb(255, rising, 0, 255);
                default: return Color.FromArgb(255, 255, 0, falling);
            }
        }
    }
}
