/*
 * Bundles the inputs for building one group: three StringBuilders, a template index, a radius, an
 * extension value and two snapping flags, all set by its single constructor.
 */
namespace AutoRouterPlacement
{
    public class TxGroupMaker
    {
        public System.Text.StringBuilder streetDir;
        public System.Text.StringBuilder bna_poly;
        public System.Text.StringBuilder nu_group;
        public int templateIndex;
        public double radius;
        /// <summary>
        /// The only constructor overwrites this, so the default of 100 never survives construction.
        /// </summary>
        public double pc_extension = 100;
        public bool snap_to;
        public bool only_keep_snappers;


        public TxGroupMaker(System.Text.StringBuilder _streetDir, System.Text.StringBuilder _bna_poly, System.Text.StringBuilder _nu_group, int _templateIndex, double _radius, double _pc_extension, bool _snap_to, bool _only_keep_snappers)
        {
            // The builders are kept by reference, so text appended through them is shared with the
            // caller.
            streetDir = _streetDir;
            bna_poly = _bna_poly;
            nu_group = _nu_group;
            templateIndex = _templateIndex;
            radius = _radius;
            pc_extension = _pc_extension;
            snap_to = _snap_to;
            only_keep_snappers = _only_keep_snappers;
        }

    }
}
