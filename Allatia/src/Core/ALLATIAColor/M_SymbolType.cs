namespace ALLATIA.Core.ALLATIAColor
{
    /// <summary>
    /// Plot symbol of a colour map entry; stored by name.
    /// </summary>
    public enum M_SymbolType
    {
        SOLID,
        ASTERISK,
        CHECKED_SQUARE,
        CIRCLE,
        DIAMOND,
        NO_SYMBOL,
        OCTAGON,
        PLUS,
        STAR,
        XCROSS,
        Line
    }
}
