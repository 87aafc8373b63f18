/*
 * Holds one set of CDMA link and power parameters, each behind a property whose setter marks the
 * object Updated. WriteXML passes the scalar properties to the base writer in a fixed order. It
 * stores the reserved offset list separately, as a comma-separated attribute on the node it was
 * given. ReadXML reverses this: it reads the scalars from the CdmaSystemParameters child and the
 * attribute from the node itself. PnReservedOffsetsSize acts as a switch, and the list is read or
 * written only when it is nonzero.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace ALLATIA.Core.SystemInfo._1G2G3G
{
    public class CdmaSystemParametersInfo : ALLATIABaseObject
    {
        private double cdmaChipRate = 3.84;
        /// <summary>
        /// the typical Cdma chip rate, can be user defined based on the service provider IS Standard
        /// </summary>
        public double CdmaChipRate
        {
            get { return cdmaChipRate; }
            set
            {
                cdmaChipRate = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private double baseStationNoise = 5.0;

        /// <summary>
        /// the typical RF-figure from the head of base station; can be user defined based on product specification
        /// </summary>
        public double BaseStationNoise
        {
            get
            {
                return baseStationNoise;
            }
            set
            {
                baseStationNoise = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private double mobileStationNoise = 8.0;

        /// <summary>
        /// the typical noise floor of mobile station; can be user defined based on product specification
        /// </summary>
        public double MobileStationNoise
        {
            get
            {
                return mobileStationNoise;
            }
            set
            {
                mobileStationNoise = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        /// <summary>
        /// Defaults to 1. ReadXML resets any loaded value outside 1 to 16 back to 1, but the setter
        /// accepts any value.
        /// </summary>
        private int totalPilotCodeOffsets = 1;

        public int TotalPilotCodeOffsets
        {
            get
            {
                return totalPilotCodeOffsets;
            }
            set
            {
                totalPilotCodeOffsets = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private int totalChannelCodes = 512;
        public int TotalChannelCodes
        {
            get
            {
                return totalChannelCodes;
            }
            set
            {
                totalChannelCodes = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private double softHandoffGain;

        public double SoftHandoffGain
        {
            get { return softHandoffGain; }
            set
            {
                softHandoffGain = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private double mobileStationErp = 0;

        /// <summary>
        /// the maximum ERP of mobile station (can be user defined based on service provider constraints)
        /// </summary>
        public double MobileStationErp
        {
            get
            {
                return mobileStationErp;
            }
            set
            {
                mobileStationErp = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private double maxBaseStationTceErp = 1.0;

        /// <summary>
        /// the maximum ERP of base station considering Transmission coupling effects (Only for DPC Case) 
        /// ignore this parameter for UPC / EPC cases
        /// </summary>
        public double MaxBaseStationTceErp
        {
            get { return maxBaseStationTceErp; }
            set
            {
                maxBaseStationTceErp = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private double frequencyReuseFactor = 45;

        public double FrequencyReuseFactor
        {
            get
            {
                return frequencyReuseFactor;
            }
            set
            {
                frequencyReuseFactor = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// The four default channel shares add up to 100 (20 + 75 + 2 + 3). No setter checks that
        /// their sum stays at 100.
        /// </summary>
        private double percentPowerForPilotChannel = 20;

        /// <summary>
        /// percent power shared by pilot channel (Digital Power Control)
        /// </summary>
        public double PercentPowerForPilotChannel
        {
            get
            {
                return percentPowerForPilotChannel;
            }
            set
            {
                percentPowerForPilotChannel = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private double percentPowerForTrafficChannel = 75;

        public double PercentPowerForTrafficChannel
        {
            get
            {
                return percentPowerForTrafficChannel;
            }
            set
            {
                percentPowerForTrafficChannel = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private double percentPowerForSyncChannel = 2;

        public double PercentPowerForSyncChannel
        {
            get
            {
                return percentPowerForSyncChannel;
            }
            set
            {
                percentPowerForSyncChannel = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private double percentPowerForPagingChannel = 3;

        /// <summary>
        /// percent power shared by paging channel (Digital Power Control)
        /// </summary>
        public double PercentPowerForPagingChannel
        {
            get
            {
                return percentPowerForPagingChannel;
            }
            set
            {
                percentPowerForPagingChannel = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// By default the initiate threshold is 4 above the drop threshold (-12 against -16).
        /// Neither setter compares the two.
        /// </summary>
        private double handoffInitiateThreshold = -12.0;

        public double HandoffInitiateThreshold
        {
            get
            {
                return handoffInitiateThreshold;
            }
            set
            {
                handoffInitiateThreshold = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private double handoffDropThreshold = -16.0;

        public double HandoffDropThreshold
        {
            get
            {
                return handoffDropThreshold;
            }
            set
            {
                handoffDropThreshold = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private double orthogonalityFactor = 1.0;

        public double OrthogonalityFactor
        {
            get
            {
                return orthogonalityFactor;
            }
            set
            {
                orthogonalityFactor = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private double imperfectApcFactor = 0.1;

        /// <summary>
        /// Auto-Power Control Factor
        /// </summary>
        public double ImperfectApcFactor
        {
            get
            {
                return imperfectApcFactor;
            }
            set
            {
                imperfectApcFactor = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private double trafficDataRate = 15;
        /// <summary>
        /// the best characteristic data rate for each service, typically set to 15kbps by IS standards
        /// </summary>
        public double TrafficDataRate
        {
            get
            {
                return trafficDataRate;
            }
            set
            {
                trafficDataRate = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private int nSrchWinA = 1;
        public int NSrchWinA
        {
            get { return nSrchWinA; }
            set
            {
                nSrchWinA = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        private string groupIdentifier = RFGroups.GetMasterGroupName();
        public string GroupIdentifier
        {
            get { return groupIdentifier; }
            set
            {
                groupIdentifier = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private double pnCOverIRatio = 0.5;
        public double PnCOverIRatio
        {
            get { return pnCOverIRatio; }
            set
            {
                pnCOverIRatio = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private double cdmaTargetEbOverNo = 0.5;    // dB
        public double CdmaTargetEbOverNo
        {
            get { return cdmaTargetEbOverNo; }
            set
            {
                cdmaTargetEbOverNo = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Kept outside the base property order. It is filled only by ReadXML or through the list
        /// that GetPnReservedOffsets hands out.
        /// </summary>
        private List<int> pnReservedOffsets = new List<int>();
        /// <summary>
        /// Read and written like the other properties, but never compared with the list length. It
        /// only decides whether the list is read or written at all.
        /// </summary>
        private int pnReservedOffsetsSize = 0;
        public int PnReservedOffsetsSize
        {
            get
            {
                return pnReservedOffsetsSize;
            }
            set
            {
                pnReservedOffsetsSize = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Returns the field's own list, so a caller's additions or removals are exactly what
        /// WriteXML later writes, and they do not mark the object Updated. A ReadXML call that
        /// finds the attribute replaces the list with a new one, so a reference taken before that
        /// call no longer reflects the object.
        /// </summary>
        public List<int> GetPnReservedOffsets()
        {
            return pnReservedOffsets;
        }

        /// <summary>
        /// Expects the node above the parameters, whose first child must be named
        /// CdmaSystemParameters. A null node, a missing child or a child with another name returns
        /// false without reading anything.
        /// </summary>
        public override bool ReadXML(XmlNode node)
        {
            if (node == null)
                return false;

            XmlNode child0 = node.ChildNodes[0];
            if (child0 == null || child0.Name != "CdmaSystemParameters")
                return false;

            // success reflects only this base read. The clamp and the offset parsing below never
            // change it.
            bool success = base.ReadXML(child0);

            // Out-of-range pilot counts such as 0 or 17 become 1. The field is set directly, so
            // this does not mark the object Updated.
            if (totalPilotCodeOffsets > 16 || totalPilotCodeOffsets < 1)
                totalPilotCodeOffsets = 1;

            // Runs after the base read, so the size just loaded from XML decides whether the
            // attribute is parsed.
            if (pnReservedOffsetsSize != 0)
            {
                // The attribute is read from node, not from child0, which is where WriteXML adds
                // it. If the attribute is absent, the list from before the call is kept.
                XmlNode attr = node.Attributes.GetNamedItem(@"pn_reserved_offsets");
                if (attr != null)
                {
                    string val = attr.InnerText;
                    // Both commas and whitespace split the text, and empty pieces are dropped, so
                    // "3, 7,,12" yields 3, 7 and 12.
                    string[] strs = val.Split(new char[] { ',', ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    pnReservedOffsets = new List<int>();

                    foreach (string str in strs)
                    {
                        int iVal = 0;
                        // TryParse leaves 0 when it fails and that value is still added, so "3,x"
                        // gives 3 and 0.
                        int.TryParse(str, out iVal);

                        pnReservedOffsets.Add(iVal);
                    }
                }
            }

            return success;
        }

        public override bool WriteXML(XmlNode node)
        {
            this.m_XMLName = "CdmaSystemParameters";

            string[] orderArray = new string[]
            {
                "SoftHandoffGain",
                "CdmaChipRate",
                "BaseStationNoise",
                "MobileStationNoise",
                "TotalPilotCodeOffsets",
                "TotalChannelCodes",
                "MobileStationErp",
                "MaxBaseStationTceErp",
                "FrequencyReuseFactor",
                "PercentPowerForPilotChannel",
                "PercentPowerForTrafficChannel",
                "PercentPowerForSyncChannel",
                "PercentPowerForPagingChannel",
                "HandoffInitiateThreshold",
                "HandoffDropThreshold",
                "OrthogonalityFactor",
                "ImperfectApcFactor",
                "TrafficDataRate",
                "NSrchWinA",
                "GroupIdentifier",
                "PnCOverIRatio",
                "CdmaTargetEbOverNo",
                "PnReservedOffsetsSize"
            };

            this.m_XMLWriteOrder = orderArray;

            // The offsets are not part of the base write. They are added afterwards as an
            // attribute, and success reflects only the base call.
            bool success = base.WriteXML(node);

            // When the size is zero or the list is empty, no attribute is written at all.
            if (pnReservedOffsetsSize != 0 && pnReservedOffsets.Count > 0)
            {
                string val = "";
                foreach (int offset in pnReservedOffsets)
                {
                    // Offsets 3, 7 and 12 build "3, 7, 12, ". The trailing separator is cut below
                    // to give "3, 7, 12", which the split in ReadXML turns back into the same
                    // numbers.
                    val += offset + ", ";
                }

                if (val.Length > 2 && val.EndsWith(", "))
                    val = val.Substring(0, val.Length - 2);
                // Added to node itself, the node the caller passed in, so ReadXML finds it on that
                // same node.
                AddXMLAttribute(node, "pn_reserved_offsets", val);
            }

            return success;
        }
    }
}
