using System;
using System.Collections.Generic;

namespace BraleVio
{
    /// <summary>
    /// Describes one link-budget variable: which Var it is, its label text, and three yes/no flags.
    /// All fields are set only in the constructor, so a VarConfig never changes after creation.
    /// </summary>
    public class VarConfig
    {
        // SETTINGS FOR THE CONFIGURATION SETUP
        // This is a combination of variables that need to be calculated, some need to be entered at the time the
        // method is run.  some are static, and cannot be changed.

        // Each enum variable must understand if it is Static  (cannot or should not be changed)
        public enum StaticVar { T, F };

        // Each enum variable must understand if it is DoubleVar
        public enum DoubleVar { T, F };

        //Each enum variable must understand if it is DependentVar
        public enum DependentVar { T, F };

        // List of all possible variable that must be set for calculating the link budget.
        public enum Var
        {
            AREA_TYPE,
            SERVICE_DATA_RATE,
            SS_PROCESSING_GAIN,
            MOBILE_TX_POWER,
            MOBILE_ANTENNA_GAIN,
            MOBILE_ERPI,
            BASE_RX_ANTENNA_GAIN,
            BASE_RX_LINE_LOSS,
            NOISE_FIGURE,
            THERMAL_NOISE,
            NOISE_RISE,
            FREQ_RE_USE_FACTOR,
            REQUIRED_EB,
            ACTIVITY_FACTOR,
            IMPERFECT_APC_FACTOR,
            DIVERSITY_GAIN,
            REQUIRED_SIGNAL,
            FADE_MARGIN,
            BUILDING_PENETRATION_LOSS,
            MAXIMUM_PATH_LOSS,
            CELL_RANGE,
            CHIP_RATE,
            BASE_HEIGHT,
            MOBILE_HEIGHT,
            FREQUENCY,
	        /// <summary>
	        /// This member has no label or flags of its own here; anything that walks all Var
	        /// values will also meet it.
	        /// </summary>
	        A
        }

        // Variables
        private String labelString;
        /// <summary>
        /// The flags are kept as T/F enums rather than bools, so the constructor call names each
        /// flag by its enum type and cannot swap two of them.
        /// </summary>
        private StaticVar staticVar;
        private DoubleVar doubleVar;
        private DependentVar dependentVar;
        private Var varType;

        // Constructor:
        public VarConfig(Var varTypeVal, String labelString, StaticVar staticVar, DoubleVar doubleVar, DependentVar dependentVar)
        {
            this.varType = varTypeVal;
            this.labelString = labelString;
            this.staticVar = staticVar;
            this.doubleVar = doubleVar;
            this.dependentVar = dependentVar;
        }

        // Getters and Setters
        public String getLabelString()
        {
            return this.labelString;
        }

        public Boolean isStaticVar()
        {
            // Only T counts as true; F, or any other value cast into the enum, reads as false.
            return this.staticVar == StaticVar.T;
        }

        public Boolean isDoubleVar()
        {
            return this.doubleVar == DoubleVar.T;
        }

        public Boolean isDependentVar()
        {
            return this.dependentVar == DependentVar.T;
        }

        public String dump()
        {
            // ToString is not overridden here, so this text starts with the type name. The flags
            // print by enum name, as T or F.
            return this.ToString() + "(" + this.labelString + ") isStatic == " + this.staticVar + " isDouble == " + this.doubleVar + " isDependent == " + this.dependentVar;
        }
    }
}
