/*
 * Display settings for a route study: a line width of 1.5 by default, a symbol flag and a symbol
 * object. Each setter marks the object Updated.
 */
using ALLATIA.Core;
using ALLATIA.Core.ALLATIAColor;

namespace ALLATIA.Core.Studies.Route
{
    public class RouteStudyDisplay : ALLATIABaseObject
    {
        private double _LineWidth = 1.5;
        public double LineWidth
        {
            get
            {
                return _LineWidth;
            }
            set
            {
                _LineWidth = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private bool _UseSymbol;
        public bool UseSymbol
        {
            get
            {
                return _UseSymbol;
            }
            set
            {
                _UseSymbol = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Starts with a new M_Symbol, so Symbol is not null until a caller assigns null.
        /// </summary>
        private M_Symbol _Symbol = new M_Symbol();
        public M_Symbol Symbol
        {
            get
            {
                return _Symbol;
            }
            set
            {
                _Symbol = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
    }
}
