/*
 * Holds one wall segment as two endpoints, base and top heights, a material id and an ordinal, and
 * converts it to and from a JSON-like string. ToString writes the fields in a fixed order, and
 * FromJson reads them back by position after splitting on commas, so both must keep the same field
 * order and separators. Only the endpoints can change after construction.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace allatia.WPFViews
{
    public class WallData
    {
        private int ordNum;
        private Point pt1;
        private Point pt2;
        private int materialIdNum;
        private double baseHt;
        private double topHt;

        public int OrdNum
        {
            get { return ordNum; }
        }

        public Point Point1
        {
            get { return pt1; }
            set { pt1 = value; }
        }


        public Point Point2
        {
            get { return pt2; }
            set { pt2 = value; }
        }

        public int MaterialIdNum
        {
            get { return materialIdNum; }
        }

        public double BaseHt
        {
            get { return baseHt; }
        }

        public double TopHt
        {
            get { return topHt; }
        }

        public WallData (int materialIdNum, Point pt1, Point pt2, double baseHt, double topHt, int ordNum)
        {
            this.materialIdNum = materialIdNum;
            this.pt1 = pt1;
            this.pt2 = pt2;
            this.baseHt = baseHt;
            this.topHt = topHt;
            this.ordNum = ordNum;
        }

        /// <summary>
        /// Writes a leading ESIMWallData entry that FromJson skips, then pt1, pt2, a quoted baseHt,
        /// and a bare topHt and ordNum. The material id is not written.
        /// </summary>
        public override string ToString()
        {
            return  "{\"ESIMWallData\": ESIMWallData, " +
                    "\"pt1\": " + '\"' + pt1 + '\"' + ", " + 
                    "\"pt2\": " + '\"' + pt2 + '\"' + ", " + 
                    "\"baseHt\": " + '\"' + baseHt + '\"' + ", " +
                    "\"topHt\": " + topHt + ", " +
                    "\"ordNum\": " + ordNum + "}";
        }

        //"{\"pt1\": \"(1492, 1327)\", \"pt2\": \"(1598, 1327)\", \"baseHt\": 8.2105263157894761, \"topHt\": 8.2105263157894761}"
        public static WallData FromJson (string jsonString)
        {
            string[] splitJsonLines = jsonString.Split(',');

            // Fewer than eight comma pieces means a field is absent, so null is returned before
            // any index is read. Piece 0 holds the leading entry and is not read.
            if (splitJsonLines.Length < 8)
                return null;

            // The X value follows "(" or the opening quote in one piece, and the Y value comes before ")" or the closing quote in the next.
            // For example, "(1492" and " 1327)" give the point (1492, 1327).
            int ndx = splitJsonLines[1].LastIndexOfAny(new[] { '(', '"' });
            string leftChars = splitJsonLines[1].Substring(ndx+1);
            ndx = splitJsonLines[2].IndexOfAny(new[] { ')', '"' });
            string rightChars = splitJsonLines[2].Substring(0, ndx);

            double sidePt1 = 0.0;
            double sidePt2 = 0.0;
            // A value that fails to parse sets the coordinate to 0 rather than throwing.
            double.TryParse(leftChars, out sidePt1);
            double.TryParse(rightChars, out sidePt2);

            Point pt1 = new Point(sidePt1, sidePt2);

            ndx = splitJsonLines[3].LastIndexOfAny(new[] { '(', '"' });
            leftChars = splitJsonLines[3].Substring(ndx + 1);
            ndx = splitJsonLines[4].IndexOfAny(new[] { ')', '"' });
            rightChars = splitJsonLines[4].Substring(0, ndx);

            double.TryParse(leftChars, out sidePt1);
            double.TryParse(rightChars, out sidePt2);

            Point pt2 = new Point(sidePt1, sidePt2);

            // Skipping two characters passes the colon and the space after it. The quotes around
            // baseHt are trimmed next, while topHt is written bare and needs no trim.
            ndx = splitJsonLines[5].IndexOf(":");
            string valStr = splitJsonLines[5].Substring (ndx + 2);
            double baseHt = 0.0;
            double.TryParse(valStr.Trim('"'), out baseHt);

            ndx = splitJsonLines[6].IndexOf(":");
            valStr = splitJsonLines[6].Substring(ndx + 2);
            double topHt = 0.0;
            double.TryParse(valStr, out topHt);

            ndx = splitJsonLines[7].IndexOf(":");
            valStr = splitJsonLines[7].Substring(ndx + 2);
            // The ordinal is the last piece, so it ends with the closing brace, and only the text
            // before the brace is kept. For example, the piece ' "ordNum": 3}' gives "3".
            int removeLastChar = valStr.IndexOf("}");
            valStr = valStr.Substring(0, removeLastChar);
            int ordNum = 0;
            int.TryParse(valStr, out ordNum);
           

            // The string carries no material id, so it is always 0 here.
            return new WallData (0, pt1, pt2, baseHt, topHt, ordNum);
        }
    }
}
