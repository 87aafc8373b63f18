/*
 * Describes one study shown in the map view: its numeric study key, a free-text note, a color map
 * and a file name. GroupNames and Description are worked out from the AreaStudyDefs singleton
 * entry for that key. DescriptionOrNote prefers the note and falls back to the description.
 */
using ALLATIA.Core.ALLATIAColor;
using allatia.areaStudy;
using System.Collections.Generic;

namespace ALLATIA.Core.StudyInfo
{
    public class StudyInfo
    {
        /// <summary>
        /// Static IDs of each grid relative to map view window
        /// </summary>
        public int StudyKMap { get; set; }

        /// <summary>
        /// Each grid name e.g., base study, or real mobile study eetc.
        /// </summary>
        public string Note { get; set; }

        public string PrimaryGroupName { get; set; }
        public string SecondGroupName { get; set; }
        /// <summary>
        /// The list always starts with PrimaryGroupName, even when that is null. SecondGroupName is
        /// added only when a study definition exists for StudyKMap and its Properties contain
        /// INITSECONDARYGROUP. The list is rebuilt on every read, so changes made to it are not
        /// kept.
        /// </summary>
        public List<string> GroupNames
        {
            get
            {
                var groupNames = new List<string> { PrimaryGroupName };
                var studyDefs = AreaStudyDefs.getInstance();
                var studyDef = studyDefs[StudyKMap];
                if (studyDef == null)
                    return groupNames;

                if (!studyDef.Properties.Contains("INITSECONDARYGROUP"))
                    return groupNames;

                groupNames.Add(SecondGroupName);

                return groupNames;
            }
        }

        private string _Description = "";

        /// <summary>
        /// A description set through SetDescription takes priority. If it is null or empty, the
        /// study definition's Label is used instead, and an empty string is returned when no
        /// definition exists for StudyKMap.
        /// </summary>
        public string Description
        {
            get
            {
                if (_Description != null && _Description != "")
                    return _Description;
                var studyDefs = AreaStudyDefs.getInstance();
                var studyDef = studyDefs[StudyKMap];
                if (studyDef == null)
                    return "";
                return studyDef.Label;
            }
        }

        public string DescriptionOrNote
        {
            get
            {
                // A Note that is null, empty or only whitespace yields Description instead.
                return string.IsNullOrWhiteSpace(Note) ? Description : Note;
            }
        }


        public ALLATIAColorMap ColorMap { get; set; }

        public string StudyFileName { get; set; }

        public StudyInfo(int kmap, string note, ALLATIAColorMap colorMap, string studyFileName = "")
        {
            StudyKMap = kmap;
            Note = note;
            ColorMap = colorMap;
            StudyFileName = studyFileName;
        }

        /// <summary>
        /// Passing null or an empty string here makes Description fall back to the study definition
        /// again.
        /// </summary>
        public void SetDescription(string description)
        {
            _Description = description;
        }
    }
}
