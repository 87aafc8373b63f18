/*
 * Declares a contract for producing a name string from any object.
 */
using BraleVio.Studies.Link;

namespace BraleVio.Databases
{
    public interface ISetDatabaseName
    {
        string GenerateName(object theObject);
    }
}
