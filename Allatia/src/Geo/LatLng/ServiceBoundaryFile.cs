/*
 * Holds a service area as a list of boundary chains, each a list of polygons, built from in-memory
 * point lists or from a text file. The file constructor checks the first header row. If that
 * header carries code 2, it walks header-and-point blocks and starts a new chain at each code-2
 * header. Otherwise it reads the whole file as one polygon. Valid records whether loading produced
 * data. SetupBounds must be called to fill theBounds. PointIsIn reports a hit as soon as any chain
 * reports one.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ALLATIA.Geo.Coords;
using System.IO;
using System.Globalization;
using ALLATIA.Util;

namespace ALLATIA.Geo.LatLng {

    public class ServiceBoundaryFile:List<BoundaryChain> {

        public bool Valid;
        /// <summary>
        /// Filled only by SetupBounds; neither constructor sets it.
        /// </summary>
        public LatLngBounds theBounds;

        public bool IsValid() {
            return Valid;
        }
            
        // super slow search!
        public bool PointIsIn(LatLongPt a) {
            
            // Linear scan over chains that stops at the first chain containing the point, so its
            // cost grows with the number of chains and polygons.
            foreach (BoundaryChain b in this) {
                if (b.PointIsIn(a))
                    return true;
            }

            return false;
        }

        public bool PointIsIn(double lata, double longa) {
            return this.PointIsIn(new LatLongPt(lata,longa));
        }

        // sets up the bounds of this maps services
        public LatLngBounds SetupBounds() {
            theBounds = new LatLngBounds();

            // get the range for the servicable area
            foreach (BoundaryChain b in this) {
                foreach (BoundaryPolygon c in b) {
                    // Exclusion polygons are skipped, so holes never widen the service box;
                    // file-loaded polygons already have their own bounds from ReadNextPolygon.
                    if (c.IsInclusion) {
                        theBounds.latMax = Math.Max(theBounds.latMax, c.bounds.latMax);
                        theBounds.latMin = Math.Min(theBounds.latMin, c.bounds.latMin);
                        theBounds.lngMax = Math.Max(theBounds.lngMax, c.bounds.lngMax);
                        theBounds.lngMin = Math.Min(theBounds.lngMin, c.bounds.lngMin);
                    }
                }
            }
            return theBounds;
        }

        /// <summary>
        /// Builds a single chain from the given point lists; Valid starts true and is cleared if
        /// any polygon is empty.
        /// </summary>
        public ServiceBoundaryFile(List<LatLongPts> bna) {
            Valid = true;
            // Every point list becomes a polygon in one chain, and that chain's Id is left unset.
            BoundaryChain c = new BoundaryChain();
            foreach (LatLongPts j in bna) {
                BoundaryPolygon d = new BoundaryPolygon(j);
                if (d.Count == 0) {
                    Valid = false;
                }
                c.Add(d);
            }
            this.Add(c);
        }

        public ServiceBoundaryFile(string filen) {
            // A missing file leaves the list empty and Valid false without throwing.
            if (!File.Exists(filen)) {
                this.Valid = false;
                return;
            }
            this.Valid = true;
            string[] lines = File.ReadAllLines(filen);
            string id;
            int items;
            int position=0;
            int inclusion_code = -1;
            // Row 0 is read here only to choose the format; the chained branch rereads this same
            // header on its first pass.
            bool ok = ReadHeaderLine(lines,position,out items, out inclusion_code, out id);
            // Only a well-formed first header with code 2 selects the chained format; any other
            // first row, including an unparsable one, falls back to the single-polygon reader.
            bool is_new_style = ok && (inclusion_code == 2);
            if (!is_new_style) { // version 1
                // Points start at row 1; if the header failed, items is 0, yet the inclusive bound
                // in ReadNextPolygon still scans row 1.
                BoundaryPolygon a = ReadNextPolygon(lines, 1, items, true);
                if (a.Count == 0) {
                    this.Valid = false;
                }
                BoundaryChain c = new BoundaryChain();
                // ReadHeaderLine sets id only for code-2 headers, so here it is usually empty.
                c.Id = id;
                c.Add(a);
                this.Add(c);
            }
            else { // version 2 w/chaining
                int rowOffset = 0;
                BoundaryChain c = null;
                bool is_inclusion = true;
                // Each block is one header row followed by items point rows. For example, a header
                // at row 0 with items 3 puts points on rows 1–3, and the next header is read from
                // row 4. The loop ends at the first header that fails to parse.
                for (; ok; ) {
                    ok = ReadHeaderLine(lines,rowOffset++,out items, out inclusion_code, out id);
                    if (!ok) break;
                    // Code 0 marks the following polygons as exclusions and code 1 marks them as
                    // inclusions; the setting carries over until another header changes it.
                    if (inclusion_code == 0)
                        is_inclusion = false;
                    if (inclusion_code == 1)
                        is_inclusion = true;
                    // A code-2 header stores the previous chain, opens a new one and resets to
                    // inclusion.
                    if (inclusion_code == 2) {
                        is_inclusion = true;
                        if (c != null) // flush last chain...
                            this.Add(c);
                        c = new BoundaryChain(); // spawn new chain
                        c.Id = id;
                    }
                    // c is never null here, because this branch runs only when row 0 had code 2,
                    // which creates the first chain.
                    BoundaryPolygon a = ReadNextPolygon(lines, rowOffset, items, is_inclusion);
                    c.Add(a);
                    rowOffset += items;
                }
                if (c != null)
                    this.Add(c);
                if (this.Count == 0)
                    this.Valid = false;
            }
        }

        /// <summary>
        /// Accepts a CSV row with exactly three fields: a marker, a code optionally followed by
        /// "|id", and a point count. It returns false past the end of the file, for another field
        /// count, for a wrong marker or for a code outside 0–2, but still fills the outputs from
        /// the row.
        /// </summary>
        public bool ReadHeaderLine(string[] lines, int position, out int items, out int inclusion_code, out string id) {
            id = "";
            items = 0; 
            inclusion_code=0;
            if (position>=lines.Length)
                return false;
            string[] row = CSV.ParseRow(lines[position]);
            if (row.Length == 3) {
                bool ok = (row[0] == "*ALLATIA_SAB_Polygon*") ;
                string inclusionbasestr = row[1].Replace(" ", "").Replace("\"", "");
                // format is <number >| <id string >   some examples 2|21990SCPA2 2|21990SCPA3  2
                if (inclusionbasestr.Length > 0) {
                    // Only the first character is read as the code, so "2|A" gives code 2 and id
                    // "A". An empty or non-digit field leaves the code at 0, which passes the
                    // range check.
                    if (int.TryParse(inclusionbasestr.Substring(0, 1), out inclusion_code) && inclusion_code==2) { // chain of blobs
                        string[] chainstr = inclusionbasestr.Split('|');
                        if (chainstr.Length>1)
                            id=chainstr[1];
                    }
                }
                // A non-numeric count leaves items at 0.
                int.TryParse(row[2], out items);
                return (ok && (inclusion_code >= 0 && inclusion_code < 3)) ;
            }
            return false;
        }

        public BoundaryPolygon ReadNextPolygon(string[] lines, int startposition, int firstItemLength, bool is_inclusion) {
            BoundaryPolygon polygon = new BoundaryPolygon();
            polygon.IsInclusion = is_inclusion;
            // Scans firstItemLength+1 rows, stopping at the end of the file. The extra row is
            // normally the next header, whose marker field fails to parse as a number.
            for (int i = startposition; i <= startposition + firstItemLength && i < lines.Length; i++) {
                string[] x = lines[i].Split(',');
                if (x.Length>1) {
                    LatLongPt pt = new LatLongPt();
                    // Longitude comes first and latitude second, parsed with the invariant
                    // culture; rows that fail are skipped, so the polygon can hold fewer points
                    // than the count.
                    if (Double.TryParse(x[0], NumberStyles.Float, CultureInfo.InvariantCulture, out pt.longitude)
                        && Double.TryParse(x[1], NumberStyles.Float, CultureInfo.InvariantCulture, out pt.latitude)) {
                        polygon.Add(pt);
                    }
                }
            }
            // Computes this polygon's own bounds so that the file-level SetupBounds can merge
            // them.
            polygon.SetupBounds();
            return polygon;
        }
    }
}
