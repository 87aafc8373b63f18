namespace ALLATIA.Core.ALLATIAColor
{
    /// <summary>
    /// Symbol of a colour map entry, parsed from its name by M_Symbol.GetSymbol.
    /// </summary>
    public enum M_SymbolType
    {
        NO_SYMBOL,
        SOLID,
        ASTERISK,
        CHECKED_SQUARE,
        CIRCLE,
        DIAMOND,
        OCTAGON,
        PLUS,
        STAR,
        XCROSS
    }
}
