/*
 * Area study that keeps its route line width and symbol flag in a RouteStudyDisplay. The two
 * forwarding properties mark both that display object and this study Updated.
 */
using ALLATIA.Util;
using ALLATIA.Core;
using ALLATIA.Core.ALLATIAColor;
using ALLATIA.Core.Studies.Area;

namespace ALLATIA.Core.Studies.Route
{
    public class RouteStudyInfo : AreaStudyInfo
    {
        /// <summary>
        /// DisplayOptions has no setter, so this instance stays the one that LineWidth and
        /// UseSymbol read and write.
        /// </summary>
        private RouteStudyDisplay _DisplayOptions = new RouteStudyDisplay();
        public RouteStudyDisplay DisplayOptions
        {
            get
            {
                return _DisplayOptions;
            }
        }

        public double LineWidth
        {
            get
            {
                return _DisplayOptions.LineWidth;
            }
            set
            {
                _DisplayOptions.LineWidth = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public bool UseSymbol
        {
            get
            {
                return _DisplayOptions.UseSymbol;
            }
            set
            {
                _DisplayOptions.UseSymbol = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
    }

}
