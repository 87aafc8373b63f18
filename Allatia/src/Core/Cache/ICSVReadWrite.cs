/*
 * Contract for loading an object from split CSV fields and producing its line.
 */
using System;

namespace ALLATIA.Core.Cache
{
    public interface ICSVReadWrite
    {
        bool ReadCSVLine(string[] line);
        String getCSVLine();
    }
}
