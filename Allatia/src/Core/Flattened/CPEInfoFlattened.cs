/*
 * Presents one CPE record as a flat set of properties over a wrapped CustomerTerminalData, which
 * holds the values. Each setter writes into that record and marks the object updated. Heights and
 * elevation are scaled by MapPrefInfo factors, and the type number is mapped to a name through the
 * shared CPETypeNames list. CopyRow reloads the record from another row's XML while keeping this
 * terminal's GUID. UpdateXML and WriteXML pass persistence on to the wrapped record.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

using ALLATIA.Util;
using ALLATIA.Geo;
using ALLATIA.Core.CPE;

namespace ALLATIA.Core.Flattened
{
    public class CPEInfoFlattened : CoordSysFlattened
    {
        #region private class members
        /// <summary>
        /// static fields
        /// </summary>
        public static List<string> CPETypeNames = new List<string>();

        /// <summary>
        /// private fields (active storage)
        /// </summary>
        #region private class members
        private CustomerTerminalData m_CPE = new CustomerTerminalData();
        #endregion

        #endregion

        #region constructors (private and public)
        public CPEInfoFlattened()
        {
        }
        /// <summary>
        /// Fills the default record from template XML.
        /// </summary>
        public CPEInfoFlattened(string specialData)
        {
            SetDataFromTemplateXML(specialData);
        }
        /// <summary>
        /// Uses the given record as the wrapped data in place of the default one.
        /// </summary>
        public CPEInfoFlattened(CustomerTerminalData ct)
        {
            m_CPE = ct;
        }
        #endregion

        public void SetDataFromTemplateXML(string templateXML)
        {
            m_CPE.SetDataFromTemplate(templateXML);
        }

        public string GetOriginalName()
        {
            return m_CPE.GetOriginalName();
        }

        public CustomerTerminalData GetCustomerTerminalData()
        {
            return m_CPE;
        }

        #region properties
        public string Id
        {
            get { return m_CPE.TerminalSerialNo_; }
            set 
            { 
                // A null or empty ID is refused with a warning box, and both the serial number and
                // the object state stay unchanged.
                if( value == null || "" == value )
                {
                    MessageBox.Show( "The CPE ID is not valid." , "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning ) ;
                    return ;
                }
                m_CPE.TerminalSerialNo_ = value; 
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        #endregion

        #region private class methods
        protected override void SetLatitude(double latitude)
        {
            m_CPE.Latitude_ = latitude;
            ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
        }
        protected override double GetLatitude()
        {
            return m_CPE.Latitude_;
        }
        protected override void SetLongitude(double longitude)
        {
            m_CPE.Longitude_ = longitude;
            ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
        }
        protected override double GetLongitude()
        {
            return m_CPE.Longitude_;
        }
        #endregion

        #region extended properties
        public double SiteElevation
        {
            // The getter multiplies by CALC_M_FT and the setter by CALC_FT_M, so the two must be
            // reciprocals for a value set here to read back unchanged; AntennaHeight uses the same
            // pair.
            get { return m_CPE.SiteElevation_ * MapPrefInfo.CALC_M_FT ; }
            set
            {
                m_CPE.SiteElevation_ = value * MapPrefInfo.CALC_FT_M;
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public double AntennaHeight
        {
            get { return m_CPE.AntennaHeight_ * MapPrefInfo.CALC_M_FT; }
            set
            {
                m_CPE.AntennaHeight_ = value * MapPrefInfo.CALC_FT_M;
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public string Text
        {
            get { return m_CPE.CustomerTerminalText_; }
            set
            {
                m_CPE.CustomerTerminalText_ = value;
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public string CPEType
        {
            // Throws if the stored Type is negative or not below CPETypeNames.Count, for example
            // while the list is still empty.
            get { return CPETypeNames[m_CPE.Type]; }
            set
            {
                // A name missing from the list leaves Type as it was, yet the object is still
                // marked updated.
                for (int ii = 0; ii < CPETypeNames.Count; ii++)
                {
                    if (CPETypeNames[ii] == value)
                    {
                        m_CPE.Type = ii;
                        break;
                    }
                }
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public string LockStatus
        {
            get { return m_CPE.LockStatus_; }
            set
            {
                m_CPE.LockStatus_ = value;
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public UInt32 ReceiveChannel
        {
            get { return m_CPE.ReceiveChannel_; }
            set
            {
                m_CPE.ReceiveChannel_ = value;
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public UInt32 TransmitChannel
        {
            get { return m_CPE.TransmitChannel_; }
            set
            {
                m_CPE.TransmitChannel_ = value;
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public string AssignedServerCellID
        {
            get { return m_CPE.AssignedServer.ServerCellID_; }
            set
            {
                m_CPE.AssignedServer.ServerCellID_ = value;
                ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        public string GetCPEGUID()
        {
            return m_CPE.GetGUID();
        }

        private void SetCPEGUID(string guid)
        {
            m_CPE.SetGUID(guid);
        }
        #endregion

        //this function copies all parameters from another CPE.
        //the CPE's GUID need to be preserved. 
        public bool CopyRow(XmlNode baseNode)
        {
            // Captured before the read so it can be put back after ReadXML reloads the record.
            string currentGUID = GetCPEGUID();
            bool bV = m_CPE.ReadXML(baseNode.FirstChild);

            Guido guid = new Guido();
            guid.SetGUID(currentGUID);
            // A nil current GUID is not restored, so the row keeps whatever GUID the read left in
            // the record.
            if (guid.Nil() == false)
            {
                SetCPEGUID(currentGUID);
            }
            return bV;
        }

        #region file I/O
        /// <summary>
        /// Unlike WriteXML, this catches exceptions from the update, shows them in an error box and
        /// returns false.
        /// </summary>
        public override bool UpdateXML(XmlNode cpeDataNode)
        {
            try
            {
                m_CPE.UpdateXML(cpeDataNode);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString(), "Data write XML error",
                                 MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        public override bool WriteXML(XmlNode cpeDataNode)
        {
            return m_CPE.WriteXML(cpeDataNode);
        }
        #endregion
    }//class CPEInfoFlattened
}//namespace
