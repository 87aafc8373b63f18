using System;
using System.Collections.Generic;
using System.Linq;
using ALLATIA.Util;
using System.IO;
using System.Globalization;

namespace ALLATIA.Geo.LatLng
{
    /// <summary>
    /// This is a class to read/write BNA files 
    /// Routines to deal with Bounding Box files
    /// </summary>
    public class Bna
    {
        /*
         * First line says declares the polygon should be filled ( or not ) and its name:
"NAME, "1", 5,1"
W address of upper left corner of box
N address of upper left corner of box
W address of lower right corner of box
N address of lower right corner of box
W address of upper left corner of box
N address of upper left corner of box
*/

        /// <summary>
        /// reads in the TOP item from a BNA (Bounding NA#### box) file. 
        /// This is the first frag in a BNA file.
        /// </summary>
        public static bool ReadTopItemFromBna(string filen, ref List<LatLongPt> lis)
        {
            // A missing file returns false and leaves lis untouched. Any other failure replaces
            // lis with a new list first.
            if (!File.Exists(filen))
                return false;
            
            lis = new List<LatLongPt>(); 
            try
            {
                string[] lns = File.ReadAllLines(filen);
                // The first line is the header. Its third CSV field holds the point count, and
                // only that many following lines are read.
                string[] pts = CSV.ParseRow(lns[0]);
                if (pts.Length < 3)
                    return false;
                Int32 cnt;
                if (!Int32.TryParse(pts[2].Trim(),out cnt))
                    return false;
                // The count is taken as written. A negative count reads nothing and still returns
                // true.
                for (int i = 1; i <= cnt && i < lns.Length; ++i)
                {
                    string[] pnts = lns[i].Split(',');
                    if (pnts.Length <= 1)
                        continue;
                    LatLongPt p = new LatLongPt();
                    // Each point line is longitude first, then latitude. Lines that do not parse
                    // are skipped silently, so lis can hold fewer than cnt points.
                    if (!Double.TryParse(pnts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out p.longitude))
                        continue;
                    if (!Double.TryParse(pnts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out p.latitude) )
                        continue;
                    lis.Add(p);
                }
                return true;
            }
            catch (Exception) 
            { 
                return false; 
            }
        }

        /// <summary>
        /// Write stuff out in BNA format
        /// </summary>
        public static void WriteBna(string filen, List<LatLongPts> frags) // write out wire frags as BNA items
        {
            // Each frag takes one header line plus one line per point, so the array is sized
            // exactly before filling.
            int lines = 0;
            foreach (LatLongPts lp in frags)
                lines += lp.Count + 1;
            string[] lnos = new string[lines];

            int i = 0;
            foreach (LatLongPts llp in frags)
            {
                // The sign of the count carries the closed flag: positive means closed, negative
                // means open. ReadItemsFromBna with LatLongPts reverses this.
                int d = llp.closed ? llp.Count : (-llp.Count);
                lnos[i++] = llp.label + ", " + llp.label2 + ", " + d.ToString();
                foreach (LatLongPt llpt in llp)
                    lnos[i++] = llpt.ToBnaString();
            }
            File.WriteAllLines(filen, lnos);
        }

        /// <summary>
        /// specialized function to deal with a 
        /// bna surface "case" line entry which 
        /// has  and extra property embedded
        ///  in it
        /// I.E.
        /// "CO23", "ROOFBRD", 50,1
        /// </summary>
        static bool ParseHeaderCaseExtraComma(string lineIN, out string s1, out string s2, out int num)
        {
            char[] trimc = new char[] {' ', ','};
            num = 0;
            // Splitting on the quote character puts the two quoted names at odd indices 1 and 3.
            // The text after the last closing quote, such as ", 50,1", is at index 4.
            string[] spls = lineIN.Split('"');

            if (spls.Length >= 4)
            {
                s1 = spls[1];
                s2 = spls[3];
            }
            else
            {
                s1 = "";
                s2 = "";
                return false;
            }
            // Only the first comma field after the second name is parsed, so a
            // trailing ",1" after the count is ignored here.
            string last = spls[4].Trim(trimc).Split(',')[0].Trim();
            if (!Int32.TryParse(last,out num))
            {
                return false;
            }
            return true;
        }

