/*
 * Stores five integer selection indices as a persistable object. Each getter reports a negative
 * stored value as 0, each setter stores the value as given and marks the object Updated, the copy
 * constructor duplicates the raw fields, and WriteXML sets the element name and the order of the
 * five properties before passing the node to the base writer.
 */
using System.Xml;

namespace ALLATIA.Core.PropModel
{
    public class ModelSuggestionData : ALLATIABaseObject
    {
        #region Fields (5)

        private int _SystemTypeIndex;
        private int _FreqRangeIndex;
        private int _ServiceAreaTypeIndex;
        private int _RemoteUnitTypeIndex;
        private int _CalcTypeIndex;

        #endregion Fields

        #region Properties

        public int SystemTypeIndex
        {
            // The value is clamped only when read. After setting -1 the field still holds -1 but
            // this returns 0, while 3 comes back as 3. The other four index properties follow the
            // same rule.
            get { return _SystemTypeIndex < 0 ? 0 : _SystemTypeIndex; }
            set { _SystemTypeIndex = value; ObjectState = ObjectStateType.Updated;  }
        }

        public int FreqRangeIndex
        {
            get { return _FreqRangeIndex < 0 ? 0 : _FreqRangeIndex; }
            set { _FreqRangeIndex = value; ObjectState = ObjectStateType.Updated; }
        }

        public int ServiceAreaTypeIndex
        {
            get { return _ServiceAreaTypeIndex < 0 ? 0 : _ServiceAreaTypeIndex; }
            set { _ServiceAreaTypeIndex = value; ObjectState = ObjectStateType.Updated; }
        }

        public int RemoteUnitTypeIndex
        {
            get { return _RemoteUnitTypeIndex < 0 ? 0 : _RemoteUnitTypeIndex; }
            set { _RemoteUnitTypeIndex = value; ObjectState = ObjectStateType.Updated; }
        }

        public int CalcTypeIndex
        {
            get { return _CalcTypeIndex < 0 ? 0 : _CalcTypeIndex; }
            set { _CalcTypeIndex = value; ObjectState = ObjectStateType.Updated; }
        }
        #endregion Properties

        public ModelSuggestionData() { }

        public ModelSuggestionData(ModelSuggestionData data)
        {
            // This copies the backing fields, not the clamped properties, so a negative index
            // stays negative in the copy and no setter runs.
            this._SystemTypeIndex = data._SystemTypeIndex;
            this._FreqRangeIndex = data._FreqRangeIndex;
            this._ServiceAreaTypeIndex = data._ServiceAreaTypeIndex;
            this._RemoteUnitTypeIndex = data._RemoteUnitTypeIndex;
            this._CalcTypeIndex = data._CalcTypeIndex;
        }

        public override bool WriteXML(XmlNode txNode)
        {
            m_XMLName = "ModelSuggestionData";
            // Each entry is spelled exactly as one of the five property names above, in the order
            // they are handed to the base writer.
            m_XMLWriteOrder = new[] {
                "SystemTypeIndex",
                "FreqRangeIndex",
                "ServiceAreaTypeIndex",
                "RemoteUnitTypeIndex",
                "CalcTypeIndex"
            };
            return base.WriteXML(txNode);

        }


    }
}
