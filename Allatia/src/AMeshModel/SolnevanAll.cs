using System;
using System.Runtime.InteropServices;
using System.Reflection;

namespace AMeshModel
{
    // This determines boundary type in Auto Placement Step 1/11.
    public enum BoundaryType
    {
        /// <summary>
        /// Random is 0 and is the default of an unset field.
        /// </summary>
        Random = 0,
        Uniform = 1
    };

    /// <summary>
    /// Uniform is pinned to 0, so it is the default of an unset field; Inside and Outside follow as
    /// 1 and 2.
    /// </summary>
    public enum BuildingType
    {
        /// <summary>
        /// Indicates the location of the repeater is not fixed and should be
        /// optimally selected by the tool
        /// </summary>
        Uniform = 0,

        /// <summary>
        /// Indicates the indoctrinated repeater is inside a building
        /// </summary>
        Inside,

        /// <summary>
        /// Indicates the indoctrinated repeater is outside a building
        /// </summary>
        Outside
    };

    /// <summary>
    /// Members carry no explicit values, so they number 0 to 4 in declaration order; inserting a
    /// member shifts every later value.
    /// </summary>
    public enum RunMode
    {
        /// <summary>
        /// At this level, running mode is not determined and parameters are not valid.
        /// </summary>
        None,

        /// <summary>
        /// In this mode, we work on transmitter areas. Find transmitter locations. Meters and repeaters
        /// are added into the tree if transmitter were specified or auto site selection is running.
        /// This stage uses all the functions available in the current code base.
        /// </summary>
        Initial,

        /// <summary>
        /// In this mode, we only try to connect isolated meters from the network. This means that
        /// for this mode to work, the tree should already be constructed on the previous initial stage. It
        /// should be executed when RF isolations appear and it connects isolation islands to the main tree.
        /// </summary>
        AddIsolated,

        /// <summary>
        /// This comes as the next step after AddIsolated. It places repeaters between not directly 
        /// connected transmitters and repeaters. When this run mode is performed, we should know there will not 
        /// be isolations anymore and all the meters will be connected to the network.
        /// </summary>
        AddBridgeReps,

        /// <summary>
        /// Place repeaters based on user defined base locations (aka ASS)
        /// </summary>
        AddBaseReps
    };

    /// <summary>
    /// Normal is 0 and every other member from UnknownError on is a distinct power of two, so a
    /// meter can carry several errors at once as a flags combination.
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = false)]
    public enum MeterStatus
    {
        /// <summary>
        /// This is the default status value and indicates that meter has no problem and no error.
        /// </summary>
        Normal = 0,

        /// <summary>
        /// This shows meter added succesfully have RF connections but the tree is not fully connected
        /// </summary>
        UnknownError = 1,

        /// <summary>
        /// This indicates there are one or more problems associated with meeter, but not specified
        /// </summary>
        OtherError = 2,

        /// <summary>
        /// This indicates reason of meter error is that there is no parent for specified alot file by the factory.
        /// It can be due to mis-configuration or user's some option selections, so it's not a tool error.
        /// </summary>
        ParentUndefined = 4,

        /// <summary>
        /// This status value indicates meter is not isolated but has no parent to attach
        /// </summary>
        ParentNotSpecified = 8,

        /// <summary>
        /// Indicates that this meter has no RF informations and not been able to be configured for resolving isolation.
        /// </summary>
        RFIsolated = 16,

        /// <summary>
        /// Takes bit 32, so it can be set alongside RFIsolated or ParentNotSpecified on the same
        /// meter.
        /// </summary>
        AncestorUnconnected = 32,

        /// <summary>
        /// Takes bit 64, the highest bit covered by All.
        /// </summary>
        MemberOfCycle = 64,

        /// <summary>
        /// All is the bitwise OR of every flag value (1+2+4+8+16+32+64 = 127); a new flag needs a
        /// new power of two and this total raised with it.
        /// </summary>
        All = 127
    };

    /// <summary>
    /// Values run 0 to 3 in declaration order, so reordering members changes their numbers.
    /// </summary>
    public enum GenerationSourceType
    {
        /// <summary>
        /// Shows the area boundary
        /// </summary>
        Boundary,

        /// <summary>
        /// Shows street boundary
        /// </summary>
        Streets,

        /// <summary>
        /// Shows database creation
        /// </summary>
        Database,

        /// <summary>
        /// Shows building area
        /// </summary>
        Buildings
    }
}
