
/*
 * Mesh plot adding nothing; construction defers entirely to meshPlot.
 */
namespace meshPlotter
{
    public class meshViewPlot : meshPlot
    {
        public meshViewPlot()
            : base()
        {
        }
    }
}
