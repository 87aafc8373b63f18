/*
 * Plain settings for a study: two group names, a numeric group id, a Fresnel zone clearance, a
 * calculation method and a receive unit id. The class does not derive from ALLATIABaseObject, and
 * none of its setters mark any change state; each value is stored as given.
 */
using ALLATIA.Util;

namespace ALLATIA.Core.Studies
{
    public class StudyInfo
    {
        private const int MAX_NO_OF_FCC_CONTOURS = 5;

        /// <summary>
        /// Both group names start as the master group name, read from RFGroups each time an
        /// instance is built.
        /// </summary>
        private string _GroupID = RFGroups.GetMasterGroupName();
        public string GroupIdentifier
        {
            get
            {
                return _GroupID;
            }
            set
            {
                _GroupID = value;
            }
        }

        private string _SecondGroupID = RFGroups.GetMasterGroupName();
        public string SecondGroupIdentifier
        {
            get
            {
                return _SecondGroupID;
            }
            set
            {
                _SecondGroupID = value;
            }
        }

        private int _GroupID2;
        public int GroupId2
        {
            get
            {
                return _GroupID2;
            }
            set
            {
                _GroupID2 = value;
            }
        }

        /// <summary>
        /// Defaults to 0.6.
        /// </summary>
        private double _FresnelZoneClearance = 0.6;
        public double FresnelZoneClearance
        {
            get
            {
                return _FresnelZoneClearance;
            }
            set
            {
                _FresnelZoneClearance = value;
            }
        }

        /// <summary>
        /// Members start at 1, so the field starts explicitly at RADIAL_LINE rather than at the
        /// unnamed default value 0.
        /// </summary>
        public enum CalculationMethod { RADIAL_LINE = 1, DIRECT_TO_GRID = 2, ROUTE_STUDY = 3, MPT_STUDY = 4 };
        private CalculationMethod _CalcMethod = CalculationMethod.RADIAL_LINE;
        public CalculationMethod CalcMethod
        {
            get
            {
                return _CalcMethod;
            }
            set
            {
                _CalcMethod = value;
            }

        }

        private int _ReceiveUnitID;

        public int ReceiveUnitId
        {
            get
            {
                return _ReceiveUnitID;
            }
            set
            {
                _ReceiveUnitID = value;
            }
        }

    }
}
