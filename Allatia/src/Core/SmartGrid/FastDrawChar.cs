namespace ALLATIA.Core.SmartGrid
{
    /// <summary>
    /// Symbol keys of the shapes drawn directly; keys below POINT are glyphs of the Map Symbols
    /// font.
    /// </summary>
    public enum FastDrawChar
    {
        POINT = 256,
        SQUARE,
        DIAMOND,
        VARROW,
        HARROW,
        UARROW,
        DARROW,
        LARROW,
        RARROW,
        OCTAGON
    }
}
