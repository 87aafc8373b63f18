/*
 * Base for items listed with checkboxes: each supplies a title and key/value rows describing it.
 */
using System.Collections.Generic;

namespace BraleVio
{
    /// <summary>
    /// Used with the SelectionViewer.
    /// </summary>
    [System.Serializable]
    public abstract class SelectableObject  
    {
        public bool IsChecked { get; set; }
        public abstract string Title { get; }
        public abstract List<KeyValuePair<string, string>> Description();
        public SelectableObject()
        {
            // New items start checked, so their checkbox cell shows ticked.
            IsChecked = true;
        }
    }
}
