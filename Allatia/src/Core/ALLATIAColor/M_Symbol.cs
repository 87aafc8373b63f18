/*
 * Maps symbol names read from XML back to M_SymbolType values by comparing the trimmed,
 * upper-cased text with the upper-cased name of each listed member in turn.
 */
using System;

namespace ALLATIA.Core.ALLATIAColor
{
    public class M_Symbol
    {

        /// <summary>
        /// Matching ignores case and surrounding spaces, so " circle " gives CIRCLE. Text that
        /// matches none of the ten names falls back to NO_SYMBOL, the same result as the text
        /// NO_SYMBOL itself.
        /// </summary>
        public static M_SymbolType GetSymbol(String val)
        {
            String strVal = val.Trim();

            // ToString gives the member's name, which is also what getXmlOutput writes, so each of
            // the ten listed members reads back unchanged.
            if (M_SymbolType.SOLID.ToString().ToUpper().Equals(strVal.ToUpper()))
            {
                return M_SymbolType.SOLID;
                
            }
            if (M_SymbolType.ASTERISK.ToString().ToUpper().Equals(strVal.ToUpper()))
            {
                return M_SymbolType.ASTERISK;
                
            }
            if (M_SymbolType.CHECKED_SQUARE.ToString().ToUpper().Equals(strVal.ToUpper()))
            {
                return M_SymbolType.CHECKED_SQUARE;
                
            }
            if (M_SymbolType.CIRCLE.ToString().ToUpper().Equals(strVal.ToUpper()))
            {
                return M_SymbolType.CIRCLE;
                
            }
            if (M_SymbolType.DIAMOND.ToString().ToUpper().Equals(strVal.ToUpper()))
            {
                return M_SymbolType.DIAMOND;
                
            }
            if (M_SymbolType.NO_SYMBOL.ToString().ToUpper().Equals(strVal.ToUpper()))
            {
                return M_SymbolType.NO_SYMBOL;
                
            }
            if (M_SymbolType.OCTAGON.ToString().ToUpper().Equals(strVal.ToUpper()))
            {
                return M_SymbolType.OCTAGON;
                
            }
            if (M_SymbolType.PLUS.ToString().ToUpper().Equals(strVal.ToUpper()))
            {
                return M_SymbolType.PLUS;
                
            }
            if (M_SymbolType.STAR.ToString().ToUpper().Equals(strVal.ToUpper()))
            {
                return M_SymbolType.STAR;
                
            }
            if (M_SymbolType.XCROSS.ToString().ToUpper().Equals(strVal.ToUpper()))
            {
                return M_SymbolType.XCROSS;
                
            }

            return M_SymbolType.NO_SYMBOL;
        }
    }
}
