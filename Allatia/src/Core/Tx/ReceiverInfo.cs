using System.Xml;

namespace ALLATIA.Core.Tx
{
	/// <summary>
	/// This class contains the receiver info for a sector rx. <br/>
	/// </summary>
	public class ReceiverInfo: ReceiverInfoBase
	{
		private double m_AdjacentChannelRejection = 0.0;

		private bool m_UseDiversityReceiveAntenna = false;

		private double m_PredictedUL_IX = -160.0;

		private double m_MeasuredUL_IX = -160.0;

		private bool m_bOverrideUL = false;

		private bool m_bUseTTA_Multi = false;

		private AmplifierData m_AmplifierData = new AmplifierData();

		public static double MinimumEFFNoiseBandwidth
		{
			get
			{
				return 0.0001;
			}
		}

		public double AdjacentChannelRejection
		{
			get
			{
				return this.m_AdjacentChannelRejection;
			}
			set
			{
				this.m_AdjacentChannelRejection = value;
				ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
			}
		}

		public bool UseDiversityReceiveAntenna
		{
			get
			{
				return this.m_UseDiversityReceiveAntenna;
			}
			set
			{
				this.m_UseDiversityReceiveAntenna = value;
				ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
			}
		}

		public double PredictedUlIx
		{
			get
			{
				return this.m_PredictedUL_IX;
			}
			set
			{
				this.m_PredictedUL_IX = value;
				ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
			}
		}
		public double MeasuredUlIx
		{
			get
			{
				return this.m_MeasuredUL_IX;
			}
			set
			{
				this.m_MeasuredUL_IX = value;
				ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
			}
		}

		public bool OverrideUlIx
		{
			get
			{
				return this.m_bOverrideUL;
			}
			set
			{
				this.m_bOverrideUL = value;
				ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
			}
		}

		public bool UseTTA_Multi
		{
			get
			{
				return this.m_bUseTTA_Multi;
			}
			set
			{
				// Unlike the other setters, this one does not mark the object Updated.
				m_bUseTTA_Multi = value;
			}
		}

		public AmplifierData AmplifierData
		{
			get
			{
				return this.m_AmplifierData;
			}
			set
			{
				this.m_AmplifierData = value;
				this.ObjectState = ObjectStateType.Updated;
			}
		}

		/******************************** Method ********************************/
		/// <summary>
		/// Read the Receiver info from XML.
		/// </summary>
		/// <param name="receiverNode"></param>
		/// <returns>true if successful, otherwise false</returns>
		public bool ReadXML( XmlNode receiverNode )
		{
			bool retVal = true;

			// The cast calls the ALLATIABaseObject version of ReadXML, which the ReadXML
			// inherited from ReceiverInfoBase would otherwise hide.
			retVal = ((ALLATIABaseObject)this).ReadXML( receiverNode );	// ALLATIABaseObject(txNode)
			// Each step runs only if the previous ones succeeded; the first child node holds the
			// base receiver data and the second holds the amplifier.
			retVal = (retVal == true)?(base.ReadXML(receiverNode.FirstChild)):(retVal);   // 1 RxGainPattern
            // ChildNodes[1] must exist, so the node needs at least two children in this order.
            retVal = (retVal == true) ? (this.m_AmplifierData.ReadXML(receiverNode.ChildNodes[1]))
                : (retVal);   // 2 Amplifier

			return retVal;
		}

		public static double GetMinimumEFFNoiseBandwidth()
		{
			double d;
			d = 0.0001;
			return d;
		}

		/// <summary>
		/// Update the Receiver.
		/// </summary>
		/// <param name="receiverNode"></param>
		/// <returns>true if successful, otherwise false</returns>
		public bool UpdateXML( XmlNode receiverNode )
		{
			bool retVal = true;

			// Same node layout as ReadXML: first child is base receiver data, second is amplifier.
			retVal = ((ALLATIABaseObject)this).UpdateXML( receiverNode );	// ALLATIABaseObject(txNode)
			retVal = (retVal == true)?(base.UpdateXML(receiverNode.FirstChild)):(retVal);   // 1 RxGainPattern
            retVal = (retVal == true) ? (this.m_AmplifierData.UpdateXML(receiverNode.ChildNodes[1]))
                : (retVal);   // 2 Amplifier
			return retVal;
		}

		/// <summary>
		/// Write the Rx Receiver Info XML specifically.
		/// </summary>
		/// <param name="txNode"></param>
		/// <returns>true if successful, otherwise false</returns>
		public bool WriteXML( XmlNode txNode )
		{
			// The name and write order are set at every write, so these six properties always go
			// out in this order.
			m_XMLName = "Receiver";
			m_XMLWriteOrder = new string[] {"AdjacentChannelRejection",
				"UseDiversityReceiveAntenna", "PredictedUlIx", 
				                            "MeasuredUlIx", "OverrideUlIx","UseTTA_Multi"}; 

			bool retVal = true;
			retVal = ((ALLATIABaseObject)this).WriteXML(txNode);       // ALLATIABaseObject

			// The base WriteXML is expected to append the Receiver element last, so LastChild is
			// that element and the later parts nest inside it.
			XmlNode currNode = txNode.LastChild;
			retVal = (retVal == true)?(base.WriteXML(currNode)):(retVal);   // 1 RxReceiverInfoBase
			retVal = (retVal == true)?(m_AmplifierData.WriteXML(currNode)):(retVal);   // 2 Amplifier
			return retVal;
		}
  }
}
