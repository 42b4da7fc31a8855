/*
 * Estimates crash modification factors and the crash counts that follow from them for shoulder
 * rumble strips, driven by a facility type and a crash type. Setting CrashType also presets the
 * proportion inputs for that crash type, and the display-logic properties choose which of those
 * inputs and which result columns apply. Calc clears every result to -666, fills fixed factors
 * unless the site is custom (only the freeway cases get real values), and then multiplies
 * Observed_Total by those factors and the chosen proportion to give the crash estimates with lower
 * and upper bounds.
 */
using ProtoBuf;
using System.Collections;
using System.Collections.Generic;

namespace MelvoVan.Core.CMFs
{
    [ProtoContract]
    public class CMF_ShoulderRumbleStrips : CMFSiteBase
    {
        private CMF_ShoulderRumbleStrips_FacilityType? _FacilityType;
        private CrashTypeToEstimate? _CrashType;

        private double _PropFI;
        private double _PropSVROR;
        private double _PropSSVROR;

        /// <summary>
        /// Only the PDO factor and its standard error are set here; this measure yields no PDO
        /// factor, so they stay at -666.
        /// </summary>
        public CMF_ShoulderRumbleStrips()
        {
            _StandardError_PDO = -666;
            _CMF_PDO = -666;
        }

        public CMF_ShoulderRumbleStrips(CMF_Superelevation other)
            : this()
        {
        }

        /// <summary>
        /// Fields are assigned directly rather than through the setters, so no change notices,
        /// range checks or crash-type defaults run while copying, and Calc runs once at the end
        /// with the full set of inputs.
        /// </summary>
        public override void InheritFromParent(CMFSiteBase site)
        {
            if (site != null)
            {
                base.InheritFromParent(site);
                var other = site as CMF_ShoulderRumbleStrips;

                _FacilityType = other.FacilityType;
                _CrashType = other.CrashType;

                _PropFI = other.PropFI;
                _PropSVROR = other.PropSVROR;
                _PropSSVROR = other.PropSSVROR;

                _Observed_FI = other.Observed_FI;
                _Observed_PDO = other.Observed_PDO;
                _Observed_Total = other.Observed_Total;

                Calc();
            }
        }

        #region DB Fields

        [ProtoMember(1, IsRequired = true)]
        public CMF_ShoulderRumbleStrips_FacilityType? FacilityType
        {
            get { return _FacilityType; }
            set
            {
                // A null value is ignored, so once a facility type is set the setter cannot clear
                // it.
                if (_FacilityType != value && value.HasValue)
                {
                    _FacilityType = value;
                    OnPropertyChanged("FacilityType", true);
                    // IsAADTVisible depends on FacilityType, so bindings on it are told to refresh
                    // as well.
                    OnPropertyChanged("IsAADTVisible");
                }
            }
        }

        [ProtoMember(3, IsRequired = true)]
        public CrashTypeToEstimate? CrashType
        {
            get { return _CrashType; }
            set
            {
                // As with FacilityType, null is ignored and a repeated value does nothing, so the
                // proportion defaults below are applied only on a real change.
                if (_CrashType != value && value.HasValue)
                {
                    _CrashType = value;

                    // Only the proportion matching the crash type keeps a value and the other two
                    // become -666, which keeps the state in step with the IsProp...Enabled
                    // properties.
                    if (_CrashType.HasValue && _CrashType.Value == CrashTypeToEstimate.TotalCrashes)
                    {
                        // With observed data the proportion comes from UpdatePropFIAndPDO; for
                        // example, 12 FI crashes out of 40 total gives PropFI 0.3. Without it the
                        // fixed 0.581 is used.
                        if (!Observed_FI.HasValue())
                            PropFI = 0.581;
                        else
                            UpdatePropFIAndPDO();

                        PropSVROR = -666;
                        PropSSVROR = -666;
                    }
                    else if (_CrashType.HasValue && _CrashType.Value == CrashTypeToEstimate.SingleVehicleRunOffTheRoad)
                    {
                        PropSVROR = 0.521;
                        PropFI = -666;
                        PropSSVROR = -666;
                    }
                    else if (_CrashType.HasValue && _CrashType.Value == CrashTypeToEstimate.SpecificSingleVehicleRunOffTheRoad)
                    {
                        // The specific run-off-the-road type gets no default, so PropSSVROR must
                        // be entered before any SP crash estimate can be produced.
                        PropFI = -666;
                        PropSVROR = -666;
                        PropSSVROR = -666;
                    }

                    OnPropertyChanged("CrashType", true);
                    // Each of these computed properties reads CrashType, so their bindings must be
                    // refreshed after it changes.
                    OnPropertyChanged("IsPropFIEnabled");
                    OnPropertyChanged("IsPropSVROREnabled");
                    OnPropertyChanged("IsPropSSVROREnabled");
                    OnPropertyChanged("IsCMFFIVisible");
                    OnPropertyChanged("IsCMFSPVisible");
                }
            }
        }

