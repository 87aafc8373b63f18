/*
 * Study collection built with StudyType.MPT that adds a UseAssignedServer flag, true by default,
 * whose setter marks the collection Updated.
 */
namespace ALLATIA.Core.Studies.Multipoint
{
    public class MptStudyInfos : StudyInfos
    {
        public bool UseAssignedServer
        {
            get
            {
                return _bUseAssignedServer;
            }
            set
            {
                _bUseAssignedServer = value;
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        private bool _bUseAssignedServer = true;

        public MptStudyInfos() : base(StudyInfos.StudyType.MPT)
        {
            
        }
    }
}
