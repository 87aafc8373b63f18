using System;

namespace ALLATIA.Core.Printing
{
    /// <summary>
    /// Advanced print info.
    /// </summary>
    public class AdvancedPrintInfo
    {
        /// <summary>
        /// The new and old printing paths currently use the same default tile count.
        /// </summary>
        public const Int32 DEFAULT_MAX_TILE_COUNT_NEW = 2;
        public const Int32 DEFAULT_MAX_TILE_COUNT = 2;
        public const Int32 DEFAULT_GRAPHIC_MEM_SIZE = 32;
        /// <summary>
        /// Fraction of a tile, so 0.05 is five percent.
        /// </summary>
        public const double DEFAULT_TILE_MARGIN = 0.05;
        public const bool DEFAULT_USE_AUTO_SCALE = true;

        /// <summary>
        /// Gets or Sets MaxTileCount property.
        /// </summary>
        public Int32 MaxTileCount
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or Sets GraphicMemSize property.
        /// </summary>
        public Int32 GraphicMemSize
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or Sets TileMargin property.
        /// </summary>
        public double TileMargin
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or Sets UseAutomaticScale property.
        /// </summary>
        public bool UseAutomaticScale
        {
            get;
            set;
        }
        /// <summary>
        /// Ctor
        /// </summary>
        public AdvancedPrintInfo(bool bUseNewPrinting)
        {
            if (bUseNewPrinting)
            {
                MaxTileCount = DEFAULT_MAX_TILE_COUNT_NEW;
            }
            else
            {
                MaxTileCount = DEFAULT_MAX_TILE_COUNT;
            }
            GraphicMemSize = DEFAULT_GRAPHIC_MEM_SIZE;
            TileMargin = DEFAULT_TILE_MARGIN;
            UseAutomaticScale = DEFAULT_USE_AUTO_SCALE;
        }
    }
}
