/*
 * Holds a transmitter ID, active flag, order and parallel group and activity lists; the
 * constructor leaves the lists null.
 */
using System.Collections.Generic;

namespace ALLATIA.Core.Tx.Group
{
    class SectorGroups
    {
        private string m_TxID = "";
        private bool m_bActive;
        private int m_Order;
        private List<string> m_Groups;
        private List<bool> m_Activities;

        public SectorGroups()
        {

        }
    }
}
