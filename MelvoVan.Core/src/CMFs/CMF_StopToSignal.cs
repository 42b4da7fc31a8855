/*
 * Estimates crash counts for a site from fixed crash modification factors, chosen by two user
 * selections: a facility type and a crash type to estimate. Setting both selections fills the
 * matching proportion (PropRA, PropRE or PropLT) from the static table. Each setter also raises
 * change notifications, because the enable flags, visibility flags and crash type list all depend
 * on those selections. Calc then sets the factor and standard-error pair for the combination and
 * lets the base class derive confidence bounds. It multiplies Observed_Total by those values, and
 * also by the proportion when a single crash type is chosen. Any validation error recorded by the
 * proportion setters stops Calc before it changes anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml.Linq;
using ProtoBuf;

namespace MelvoVan.Core.CMFs
{
    [ProtoContract]
    public class CMF_StopToSignal : CMFSiteBase
    {
        /// <summary>
        /// Share of observed crashes of one type, looked up by crash type and facility type. Only
        /// the rural right-angle and rear-end rows hold fractions. Every TotalCrashes,
        /// LeftTurnCrashes and urban entry is -666, so choosing one of those combinations leaves
        /// the matching proportion at -666.
        /// </summary>
        private static TupleList<CMF_StopToSignal_CrashTypeToEstimate, CMF_StopToSignal_FacilityType, double> StopToSignalProportions = new TupleList<CMF_StopToSignal_CrashTypeToEstimate, CMF_StopToSignal_FacilityType, double>()
.Add(CMF_StopToSignal_CrashTypeToEstimate.TotalCrashes, CMF_StopToSignal_FacilityType.UrbanFourLegMinorStreetStopControl, -666f)
.Add(CMF_StopToSignal_CrashTypeToEstimate.TotalCrashes, CMF_StopToSignal_FacilityType.RuralTwoLaneRoadwayThreeLegMinorStreetStopControl, -666f)
.Add(CMF_StopToSignal_CrashTypeToEstimate.TotalCrashes, CMF_StopToSignal_FacilityType.RuralTwoLaneRoadwayFourLegMinorStreetStopControl, -666f)
.Add(CMF_StopToSignal_CrashTypeToEstimate.TotalCrashes, CMF_StopToSignal_FacilityType.MultilaneRuralHighwayThreeLegMinorStreetStopControl, -666f)
.Add(CMF_StopToSignal_CrashTypeToEstimate.TotalCrashes, CMF_StopToSignal_FacilityType.MultilaneRuralHighwayFourLegMinorStreetStopControl, -666f)
.Add(CMF_StopToSignal_CrashTypeToEstimate.RightAngleCrashes, CMF_StopToSignal_FacilityType.UrbanFourLegMinorStreetStopControl, -666f)
.Add(CMF_StopToSignal_CrashTypeToEstimate.RightAngleCrashes, CMF_StopToSignal_FacilityType.RuralTwoLaneRoadwayThreeLegMinorStreetStopControl, 0.237)
.Add(CMF_StopToSignal_CrashTypeToEstimate.RightAngleCrashes, CMF_StopToSignal_FacilityType.RuralTwoLaneRoadwayFourLegMinorStreetStopControl, 0.431)
.Add(CMF_StopToSignal_CrashTypeToEstimate.RightAngleCrashes, CMF_StopToSignal_FacilityType.MultilaneRuralHighwayThreeLegMinorStreetStopControl, 0.263)
.Add(CMF_StopToSignal_CrashTypeToEstimate.RightAngleCrashes, CMF_StopToSignal_FacilityType.MultilaneRuralHighwayFourLegMinorStreetStopControl, 0.395)
.Add(CMF_StopToSignal_CrashTypeToEstimate.RearEndCrashes, CMF_StopToSignal_FacilityType.UrbanFourLegMinorStreetStopControl, -666f)
.Add(CMF_StopToSignal_CrashTypeToEstimate.RearEndCrashes, CMF_StopToSignal_FacilityType.RuralTwoLaneRoadwayThreeLegMinorStreetStopControl, 0.278)
.Add(CMF_StopToSignal_CrashTypeToEstimate.RearEndCrashes, CMF_StopToSignal_FacilityType.RuralTwoLaneRoadwayFourLegMinorStreetStopControl, 0.242)
.Add(CMF_StopToSignal_CrashTypeToEstimate.RearEndCrashes, CMF_StopToSignal_FacilityType.MultilaneRuralHighwayThreeLegMinorStreetStopControl, 0.289)
.Add(CMF_StopToSignal_CrashTypeToEstimate.RearEndCrashes, CMF_StopToSignal_FacilityType.MultilaneRuralHighwayFourLegMinorStreetStopControl, 0.228)
.Add(CMF_StopToSignal_CrashTypeToEstimate.LeftTurnCrashes, CMF_StopToSignal_FacilityType.UrbanFourLegMinorStreetStopControl, -666f)
.Add(CMF_StopToSignal_CrashTypeToEstimate.LeftTurnCrashes, CMF_StopToSignal_FacilityType.RuralTwoLaneRoadwayThreeLegMinorStreetStopControl, -666f)
.Add(CMF_StopToSignal_CrashTypeToEstimate.LeftTurnCrashes, CMF_StopToSignal_FacilityType.RuralTwoLaneRoadwayFourLegMinorStreetStopControl, -666f)
.Add(CMF_StopToSignal_CrashTypeToEstimate.LeftTurnCrashes, CMF_StopToSignal_FacilityType.MultilaneRuralHighwayThreeLegMinorStreetStopControl, -666f)
.Add(CMF_StopToSignal_CrashTypeToEstimate.LeftTurnCrashes, CMF_StopToSignal_FacilityType.MultilaneRuralHighwayFourLegMinorStreetStopControl, -666f)
            ;

        /// <summary>
        /// Both selections start unset, and the proportion lookups and factor selection wait until
        /// each has a value.
        /// </summary>
        private CMF_StopToSignal_FacilityType? _FacilityType = null;
        private CMF_StopToSignal_CrashTypeToEstimate? _CrashType = null;

        /// <summary>
        /// Only the proportion matching the chosen crash type is filled from the table; the setters
        /// assign -666 to the other two.
        /// </summary>
        private double _PropRA;
        private double _PropRE;
        private double _PropLT;

        /// <summary>
        /// Presets the FI and PDO factors and their standard errors to -666; Calc in this class
        /// does not assign them again.
        /// </summary>
        public CMF_StopToSignal()
        {
            _StandardError_FI = -666d;
            _StandardError_PDO = -666d;
            _CMF_FI = -666d;
            _CMF_PDO = -666d;
        }

        public CMF_StopToSignal(CMF_StopToSignal other)
            : this()
        {
        }


        /// <summary>
        /// Copies the parent's selections, proportions and observed counts through the backing
        /// fields, so no table lookup, range check or change notification runs, then recomputes. A
        /// null site leaves this object unchanged.
        /// </summary>
        public override void InheritFromParent(CMFSiteBase site)
        {
            if (site != null)
            {
                base.InheritFromParent(site);
                CMF_StopToSignal source = site as CMF_StopToSignal;
                _FacilityType = source.FacilityType;
                _CrashType = source.CrashType;
                _PropRA = source.PropRA;
                _PropRE = source.PropRE;
                _PropLT = source.PropLT;
                _Observed_FI = source.Observed_FI;
                _Observed_PDO = source.Observed_PDO;
                _Observed_Total = source.Observed_Total;

                // Calc runs only after every input is copied, since it reads the selections,
                // proportions and Observed_Total together.
                Calc();
            }
        }


        #region - properties -

        [ProtoMember(1, IsRequired = true)]
        public CMF_StopToSignal_FacilityType? FacilityType
        {
            get
            {
                return _FacilityType;
            }
            set
            {
                // Null and unchanged values are ignored, so a selection once made cannot be
                // cleared through this setter.
                if (_FacilityType != value)
                {
                    if (value.HasValue)
                    {
                        _FacilityType = value;

                        // Example: with CrashType RearEndCrashes and facility
                        // RuralTwoLaneRoadwayFourLegMinorStreetStopControl, PropRE becomes 0.242
                        // while PropRA and PropLT become -666. The assignments go through the
                        // properties, so their range checks and notifications run.
                        if (CrashType.HasValue && _FacilityType.HasValue)
                        {
                            PropRA = (CrashType.Value == CMF_StopToSignal_CrashTypeToEstimate.RightAngleCrashes) ? StopToSignalProportions[CMF_StopToSignal_CrashTypeToEstimate.RightAngleCrashes, FacilityType.Value] : -666d;
                            PropRE = (CrashType.Value == CMF_StopToSignal_CrashTypeToEstimate.RearEndCrashes) ? StopToSignalProportions[CMF_StopToSignal_CrashTypeToEstimate.RearEndCrashes, FacilityType.Value] : -666d;
                            PropLT = (CrashType.Value == CMF_StopToSignal_CrashTypeToEstimate.LeftTurnCrashes) ? StopToSignalProportions[CMF_StopToSignal_CrashTypeToEstimate.LeftTurnCrashes, FacilityType.Value] : -666d;
                        }

                        // The enable flags, AADT visibility and crash type list all depend on the
                        // facility, so bound views are told to refresh them.
                        OnPropertyChanged("FacilityType", true);
                        OnPropertyChanged("IsPropRAEnabled");
                        OnPropertyChanged("IsPropREEnabled");
                        OnPropertyChanged("IsPropLTEnabled");
                        OnPropertyChanged("IsAADTVisible");
                        OnPropertyChanged("CrashTypeList");
                    }
                }
            }
        }

        [ProtoMember(2, IsRequired = true)]
        public CMF_StopToSignal_CrashTypeToEstimate? CrashType
        {
            get
            {
                return _CrashType;
            }
            set
            {
                if (_CrashType != value)
                {
                    if (value.HasValue)
                    {
                        _CrashType = value;

                        if (_CrashType.HasValue)
                        {
                            // Same lookup as in the FacilityType setter, so the proportions follow
                            // whichever of the two selections is set last.
                            if (FacilityType.HasValue)
                            {
                                PropRA = (CrashType.Value == CMF_StopToSignal_CrashTypeToEstimate.RightAngleCrashes) ? StopToSignalProportions[CMF_StopToSignal_CrashTypeToEstimate.RightAngleCrashes, FacilityType.Value] : -666d;
                                PropRE = (CrashType.Value == CMF_StopToSignal_CrashTypeToEstimate.RearEndCrashes) ? StopToSignalProportions[CMF_StopToSignal_CrashTypeToEstimate.RearEndCrashes, FacilityType.Value] : -666d;
                                PropLT = (CrashType.Value == CMF_StopToSignal_CrashTypeToEstimate.LeftTurnCrashes) ? StopToSignalProportions[CMF_StopToSignal_CrashTypeToEstimate.LeftTurnCrashes, FacilityType.Value] : -666d;
                            }
                        }

                        // IsCMFSPVisible is raised here and not in the facility setter because it
                        // depends only on the crash type.
                        OnPropertyChanged("CrashType", true);
                        OnPropertyChanged("IsPropRAEnabled");
                        OnPropertyChanged("IsPropREEnabled");
                        OnPropertyChanged("IsPropLTEnabled");
                        OnPropertyChanged("IsCMFSPVisible");
                    }
                }
            }
        }

        [ProtoMember(6, IsRequired = true)]
        public Double PropRA
        {
            get
            {
                return _PropRA;
            }
            set
            {
                // A changed value is validated and then stored even when out of range. The error
                // recorded under "PropRA" makes Calc return early until a valid value replaces it.
                if (_PropRA != value)
                {
                    // Only values for which HasValue holds are range-checked against
                    // Constants.Zero and Constants.One; any other value just clears an earlier
                    // "PropRA" error.
                    if (value.HasValue())
                    {
                        if (value < Constants.Zero || value > Constants.One)
                        {
                            _Errors.Add("PropRA", "Please enter a numerical value between 0.0 and 1.0");
                        }
                        else
                        {
                            _Errors.Remove("PropRA");
                        }
                    }
                    else
                    {
                        _Errors.Remove("PropRA");
                    }

                    _PropRA = value;

                    OnPropertyChanged("PropRA", true);
                }
            }
        }

        [ProtoMember(7, IsRequired = true)]
        public Double PropRE
        {
            get
            {
                return _PropRE;
            }
            set
            {
                // Same validation as PropRA, with the error keyed under "PropRE".
                if (_PropRE != value)
                {
                    if (value.HasValue())
                    {
                        if (value < Constants.Zero || value > Constants.One)
                        {
                            _Errors.Add("PropRE", "Please enter a numerical value between 0.0 and 1.0");
                        }
                        else
                        {
                            _Errors.Remove("PropRE");
                        }
                    }
                    else
                    {
                        _Errors.Remove("PropRE");
                    }

                    _PropRE = value;

                    OnPropertyChanged("PropRE", true);
                }
            }
        }

        [ProtoMember(8, IsRequired = true)]
        public Double PropLT
        {
            get
            {
                return _PropLT;
            }
            set
            {
                // Same validation as PropRA, with the error keyed under "PropLT".
                if (_PropLT != value)
                {
                    if (value.HasValue())
                    {
                        if (value < Constants.Zero || value > Constants.One)
                        {
                            _Errors.Add("PropLT", "Please enter a numerical value between 0.0 and 1.0");
                        }
                        else
                        {
                            _Errors.Remove("PropLT");
                        }
                    }
                    else
                    {
                        _Errors.Remove("PropLT");
                    }

                    _PropLT = value;

                    OnPropertyChanged("PropLT", true);
                }
            }
        }

        /// <summary>
        /// Binding lists for the view, fetched from CommonBase on every access.
        /// </summary>
        public static System.Collections.IDictionary FacilityTypeList { get { return CommonBase.GetBindingDictionary<CMF_StopToSignal_FacilityType>(); } }
        public static System.Collections.IDictionary MajorAADTList { get { return CommonBase.GetBindingDictionary<CMF_StopToSignal_MajorAADT>(); } }
        public static System.Collections.IDictionary MinorAADTList { get { return CommonBase.GetBindingDictionary<CMF_StopToSignal_MinorAADT>(); } }
        [System.Xml.Serialization.XmlIgnore]
        public System.Collections.IDictionary CrashTypeList
        {
            get
            {
                // Urban four leg minor street stop control has limited crash types to mend to
                // this is causing viewmodel binding errors - querying here to just provide the right crash types to the view
                var tmpDict = CommonBase.GetBindingDictionary<CMF_StopToSignal_CrashTypeToEstimate>() as IDictionary<object, string>;
                // Example: with UrbanFourLegMinorStreetStopControl selected the list omits
                // LeftTurnCrashes. Calc_CMF_SP has no factor for that pair either and would fall
                // to its -6666 branch.
                if (_FacilityType.HasValue && _FacilityType.Value == CMF_StopToSignal_FacilityType.UrbanFourLegMinorStreetStopControl)
                {
                    return tmpDict.Where(kv => (CMF_StopToSignal_CrashTypeToEstimate)kv.Key != CMF_StopToSignal_CrashTypeToEstimate.LeftTurnCrashes).ToDictionary(k => k.Key, k => k.Value);
                }
                else
                {
                    // Any other facility, or none chosen yet, gets a fresh copy of the full list.
                    return tmpDict.ToDictionary(k => k.Key, k => k.Value);
                }
            }
        }


        /// <summary>
        /// Display text comes from the enum binding dictionary. An unset facility shows "N/A",
        /// while an unset crash type shows an empty string.
        /// </summary>
        public String FacilityTypeStr { get { return ((_FacilityType.HasValue) ? CommonBase.GetBindingDictionary<CMF_StopToSignal_FacilityType>()[_FacilityType].ToString() : "N/A"); } }
        public String CrashTypeStr { get { return ((_CrashType.HasValue) ? CommonBase.GetBindingDictionary<CMF_StopToSignal_CrashTypeToEstimate>()[_CrashType].ToString() : string.Empty); } }

        /// <summary>
        /// Each proportion is editable only when the chosen crash type is its own, and no crash
        /// type disables all three.
        /// </summary>
        public Boolean IsPropRAEnabled { get { return (CrashType.HasValue) ? (CrashType.Value == CMF_StopToSignal_CrashTypeToEstimate.RightAngleCrashes) : false; } }
        public Boolean IsPropREEnabled { get { return (CrashType.HasValue) ? (CrashType.Value == CMF_StopToSignal_CrashTypeToEstimate.RearEndCrashes) : false; } }
        public Boolean IsPropLTEnabled { get { return (CrashType.HasValue) ? (CrashType.Value == CMF_StopToSignal_CrashTypeToEstimate.LeftTurnCrashes) : false; } }
        /// <summary>
        /// The specific-crash-type factor is shown for any chosen crash type other than
        /// TotalCrashes.
        /// </summary>
        public override Boolean IsCMFSPVisible { get { return (CrashType.HasValue) ? (CrashType.Value != CMF_StopToSignal_CrashTypeToEstimate.TotalCrashes) : false; } }
        /// <summary>
        /// AADT inputs stay hidden until a facility is chosen, and stay hidden for the urban
        /// four-leg facility.
        /// </summary>
        public Boolean IsAADTVisible { get { return (FacilityType.HasValue) ? (FacilityType.Value != CMF_StopToSignal_FacilityType.UrbanFourLegMinorStreetStopControl) : false; } }

        #endregion - properties -

        #region - private methods -

        /// <summary>
        /// Picks a fixed factor and standard error for a specific crash type, split only by whether
        /// the facility is the urban four-leg one, then has the base class derive the bounds. Urban
        /// left-turn and TotalCrashes fall to the last branch, which sets -6666 and computes no
        /// bounds. If either selection is unset, the -666 values Calc just assigned remain.
        /// </summary>
        protected void Calc_CMF_SP()
        {
            if (FacilityType.HasValue && CrashType.HasValue)
            {
                if ((FacilityType.Value.CompareTo(CMF_StopToSignal_FacilityType.UrbanFourLegMinorStreetStopControl) == 0) && (CrashType.Value == CMF_StopToSignal_CrashTypeToEstimate.RightAngleCrashes))
                {
                    CMF_SP = 0.33;
                    StandardError_SP = 0.06;
                    Calc_CMF_SPLBUB();
                }
                else if (!(FacilityType.Value.CompareTo(CMF_StopToSignal_FacilityType.UrbanFourLegMinorStreetStopControl) == 0) && (CrashType.Value == CMF_StopToSignal_CrashTypeToEstimate.RightAngleCrashes))
                {
                    CMF_SP = 0.23;
                    StandardError_SP = 0.02;
                    Calc_CMF_SPLBUB();
                }
                else if ((FacilityType.Value.CompareTo(CMF_StopToSignal_FacilityType.UrbanFourLegMinorStreetStopControl) == 0) && (CrashType.Value == CMF_StopToSignal_CrashTypeToEstimate.RearEndCrashes))
                {
                    CMF_SP = 2.43;
                    StandardError_SP = 0.40;
                    Calc_CMF_SPLBUB();
                }
                else if (!(FacilityType.Value.CompareTo(CMF_StopToSignal_FacilityType.UrbanFourLegMinorStreetStopControl) == 0) && (CrashType.Value == CMF_StopToSignal_CrashTypeToEstimate.RearEndCrashes))
                {
                    CMF_SP = 1.58;
                    StandardError_SP = 0.20;
                    Calc_CMF_SPLBUB();
                }
                else if (!(FacilityType.Value.CompareTo(CMF_StopToSignal_FacilityType.UrbanFourLegMinorStreetStopControl) == 0) && (CrashType.Value == CMF_StopToSignal_CrashTypeToEstimate.LeftTurnCrashes))
                {
                    CMF_SP = 0.40;
                    StandardError_SP = 0.06;
                    Calc_CMF_SPLBUB();
                }
                else
                {
                    CMF_SP = -6666d;
                    StandardError_SP = -6666d;
                }
            }
        }

        /// <summary>
        /// Runs only when TotalCrashes is the chosen crash type. The urban four-leg facility gets
        /// 0.95 with standard error 0.09, every other facility gets 0.56 with 0.03, and
        /// Calc_CMFLBUB then fills CMFLB and CMFUB.
        /// </summary>
        protected void Calc_CMF_Total()
        {
            if (FacilityType.HasValue && CrashType.HasValue)
            {
                if (CrashType.Value.CompareTo(CMF_StopToSignal_CrashTypeToEstimate.TotalCrashes) == 0)
                {
                    if (FacilityType.Value.CompareTo(CMF_StopToSignal_FacilityType.UrbanFourLegMinorStreetStopControl) == 0)
                    {
                        CMF_Total = 0.95;
                        StandardError_Total = 0.09;
                        Calc_CMFLBUB();
                    }
                    else if (!(FacilityType.Value.CompareTo(CMF_StopToSignal_FacilityType.UrbanFourLegMinorStreetStopControl) == 0))
                    {
                        CMF_Total = 0.56;
                        StandardError_Total = 0.03;
                        Calc_CMFLBUB();
                    }
                    else
                    {
                        CMF_Total = -6666d;
                        StandardError_Total = -6666d;
                        CMFLB = -6666d;
                        CMFUB = -6666d;
                    }
                }
            }
        }

        /// <summary>
        /// Scales observed total crashes by the chosen type's proportion and by the factor and its
        /// two bounds. Example: 10 observed crashes, rear-end at a rural two-lane four-leg site
        /// (PropRE 0.242) and CMF_SP 1.58 give SPCrashes = 10 × 0.242 × 1.58 = 3.8236. When any
        /// input fails HasValue, the outputs keep the values Calc reset them to.
        /// </summary>
        protected void Calc_SP_Crashes()
        {
            if (CrashType.HasValue && (CrashType.Value == CMF_StopToSignal_CrashTypeToEstimate.RightAngleCrashes) && CMF_SPLB.HasValue() && CMF_SPUB.HasValue() && CMF_SP.HasValue() && PropRA.HasValue() && Observed_Total.HasValue())
            {
                SPCrashesLB = Observed_Total * PropRA * CMF_SPLB;
                SPCrashesUB = Observed_Total * PropRA * CMF_SPUB;
                SPCrashes = Observed_Total * PropRA * CMF_SP;
            }
            else if (CrashType.HasValue && (CrashType.Value == CMF_StopToSignal_CrashTypeToEstimate.RearEndCrashes) && CMF_SPLB.HasValue() && CMF_SPUB.HasValue() && CMF_SP.HasValue() && PropRE.HasValue() && Observed_Total.HasValue())
            {
                SPCrashesLB = Observed_Total * PropRE * CMF_SPLB;
                SPCrashesUB = Observed_Total * PropRE * CMF_SPUB;
                SPCrashes = Observed_Total * PropRE * CMF_SP;
            }
            else if (CrashType.HasValue && (CrashType.Value == CMF_StopToSignal_CrashTypeToEstimate.LeftTurnCrashes) && CMF_SPLB.HasValue() && CMF_SPUB.HasValue() && CMF_SP.HasValue() && PropLT.HasValue() && Observed_Total.HasValue())
            {
                SPCrashesLB = Observed_Total * PropLT * CMF_SPLB;
                SPCrashesUB = Observed_Total * PropLT * CMF_SPUB;
                SPCrashes = Observed_Total * PropLT * CMF_SP;
            }
        }

        /// <summary>
        /// Total-crash counterpart, with no proportion. Example: 10 observed crashes at a non-urban
        /// facility with CMF_Total 0.56 give TotalCrashes 5.6, and the bounds scale by CMFLB and
        /// CMFUB the same way.
        /// </summary>
        protected void Calc_TotalCrashes()
        {
            if ((CrashType.HasValue) && (CrashType.Value.CompareTo(CMF_StopToSignal_CrashTypeToEstimate.TotalCrashes) == 0) && CMFLB.HasValue() && CMFUB.HasValue() && CMF_Total.HasValue() && Observed_Total.HasValue())
            {
                TotalCrashesLB = Observed_Total * CMFLB;
                TotalCrashesUB = Observed_Total * CMFUB;
                TotalCrashes = Observed_Total * CMF_Total;
            }
        }

        #endregion - private methods -

        /// <summary>
        /// Recomputes every derived output in a fixed order: reset, choose factors, then crash
        /// counts. The count steps read the factors and bounds set just before them.
        /// </summary>
        public override void Calc()
        {
            // An outstanding validation error, such as a proportion out of range, leaves all
            // earlier results in place.
            if (_Errors.Count > 0)
                return;

            //If not custom, default these so that Calc for CMF_CAT will run
            if (!IsCustom)
            {
                CMF_SP = -666d;
                CMF_Total = -666d;
                StandardError_SP = -666d;
                StandardError_Total = -666d;
            }

            // Bounds and crash counts are reset on every run, custom or not, so a combination
            // whose guards fail does not show results from earlier inputs.
            CMF_SPLB = -666d;
            CMF_SPUB = -666d;
            CMFLB = -666d;
            CMFUB = -666d;
            SPCrashesLB = -666d;
            SPCrashesUB = -666d;
            SPCrashes = -666d;
            TotalCrashesLB = -666d;
            TotalCrashesUB = -666d;
            TotalCrashes = -666d;

            // Built-in sites take the fixed factors above; custom sites keep the factors already
            // entered and hand the factor step to base.Calc.
            if (!IsCustom)
            {
                Calc_CMF_SP();
                Calc_CMF_Total();
            }
            else
                base.Calc();

            // Both count steps run every time, but each checks the crash type itself, so at most
            // one of them produces results.
            Calc_SP_Crashes();
            Calc_TotalCrashes();
        }
    }
}
