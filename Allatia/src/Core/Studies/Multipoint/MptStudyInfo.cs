/*
 * Extends AreaStudyInfo with a UseSymbol flag, off by default; its setter marks the object Updated
 * so the change is tracked.
 */
using ALLATIA.Util;
using ALLATIA.Core;
using ALLATIA.Core.Studies;
using ALLATIA.Core.Studies.Area;

namespace ALLATIA.Core.Studies.Multipoint
{
    public class MptStudyInfo : AreaStudyInfo
    {
        private bool _bUseSymbol = false;
        public bool UseSymbol
        {
            get
            {
                return _bUseSymbol;
            }
            set
            {
                _bUseSymbol = value;
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
    }
}
