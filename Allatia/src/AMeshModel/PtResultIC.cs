/*
 * Adds to a copied PtResultI a list of its children's local indices.
 */
using System.Collections.Generic;

namespace AMeshModel
{
    public class PtResultIC : PtResultI
    {
        public List<int> childrenListLocal = new List<int>();
        
        internal PtResultIC(PtResultI pti) : base (pti) {}
    }
}
