/*
 * Presents a modal dialog where the user picks a system type, frequency range, service area,
 * remote unit type and calculation type, and suggests a propagation model from a rule table held
 * as an XML string. initRule parses that string into doc and refills four of the five lists from
 * its domains. Every selection change runs validate, which turns the zero-based selections into
 * domain codes and queries the rules with XPath built by MakeCondition, MakeRequiredCondition and
 * ConcatAnd; the first matching rule in document order supplies the model value and name. The
 * static Run reads module flags and an owner window handle from a query string, shows the dialog
 * and returns getResult's XML. initRule must run after InitializeComponent and before any lookup,
 * because the lookups return empty or zero while doc is null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using ALLATIA.WinUtil;

namespace BraleVio
{
    public partial class PropModelDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// When false, MakeRequiredCondition only lets through Prop Model rules whose Microcell
        /// Module condition contains 0. It is read each time FindPropModel or FindPropModelName
        /// builds a query, so a change takes effect on the next validate.
        /// </summary>
        private bool isMicrocell = false;
        /// <summary>
        /// Same role as isMicrocell, but for the Fixed Broadband Module condition of the Prop Model
        /// rules.
        /// </summary>
        private bool isFixedBB = false;
        /// <summary>
        /// Parsed copy of propmodel_xml, created by initRule and queried by FindFirst; while it is
        /// null every lookup yields "" or 0.
        /// </summary>
        private XmlDocument doc = null;
        /// <summary>
        /// The ruleset element of doc, whose child rules groups initRule walks to fill ruleList.
        /// </summary>
        XmlNode ruleSetNode = null;        
        #region =============== public properties ================

        /// <summary>
        /// Source of the initial list selections in PropModelDialog_Load and target of the chosen
        /// zero-based indexes in btnOK_Click, so the two use the same index scheme.
        /// </summary>
        private ALLATIA.Core.PropModel.ModelSuggestionData _ModelSuggestionData = new ALLATIA.Core.PropModel.ModelSuggestionData();

        /// <summary>
        /// Replacing the string changes nothing until initRule runs again, because only initRule
        /// parses it into doc.
        /// </summary>
        public String Propmodel_xml
        {
            get { return propmodel_xml; }
            set { propmodel_xml = value; }
        }

        /// <summary>
        /// Rule table. Each domain lists entries in code order, and initRule fills the lists in
        /// that order, so list index + 1 equals the entry's value. Each rule's conditions hold
        /// space-separated codes per domain; a 0 in a condition matches any input for that domain.
        /// Rules inside a rules group are tried in document order and the first full match wins, so
        /// the final all-zero Prop Model rule is a fallback that matches every query. The domain
        /// names in conditions ("Freq Range") differ from the domain list name ("Frequency Range")
        /// and must stay as the query code spells them.
        /// </summary>
        String propmodel_xml =
            "<?xml version=\"1.0\"?>"
                + "<selector>"
                    + "<domains>"
                        + "<domain name=\"System Type\">"
                            + "<entry value=\"1\" id=\"Land mobile\" />"
                            + "<entry value=\"2\" id=\"Cellular / SMR\" />"
                            + "<entry value=\"3\" id=\"Wireless Data / Unlicensed\" />"
                            + "<entry value=\"4\" id=\"Fixed Broadband\" />"
                            + "<entry value=\"5\" id=\"Broadcast\" />"
                            + "<entry value=\"6\" id=\"Point-to-point / Microwave\" />"
                            + "<entry value=\"7\" id=\"Other\" />"
                        + "</domain>"
                        + "<domain name = \"Frequency Range\" >"
                            + " <entry value=\"1\" id=\"30 - 100 MHz\" />"
                            + " <entry value=\"2\" id=\"100 - 800 MHz\" />"
                            + " <entry value=\"3\" id=\"800 - 1000 MHz\" />"
                            + " <entry value=\"4\" id=\"1.0 - 1.5 GHz\" />"
                            + " <entry value=\"5\" id=\"1.5 - 2.0 GHz\" />"
                            + " <entry value=\"6\" id=\"2.0 - 6.0 GHz\" />"
                            + " <entry value=\"7\" id=\"6 - 60 GHz\" />"
                            + " <entry value=\"8\" id=\"60 - 100 GHz\" />"
                        + "</domain>"
                        + "<domain name=\"Service Area Type\" >"
                            + " <entry value=\"1\" id=\"Urban\" />"
                            + " <entry value=\"2\" id=\"Suburban\" />"
                            + " <entry value=\"3\" id=\"Rural / Open\" />"
                            + " <entry value=\"4\" id=\"Microcell\" />"
                            + " <entry value=\"5\" id=\"Indoor\" />"
                        + "</domain>"
                        + "<domain  name = \"Remote Unit Type\" >"
                            + " <entry value=\"1\" id=\"Mobile\" />"
                            + " <entry value=\"2\" id=\"Fixed &lt;= 2 meter AGL\" />"
                            + " <entry value=\"3\" id=\"Fixed &gt;  2 meter AGL\" />"
                        + "</domain>"
                        + "<domain name = \"Calculation Type\" >"
                            + " <entry value=\"1\" id=\"Fast / Simple\" />"
                            + " <entry value=\"2\" id=\"Full precision\"/>"
                        + "</domain>"
                        + "<domain name= \"Use Clutter Data\" >" +
                            "<entry  value=\"2\" id=\"true\" />" +
                            "<entry  value=\"1\" id=\"false\" />" +
                        "</domain>" +
                    "</domains>"
                    
                    + "<!--Requires_Fixed_Broadband_Module: 1 Yes 0 No"
                    + "Requires_Microcell_Module: 1 Yes 0 No-->"	                    
                    + "<ruleset>"
                        + "<rules name=\"Prop Model\">"
                            + "<rule name=\"COST-231 Walfisch-Ikegami\" value=\"42\">"
                                + "<condition domainname=\"System Type\"> 1 2 3 4 7</condition>"
                                + "<condition domainname=\"Freq Range\"> 3 4 5</condition>"
                                + "<condition domainname=\"Service Area Type\"> 4</condition>"
                                + "<condition domainname=\"Remote Unit Type\"> 0</condition>"
                                + "<condition domainname=\"Calculation Type\"> 1</condition>"
                                + "<condition domainname=\"Fixed Broadband Module\"> 0</condition>"
                                + "<condition domainname=\"Microcell Module\"> 1</condition>"
                            + "</rule>"
                            + "<rule name=\"Free Space + RMD\" value=\"1\">"
                                + "<condition domainname=\"System Type\" >4 6</condition>"
                                + "<condition domainname=\"Freq Range\"> 1 2 3 4 5 6 7</condition>"
                                + "<condition domainname=\"Service Area Type\"> 1 2 3</condition>"
                                + "<condition domainname=\"Remote Unit Type\"> 0</condition>"
                                + "<condition domainname=\"Calculation Type\"> 2</condition>"
                                + "<condition domainname=\"Fixed Broadband Module\"> 0</condition>"
                                + "<condition domainname=\"Microcell Module\"> 0</condition>"
                            + "</rule>"
                            + "<rule name=\"Anderson-2D v1.00\" value=\"15\">"
                                + "<condition domainname=\"System Type\"> 1 2 3 7</condition>"
                                + "<condition domainname=\"Freq Range\"> 1 2 3 4 5 6 7</condition>"
                                + "<condition domainname=\"Service Area Type\"> 1 2 3</condition>"
                                + "<condition domainname=\"Remote Unit Type\"> 0</condition>"
                                + "<condition domainname=\"Calculation Type\"> 2</condition>"
                                + "<condition domainname=\"Fixed Broadband Module\"> 0</condition>"
                                + "<condition domainname=\"Microcell Module\"> 0</condition>"
                            + "</rule>"
                            + "<rule name=\"Longley-Rice\" value=\"14\">"
                                + "<condition domainname=\"System Type\"> 5</condition>"
                                + "<condition domainname=\"Freq Range\"> 1 2 3 4 5 6</condition>"
                                + "<condition domainname=\"Service Area Type\"> 1 2 3</condition>"
                                + "<condition domainname=\"Remote Unit Type\"> 0</condition>"
                                + "<condition domainname=\"Calculation Type\"> 2</condition>"
                                + "<condition domainname=\"Fixed Broadband Module\"> 0</condition>"
                                + "<condition domainname=\"Microcell Module\"> 0</condition>"
                            + "</rule>"
                            + "<rule name=\"IEEE 802.16, Terrain type C (SUI-1)\" value=\"60\">"
                                + "<condition domainname=\"System Type\"> 1 3 4 5 7</condition>"
                                + "<condition domainname=\"Freq Range\"> 4 5 6</condition>"
                                + "<condition domainname=\"Service Area Type\"> 3</condition>"
                                + "<condition domainname=\"Remote Unit Type\"> 0</condition>"
                                + "<condition domainname=\"Calculation Type\"> 1</condition>"
                                + "<condition domainname=\"Fixed Broadband Module\"> 1</condition>"
                                + "<condition domainname=\"Microcell Module\"> 0</condition>"
                            + "</rule>"
                            + "<rule name=\"IEEE 802.16, Terrain type B (SUI-3)\" value=\"62\">"
                                + "<condition domainname=\"System Type\"> 1 3 4 5 7</condition>"
                                + "<condition domainname=\"Freq Range\"> 4 5 6</condition>"
                                + "<condition domainname=\"Service Area Type\"> 2</condition>"
                                + "<condition domainname=\"Remote Unit Type\"> 0</condition>"
                                + "<condition domainname=\"Calculation Type\"> 1</condition>"
                                + "<condition domainname=\"Fixed Broadband Module\"> 1</condition>"
                                + "<condition domainname=\"Microcell Module\"> 0</condition>"
                            + "</rule>"
                            + "<rule name=\"IEEE 802.16, Terrain type A (SUI-6)\" value=\"65\">"
                                + "<condition domainname=\"System Type\"> 1 3 4 5 7</condition>"
                                + "<condition domainname=\"Freq Range\"> 4 5 6</condition>"
                                + "<condition domainname=\"Service Area Type\"> 1 4</condition>"
                                + "<condition domainname=\"Remote Unit Type\"> 0</condition>"
                                + "<condition domainname=\"Calculation Type\"> 1</condition>"
                                + "<condition domainname=\"Fixed Broadband Module\"> 1</condition>"
                                + "<condition domainname=\"Microcell Module\"> 0</condition>"
                            + "</rule>"
                            + "<rule name=\"FCC-ALLATIA\" value=\"7\">"
                                + "<condition domainname=\"System Type\"> 1 4 5</condition>"
                                + "<condition domainname=\"Freq Range\"> 1 2 3</condition>"
                                + "<condition domainname=\"Service Area Type\"> 1 2 3</condition>"
                                + "<condition domainname=\"Remote Unit Type\"> 0</condition>"
                                + "<condition domainname=\"Calculation Type\"> 1</condition>"
                                + "<condition domainname=\"Fixed Broadband Module\"> 0</condition>"
                                + "<condition domainname=\"Microcell Module\"> 0</condition>"
                            + "</rule>"
                            + "<rule name=\"Okumura (Hata)\" value=\"4\">"
                                + "<condition domainname=\"System Type\"> 1 2 3 5 7</condition>"
                                + "<condition domainname=\"Freq Range\"> 2 3 4</condition>"
                                + "<condition domainname=\"Service Area Type\"> 1 2 3</condition>"
                                + "<condition domainname=\"Remote Unit Type\"> 0</condition>"
                                + "<condition domainname=\"Calculation Type\"> 1</condition>"
                                + "<condition domainname=\"Fixed Broadband Module\"> 0</condition>"
                                + "<condition domainname=\"Microcell Module\"> 0</condition>"
                            + "</rule>"
                            + "<rule name=\"COST 231\" value=\"11\">"
                                + "<condition domainname=\"System Type\"> 1 2 3 5 7</condition>"
                                + "<condition domainname=\"Freq Range\"> 5</condition>"
                                + "<condition domainname=\"Service Area Type\"> 1 2 3</condition>"
                                + "<condition domainname=\"Remote Unit Type\"> 0</condition>"
                                + "<condition domainname=\"Calculation Type\"> 1</condition>"
                                + "<condition domainname=\"Fixed Broadband Module\"> 0</condition>"
                                + "<condition domainname=\"Microcell Module\"> 0</condition>"
                            + "</rule>"
                            + "<rule name=\"Simplified Indoor\" value=\"43\">"
                                + "<condition domainname=\"System Type\"> 1 2 3 4 7</condition>"
                                + "<condition domainname=\"Freq Range\"> 2 3 4 5 6 7 8</condition>"
                                + "<condition domainname=\"Service Area Type\"> 5</condition>"
                                + "<condition domainname=\"Remote Unit Type\"> 0</condition>"
                                + "<condition domainname=\"Calculation Type\"> 1</condition>"
                                + "<condition domainname=\"Fixed Broadband Module\"> 0</condition>"
                                + "<condition domainname=\"Microcell Module\"> 1</condition>"
                            + "</rule>"
                            + "<rule name=\"Free Space + RMD\" value=\"1\">"
                                + "<condition domainname=\"System Type\" >0</condition>"
                                + "<condition domainname=\"Freq Range\"> 0</condition>"
                                + "<condition domainname=\"Service Area Type\"> 0</condition>"
                                + "<condition domainname=\"Remote Unit Type\"> 0</condition>"
                                + "<condition domainname=\"Calculation Type\"> 0</condition>"
                                + "<condition domainname=\"Fixed Broadband Module\"> 0</condition>"
                                + "<condition domainname=\"Microcell Module\"> 0</condition>"
                            + "</rule>"
                        + "</rules>"
                        + "<rules name=\"Margin\" >"
                            + "<rule value=\"3\">"
                                + "<condition domainname=\"Use Clutter Data\"> 1</condition>"
                                + "<condition domainname=\"Calculation Type\"> 2</condition>"
                                + "<condition domainname=\"System Type\"> 1 2 3 4 5 7</condition>"
                                + "<condition domainname=\"Service Area Type\"> 1 2 3 4</condition>"
                                + "<condition domainname=\"Freq Range\"> 1</condition>"
                                + "<condition domainname=\"Remote Unit Type\"> 1 2</condition>"
                            + "</rule>"
                            + "<rule value=\"6\">"
                                + "<condition domainname=\"Use Clutter Data\"> 1</condition>"
                                + "<condition domainname=\"Calculation Type\"> 2</condition>"
                                + "<condition domainname=\"System Type\"> 1 2 3 4 5 7</condition>"
                                + "<condition domainname=\"Service Area Type\"> 1 2 3 4</condition>"
                                + "<condition domainname=\"Freq Range\"> 2</condition>"
                                + "<condition domainname=\"Remote Unit Type\"> 1 2</condition>"
                            + "</rule>"
                            + "<rule value=\"10\">"
                                + "<condition domainname=\"Use Clutter Data\"> 1</condition>"
                                + "<condition domainname=\"Calculation Type\"> 2</condition>"
                                + "<condition domainname=\"System Type\"> 1 2 3 4 5 7</condition>"
                                + "<condition domainname=\"Service Area Type\"> 1 2 3 4</condition>"
                                + "<condition domainname=\"Freq Range\"> 3 4</condition>"
                                + "<condition domainname=\"Remote Unit Type\"> 1 2</condition>"
                            + "</rule>"
                            + "<rule value=\"15\">"
                                + "<condition domainname=\"Use Clutter Data\"> 1</condition>"
                                + "<condition domainname=\"Calculation Type\"> 2</condition>"
                                + "<condition domainname=\"System Type\"> 1 2 3 4 5 7</condition>"
                                + "<condition domainname=\"Service Area Type\"> 1 2 3 4</condition>"
                                + "<condition domainname=\"Freq Range\"> 5 6</condition>"
                                + "<condition domainname=\"Remote Unit Type\"> 1 2</condition>"
                            + "</rule>"
                            + "<rule value=\"3\">"
                                + "<condition domainname=\"Use Clutter Data\"> 1</condition>"
                                + "<condition domainname=\"Calculation Type\"> 2</condition>"
                                + "<condition domainname=\"System Type\"> 1 2 3 4 5 7</condition>"
                                + "<condition domainname=\"Service Area Type\"> 1 2 3 4</condition>"
                                + "<condition domainname=\"Freq Range\"> 4 5 6</condition>"
                                + "<condition domainname=\"Remote Unit Type\"> 3</condition>"
                            + "</rule>"
                        + "</rules>"
                        + "<!--<rule name=\"default value\" value=\"0\">"
                            + "<condition domainname=\"Use Clutter Data\"> 0</condition>"
                            + "<condition domainname=\"Calculation Type\"> 0</condition>"
                            + "<condition domainname=\"System Type\"> 0</condition>"
                            + "<condition domainname=\"Service Area Type\"> 0</condition>"
                            + "<condition domainname=\"Freq Range\"> 0</condition>"
                            + "<condition domainname=\"Remote Unit Type\"> 0</condition>"
                        + "</rule>-->"
                        + "<rules name=\"Location Variability\">"
                            + "<rule value=\"90\">"
                                + "<condition domainname=\"Remote Unit Type\"> 1</condition>"
                            + "</rule>"
                            + "<rule value=\"50\">"
                                + "<condition domainname=\"Remote Unit Type\"> 0</condition>"
                            + "</rule>"
                        + "</rules>"
                    + "</ruleset>"
                + "</selector>";


        #region ======= modelIndex public property ============
        /// <summary>
        /// Value attribute of the matched Prop Model rule, written by validate once all five lists
        /// have a selection; -1 until then. getResult reports it even after a cancel.
        /// </summary>
        private int modelIndex = -1;
        public int ModelIndex
        {
            get { return modelIndex; }
            set { modelIndex = value; }
        }
        #endregion

        #region ====== PercentageOfLocation public property ==========

        /// <summary>
        /// -1 until a caller assigns it.
        /// </summary>
        private int loc = -1;
        public int PercentageOfLocation
        {
            get { return loc; }
            set { loc = value; }
        }
        #endregion

        #region ====== Margin public property ==========

        /// <summary>
        /// -1 until a caller assigns it.
        /// </summary>
        private int marginValue = -1;
        public int Margin
        {
            get { return marginValue; }
            set { marginValue = value; }
        }

        #endregion

        #region ======== isSuccess public property =============
        /// <summary>
        /// Set true only by btnOK_Click after a successful validate and set false by Cancel;
        /// getResult writes it as the success attribute.
        /// </summary>
        private bool isSuccess = false;
        public bool IsSuccess
        {
            get { return isSuccess; }
            set { isSuccess = value; }
        }

        /// <summary>
        /// Exposes isMicrocell so Run can set it from the query before the dialog is shown.
        /// </summary>
        public bool IsMicrocell
        {
            get { return isMicrocell; }
            set { isMicrocell = value; }
        }

        /// <summary>
        /// Exposes isFixedBB so Run can set it from the query's hasNetwork attribute.
        /// </summary>
        public bool IsFixedBB
        {
            get { return isFixedBB; }
            set { isFixedBB = value; }
        }

        #endregion
        /// <summary>
        /// Serializes the outcome as a single PropModelSuggestion element with success and model
        /// attributes and no XML declaration, because WriteContentTo writes only the document's
        /// children. Any exception is written to the console and the method returns "".
        /// </summary>
        public String getResult()
        {
            try
            {
                XmlDocument newdoc = new XmlDocument();
                XmlAttribute attr;
                XmlElement root = newdoc.CreateElement("PropModelSuggestion");
                newdoc.AppendChild(root);
                // attribute
                attr = newdoc.CreateAttribute("success");
                // bool.ToString gives "True" or "False"; lowering the case produces "true" or
                // "false".
                attr.Value = isSuccess.ToString().ToLower();
                root.Attributes.Append(attr);

                attr = newdoc.CreateAttribute("model");
                attr.Value = modelIndex.ToString();
                root.Attributes.Append(attr);


              
                // from the document created dynamically
                // create a TextWriter that will
                // receive the output of the XmlTextWriter
                StringWriter _stWriter = new StringWriter();
                // insert it in constructor of the XmlTextWriter
                // instance
                XmlTextWriter wrt = new XmlTextWriter(_stWriter);

                // write the content of the document in it
                // (this is exactly the same code that writing
                // directly in an XML file)
                newdoc.WriteContentTo(wrt);

                // flush and close the XmlTextWriter
                wrt.Close();

                // and close the StringWriter ... as usual :)
                _stWriter.Close();
                // With success true and model 4 this returns a string such as <PropModelSuggestion
                // success="true" model="4" />. StringWriter keeps its text after Close, so reading
                // it here still works.
                return _stWriter.ToString();

            }
            catch (Exception ex)
            {
                // show error message
                Console.WriteLine(ex.Message);
            }

            // return failed to create document object
            return "";

        }

        /// <summary>
        /// Every rule element from all rules groups, appended by initRule in document order.
        /// </summary>
        private System.Collections.Generic.List<XmlElement> ruleList = new List<XmlElement>();

        #endregion
        #region ------ constructor ------
        /// <summary>
        /// initRule must come after InitializeComponent because it clears and refills the list
        /// controls that InitializeComponent creates.
        /// </summary>
        public PropModelDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            this.initRule();


        }

        /// <summary>
        /// The data is stored before the form loads, because PropModelDialog_Load reads it to
        /// preselect the lists.
        /// </summary>
        public PropModelDialog(ALLATIA.Core.PropModel.ModelSuggestionData suggestionData)
        {
            //
            // Required for Windows Form Designer support
            //
            this._ModelSuggestionData = suggestionData;
            InitializeComponent();
            this.initRule();

        }
        #endregion

        public string MakeCondition(string domain, int value)
        {
            return "(contains(./condition[@domainname='" + domain + "'],'" + value + "') or contains(./condition[@domainname='" + domain + "'],'0'))";
        }

        /// <summary>
        /// When the module is present, true() lets rules match whatever their module condition
        /// says; when absent, only rules whose module condition contains 0 qualify. So a rule whose
        /// module condition is 1 can only be suggested if the caller has that module.
        /// </summary>
        public string MakeRequiredCondition(string domain, bool required)
        {
            if (required)
                return " true() ";
            else
                return "contains(./condition[@domainname='" + domain + "'],'0')";

        }

        /// <summary>
        /// Returns the value of the first Prop Model rule matching all seven predicates, or 0 if
        /// none does. Example: codes 2, 3, 1, 1 with fast calculation and no modules fail the
        /// earlier rules and match "Okumura (Hata)", giving 4. Because the last rule has 0 in every
        /// condition and the module predicates accept 0, a loaded rule set always yields a match.
        /// </summary>
        public int FindPropModel(int system, int frequency, int service, int remote, bool fullcalc)
        {

            string[] conditions ={MakeCondition("System Type", system),
                               MakeCondition("Freq Range", frequency),
                               MakeCondition("Service Area Type", service),
                               MakeCondition("Remote Unit Type", remote),
                               MakeRequiredCondition("Fixed Broadband Module", isFixedBB),
                               MakeCondition("Calculation Type", fullcalc ? 2 : 1),
                               MakeRequiredCondition("Microcell Module", isMicrocell)
                               };

            // The conditions are joined with and, so a rule must pass every domain.
            return FindValueInRules("Prop Model", ConcatAnd(conditions));

        }

        /// <summary>
        /// Same query as FindPropModel but returns the matched rule's name attribute, or "" when
        /// nothing matches. Both methods build identical conditions, so they always pick the same
        /// rule.
        /// </summary>
        public string FindPropModelName(int system, int frequency, int service, int remote, bool fullcalc)
        {

            string[] conditions ={MakeCondition("System Type", system),
                               MakeCondition("Freq Range", frequency),
                               MakeCondition("Service Area Type", service),
                               MakeCondition("Remote Unit Type", remote),
                               MakeRequiredCondition("Fixed Broadband Module", isFixedBB),
                               MakeCondition("Calculation Type", fullcalc ? 2 : 1),
                               MakeRequiredCondition("Microcell Module", isMicrocell)
                               };

            return FindNameInRules("Prop Model", ConcatAnd(conditions));

        }


        /// <summary>
        /// Looks up the Margin rules, which have no module conditions and no 0 fallback, so a query
        /// matching none returns 0. All these rules require Use Clutter Data 1 and Calculation Type
        /// 2, so only landuse false with fullcalc true can match. Example: codes 1, 3, 1, 1 skip
        /// the rules with Freq Range 1 and 2 and match the rule with Freq Range "3 4", returning
        /// 10.
        /// </summary>
        public int FindMargin(int system, int frequency, int service, int remote, bool landuse, bool fullcalc)
        {

            //Conditions of Margin:
            string[] conditions ={MakeCondition("System Type", system),
                               MakeCondition("Freq Range", frequency),
                               MakeCondition("Service Area Type", service),
                               MakeCondition("Remote Unit Type", remote),
                               MakeCondition("Use Clutter Data", landuse ? 2 : 1),
                               MakeCondition("Calculation Type", fullcalc ? 2 : 1)
                               };


            return FindValueInRules("Margin", ConcatAnd(conditions));

        }

        /// <summary>
        /// Uses a single predicate, so no ConcatAnd is needed. Remote code 1 matches the first rule
        /// and returns 90; any other code falls through to the rule whose condition is 0 and
        /// returns 50.
        /// </summary>
        public int FindLocation(int remote)
        {
            string conditions = MakeCondition("Remote Unit Type", remote);
            return FindValueInRules("Location Variability", conditions);

        }


        /// <summary>
        /// Joins predicates with " and " in array order; ["A", "B", "C"] becomes "A and B and C".
        /// The array must not be empty, because the last element is read unconditionally.
        /// </summary>
        public string ConcatAnd(string[] conditions)
        {
            string result = "";
            for (int i = 0; i < conditions.Length - 1; i++)
            {
                result += conditions[i] + " and ";
            }
            result += conditions[conditions.Length - 1];
            return result;
        }

        /// <summary>
        /// The conditions go into a predicate on the rule elements of the named rules group, and
        /// the value attribute of the first match is parsed as an integer. No match gives 0, which
        /// also occurs if a matched value is empty; a value that is not an integer makes int.Parse
        /// throw.
        /// </summary>
        public int FindValueInRules(string rules, string conditions)
        {
            string xpath = "//rules[@name='" + rules + "']/rule" + "[" + conditions + "]" + "/@value";
            string value = FindFirst(xpath);
            if (value.Length != 0)
                return int.Parse(value);
            return 0;
        }

        /// <summary>
        /// Same path as FindValueInRules but selects the name attribute, so rules without one, such
        /// as the Margin rules, can only give "".
        /// </summary>
        public string FindNameInRules(string rules, string conditions)
        {
            string xpath = "//rules[@name='" + rules + "']/rule" + "[" + conditions + "]" + "/@name";
            return FindFirst(xpath);
        }

        /// <summary>
        /// Returns the trimmed text of the first node the XPath selects, or "" when doc is not
        /// loaded, nothing matches or the text is blank.
        /// </summary>
        public String FindFirst(string xpath)
        {

            if (doc != null)
            {
                // SelectSingleNode returns the first match in document order, which is what makes
                // rule order the priority order.
                XmlNode node = doc.SelectSingleNode(xpath);
                if (node != null && node.InnerText.Trim().Length != 0)
                {
                    return node.InnerText.Trim();
                }

            }

            return "";
        }

        /// <summary>
        /// Parses propmodel_xml into doc, rebuilds the four lists from their domains and collects
        /// every rule element into ruleList. Each domain needs a name attribute, each entry value
        /// and id attributes, each rule a value attribute and each condition a domainname
        /// attribute; a missing one makes the attribute access throw.
        /// </summary>
        public void initRule()
        {
            doc = new XmlDocument();
            doc.LoadXml(propmodel_xml);


            // The indexer returns the first child element named selector, which is the document's
            // root element.
            XmlNode root = doc["selector"];

            XmlNode domains = root["domains"];

            for (int i = 0; i < domains.ChildNodes.Count; i++)
            {
                XmlNode domain = domains.ChildNodes[i];
                String name = domain.Attributes["name"].Value;
                ComboBox cbox = null;
                // Only these four domain names are bound to lists; the designer items they held
                // are cleared so list order follows the entry order in the XML.
                if (name == "System Type")
                {
                    cbox = comboBox_system;
                    cbox.Items.Clear();
                }
                else if (name == "Frequency Range")
                {
                    cbox = comboBox_frequency;
                    cbox.Items.Clear();
                }
                else if (name == "Service Area Type")
                {
                    cbox = comboBox_service;
                    cbox.Items.Clear();
                }
                else if (name == "Remote Unit Type")
                {
                    cbox = comboBox_units;
                    cbox.Items.Clear();
                }

                // Calculation Type and Use Clutter Data leave cbox null, so comboBox_other keeps
                // its two designer items, where index 0 means fast calculation and index 1 full
                // precision.
                if (cbox != null)
                    for (int j = 0; j < domain.ChildNodes.Count; j++)
                    {
                        XmlNode entry = domain.ChildNodes[j];
                        String value = entry.Attributes["value"].Value;
                        String id = entry.Attributes["id"].Value;
                        // The id text is shown; the entry value is not stored, so the mapping back
                        // to a code relies on index + 1 matching the entry order.
                        cbox.Items.Add(id);
                    }
            }

            // Besides the rules groups, ruleset holds an XML comment; its child list is empty, so
            // the inner loop simply does nothing for it.
            ruleSetNode = root["ruleset"];

            for (int i = 0; i < ruleSetNode.ChildNodes.Count; i++)
            {
                XmlNode rules = ruleSetNode.ChildNodes[i];

                for (int j = 0; j < rules.ChildNodes.Count; j++)
                {
                    // Only element children count as rules, which keeps any comment or other
                    // non-element node out of ruleList.
                    if (rules.ChildNodes[j] is XmlElement)
                    {
                        XmlElement rule = (XmlElement)rules.ChildNodes[j];
                        ruleList.Add(rule);
                        String value = rule.Attributes["value"].Value;
                        for (int k = 0; k < rule.ChildNodes.Count; k++)
                        {
                            XmlNode condition = rule.ChildNodes[k];
                            String domainname = condition.Attributes["domainname"].Value;
                            String conditions = condition.InnerText.Trim();

                        }
                    }

                }
            }







        }


        /// <summary>
        /// Static entry point. A null query shows the dialog with both module flags false and no
        /// owner; otherwise the PropModelQuery attributes set the module flags and an optional
        /// owner window handle. Either way the dialog is shown modally and the getResult string is
        /// returned after it closes.
        /// </summary>
        public static string Run(string xmlStr)
        {
            PropModelDialog dlg = new PropModelDialog();

            if (xmlStr == null)
            {

                dlg.initRule();
                dlg.ShowDialog();
                return dlg.getResult();
            }
            else
            {
                // Leading and trailing whitespace is removed before parsing; malformed XML makes
                // LoadXml throw out of Run.
                string xmlcontent = xmlStr.Trim();
                XmlDocument doc = new XmlDocument();
                // Disables resolving of external resources while the query is parsed.
                doc.XmlResolver = null;
                doc.LoadXml(xmlcontent);

                // Null if the root element has another name; the attribute reads below then throw
                // inside the try and all three values keep their defaults.
                XmlNode root = doc["PropModelQuery"];

                bool hasNetwork = false;
                bool hasMicrocell = false;
                int handle = -1;
                // Values are parsed in order and the first failure skips the rest: if hasNetwork
                // is missing or not a boolean, the flags stay false and handle stays -1.
                try
                {
                    hasNetwork = bool.Parse(root.Attributes["hasNetwork"].Value.Trim());
                    hasMicrocell = bool.Parse(root.Attributes["hasMicrocell"].Value.Trim());
                    handle = int.Parse(root.Attributes["handle"].Value.Trim());
                }
                catch
                {
                }

                // Set before showing the dialog so FindPropModel already sees them on the first
                // validate run from PropModelDialog_Load.
                dlg.IsMicrocell = hasMicrocell;
                dlg.IsFixedBB = hasNetwork;
                dlg.initRule();

                // -1 means no owner was given; any other number is treated as a native window
                // handle and wrapped so it can serve as the dialog's owner.
                if (handle != -1)
                {
                    dlg.ShowDialog(new HWNDWrap((IntPtr)handle));
                }
                else
                {
                    dlg.ShowDialog();
                }

                return dlg.getResult();


            }




        }


        /// <summary>
        /// Each list's change handler reruns validate so the suggested model label follows the
        /// current selections.
        /// </summary>
        private void comboBox_system_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            validate();
        }

        private void comboBox_units_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            validate();
        }

        private void comboBox_frequency_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            validate();
        }

        private void comboBox_service_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            validate();

        }

        #region ------ dispose --------
        /// <summary>
        /// Releases the designer's component container when disposing managed resources, then lets
        /// Form clean up the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Changing the calculation type can change the matched rule, so the suggestion is
        /// recomputed here too.
        /// </summary>
        private void comboBox_other_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            validate();
        }

        /// <summary>
        /// Checks the lists in screen order and reports the first one without a selection in the
        /// label, returning false. With all five chosen it converts each zero-based index to a
        /// domain code by adding 1, maps comboBox_other index 0 to fast calculation and any other
        /// index to full, and stores the model value and shows its name.
        /// </summary>
        private bool validate()
        {
            if (comboBox_system.SelectedIndex < 0)
            {
                label_model.Text = "Suggested Model: Please select Type of System!";
                return false;
            }
            if (comboBox_frequency.SelectedIndex < 0)
            {
                label_model.Text = "Suggested Model: Please select Frequency Range!";
                return false;
            }
            if (comboBox_service.SelectedIndex < 0)
            {
                label_model.Text = "Suggested Model: Please select Type of Service!";
                return false;
            }
            if (comboBox_units.SelectedIndex < 0)
            {
                label_model.Text = "Suggested Model: Please select Type of Remote Units!";
                return false;
            }
            if (comboBox_other.SelectedIndex < 0)
            {
                label_model.Text = "Suggested Model: Please select Other Parameters!";
                return false;
            }

            // Example: Cellular / SMR (index 1), 800 - 1000 MHz (index 2), Urban (index 0), Mobile
            // (index 0) and fast calculation give codes 2, 3, 1, 1 and false, which resolve to
            // "Okumura (Hata)" with value 4 when neither module is present.
            modelIndex = FindPropModel(comboBox_system.SelectedIndex + 1, comboBox_frequency.SelectedIndex + 1,
                comboBox_service.SelectedIndex + 1, comboBox_units.SelectedIndex + 1,
                (comboBox_other.SelectedIndex == 0 ? false : true));

            string modelName = FindPropModelName(comboBox_system.SelectedIndex + 1, comboBox_frequency.SelectedIndex + 1,
    comboBox_service.SelectedIndex + 1, comboBox_units.SelectedIndex + 1,
    (comboBox_other.SelectedIndex == 0 ? false : true));

            label_model.Text = "Suggested Model: " + modelName;
            return true;
        }

        /// <summary>
        /// Copies the zero-based selections into the suggestion data and marks success only when
        /// validate passes. The button's DialogResult is OK, so the modal dialog closes after this
        /// click either way; if validate fails, isSuccess keeps its previous value.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            if (validate())
            {
                _ModelSuggestionData.SystemTypeIndex = this.comboBox_system.SelectedIndex;
                _ModelSuggestionData.FreqRangeIndex = this.comboBox_frequency.SelectedIndex;
                _ModelSuggestionData.ServiceAreaTypeIndex = this.comboBox_service.SelectedIndex;
                _ModelSuggestionData.RemoteUnitTypeIndex = this.comboBox_units.SelectedIndex;
                _ModelSuggestionData.CalcTypeIndex = this.comboBox_other.SelectedIndex;
                this.isSuccess = true;
                this.Close();
            }
        }

        /// <summary>
        /// Marks the outcome as not successful before closing; modelIndex keeps its last computed
        /// value.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.isSuccess = false;
            this.Close();
        }

        /// <summary>
        /// Setting SelectedIndex raises SelectedIndexChanged, so each assignment reruns validate
        /// and the label is current once the last list is set. An index of -1 leaves a list
        /// unselected, while an index past the end of a list makes the assignment throw.
        /// </summary>
        private void PropModelDialog_Load(object sender, EventArgs e)
        {
            // set comboBox display selection
            comboBox_system.SelectedIndex = _ModelSuggestionData.SystemTypeIndex;
            comboBox_frequency.SelectedIndex = _ModelSuggestionData.FreqRangeIndex;
            comboBox_service.SelectedIndex = _ModelSuggestionData.ServiceAreaTypeIndex;
            comboBox_units.SelectedIndex = _ModelSuggestionData.RemoteUnitTypeIndex;
            comboBox_other.SelectedIndex = _ModelSuggestionData.CalcTypeIndex;
        }
    }
}