        public static bool ReadItemsFromBna(string filen, out List<LatLongPts> frags, out string errMsg) // get ALL wire frags (not zones) from a BNA file
        {
            errMsg = "no error";
            frags = new List<LatLongPts>();
            if (!File.Exists(filen))
            {
                errMsg = "File: " + filen + " was not found";
                return false;
            }
            string[] lines = File.ReadAllLines(filen);
            int ln = 0;
            // The loop stops before the last line, because a header on the final line could have
            // no points after it.
            while (ln < lines.Length - 1)
            {
                LatLongPts frag = new LatLongPts();
                string[] hdrs = lines[ln].Split(',');
                if (hdrs.Length < 3)
                {
                    errMsg = "File: " + filen + " line num " + ln 
                        + "  header line not enough arguments: \n" + lines[ln];
                    return false;
                }
                int nlines = 0;
                // More than three comma fields means quoted names with an extra property. That
                // form is parsed by the quote-based helper instead of the plain split.
                if(hdrs.Length > 3)
                {
                    if (!ParseHeaderCaseExtraComma(lines[ln], out frag.label, out frag.label2, out nlines))
                    {
                        errMsg = "File: " + filen + " line num " + ln 
                            + " not parsed correctly:\n" + lines[ln];
                        return false;
                    }

                }
                else
                {
                    // In the plain three-field form, the labels keep any quotes and spaces exactly
                    // as written in the file.
                    frag.label = hdrs[0];
                    frag.label2 = hdrs[1];
                    if (!Int32.TryParse(hdrs[2].Trim(), out nlines))
                    {
                        errMsg = "File: " + filen + " line num " + ln 
                            + " count not parsed correctly:\n" + lines[ln];
                        return false;
                    }
                }
                // Negative counts mark open polylines. A count of zero or more marks the frag as
                // closed.
                if (nlines < 0)
                    nlines = Math.Abs(nlines); // allow -ve values for count
                else
                    frag.closed = true;
                // If the header claims more points than the file has lines, reading stops. Frags
                // already read are kept, and true is still returned.
                if (ln + nlines >= lines.Length)
                    break; // error, count of lines incorrect

                for (int i = ln + 1; i <= ln + nlines && i < lines.Length; ++i)
                {
                    string[] pnts = lines[i].Split(',');
                    if (pnts.Length <= 1)
                        continue;
                    LatLongPt llp = new LatLongPt();
                    if (!Double.TryParse(pnts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out llp.longitude))
                        continue;
                    if (!Double.TryParse(pnts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out llp.latitude))
                        continue;
                    frag.Add(llp);
                }
                // The cursor jumps by the declared count, not by the points parsed. Skipped bad
                // point lines therefore do not shift the next header.
                ln += nlines + 1;
                frags.Add(frag);
            }
            return true;
        }

        /// <summary>
        /// Read in all frags from a bna file
        /// </summary>
        public static bool ReadItemsFromBna(string filen, out List<List<LatLongPt>> frags, out string errMsg) // get ALL wire frags (not zones) from a BNA file
        {
            errMsg = "no error";
            frags = new List<List<LatLongPt>>();
            if (!File.Exists(filen))
            {
                errMsg = "File: " + filen + " was not found";
                return false;
            }

            string[] lines = File.ReadAllLines(filen);
            int ln = 0;
            while (ln < lines.Length - 1)
            {
                List<LatLongPt> frag = new List<LatLongPt>();
                string[] hdrs = lines[ln].Split(',');
                if (hdrs.Length < 3)
                {
                    errMsg = "File: " + filen + "   line num " + ln + " header line not enough arguments:\n" + lines[ln];
                    return false;
                }
                int nlines = 0;
                if (hdrs.Length > 3)
                {
                    string dummy,dummy2; 
                    if (!ParseHeaderCaseExtraComma(lines[ln], out dummy, out dummy2, out nlines))
                    {
                        errMsg = "File: " + filen + "  line num " + ln + " not parsed correctly:\n" + lines[ln];
                        return false;
                    }

                }
                else
                {
                    if (!Int32.TryParse(hdrs[2].Trim(), out nlines))
                    {
                        errMsg = "File: " + filen + " line num " + ln + " count not parsed correctly:\n" + lines[ln];
                        return false;
                    }
                }
                
                // This overload discards the labels and the closed/open sign, keeping only the
                // points.
                nlines = Math.Abs(nlines); // always use positivity
               
                if (ln + nlines >= lines.Length)
                    break; // error, count of lines incorrect
                
                for (int i = ln + 1; i <= ln + nlines && i < lines.Length; ++i)
                {
                    string[] pnts = lines[i].Split(',');
                    if (pnts.Length <= 1)
                        continue;
                    LatLongPt llp = new LatLongPt();
                    if (!Double.TryParse(pnts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out llp.longitude))
                        continue;
                    if (!Double.TryParse(pnts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out llp.latitude))
                        continue;
                    frag.Add(llp);
                }
                ln += nlines + 1;
                frags.Add(frag);
            }
            return true;
        }

