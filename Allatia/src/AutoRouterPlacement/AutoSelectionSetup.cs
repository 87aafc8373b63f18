/*
 * Holds the settings for one automatic selection run: a multipoint flag, a raw file name, a list
 * of template names and a tower path.
 */
namespace AutoRouterPlacement
{
    public class AutoSelectionSetup
    {
        public bool isMultipoint;
        public System.Collections.Generic.List<string> template_names;

        public string rawFileName = "";
        public string towerPath = "";

        /// <summary>
        /// Leaves template_names null, while both path strings start empty.
        /// </summary>
        public AutoSelectionSetup() 
        { 
        }

        public AutoSelectionSetup(bool _isMultipoint, string _rawFileName, System.Collections.Generic.List<string> _template_names, string _towerPath)
        {
            isMultipoint = _isMultipoint;
            rawFileName = _rawFileName;
            // Stores the caller's list reference rather than a copy.
            template_names = _template_names;
            towerPath = _towerPath;
        }
    }
}
