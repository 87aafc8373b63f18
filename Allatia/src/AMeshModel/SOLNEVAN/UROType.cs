
namespace AMeshModel.SOLNEVAN
{
    /// <summary>
    /// Values are fixed explicitly from 0 to 6, so members can be reordered without changing any
    /// stored number; a new member needs an unused value.
    /// </summary>
    public enum UROType
    {
        LatLngPt = 0,
        MeterPt = 1,
        CPE = 2,
        Sector = 3,
        /// <summary>
        /// <br>
        /// Base meter As TX。
        /// </br>
        /// <br>
        /// This kind of meter has two functions: as transmitter or repeater.<br/>As transmitter, it acts like common Asp3Meter, as repeater, we need show its icon in watch window.
        /// </br>
        /// </summary>
        MeterAsTx = 4,
        /// <summary>
        /// <br>
        /// For new SHA configure.
        /// </br>
        /// <br>
        /// This kind of meter has two functions: as transmitter or repeater.<br/>As transmitter, it acts like common Asp3Meter, as repeater, we need show its icon in watch window.
        /// This meter is the primary base meter in bus mode. It is the primary meter object in basemeter manager but acts as a normal repeater in the watch window.
        /// </br>
        /// </summary>
        MeterAsRep = 5,

        /// <summary>
        /// Gateway takes 6, the next free value after MeterAsRep.
        /// </summary>
        GateWay = 6
    }
}
