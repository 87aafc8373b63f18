/*
 * Holds the selected server-selection criteria id; the setter marks the object Updated, and both
 * constructors set the XML element name to ServerSelectionCriteria.
 */
using ALLATIA.Util;
namespace ALLATIA.Core.Studies
{
    public class ServerSelectionCriteria : ALLATIABaseObject
    {
        private int _SelectedCriteriaID;

        public int SelectedCriteriaID
        {
            get
            {
                return _SelectedCriteriaID;
            }
            set
            {
                _SelectedCriteriaID = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public ServerSelectionCriteria()
        {
            m_XMLName = "ServerSelectionCriteria";
        }
        /// <summary>
        /// Assigns the field directly, so a newly built object is not marked Updated.
        /// </summary>
        public ServerSelectionCriteria(int selectedCriteriaID)
        {
            this._SelectedCriteriaID = selectedCriteriaID;
            m_XMLName = "ServerSelectionCriteria";
        }
    }
}