        // looks up all street bna files in dir folder and collects those streets or wire frags that intersect the service boundary zone
        public static bool TryGetStreetFrags(
            ServiceBoundaryFile sabf,
            string bnaDir, 
            out List<List<LatLongPt>> in_poly_frags, 
            out string msg) // discovers street frags from a street bna directory.
        {
            msg = "";
            in_poly_frags = new List<List<LatLongPt>>();
            if(!Directory.Exists(bnaDir))
            {
                msg = "Bna street Directory doesn't exist." + bnaDir;
                return false;
            }
            // Files are read one by one. A failed file still contributes any frags it parsed
            // before the failure, and only the last error message is kept in msg.
            string[] files = Directory.GetFiles(bnaDir, "*.bna");

            List<List<LatLongPt>> frags = new List<List<LatLongPt>>(); // all frags
            string smsg;
            int numErrs = 0;
            bool ok;
            foreach (string fil in files)
            {
                ok = ReadItemsFromBna(fil, out frags, out smsg);
                if (!ok)
                {
                    msg = smsg;
                    ++numErrs;
                }
                foreach (List<LatLongPt> frag in frags) // pick those streets in the zone
                {
                    foreach (LatLongPt llp in frag)
                    {
                        // A frag is taken whole as soon as any one of its points lies inside the
                        // boundary. It is added once, thanks to the break.
                        if (sabf.PointIsIn(llp))
                        {
                            in_poly_frags.Add(frag);
                            break;
                        }
                    }
                }
            }
            // True only if every file read without error. in_poly_frags is filled either way.
            return (numErrs == 0);
        }

        /// <summary>
        /// A simple projection 
        /// Projects from Longitude ,Latitude to a space where the lat,long scales are the same:
        /// So it the only distortion is due to the earth's geometry, say in the Mid-latitude Northern Hemisphere, etc.
        /// x = K*long
        /// y = lat
        /// for x & y in (scaled) degress.
        /// In the space x,y the distance between points is more real, bearings are A LOT more real, The area and ratios
        /// of areas are both a lot more real than in x=long , y= lat space.
        /// K = cosine(refLatitude) where refLatitude say the latutude from which the distortion is greatest in your problem
        /// </summary>
        /// <param name="pts"></param>
        /// <param name="K"></param>
        public static void SimpleProjection(ref List<List<LatLongPt>> pts, double K)
        {
            // need to scale longitudes by a factor
            for(int i=0; i < pts.Count; ++i)
            {
                List<LatLongPt> llp = pts[i];
                foreach(LatLongPt p in llp)
                {
                    // The points are changed in place, so every other reference to the same points
                    // sees the scaled longitudes. Applying this twice scales by K squared.
                    p.longitude *= K;
                }
                // This assignment puts back the same list object, so it has no effect beyond the
                // in-place change.
                pts[i] = llp;
            }
        }
        // simple projection on one frag
        public static void SimpleProjection(ref List<LatLongPt> pts, double K)
        {
            foreach (LatLongPt p in pts)
                p.longitude *= K;
        }
        // simple projection on one latlong
        public static void SimpleProjection(ref LatLongPt pt, double K)
        {
            pt.longitude *= K;
        }

        // All projections for latlonglabelpts

        public static void SimpleProjection(ref List<List<LatLongLabelPt>> pts, double K)
        {
            // need to scale longitudes by a factor
            for (int i = 0; i < pts.Count; ++i)
            {
                List<LatLongLabelPt> llp = pts[i];
                foreach (LatLongLabelPt p in llp)
                {
                    p.longitude *= K;
                }
                pts[i] = llp;
            }
        }
        // simple projection on one frag
        public static void SimpleProjection(ref List<LatLongLabelPt> pts, double K)
        {
            foreach (LatLongLabelPt p in pts)
                p.longitude *= K;
        }
        // simple projection on one latlong
        public static void SimpleProjection(ref LatLongLabelPt pt, double K)
        {
            pt.longitude *= K;
        }

        // All projections for latlngheightlabelpts

        public static void SimpleProjection(ref List<List<LatLngHeightLabelPt>> pts, double K)
        {
            // need to scale longitudes by a factor
            for (int i = 0; i < pts.Count; ++i)
            {
                List<LatLngHeightLabelPt> llp = pts[i];
                foreach (LatLngHeightLabelPt p in llp)
                {
                    p.longitude *= K;
                }
                pts[i] = llp;
            }
        }
        // simple projection on one frag
        public static void SimpleProjection(ref List<LatLngHeightLabelPt> pts, double K)
        {
            foreach (LatLngHeightLabelPt p in pts)
                p.longitude *= K;
        }
        // simple projection on one latlong
        public static void SimpleProjection(ref LatLngHeightLabelPt pt, double K)
        {
            pt.longitude *= K;
        }

    }
}