        [ProtoMember(4, IsRequired = true)]
        public double PropFI
        {
            get { return _PropFI; }
            set
            {
                if (_PropFI != value)
                {
                    // The range check runs only when HasValue() is true for the new value, so the
                    // -666 preset above adds no error. An out-of-range value is still stored, and
                    // while the error remains Calc returns without computing.
                    if (value.HasValue() && (value < 0.0 || value > 1.0))
                        _Errors.Add("PropFI", "Please enter a numerical value between 0.0 and 1.0");
                    else
                        _Errors.Remove("PropFI");

                    _PropFI = value;
                    OnPropertyChanged("PropFI", true);
                }
            }
        }

        [ProtoMember(5, IsRequired = true)]
        public double PropSVROR
        {
            get { return _PropSVROR; }
            set
            {
                if (_PropSVROR != value)
                {
                    // Same rule as PropFI: out-of-range values are stored but block Calc until
                    // corrected.
                    if (value.HasValue() && (value < 0.0 || value > 1.0))
                        _Errors.Add("PropSVROR", "Please enter a numerical value between 0.0 and 1.0");
                    else
                        _Errors.Remove("PropSVROR");

                    _PropSVROR = value;
                    OnPropertyChanged("PropSVROR", true);
                }
            }
        }

        [ProtoMember(6, IsRequired = true)]
        public double PropSSVROR
        {
            get { return _PropSSVROR; }
            set
            {
                if (_PropSSVROR != value)
                {
                    // Same rule as PropFI, applied to the specific run-off-the-road proportion.
                    if (value.HasValue() && (value < 0.0 || value > 1.0))
                        _Errors.Add("PropSSVROR", "Please enter a numerical value between 0.0 and 1.0");
                    else
                        _Errors.Remove("PropSSVROR");

                    _PropSSVROR = value;
                    OnPropertyChanged("PropSSVROR", true);
                }
            }
        }

        #endregion DB Fields

        #region Display Lists

        /// <summary>
        /// Each list is built from the enum, for binding drop-downs.
        /// </summary>
        public static IDictionary FacilityTypeList
        {
            get { return GetBindingDictionary<CMF_ShoulderRumbleStrips_FacilityType>(); }
        }

        public static IDictionary SpeedList
        {
            get { return GetBindingDictionary<CMF_ShoulderRumbleStrips_PostedSpeed>(); }
        }

        public static IDictionary CrashTypeList
        {
            get { return GetBindingDictionary<CrashTypeToEstimate>(); }
        }

        #endregion Display Lists

        #region Display Labels

        public string FacilityTypeStr
        {
            get
            {
                // An unset facility type shows "N/A", whereas an unset crash type shows an empty
                // string.
                if (!_FacilityType.HasValue)
                    return "N/A";

                return GetBindingDictionary<CMF_ShoulderRumbleStrips_FacilityType>()[_FacilityType].ToString();
            }
        }

        public string CrashTypeStr
        {
            get
            {
                if (!_CrashType.HasValue)
                    return string.Empty;

                return GetBindingDictionary<CrashTypeToEstimate>()[_CrashType].ToString();
            }
        }

        #endregion Display Labels

        #region Display Logic

        /// <summary>
        /// Exactly one proportion input is enabled for a given crash type, and none while CrashType
        /// is null.
        /// </summary>
        public bool IsPropFIEnabled
        {
            get
            {
                if (!CrashType.HasValue)
                    return false;

                return CrashType.Value == CrashTypeToEstimate.TotalCrashes;
            }
        }

