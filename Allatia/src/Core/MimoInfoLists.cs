/*
 * Groups three MimoInfoList tables, low, medium and high, each created with its sixteen default
 * entries when this object is built.
 */
namespace ALLATIA.Core
{
    using ALLATIA.Core;

    public class MimoInfoLists : ALLATIABaseObject
    {
        //***********************************************************************************************
        // MEMBER DATA

        private MimoInfoList m_LowList = new MimoInfoList();
        private MimoInfoList m_MedList = new MimoInfoList();
        private MimoInfoList m_HighList = new MimoInfoList();

        //***********************************************************************************************
        // CONSTRUCTORS/DESTRUCTOR

        public MimoInfoLists()
        {
        }

        public MimoInfoList LowList
        {
            get
            {
                return m_LowList;
            }
            // Unlike the property setters in MimoInfo, these setters replace the table reference
            // without changing ObjectState, and they store the given value as is, including null.
            set
            {
                m_LowList = value;
            }
        }

        public MimoInfoList MedList
        {
            get
            {
                return m_MedList;
            }
            set
            {
                m_MedList = value;
            }
        }

        public MimoInfoList HighList
        {
            get
            {
                return m_HighList;
            }
            set
            {
                m_HighList = value;
            }
        }
    }
}
