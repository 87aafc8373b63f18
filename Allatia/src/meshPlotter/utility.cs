/*
 * Picks a repeatable random set of distinct street points and makes each one a gateway uro with a
 * sequential ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AMeshModel;
using AMeshModel.SOLNEVAN;
using ALLATIA.Geo.LatLng;
using System.Windows.Forms;


namespace meshPlotter
  { public class utility
      {
        public static UROList CreateSomeGateways(List<LatLongPts> bna, int desired, ref int NextID)
          { HashSet<double_pair> allPts = new HashSet<double_pair>();
            foreach (LatLongPts qq in bna)
              { foreach (LatLongPt pt in qq)
                  { double_pair q = new double_pair(pt.longitude, pt.latitude);
                    allPts.Add(q);
                  }
              }
            Random rr = new Random(21);
            int count = allPts.Count;
            // Caps the request at half the distinct points so the random draw can finish: 10
            // points and desired 8 give 5. The fixed seed repeats the picks.
            if (desired > count / 2) { desired = count / 2; }
            HashSet<double_pair> ptl = new HashSet<double_pair>();
            while (ptl.Count < desired)
              { ptl.Add(allPts.ElementAt(rr.Next(count)));
              }
            UROList gws = new UROList();
            foreach (double_pair k in ptl)
              { PtResult ptr = new PtResult(k.lat, k.lng, 0, 0);
                // Advances NextID per gateway, so the caller's counter resumes after the last ID
                // used.
                gws.AddGateWay(new AMeshModel.SOLNEVAN.uro(ptr, NextID++));
              }
            return gws;
          }
      }
  }
