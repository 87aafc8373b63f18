/*
 * Maps string keys to RFGroups values, adding nothing to Dictionary.
 */
using System.Collections.Generic;

namespace ALLATIA.Core
{
    public class RFGroupsContainer : Dictionary<string, RFGroups>
    {
        public RFGroupsContainer() { }
    }
}
