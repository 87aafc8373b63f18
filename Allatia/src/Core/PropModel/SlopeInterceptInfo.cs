/*
 * Holds slope-intercept settings: a break-point count and three parallel arrays of distances,
 * powers and slopes, each sized to five entries. The default constructor zero-fills the arrays and
 * the copy constructor copies five elements of each into new arrays. ReadXML and WriteXML let the
 * base class handle BreakPoints and move the three arrays through the base class's double-array
 * helpers, taking them by position.
 */
using System;

namespace ALLATIA.Core.PropModel
{
    public class SlopeInterceptInfo : ALLATIABaseObject
    {
        /// <summary>
        /// Sets the length of each array both constructors allocate; the copy constructor also
        /// reads exactly this many elements from its source.
        /// </summary>
        public const int MAX_NUM_OF_SLOPE_INT_BREAK_POINTS = 5;
        public UInt32 BreakPoints
        {
            get { return _BreakPoints; }
            set { _BreakPoints = value; ObjectState = ObjectStateType.Updated; }
        }
        /// <summary>
        /// Defaults to 1 and is not tied to the array length, so the arrays keep five slots
        /// whatever this count says.
        /// </summary>
        private UInt32 _BreakPoints = 1;

        public Double[] Distances
        {
            // The getter returns the stored array itself, so writing an element through it changes
            // this object without marking it Updated; only assigning a whole array does.
            get { return _Distances; }
            set { _Distances = value; ObjectState = ObjectStateType.Updated; }
        }

        public Double[] Powers
        {
            get { return _Powers; }
            set { _Powers = value; ObjectState = ObjectStateType.Updated; }
        }

        public Double[] Slopes
        {
            get { return _Slopes; }
            set { _Slopes = value; ObjectState = ObjectStateType.Updated; }
        }


        private Double[] _Distances = new Double[MAX_NUM_OF_SLOPE_INT_BREAK_POINTS];
        private Double[] _Powers = new Double[MAX_NUM_OF_SLOPE_INT_BREAK_POINTS];
        private Double[] _Slopes = new Double[MAX_NUM_OF_SLOPE_INT_BREAK_POINTS];

        //--------------------------------------------------------------
        // name: Default Constructor
        // description: actual instance creation code
        // parameters: none
        // precondition: valid call
        // postcondition: new instance of this class will be created
        //---------------------------------------------------------------
        public SlopeInterceptInfo()
        {
            // The field initializers already allocate these arrays and new double arrays start at
            // zero, so this reallocation and explicit zero-fill give the same result.
            _Distances = new Double[MAX_NUM_OF_SLOPE_INT_BREAK_POINTS];
            _Powers = new Double[MAX_NUM_OF_SLOPE_INT_BREAK_POINTS];
            _Slopes = new Double[MAX_NUM_OF_SLOPE_INT_BREAK_POINTS];
            for (int i = 0; i < MAX_NUM_OF_SLOPE_INT_BREAK_POINTS; i++)
            {
                _Distances[i] = 0.0;
                _Powers[i] = 0.0;
                _Slopes[i] = 0.0;
            }
        }

        //--------------------------------------------------------------
        // name: Copy Constructor
        // description: clone a SlopeInterceptInfo object
        // parameters: none
        // precondition: valid call
        // postcondition: new instance of this class will be created
        //---------------------------------------------------------------
        public SlopeInterceptInfo(SlopeInterceptInfo info)
        {
            _BreakPoints = info._BreakPoints;

            _Distances = new Double[MAX_NUM_OF_SLOPE_INT_BREAK_POINTS];
            _Powers = new Double[MAX_NUM_OF_SLOPE_INT_BREAK_POINTS];
            _Slopes = new Double[MAX_NUM_OF_SLOPE_INT_BREAK_POINTS];
            // Each source array needs at least five elements, or the loop throws
            // IndexOutOfRangeException; values go into freshly allocated arrays, so the copy
            // shares no array with the source.
            for (int i = 0; i < MAX_NUM_OF_SLOPE_INT_BREAK_POINTS; i++)
            {
                _Distances[i] = info._Distances[i];
                _Powers[i] = info.Powers[i];
                _Slopes[i] = info._Slopes[i];
            }

        }

        //--------------------------------------------------------------
        // name: ReadXML
        // description: Read XML and verify SlopeIntercept object type
        // parameters: XML node
        // precondition: n/a
        // postcondition: n/a
        //---------------------------------------------------------------
        public override bool ReadXML(System.Xml.XmlNode node)
        {
            bool success = base.ReadXML(node);
            // Arrays are taken by position, distances from child 0, powers from child 1 and slopes
            // from child 2, matching the order WriteXML writes them; the returned success comes
            // from the base read alone.
            _Distances = ReadXMLDoubleArray(node.ChildNodes[0]);
            _Powers = ReadXMLDoubleArray(node.ChildNodes[1]);
            _Slopes = ReadXMLDoubleArray(node.ChildNodes[2]);
            return success;
        }

        //--------------------------------------------------------------
        // name: WriteXML
        // description: Write the instance to XML as an XmlNode
        // parameters: none
        // precondition: n/a
        // postcondition: n/a
        //---------------------------------------------------------------
        public override bool WriteXML(System.Xml.XmlNode theNode)
        {
            m_XMLName = "SlopeIntercept";
            // Only BreakPoints is in the write order; the three arrays are written by hand below.
            m_XMLWriteOrder = new string[] {
                                                              "BreakPoints"
                                                          };
            bool success = base.WriteXML(theNode);
            {
                // Relies on base.WriteXML having appended the SlopeIntercept element last; the
                // arrays are written into LastChild even if base.WriteXML reported failure.
                System.Xml.XmlNode tNode = theNode.LastChild;
                WriteXMLDoubleArray(tNode, "distances", _Distances);
                WriteXMLDoubleArray(tNode, "powers", _Powers);
                WriteXMLDoubleArray(tNode, "slopes", _Slopes);
            }
            return success;
        }
    }
}
