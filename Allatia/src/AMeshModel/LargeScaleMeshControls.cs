/*
 * Holds the settings for a mesh routing and repeater placement run, along with several display
 * flags. Capacity and hop-count settings are stored in the current CapacityRouting object, and the
 * rest are kept in this class's own fields. getCRCValue folds a fixed subset of the settings into
 * one checksum, so it changes when any of those settings change.
 */
using System;

namespace AMeshModel
{
    public class LargeScaleMeshControls
    {
        /// <summary>
        /// Both helper objects are created by the constructor and can be replaced through
        /// theAutoRepeaterPlacement and theCapacityRouting.
        /// </summary>
        AutoRepeaterPlacement _ar;
        CapacityRouting _cr;

        /// <summary>
        /// _cr must exist before any property that forwards to it is used, and no field initializer
        /// touches it.
        /// </summary>
        public LargeScaleMeshControls()
        {
            _cr = new CapacityRouting();
            _ar = new AutoRepeaterPlacement();
           
            TheRepeaterChainingOptions = new RepeaterChainingOptions();
 
        
        }
        RepeaterChainingOptions repeaterChainingOptions;
        public RepeaterChainingOptions TheRepeaterChainingOptions
        {
            get { return repeaterChainingOptions; }
            set { repeaterChainingOptions = value; }
        }

        public bool RunUsingAutoRepeaters;
        /// <summary>
        /// Returns true only when mt equals the repeaterBaseID of the current CapacityRouting
        /// object.
        /// </summary>
        public bool IsthisTypeTheBase(int mt)
        {
            return _cr.repeaterBaseID == mt;
        }

        /// <summary>
        /// Appends each value's ToString output in a fixed order with no separators, then passes
        /// the string to ALLATIA.Util.CRC_32.getCRCforString. CPUThreadCount,
        /// MaxBaseRepeaterCapacity, RepeaterHopLimit, RespectBaseRepeaterLogic and the display
        /// flags are left out, so changing them leaves the result unchanged.
        /// </summary>
        internal uint getCRCValue()
        {
            string tee = "";

            tee += MaxMeterCapacity.ToString();
            tee += HopLimit.ToString();
            tee += HopMaxKM.ToString();
            tee += ParentEdgeCount.ToString();
          
            tee += CrossEdgeCount.ToString();
            tee += limitbyCap.ToString();
            tee += limitEdges.ToString();
            tee += limitSidewaysEdges.ToString();
            tee += numberOfSolutionsToTry.ToString();
            tee += parentSwapAttempts.ToString();
        
            tee += RouterHopMaxKM.ToString();
            tee += UsePointToPointForRouter.ToString();

            tee += Repeater2RouterHopMaxKM.ToString();
            tee += Repeater2RepeaterHopMaxKM.ToString();
            tee += Repeater2MeterHopMaxKM.ToString();

            return ALLATIA.Util.CRC_32.getCRCforString(tee);
        }
        /// <summary>
        /// Defaults to 4 and is stored as given, with no range check.
        /// </summary>
        int processorUsage = 4; public int CPUThreadCount { get { return processorUsage; } set { processorUsage = value; } }
        
      /// <summary>
      /// These four properties forward to _cr. If theCapacityRouting is replaced, they read and
      /// write the new object's values.
      /// </summary>
      public int MaxMeterCapacity { get { return _cr.meterLimit; } set { _cr.meterLimit = value; } }

      public int MaxBaseRepeaterCapacity { get { return _cr.repeaterBaseLimit; } set { _cr.repeaterBaseLimit = value; } }

      public int HopLimit { get { return _cr.HoppingMax; } set { _cr.HoppingMax = value; } }

        public int RepeaterHopLimit { get { return _cr.RepeaterBaseChainDepth; } set { _cr.RepeaterBaseChainDepth = value; } }


       int parentEdgeCount = 4; public int ParentEdgeCount { get { return parentEdgeCount; } set { parentEdgeCount = value; } }
       int crossEdgeCount = 0; public int CrossEdgeCount { get { return crossEdgeCount; } set { crossEdgeCount = value; } }

