/*
 * Declares the option sets for the CMF inputs: CMF_Types lists the countermeasures, and the other
 * enums hold the facility types, crash types, volume and speed bands and lane and shoulder widths
 * that each countermeasure's inputs choose from. Each member carries a Description attribute with
 * its display label, which, unlike the identifier, can hold spaces, commas and symbols such as <
 * and >. No member sets an explicit value, so each takes its declaration position from 0. The
 * types share no state and no methods.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace MelvoVan.Core.CMFs
{
    #region Chapter 10

    #region CMF_Types

    /// <summary>
    /// Members are numbered 0 to 11 in declaration order, e.g. Lighting is 4 and Custom is 11, so
    /// inserting or reordering members changes the number behind every later member wherever values
    /// are stored or cast.
    /// </summary>
    public enum CMF_Types
    {
        [Description("Centerline Rumble Strips")]
        Centerline_Rumble_Strips,

        [Description("Modify Horizontal Curve")]
        Horizontal_Curve,

        [Description("Modify Intersection Skew")]
        Intersection_Skew,

        [Description("Lane Width Adjustments")]
        Lane_Width,

        [Description("Lighting on Roadway Segments")]
        Lighting,

        [Description("Add or Widen Paved Shoulder")]
        Paved_Shoulder,

        [Description("Improve Roadside Design (RHR)")]
        Roadside_Hazard_Rating,

        [Description("Shoulder Rumble Strips")]
        Shoulder_Rumble_Strips,

        [Description("Convert Stop Control To Signal Control")]
        Stop_To_Signal,

        [Description("Improve Superelevation")]
        Superelevation,

        [Description("Increase Veritical Grade by 1%")]
        Veritical_Grade,

        /// <summary>
        /// Custom is the only member whose label says the user supplies the CMF and its standard
        /// error.
        /// </summary>
        [Description("Custom (User defined CMF & Standard Error)")]
        Custom
    }

    #endregion

    #region Centerline Rumbles

    public enum CMF_CenterlineRumbleStrips_CrashTypeToEstimate
    {
        [Description("Total and Injury Crashes")]
        TotalAndInjury,

        [Description("Head-On Opposing Crashes")]
        HeadOnOpposing
    }

    #endregion

    #region Vertical Grade

    public enum CMF_VerticalGrade_CrashTypeToEstimate
    {
        [Description("Total Crashes")]
        TotalCrashes,

        [Description("Single Vehicle Run Off the Road Crashes")]
        SingleVehicleRunOffTheRoad
    }

    #endregion

    #region Stop To Signal

    /// <summary>
    /// The labels pair an area or roadway kind with three- or four-leg minor street stop control,
    /// and the urban choice is the only one without a three-leg form.
    /// </summary>
    public enum CMF_StopToSignal_FacilityType
    {
        [Description("Urban Four-Leg Minor Street Stop Control")]
        UrbanFourLegMinorStreetStopControl,

        [Description("Rural Two Lane Roadway - Three-Leg Minor Street Stop Control")]
        RuralTwoLaneRoadwayThreeLegMinorStreetStopControl,

        [Description("Rural Two Lane Roadway - Four-Leg Minor Street Stop Control")]
        RuralTwoLaneRoadwayFourLegMinorStreetStopControl,

        [Description("Multilane Rural highway - Three-Leg Minor Street Stop Control")]
        MultilaneRuralHighwayThreeLegMinorStreetStopControl,

        [Description("Multilane Rural highway - Four-Leg Minor Street Stop Control")]
        MultilaneRuralHighwayFourLegMinorStreetStopControl
    }

    public enum CMF_StopToSignal_CrashTypeToEstimate
    {
        [Description("Total Crashes")]
        TotalCrashes,

        [Description("Right Angle Crashes")]
        RightAngleCrashes,

        [Description("Rear End Crashes")]
        RearEndCrashes,

        [Description("Left Turn Crashes")]
        LeftTurnCrashes
    }

    /// <summary>
    /// By these labels both boundaries sit in the middle band, so 3,261 maps to Between3261To29926
    /// and 3,260 to LT3261, while 29,927 maps to GT29926.
    /// </summary>
    public enum CMF_StopToSignal_MajorAADT
    {
        [Description("<3,261")]
        LT3261,

        [Description("3,261 to 29,926")]
        Between3261To29926,

        [Description(">29,926")]
        GT29926
    }

    /// <summary>
    /// Split the same way as the major street bands: 100 falls in LT101, both 101 and 10,300 in
    /// Between101To10300, and 10,301 in GT10300.
    /// </summary>
    public enum CMF_StopToSignal_MinorAADT
    {
        [Description("<101")]
        LT101,

        [Description("101 to 10,300")]
        Between101To10300,

        [Description(">10,300")]
        GT10300
    }

    #endregion

    #region Lane & Shoulder Width

    public enum CMF_LaneShoulderWidth_FacilityType
    {
        [Description("Rural Two Lane Roadway")]
        RuralTwoLaneRoadways,

        [Description("Undivided Rural Multilane Highway")]
        UndividedRuralMultilaneHighways,

        [Description("Divided Rural Multilane Highway")]
        DividedRuralMultilaneHighways
    }

    #region Lane Widths

    /// <summary>
    /// Widths run from narrowest to widest, so the implicit values 0 to 3 rise with width (LTE9 is
    /// 0, GTE12 is 3), and both end bands are open.
    /// </summary>
    public enum CMF_LaneWidths
    {
        [Description("9 feet or less")]
        LTE9,

        [Description("10 feet")]
        EQ10,

        [Description("11 feet")]
        EQ11,

        [Description("12 feet or more")]
        GTE12
    }

    #endregion

    #region Shoulder Widths

    #region Shoulder Width Rural Two Lane Roadways

    /// <summary>
    /// EQ55 is the sole member, so its value 0 is also the default of any field of this type.
    /// </summary>
    public enum CMF_PostedSpeed
    {
        [Description("55 mph")]
        EQ55
    }

    /// <summary>
    /// Values are positions, not feet: EQ4 is 2 and GTE8 is 4, so a width in feet cannot be cast to
    /// this type, unlike MedianWidths, whose values equal its nominal widths.
    /// </summary>
    public enum CMF_ShoulderWidths
    {
        [Description("0 feet")]
        EQ0,

        [Description("2 feet")]
        EQ2,

        [Description("4 feet")]
        EQ4,

        [Description("6 feet")]
        EQ6,

        [Description("8 feet or more")]
        GTE8
    }

    #endregion

    #region Shoulder Width Roadway Types

    public enum CMF_FacilityType
    {
        [Description("Rural Two Lane Roadway")]
        RuralTwoLaneRoadway
    }

    #endregion

    #region Shoulder Types

    public enum CMF_ShoulderType
    {
        [Description("Paved")]
        Paved,

        [Description("Unpaved")]
        Unpaved
    }

    #endregion

    #endregion

    #endregion

    #region Shoulder Rumble Strips

    #region CMF_ShoulderRumbleStrips_FacilityType

    public enum CMF_ShoulderRumbleStrips_FacilityType
    {
        [Description("Rural Multilane Divided Highway")]
        RuralMultilaneDividedHighway,

        [Description("Freeway")]
        Freeway
    }

    #endregion

    #region CMF_ShoulderRumbleStrips_PostedSpeed

    /// <summary>
    /// The labels put both 55 and 70 mph in Between55To70, so 54 mph falls in LT55 and 71 mph in
    /// GT70.
    /// </summary>
    public enum CMF_ShoulderRumbleStrips_PostedSpeed
    {
        [Description("<55 mph")]
        LT55,

        [Description("55 to 70 mph")]
        Between55To70,

        [Description(">70 mph")]
        GT70
    }

    #endregion

    #endregion

    #region Intersection Skew

    #region CMF_IntersectionSkew_FacilityType

    public enum CMF_IntersectionSkew_FacilityType
    {
        [Description("Rural Two Lane Roadway")]
        RuralTwoLaneRoad,

        [Description("Rural Multilane Highway")]
        RuralMultilaneHighway
    }

    #endregion

    #region CMF_IntersectionControl

    public enum CMF_IntersectionControl
    {
        [Description("Three Leg Stop Control")]
        ThreeLegStopControl,

        [Description("Four Leg Stop Control")]
        FourLegStopControl
    }

    #endregion

    #endregion

    #region Lighting

    /// <summary>
    /// Ten members, numbered 0 to 9 in declaration order, with Freeway at 3 and the five
    /// urban/suburban arterial forms at 5 to 9.
    /// </summary>
    public enum CMF_Lighting_FacilityType
    {
        [Description("Rural Two Lane Roadway")]
        RuralTwoLaneRoadway,

        [Description("Undivided Rural Multilane Highway")]
        UndividedRuralMultilaneHighway,

        [Description("Divided Rural Multilane Highway")]
        DividedRuralMultilaneHighway,

        [Description("Freeway")]
        Freeway,

        [Description("Expressway")]
        Expressway,

        [Description("Urban/Suburban Arterials - Two Lane Undivided")]
        UrbanSuburbanArterialsTwoLaneUndivided,

        [Description("Urban/Suburban Arterials - Two Lane with TWLTL")]
        UrbanSuburbanArterialsTwoLaneTWLTL,

        [Description("Urban/Suburban Arterials - Four Lane Undivided")]
        UrbanSuburbanArterialsFourLaneUndivided,

        [Description("Urban/Suburban Arterials - Four Lane Divided")]
        UrbanSuburbanArterialsFourLaneDivided,

        [Description("Urban/Suburban Arterials - Four Lane with TWLTL")]
        UrbanSuburbanArterialsFourLaneTWLTL
    }

    #endregion

    #region Fatal and Injury Crashes

    /// <summary>
    /// Unlike the per-countermeasure crash type enums, this one has no CMF_ prefix and adds a third
    /// member, SpecificSingleVehicleRunOffTheRoad, after the two names it shares with them.
    /// </summary>
    public enum CrashTypeToEstimate
    {
        [Description("Total and Injury Crashes")]
        TotalCrashes,

        [Description("Single Vehicle Run Off the Road Crashes")]
        SingleVehicleRunOffTheRoad,

        [Description("Specific Single Vehicle Run Off the Road Crashes")]
        SpecificSingleVehicleRunOffTheRoad
    }

    #endregion

    #endregion
}
