/*
 * Holds an ordered list of propagation models together with one measurement-analysis record and
 * one model-suggestion record, and moves the whole set to and from XML. ReadXMLWebResponse parses
 * a wrapper document and hands the value of its first child to ReadXML(string). That overload
 * clears the list, parses the text and passes the root to ReadXML(XmlNode), which checks the root
 * name and rebuilds the list from its children. WriteXML emits the same three kinds of content
 * under a PropModels element. The copy constructor builds new objects for every part, and the name
 * helpers find models by MethodName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALLATIA.Core.Studies.Fortran;
using ALLATIA.Core.FileIO.XML;
using ALLATIA.Core.DatabaseInfo;
using ALLATIA.Core.Tx;
using allatia.propBasics;

namespace ALLATIA.Core.PropModel
{
    public class PropModels : List<PropModel>
    {
        public MeasAnalysisInfo MeasAnalysisInfo
        {
            get { return _MeasAnalysisInfo; }
            set { _MeasAnalysisInfo = value; }
        }
        /// <summary>
        /// Starts non-null so WriteXML and the copy constructor can use it even when no XML has
        /// been read; ReadXML replaces it with a newly read object.
        /// </summary>
        private MeasAnalysisInfo _MeasAnalysisInfo = new MeasAnalysisInfo();

        public ModelSuggestionData SuggestionData
        {
            get { return _SuggestionData; }
            set { _SuggestionData = value; }
        }
        /// <summary>
        /// Created up front and, unlike MeasAnalysisInfo, read into in place by ReadXML rather than
        /// replaced, so a caller holding this object sees the newly read values.
        /// </summary>
        private ModelSuggestionData _SuggestionData = new ModelSuggestionData();

        public PropModel GetOneBasedPropModel(int propagationGroup)
        {
            // Maps a one-based group number to the zero-based index: with three models, group 3
            // returns element 2, while 0, any negative value or 4 returns null instead of
            // throwing.
            if ( propagationGroup < 1 || propagationGroup > this.Count )
            {
                return null;
            }
            else
            {
                return base[propagationGroup - 1];
            }
        }

        #region Constructors/Destructors
        //--------------------------------------------------------------
        // name: Default Constructor
        // description: actual instance creation code
        // parameters: none
        // precondition: valid call
        // postcondition: new instance of this class will be created
        //---------------------------------------------------------------
        public PropModels() { }

        //--------------------------------------------------------------
        // name: Copy Constructor
        // description: clone a PropModels object
        // parameters: none
        // precondition: valid call
        // postcondition: new instance of this class will be created
        //---------------------------------------------------------------
        public PropModels(PropModels propModels)
        {
            // The two records and each model are rebuilt through their copy constructors, so the
            // new list holds its own PropModel objects in the same order rather than the source's
            // references.
            _MeasAnalysisInfo = new MeasAnalysisInfo(propModels._MeasAnalysisInfo);

            _SuggestionData = new ModelSuggestionData(propModels._SuggestionData);

            foreach (PropModel proMode in propModels)
            {
                var newProMode = new PropModel(proMode);
                this.Add(newProMode);
            }
        }
        #endregion

        public void Initialize(GroundCoverDatabaseInfo gcvDbInfo)
        {
            // Fills this collection through the Fortran study layer's InitPropModels, passing the
            // ground cover database info; what gets added is decided there.
            ALLATIA.Core.Studies.Fortran.PropModel.InitPropModels(this, gcvDbInfo);
        }

        public bool HasName(string name, int rowToSkip = -1)
        {
            int index = 0;
            foreach (PropModel item in this)
            {
                // Matching is case-insensitive because both sides are lowercased, so "ModelA" and
                // "modela" count as the same name.
                if (item.MethodName.ToLower() == name.ToLower())
                {
                    // A match at rowToSkip is ignored, so an edited row's own name is not reported
                    // as a duplicate: if only row 2 matches and rowToSkip is 2, the result is
                    // false; the default -1 skips nothing.
                    if (rowToSkip != -1 && index == rowToSkip)
                    {
                        index++;
                        continue;
                    }
                    return true;
                }
                index++;
            }
            return false;
        }

        public void SetPropModelForLegend(string propModelName, bool bShow)
        {
            foreach (PropModel item in this)
            {
                // Every model is reset to hidden first, so only models whose MethodName equals
                // propModelName exactly (case-sensitive, unlike HasName) can end up shown, and
                // passing false hides all of them.
                item.ShowOnLegend = false;
                if(item.MethodName == propModelName)
                    item.ShowOnLegend = bShow;
            }
        }

        //--------------------------------------------------------------
        // name: ReadXMLWebResponse
        // description: Read XML wrapped in a web response
        // parameters: XML as a string
        // precondition: n/a
        // postcondition: n/a
        //---------------------------------------------------------------
        public bool ReadXMLWebResponse(string xmlTxInfoListText)
        {
            // The text is parsed twice: first the wrapper, then the Value of its first child as a
            // full PropModels document; a wrapper that does not parse or has no children yields
            // false and leaves the list untouched.
            var node = XMLHelper.PrepareXML(xmlTxInfoListText);
            if (node == null)
                return false;

            var nodes = node.ChildNodes;
            if (nodes.Count == 0)
                return false;

            return ReadXML(nodes[0].Value);
        }

        //--------------------------------------------------------------
        // name: ReadXML
        // description: Read XML and verify XML object type
        // parameters: XML as a string
        // precondition: n/a
        // postcondition: n/a
        //---------------------------------------------------------------
        public bool ReadXML(string xmlPropModelsText)
        {
            // Clearing before the parse empties the list even when the text does not parse and the
            // node overload returns false before reaching its own Clear.
            Clear();
            var node = XMLHelper.PrepareXML(xmlPropModelsText);
            return ReadXML(node);
        }

        //--------------------------------------------------------------
        // name: ReadXML
        // description: Read XML and verify PropModels object type
        // parameters: XML node
        // precondition: n/a
        // postcondition: n/a
        //---------------------------------------------------------------
        protected bool ReadXML(System.Xml.XmlNode propModelsNode)
        {
            // success is returned as is at the end, so a PropModels root with no children returns
            // true with an empty list.
            bool success = true;
            // confirm the node is the correct type
            if (propModelsNode == null || propModelsNode.Name != "PropModels")
                return false;

            Clear();

            System.Xml.XmlNodeList nodes = propModelsNode == null ? null : propModelsNode.ChildNodes;

            // Children are dispatched by element name, in document order; a name matching none of
            // the three branches is skipped.
            foreach (System.Xml.XmlNode node in nodes)
            {
                if (node.Name == "MeasAnalysis")
                {
                    MeasAnalysisInfo measAnalysisInfo = new MeasAnalysisInfo();
                    // This result is assigned straight to success, replacing whatever earlier
                    // children produced, and the new object replaces the current one even when its
                    // read fails.
                    success = measAnalysisInfo.ReadXML(node);
                    this.MeasAnalysisInfo = measAnalysisInfo;
                }
                else if (node.Name == "ModelSuggestionData")
                {
                    // The read result is not consulted here, so suggestion data never changes
                    // success.
                    _SuggestionData.ReadXML(node);
                }
                else if (node.Name == "PropModel")
                {
                    PropModel propModel = new PropModel();
                    // Once success is false, later PropModel elements are not read, yet a default
                    // PropModel is still added for each, so Count still equals the number of
                    // PropModel elements.
                    success = success ? propModel.ReadXML(node) : success;
                    base.Add(propModel);
                }
            }

            return success;
        }

        //--------------------------------------------------------------
        // name: WriteXML
        // description: Write the instance to XML as a string
        // parameters: none
        // precondition: n/a
        // postcondition: n/a
        //---------------------------------------------------------------
        public string WriteXML()
        {
            System.Xml.XmlDocument document = new System.Xml.XmlDocument();
            // The element is created from a scratch document but never appended to it; only its
            // OuterXml string leaves the method.
            System.Xml.XmlNode node = document.CreateNode(System.Xml.XmlNodeType.Element, "PropModels", null);

            System.Xml.XmlAttribute attr = document.CreateAttribute("size");
            // size records Count at write time; ReadXML does not consult it and counts PropModel
            // children instead.
            attr.Value = Count.ToString();
            node.Attributes.Append(attr);


            // Content is appended as analysis info, suggestion data, then each model in list
            // order, so a write followed by a read keeps model order and therefore
            // GetOneBasedPropModel group numbers.
            _MeasAnalysisInfo.WriteXML(node);

            _SuggestionData.WriteXML(node);

            foreach (PropModel propModel in this)
            {
                propModel.WriteXML(node);
            }

            return node.OuterXml;
        }

        /// <summary>
        /// Maps seven PropModel.ClimateTypes values to ClimateType values; any climate type outside
        /// these seven has no entry, so an indexer lookup for it throws KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<PropModel.ClimateTypes, ClimateType> climateTypeConversion = new Dictionary<PropModel.ClimateTypes,ClimateType>(){
            {PropModel.ClimateTypes.Equatorial, ClimateType.EQUATORIAL},
            {PropModel.ClimateTypes.Continental_Subtropical, ClimateType.CONT_SUBTROPICAL},
            {PropModel.ClimateTypes.Maritime_Subtropical, ClimateType.MARI_SUBTROPICAL},
            {PropModel.ClimateTypes.Desert, ClimateType.DESERT},
            {PropModel.ClimateTypes.Continental_Temperate, ClimateType.CONT_TEMPERATE},
            {PropModel.ClimateTypes.Maritime_Temperate_Land, ClimateType.MARI_TEMPERATE_LAND},
            {PropModel.ClimateTypes.Maritime_Temperate_Sea, ClimateType.MARI_TEMPERATE_SEA}};
    }
}
