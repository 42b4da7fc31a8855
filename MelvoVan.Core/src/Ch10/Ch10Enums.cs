/*
 * Holds the Ch10 option lists for intersection type, shoulder type and signal phasing type, each
 * member with a Description label and an implicit value from 0 in declaration order.
 */
using System.ComponentModel;

namespace MelvoVan.Core.Ch10
{
    // analysis intersection tab -> intersection type
    public enum Ch10IntersectionTypes
    {
        /// <summary>
        /// Type4SG is 2 here but 3 in Ch12IntersectionTypes, which inserts Type3SG, so values
        /// cannot be cast between the two enums.
        /// </summary>
        [Description("Unsignalized three-leg intersection (3ST)")]
        Type3ST,

        [Description("Unsignalized four-leg intersection (4ST)")]
        Type4ST,

        [Description("Signalized four-leg intersection (4SG)")]
        Type4SG
    }

    // analysis intersection tab -> shoulder type
    public enum Ch10ShoulderTypes
    {
        [Description("Paved")]
        Paved,

        [Description("Gravel")]
        Gravel,

        [Description("Composite")]
        Composite,

        [Description("Turf")]
        Turf
    }

    // analyze signalized intersection tab -> signal phasing type
    public enum Ch10SignalPhasingTypes
    {
        [Description("Permissive")]
        Permissive,

        [Description("Protected/Permissive")]
        Protected_Permissive,

        [Description("Permissive/Protected")]
        Permissive_Protected,

        [Description("Protected")]
        Protected
    }
}
