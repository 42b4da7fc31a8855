using System.ComponentModel;

namespace MelvoVan.Core.Ch11
{
    // analysis segment tab -> segment type
    public enum Ch11SegmentTypes
    {
        /// <summary>
        /// Only two segment types are offered here, both rural four-lane.
        /// </summary>
        [Description("Rural four-lane undivided segments (4U)")]
        Type4U,

        [Description("Rural four-lane divided segments (4D)")]
        Type4D
    }

    // analysis intersection tab -> intersection type
    public enum Ch11IntersectionTypes
    {
        [Description("Unsignalized three-leg intersection (3ST)")]
        Type3ST,

        [Description("Unsignalized four-leg intersection (4ST)")]
        Type4ST,

        [Description("Signalized four-leg intersection (4SG)")]
        Type4SG
    }

    // analysis tab -> shoulder type
    // analysis intersection tab -> shoulder type
    public enum Ch11ShoulderTypes
    {
        /// <summary>
        /// Shares members and order with the chapter 10 shoulder types but is a separate enum type.
        /// </summary>
        [Description("Paved")]
        Paved,

        [Description("Gravel")]
        Gravel,

        [Description("Composite")]
        Composite,

        [Description("Turf")]
        Turf
    }
}
