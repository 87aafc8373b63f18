/*
 * Route study parameters: a route file path, point spacing, an interpolation flag, a remote flag
 * and a study-limit flag. Outside XML reading and writing, the path is stored tokenized and
 * returned untokenized. Every setter, except the path setter during XML input, marks the object
 * Updated. WriteXML names the element RouteStudyParms, the child name that RouteStudyInfos.ReadXML
 * passes to Info, and fixes the field order.
 */
using System.Xml;

using ALLATIA.Util;
using ALLATIA.Core;

namespace ALLATIA.Core.Studies.Route
{
    public class RouteInfo:ALLATIABaseObject
    {
        public string StudyRouteFilename
        {
            get
            {
                // During XML reading or writing the stored tokenized form is used as is, so the
                // file keeps the token and not a machine-specific path.
                if (ReadingXML || WritingXML)
                    return _StudyRouteFilename;
                return PathTokenizer.UntokenizePath(_StudyRouteFilename, false);
            }
            set 
            {
                // XML input stores the value unchanged and does not mark the object Updated; a
                // normal assignment tokenizes the path and marks it.
                if (ReadingXML || WritingXML)
                    _StudyRouteFilename = value;
                else
                {
                    _StudyRouteFilename = PathTokenizer.TokenizedPathInstall(value);
                    ObjectState = ObjectStateType.Updated;
                }
            }
        }

        public double RoutePointSpacing
        {
            get
            {
                return _RoutePointSpacing;
            }
            set
            {
                _RoutePointSpacing = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public bool InterpolatePointsAlongRoute
        {
            get
            {
                return _InterpolatePointsAlongRoute;
            }
            set
            {
                _InterpolatePointsAlongRoute = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public bool UseRemote
        {
            get
            {
                return _bUseRemote;
            }
            set
            {
                _bUseRemote = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public bool UseStudyLimit
        {
            get
            {
                return _bUseStudyLimit;
            }
            set
            {
                _bUseStudyLimit = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Defaults: empty path, spacing 0.5, interpolation on, remote on, study limit off.
        /// </summary>
        private string _StudyRouteFilename = "";
        private double _RoutePointSpacing = 0.5;
        private bool _InterpolatePointsAlongRoute = true;
        private bool _bUseRemote = true;
        private bool _bUseStudyLimit;
        private static string _sTxGroup = "";

        public RouteInfo() { }
        /// <summary>
        /// Copies the five stored fields directly, including the still-tokenized path, bypassing
        /// the setters, so the copy is not marked Updated.
        /// </summary>
        public RouteInfo(RouteInfo info)
        {
            this._StudyRouteFilename = info._StudyRouteFilename;
            this._RoutePointSpacing = info._RoutePointSpacing;
            this._InterpolatePointsAlongRoute = info._InterpolatePointsAlongRoute;
            this._bUseRemote = info._bUseRemote;
            this._bUseStudyLimit = info._bUseStudyLimit;
        }

        /// <summary>
        /// Joins the raw fields with no separator; the defaults give "0.5TrueTrueFalse", with the
        /// empty path adding nothing.
        /// </summary>
        public override string ToString()
        {
            string str = _StudyRouteFilename.ToString();
            str += _RoutePointSpacing.ToString();
            str += _InterpolatePointsAlongRoute.ToString();
            str += _bUseRemote.ToString();
            str += _bUseStudyLimit.ToString();
            return str;
        }

        public override bool WriteXML(XmlNode theNode)
        {
            m_XMLName = "RouteStudyParms";
            string[] strings = {"StudyRouteFilename", "RoutePointSpacing", "InterpolatePointsAlongRoute", "UseRemote", "UseStudyLimit" };
            m_XMLWriteOrder = strings;
            return base.WriteXML(theNode);
        }
    }
}
