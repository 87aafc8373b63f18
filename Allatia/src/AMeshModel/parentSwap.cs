/*
 * Records a proposed move of a node from one parent to another together with its improvement
 * value.
 */
namespace AMeshModel
{
    class parentSwap
    {
        internal int localIndex;
        internal int oldparent;
        internal int newparent;
        internal int improvement;
        internal parentSwap(int _localIndex, int _oldparent, int _newparent, int _theLoad)
        {
            this.localIndex = _localIndex;
            this.oldparent = _oldparent;
            this.newparent = _newparent;
            improvement = _theLoad;
        }

        /// <summary>
        /// Builds the reverse move, swapping old and new parent but keeping the same improvement
        /// value.
        /// </summary>
        internal parentSwap getAntiSwap()
        {
            return new parentSwap(localIndex, newparent, oldparent, improvement);
        }
    }
}
