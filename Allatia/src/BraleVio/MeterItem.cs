
/*
 * Holds a named entry and its distance as two settable properties.
 */
namespace BraleVio
{
    internal class MeterItem
    {
        public string Name { get; set; }
        public double Distance { get; set; }

        public MeterItem()
        {
            return;
        }
    }
}
