/*
 * Base for area queries over a polygon. A derived class implements ReadPoints to fill the shared
 * StudyResult, and RunQuery drives it by parsing the polygon description and passing the shape and
 * any ellipse parameters down. ToStringList and ToTableList render the result, and
 * ConvertSquareArea gives derived classes an area in the project's measurement system.
 */
using ALLATIA.Core.ALLATIAColor;
using static ALLATIA.Core.Query.Study;
using ALLATIA.Geo.LatLng;
using System;
using System.Collections.Generic;
using System.Linq;
using Enum = System.Enum;

namespace ALLATIA.Core.Query
{
    public abstract class DB
    {
        public enum QueryType
        {
            CLUTTER,
            TERRAIN
        }

        public Study.StudyResult StudyResults
        {
            get { return _StudyResult; }
        }

        public DB(int view, string polygonFile, ALLATIAColorMap colorMap)
        {
            _View = view;
            _PolygonFile = polygonFile;
            _ColorMap = colorMap;
        }

        /// <summary>
        /// Each call runs ReadRawData again and returns whatever _StudyResult holds afterwards.
        /// That is the instance created with the object unless a derived class replaces it.
        /// </summary>
        public StudyResult RunQuery()
        {
            ReadRawData();
            return _StudyResult;
        }

        /// <summary>
        /// Reads the polygon buffer from the polygon file and determines the appropriate query type and calls that correct class method.
        /// NOTE: Requires that we sanitize the buffer first
        /// </summary>
        protected void ReadRawData()
        {
            char[] split = {';'};
            // _PolygonFile is a semicolon-separated description: the split parts feed the ellipse
            // parsing, while the whole string goes to GimmeBNA.
            string[] polygonFile = _PolygonFile.Split(split);

            ServiceBoundaryFile shape = ShapeHelper.GimmeBNA(_PolygonFile);

            double svgRadiusLng = 0, svgRadiusLat = 0, ellipseCenterLng = 0, ellipseCenterLat = 0;

            // For non-ellipse shapes, the radii and center stay 0. EllipseData takes the center
            // latitude before longitude, whereas ReadPoints takes longitude first.
            if (_PolygonFile.Contains("Ellipse"))
            {
                ShapeHelper.EllipseData(polygonFile, ref svgRadiusLng, ref svgRadiusLat, ref ellipseCenterLat,
                    ref ellipseCenterLng); //these values are used for color lookup
            } // ellipse

            ReadPoints(ellipseCenterLng, ellipseCenterLat, svgRadiusLng, svgRadiusLat, shape);
        }

        protected abstract void ReadPoints(double ellipseCenterLng, double ellipseCenterLat, double a2, double b2,
            ServiceBoundaryFile bna);

        public abstract List<string> ToStringList();

        public abstract List<List<string>> ToTableList();

        protected List<string> _ResultText = new List<string>();

        protected ALLATIAColorMap _ColorMap;

        protected double _GridSpacing;

        protected float _GridSpacingOrig;

        protected StudyResult _StudyResult = new StudyResult();

        protected int _View;

        protected string _PolygonFile;

        protected double ConvertSquareArea(double squareAreaInKMorM)
        {
            var area = squareAreaInKMorM;

            // Only the English system converts. The factors turn square kilometres into square
            // miles and square metres into square feet, chosen by _GridSpacingOrig. That field
            // stays 0, selecting square feet, unless a derived class sets it. Example: 10 with a
            // spacing of 0.05 gives 3.86102.
            if (MapPrefInfo.MeasurementSystem == Geo.MeasurementSystem.ENGLISH)
            {
                if (_GridSpacingOrig >= 0.001)
                    area = squareAreaInKMorM * 0.386102;
                else
                    area = squareAreaInKMorM * 10.7639;
            }

            return area;
        }
    }
} // namespace ALLATIA.Core.Query
