/*
 * Holds the Ch12 option lists for crash type, road type, intersection type, signal phasing, median
 * width, land use and parking. Every enum except CrashType labels its members with Description
 * attributes, and every enum except MedianWidths numbers its members implicitly from 0.
 */
using System.ComponentModel;

namespace MelvoVan.Core.Ch12
{
    // general tab -> analysis type
    public enum CrashType
    {
        /// <summary>
        /// With no Description attributes, the identifiers FI, PDO and Total are the only text
        /// these values carry, and FI is 0.
        /// </summary>
        FI,
        PDO,
        Total
    }

    // analysis link tab -> road type
    public enum Ch12RoadTypes
    {
        [Description("Two-lane undivided arterials (2U)")]
        Type2U,

        [Description("Three-lane arterials (3T)")]
        Type3T,

        [Description("Four-lane undivided arterials (4U)")]
        Type4U,

        [Description("Four-lane divided arterials (4D)")]
        Type4D,

        [Description("Five-lane arterials (5T)")]
        Type5T
    }

    // analysis intersection tab -> intersection type
    public enum Ch12IntersectionTypes
    {
        [Description("Unsignalized three-leg intersection (3ST)")]
        Type3ST,

        /// <summary>
        /// Type3SG sits second, so Type4ST is 2 and Type4SG is 3 here, one higher than in the Ch10
        /// intersection enum.
        /// </summary>
        [Description("Signalized three-leg intersections (3SG)")]
        Type3SG,

        [Description("Unsignalized four-leg intersection (4ST)")]
        Type4ST,

        [Description("Signalized four-leg intersection (4SG)")]
        Type4SG
    }

    // analyze signalized intersection tab -> signal phasing type
    public enum Ch12SignalPhasingTypes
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

    // analysis links tab -> median type
    public enum MedianWidths
    {
        /// <summary>
        /// Each value equals its nominal width in feet, and every band spans 10 ft except the
        /// first, which runs from 1 to 14 ft; a 37-ft median falls in the 35 to 44 ft band and so
        /// maps to Type40, value 40. No member is 0, so an unset field of this type holds 0, which
        /// names no member.
        /// </summary>
        [Description("10-ft (1-ft to 14-ft)")]
        Type10 = 10,

        [Description("20-ft (15-ft to 24-ft)")]
        Type20 = 20,

        [Description("30-ft (25-ft to 34-ft)")]
        Type30 = 30,

        [Description("40-ft (35-ft to 44-ft)")]
        Type40 = 40,

        [Description("50-ft (45-ft to 54-ft)")]
        Type50 = 50,

        [Description("60-ft (55-ft to 64-ft)")]
        Type60 = 60,

        [Description("70-ft (65-ft to 74-ft)")]
        Type70 = 70,

        [Description("80-ft (75-ft to 84-ft)")]
        Type80 = 80,

        [Description("90-ft (85-ft to 94-ft)")]
        Type90 = 90,

        /// <summary>
        /// Type100 is open-ended and takes every width of 95 ft or more.
        /// </summary>
        [Description("100-ft or more (95-ft or more)")]
        Type100 = 100
    }

    // analysis link tab -> land use
    public enum LandUseTypes
    {
        [Description("Commercial/Industrial/Institutional")]
        Commercial_Industrial_Institutional,

        [Description("Residential/Other")]
        Residential_Other
    }

    // analysis links tab -> parking type
    public enum ParkingTypes
    {
        [Description("None")]
        None,

        [Description("Parallel")]
        Parallel,

        [Description("Angle")]
        Angle
    }
}
