/*
 * Lets an implementing type report a CSV record size as an integer.
 */
namespace ALLATIA.Util
{
    public interface ICSVKnownRecordSize
    {
        int getRecordSize();
    }
}
