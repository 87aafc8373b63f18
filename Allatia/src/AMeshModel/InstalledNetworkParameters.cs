/*
 * Holds the settings of one installed-network import as public fields that XML serialization can
 * write. The file path is stored only in tokenized form; ImportedFilePath converts through
 * DataPath on each get and set, and XmlIgnore keeps that property out of the XML.
 */
using System;

namespace AMeshModel
{
    [Serializable]
    public class InstalledNetworkParameters
    {
        public bool UsingPreexistingPts;
        public string GroupName = "";
        public string tokenizedImportedFilePath = "";
        public bool ConnectUnconnected;
        [System.Xml.Serialization.XmlIgnore]
        public string ImportedFilePath
        {
            get { return ALLATIA.Util.DataPath.Detoken(tokenizedImportedFilePath); }
            set { tokenizedImportedFilePath = ALLATIA.Util.DataPath.Tokenize(value); }
        }

        public InstalledNetworkParameters() {}

        /// <summary>
        /// Copies the tokenized path directly, so no tokenize or detokenize round trip happens.
        /// </summary>
        public InstalledNetworkParameters(InstalledNetworkParameters parameters)
        {
            UsingPreexistingPts = parameters.UsingPreexistingPts;
            tokenizedImportedFilePath = parameters.tokenizedImportedFilePath;
            GroupName = parameters.GroupName;
            ConnectUnconnected = parameters.ConnectUnconnected;
        }
    }
}
