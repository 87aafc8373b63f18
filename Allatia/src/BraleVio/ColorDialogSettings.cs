



/*
 * Plain settings object for a color dialog, filled by setting its public fields after the empty
 * constructor; any field left unset keeps its default here.
 */
namespace BraleVio
{
    public class ColorDialogSettings
    {
        public ColorDialogTypes dialogType = ColorDialogTypes.Discrete;
        public string caption = "";    
        public string units = "";
        public int maxNumberLevels = 100;

        public int helpScreen; 
        public int decimalPrecision = 1;
        
        public double scalingFactor = 1.0;
        /// <summary>
        /// Left unset, min is 0, so the default value range runs from 0 to 500.
        /// </summary>
        public double min;
        public double max = 500;

        public bool valueLabelVisible = true;
        public bool levelControlVisible = true;

        public bool displayPenWidth;
        public double penWidth;

        public bool lineBased;

        public ColorDialogSettings()
        {
        }
    }
}
