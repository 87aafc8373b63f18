using System;

namespace ALLATIA.Util
{
    /// <summary>
    /// GUID holder. A new Guido holds a new unique GUID.
    /// </summary>
    public class Guido
    {
        private Guid m_Guid = Guid.NewGuid();

        /// <summary>An unreadable string gives the nil GUID.</summary>
        public void SetGUID(string guid)
        {
            if (!Guid.TryParse(guid, out m_Guid))
                m_Guid = Guid.Empty;
        }

        public string GetGUID()
        {
            return m_Guid.ToString();
        }

        public bool Nil()
        {
            return m_Guid == Guid.Empty;
        }

        public void MakeUnique()
        {
            m_Guid = Guid.NewGuid();
        }
    }
}
