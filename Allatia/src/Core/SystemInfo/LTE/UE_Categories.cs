using System.Collections.Generic;
using System.Xml;

namespace ALLATIA.Core.SystemInfo.LTE
{
    /// <summary>
    /// Share of the LTE user equipment in one UE category, in percent.
    /// </summary>
    public class UE_Category : ALLATIABaseObject
    {
        private double _Percentage = 0;

        public UE_Category()
        {
            m_XMLName = "UE_Category";
            m_XMLWriteOrder = new string[] { "Percentage" };
        }

        public UE_Category(double percentage) : this()
        {
            _Percentage = percentage;
        }

        public double Percentage
        {
            get { return _Percentage; }
            set { _Percentage = value; ObjectState = ObjectStateType.Updated; }
        }
    }

    /// <summary>
    /// The UE category mix of an LTE Monte Carlo run: one entry per category, category 1 first.
    /// </summary>
    public class UE_Categories : ALLATIABaseObject
    {
        private List<UE_Category> m_Categories = new List<UE_Category>();

        public UE_Categories()
        {
            m_XMLName = "UE_Categories";
        }

        /// <summary>
        /// Percentage of the category at the zero-based index; 0 when there is none.
        /// </summary>
        public double GetPercentageForUECategory(int index)
        {
            if (index < 0 || index >= m_Categories.Count)
                return 0;
            return m_Categories[index].Percentage;
        }

        public void AddUE_Category(UE_Category category)
        {
            m_Categories.Add(category);
            ObjectState = ObjectStateType.Updated;
        }

        public void Clear()
        {
            m_Categories.Clear();
            ObjectState = ObjectStateType.Updated;
        }

        public override bool ReadXML(XmlNode node)
        {
            if (!base.ReadXML(node))
                return false;
            m_Categories.Clear();
            foreach (XmlNode child in node.ChildNodes)
            {
                UE_Category category = new UE_Category();
                if (!category.ReadXML(child))
                    return false;
                m_Categories.Add(category);
            }
            return true;
        }

        public override bool UpdateXML(XmlNode node)
        {
            node.RemoveAll();
            foreach (UE_Category category in m_Categories)
                category.WriteXML(node);
            return true;
        }

        public override bool WriteXML(XmlNode node)
        {
            if (!base.WriteXML(node))
                return false;
            foreach (UE_Category category in m_Categories)
                category.WriteXML(node.LastChild);
            return true;
        }
    }
}
