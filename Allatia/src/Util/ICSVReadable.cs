/*
 * Implementers take one CSV line already split into fields and return a bool result.
 */
namespace ALLATIA.Util
{
    public interface ICSVReadable
    {
        bool ReadCSVLine(string[] line);
    }
}
