/*
 * Extends a list of BaseTxInfo with lookups by TxId and by system number, and with focus handling
 * that clears every entry before focusing one.
 */
using System.Collections.Generic;
using ALLATIA.Core;
using ALLATIA.Util;

namespace ALLATIA.Core.Tx
{
    /// <summary>
    /// This class is used to hold the info of Base Transmitters.
    /// </summary>
    public class BaseTxInfoList : List<BaseTxInfo>
    {
        public bool ContainsSectorId(string id)
        {
            foreach (BaseTxInfo info in this)
            {
                if (StringUtil.StringCaseEqual(info.TxId, id))
                {
                    return true;
                }
            }
            return false;
        }

        public void ClearListFocus()
        {
            foreach (BaseTxInfo info in this)
            {
                info.Focus = false;
            }
        }

        /// <summary>
        /// An item that is not in the list still gets Focus set, while every listed entry is
        /// cleared.
        /// </summary>
        public void SetListFocus(BaseTxInfo focus)
        {
            ClearListFocus();
            focus.Focus = true;
        }

        /// <summary>
        /// The int argument and the uint System are compared as long values, so a negative system
        /// never matches.
        /// </summary>
        public bool ContainsSystem(int system)
        {
            foreach (BaseTxInfo info in this)
            {
                if (info.System == system)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns right after Remove, so the enumeration does not continue over the changed list;
        /// only the first match is removed, and null means nothing matched.
        /// </summary>
        public BaseTxInfo RemoveSectorID(string id)
        {
            foreach (BaseTxInfo info in this)
            {
                if (StringUtil.StringCaseEqual(info.TxId, id))
                {
                    this.Remove(info);
                    return info;
                }
            }
            return null;
        }

        public BaseTxInfo GetTx(string name)
        {
            foreach (BaseTxInfo txInfo in this)
            {
                // Uses ordinal == rather than StringCaseEqual, so its matching can differ from
                // ContainsSectorId and RemoveSectorID.
                if (txInfo.TxId == name)
                {
                    return txInfo;
                }
            }

            return null;
        }
    }
}
