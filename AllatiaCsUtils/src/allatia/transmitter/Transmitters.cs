using System.Collections;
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

    /// <summary>The transmitters of a study result, numbered from 1.</summary>
    public class Transmitters : IEnumerable<Transmitter>
    {
        private readonly List<Transmitter> list = new List<Transmitter>();

        public void Add(Transmitter tx)
        {
            list.Add(tx);
        }

        public int Count { get { return list.Count; } }

        public Transmitter this[int txNumber] { get { return list[txNumber - 1]; } }

        public string getTxName(short txNumber)
        {
            return this[txNumber].TxName;
        }

        public IEnumerator<Transmitter> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
