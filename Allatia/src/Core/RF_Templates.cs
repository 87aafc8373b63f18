/*
 * Holds link and transmitter templates together with four current-selection indices, and reads and
 * writes them as XML after the base object's own fields. The constructor fills both label lists
 * with NUM_TEMPLATES default names. ReadXML and WriteXML each handle only the first five templates
 * and labels of each kind, so labels past the fifth keep their constructed names. Setting any
 * CurIdx property marks ObjectState as Updated.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using ALLATIA.Core.Link;
using ALLATIA.Core.Tx;

namespace ALLATIA.Core
{
    public class RF_Templates : ALLATIABaseObject
    {
        /// <summary>
        /// Public, static and writable. With 7, each label list holds entries #0 to #6; a value
        /// below five would make the fixed five-step loops in ReadXML and WriteXML index past the
        /// end of the label lists.
        /// </summary>
        public static int NUM_TEMPLATES = 7;

        #region Fileds
        private List<string> _TxStudyInfoTemplateLabels = new List<string>();
        private List<string> _LinkInfoTemplateLabels = new List<string>();

        #endregion

        /// <summary>
        /// The three template indices start at -1, while CurIdxBIGMESH below starts at 1.
        /// </summary>
        private int _curIdxTX = -1;
        public int CurIdxTX
        {
            get { return _curIdxTX; }
            set
            {
                _curIdxTX = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private int _curIdxCPE = -1;
        public int CurIdxCPE
        {
            get { return _curIdxCPE; }
            set
            {
                _curIdxCPE = value;
                ObjectState = ObjectStateType.Updated;
            }
        }


        private int _curIdxLink = -1;
        public int CurIdxLINK
        {
            get { return _curIdxLink; }
            set
            {
                _curIdxLink = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private List<ALLATIA.Core.Tx.TxStudyInfo> _SiteTemplates = new List<TxStudyInfo>();

        /// <summary>
        /// Returns the internal list itself, so callers add to or clear the same list that WriteXML
        /// serializes; the name getters below behave the same way.
        /// </summary>
        public List<ALLATIA.Core.Tx.TxStudyInfo> SiteTemplates
        {
            get { return _SiteTemplates; }
        }

        private List<LinkInfo> _LinkTemplates = new List<LinkInfo>();

        public List<ALLATIA.Core.Link.LinkInfo> LinkTemplates
        {
            get { return _LinkTemplates; }
        }

        #region Constructors
        public RF_Templates()
        {
            _TxStudyInfoTemplateLabels.Clear();
            _LinkInfoTemplateLabels.Clear();
            // Example labels: "Tx Template #0" and "Link Template #0", up to #6.
            for (int iTemplate = 0; iTemplate < NUM_TEMPLATES; iTemplate++)
            {
                _TxStudyInfoTemplateLabels.Add("Tx Template #" + iTemplate);
                _LinkInfoTemplateLabels.Add("Link Template #" + iTemplate);
            }

        }
        #endregion


        private int _curIdxBigMesh = 1;
        public int CurIdxBIGMESH
        {
            get { return _curIdxBigMesh; }
            set
            {
                _curIdxBigMesh = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        #region Methods
        public List<string> GetTxTemplateNames()
        {
            return _TxStudyInfoTemplateLabels;
        }

        public List<string> GetLinkTemplateNames()
        {
            return _LinkInfoTemplateLabels;
        }

        public override bool ReadXML(XmlNode node)
        {
            // Both template lists are emptied so a repeated load replaces rather than appends. The
            // label lists are not reset, so a template element without attributes keeps whatever
            // label was already held.
            _LinkTemplates.Clear();
            _SiteTemplates.Clear();

            bool bSuccess = base.ReadXML(node);
            // The link templates element is the sibling after the passed node, and the transmitter
            // templates element is the sibling after that. Each must have at least five child
            // elements, since ChildNodes[iTemplate] is used without a null check.
            XmlNode link_templates_node = node.NextSibling;


            for (int iTemplate = 0; iTemplate < 5; iTemplate++)
            {
                XmlNode link_template_node = link_templates_node.ChildNodes[iTemplate];
                // Only the first attribute is read as the label, matching the single label
                // attribute WriteXML puts on each template element.
                if (link_template_node.Attributes.Count > 0)
                {
                    var att_link_template_label = link_template_node.Attributes[0].Value;
                    _LinkInfoTemplateLabels[iTemplate] = att_link_template_label;
                }
                LinkInfo aLink = new LinkInfo();
                bSuccess = aLink.ReadXML(link_template_node.FirstChild);
                _LinkTemplates.Add(aLink);
            }


            XmlNode tx_templates_node = link_templates_node.NextSibling;
            for (int iTemplate = 0; iTemplate < 5; iTemplate++)
            {
                XmlNode tx_template_node = tx_templates_node.ChildNodes[iTemplate];
                if (tx_template_node.Attributes.Count > 0)
                {
                    var att_tx_template_label = tx_template_node.Attributes[0].Value;
                    _TxStudyInfoTemplateLabels[iTemplate] = att_tx_template_label;
                }
                // This first child is the TxSite element WriteXML creates inside each transmitter
                // template.
                XmlNode siteChild = tx_template_node.FirstChild;
                ALLATIA.Core.Tx.TxStudyInfo aSite = new ALLATIA.Core.Tx.TxStudyInfo();
                aSite.ReadXML(siteChild);
                _SiteTemplates.Add(aSite);

            }

            return bSuccess;
        }

        public override bool WriteXML(XmlNode node)
        {
            // The element name and the write order of the four index properties are set before the
            // base call.
            m_XMLName = "RF_Templates";

            m_XMLWriteOrder = new string[] { "CurIdxTX", "CurIdxCPE", "CurIdxLINK", "CurIdxBIGMESH" };
            bool bsucces = base.WriteXML(node);


            XmlDocument doc = node.OwnerDocument;

            // Link templates
            XmlNode link_templates_node = doc.CreateNode(XmlNodeType.Element, "Link_Templates", null);
            node.AppendChild(link_templates_node);
            for (int iTemplate = 0; iTemplate < 5; iTemplate++)
            {
                XmlNode link_template_node = doc.CreateNode(XmlNodeType.Element, "Link_Template", null);
                link_templates_node.AppendChild(link_template_node);
                XmlAttribute att = doc.CreateAttribute("link_template_label");
                att.Value = _LinkInfoTemplateLabels[iTemplate];
                link_template_node.Attributes.Append(att);
                // When fewer than five templates are loaded, a new default LinkInfo is written in
                // place of each missing one. Once a write returns false, later template elements
                // still get created with their labels but receive no content.
                if (bsucces)
                    bsucces = (iTemplate < _LinkTemplates.Count ? _LinkTemplates[iTemplate] : new LinkInfo()).WriteXML(link_template_node);


            }

            // Tx templates
            XmlNode tx_templates_node = doc.CreateNode(XmlNodeType.Element, "Transmitter_Templates", null);
            node.AppendChild(tx_templates_node);
            for (int iTemplate = 0; iTemplate < 5; iTemplate++)
            {
                XmlNode tx_template_node = doc.CreateNode(XmlNodeType.Element, "Transmitter_Template", null);
                tx_templates_node.AppendChild(tx_template_node);

                // Each transmitter template's content goes into this TxSite child rather than into
                // the template element itself.
                XmlNode siteNode = doc.CreateNode(XmlNodeType.Element, "TxSite", null);
                tx_template_node.AppendChild(siteNode);

                XmlAttribute att = doc.CreateAttribute("transmitter_template_label");
                att.Value = _TxStudyInfoTemplateLabels[iTemplate];
                tx_template_node.Attributes.Append(att);
                if (bsucces)
                    bsucces = (iTemplate < _SiteTemplates.Count ? _SiteTemplates[iTemplate] : new ALLATIA.Core.Tx.TxStudyInfo()).WriteXML(siteNode);


            }

            return bsucces;
        }
        #endregion

    };
}
