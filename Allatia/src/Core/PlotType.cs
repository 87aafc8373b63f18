/*
 * Pairs the plot-type enum with display strings indexed by its values, so PT_FLAT_GRID (0) maps to
 * "pt flat grid".
 */
namespace ALLATIA.Core
{
    public class PlotType
    {
        public enum PlotTypeEnum
        {
            PT_FLAT_GRID = 0, PT_CONTOURS, PT_RADIALS, PT_3D, PT_COLOR_GRADIENT, PT_3D_DRAPE_GRID,
            PT_3D_DRAPE_GRADIENT, PT_SHADED_RELIEF
        }
        public static string[] PlotTypeStrings = { "pt flat grid", "pt contours", "pt radials", "pt 3d", "pt color gradient", "pt 3d drape grid",
			"pt 3d drape gradient", "pt shaded relief" };

        public PlotType()
        {
        }
    }
}
