/*
 * Records a candidate move of a node away from its current parent, with the load at the root and
 * the largest improvement expected.
 */
namespace AMeshModel
{
    class sideSwap
    {
        internal int localIndex;
        internal int oldparent;
        internal int newparent;
        internal int loadAtRoot;
        internal int maxImprovement;

        /// <summary>
        /// Used before the destination is known; newparent is set to 0.
        /// </summary>
        internal sideSwap(int _localIndex, int _oldparent, int _theLoadR, int _maxImprovement)
        {
            this.localIndex = _localIndex;
            this.oldparent = _oldparent;
            this.loadAtRoot = _theLoadR;
            maxImprovement = _maxImprovement;
            newparent = 0;
        }
        internal sideSwap(int _localIndex, int _oldparent, int _newparent, int _theLoadR, int _maxImprovement)
        {
            this.localIndex = _localIndex;
            this.oldparent = _oldparent;
            this.newparent = _newparent;
            this.loadAtRoot = _theLoadR;
            this.maxImprovement = _maxImprovement;
        }

        /// <summary>
        /// Shows only the index and the maximum improvement.
        /// </summary>
        public override string ToString()
        {
            return " indx" + localIndex + "maxImp=" + maxImprovement;
        }
    }
}
