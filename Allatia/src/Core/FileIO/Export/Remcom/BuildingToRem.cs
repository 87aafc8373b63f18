using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using allatia.mcs;

namespace ALLATIA.Core.FileIO.Export.Remcom
{
    /// <summary>
    /// Class to convert the allatia McsFile into an equivalent set of Remcom
    /// REMBATCH STR module commands.
    /// </summary>
    class buildingToRem
    {
        /// <summary>
        /// Walls, roof and material values are written as plain coordinate text, ten fixed decimals
        /// with no thousands separator.
        /// </summary>
        private static string f = "###0.0000000000";
        private static readonly string n = "\n";

        private String label;  // label for this building
        private double top;
        private double bot;
        private int mat;

        Structure st;
        List<tempPoint> stc;

        /// <summary>
        /// Constructor of a buildiing
        /// </summary>
        /// <param name="_st">An input Structure</param>
        /// <param name="_tempPts">The points defind in the structure</param>
        /// <param name="_bot">The bottom z-value of this building</param>
        /// <param name="_top">And at what height is the top?</param>
        public buildingToRem(Structure _st, List<tempPoint> _tempPts, double _bot, double _top)
        {
            // The tempPoint list is the source of wall and roof coordinates, while the Structure
            // supplies the building id, the roof key and the point count.
            st = _st;
            top = _top;
            bot = _bot;
            label = "building " + st.buildingId;
            
            // A null point list is treated like an empty one, and the points are then copied from
            // the Structure itself.
            if (_tempPts == null) stc = new List<tempPoint>();
            else  stc = _tempPts;

            // A caller-supplied non-empty list is used as given, so it must hold at least st.Count
            // points or the wall loop overruns it.
            if (stc.Count == 0)
                for (int i = 0; i < st.Count; i++)
                    stc.Add(new tempPoint( st[i]));
        }

        /// <summary>
        /// Returns a list of strings that define a structure for Remcom from this building
        /// </summary>
        /// <returns></returns>
        public List<string> getStructureString()
        {
            List<string> sL = new List<string>();
            sL.Add("begin_<structure> " + label);
            sL.Add("begin_<sub_structure> ");

            int figType = st.figureType;
            int materialindex = st[0].materialId;

            // The loop runs to st.Count - 1 because each wall joins point i to point i+1. A closed
            // outline with the first point repeated at the end gives one wall per edge, for
            // example 5 points give 4 walls. Each face takes the material of its starting point.
            for (int i = 0; i < st.Count - 1; i++)
              sL.AddRange(AddAWall(stc[i], stc[i+ 1], i));

            // add a roof
            if ((st.mcsBaseTopKey == McsBaseTopKey.Enclosed) || (st.mcsBaseTopKey == McsBaseTopKey.Topped))
                sL.AddRange(AddTheRoof());

            sL.Add("end_<sub_structure>");
            sL.Add("end_<structure>");
            return sL;
        }

        #region - Private helper funcitons

        /// <summary>
        /// The roof is a single flat face at the top height. It drops the last point, which assumes
        /// that point repeats the first in a closed outline.
        /// </summary>
        private List<string> AddTheRoof()
        {
            double height = top;
            List<string> sL = new List<string>();
            sL.Add("begin_<face> ");
            sL.Add ("Material " + st.TopMaterialType);

            int nPulled = (st.Count - 1) ;
            sL.Add("nVertices " + nPulled);
            for (int i = 0; i < nPulled; i++)
                sL.Add(getLine(stc[i].x, stc[i].y, height));

            sL.Add("end_<face> ");

            return sL;
        }

        /// <summary>
        /// Returns a set of strings to define a rectangular wall
        /// </summary>
        /// <param name="p"></param>
        /// <param name="q"></param>
        /// <param name="indx"></param>
        /// <returns></returns>
        private List<string> AddAWall(tempPoint p, tempPoint q, int indx)
        {
            List<string> sL = new List<string>();
            sL.Add("begin_<face> " + indx);
            sL.Add("Material " + p.materialId);
            sL.Add("nVertices 4");
            sL.Add(getLine(p.x, p.y, top));
            sL.Add(getLine(q.x, q.y, top));
            sL.Add(getLine(q.x, q.y, bot));
            sL.Add(getLine(p.x, p.y, bot));
            sL.Add("end_<face> ");
            return sL;
        }

        /// <summary>
        /// The three values are separated by single spaces, in x, y, z order.
        /// </summary>
        private string getLine(double a, double b, double c)
        {
            return (a.ToString(f, CultureInfo.InvariantCulture) + " " + b.ToString(f, CultureInfo.InvariantCulture) + " " + c.ToString(f, CultureInfo.InvariantCulture));
        }

        #endregion

    }
}
