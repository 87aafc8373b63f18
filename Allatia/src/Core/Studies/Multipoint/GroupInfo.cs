/*
 * GroupInfo wraps one CPEGroup string, exposed again read-only as Name, and Groups is a plain list
 * of them.
 */
using System.Collections.Generic;

namespace ALLATIA.Core.Studies.Multipoint
{
    public class GroupInfo
    {
        public string Name
        {
            get
            {
                return CPEGroup;
            }
        }
        public string CPEGroup { get; set; }
    }

    public class Groups : List<GroupInfo>
    { 

    }
}
