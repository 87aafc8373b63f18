using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using ALLATIA.Core.Meters;
using ALLATIA.Util;
using System.ComponentModel;

namespace AMeshModel
{
    // This class describes the parameters used to import an installed network. 
    // The mappings from file name to the corresponding column headers are stored here.
    [Serializable]
    public class InstalledNetworkImportParameters
    {
        public const string DefaultMappingName = "DefaultMappingName";

        // This is the list of mappings from file name to the corresponding header rows of those files.
        public List<Pair<string, FileColumnMappingParameters>> fileMappings = new List<Pair<string, FileColumnMappingParameters>>();

        // This is the list of mappings from tokenized file path to the corresponding error column mappings.
        public List<Pair<string, BindingList<ColumnMapping>>> errorMappings = new List<Pair<string, BindingList<ColumnMapping>>>();

        public InstalledNetworkImportParameters()
        {
        }

        // This gets the list of all mapping names.
        internal List<string> getNames()
        {
            List<string> names = new List<string>(fileMappings.Count);
            foreach (Pair<string, FileColumnMappingParameters> pair in fileMappings)
            {
                names.Add(pair.Key);
            }
            return names;
        }

        // This gets the file mapping corresponding to a name.
        internal bool tryGetFileMappingForName(string mappingName, out FileColumnMappingParameters fcmp)
        {
            // Names are compared with ==, so lookup is ordinal and case-sensitive; the first match
            // wins, though add keeps at most one entry per name.
            int idx = fileMappings.FindIndex((item => item.Key == mappingName));
            if (idx == -1)
            {
                // On a miss the out value is a fresh empty mapping rather than null, so callers
                // can use it without a null check.
                fcmp = new FileColumnMappingParameters();
                return false;
            }
            else
            {
                fcmp = fileMappings[idx].Value;
                return true;
            }
        }
        
        // This adds a new file mapping for a given name.
        internal void addFileMappingForName(string mappingName, FileColumnMappingParameters fcmp)
        {
            if (mappingName == null)
            {
                throw new ArgumentNullException();
            }
            Pair<string, FileColumnMappingParameters> newPair = new Pair<string, FileColumnMappingParameters>(mappingName, fcmp);
            // Adding an existing name replaces that entry in place and keeps its list position; a
            // new name goes to the end.
            int idx = fileMappings.FindIndex(item => item.Key == mappingName);
            if (idx == -1)
            {
                fileMappings.Add(newPair);
            }
            else
            {
                fileMappings[idx] = newPair;
            }
        }

        // This eliminates a file mapping for a given name.
        internal void deleteFileMappingForName(string mappingName)
        {
            int idx = fileMappings.FindIndex(item => item.Key == mappingName);
            
            if (idx != -1)
            {
                fileMappings.RemoveAt(idx);
            }
        }

        // This gets the error mapping corresponding to a file name.
        internal bool tryGetErrorMappingForFile(string filepath, out BindingList<ColumnMapping> txIdMapping)
        {
            // The path is tokenized before lookup so it matches keys stored by
            // addErrorMappingForFile; a raw path would not match a stored tokenized key.
            var tokenizedPath = DataPath.Tokenize(filepath);
            int idx = errorMappings.FindIndex((item => item.Key == tokenizedPath));
            if (idx == -1)
            {
                // On a miss the caller gets a new empty list that is not stored; changes to it are
                // lost unless it is passed to addErrorMappingForFile.
                txIdMapping = new BindingList<ColumnMapping>();
                return false;
            }
            else
            {
                txIdMapping = errorMappings[idx].Value;
                return true;
            }
        }

        // This adds a new error mapping for a given file.
        internal void addErrorMappingForFile(string filepath, BindingList<ColumnMapping> errorMapping)
        {
            var tokenizedPath = DataPath.Tokenize(filepath);
            Pair<string, BindingList<ColumnMapping>> newPair = new Pair<string, BindingList<ColumnMapping>>(tokenizedPath, errorMapping);
            int idx = errorMappings.FindIndex(item => item.Key == tokenizedPath);
            if (idx == -1)
            {
                errorMappings.Add(newPair);
            }
            else
            {
                errorMappings[idx] = newPair;
            }
        }

        /// <summary>
        /// Returns false on any exception during serialization or file opening; the finally block
        /// closes the writer in both cases.
        /// </summary>
        internal bool WriteXMLToPath(string path)
        {
            TextWriter writer = null;
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(InstalledNetworkImportParameters));
                writer = new StreamWriter(path);
                serializer.Serialize(writer, this);
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// The result of WriteXMLToPath is dropped, so this returns true even when the write
        /// failed.
        /// </summary>
        internal bool WriteXML()
        {
            string path = InstalledNetwork.getImportParametersFilePath();
            WriteXMLToPath(path);
            return true;
        }

        internal static bool ReadXML(out InstalledNetworkImportParameters pnp)
        {
            string path = InstalledNetwork.getImportParametersFilePath();
            return ReadXMLFromPath(path, out pnp);
        }

        /// <summary>
        /// Any read or parse failure yields a new empty parameter object, and the result is always
        /// true, so callers cannot detect a failed load.
        /// </summary>
        internal static bool ReadXMLFromPath(string path, out InstalledNetworkImportParameters pnp)
        {
            try
            {
                XmlSerializer deserializer = new XmlSerializer(typeof(InstalledNetworkImportParameters));
                TextReader reader = new StreamReader(path);
                pnp = (InstalledNetworkImportParameters)deserializer.Deserialize(reader);
                // Close is skipped if Deserialize throws, so the reader then stays open until it
                // is finalized.
                reader.Close();
            }
            catch (Exception)
            {
                pnp = new InstalledNetworkImportParameters();
            }
            return true;
        }
    }
}
