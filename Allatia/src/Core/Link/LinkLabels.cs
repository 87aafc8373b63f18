/*
 * Holds the annotation text for a link plot: seven notes, a title, a subtitle, a creation date and
 * a figure label, plus a flag for showing the title on the chart. Every setter marks the object
 * Updated, and XML reading and writing are left to ALLATIABaseObject, with WriteXML first
 * supplying the element name and the property order.
 */
using System.Xml;

namespace ALLATIA.Core.Link
{
    public class LinkLabels : ALLATIABaseObject
    {
        /// <summary>
        /// Only the first two notes start with default text; the rest start empty.
        /// </summary>
        private string _Note1 = "Note 1";
        private string _Note2 = "Note 2";
        private string _Note3 = "";
        private string _Note4 = "";
        private string _Note5 = "";
        private string _Note6 = "";
        private string _Note7 = "";
        private string _PlotTitle = "";
        private string _PlotSubtitle = "";
        private string _PlotCreationDate = "";
        private string _FigureLabel = "";

        /// <summary>
        /// The state becomes Updated on every assignment, even when the new value equals the old
        /// one.
        /// </summary>
        public string Note1 { get { return _Note1; } set { _Note1 = value; ObjectState = ObjectStateType.Updated; } }
        public string Note2 { get { return _Note2; } set { _Note2 = value; ObjectState = ObjectStateType.Updated; } }
        public string Note3 { get { return _Note3; } set { _Note3 = value; ObjectState = ObjectStateType.Updated; } }
        public string Note4 { get { return _Note4; } set { _Note4 = value; ObjectState = ObjectStateType.Updated; } }
        public string Note5 { get { return _Note5; } set { _Note5 = value; ObjectState = ObjectStateType.Updated; } }
        public string Note6 { get { return _Note6; } set { _Note6 = value; ObjectState = ObjectStateType.Updated; } }
        public string Note7 { get { return _Note7; } set { _Note7 = value; ObjectState = ObjectStateType.Updated; } }
        public string PlotTitle { get { return _PlotTitle; } set { _PlotTitle = value; ObjectState = ObjectStateType.Updated; } }
        public string PlotSubtitle { get { return _PlotSubtitle; } set { _PlotSubtitle = value; ObjectState = ObjectStateType.Updated; } }
        public string PlotCreationDate { get { return _PlotCreationDate; } set { _PlotCreationDate = value; ObjectState = ObjectStateType.Updated; } }
        public string FigureLabel { get { return _FigureLabel; } set { _FigureLabel = value; ObjectState = ObjectStateType.Updated; } }

        private bool _ShowTitleOnChart = false;  ///< Flag to display the title on the chart
        public bool ShowTitleOnChart { get { return _ShowTitleOnChart; } set { _ShowTitleOnChart = value; ObjectState = ObjectStateType.Updated; } }
        public override bool ReadXML(XmlNode node)
        {
            return base.ReadXML(node);
        }
        public override bool WriteXML(XmlNode linkLabelsNode)
        {
            // The element name and the write order are assigned on every call, before
            // base.WriteXML runs, because the base write reads these inherited fields.
            m_XMLName = "TPathLabels";
            // The twelve names match the properties above; a property needs an entry here to be
            // included in the order handed to the base write.
            string[] m_Order = new string[]{
                "Note1",
                "Note2",
                "Note3",
                "Note4",
                "Note5",
                "Note6",
                "Note7",
                "PlotTitle",
                "PlotSubtitle",
                "PlotCreationDate",
                "FigureLabel",
                "ShowTitleOnChart"
            };
            m_XMLWriteOrder = m_Order;

            return base.WriteXML(linkLabelsNode);
        }
    }
}