        bool respectBaseRepeaterLogic; public bool RespectBaseRepeaterLogic { get { return respectBaseRepeaterLogic; } set { respectBaseRepeaterLogic = value; } }


        double repeater2RepeaterhopMaxKM = 1.4;
        double repeater2MeterhopMaxKM = 1.2;
        double repeater2RouterhopMaxKM = 1.6;
        public double Repeater2RepeaterHopMaxKM { get { return repeater2RepeaterhopMaxKM; } set { repeater2RepeaterhopMaxKM = value; } }
        public double Repeater2MeterHopMaxKM { get { return repeater2MeterhopMaxKM; } set { repeater2MeterhopMaxKM = value; } }
        public double Repeater2RouterHopMaxKM { get { return repeater2RouterhopMaxKM; } set { repeater2RouterhopMaxKM = value; } }
        /// <summary>
        /// Takes the largest of the meter hop, repeater-to-meter and repeater-to-repeater
        /// distances. With the defaults 0.6, 1.2 and 1.4, the result is 1.4. Router distances are
        /// not included.
        /// </summary>
        public double MaxKMForAllRepeterMeterHops { get { double lim1 = Math.Max(hopMaxKM, repeater2MeterhopMaxKM); return Math.Max(lim1, repeater2RepeaterhopMaxKM); } }

        

   

        double hopMaxKM = 0.6;
   
          public double HopMaxKM { get { return hopMaxKM; } set { hopMaxKM = value; } }

        bool usePointToPointForRouter = true; public bool UsePointToPointForRouter { get { return usePointToPointForRouter; } set { usePointToPointForRouter = value; } }

        /// <summary>
        /// These public fields are included in getCRCValue.
        /// </summary>
        public bool limitbyCap = true, limitEdges = true;

        public int numberOfSolutionsToTry = 32;
        public int parentSwapAttempts = 99;

        double routerHopMaxKM = 0.6; public double RouterHopMaxKM { get { return routerHopMaxKM; } set { routerHopMaxKM = value; } }

        /// <summary>
        /// When limitbyCap is false, only one solution is run. Otherwise numberOfSolutionsToTry
        /// (default 32) is returned unclamped, so a zero or negative value passes through.
        /// </summary>
        public int GetNumSolutionsConsideringifIsCapacityLimited()
        {
            if (limitbyCap == false)
                return 1;
            return numberOfSolutionsToTry;
        }

        public bool limitSidewaysEdges;
        /// <summary>
        /// Only stored here. Nothing in this class sets it or reads it.
        /// </summary>
        bool gatherHasBeenDone; public bool GatherHasBeenDone { get { return gatherHasBeenDone; } set { gatherHasBeenDone = value; } }


        /// <summary>
        /// Display defaults: hop colouring and links are on, while zero and overload highlighting
        /// are off.
        /// </summary>
        bool color_by_hop = true;
        bool show_links = true;
        bool showZero;
        bool showOverload;

        /// <summary>
        /// The setter stores the new object without any checks.
        /// </summary>
        public AutoRepeaterPlacement theAutoRepeaterPlacement
        {
            get
            {
                return _ar;
            }

            set
            {
                _ar = value;
            }
        }

        /// <summary>
        /// Replacing this object changes the values behind MaxMeterCapacity,
        /// MaxBaseRepeaterCapacity, HopLimit and RepeaterHopLimit, and the ID that
        /// IsthisTypeTheBase compares against.
        /// </summary>
        public CapacityRouting theCapacityRouting
        {
            get
            {
                return _cr;
            }

            set
            {
                _cr = value;
            }
        }

        public bool Color_by_hop
        {
            get
            {
                return color_by_hop;
            }

            set
            {
                color_by_hop = value;
            }
        }
        public bool Show_links
        {
            get
            {
                return show_links;
            }

            set
            {
                show_links = value;
            }
        }

        public bool ShowZero
        {
            get
            {
                return showZero;
            }

            set
            {
                showZero = value;
            }
        }

        public bool ShowOverload
        {
            get
            {
                return showOverload;
            }

            set
            {
                showOverload = value;
            }
        }
    }
}
