using System.Collections.Generic;

namespace allatia.transmitter
{
    public class Transmitter
    {
        public string TxName;

        public Transmitter(string txName)
        {
            TxName = txName;
        }
    }

    /// <summary>The transmitters of a study result; ids run from 1.</summary>
    public class Transmitters : List<Transmitter>
    {
        public string getTxName(short id)
        {
            return this[id - 1].TxName;
        }
    }
}
