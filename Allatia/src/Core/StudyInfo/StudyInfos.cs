using System.ComponentModel;

namespace ALLATIA.Core.StudyInfo
{
    // Allows item content to be notified to the bound list by itself, e.g., IsSelected, Gain, ...
    public class StudyInfos : BindingList<StudyInfo>
    {
        public StudyInfos()
        {
        }
    }
}
