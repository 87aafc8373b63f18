/*
 * Exposes a route query result point's position and serving-site fields as display-named
 * properties that read and write the wrapped ResultDataPoint. Every setter also sets ObjectState
 * to Updated.
 */
using System.ComponentModel;
using ALLATIA.Core.Tx;
using ALLATIA.Geo;
using ALLATIA.Core.Query;


namespace ALLATIA.Core.Flattened
{
    public class QueryResultsRoute : ALLATIABaseObject
    {
        private ResultDataPoint _resultData = new ResultDataPoint();
        [DisplayName("Latitude")]
        public double Latitude
        {
            get { return _resultData.Latitude; }
            // Marking the state after writing flags the object as changed whenever any of these
            // properties is assigned, even if the new value equals the old one.
            set { _resultData.Latitude = value; ObjectState = ObjectStateType.Updated; }
        }

        [DisplayName("Longitude")]
        public double Longitude
        {
            get { return _resultData.Longitude; }
            set { _resultData.Longitude = value; ObjectState = ObjectStateType.Updated; }
        }
        [DisplayName("Serving Site")]
        public string Server
        {
            get { return _resultData.Server; }
            set { _resultData.Server = value; ObjectState = ObjectStateType.Updated; }
        }
        [DisplayName("Server Result")]
        public string ServerResult
        {
            get { return _resultData.ServerResult; }
            set { _resultData.ServerResult = value; ObjectState = ObjectStateType.Updated; }
        }
        /// <summary>
        /// Construction only wraps the given point and does not change ObjectState.
        /// </summary>
        public QueryResultsRoute(ResultDataPoint data)
        {
            _resultData = data;
        }
    }
}
