using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.IO;

namespace Mapping
{
    /// <summary>
    /// A collection of Assigments, which Targets are only loosly coupled to a list of potential Targets, as in a database table.
    /// </summary>
    public class Mapping<S,T>
        where S : MappingElement, new()
        where T : MappingElement, new()
    {
        /// <summary>
        /// Assignments and Targets are stored separately; each assignment may also carry its own
        /// special targets, and a grid offers the union of both.
        /// </summary>
        private BindingList<Assignment<S, T>> assignments = new BindingList<Assignment<S, T>>();
        private List<T> targets = new List<T>();
        
        /// <summary>
        /// Assignments is a list of sources, with individual Targets, where the legal Targets are defined in Targets and in each Assignment Target(s)
        /// </summary>
        public BindingList<Assignment<S, T>> Assignments
        {
            get { return assignments; }
            set
            {
                // A null value is ignored, so Assignments is never null and callers can iterate it
                // without checks.
                if (value != null)
                {
                    assignments = value;
                }
            }
        }

        /// <summary>
        /// Targets are the ordinary Targets for all Assignments. Only specific legal Targets are listed in the list Targets in Assignements
        /// </summary>
        public List<T> Targets
        {
            get { return targets; }
            set
            {
                // Same null rule as Assignments, so Targets is never null.
                if (value != null)
                    targets = value;
            }
        }

        /// <summary>
        /// Copies only the assignments, each through Clone; the copy gets a new, empty Targets
        /// list, and its new BindingList has none of the listeners attached to this one.
        /// </summary>
        public Mapping<S, T> CloneNotBinding()
        {
            Mapping<S, T> mapping = new Mapping<S,T>();

            List<Assignment<S, T>> temporaryAssignments = new List<Assignment<S, T>>(assignments.Count);
            foreach (Assignment<S, T> assignment in assignments)
            {
                temporaryAssignments.Add(assignment.Clone());
            }
            mapping.assignments = new System.ComponentModel.BindingList<Assignment<S, T>>(temporaryAssignments);
            return mapping;
        }

        /// <summary>
        /// Copies the Target of every assignment whose Source equals one in existingMapping. With
        /// duplicate sources the first match wins; unmatched assignments keep their Target, and
        /// extra entries in existingMapping are ignored.
        /// </summary>
        public void ReadExisting(Mapping<S, T> existingMapping)
        {
            foreach (var assignment in Assignments)
            {
                Assignment<S, T> value = existingMapping.Assignments.FirstOrDefault(x => x.Source.Equals(assignment.Source));
                if (value != null)
                    assignment.Target = value.Target;
            }
        }
        public void AdoptValues(Mapping<S,T> other)
        {
            // List events are off while rebuilding so bound grids do not react once per item. The
            // list object itself is kept, so existing bindings still point at it.
            assignments.RaiseListChangedEvents = false;
            assignments.Clear();
            foreach (Assignment<S, T> assignment in other.assignments)
            {
                assignments.Add(assignment.Clone());
            }
            assignments.RaiseListChangedEvents = true;
            assignments.ResetBindings();
        }

        public void AllToDefault()
        {
            // Setting Target per item raises no list events here; the single ResetBindings
            // afterwards makes bound controls reread every row.
            assignments.RaiseListChangedEvents = false;
            foreach (var item in assignments)
            {
                item.Target = Assignment<S,T>.NoTarget;
            }
            assignments.RaiseListChangedEvents = true;
            assignments.ResetBindings();
        }

        #region WriteXML
        //See: http://www.codeproject.com/KB/XML/.NETSerialization.aspx

        // Not using binary serialization. Will rely on xml serialization
        /// <summary>
        /// Read the mapping object from a xml file
        /// </summary>
        /// <param name="path">path to xml file</param>
        /// <returns>True if succesfull</returns>
        public static bool ReadXML(string path, out Mapping<S, T> mapping)
        {
            // Any failure, such as a missing file or malformed XML, yields an empty Mapping and
            // false; the exception is not passed on.
            TextReader reader = null;
            try
            {
                XmlSerializer mySerializer = new XmlSerializer(typeof(Mapping<S, T>));
                reader = new StreamReader(path);
                mapping = (Mapping<S, T>)mySerializer.Deserialize(reader);
            }
            catch (Exception)
            {
                mapping = new Mapping<S, T>();
                return false;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return true;
        }

        /// <summary>
        /// Write the mapping object to a xml file
        /// </summary>
        /// <param name="path">path to xml file</param>
        /// <returns>True if succesfull</returns>
        public bool WriteXML(string path)
        {
            TextWriter writer = null;
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Mapping<S, T>));
                // If serializing fails after this point, the file may already be truncated even
                // though false is returned.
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
                    writer.Close();
            }
            return true;
        }
        #endregion
    }
}
