using System.IO;
using ALLATIA.Core.Map.Layer;

namespace ALLATIA.Core.Map.Layer
{
    /// <summary>
    /// This class defines utility input and output methods for
    /// the layer group types.
    /// </summary>
    public static class LayerGroupIO
    {

        // ----------------------------------------------------------------------------
        // ------------------------------ SERIALIZATION -------------------------------
        // ----------------------------------------------------------------------------


        /// <summary>
        /// Read an instance of an object that implements GroupModelLayer.
        /// </summary>
        public static GroupModelLayer Read_ModelLayerGroup(BinaryReader br)
        {
            // read base class as part of this header
            string resourceId;
            int subType;
            LayerXMLComponents layerComponents;
            LayerGroupXMLComponents layerGroupComponents;
            LayerModelXMLComponents layerModelComponents;
            // The header is read in full before the subtype is known, so the reader is left
            // positioned at the start of the group's own layer data.
            LayerUtil.ReadBase(br, out resourceId, out subType, out layerComponents, out layerGroupComponents, out layerModelComponents);

            // based on the subtype, create different versions of the
            // group layer model object.
            switch (subType)
            {

                // CellModelLayerGroup
                case CellModelLayerGroup.SubTypeIdentifier:
                    // Each branch builds the group from the shared header and then reads its child
                    // layers from the same stream; the construction must come first since
                    // ReadGroupLayers is called on the new instance.
                    CellModelLayerGroup cellLayer = new CellModelLayerGroup(resourceId,
                        layerComponents, layerGroupComponents, layerModelComponents);
                    cellLayer.ReadGroupLayers(br);
                    return cellLayer;

                // PointModelLayerGroup
                case PointModelLayerGroup.SubTypeIdentifier:
                    PointModelLayerGroup pointLayer = new PointModelLayerGroup(resourceId,
                        layerComponents, layerGroupComponents, layerModelComponents);
                    pointLayer.ReadGroupLayers(br);
                    return pointLayer;

                // RegionModelLayerGroup
                case RegionModelLayerGroup.SubTypeIdentifier:
                    RegionModelLayerGroup rmLayer = new RegionModelLayerGroup(resourceId,
                        layerComponents, layerGroupComponents, layerModelComponents);
                    rmLayer.ReadGroupLayers(br);
                    return rmLayer;

            }

            // An unrecognised subtype returns null without reading further, so callers must check
            // for null and the stream is left just after the header.
            return null;

        }

    }
}
