/*
 * Stores five propagation settings: a free-space-below-crossover flag, a crossover distance, a
 * pass-through clutter mode, a land-use lookup spacing and a constant pass-through loss. Every
 * setter stores the value unchecked and marks the object Updated. The copy constructor duplicates
 * all five fields. WriteXML sets the element name and the order of the five properties before
 * handing the node to the base writer.
 */
using System;
using System.Xml;

namespace ALLATIA.Core.PropModel
{
    /// <summary>
    /// Propagation info for the Modified Short-Range Hata model
    /// </summary>
    public class ModifiedShortRangeHata : ALLATIABaseObject
    {
        /// <summary>
        /// Member order sets the default. The unassigned clutter field starts as OFF, because OFF
        /// is the first member and so has value 0; reordering the members changes that default.
        /// </summary>
        public enum PassThruClutterType { OFF, USE, USE_AT_TX_RX, USE_CONSTANT_CLUTTER_VALUE };
        
        private bool _bUseFreespaceBelowCrossover;
        /// <summary>
        /// Only the crossover distance (100.0) and the lookup spacing (30.0) get explicit defaults.
        /// The flag starts false and the constant loss starts at 0.
        /// </summary>
        private double _FreespaceCrossoverDistanceM = 100.0;
        private PassThruClutterType _PassThruClutterType;
        private double _LanduseLookupSpacingM = 30.0;
        private double _ConstantPassThruLoss;

        public bool UseFreespaceBelowCrossover
        {
            get { return _bUseFreespaceBelowCrossover; }
            set { _bUseFreespaceBelowCrossover = value; ObjectState = ObjectStateType.Updated; }
        }
        public double FreespaceCrossoverDistance
        {
            get { return _FreespaceCrossoverDistanceM; }
            set { _FreespaceCrossoverDistanceM = value; ObjectState = ObjectStateType.Updated; }
        }
        public PassThruClutterType PassThruClutter
        {
            get { return _PassThruClutterType; }
            set { _PassThruClutterType = value; ObjectState = ObjectStateType.Updated;}
        }
        public double LanduseLookupSpacing
        {
            get { return _LanduseLookupSpacingM; }
            set { _LanduseLookupSpacingM = value; ObjectState = ObjectStateType.Updated; }
        }
        public double ConstantPassThruLoss
        {
            get { return _ConstantPassThruLoss; }
            set { _ConstantPassThruLoss = value; ObjectState = ObjectStateType.Updated; }
        }

        public ModifiedShortRangeHata() { }

        /// <summary>
        /// Fields are copied directly, so no setter runs and the copy does not go through the
        /// Updated marking.
        /// </summary>
        public ModifiedShortRangeHata(ModifiedShortRangeHata info)
        {
            this._bUseFreespaceBelowCrossover = info._bUseFreespaceBelowCrossover;
            this._FreespaceCrossoverDistanceM = info._FreespaceCrossoverDistanceM;
            this._PassThruClutterType = info._PassThruClutterType;
            this._LanduseLookupSpacingM = info._LanduseLookupSpacingM;
            this._ConstantPassThruLoss = info._ConstantPassThruLoss;
        }

        public override bool WriteXML(XmlNode theNode)
        {
            m_XMLName = "ModifiedShortRangeHata";
            m_XMLWriteOrder = new[] {
                    "UseFreespaceBelowCrossover", 
                    "FreespaceCrossoverDistance", 
                    "PassThruClutter", 
                    "LanduseLookupSpacing", 
                    "ConstantPassThruLoss"
                    };
            return base.WriteXML(theNode);
        }
    }

}
