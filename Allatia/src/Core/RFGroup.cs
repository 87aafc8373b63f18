using System;
using ALLATIA.Util;
using System.Collections.Generic;
using ALLATIA.Core.FileIO.XML;

namespace ALLATIA.Core
{
    /// <summary>
    /// An entity similar to an RF System in that it groups CPEs together so
    /// that any of the group can communicate to the specified base station.
    /// </summary>
    public abstract class RFGroup : ALLATIABaseObject
    {
        /// <summary>
        /// Name and description are plain fields; changing them does not mark the object as
        /// updated.
        /// </summary>
        protected string m_Name = "";
        public string Name         // name property
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        protected string m_Description = "";
        /// <summary>
        /// Each derived group supplies its member ids and its own sort order.
        /// </summary>
        public abstract List<String> IDs();

        public string Description   // description property
        {
            get { return m_Description; }
            set { m_Description = value; }
        }
        public abstract void Sort();


    } // end of RFGroup
} // end of namespace
