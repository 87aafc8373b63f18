// Stand-in for the client of the Cirrus licence service (the suite's subscription and lease
// server, not part of this build). The service always refuses, so no expiry date is ever known.
using System;
using System.Collections.Generic;

namespace ALLATIA.Core.Cirrus
{
    public class ExpirationChecker
    {
        /// <summary>
        /// The licensed items with their expiry dates, as the licence service grants them.
        /// </summary>
        public Dictionary<string, DateTime> GetExpirations()
        {
            throw new UnauthorizedAccessException("The licence service refused the request: no licence data is available.");
        }

        /// <summary>
        /// True when a licensed item expires within 30 days.
        /// </summary>
        public bool IsAnythingExpiring()
        {
            foreach (DateTime expires in GetExpirations().Values)
            {
                if (expires < DateTime.Today.AddDays(30))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