        public bool IsPropSVROREnabled
        {
            get
            {
                if (!CrashType.HasValue)
                    return false;

                return CrashType.Value == CrashTypeToEstimate.SingleVehicleRunOffTheRoad;
            }
        }

        public bool IsPropSSVROREnabled
        {
            get
            {
                if (!CrashType.HasValue)
                    return false;

                return CrashType.Value == CrashTypeToEstimate.SpecificSingleVehicleRunOffTheRoad;
            }
        }

        /// <summary>
        /// AADT is shown only for rural multilane divided highways; no calculation in this class
        /// reads it.
        /// </summary>
        public bool IsAADTVisible
        {
            get
            {
                if (!FacilityType.HasValue)
                    return false;

                return FacilityType.Value == CMF_ShoulderRumbleStrips_FacilityType.RuralMultilaneDividedHighway;
            }
        }

        /// <summary>
        /// The FI result column applies only to total crashes, the case where Calc_CMF_FI can
        /// produce a factor.
        /// </summary>
        public override bool IsCMFFIVisible
        {
            get
            {
                if (!CrashType.HasValue)
                    return false;

                return CrashType.Value == CrashTypeToEstimate.TotalCrashes;
            }
        }

        public override bool IsCMFSPVisible
        {
            get
            {
                if (!CrashType.HasValue)
                    return false;

                // The SP column covers both run-off-the-road crash types, which share the SP
                // outputs.
                return CrashType.Value != CrashTypeToEstimate.TotalCrashes;
            }
        }

        #endregion Display Logic

        protected override void UpdatePropFIAndPDO()
        {
            // The Observed_Total > 0 test prevents a division by zero. When the guard fails,
            // PropFI keeps its previous value.
            if (Observed_Total.HasValue() && Observed_FI.HasValue() && Observed_Total > 0)
                PropFI = Observed_FI / Observed_Total;
        }

        protected void Calc_CMF_FI()
        {
            // The FI factor exists only for total crashes on a freeway. In every other case,
            // including a null type, all four FI outputs are set to -6666.
            if (CrashType != null && CrashType.Value == CrashTypeToEstimate.TotalCrashes && FacilityType != null && FacilityType.Value == CMF_ShoulderRumbleStrips_FacilityType.Freeway)
            {
                CMF_FI = 0.83;
                StandardError_FI = 0.20;

                Calc_CMF_FILBUB();
            }
            else
                CMF_FI = CMF_FILB = CMF_FIUB = StandardError_FI = -6666;
        }

        protected void Calc_CMF_SP()
        {
            // Freeway single-vehicle run-off-the-road uses 0.82 with standard error 0.10, and the
            // specific type uses 0.21 with 0.07. Any other facility gives -6666. Total crashes or
            // a missing input leaves the values Calc reset them to.
            if (FacilityType != null && CrashType != null && CrashType.Value == CrashTypeToEstimate.SingleVehicleRunOffTheRoad)
            {
                if (FacilityType.Value == CMF_ShoulderRumbleStrips_FacilityType.Freeway)
                {
                    CMF_SP = 0.82;
                    StandardError_SP = 0.10;

                    Calc_CMF_SPLBUB();
                }
                else
                    CMF_SP = StandardError_SP = CMF_SPLB = CMF_SPUB = -6666;
            }
            else if (FacilityType != null && CrashType != null && CrashType.Value == CrashTypeToEstimate.SpecificSingleVehicleRunOffTheRoad)
            {
                if (FacilityType.Value == CMF_ShoulderRumbleStrips_FacilityType.Freeway)
                {
                    CMF_SP = 0.21;
                    StandardError_SP = 0.07;

                    Calc_CMF_SPLBUB();
                }
                else
                    CMF_SP = StandardError_SP = CMF_SPLB = CMF_SPUB = -6666;
            }
        }

        protected void Calc_CMF_Total()
        {
            // Total crashes on a freeway uses 0.84 with standard error 0.10. Any other pair of set
            // inputs gives -6666, and a missing input leaves the reset values in place.
            if (CrashType != null && CrashType.Value == CrashTypeToEstimate.TotalCrashes && FacilityType != null && FacilityType.Value == CMF_ShoulderRumbleStrips_FacilityType.Freeway)
            {
                CMF_Total = 0.84;
                StandardError_Total = 0.10;

                Calc_CMFLBUB();
            }
            else if (FacilityType != null && CrashType != null)
                CMF_Total = StandardError_Total = CMFLB = CMFUB = -6666;
        }

        protected void Calc_FICrashes()
        {
            if (CrashType != null && CrashType.Value == CrashTypeToEstimate.TotalCrashes)
            {
                // Every factor, its bounds, the proportion and Observed_Total must have a value.
                // For example, 40 total × PropFI 0.3 × 0.83 gives 9.96 FI crashes.
                if (CMF_FILB.HasValue() && CMF_FIUB.HasValue() && CMF_FI.HasValue() &&
                    PropFI.HasValue() && Observed_Total.HasValue())
                {
                    FICrashesLB = Observed_Total * PropFI * CMF_FILB;
                    FICrashesUB = Observed_Total * PropFI * CMF_FIUB;
                    FICrashes = Observed_Total * PropFI * CMF_FI;
                }
            }
        }

        protected void Calc_SP_SVRORCrashes()
        {
            if (CrashType != null && CrashType.Value == CrashTypeToEstimate.SingleVehicleRunOffTheRoad)
            {
                // For example, 40 total × 0.521 × 0.82 gives about 17.09 crashes. The LB and UB
                // results use the bounds in the same way.
                if (CMF_SPLB.HasValue() && CMF_SPUB.HasValue() && CMF_SP.HasValue() && PropSVROR.HasValue() && Observed_Total.HasValue())
                {
                    SPCrashesLB = Observed_Total * PropSVROR * CMF_SPLB;
                    SPCrashesUB = Observed_Total * PropSVROR * CMF_SPUB;
                    SPCrashes = Observed_Total * PropSVROR * CMF_SP;
                }
            }
        }

        protected void Calc_SP_SSVRORCrashes()
        {
            if (CrashType != null && CrashType.Value == CrashTypeToEstimate.SpecificSingleVehicleRunOffTheRoad)
            {
                // This writes the same SP outputs as Calc_SP_SVRORCrashes; only one of the two
                // acts, because each checks its own crash type.
                if (CMF_SPLB.HasValue() && CMF_SPUB.HasValue() && CMF_SP.HasValue() && PropSSVROR.HasValue() && Observed_Total.HasValue())
                {
                    SPCrashesLB = Observed_Total * PropSSVROR * CMF_SPLB;
                    SPCrashesUB = Observed_Total * PropSSVROR * CMF_SPUB;
                    SPCrashes = Observed_Total * PropSSVROR * CMF_SP;
                }
            }
        }

        protected void Calc_TotalCrashes()
        {
            if (CrashType != null && CrashType.Value == CrashTypeToEstimate.TotalCrashes)
            {
                // No proportion applies here. For example, 40 observed × 0.84 gives 33.6 total
                // crashes.
                if (CMFLB.HasValue() && CMFUB.HasValue() && CMF_Total.HasValue() && Observed_Total.HasValue())
                {
                    TotalCrashesLB = Observed_Total * CMFLB;
                    TotalCrashesUB = Observed_Total * CMFUB;
                    TotalCrashes = Observed_Total * CMF_Total;
                }
            }
        }

        public override void Calc()
        {
            // While any input error exists, the previous results are left untouched rather than
            // reset.
            if (_Errors.Count > 0)
                return;

            // In custom mode the factors and standard errors are kept, so values the user entered
            // survive the reset; bounds and crash counts are always cleared.
            if (!IsCustom)
                CMF_FI = CMF_SP = CMF_Total = StandardError_FI = StandardError_SP = StandardError_Total = -666;

            CMF_FILB = CMF_FIUB = CMF_SPLB = CMF_SPUB = CMFLB = CMFUB = -666;
            FICrashesLB = FICrashesUB = FICrashes = -666;
            SPCrashesLB = SPCrashesUB = SPCrashes = -666;
            TotalCrashesLB = TotalCrashesUB = TotalCrashes = -666;

            // The factor step must come before the crash steps, because those steps read the
            // factors and bounds it sets and skip when any of them lacks a value.
            if (!IsCustom)
            {
                Calc_CMF_FI();
                Calc_CMF_SP();
                Calc_CMF_Total();
            }
            else
                base.Calc();

            Calc_FICrashes();
            Calc_SP_SVRORCrashes();
            Calc_SP_SSVRORCrashes();
            Calc_TotalCrashes();
        }
    }
}
